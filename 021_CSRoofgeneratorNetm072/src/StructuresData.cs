/*
 * Holds the user's input for a roof generator plugin as one flat set of public fields, each bound
 * by a StructuresField attribute to a named input value of the Tekla plugin framework. The
 * framework matches each field by the attribute's string, not by the C# field name, and stores the
 * value in the field's declared type: double, int or string. The class has no methods, constructor
 * or checks, so ranges, defaults and the meaning of each code are left to whatever reads the
 * instance. Numbered fields form parallel series whose index ties an angle, height, flag and
 * overlap value to the same position. Because the series are split and interleaved, the order of
 * declaration does not follow index order.
 */
namespace CS_Roof_generator_Net_m072
{
    using Tekla.Structures;
    using Tekla.Structures.Datatype;
    using Tekla.Structures.Plugins;

    /// <summary>
    /// Structures.dat data container.
    /// </summary>
    public class StructuresData
    {
        /// <summary>
        /// First half of the 40-entry angle series: Angle1 to Angle20 are declared here and Angle21
        /// to Angle40 follow RoofOverlap further down. The binding is by attribute string, so the
        /// split has no effect on how values are read; a value named "Angle7" lands in Angle7
        /// wherever it is declared. Like every numeric field here, it stays 0 until a value is
        /// written into it.
        /// </summary>
        [StructuresField("Angle1")]
        public double Angle1;

        [StructuresField("Angle2")]
        public double Angle2;

        [StructuresField("Angle3")]
        public double Angle3;

        [StructuresField("Angle4")]
        public double Angle4;

        [StructuresField("Angle5")]
        public double Angle5;

        [StructuresField("Angle6")]
        public double Angle6;

        [StructuresField("Angle7")]
        public double Angle7;

        [StructuresField("Angle8")]
        public double Angle8;

        [StructuresField("Angle9")]
        public double Angle9;

        [StructuresField("Angle10")]
        public double Angle10;

        [StructuresField("Angle11")]
        public double Angle11;

        [StructuresField("Angle12")]
        public double Angle12;

        [StructuresField("Angle13")]
        public double Angle13;

        [StructuresField("Angle14")]
        public double Angle14;

        [StructuresField("Angle15")]
        public double Angle15;

        [StructuresField("Angle16")]
        public double Angle16;

        [StructuresField("Angle17")]
        public double Angle17;

        [StructuresField("Angle18")]
        public double Angle18;

        [StructuresField("Angle19")]
        public double Angle19;

        [StructuresField("Angle20")]
        public double Angle20;

        /// <summary>
        /// Twenty integer switches, CreateRoof1 to CreateRoof20, that share their index with Angle1
        /// to Angle20; CreateRoof21 to CreateRoof40 appear later. They are plain ints, not bools,
        /// so any value the input holds is kept as is, and code reading them decides which values
        /// count as on.
        /// </summary>
        [StructuresField("CreateRoof1")]
        public int CreateRoof1;

        [StructuresField("CreateRoof2")]
        public int CreateRoof2;

        [StructuresField("CreateRoof3")]
        public int CreateRoof3;

        [StructuresField("CreateRoof4")]
        public int CreateRoof4;

        [StructuresField("CreateRoof5")]
        public int CreateRoof5;

        [StructuresField("CreateRoof6")]
        public int CreateRoof6;

        [StructuresField("CreateRoof7")]
        public int CreateRoof7;

        [StructuresField("CreateRoof8")]
        public int CreateRoof8;

        [StructuresField("CreateRoof9")]
        public int CreateRoof9;

        [StructuresField("CreateRoof10")]
        public int CreateRoof10;

        [StructuresField("CreateRoof11")]
        public int CreateRoof11;

        [StructuresField("CreateRoof12")]
        public int CreateRoof12;

        [StructuresField("CreateRoof13")]
        public int CreateRoof13;

        [StructuresField("CreateRoof14")]
        public int CreateRoof14;

        [StructuresField("CreateRoof15")]
        public int CreateRoof15;

        [StructuresField("CreateRoof16")]
        public int CreateRoof16;

        [StructuresField("CreateRoof17")]
        public int CreateRoof17;

        [StructuresField("CreateRoof18")]
        public int CreateRoof18;

        [StructuresField("CreateRoof19")]
        public int CreateRoof19;

        [StructuresField("CreateRoof20")]
        public int CreateRoof20;

        /// <summary>
        /// Seven string fields, Sides1 to Sides7, which line up by index with the seven RoofType,
        /// RoofHeight and HeightLimit fields below. As reference-type fields they are null until
        /// set, so a reader must treat null and an empty string as possible inputs before parsing
        /// or comparing them.
        /// </summary>
        [StructuresField("Sides1")]
        public string Sides1;

        [StructuresField("Sides2")]
        public string Sides2;

        [StructuresField("Sides3")]
        public string Sides3;

        [StructuresField("Sides4")]
        public string Sides4;

        [StructuresField("Sides5")]
        public string Sides5;

        [StructuresField("Sides6")]
        public string Sides6;

        [StructuresField("Sides7")]
        public string Sides7;

        /// <summary>
        /// Seven integer selectors, RoofType1 to RoofType7, one per Sides entry with the same
        /// index. The meaning of each number is defined only by the code that reads them, so adding
        /// an option means changing that consumer, not this field.
        /// </summary>
        [StructuresField("RoofType1")]
        public int RoofType1;

        [StructuresField("RoofType2")]
        public int RoofType2;

        [StructuresField("RoofType3")]
        public int RoofType3;

        [StructuresField("RoofType4")]
        public int RoofType4;

        [StructuresField("RoofType5")]
        public int RoofType5;

        [StructuresField("RoofType6")]
        public int RoofType6;

        [StructuresField("RoofType7")]
        public int RoofType7;

        /// <summary>
        /// Seven double values, RoofHeight1 to RoofHeight7, paired by index with Sides1 to Sides7
        /// and RoofType1 to RoofType7. Units are whatever the input supplies; nothing here converts
        /// or bounds them, so zero and negative values reach the consumer unchanged.
        /// </summary>
        [StructuresField("RoofHeight1")]
        public double RoofHeight1;

        [StructuresField("RoofHeight2")]
        public double RoofHeight2;

        [StructuresField("RoofHeight3")]
        public double RoofHeight3;

        [StructuresField("RoofHeight4")]
        public double RoofHeight4;

        [StructuresField("RoofHeight5")]
        public double RoofHeight5;

        [StructuresField("RoofHeight6")]
        public double RoofHeight6;

        [StructuresField("RoofHeight7")]
        public double RoofHeight7;

        /// <summary>
        /// Seven integer settings, HeightLimit1 to HeightLimit7, again indexed alongside the Sides,
        /// RoofType and RoofHeight series. Keeping all four seven-entry series the same length
        /// matters to any loop that walks them by a shared index; removing one entry would break
        /// that pairing.
        /// </summary>
        [StructuresField("HeightLimit1")]
        public int HeightLimit1;

        [StructuresField("HeightLimit2")]
        public int HeightLimit2;

        [StructuresField("HeightLimit3")]
        public int HeightLimit3;

        [StructuresField("HeightLimit4")]
        public int HeightLimit4;

        [StructuresField("HeightLimit5")]
        public int HeightLimit5;

        [StructuresField("HeightLimit6")]
        public int HeightLimit6;

        [StructuresField("HeightLimit7")]
        public int HeightLimit7;

        /// <summary>
        /// A single integer setting with no index, stored apart from the numbered HeightLimit
        /// series; it is an int, so it carries a code rather than a measure.
        /// </summary>
        [StructuresField("SetHeight")]
        public int SetHeight;

        /// <summary>
        /// A single double overlap value, separate from the forty numbered Overlap fields and from
        /// OverlapType further down. It sits between the two halves of the angle series only by
        /// declaration order, which has no effect on binding.
        /// </summary>
        [StructuresField("RoofOverlap")]
        public double RoofOverlap;

        /// <summary>
        /// Second half of the angle series, Angle21 to Angle40, completing the forty entries that
        /// Angle1 to Angle20 began. Each index here pairs with Height21 to Height40 and
        /// CreateRoof21 to CreateRoof40 below; for example, index 25 links Angle25, Height25 and
        /// CreateRoof25.
        /// </summary>
        [StructuresField("Angle21")]
        public double Angle21;

        [StructuresField("Angle22")]
        public double Angle22;

        [StructuresField("Angle23")]
        public double Angle23;

        [StructuresField("Angle24")]
        public double Angle24;

        [StructuresField("Angle25")]
        public double Angle25;

        [StructuresField("Angle26")]
        public double Angle26;

        [StructuresField("Angle27")]
        public double Angle27;

        [StructuresField("Angle28")]
        public double Angle28;

        [StructuresField("Angle29")]
        public double Angle29;

        [StructuresField("Angle30")]
        public double Angle30;

        [StructuresField("Angle31")]
        public double Angle31;

        [StructuresField("Angle32")]
        public double Angle32;

        [StructuresField("Angle33")]
        public double Angle33;

        [StructuresField("Angle34")]
        public double Angle34;

        [StructuresField("Angle35")]
        public double Angle35;

        [StructuresField("Angle36")]
        public double Angle36;

        [StructuresField("Angle37")]
        public double Angle37;

        [StructuresField("Angle38")]
        public double Angle38;

        [StructuresField("Angle39")]
        public double Angle39;

        [StructuresField("Angle40")]
        public double Angle40;

        /// <summary>
        /// Heights for indexes 21 to 40; Height1 to Height20 are declared near the end of the
        /// class. Together the two blocks give forty double heights, matching the forty angles and
        /// forty CreateRoof switches.
        /// </summary>
        [StructuresField("Height21")]
        public double Height21;

        [StructuresField("Height22")]
        public double Height22;

        [StructuresField("Height23")]
        public double Height23;

        [StructuresField("Height24")]
        public double Height24;

        [StructuresField("Height25")]
        public double Height25;

        [StructuresField("Height26")]
        public double Height26;

        [StructuresField("Height27")]
        public double Height27;

        [StructuresField("Height28")]
        public double Height28;

        [StructuresField("Height29")]
        public double Height29;

        [StructuresField("Height30")]
        public double Height30;

        [StructuresField("Height31")]
        public double Height31;

        [StructuresField("Height32")]
        public double Height32;

        [StructuresField("Height33")]
        public double Height33;

        [StructuresField("Height34")]
        public double Height34;

        [StructuresField("Height35")]
        public double Height35;

        [StructuresField("Height36")]
        public double Height36;

        [StructuresField("Height37")]
        public double Height37;

        [StructuresField("Height38")]
        public double Height38;

        [StructuresField("Height39")]
        public double Height39;

        [StructuresField("Height40")]
        public double Height40;

        /// <summary>
        /// CreateRoof21 to CreateRoof40, the integer switches for the second half of the indexed
        /// series. With CreateRoof1 to CreateRoof20 they make forty switches, one for each Angle
        /// and Height index.
        /// </summary>
        [StructuresField("CreateRoof21")]
        public int CreateRoof21;

        [StructuresField("CreateRoof22")]
        public int CreateRoof22;

        [StructuresField("CreateRoof23")]
        public int CreateRoof23;

        [StructuresField("CreateRoof24")]
        public int CreateRoof24;

        [StructuresField("CreateRoof25")]
        public int CreateRoof25;

        [StructuresField("CreateRoof26")]
        public int CreateRoof26;

        [StructuresField("CreateRoof27")]
        public int CreateRoof27;

        [StructuresField("CreateRoof28")]
        public int CreateRoof28;

        [StructuresField("CreateRoof29")]
        public int CreateRoof29;

        [StructuresField("CreateRoof30")]
        public int CreateRoof30;

        [StructuresField("CreateRoof31")]
        public int CreateRoof31;

        [StructuresField("CreateRoof32")]
        public int CreateRoof32;

        [StructuresField("CreateRoof33")]
        public int CreateRoof33;

        [StructuresField("CreateRoof34")]
        public int CreateRoof34;

        [StructuresField("CreateRoof35")]
        public int CreateRoof35;

        [StructuresField("CreateRoof36")]
        public int CreateRoof36;

        [StructuresField("CreateRoof37")]
        public int CreateRoof37;

        [StructuresField("CreateRoof38")]
        public int CreateRoof38;

        [StructuresField("CreateRoof39")]
        public int CreateRoof39;

        [StructuresField("CreateRoof40")]
        public int CreateRoof40;

        /// <summary>
        /// Three double dimensions, PlateThickness, PlateWidth and PlateHeight, with no index, so
        /// one value each applies to the whole run. Zero is their value when unset, and nothing in
        /// this class stops a zero or negative size from reaching the code that uses them.
        /// </summary>
        [StructuresField("PlateThickness")]
        public double PlateThickness;

        [StructuresField("PlateWidth")]
        public double PlateWidth;

        [StructuresField("PlateHeight")]
        public double PlateHeight;

        /// <summary>
        /// Prefix and StartNo form a string and integer pair; Prefix is null when unset while
        /// StartNo becomes 0, so a consumer cannot tell an unset StartNo from an explicit 0 by this
        /// field alone.
        /// </summary>
        [StructuresField("Prefix")]
        public string Prefix;

        [StructuresField("StartNo")]
        public int StartNo;

        /// <summary>
        /// AssPrefix and AssStartNo repeat the Prefix and StartNo pattern as a second string and
        /// integer pair, with the same null and 0 defaults when unset.
        /// </summary>
        [StructuresField("AssPrefix")]
        public string AssPrefix;

        [StructuresField("AssStartNo")]
        public int AssStartNo;

        /// <summary>
        /// Four free-text settings, Material, Name, Class and Comment, all strings and all null
        /// until set. Class here is a field named with a C# keyword-like word, which is legal
        /// because C# keywords are lowercase.
        /// </summary>
        [StructuresField("Material")]
        public string Material;

        [StructuresField("Name")]
        public string Name;

        [StructuresField("Class")]
        public string Class;

        [StructuresField("Comment")]
        public string Comment;

        /// <summary>
        /// DepthType is an integer code and Depth a double amount; the code presumably selects how
        /// Depth is applied, but that is decided only by the consumer, since this class does not
        /// link the two fields.
        /// </summary>
        [StructuresField("DepthType")]
        public int DepthType;

        [StructuresField("Depth")]
        public double Depth;

        /// <summary>
        /// FitPlates and CreatePlate are integer switches, not bools, so any integer the input
        /// holds is stored unchanged.
        /// </summary>
        [StructuresField("FitPlates")]
        public int FitPlates;

        [StructuresField("CreatePlate")]
        public int CreatePlate;

        /// <summary>
        /// A single string name, null until set, separate from the Name field above.
        /// </summary>
        [StructuresField("AssemblyName")]
        public string AssemblyName;

        /// <summary>
        /// Five string names, UdaNameOne to UdaNameFive. Their attribute strings start with a
        /// lowercase "uda" while the fields start with "Uda"; the lowercase string is what binds
        /// the value, so renaming the field is harmless but changing the string would leave the
        /// field unfilled.
        /// </summary>
        [StructuresField("udaNameOne")]
        public string UdaNameOne;

        [StructuresField("udaNameTwo")]
        public string UdaNameTwo;

        [StructuresField("udaNameThree")]
        public string UdaNameThree;

        [StructuresField("udaNameFour")]
        public string UdaNameFour;

        [StructuresField("udaNameFive")]
        public string UdaNameFive;

        /// <summary>
        /// Five integer type codes, UdaType1 to UdaType5, matched by number to UdaNameOne to
        /// UdaNameFive and UdaValue1 to UdaValue5. The name fields use words and these use digits,
        /// so code pairing them must map "One" to 1 by hand.
        /// </summary>
        [StructuresField("UdaType1")]
        public int UdaType1;

        [StructuresField("UdaType2")]
        public int UdaType2;

        [StructuresField("UdaType3")]
        public int UdaType3;

        [StructuresField("UdaType4")]
        public int UdaType4;

        [StructuresField("UdaType5")]
        public int UdaType5;

        /// <summary>
        /// Five values stored as strings whatever their intended type, so a consumer must parse
        /// each one according to the matching UdaType code and handle null, empty or unparsable
        /// text.
        /// </summary>
        [StructuresField("UdaValue1")]
        public string UdaValue1;

        [StructuresField("UdaValue2")]
        public string UdaValue2;

        [StructuresField("UdaValue3")]
        public string UdaValue3;

        [StructuresField("UdaValue4")]
        public string UdaValue4;

        [StructuresField("UdaValue5")]
        public string UdaValue5;

        /// <summary>
        /// Twenty integer codes, HangOverType1 to HangOverType20, whose count matches the first
        /// twenty indexes of the Angle, Height and CreateRoof series. There is no entry for indexes
        /// 21 to 40.
        /// </summary>
        [StructuresField("HangOverType1")]
        public int HangOverType1;

        [StructuresField("HangOverType2")]
        public int HangOverType2;

        [StructuresField("HangOverType3")]
        public int HangOverType3;

        [StructuresField("HangOverType4")]
        public int HangOverType4;

        [StructuresField("HangOverType5")]
        public int HangOverType5;

        [StructuresField("HangOverType6")]
        public int HangOverType6;

        [StructuresField("HangOverType7")]
        public int HangOverType7;

        [StructuresField("HangOverType8")]
        public int HangOverType8;

        [StructuresField("HangOverType9")]
        public int HangOverType9;

        [StructuresField("HangOverType10")]
        public int HangOverType10;

        [StructuresField("HangOverType11")]
        public int HangOverType11;

        [StructuresField("HangOverType12")]
        public int HangOverType12;

        [StructuresField("HangOverType13")]
        public int HangOverType13;

        [StructuresField("HangOverType14")]
        public int HangOverType14;

        [StructuresField("HangOverType15")]
        public int HangOverType15;

        [StructuresField("HangOverType16")]
        public int HangOverType16;

        [StructuresField("HangOverType17")]
        public int HangOverType17;

        [StructuresField("HangOverType18")]
        public int HangOverType18;

        [StructuresField("HangOverType19")]
        public int HangOverType19;

        [StructuresField("HangOverType20")]
        public int HangOverType20;

        /// <summary>
        /// Forty double overlaps, Overlap1 to Overlap40, one for each index of the forty-entry
        /// Angle and Height series. They are independent of the single RoofOverlap field declared
        /// earlier.
        /// </summary>
        [StructuresField("Overlap1")]
        public double Overlap1;

        [StructuresField("Overlap2")]
        public double Overlap2;

        [StructuresField("Overlap3")]
        public double Overlap3;

        [StructuresField("Overlap4")]
        public double Overlap4;

        [StructuresField("Overlap5")]
        public double Overlap5;

        [StructuresField("Overlap6")]
        public double Overlap6;

        [StructuresField("Overlap7")]
        public double Overlap7;

        [StructuresField("Overlap8")]
        public double Overlap8;

        [StructuresField("Overlap9")]
        public double Overlap9;

        [StructuresField("Overlap10")]
        public double Overlap10;

        [StructuresField("Overlap11")]
        public double Overlap11;

        [StructuresField("Overlap12")]
        public double Overlap12;

        [StructuresField("Overlap13")]
        public double Overlap13;

        [StructuresField("Overlap14")]
        public double Overlap14;

        [StructuresField("Overlap15")]
        public double Overlap15;

        [StructuresField("Overlap16")]
        public double Overlap16;

        [StructuresField("Overlap17")]
        public double Overlap17;

        [StructuresField("Overlap18")]
        public double Overlap18;

        [StructuresField("Overlap19")]
        public double Overlap19;

        [StructuresField("Overlap20")]
        public double Overlap20;

        [StructuresField("Overlap21")]
        public double Overlap21;

        [StructuresField("Overlap22")]
        public double Overlap22;

        [StructuresField("Overlap23")]
        public double Overlap23;

        [StructuresField("Overlap24")]
        public double Overlap24;

        [StructuresField("Overlap25")]
        public double Overlap25;

        [StructuresField("Overlap26")]
        public double Overlap26;

        [StructuresField("Overlap27")]
        public double Overlap27;

        [StructuresField("Overlap28")]
        public double Overlap28;

        [StructuresField("Overlap29")]
        public double Overlap29;

        [StructuresField("Overlap30")]
        public double Overlap30;

        [StructuresField("Overlap31")]
        public double Overlap31;

        [StructuresField("Overlap32")]
        public double Overlap32;

        [StructuresField("Overlap33")]
        public double Overlap33;

        [StructuresField("Overlap34")]
        public double Overlap34;

        [StructuresField("Overlap35")]
        public double Overlap35;

        [StructuresField("Overlap36")]
        public double Overlap36;

        [StructuresField("Overlap37")]
        public double Overlap37;

        [StructuresField("Overlap38")]
        public double Overlap38;

        [StructuresField("Overlap39")]
        public double Overlap39;

        [StructuresField("Overlap40")]
        public double Overlap40;

        /// <summary>
        /// Eighteen integer codes, InnerCornerType1 to InnerCornerType18; this series is shorter
        /// than the twenty-entry and forty-entry series, so a loop that shares an index with them
        /// must stop at 18 to stay within the declared fields.
        /// </summary>
        [StructuresField("InnerCornerType1")]
        public int InnerCornerType1;

        [StructuresField("InnerCornerType2")]
        public int InnerCornerType2;

        [StructuresField("InnerCornerType3")]
        public int InnerCornerType3;

        [StructuresField("InnerCornerType4")]
        public int InnerCornerType4;

        [StructuresField("InnerCornerType5")]
        public int InnerCornerType5;

        [StructuresField("InnerCornerType6")]
        public int InnerCornerType6;

        [StructuresField("InnerCornerType7")]
        public int InnerCornerType7;

        [StructuresField("InnerCornerType8")]
        public int InnerCornerType8;

        [StructuresField("InnerCornerType9")]
        public int InnerCornerType9;

        [StructuresField("InnerCornerType10")]
        public int InnerCornerType10;

        [StructuresField("InnerCornerType11")]
        public int InnerCornerType11;

        [StructuresField("InnerCornerType12")]
        public int InnerCornerType12;

        [StructuresField("InnerCornerType13")]
        public int InnerCornerType13;

        [StructuresField("InnerCornerType14")]
        public int InnerCornerType14;

        [StructuresField("InnerCornerType15")]
        public int InnerCornerType15;

        [StructuresField("InnerCornerType16")]
        public int InnerCornerType16;

        [StructuresField("InnerCornerType17")]
        public int InnerCornerType17;

        [StructuresField("InnerCornerType18")]
        public int InnerCornerType18;

        /// <summary>
        /// A single integer code with no index, separate from the forty Overlap values and from
        /// RoofOverlap.
        /// </summary>
        [StructuresField("OverlapType")]
        public int OverlapType;

        /// <summary>
        /// First half of the height series, Height1 to Height20, completing the forty heights begun
        /// by Height21 to Height40 earlier in the class. Each pairs by index with Angle1 to Angle20
        /// and CreateRoof1 to CreateRoof20.
        /// </summary>
        [StructuresField("Height1")]
        public double Height1;

        [StructuresField("Height2")]
        public double Height2;

        [StructuresField("Height3")]
        public double Height3;

        [StructuresField("Height4")]
        public double Height4;

        [StructuresField("Height5")]
        public double Height5;

        [StructuresField("Height6")]
        public double Height6;

        [StructuresField("Height7")]
        public double Height7;

        [StructuresField("Height8")]
        public double Height8;

        [StructuresField("Height9")]
        public double Height9;

        [StructuresField("Height10")]
        public double Height10;

        [StructuresField("Height11")]
        public double Height11;

        [StructuresField("Height12")]
        public double Height12;

        [StructuresField("Height13")]
        public double Height13;

        [StructuresField("Height14")]
        public double Height14;

        [StructuresField("Height15")]
        public double Height15;

        [StructuresField("Height16")]
        public double Height16;

        [StructuresField("Height17")]
        public double Height17;

        [StructuresField("Height18")]
        public double Height18;

        [StructuresField("Height19")]
        public double Height19;

        [StructuresField("Height20")]
        public double Height20;

        /// <summary>
        /// Twenty double offsets, HeightOffset1 to HeightOffset20, matching the first twenty
        /// indexes of the Height series. As with HangOverType, no offset exists for indexes 21 to
        /// 40, so code handling those indexes has no offset to read.
        /// </summary>
        [StructuresField("HeightOffset1")]
        public double HeightOffset1;

        [StructuresField("HeightOffset2")]
        public double HeightOffset2;

        [StructuresField("HeightOffset3")]
        public double HeightOffset3;

        [StructuresField("HeightOffset4")]
        public double HeightOffset4;

        [StructuresField("HeightOffset5")]
        public double HeightOffset5;

        [StructuresField("HeightOffset6")]
        public double HeightOffset6;

        [StructuresField("HeightOffset7")]
        public double HeightOffset7;

        [StructuresField("HeightOffset8")]
        public double HeightOffset8;

        [StructuresField("HeightOffset9")]
        public double HeightOffset9;

        [StructuresField("HeightOffset10")]
        public double HeightOffset10;

        [StructuresField("HeightOffset11")]
        public double HeightOffset11;

        [StructuresField("HeightOffset12")]
        public double HeightOffset12;

        [StructuresField("HeightOffset13")]
        public double HeightOffset13;

        [StructuresField("HeightOffset14")]
        public double HeightOffset14;

        [StructuresField("HeightOffset15")]
        public double HeightOffset15;

        [StructuresField("HeightOffset16")]
        public double HeightOffset16;

        [StructuresField("HeightOffset17")]
        public double HeightOffset17;

        [StructuresField("HeightOffset18")]
        public double HeightOffset18;

        [StructuresField("HeightOffset19")]
        public double HeightOffset19;

        [StructuresField("HeightOffset20")]
        public double HeightOffset20;
    }
}
