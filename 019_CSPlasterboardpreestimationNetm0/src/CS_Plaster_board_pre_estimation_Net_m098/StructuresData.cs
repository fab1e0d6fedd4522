/*
 * Holds the plaster board plugin's settings as public fields. Each field is tied by a
 * StructuresField attribute to the name in its string, and Tekla Structures stores and restores
 * the value under that name. The general settings cover the configuration file path, integer
 * selectors, the wall's height, name, profile and material, and its on-plane and at-depth
 * positions. Seven layer slots, numbered 0 to 6, each repeat the same six fields. Ten user defined
 * attribute slots, numbered 1 to 10, each repeat the same four fields. No logic lives here, so any
 * defaulting or range checking of these values has to happen in the code that reads them.
 */
using System;
using Tekla.Structures.Model.UI;
using Tekla.Structures.Plugins;

namespace CS_Plaster_board_pre_estimation_Net_m098
{
    /// <summary>
    /// Field names and attribute strings do not always match, as with ConfigurationFilePath and
    /// ConfigFilePath. The attribute string is the key the value is kept under, so changing a
    /// string changes which stored value the field receives, while renaming only the C# field
    /// leaves the key as it was.
    /// </summary>
    public class StructuresData
    {
        #region Fields

        [StructuresField("ConfigFilePath")]
        public string ConfigurationFilePath;
        
        /// <summary>
        /// GroupType, WallType, GenerateObject, UDALevel and CastUnitType are all stored as
        /// integers, so any choice they represent is held as a number rather than as text.
        /// </summary>
        [StructuresField("GroupType")]
        public int GroupType;

        [StructuresField("WallType")]
        public int WallType;

        [StructuresField("GenerateObj")]
        public int GenerateObject;

        [StructuresField("UDALevel")]
        public int UDALevel;

        [StructuresField("CastUnitType")]
        public int CastUnitType;

        /// <summary>
        /// WallHeight is a double, unlike the integer selectors above, so it can hold fractional
        /// values.
        /// </summary>
        [StructuresField("WallHeight")]
        public double WallHeight;

        [StructuresField("WallName")]
        public string WallName;

        [StructuresField("WallProfile")]
        public string WallProfile;

        [StructuresField("WallMaterial")]
        public string WallMaterial;

        /// <summary>
        /// Each position comes as a pair of an integer position field and a double value field:
        /// OnPlanePosition with OnPlanePositionValue here, and AtDepthPosition with
        /// AtDepthPositionValue below.
        /// </summary>
        [StructuresField("OnPlanePos")]
        public Int32 OnPlanePosition;

        [StructuresField("OnPlaneVal")]
        public double OnPlanePositionValue;

        [StructuresField("AtDepthPos")]
        public Int32 AtDepthPosition;

        [StructuresField("AtDepthVal")]
        public double AtDepthPositionValue;

        //Layer Ordering

        [StructuresField("LayerPrefix0")]
        public string LayerPrefix0;

        /// <summary>
        /// Layer slot 0 is the prefix above, this start number, and the finish, class, zone and
        /// comment strings that follow. Slots 1 to 6 repeat the same six fields, with the digit
        /// changed in both the field name and the attribute string.
        /// </summary>
        [StructuresField("LayerStartNo0")]
        public Int32 LayerStartNumber0;

        [StructuresField("LayerFinish0")]
        public string LayerFinish0;

        [StructuresField("LayerClass0")]
        public string LayerClass0;

        [StructuresField("LayerZone0")]
        public string LayerZone0;

        /// <summary>
        /// The stored key shortens the name to LayerCom plus the slot digit, so anything looking
        /// the value up by attribute name must use LayerCom0, not LayerComment0.
        /// </summary>
        [StructuresField("LayerCom0")]
        public string LayerComment0;

        [StructuresField("LayerPrefix1")]
        public string LayerPrefix1;

        [StructuresField("LayerStartNo1")]
        public Int32 LayerStartNumber1;

        [StructuresField("LayerFinish1")]
        public string LayerFinish1;

        [StructuresField("LayerClass1")]
        public string LayerClass1;

        [StructuresField("LayerZone1")]
        public string LayerZone1;

        [StructuresField("LayerCom1")]
        public string LayerComment1;

        [StructuresField("LayerPrefix2")]
        public string LayerPrefix2;

        [StructuresField("LayerStartNo2")]
        public Int32 LayerStartNumber2;

        [StructuresField("LayerFinish2")]
        public string LayerFinish2;

        [StructuresField("LayerClass2")]
        public string LayerClass2;

        [StructuresField("LayerZone2")]
        public string LayerZone2;

        [StructuresField("LayerCom2")]
        public string LayerComment2;

        [StructuresField("LayerPrefix3")]
        public string LayerPrefix3;

        [StructuresField("LayerStartNo3")]
        public Int32 LayerStartNumber3;

        [StructuresField("LayerFinish3")]
        public string LayerFinish3;

        [StructuresField("LayerClass3")]
        public string LayerClass3;

        [StructuresField("LayerZone3")]
        public string LayerZone3;

        [StructuresField("LayerCom3")]
        public string LayerComment3;

        [StructuresField("LayerPrefix4")]
        public string LayerPrefix4;

        [StructuresField("LayerStartNo4")]
        public Int32 LayerStartNumber4;

        [StructuresField("LayerFinish4")]
        public string LayerFinish4;

        [StructuresField("LayerClass4")]
        public string LayerClass4;

        [StructuresField("LayerZone4")]
        public string LayerZone4;

        [StructuresField("LayerCom4")]
        public string LayerComment4;

        [StructuresField("LayerPrefix5")]
        public string LayerPrefix5;

        [StructuresField("LayerStartNo5")]
        public Int32 LayerStartNumber5;

        [StructuresField("LayerFinish5")]
        public string LayerFinish5;

        [StructuresField("LayerClass5")]
        public string LayerClass5;

        [StructuresField("LayerZone5")]
        public string LayerZone5;

        [StructuresField("LayerCom5")]
        public string LayerComment5;

        [StructuresField("LayerPrefix6")]
        public string LayerPrefix6;

        [StructuresField("LayerStartNo6")]
        public Int32 LayerStartNumber6;

        [StructuresField("LayerFinish6")]
        public string LayerFinish6;

        [StructuresField("LayerClass6")]
        public string LayerClass6;

        [StructuresField("LayerZone6")]
        public string LayerZone6;

        /// <summary>
        /// Slot 6 is the last layer slot, giving seven in all; the layer slots count from 0, while
        /// the attribute slots below count from 1.
        /// </summary>
        [StructuresField("LayerCom6")]
        public string LayerComment6;

        //User Defined Attribute 1

        [StructuresField("UDAName1")]
        public string UDAName1;

        /// <summary>
        /// Slot 1 groups a name string and a value string with two integers, the type and object
        /// fields. Slots 2 to 10 repeat this shape, so adding a slot means adding all four fields
        /// with matching attribute strings.
        /// </summary>
        [StructuresField("UDAType1")]
        public Int32 UDAType1;

        [StructuresField("UDAValue1")]
        public string UDAValue1;

        [StructuresField("UDAObject1")]
        public Int32 UDAObject1;

        //User Defined Attribute 2

        [StructuresField("UDAName2")]
        public string UDAName2;

        [StructuresField("UDAType2")]
        public Int32 UDAType2;

        [StructuresField("UDAValue2")]
        public string UDAValue2;

        [StructuresField("UDAObject2")]
        public Int32 UDAObject2;

        //User Defined Attribute 3

        [StructuresField("UDAName3")]
        public string UDAName3;

        [StructuresField("UDAType3")]
        public Int32 UDAType3;

        [StructuresField("UDAValue3")]
        public string UDAValue3;

        [StructuresField("UDAObject3")]
        public Int32 UDAObject3;

        //User Defined Attribute 4

        [StructuresField("UDAName4")]
        public string UDAName4;

        [StructuresField("UDAType4")]
        public Int32 UDAType4;

        [StructuresField("UDAValue4")]
        public string UDAValue4;

        [StructuresField("UDAObject4")]
        public Int32 UDAObject4;

        //User Defined Attribute 5

        [StructuresField("UDAName5")]
        public string UDAName5;

        [StructuresField("UDAType5")]
        public Int32 UDAType5;

        [StructuresField("UDAValue5")]
        public string UDAValue5;

        [StructuresField("UDAObject5")]
        public Int32 UDAObject5;

        //User Defined Attribute 6

        [StructuresField("UDAName6")]
        public string UDAName6;

        [StructuresField("UDAType6")]
        public Int32 UDAType6;

        [StructuresField("UDAValue6")]
        public string UDAValue6;

        [StructuresField("UDAObject6")]
        public Int32 UDAObject6;

        //User Defined Attribute 7

        [StructuresField("UDAName7")]
        public string UDAName7;

        [StructuresField("UDAType7")]
        public Int32 UDAType7;

        [StructuresField("UDAValue7")]
        public string UDAValue7;

        [StructuresField("UDAObject7")]
        public Int32 UDAObject7;

        //User Defined Attribute 8

        [StructuresField("UDAName8")]
        public string UDAName8;

        [StructuresField("UDAType8")]
        public Int32 UDAType8;

        [StructuresField("UDAValue8")]
        public string UDAValue8;

        [StructuresField("UDAObject8")]
        public Int32 UDAObject8;

        //User Defined Attribute 9

        [StructuresField("UDAName9")]
        public string UDAName9;

        [StructuresField("UDAType9")]
        public Int32 UDAType9;

        [StructuresField("UDAValue9")]
        public string UDAValue9;

        [StructuresField("UDAObject9")]
        public Int32 UDAObject9;

        //User Defined Attribute 10

        [StructuresField("UDAName10")]
        public string UDAName10;

        [StructuresField("UDAType10")]
        public Int32 UDAType10;

        [StructuresField("UDAValue10")]
        public string UDAValue10;

        /// <summary>
        /// UDAObject10 closes the tenth and last attribute slot.
        /// </summary>
        [StructuresField("UDAObject10")]
        public Int32 UDAObject10;

        #endregion
    }
}
