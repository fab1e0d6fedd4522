/*
 * Measures the extents of Tekla beams and contour plates along each part's own local axes, and
 * selects secondary parts of an assembly. The extent methods gather every vertex of the part's
 * solid by walking faces, loops and vertices. MeasureExtents then projects the pairwise
 * differences of those points onto the part's coordinate system. The secondary-part filters drop
 * items whose trimmed, upper-cased name or material is in an exclusion list, the kind of list
 * SplitAndTrim builds from delimited text. Every method catches its own exceptions, shows a
 * message box and falls back to zero extents or an empty list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Solid;
using Beam = Tekla.Structures.Model.Beam;
using Point = Tekla.Structures.Geometry3d.Point;
using Solid = Tekla.Structures.Model.Solid;

internal class PartGeometry
{
    internal static void GetBeamExtents(Beam beam, out double height, out double width, out double length)
    {
        // Zeroing before the try means the out values are defined even when the call below throws.
        height = 0; width = 0; length = 0;
        try
        {
            MeasureExtents(GetBeamVertexPoints(beam), beam.GetCoordinateSystem(), out height, out width, out length);
        }
        catch (Exception Exception)
        { MessageBox.Show(TextResources.alc(11060) + Exception.ToString()); }
    }

    internal static void GetContourPlateExtents(ContourPlate plate, out double height, out double width, out double length)
    {
        height = 0; width = 0; length = 0;
        try
        {
            MeasureExtents(GetContourPlateVertexPoints(plate), plate.GetCoordinateSystem(), out height, out width, out length);
        }
        catch (Exception Exception)
        { MessageBox.Show(TextResources.alc(11060) + Exception.ToString()); }
    }
    /// <summary>
    /// Returns the largest spread of the points along each axis: length along AxisX, height along
    /// AxisY, and width along the cross product of X and Y. Every ordered pair is compared, so cost
    /// grows with the square of the point count, and duplicate vertices only repeat work. With axes
    /// aligned to the world and points (0,0,0) and (100,20,5), the results are length 100, height
    /// 20 and width 5. A null coordinate system or an empty list leaves all three at 0.
    /// </summary>
    internal static void MeasureExtents(List<Point> points, CoordinateSystem CoordinateSystem, out double height, out double width, out double length)
    {
        height = 0; width = 0; length = 0;
        try
        {
            if (CoordinateSystem != null)
            {
                // Z is derived from X cross Y rather than read from the system. The axes are
                // normalized so each dot product below is a true distance along that axis.
                Vector axisX = CoordinateSystem.AxisX; Vector axisY = CoordinateSystem.AxisY; Vector axisZ = Vector.Cross(axisX, axisY); axisX.Normalize(); axisY.Normalize(); axisZ.Normalize();
                if (points.Count > 0)
                {
                    foreach (var firstPoint in points)
                    {
                        foreach (var secondPoint in points)
                        {
                            if (Math.Abs(axisX.Dot(new Vector(firstPoint - secondPoint))) > length) length = Math.Abs(axisX.Dot(new Vector(firstPoint - secondPoint)));
                            if (Math.Abs(axisY.Dot(new Vector(firstPoint - secondPoint))) > height) height = Math.Abs(axisY.Dot(new Vector(firstPoint - secondPoint)));
                            if (Math.Abs(axisZ.Dot(new Vector(firstPoint - secondPoint))) > width) width = Math.Abs(axisZ.Dot(new Vector(firstPoint - secondPoint)));
                        }
                    }
                }
            }
            // Rounding to six decimals removes floating-point noise from the projections.
            length = Math.Round(length, 6); height = Math.Round(height, 6); width = Math.Round(width, 6);
        }
        catch (Exception Exception)
        { MessageBox.Show(TextResources.alc(11014) + Exception.ToString()); }
    }
    /// <summary>
    /// Collects the vertex of every loop of every face of the beam's RAW solid, so a vertex shared
    /// by several faces is added once per loop it sits in. A null solid yields an empty list, and
    /// so does any exception, after its message is shown.
    /// </summary>
    internal static List<Point> GetBeamVertexPoints(Beam beam)
    {
        try
        {
            List<Point> points = new List<Point>();
            Solid solid = beam.GetSolid(Solid.SolidCreationTypeEnum.RAW);
            if (solid != null)
            {
                FaceEnumerator faceEnumerator = solid.GetFaceEnumerator();
                while (faceEnumerator.MoveNext())
                {
                    var face = faceEnumerator.Current;
                    if (face != null)
                    {
                        LoopEnumerator loopEnumerator = face.GetLoopEnumerator();
                        while (loopEnumerator.MoveNext())
                        {
                            var loop = loopEnumerator.Current;
                            if (loop != null)
                            {
                                VertexEnumerator vertexEnumerator = loop.GetVertexEnumerator();
                                while (vertexEnumerator.MoveNext())
                                {
                                    var vertex = vertexEnumerator.Current;
                                    if (vertex != null) points.Add(vertex);
                                }
                            }
                        }
                    }
                }
            }
            return points;
        }
        catch (Exception Exception)
        { MessageBox.Show(TextResources.alc(11094) + Exception.ToString()); return (new List<Point>()); }
    }

    /// <summary>
    /// Same walk as GetBeamVertexPoints, but on the solid from the plate's parameterless GetSolid
    /// call.
    /// </summary>
    internal static List<Point> GetContourPlateVertexPoints(ContourPlate plate)
    {
        try
        {
            List<Point> points = new List<Point>();
            Solid solid = plate.GetSolid();
            if (solid != null)
            {
                FaceEnumerator faceEnumerator = solid.GetFaceEnumerator();
                while (faceEnumerator.MoveNext())
                {
                    var face = faceEnumerator.Current;
                    if (face != null)
                    {
                        LoopEnumerator loopEnumerator = face.GetLoopEnumerator();
                        while (loopEnumerator.MoveNext())
                        {
                            var loop = loopEnumerator.Current;
                            if (loop != null)
                            {
                                VertexEnumerator vertexEnumerator = loop.GetVertexEnumerator();
                                while (vertexEnumerator.MoveNext())
                                {
                                    var vertex = vertexEnumerator.Current;
                                    if (vertex != null) points.Add(vertex);
                                }
                            }
                        }
                    }
                }
            }
            return points;
        }
        catch (Exception Exception)
        { MessageBox.Show(TextResources.alc(11094) + Exception.ToString()); return (new List<Point>()); }
    }

    internal static List<ContourPlate> GetSecondaryContourPlates(Assembly assembly, Beam mainBeam, List<string> excludedNames, List<string> excludedMaterials, string side)
    {
        try
        {
            List<ContourPlate> plates = new List<ContourPlate>();
            CoordinateSystem coordinateSystem = mainBeam.GetCoordinateSystem();
            Vector axisX = coordinateSystem.AxisX;
            Vector axisY = coordinateSystem.AxisY;
            // The main beam's local Z axis is the reference direction for the side test further
            // down.
            Vector axisZ = Vector.Cross(axisX, axisY);
            axisX.Normalize();
            axisY.Normalize();
            axisZ.Normalize();
            ArrayList secondaries = assembly.GetSecondaries();
            for (int index = 0; index < secondaries.Count; index++)
            {
                var modelObject = secondaries[index] as ModelObject;
                // This is an exact type comparison, so objects of types derived from ContourPlate
                // are skipped.
                if (!(modelObject.GetType() == typeof(ContourPlate))) continue;
                var plate = modelObject as ContourPlate;
                // Exclusion lists are matched case-sensitively against trimmed, upper-cased names
                // and material strings. Their entries must therefore already be upper case, as
                // SplitAndTrim yields with toUpper set to true.
                if (excludedNames.Contains(plate.Name.Trim().ToUpper()) || excludedMaterials.Contains(plate.Material.MaterialString.Trim().ToUpper()) || plate == null) continue;
                // An empty side keeps every plate that passes the exclusions, with no side test.
                if (side == string.Empty)
                {
                    plates.Add(plate);
                    continue;
                }
                // Positive means the plate's origin lies on the negative side of the main beam's Z
                // axis relative to the beam origin; such a plate is kept only when side matches
                // resource 11170. Zero or negative is kept only when side matches resource 11161.
                if (axisZ.Dot(new Vector(coordinateSystem.Origin - plate.GetCoordinateSystem().Origin)) > 0)
                {
                    if (side.ToUpper() == TextResources.alc(11170)) plates.Add(plate);
                }
                else if (side.ToUpper() == TextResources.alc(11161))
                {
                    plates.Add(plate);
                }
            }
            return plates;
        }
        catch (Exception Exception)
        { MessageBox.Show(TextResources.alc(11153) + Exception.ToString()); return (new List<ContourPlate>()); }
    }
    /// <summary>
    /// Works like GetSecondaryContourPlates without side selection: only objects whose exact type
    /// is Beam are considered, and mainBeam is not read.
    /// </summary>
    internal static List<Beam> GetSecondaryBeams(Assembly assembly, Beam mainBeam, List<string> excludedNames, List<string> excludedMaterials)
    {
        try
        {
            List<Beam> beams = new List<Beam>();
            ArrayList secondaries = assembly.GetSecondaries();
            for (int index = 0; index < secondaries.Count; index++)
            {
                var modelObject = secondaries[index] as ModelObject;
                if (modelObject.GetType() == typeof(Beam))
                {
                    var beam = modelObject as Beam;
                    if (!(excludedNames.Contains(beam.Name.Trim().ToUpper()) || excludedMaterials.Contains(beam.Material.MaterialString.Trim().ToUpper()) || beam == null))
                        beams.Add(beam);
                }
            }
            return beams;
        }
        catch (Exception Exception)
        { MessageBox.Show(TextResources.alc(11229) + Exception.ToString()); return (new List<Beam>()); }
    }
    /// <summary>
    /// Splits text on the single character held by resource 10795 and trims each item, optionally
    /// upper-casing it. The delimiter is appended when it is missing, so the result always ends
    /// with an empty item. With delimiter D, "aD b" becomes "aD bD", splits into "a", " b" and "",
    /// and trims to "a", "b", "". Empty text gives two empty items.
    /// </summary>
    internal static List<string> SplitAndTrim(string text, bool toUpper)
    {
        try
        {
            text = text.Trim(); if (!text.EndsWith(TextResources.alc(10795))) { text = text + TextResources.alc(10795); }
            List<string> items = new List<string>();
            List<string> parts = text.Split(Convert.ToChar(TextResources.alc(10795))).ToList();
            items = parts;
            for (int index = 0; index < items.Count; index++)
            {
                items[index] = items[index].Trim();
                if (toUpper) items[index] = items[index].ToUpper();
            }
            return items;
        }
        catch (Exception Exception)
        { MessageBox.Show(TextResources.alc(10789) + Exception.ToString()); return (new List<string>()); }
    }

    /// <summary>
    /// Multiplies by π/180, so 180 degrees becomes π.
    /// </summary>
    internal static double ToRadians(double angle) { return angle * (Math.PI / 180); }
    /// <summary>
    /// Inverse of ToRadians: π radians becomes 180 degrees.
    /// </summary>
    internal static double ToDegrees(double angle) { return angle * (180 / Math.PI); }
}
