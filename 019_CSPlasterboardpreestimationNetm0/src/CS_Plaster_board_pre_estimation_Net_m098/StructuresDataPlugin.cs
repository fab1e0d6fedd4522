/*
 * Turns the raw dialog values in a StructuresData object into typed wall settings for one plugin
 * run. Integer codes become enum values for solid type, UDA write level, cast unit type and plane
 * and depth position, and the numbered dialog fields become seven layer records and ten UDA
 * records. The constructor then replaces any value the parent plugin reports as its default marker
 * with a fixed fallback, which is why both lists must be filled before GetValuesFromDialog runs.
 * SetInputObjects is called separately with the picked inputs and copies the first input's points
 * into SelectedPoints. It clears IsInputValid on short or failing input, so callers should check
 * that flag before reading the points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Collections;

using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using Tekla.Structures.Plugins;
using TSM = Tekla.Structures.Model;

using Tekla.Structures.Datatype;
using Tekla.Structures.Filtering;
using Tekla.Structures.Filtering.Categories;

namespace CS_Plaster_board_pre_estimation_Net_m098
{
    /// <summary>
    /// Built once from a StructuresData snapshot, with the parent plugin kept only to recognise
    /// dialog default values.
    /// </summary>
    public class StructuresDataPlugin
    {
        /// <summary>
        /// Holds the list last passed to SetInputObjects; only its first entry is ever read.
        /// </summary>
        private List<PluginBase.InputDefinition> _Inputs = null;

        /// <summary>
        /// Used solely for IsDefaultValue checks in GetValuesFromDialog.
        /// </summary>
        private PluginBase _parent = null;

        public string configurationFilePath;
        public int groupType;
        public int wallType;

        /// <summary>
        /// Has exactly seven entries after construction, index 0 being the first layer; entries are
        /// structs, so an edited copy must be stored back by index.
        /// </summary>
        public List<Constants.LayerProperties> layerProperties;
        /// <summary>
        /// Has exactly ten entries after construction, in dialog order, so index 0 holds UDA number
        /// 1.
        /// </summary>
        public List<Constants.UDAProperties> udaProperties;

        //
        // Constructors
        //
        public StructuresDataPlugin(PluginBase parentPlugin, StructuresData data)
        {
            // Starts true; only SetInputObjects can turn it false.
            IsInputValid = true;
            _parent = parentPlugin;

            Model = new Model();

            configurationFilePath = data.ConfigurationFilePath;
            groupType = data.GroupType; ;
            wallType = data.WallType;
            // Only the code 1 selects the cut-out solid; 0 or any other value falls back to the
            // volume solid.
            generateObject = data.GenerateObject == 1 ? Constants.SolidType.kiSolidCutOut : Constants.SolidType.kiSolidVolume;
            // Code 1 writes the longer description level; every other code writes the plain
            // description level.
            levelUDA = data.UDALevel == 1 ? Constants.WriteUDALevel.kiUDAWriteLevel_UDADescriptionDescription : Constants.WriteUDALevel.kiUDAWriteLevel_UDADescription;
            // Code 1 means precast; any other code, including unexpected ones, means cast in
            // place.
            castUnitType = data.CastUnitType == 1 ? Part.CastUnitTypeEnum.PRECAST : Part.CastUnitTypeEnum.CAST_IN_PLACE;
            wallHeight = data.WallHeight;
            wallName = data.WallName;
            // Wraps the single dialog profile in a one-element list; the setter is public so
            // callers may replace it.
            wallProfiles = new List<string>() { data.WallProfile };
            wallMaterial = data.WallMaterial;
            // Plane code 1 maps to RIGHT and 2 to LEFT; 0 and any unknown code keep MIDDLE.
            onPlanePosition = Position.PlaneEnum.MIDDLE;
            if (data.OnPlanePosition == 1)
            {
                onPlanePosition = Position.PlaneEnum.RIGHT;
            }
            else if (data.OnPlanePosition == 2)
            {
                onPlanePosition = Position.PlaneEnum.LEFT;
            }
            onPlanePositionValue = data.OnPlanePositionValue;
            // The depth mapping differs from the plane mapping: 0 gives MIDDLE, 2 gives BEHIND,
            // and 1 or any unknown code keeps FRONT.
            atDepthPosition = Position.DepthEnum.FRONT;
            atDepthPositionValue = data.AtDepthPositionValue;
            if (data.AtDepthPosition == 0)
            {
                atDepthPosition = Position.DepthEnum.MIDDLE;
            }
            else if (data.AtDepthPosition == 2)
            {
                atDepthPosition = Position.DepthEnum.BEHIND;
            }

            // The list must exist before CreateLayerProperties adds to it.
            layerProperties = new List<Constants.LayerProperties>();
            CreateLayerProperties(data);

            udaProperties = new List<Constants.UDAProperties>();
            CreateUDAProperties(data);

            // Runs last because it overwrites default markers both in the fields set above and in
            // the layer entries just created.
            GetValuesFromDialog();
        }

        //
        // Public properties
        // 

        public Constants.SolidType generateObject { get; private set; }
        public Constants.WriteUDALevel levelUDA { get; private set; }
        public Part.CastUnitTypeEnum castUnitType { get; private set; }
        public double wallHeight { get; private set; }
        public string wallName { get; set; }
        public List<string> wallProfiles { get; set; }
        public string wallMaterial { get; private set; }
        public Position.PlaneEnum onPlanePosition { get; private set; }
        public double onPlanePositionValue { get; private set; }
        public Position.DepthEnum atDepthPosition { get; private set; }
        public double atDepthPositionValue { get; private set; }
        public bool IsInputValid { get; private set; }

        public Model Model { get; private set; }
        /// <summary>
        /// Stays null until SetInputObjects gets a non-empty input list.
        /// </summary>
        public List<Point> SelectedPoints { get; private set; }

        public void SetInputObjects(List<PluginBase.InputDefinition> inputPlugin)
        {
            try
            {
                _Inputs = inputPlugin;

                // A null or empty list marks the input invalid and then also fails the point-count
                // check below.
                if (_Inputs == null || _Inputs.Count < 1)
                {
                    IsInputValid = false;
                }
                else
                {
                    // A fresh list on each call, so repeated calls do not pile up points.
                    SelectedPoints = new List<Point>();

                    // The cast throws if the first input is not an ArrayList, and the catch below
                    // turns that into invalid input.
                    ArrayList selectedPoints = (ArrayList)_Inputs[0].GetInput();

                    for (int i = 0; i < selectedPoints.Count; i++)
                    {
                        SelectedPoints.Add(selectedPoints[i] as Point);
                    }
                }

                // At least two points are required; a single picked point leaves the input
                // invalid.
                if (SelectedPoints == null || SelectedPoints.Count < 2)
                {
                    IsInputValid = false;
                }
            }
            catch
            {
                // Any exception ends as invalid input; SelectedPoints may then hold a partly
                // filled list.
                IsInputValid = false;
            }
        }

        /// <summary>
        /// Replaces every value that the parent plugin reports as its dialog default marker with a
        /// fixed fallback, for the scalar settings and for each layer.
        /// </summary>
        private void GetValuesFromDialog()
        {
            if (_parent.IsDefaultValue(configurationFilePath))
            {
                configurationFilePath = string.Empty;
            }
            if (_parent.IsDefaultValue(groupType))
            {
                groupType = 0;
            }
            // A zero or negative height is treated like an unset one, so -100 or 0 both become
            // 2800.
            if (_parent.IsDefaultValue(wallHeight) || pelnovel.Compare.LE(wallHeight, 0))
            {
                wallHeight = 2800;
            }
            if (_parent.IsDefaultValue(onPlanePositionValue))
            {
                onPlanePositionValue = 0;
            }
            if (_parent.IsDefaultValue(atDepthPositionValue))
            {
                atDepthPositionValue = 0;
            }

            for (int i = 0; i < layerProperties.Count; i++)
            {
                // Copies the struct; changes take effect only through the write-back at the end of
                // the loop.
                Constants.LayerProperties item = layerProperties[i];
                if (_parent.IsDefaultValue(item.prefix))
                {
                    item.prefix = string.Empty;
                }
                if (_parent.IsDefaultValue(item.startNumber))
                {
                    item.startNumber = 0;
                }
                if (_parent.IsDefaultValue(item.finish))
                {
                    item.finish = string.Empty;
                }
                if (_parent.IsDefaultValue(item.layerClass))
                {
                    // Index 0 defaults to class "2" and every other index to its own number. For
                    // example, index 3 gets "3", so layers 0 and 2 both default to "2".
                    if (i != 0) { item.layerClass = i.ToString(); } else { item.layerClass = "2"; }
                }
                if (_parent.IsDefaultValue(item.zone))
                {
                    // Same rule as the class default: "2" for index 0, otherwise the index as
                    // text.
                    if (i != 0) { item.zone = i.ToString(); } else { item.zone = "2"; }
                }
                if (_parent.IsDefaultValue(item.comment))
                {
                    item.comment = string.Empty;
                }
                // Stores the modified copy back into the list; without this the defaults would be
                // lost.
                layerProperties[i] = item;
            }
        }

        /// <summary>
        /// Builds seven layer records from the dialog fields numbered 0 to 6, with thickness 0 and
        /// an empty material grade for every layer. Each struct is declared without new, so every
        /// field must be assigned before Add; a new field in LayerProperties needs an assignment in
        /// all seven blocks.
        /// </summary>
        private void CreateLayerProperties(StructuresData data)
        {
            Constants.LayerProperties layerPropertiesItem_00;
            layerPropertiesItem_00.prefix = data.LayerPrefix0;
            layerPropertiesItem_00.startNumber = data.LayerStartNumber0;
            layerPropertiesItem_00.finish = data.LayerFinish0;
            layerPropertiesItem_00.layerClass = data.LayerClass0;
            layerPropertiesItem_00.zone = data.LayerZone0;
            layerPropertiesItem_00.comment = data.LayerComment0;
            layerPropertiesItem_00.thickness = 0;
            // Only layer 0 gets number 1; layers 1 to 6 start at 0.
            layerPropertiesItem_00.number = 1;
            layerPropertiesItem_00.materialGrade = string.Empty;
            layerProperties.Add(layerPropertiesItem_00);

            Constants.LayerProperties layerPropertiesItem_01;
            layerPropertiesItem_01.prefix = data.LayerPrefix1;
            layerPropertiesItem_01.startNumber = data.LayerStartNumber1;
            layerPropertiesItem_01.finish = data.LayerFinish1;
            layerPropertiesItem_01.layerClass = data.LayerClass1;
            layerPropertiesItem_01.zone = data.LayerZone1;
            layerPropertiesItem_01.comment = data.LayerComment1;
            layerPropertiesItem_01.thickness = 0;
            layerPropertiesItem_01.materialGrade = string.Empty;
            layerPropertiesItem_01.number = 0;
            layerProperties.Add(layerPropertiesItem_01);

            Constants.LayerProperties layerPropertiesItem_02;
            layerPropertiesItem_02.prefix = data.LayerPrefix2;
            layerPropertiesItem_02.startNumber = data.LayerStartNumber2;
            layerPropertiesItem_02.finish = data.LayerFinish2;
            layerPropertiesItem_02.layerClass = data.LayerClass2;
            layerPropertiesItem_02.zone = data.LayerZone2;
            layerPropertiesItem_02.comment = data.LayerComment2;
            layerPropertiesItem_02.thickness = 0;
            layerPropertiesItem_02.materialGrade = string.Empty;
            layerPropertiesItem_02.number = 0;
            layerProperties.Add(layerPropertiesItem_02);

            Constants.LayerProperties layerPropertiesItem_03;
            layerPropertiesItem_03.prefix = data.LayerPrefix3;
            layerPropertiesItem_03.startNumber = data.LayerStartNumber3;
            layerPropertiesItem_03.finish = data.LayerFinish3;
            layerPropertiesItem_03.layerClass = data.LayerClass3;
            layerPropertiesItem_03.zone = data.LayerZone3;
            layerPropertiesItem_03.comment = data.LayerComment3;
            layerPropertiesItem_03.thickness = 0;
            layerPropertiesItem_03.materialGrade = string.Empty;
            layerPropertiesItem_03.number = 0;
            layerProperties.Add(layerPropertiesItem_03);

            Constants.LayerProperties layerPropertiesItem_04;
            layerPropertiesItem_04.prefix = data.LayerPrefix4;
            layerPropertiesItem_04.startNumber = data.LayerStartNumber4;
            layerPropertiesItem_04.finish = data.LayerFinish4;
            layerPropertiesItem_04.layerClass = data.LayerClass4;
            layerPropertiesItem_04.zone = data.LayerZone4;
            layerPropertiesItem_04.comment = data.LayerComment4;
            layerPropertiesItem_04.thickness = 0;
            layerPropertiesItem_04.materialGrade = string.Empty;
            layerPropertiesItem_04.number = 0;
            layerProperties.Add(layerPropertiesItem_04);

            Constants.LayerProperties layerPropertiesItem_05;
            layerPropertiesItem_05.prefix = data.LayerPrefix5;
            layerPropertiesItem_05.startNumber = data.LayerStartNumber5;
            layerPropertiesItem_05.finish = data.LayerFinish5;
            layerPropertiesItem_05.layerClass = data.LayerClass5;
            layerPropertiesItem_05.zone = data.LayerZone5;
            layerPropertiesItem_05.comment = data.LayerComment5;
            layerPropertiesItem_05.thickness = 0;
            layerPropertiesItem_05.materialGrade = string.Empty;
            layerPropertiesItem_05.number = 0;
            layerProperties.Add(layerPropertiesItem_05);

            Constants.LayerProperties layerPropertiesItem_06;
            layerPropertiesItem_06.prefix = data.LayerPrefix6;
            layerPropertiesItem_06.startNumber = data.LayerStartNumber6;
            layerPropertiesItem_06.finish = data.LayerFinish6;
            layerPropertiesItem_06.layerClass = data.LayerClass6;
            layerPropertiesItem_06.zone = data.LayerZone6;
            layerPropertiesItem_06.comment = data.LayerComment6;
            layerPropertiesItem_06.thickness = 0;
            layerPropertiesItem_06.materialGrade = string.Empty;
            layerPropertiesItem_06.number = 0;
            layerProperties.Add(layerPropertiesItem_06);
        }

        /// <summary>
        /// Builds ten UDA records from the dialog fields numbered 1 to 10 and appends them in that
        /// order. Type and target codes are translated by GetUDAType and GetUDAObjectType.
        /// </summary>
        private void CreateUDAProperties(StructuresData data)
        {
            Constants.UDAProperties UDAProperties1 = new Constants.UDAProperties();
            UDAProperties1.name = data.UDAName1;
            UDAProperties1.type = GetUDAType(data.UDAType1);
            UDAProperties1.value = data.UDAValue1;
            UDAProperties1.part = GetUDAObjectType(data.UDAObject1);
            udaProperties.Add(UDAProperties1);

            Constants.UDAProperties UDAProperties2 = new Constants.UDAProperties();
            UDAProperties2.name = data.UDAName2;
            UDAProperties2.type = GetUDAType(data.UDAType2);
            UDAProperties2.value = data.UDAValue2;
            UDAProperties2.part = GetUDAObjectType(data.UDAObject2);
            udaProperties.Add(UDAProperties2);

            Constants.UDAProperties UDAProperties3 = new Constants.UDAProperties();
            UDAProperties3.name = data.UDAName3;
            UDAProperties3.type = GetUDAType(data.UDAType3);
            UDAProperties3.value = data.UDAValue3;
            UDAProperties3.part = GetUDAObjectType(data.UDAObject3);
            udaProperties.Add(UDAProperties3);

            Constants.UDAProperties UDAProperties4 = new Constants.UDAProperties();
            UDAProperties4.name = data.UDAName4;
            UDAProperties4.type = GetUDAType(data.UDAType4);
            UDAProperties4.value = data.UDAValue4;
            UDAProperties4.part = GetUDAObjectType(data.UDAObject4);
            udaProperties.Add(UDAProperties4);

            Constants.UDAProperties UDAProperties5 = new Constants.UDAProperties();
            UDAProperties5.name = data.UDAName5;
            UDAProperties5.type = GetUDAType(data.UDAType5);
            UDAProperties5.value = data.UDAValue5;
            UDAProperties5.part = GetUDAObjectType(data.UDAObject5);
            udaProperties.Add(UDAProperties5);

            Constants.UDAProperties UDAProperties6 = new Constants.UDAProperties();
            UDAProperties6.name = data.UDAName6;
            UDAProperties6.type = GetUDAType(data.UDAType6);
            UDAProperties6.value = data.UDAValue6;
            UDAProperties6.part = GetUDAObjectType(data.UDAObject6);
            udaProperties.Add(UDAProperties6);

            Constants.UDAProperties UDAProperties7 = new Constants.UDAProperties();
            UDAProperties7.name = data.UDAName7;
            UDAProperties7.type = GetUDAType(data.UDAType7);
            UDAProperties7.value = data.UDAValue7;
            UDAProperties7.part = GetUDAObjectType(data.UDAObject7);
            udaProperties.Add(UDAProperties7);

            Constants.UDAProperties UDAProperties8 = new Constants.UDAProperties();
            UDAProperties8.name = data.UDAName8;
            UDAProperties8.type = GetUDAType(data.UDAType8);
            UDAProperties8.value = data.UDAValue8;
            UDAProperties8.part = GetUDAObjectType(data.UDAObject8);
            udaProperties.Add(UDAProperties8);

            Constants.UDAProperties UDAProperties9 = new Constants.UDAProperties();
            UDAProperties9.name = data.UDAName9;
            UDAProperties9.type = GetUDAType(data.UDAType9);
            UDAProperties9.value = data.UDAValue9;
            UDAProperties9.part = GetUDAObjectType(data.UDAObject9);
            udaProperties.Add(UDAProperties9);

            Constants.UDAProperties UDAProperties10 = new Constants.UDAProperties();
            UDAProperties10.name = data.UDAName10;
            UDAProperties10.type = GetUDAType(data.UDAType10);
            UDAProperties10.value = data.UDAValue10;
            UDAProperties10.part = GetUDAObjectType(data.UDAObject10);
            udaProperties.Add(UDAProperties10);
        }

        /// <summary>
        /// Maps the dialog code to a UDA type: 0 String, 1 Integer, 2 Float, 3 Option. Any other
        /// code falls back to String, so 7 gives String.
        /// </summary>
        private static Constants.UDAType GetUDAType(int type)
        {
            Constants.UDAType returnType;
            switch (type)
            {
                case 0:
                    returnType = Constants.UDAType.String;
                    break;
                case 1:
                    returnType = Constants.UDAType.Integer;
                    break;
                case 2:
                    returnType = Constants.UDAType.Float;
                    break;
                case 3:
                    returnType = Constants.UDAType.Option;
                    break;
                default:
                    returnType = Constants.UDAType.String;
                    break;
            }
            return returnType;
        }

        /// <summary>
        /// Codes 0 to 6 select a single layer and 7 selects layers 1 to 6. Code 8 selects layers 0
        /// to 6, and out-of-range codes such as -1 or 9 fall back to Layer_0.
        /// </summary>
        private static Constants.UDAObjectType GetUDAObjectType(int type)
        {
            Constants.UDAObjectType returnType;
            switch (type)
            {
                case 0:
                    returnType = Constants.UDAObjectType.Layer_0;
                    break;
                case 1:
                    returnType = Constants.UDAObjectType.Layer_1;
                    break;
                case 2:
                    returnType = Constants.UDAObjectType.Layer_2;
                    break;
                case 3:
                    returnType = Constants.UDAObjectType.Layer_3;
                    break;
                case 4:
                    returnType = Constants.UDAObjectType.Layer_4;
                    break;
                case 5:
                    returnType = Constants.UDAObjectType.Layer_5;
                    break;
                case 6:
                    returnType = Constants.UDAObjectType.Layer_6;
                    break;
                case 7:
                    returnType = Constants.UDAObjectType.Layers_1_6;
                    break;
                case 8:
                    returnType = Constants.UDAObjectType.Layers_0_6;
                    break;
                default:
                    returnType = Constants.UDAObjectType.Layer_0;
                    break;
            }
            return returnType;
        }
    }
}
