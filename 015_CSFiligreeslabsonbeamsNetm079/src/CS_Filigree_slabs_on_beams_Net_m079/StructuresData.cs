/*
 * Receives the plug-in's input values from the host. The Tekla plug-in framework fills each public
 * field from the input attribute named in its StructuresField string, matching by that string and
 * not by the field name. The fields come in groups: left, main and right distances and angles;
 * main and secondary object selections for each side; slab profile, numbering and user fields;
 * unification tolerances; left and right border parts; three cutout pairs; and five numbered slab
 * layouts. No value is checked or converted here; each field simply holds what the host supplies,
 * in its declared type.
 */
using Tekla.Structures.Plugins;

namespace CS_Filigree_slabs_on_beams_Net_m079
{
    /// <summary>
    /// The plug-in's attributes as the host hands them over: one field per value that
    /// FiligreeSlabParameters reads, named after the field. A value left unset holds the host's
    /// empty value, which FiligreeSlabParameters replaces by its default.
    /// </summary>
    public class StructuresData
    {
        /// <summary>
        /// Changing an attribute string cuts the field off from the dialog and saved values of that
        /// name, while renaming only the field does not. The six distances give a left and a right
        /// value for each of the left, main and right sides.
        /// </summary>
        [StructuresField("LeftLeftDist")]
        public double LeftLeftDist;
        [StructuresField("LeftRightDist")]
        public double LeftRightDist;
        [StructuresField("MainLeftDist")]
        public double MainLeftDist;
        [StructuresField("MainRightDist")]
        public double MainRightDist;
        [StructuresField("RightLeftDist")]
        public double RightLeftDist;
        [StructuresField("RightRightDist")]
        public double RightRightDist;
        [StructuresField("LeftSlabAngle")]
        public double LeftSlabAngle;
        [StructuresField("LeftSlabAngleType")]
        public int LeftSlabAngleType;
        [StructuresField("RightSlabAngle")]
        public double RightSlabAngle;
        [StructuresField("RightSlabAngleType")]
        public int RightSlabAngleType;
        [StructuresField("MainLeftSlab")]
        public int MainLeftSlab;
        [StructuresField("MainRightSlab")]
        public int MainRightSlab;
        /// <summary>
        /// Each side has a main and a secondary block of four fields: an int selection switch and
        /// three texts (classes, names, filter), held exactly as entered.
        /// </summary>
        [StructuresField("LeftSecondaryObjects")]
        public int LeftSecondaryObjects;
        [StructuresField("LeftSecondaryClasses")]
        public string LeftSecondaryClasses;
        [StructuresField("LeftSecondaryNames")]
        public string LeftSecondaryNames;
        [StructuresField("LeftSecondaryFilter")]
        public string LeftSecondaryFilter;
        [StructuresField("LeftMainObjects")]
        public int LeftMainObjects;
        [StructuresField("LeftMainClasses")]
        public string LeftMainClasses;
        [StructuresField("LeftMainNames")]
        public string LeftMainNames;
        [StructuresField("LeftMainFilter")]
        public string LeftMainFilter;
        [StructuresField("RightMainObjects")]
        public int RightMainObjects;
        [StructuresField("RightMainClasses")]
        public string RightMainClasses;
        [StructuresField("RightMainNames")]
        public string RightMainNames;
        [StructuresField("RightMainFilter")]
        public string RightMainFilter;
        [StructuresField("RightSecondaryObjects")]
        public int RightSecondaryObjects;
        [StructuresField("RightSecondaryClasses")]
        public string RightSecondaryClasses;
        [StructuresField("RightSecondaryNames")]
        public string RightSecondaryNames;
        [StructuresField("RightSecondaryFilter")]
        public string RightSecondaryFilter;
        /// <summary>
        /// The profile thickness and width are whole numbers here, unlike the double width of each
        /// numbered slab layout further down.
        /// </summary>
        [StructuresField("SlabProfileThickness")]
        public int SlabProfileThickness;
        [StructuresField("SlabProfileWidth")]
        public int SlabProfileWidth;
        /// <summary>
        /// Prefix, start number and comment each come in a plain variant and a "2" variant, as do
        /// the border prefixes and start numbers.
        /// </summary>
        [StructuresField("SlabPrefix")]
        public string SlabPrefix;
        [StructuresField("SlabPrefix2")]
        public string SlabPrefix2;
        [StructuresField("SlabStartNum")]
        public int SlabStartNum;
        [StructuresField("SlabStartNum2")]
        public int SlabStartNum2;
        [StructuresField("SlabMaterial")]
        public string SlabMaterial;
        [StructuresField("SlabName")]
        public string SlabName;
        [StructuresField("SlabClass")]
        public string SlabClass;
        [StructuresField("SlabComment")]
        public string SlabComment;
        [StructuresField("SlabComment2")]
        public string SlabComment2;
        [StructuresField("SlabFinish")]
        public string SlabFinish;
        [StructuresField("SlabUserField1")]
        public string SlabUserField1;
        [StructuresField("SlabUserField2")]
        public string SlabUserField2;
        [StructuresField("SlabUserField3")]
        public string SlabUserField3;
        [StructuresField("SlabUserField4")]
        public string SlabUserField4;
        [StructuresField("PlayBetweenSlabs")]
        public double PlayBetweenSlabs;
        [StructuresField("SlabType")]
        public int SlabType;
        [StructuresField("SlabBeamPrefix")]
        public string SlabBeamPrefix;
        [StructuresField("SlabJoin")]
        public int SlabJoin;
        [StructuresField("UnifySlabs")]
        public int UnifySlabs;
        /// <summary>
        /// These two follow the same split as Constants.PointTolerance. In
        /// GeometryUtils.ComparePolygonInCertainTolerance, a corner nearer the centre than its
        /// shape corner is held to the smaller tolerance, and any other corner to the bigger one,
        /// capped by its offset.
        /// </summary>
        [StructuresField("UnifyBiggerTolerance")]
        public double UnifyBiggerTolerance;
        [StructuresField("UnifySmallerTolerance")]
        public double UnifySmallerTolerance;
        /// <summary>
        /// Units differ among the angle checks: GeometryUtils.GetStandardShape takes degrees and
        /// ModifiedShape takes radians. Whoever passes this value on must match the unit of the
        /// method it goes to.
        /// </summary>
        [StructuresField("UnifyAngleTolerance")]
        public double UnifyAngleTolerance;
        /// <summary>
        /// Read through Constants.GetSlabRightAnglesType, 0, 1 and 2 map to Default, NoChange and
        /// PerpendicularHalfPosition. Any other value gives the fallback the caller passes.
        /// </summary>
        [StructuresField("RightAnglesStart")]
        public int RightAnglesStart;
        [StructuresField("RightAnglesShapeStartValue")]
        public double RightAnglesShapeStartValue;
        /// <summary>
        /// The left and right border blocks mirror each other with eleven fields each: a switch,
        /// profile, two prefixes, two start numbers, name, class, comment, finish and an int
        /// rotation.
        /// </summary>
        [StructuresField("LeftBorder")]
        public int LeftBorder;
        [StructuresField("LeftBorderProfile")]
        public string LeftBorderProfile;
        [StructuresField("LeftBorderPrefix")]
        public string LeftBorderPrefix;
        [StructuresField("LeftBorderPrefix2")]
        public string LeftBorderPrefix2;
        [StructuresField("LeftBorderStartNum")]
        public int LeftBorderStartNum;
        [StructuresField("LeftBorderStartNum2")]
        public int LeftBorderStartNum2;
        [StructuresField("LeftBorderName")]
        public string LeftBorderName;
        [StructuresField("LeftBorderClass")]
        public string LeftBorderClass;
        [StructuresField("LeftBorderComment")]
        public string LeftBorderComment;
        [StructuresField("LeftBorderFinish")]
        public string LeftBorderFinish;
        [StructuresField("LeftBorderRotation")]
        public int LeftBorderRotation;
        [StructuresField("RightBorder")]
        public int RightBorder;
        [StructuresField("RightBorderProfile")]
        public string RightBorderProfile;
        [StructuresField("RightBorderPrefix")]
        public string RightBorderPrefix;
        [StructuresField("RightBorderPrefix2")]
        public string RightBorderPrefix2;
        [StructuresField("RightBorderStartNum")]
        public int RightBorderStartNum;
        [StructuresField("RightBorderStartNum2")]
        public int RightBorderStartNum2;
        [StructuresField("RightBorderName")]
        public string RightBorderName;
        [StructuresField("RightBorderClass")]
        public string RightBorderClass;
        [StructuresField("RightBorderComment")]
        public string RightBorderComment;
        [StructuresField("RightBorderFinish")]
        public string RightBorderFinish;
        [StructuresField("RightBorderRotation")]
        public int RightBorderRotation;
        /// <summary>
        /// This one position value serves both borders; there is no separate left and right field.
        /// </summary>
        [StructuresField("BorderPosition")]
        public int BorderPosition;
        /// <summary>
        /// The cutout offsets are strings, not numbers, so any numeric use has to parse them. An
        /// unset one holds the host's empty string value.
        /// </summary>
        [StructuresField("cutoutClass1")]
        public string cutoutClass1;
        [StructuresField("cutoutOffset1")]
        public string cutoutOffset1;
        [StructuresField("cutoutClass2")]
        public string cutoutClass2;
        [StructuresField("cutoutOffset2")]
        public string cutoutOffset2;
        [StructuresField("cutoutClass3")]
        public string cutoutClass3;
        [StructuresField("cutoutOffset3")]
        public string cutoutOffset3;
        /// <summary>
        /// Each numbered layout carries the seven members of Constants.SlabDefinition, but in host
        /// types. The direction is an int where the struct has a bool, and the column numbers are
        /// one string where the struct has a List&lt;int&gt;. Both need converting before a
        /// SlabDefinition can be filled.
        /// </summary>
        [StructuresField("SlabDirection1")]
        public int SlabDirection1;
        [StructuresField("SlabColumnNumberList1")]
        public string SlabColumnNumberList1;
        /// <summary>
        /// Read through Constants.GetSlabAdjustmentType: 0 gives RestSlabOnlySlabLength, 1 Slab and
        /// 2 StandardWidthOnly, while 3 to 8 give the cut, rest-slab and ADJUST_ON_BEAMS types. For
        /// example, 4 gives CutRightSide and sets profileWidthChange, as does any value from 3 to
        /// 7. Anything below 0 or above 8 gives DefaultSlab.
        /// </summary>
        [StructuresField("SlabAdjustmentType1")]
        public int SlabAdjustmentType1;
        [StructuresField("SlabProfile1")]
        public string SlabProfile1;
        /// <summary>
        /// A double per layout, whereas the general SlabProfileWidth above is an int.
        /// </summary>
        [StructuresField("SlabProfileWidth1")]
        public double SlabProfileWidth1;
        [StructuresField("SlabPosition1")]
        public int SlabPosition1;
        [StructuresField("SlabClass1")]
        public string SlabClass1;
        /// <summary>
        /// Layouts 2 to 5 repeat layout 1's seven fields, with the layout number at the end of each
        /// attribute string.
        /// </summary>
        [StructuresField("SlabDirection2")]
        public int SlabDirection2;
        [StructuresField("SlabColumnNumberList2")]
        public string SlabColumnNumberList2;
        [StructuresField("SlabAdjustmentType2")]
        public int SlabAdjustmentType2;
        [StructuresField("SlabProfile2")]
        public string SlabProfile2;
        [StructuresField("SlabProfileWidth2")]
        public double SlabProfileWidth2;
        [StructuresField("SlabPosition2")]
        public int SlabPosition2;
        [StructuresField("SlabClass2")]
        public string SlabClass2;
        [StructuresField("SlabDirection3")]
        public int SlabDirection3;
        [StructuresField("SlabColumnNumberList3")]
        public string SlabColumnNumberList3;
        [StructuresField("SlabAdjustmentType3")]
        public int SlabAdjustmentType3;
        [StructuresField("SlabProfile3")]
        public string SlabProfile3;
        [StructuresField("SlabProfileWidth3")]
        public double SlabProfileWidth3;
        [StructuresField("SlabPosition3")]
        public int SlabPosition3;
        [StructuresField("SlabClass3")]
        public string SlabClass3;
        [StructuresField("SlabDirection4")]
        public int SlabDirection4;
        [StructuresField("SlabColumnNumberList4")]
        public string SlabColumnNumberList4;
        [StructuresField("SlabAdjustmentType4")]
        public int SlabAdjustmentType4;
        [StructuresField("SlabProfile4")]
        public string SlabProfile4;
        [StructuresField("SlabProfileWidth4")]
        public double SlabProfileWidth4;
        [StructuresField("SlabPosition4")]
        public int SlabPosition4;
        [StructuresField("SlabClass4")]
        public string SlabClass4;
        /// <summary>
        /// The fifth layout is the last one the host can fill; a further layout would need seven
        /// new fields, each with its own attribute string.
        /// </summary>
        [StructuresField("SlabDirection5")]
        public int SlabDirection5;
        [StructuresField("SlabColumnNumberList5")]
        public string SlabColumnNumberList5;
        [StructuresField("SlabAdjustmentType5")]
        public int SlabAdjustmentType5;
        [StructuresField("SlabProfile5")]
        public string SlabProfile5;
        [StructuresField("SlabProfileWidth5")]
        public double SlabProfileWidth5;
        [StructuresField("SlabPosition5")]
        public int SlabPosition5;
        [StructuresField("SlabClass5")]
        public string SlabClass5;
    }
}
