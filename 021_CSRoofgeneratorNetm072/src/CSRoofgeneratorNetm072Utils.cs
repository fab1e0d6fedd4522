using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using pelnovel;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Plugins;

namespace CS_Roof_generator_Net_m072
{
    /// <summary>
    /// The plug-in's values, read from StructuresData with defaults for the fields the dialog left
    /// empty. The field names do not say what they feed; Roof.CreateRoof takes them as:
    /// angle1 = roof plate data per layer (first layer 1-20, second layer 21-40), angle2 = maximum
    /// height per side, spaceAngle1 = roof type per side, spaceAngle2 = height limit per side,
    /// roofThickness = height limit per peak, width = roof height per peak, reverse = first layer
    /// angle per side, inner_corners / outer_corners = types of the convex / concave corners. The
    /// per-side values of a peak come from the sides listed in its Sides field.
    /// </summary>
    public class CSRoofgeneratorNetm072Utils
    {
        private readonly PluginBase plugin;

        public bool formExists;
        public List<Point> points = new List<Point>();
        public bool changeHeight;
        public double heightValue;

        public List<int> inner_corners;
        public List<int> outer_corners;
        public List<List<RoofPlateData>> angle1;
        public List<double> angle2 = new List<double>();
        public List<int> spaceAngle1 = new List<int>();
        public List<int> spaceAngle2 = new List<int>();
        public List<int> roofThickness;
        public List<double> width;
        public List<double> reverse;

        public int drawRoof;
        public int cutType;
        public int roofPosition;
        public double offset;
        public double thickness;

        public string _class;
        public string partName;
        public string material;
        public string partPrefix;
        public string assemblyPrefix;
        public string assemblyName;
        public string partNumber = string.Empty;
        public int partStartNumber;
        public int assemblyStartNumber;

        public List<string> uPropNames;
        public List<string> uPropValues;
        public List<int> uPropTypes;

        public CSRoofgeneratorNetm072Utils(PluginBase plugin, StructuresData data)
        {
            this.plugin = plugin;
            // The roof is built only while the dialog is open, because the build draws into it.
            formExists = Application.OpenForms.OfType<CSRoofgeneratorNetm072Form>().Any();

            double[] angles = Fields<double>(data, "Angle", 2 * Tools.MAXIMUMSIDE);
            double[] heights = Fields<double>(data, "Height", 2 * Tools.MAXIMUMSIDE);
            int[] createRoof = Fields<int>(data, "CreateRoof", 2 * Tools.MAXIMUMSIDE);
            // Overlap N is the overhang at the start of side N, Overlap N + 20 the one at its end.
            double[] overlaps = Fields<double>(data, "Overlap", 2 * Tools.MAXIMUMSIDE);
            double[] heightOffsets = Fields<double>(data, "HeightOffset", Tools.MAXIMUMSIDE);
            int[] cornerTypes = Fields<int>(data, "InnerCornerType", 18);
            string[] sides = Fields<string>(data, "Sides", 7);
            int[] roofTypes = Fields<int>(data, "RoofType", 7);
            int[] heightLimits = Fields<int>(data, "HeightLimit", 7);
            double[] roofHeights = Fields<double>(data, "RoofHeight", 7);

            // Angles are given in degrees, 45 when empty; an empty height is the "no limit" height.
            List<RoofPlateData> firstLayer = new List<RoofPlateData>();
            List<RoofPlateData> secondLayer = new List<RoofPlateData>();
            for (int side = 0; side < Tools.MAXIMUMSIDE; side++)
            {
                int upper = side + Tools.MAXIMUMSIDE;
                firstLayer.Add(new RoofPlateData(Value(angles[side], 45) * Math.PI / 180, Value(heights[side], Tools.MaximumHeight),
                    Value(overlaps[side], 0), Value(overlaps[upper], 0), Value(heightOffsets[side], 0), Value(createRoof[side], 0) == 0, true));
                secondLayer.Add(new RoofPlateData(Value(angles[upper], 45) * Math.PI / 180, Value(heights[upper], Tools.MaximumHeight),
                    0, 0, 0, Value(createRoof[upper], 0) == 0, false));

                int peak = Array.FindIndex(sides, peakSides => Tools.SidesContains(peakSides, side));
                spaceAngle1.Add(peak < 0 ? Tools.HipRoof : Value(roofTypes[peak], Tools.HipRoof));
                spaceAngle2.Add(peak < 0 ? Tools.NoLimits : Value(heightLimits[peak], Tools.NoLimits));
                angle2.Add(peak < 0 ? Tools.MaximumHeight : Value(roofHeights[peak], Tools.MaximumHeight));
            }
            angle1 = new List<List<RoofPlateData>> { firstLayer, secondLayer };
            reverse = firstLayer.Select(plateData => plateData.Angle).ToList();
            // Outer (convex) corners share the one overlap type, 0 split; the inner (concave) corners
            // take InnerCornerType 1, 2, ... in the order of the outline, 1 split.
            inner_corners = Enumerable.Repeat(Value(data.OverlapType, Tools.SplitCorners), Tools.MAXIMUMSIDE).ToList();
            outer_corners = cornerTypes.Select(type => Value(type, Tools.JoinInnerCorners)).ToList();
            roofThickness = heightLimits.Select(limit => Value(limit, Tools.NoLimits)).ToList();
            width = roofHeights.Select(height => Value(height, Tools.MaximumHeight)).ToList();

            drawRoof = Value(data.CreatePlate, Tools.CreatePlate);
            cutType = Value(data.FitPlates, 0);
            roofPosition = Value(data.DepthType, Tools.DepthTypeMiddle);
            offset = Value(data.Depth, 0);
            thickness = Value(data.PlateThickness, 0);
            changeHeight = Value(data.SetHeight, 0) == Tools.AllHeightsSame;

            _class = data.Class;
            partName = data.Name;
            material = data.Material;
            partPrefix = data.Prefix;
            assemblyPrefix = data.AssPrefix;
            assemblyName = data.AssemblyName;
            partStartNumber = Value(data.StartNo, 1);
            assemblyStartNumber = Value(data.AssStartNo, 1);

            uPropNames = new List<string> { data.UdaNameOne, data.UdaNameTwo, data.UdaNameThree, data.UdaNameFour, data.UdaNameFive };
            uPropValues = Fields<string>(data, "UdaValue", 5).ToList();
            uPropTypes = Fields<int>(data, "UdaType", 5).Select(type => Value(type, Tools.STRING)).ToList();
        }

        /// <summary>
        /// Takes the picked outline from the first input. With all heights the same, the outline
        /// is later laid on the plane through the highest picked point: heightValue is its height
        /// above the origin of the outline's coordinate system.
        /// </summary>
        public void SetHeightCoordinates(List<PluginBase.InputDefinition> input, CSLocalization localization)
        {
            points = input.Count > 0 ? Tools.ArrayListToList((ArrayList)input[0].GetInput()) : new List<Point>();
            heightValue = 0.0;
            if (changeHeight && points.Count > 2)
                heightValue = points.Max(point => point.Z) - Tools.GetCoordFromPointListPlus(points).Origin.Z;
        }

        /// <summary>The numbered fields name1..nameN of the data.</summary>
        private static T[] Fields<T>(StructuresData data, string name, int count)
        {
            return Enumerable.Range(1, count).Select(i => (T)typeof(StructuresData).GetField(name + i).GetValue(data)).ToArray();
        }

        private double Value(double value, double defaultValue)
        {
            return plugin.IsDefaultValue(value) ? defaultValue : value;
        }

        private int Value(int value, int defaultValue)
        {
            return plugin.IsDefaultValue(value) ? defaultValue : value;
        }
    }
}
