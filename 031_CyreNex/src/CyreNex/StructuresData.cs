/*
 * Holds the input values of a Tekla Structures plugin as public fields, each tagged with a
 * StructuresField attribute whose string is the name the plugin framework uses to find and fill
 * that field. The class has no logic of its own: values arrive from the framework into these
 * fields, and any behaviour lives in the code that reads them. Most settings come in numbered sets
 * whose suffix ties together values of the same slot across several sets; the sets run 1 to 6, 1
 * to 10, or shorter ranges. Each field's C# type (string, int or double) decides the form in which
 * its value is held.
 */
using System;
using Tekla.Structures.Plugins;
using System.Windows.Forms;

namespace CyreNex
{
    /// <summary>
    /// A flat data holder with no constructor, properties or methods. Fields have no initializers,
    /// so a freshly constructed instance holds null in every string field and 0 in every int and
    /// double field until something assigns them. Nothing here checks ranges, cross-field
    /// consistency or nulls; every such rule must be kept by the code that reads these values.
    /// Binding goes by the attribute string, not by the C# name, so a field may be renamed freely,
    /// but changing an attribute string breaks the link with any value stored under the old name.
    /// </summary>
    public class StructuresData
    {
        /// <summary>
        /// Zone1 to Zone6 start the six-slot string sets. A string field may still be null if
        /// nothing assigned it, so code reading any of these should allow for null as well as empty
        /// text, since calling a string method on null throws.
        /// </summary>
        [StructuresField("Zone1")]
        public String Zone1;
        [StructuresField("Zone2")]
        public String Zone2;
        [StructuresField("Zone3")]
        public String Zone3;
        [StructuresField("Zone4")]
        public String Zone4;
        [StructuresField("Zone5")]
        public String Zone5;
        [StructuresField("Zone6")]
        public String Zone6;

        /// <summary>
        /// StartOffset1 to StartOffset6 share the 1-to-6 suffix of the Zone fields, so StartOffset3
        /// and Zone3 belong to the same slot. As double fields they accept fractional values; 0 is
        /// also the value before assignment, so a 0 read here cannot by itself show whether a zero
        /// was entered or nothing was set.
        /// </summary>
        [StructuresField("StartOffset1")]
        public double StartOffset1;
        [StructuresField("StartOffset2")]
        public double StartOffset2;
        [StructuresField("StartOffset3")]
        public double StartOffset3;
        [StructuresField("StartOffset4")]
        public double StartOffset4;
        [StructuresField("StartOffset5")]
        public double StartOffset5;
        [StructuresField("StartOffset6")]
        public double StartOffset6;

        /// <summary>
        /// EndOffset1 to EndOffset6 pair with StartOffset1 to StartOffset6 by suffix. Nothing in
        /// this class requires the start and end values of a slot to relate in any way; each is an
        /// independent field.
        /// </summary>
        [StructuresField("EndOffset1")]
        public double EndOffset1;
        [StructuresField("EndOffset2")]
        public double EndOffset2;
        [StructuresField("EndOffset3")]
        public double EndOffset3;
        [StructuresField("EndOffset4")]
        public double EndOffset4;
        [StructuresField("EndOffset5")]
        public double EndOffset5;
        [StructuresField("EndOffset6")]
        public double EndOffset6;

        /// <summary>
        /// The N and D fields form a grid keyed by two digits: the first digit runs 1 to 4 and the
        /// second 1 to 6, giving 24 int fields named N11 to N46. For example, N23 has first digit 2
        /// and second digit 3, and its attribute key is the same string, N23.
        /// </summary>
        [StructuresField("N11")]
        public int N11;
        [StructuresField("N12")]
        public int N12;
        [StructuresField("N13")]
        public int N13;
        [StructuresField("N14")]
        public int N14;
        [StructuresField("N15")]
        public int N15;
        [StructuresField("N16")]
        public int N16;

        /// <summary>
        /// D11 to D16 follow the same two-digit scheme as the N fields but are doubles, so the D
        /// grid also holds 24 fields, D11 to D46. N14 and D14 share the same two-digit slot by
        /// name.
        /// </summary>
        [StructuresField("D11")]
        public double D11;
        [StructuresField("D12")]
        public double D12;
        [StructuresField("D13")]
        public double D13;
        [StructuresField("D14")]
        public double D14;
        [StructuresField("D15")]
        public double D15;
        [StructuresField("D16")]
        public double D16;

        /// <summary>
        /// Second row of the N grid, N21 to N26; the second digit again runs 1 to 6, matching the
        /// six-slot sets such as Zone1 to Zone6.
        /// </summary>
        [StructuresField("N21")]
        public int N21;
        [StructuresField("N22")]
        public int N22;
        [StructuresField("N23")]
        public int N23;
        [StructuresField("N24")]
        public int N24;
        [StructuresField("N25")]
        public int N25;
        [StructuresField("N26")]
        public int N26;

        /// <summary>
        /// Second row of the D grid, D21 to D26, doubles with the same two-digit keys as their
        /// field names.
        /// </summary>
        [StructuresField("D21")]
        public double D21;
        [StructuresField("D22")]
        public double D22;
        [StructuresField("D23")]
        public double D23;
        [StructuresField("D24")]
        public double D24;
        [StructuresField("D25")]
        public double D25;
        [StructuresField("D26")]
        public double D26;

        /// <summary>
        /// Third row of the N grid, N31 to N36, int fields keyed exactly by their names.
        /// </summary>
        [StructuresField("N31")]
        public int N31;
        [StructuresField("N32")]
        public int N32;
        [StructuresField("N33")]
        public int N33;
        [StructuresField("N34")]
        public int N34;
        [StructuresField("N35")]
        public int N35;
        [StructuresField("N36")]
        public int N36;

        /// <summary>
        /// Third row of the D grid, D31 to D36.
        /// </summary>
        [StructuresField("D31")]
        public double D31;
        [StructuresField("D32")]
        public double D32;
        [StructuresField("D33")]
        public double D33;
        [StructuresField("D34")]
        public double D34;
        [StructuresField("D35")]
        public double D35;
        [StructuresField("D36")]
        public double D36;

        /// <summary>
        /// Fourth and last row of the N grid, N41 to N46; there is no fifth row, so a first digit
        /// of 5 or 6 has no N field.
        /// </summary>
        [StructuresField("N41")]
        public int N41;
        [StructuresField("N42")]
        public int N42;
        [StructuresField("N43")]
        public int N43;
        [StructuresField("N44")]
        public int N44;
        [StructuresField("N45")]
        public int N45;
        [StructuresField("N46")]
        public int N46;

        /// <summary>
        /// Fourth and last row of the D grid, D41 to D46, closing the 24-field double grid.
        /// </summary>
        [StructuresField("D41")]
        public double D41;
        [StructuresField("D42")]
        public double D42;
        [StructuresField("D43")]
        public double D43;
        [StructuresField("D44")]
        public double D44;
        [StructuresField("D45")]
        public double D45;
        [StructuresField("D46")]
        public double D46;

        /// <summary>
        /// Direction1 to Direction6 are int fields, so whatever choice they record is held as a
        /// whole number; each suffix matches the six-slot numbering used by the Zone and offset
        /// sets.
        /// </summary>
        [StructuresField("Direction1")]
        public int Direction1;
        [StructuresField("Direction2")]
        public int Direction2;
        [StructuresField("Direction3")]
        public int Direction3;
        [StructuresField("Direction4")]
        public int Direction4;
        [StructuresField("Direction5")]
        public int Direction5;
        [StructuresField("Direction6")]
        public int Direction6;

        /// <summary>
        /// PlateLayer1 to PlateLayer6 are ints in the same six-slot numbering; like every int field
        /// here, 0 is both a possible entered value and the value before assignment.
        /// </summary>
        [StructuresField("PlateLayer1")]
        public int PlateLayer1;
        [StructuresField("PlateLayer2")]
        public int PlateLayer2;
        [StructuresField("PlateLayer3")]
        public int PlateLayer3;
        [StructuresField("PlateLayer4")]
        public int PlateLayer4;
        [StructuresField("PlateLayer5")]
        public int PlateLayer5;
        [StructuresField("PlateLayer6")]
        public int PlateLayer6;

        /// <summary>
        /// RestDirection1 to RestDirection6 form a separate int set from Direction1 to Direction6,
        /// with their own keys, so setting one never changes the other.
        /// </summary>
        [StructuresField("RestDirection1")]
        public int RestDirection1;
        [StructuresField("RestDirection2")]
        public int RestDirection2;
        [StructuresField("RestDirection3")]
        public int RestDirection3;
        [StructuresField("RestDirection4")]
        public int RestDirection4;
        [StructuresField("RestDirection5")]
        public int RestDirection5;
        [StructuresField("RestDirection6")]
        public int RestDirection6;

        /// <summary>
        /// PlateDisHor and PlateDisVer are single doubles, not numbered sets, so they apply once
        /// for the whole input rather than per slot.
        /// </summary>
        [StructuresField("PlateDisHor")]
        public double PlateDisHor;
        [StructuresField("PlateDisVer")]
        public double PlateDisVer;

        /// <summary>
        /// TopEdge and BottomEdge are single double fields keyed by their own names; no rule here
        /// ties one to the other.
        /// </summary>
        [StructuresField("TopEdge")]
        public double TopEdge;
        [StructuresField("BottomEdge")]
        public double BottomEdge;

        /// <summary>
        /// PlatesOrder is a single int whose key matches its name; as an int it records a
        /// whole-number choice.
        /// </summary>
        [StructuresField("PlatesOrder")]
        public int PlatesOrder;

        /// <summary>
        /// OffsetsOrder is a single int, separate from PlatesOrder, with its own key.
        /// </summary>
        [StructuresField("OffsetsOrder")]
        public int OffsetsOrder;

        /// <summary>
        /// WallPosition is a single int field keyed by its own name.
        /// </summary>
        [StructuresField("WallPosition")]
        public int WallPosition;

        /// <summary>
        /// ExtraOffset is a single double applying to the whole input rather than to one numbered
        /// slot.
        /// </summary>
        [StructuresField("ExtraOffset")]
        public double ExtraOffset;

        /// <summary>
        /// The field name GrouptType differs from its key GroupType. Code in this assembly refers
        /// to GrouptType, while the framework and any stored values use GroupType; the key string
        /// must stay as written for existing values to keep loading into this field.
        /// </summary>
        [StructuresField("GroupType")]
        public int GrouptType;

        /// <summary>
        /// ConfigFilePath is held as plain text; this class does not check that it names an
        /// existing file, and the value may be null or empty.
        /// </summary>
        [StructuresField("ConfigFilePath")]
        public String ConfigFilePath;

        /// <summary>
        /// Thickness1 to Thickness6 are doubles in the six-slot numbering, so Thickness2 shares its
        /// slot with Zone2, StartOffset2 and the other sets ending in 2.
        /// </summary>
        [StructuresField("Thickness1")]
        public double Thickness1;
        [StructuresField("Thickness2")]
        public double Thickness2;
        [StructuresField("Thickness3")]
        public double Thickness3;
        [StructuresField("Thickness4")]
        public double Thickness4;
        [StructuresField("Thickness5")]
        public double Thickness5;
        [StructuresField("Thickness6")]
        public double Thickness6;

        /// <summary>
        /// MaxWidth1 to MaxWidth6 are doubles; each pairs by suffix with MinWidth1 to MinWidth6
        /// below.
        /// </summary>
        [StructuresField("MaxWidth1")]
        public double MaxWidth1;
        [StructuresField("MaxWidth2")]
        public double MaxWidth2;
        [StructuresField("MaxWidth3")]
        public double MaxWidth3;
        [StructuresField("MaxWidth4")]
        public double MaxWidth4;
        [StructuresField("MaxWidth5")]
        public double MaxWidth5;
        [StructuresField("MaxWidth6")]
        public double MaxWidth6;

        /// <summary>
        /// MinWidth1 to MinWidth6 are independent of MaxWidth1 to MaxWidth6: nothing here enforces
        /// that a minimum stays at or below its maximum, so a reader that needs that order must
        /// check it.
        /// </summary>
        [StructuresField("MinWidth1")]
        public double MinWidth1;
        [StructuresField("MinWidth2")]
        public double MinWidth2;
        [StructuresField("MinWidth3")]
        public double MinWidth3;
        [StructuresField("MinWidth4")]
        public double MinWidth4;
        [StructuresField("MinWidth5")]
        public double MinWidth5;
        [StructuresField("MinWidth6")]
        public double MinWidth6;

        /// <summary>
        /// MaxHeight1 to MaxHeight6 pair by suffix with the MinHeight set that follows.
        /// </summary>
        [StructuresField("MaxHeight1")]
        public double MaxHeight1;
        [StructuresField("MaxHeight2")]
        public double MaxHeight2;
        [StructuresField("MaxHeight3")]
        public double MaxHeight3;
        [StructuresField("MaxHeight4")]
        public double MaxHeight4;
        [StructuresField("MaxHeight5")]
        public double MaxHeight5;
        [StructuresField("MaxHeight6")]
        public double MaxHeight6;

        /// <summary>
        /// The fields MinHeight1 to MinHeight6 are bound to keys MinHeigh1 to MinHeigh6, which
        /// differ from the field names; the framework matches the key, so these key strings must
        /// stay exactly as written for stored values to load. As with widths, no minimum-to-maximum
        /// order is enforced.
        /// </summary>
        [StructuresField("MinHeigh1")]        
        public double MinHeight1;
        [StructuresField("MinHeigh2")]
        public double MinHeight2;
        [StructuresField("MinHeigh3")]
        public double MinHeight3;
        [StructuresField("MinHeigh4")]
        public double MinHeight4;
        [StructuresField("MinHeigh5")]
        public double MinHeight5;
        [StructuresField("MinHeigh6")]
        public double MinHeight6;

        /// <summary>
        /// Prefix1 to Prefix6 open a run of six-slot string sets: Prefix, Class, Material, Name,
        /// Comment and ZonePlate, plus the int set StartNo. Values in the same slot share a suffix,
        /// so Prefix4, StartNo4 and Material4 belong together.
        /// </summary>
        [StructuresField("Prefix1")]
        public String Prefix1;
        [StructuresField("Prefix2")]
        public String Prefix2;
        [StructuresField("Prefix3")]
        public String Prefix3;
        [StructuresField("Prefix4")]
        public String Prefix4;
        [StructuresField("Prefix5")]
        public String Prefix5;
        [StructuresField("Prefix6")]
        public String Prefix6;

        /// <summary>
        /// StartNo1 to StartNo6 are ints in the six-slot numbering, held alongside the string
        /// Prefix set.
        /// </summary>
        [StructuresField("StartNo1")]
        public int StartNo1;
        [StructuresField("StartNo2")]
        public int StartNo2;
        [StructuresField("StartNo3")]
        public int StartNo3;
        [StructuresField("StartNo4")]
        public int StartNo4;
        [StructuresField("StartNo5")]
        public int StartNo5;
        [StructuresField("StartNo6")]
        public int StartNo6;

        /// <summary>
        /// Class1 to Class6 are strings, not numbers, so any value entered is kept as text and may
        /// be null.
        /// </summary>
        [StructuresField("Class1")]
        public String Class1;
        [StructuresField("Class2")]
        public String Class2;
        [StructuresField("Class3")]
        public String Class3;
        [StructuresField("Class4")]
        public String Class4;
        [StructuresField("Class5")]
        public String Class5;
        [StructuresField("Class6")]
        public String Class6;

        /// <summary>
        /// Material1 to Material6 are strings in the same six-slot numbering.
        /// </summary>
        [StructuresField("Material1")]
        public String Material1;
        [StructuresField("Material2")]
        public String Material2;
        [StructuresField("Material3")]
        public String Material3;
        [StructuresField("Material4")]
        public String Material4;
        [StructuresField("Material5")]
        public String Material5;
        [StructuresField("Material6")]
        public String Material6;

        /// <summary>
        /// Name1 to Name6 follow the same six-slot pattern; each may be null or empty.
        /// </summary>
        [StructuresField("Name1")]
        public String Name1;
        [StructuresField("Name2")]
        public String Name2;
        [StructuresField("Name3")]
        public String Name3;
        [StructuresField("Name4")]
        public String Name4;
        [StructuresField("Name5")]
        public String Name5;
        [StructuresField("Name6")]
        public String Name6;

        /// <summary>
        /// Comment1 to Comment6 follow the same pattern as the Name set.
        /// </summary>
        [StructuresField("Comment1")]
        public String Comment1;
        [StructuresField("Comment2")]
        public String Comment2;
        [StructuresField("Comment3")]
        public String Comment3;
        [StructuresField("Comment4")]
        public String Comment4;
        [StructuresField("Comment5")]
        public String Comment5;
        [StructuresField("Comment6")]
        public String Comment6;

        /// <summary>
        /// ZonePlate1 to ZonePlate6 are strings, separate from the Zone1 to Zone6 set that opens
        /// the class, with their own keys.
        /// </summary>
        [StructuresField("ZonePlate1")]
        public String ZonePlate1;
        [StructuresField("ZonePlate2")]
        public String ZonePlate2;
        [StructuresField("ZonePlate3")]
        public String ZonePlate3;
        [StructuresField("ZonePlate4")]
        public String ZonePlate4;
        [StructuresField("ZonePlate5")]
        public String ZonePlate5;
        [StructuresField("ZonePlate6")]
        public String ZonePlate6;

        /// <summary>
        /// The Delta fields form a six-by-six grid of doubles, Delta11 to Delta66, 36 fields in
        /// all, unlike the four-by-six N and D grids. For example, Delta53 has first digit 5 and
        /// second digit 3, a slot the N and D grids do not have, since their first digit stops at
        /// 4.
        /// </summary>
        [StructuresField("Delta11")]
        public double Delta11;
        [StructuresField("Delta12")]
        public double Delta12;
        [StructuresField("Delta13")]
        public double Delta13;
        [StructuresField("Delta14")]
        public double Delta14;
        [StructuresField("Delta15")]
        public double Delta15;
        [StructuresField("Delta16")]
        public double Delta16;

        /// <summary>
        /// Second row of the Delta grid, Delta21 to Delta26.
        /// </summary>
        [StructuresField("Delta21")]
        public double Delta21;
        [StructuresField("Delta22")]
        public double Delta22;
        [StructuresField("Delta23")]
        public double Delta23;
        [StructuresField("Delta24")]
        public double Delta24;
        [StructuresField("Delta25")]
        public double Delta25;
        [StructuresField("Delta26")]
        public double Delta26;

        /// <summary>
        /// Third row of the Delta grid, Delta31 to Delta36.
        /// </summary>
        [StructuresField("Delta31")]
        public double Delta31;
        [StructuresField("Delta32")]
        public double Delta32;
        [StructuresField("Delta33")]
        public double Delta33;
        [StructuresField("Delta34")]
        public double Delta34;
        [StructuresField("Delta35")]
        public double Delta35;
        [StructuresField("Delta36")]
        public double Delta36;

        /// <summary>
        /// Fourth row of the Delta grid, Delta41 to Delta46; from here the Delta grid goes past
        /// where the N and D grids end.
        /// </summary>
        [StructuresField("Delta41")]
        public double Delta41;
        [StructuresField("Delta42")]
        public double Delta42;
        [StructuresField("Delta43")]
        public double Delta43;
        [StructuresField("Delta44")]
        public double Delta44;
        [StructuresField("Delta45")]
        public double Delta45;
        [StructuresField("Delta46")]
        public double Delta46;

        /// <summary>
        /// Fifth row of the Delta grid, Delta51 to Delta56, which has no counterpart row in the N
        /// or D grids.
        /// </summary>
        [StructuresField("Delta51")]
        public double Delta51;
        [StructuresField("Delta52")]
        public double Delta52;
        [StructuresField("Delta53")]
        public double Delta53;
        [StructuresField("Delta54")]
        public double Delta54;
        [StructuresField("Delta55")]
        public double Delta55;
        [StructuresField("Delta56")]
        public double Delta56;

        /// <summary>
        /// Sixth and last row of the Delta grid, Delta61 to Delta66.
        /// </summary>
        [StructuresField("Delta61")]
        public double Delta61;
        [StructuresField("Delta62")]
        public double Delta62;
        [StructuresField("Delta63")]
        public double Delta63;
        [StructuresField("Delta64")]
        public double Delta64;
        [StructuresField("Delta65")]
        public double Delta65;
        [StructuresField("Delta66")]
        public double Delta66;

        /// <summary>
        /// FlagLength1 to FlagLength6 are doubles in the six-slot numbering and are the last
        /// six-slot set before the ten-slot beam sets.
        /// </summary>
        [StructuresField("FlagLength1")]
        public double FlagLength1;
        [StructuresField("FlagLength2")]
        public double FlagLength2;
        [StructuresField("FlagLength3")]
        public double FlagLength3;
        [StructuresField("FlagLength4")]
        public double FlagLength4;
        [StructuresField("FlagLength5")]
        public double FlagLength5;
        [StructuresField("FlagLength6")]
        public double FlagLength6;

        /// <summary>
        /// BeamProfile1 to BeamProfile10 start the ten-slot beam sets: Profile, Prefix, Class,
        /// Material, Name, Comment, StartNo, Rotation, Direction, Finish and Zone, each running 1
        /// to 10. A suffix such as 7 exists only in these ten-slot sets, not in the six-slot plate
        /// sets.
        /// </summary>
        [StructuresField("BeamProfile1")]
        public string BeamProfile1;
        [StructuresField("BeamProfile2")]
        public string BeamProfile2;
        [StructuresField("BeamProfile3")]
        public string BeamProfile3;
        [StructuresField("BeamProfile4")]
        public string BeamProfile4;
        [StructuresField("BeamProfile5")]
        public string BeamProfile5;
        [StructuresField("BeamProfile6")]
        public string BeamProfile6;
        [StructuresField("BeamProfile7")]
        public string BeamProfile7;
        [StructuresField("BeamProfile8")]
        public string BeamProfile8;
        [StructuresField("BeamProfile9")]
        public string BeamProfile9;
        [StructuresField("BeamProfile10")]
        public string BeamProfile10;

        /// <summary>
        /// BeamPrefix1 to BeamPrefix10 pair by suffix with the BeamProfile set, so BeamPrefix3 sits
        /// in the same slot as BeamProfile3.
        /// </summary>
        [StructuresField("BeamPrefix1")]
        public string BeamPrefix1;
        [StructuresField("BeamPrefix2")]
        public string BeamPrefix2;
        [StructuresField("BeamPrefix3")]
        public string BeamPrefix3;
        [StructuresField("BeamPrefix4")]
        public string BeamPrefix4;
        [StructuresField("BeamPrefix5")]
        public string BeamPrefix5;
        [StructuresField("BeamPrefix6")]
        public string BeamPrefix6;
        [StructuresField("BeamPrefix7")]
        public string BeamPrefix7;
        [StructuresField("BeamPrefix8")]
        public string BeamPrefix8;
        [StructuresField("BeamPrefix9")]
        public string BeamPrefix9;
        [StructuresField("BeamPrefix10")]
        public string BeamPrefix10;

        /// <summary>
        /// BeamClass1 to BeamClass10 are strings, held as text like Class1 to Class6.
        /// </summary>
        [StructuresField("BeamClass1")]
        public string BeamClass1;
        [StructuresField("BeamClass2")]
        public string BeamClass2;
        [StructuresField("BeamClass3")]
        public string BeamClass3;
        [StructuresField("BeamClass4")]
        public string BeamClass4;
        [StructuresField("BeamClass5")]
        public string BeamClass5;
        [StructuresField("BeamClass6")]
        public string BeamClass6;
        [StructuresField("BeamClass7")]
        public string BeamClass7;
        [StructuresField("BeamClass8")]
        public string BeamClass8;
        [StructuresField("BeamClass9")]
        public string BeamClass9;
        [StructuresField("BeamClass10")]
        public string BeamClass10;        

        /// <summary>
        /// BeamMaterial1 to BeamMaterial10 follow the ten-slot numbering.
        /// </summary>
        [StructuresField("BeamMaterial1")]
        public string BeamMaterial1;
        [StructuresField("BeamMaterial2")]
        public string BeamMaterial2;
        [StructuresField("BeamMaterial3")]
        public string BeamMaterial3;
        [StructuresField("BeamMaterial4")]
        public string BeamMaterial4;
        [StructuresField("BeamMaterial5")]
        public string BeamMaterial5;
        [StructuresField("BeamMaterial6")]
        public string BeamMaterial6;
        [StructuresField("BeamMaterial7")]
        public string BeamMaterial7;
        [StructuresField("BeamMaterial8")]
        public string BeamMaterial8;
        [StructuresField("BeamMaterial9")]
        public string BeamMaterial9;
        [StructuresField("BeamMaterial10")]
        public string BeamMaterial10;

        /// <summary>
        /// BeamName1 to BeamName10 follow the ten-slot numbering; each may be null.
        /// </summary>
        [StructuresField("BeamName1")]
        public string BeamName1;
        [StructuresField("BeamName2")]
        public string BeamName2;
        [StructuresField("BeamName3")]
        public string BeamName3;
        [StructuresField("BeamName4")]
        public string BeamName4;
        [StructuresField("BeamName5")]
        public string BeamName5;
        [StructuresField("BeamName6")]
        public string BeamName6;
        [StructuresField("BeamName7")]
        public string BeamName7;
        [StructuresField("BeamName8")]
        public string BeamName8;
        [StructuresField("BeamName9")]
        public string BeamName9;
        [StructuresField("BeamName10")]
        public string BeamName10;

        /// <summary>
        /// BeamComment1 to BeamComment10 follow the same ten-slot numbering.
        /// </summary>
        [StructuresField("BeamComment1")]
        public string BeamComment1;
        [StructuresField("BeamComment2")]
        public string BeamComment2;
        [StructuresField("BeamComment3")]
        public string BeamComment3;
        [StructuresField("BeamComment4")]
        public string BeamComment4;
        [StructuresField("BeamComment5")]
        public string BeamComment5;
        [StructuresField("BeamComment6")]
        public string BeamComment6;
        [StructuresField("BeamComment7")]
        public string BeamComment7;
        [StructuresField("BeamComment8")]
        public string BeamComment8;
        [StructuresField("BeamComment9")]
        public string BeamComment9;
        [StructuresField("BeamComment10")]
        public string BeamComment10;

        /// <summary>
        /// BeamStartNo1 to BeamStartNo10 are ints, the numeric partner of BeamPrefix in each of the
        /// ten slots.
        /// </summary>
        [StructuresField("BeamStartNo1")]
        public int BeamStartNo1;
        [StructuresField("BeamStartNo2")]
        public int BeamStartNo2;
        [StructuresField("BeamStartNo3")]
        public int BeamStartNo3;
        [StructuresField("BeamStartNo4")]
        public int BeamStartNo4;
        [StructuresField("BeamStartNo5")]
        public int BeamStartNo5;
        [StructuresField("BeamStartNo6")]
        public int BeamStartNo6;
        [StructuresField("BeamStartNo7")]
        public int BeamStartNo7;
        [StructuresField("BeamStartNo8")]
        public int BeamStartNo8;
        [StructuresField("BeamStartNo9")]
        public int BeamStartNo9;
        [StructuresField("BeamStartNo10")]
        public int BeamStartNo10;
        
        /// <summary>
        /// BeamRotation1 to BeamRotation10 are ints, so any rotation choice is held as a whole
        /// number per slot.
        /// </summary>
        [StructuresField("BeamRotation1")]
        public int BeamRotation1;
        [StructuresField("BeamRotation2")]
        public int BeamRotation2;
        [StructuresField("BeamRotation3")]
        public int BeamRotation3;
        [StructuresField("BeamRotation4")]
        public int BeamRotation4;
        [StructuresField("BeamRotation5")]
        public int BeamRotation5;
        [StructuresField("BeamRotation6")]
        public int BeamRotation6;
        [StructuresField("BeamRotation7")]
        public int BeamRotation7;
        [StructuresField("BeamRotation8")]
        public int BeamRotation8;
        [StructuresField("BeamRotation9")]
        public int BeamRotation9;
        [StructuresField("BeamRotation10")]
        public int BeamRotation10;

        /// <summary>
        /// BeamDirection1 to BeamDirection10 are ints, separate from the six-slot Direction1 to
        /// Direction6 set.
        /// </summary>
        [StructuresField("BeamDirection1")]
        public int BeamDirection1;
        [StructuresField("BeamDirection2")]
        public int BeamDirection2;
        [StructuresField("BeamDirection3")]
        public int BeamDirection3;
        [StructuresField("BeamDirection4")]
        public int BeamDirection4;
        [StructuresField("BeamDirection5")]
        public int BeamDirection5;
        [StructuresField("BeamDirection6")]
        public int BeamDirection6;
        [StructuresField("BeamDirection7")]
        public int BeamDirection7;
        [StructuresField("BeamDirection8")]
        public int BeamDirection8;
        [StructuresField("BeamDirection9")]
        public int BeamDirection9;
        [StructuresField("BeamDirection10")]
        public int BeamDirection10;

        /// <summary>
        /// BeamFinish1 to BeamFinish10 are strings in the ten-slot numbering.
        /// </summary>
        [StructuresField("BeamFinish1")]
        public string BeamFinish1;
        [StructuresField("BeamFinish2")]
        public string BeamFinish2;
        [StructuresField("BeamFinish3")]
        public string BeamFinish3;
        [StructuresField("BeamFinish4")]
        public string BeamFinish4;
        [StructuresField("BeamFinish5")]
        public string BeamFinish5;
        [StructuresField("BeamFinish6")]
        public string BeamFinish6;
        [StructuresField("BeamFinish7")]
        public string BeamFinish7;
        [StructuresField("BeamFinish8")]
        public string BeamFinish8;
        [StructuresField("BeamFinish9")]
        public string BeamFinish9;
        [StructuresField("BeamFinish10")]
        public string BeamFinish10;

        /// <summary>
        /// BeamZone1 to BeamZone10 close the ten-slot beam sets and are separate from the six-slot
        /// Zone and ZonePlate sets.
        /// </summary>
        [StructuresField("BeamZone1")]
        public string BeamZone1;
        [StructuresField("BeamZone2")]
        public string BeamZone2;
        [StructuresField("BeamZone3")]
        public string BeamZone3;
        [StructuresField("BeamZone4")]
        public string BeamZone4;
        [StructuresField("BeamZone5")]
        public string BeamZone5;
        [StructuresField("BeamZone6")]
        public string BeamZone6;
        [StructuresField("BeamZone7")]
        public string BeamZone7;
        [StructuresField("BeamZone8")]
        public string BeamZone8;
        [StructuresField("BeamZone9")]
        public string BeamZone9;
        [StructuresField("BeamZone10")]
        public string BeamZone10;

        /// <summary>
        /// FrameDirection is a single int for the whole input.
        /// </summary>
        [StructuresField("FrameDirection")]
        public int FrameDirection;

        /// <summary>
        /// These profile settings are int fields, unlike the string BeamProfile fields, so they
        /// hold whole numbers rather than profile text. Several come in base and 2 variants
        /// (TopProfile and TopProfile2, EndVerProfile and EndVerProfile2, StVerProfile and
        /// StVerProfile2, BottomProfile and BottomProfile2), each with its own key.
        /// </summary>
        [StructuresField("WinVerProfile")]
        public int WinVerProfile;
        [StructuresField("DoorVertProfile")]
        public int DoorVertProfile;
        [StructuresField("WinHorProfile")]
        public int WinHorProfile;
        [StructuresField("DoorHorProfile")]
        public int DoorHorProfile;
        [StructuresField("TopProfile")]
        public int TopProfile;
        [StructuresField("TopProfile2")]
        public int TopProfile2;
        [StructuresField("EndVerProfile")]
        public int EndVerProfile;
        [StructuresField("EndVerProfile2")]
        public int EndVerProfile2;
        [StructuresField("StVerProfile")]
        public int StVerProfile;
        [StructuresField("StVerProfile2")]
        public int StVerProfile2;
        [StructuresField("MidLineProfile")]
        public int MidLineProfile;
        [StructuresField("VerticalProfile")]
        public int VerticalProfile;
        [StructuresField("BottomProfile")]
        public int BottomProfile;
        [StructuresField("BottomProfile2")]
        public int BottomProfile2;

        /// <summary>
        /// FrontOrBack1 to FrontOrBack3 form a three-slot int set, shorter than the six- and
        /// ten-slot sets.
        /// </summary>
        [StructuresField("FrontOrBack1")]
        public int FrontOrBack1;
        [StructuresField("FrontOrBack2")]
        public int FrontOrBack2;
        [StructuresField("FrontOrBack3")]
        public int FrontOrBack3;

        /// <summary>
        /// The play values and TopBottMaxLen are single doubles, each keyed by its own name, with
        /// no numbered slots.
        /// </summary>
        [StructuresField("StudTopPlay")]
        public double StudTopPlay;
        [StructuresField("StudOpenTopPlay")]
        public double StudOpenTopPlay;
        [StructuresField("StudOpenBotPlay")]
        public double StudOpenBotPlay;
        [StructuresField("StudBottomPlay")]
        public double StudBottomPlay;
        [StructuresField("StartMidPlay")]
        public double StartMidPlay;
        [StructuresField("StudMidPlay")]
        public double StudMidPlay;
        [StructuresField("MidOpenPlay")]
        public double MidOpenPlay;
        [StructuresField("EndMidPlay")]
        public double EndMidPlay;
        [StructuresField("TopBottMaxLen")]
        public double TopBottMaxLen;

        /// <summary>
        /// StartOffsetFrame and EndOffsetFrame are doubles. CreateExtraVer, SplitPosition and
        /// BeamJoin in this block are ints, while MaxVerDistance and OverlapLen are doubles.
        /// </summary>
        [StructuresField("StartOffsetFrame")]
        public double StartOffsetFrame;
        [StructuresField("EndOffsetFrame")]
        public double EndOffsetFrame;
        [StructuresField("MaxVerDistance")]
        public double MaxVerDistance;
        [StructuresField("CreateExtraVer")]
        public int CreateExtraVer;   
        [StructuresField("SplitPosition")]
        public int SplitPosition;
        [StructuresField("OverlapLen")]
        public double OverlapLen;
        [StructuresField("BeamJoin")]
        public int BeamJoin;

        /// <summary>
        /// DoorFrame, WindowFrame and VerticalFrame are three separate int fields, one per kind of
        /// frame named in the key.
        /// </summary>
        [StructuresField("DoorFrame")]
        public int DoorFrame;
        [StructuresField("WindowFrame")]
        public int WindowFrame;
        [StructuresField("VerticalFrame")]
        public int VerticalFrame;

        /// <summary>
        /// FrameType is a single int keyed by its own name.
        /// </summary>
        [StructuresField("FrameType")]
        public int FrameType;

        /// <summary>
        /// FramePlate is an int, while the size and offset values in this block are doubles.
        /// FramePlateGapNum is an int and FramePlateGapDis a double, so a count and a distance are
        /// held in different numeric types.
        /// </summary>
        [StructuresField("FramePlate")]
        public int FramePlate;
        [StructuresField("DoubleFrameWidth")]
        public double DoubleFrameWidth;
        [StructuresField("FramePlateHeight")]
        public double FramePlateHeight;
        [StructuresField("FramePlBotOffset")]
        public double FramePlBotOffset;
        [StructuresField("FramePlSideOffset")]
        public double FramePlSideOffset;
        [StructuresField("FramePlateGapNum")]
        public int FramePlateGapNum;
        [StructuresField("FramePlateGapDis")]
        public double FramePlateGapDis;
        
        /// <summary>
        /// The four frame offset type fields are bound to keys that differ from their names:
        /// StOffsetFrType, EndOfffsetFrType, TopOfffsetFrType and BotOfffsetFrType. The framework
        /// matches these key strings exactly as written, so they must not be respelled or stored
        /// values stop loading.
        /// </summary>
        [StructuresField("StOffsetFrType")]
        public int StartOffsetFrameType;
        [StructuresField("EndOfffsetFrType")]
        public int EndOffsetFrameType;
        [StructuresField("TopOfffsetFrType")]
        public int TopOffsetFrameType;
        [StructuresField("BotOfffsetFrType")]
        public int BottomOffsetFrameType;
        /// <summary>
        /// TopOffsetFrame uses a key equal to its name, while BottomOffsetFrame is bound to the
        /// shorter key BotOffsetFrame.
        /// </summary>
        [StructuresField("TopOffsetFrame")]
        public double TopOffsetFrame;
        [StructuresField("BotOffsetFrame")]
        public double BottomOffsetFrame; 

        /// <summary>
        /// WindowCorner and DoorCorner are separate int fields with keys equal to their names.
        /// </summary>
        [StructuresField("WindowCorner")]
        public int WindowCorner;
        [StructuresField("DoorCorner")]
        public int DoorCorner;

        /// <summary>
        /// EndOffsetMax and StartOffsetMax are independent doubles; this class does not relate them
        /// to EndOffsetFrame and StartOffsetFrame.
        /// </summary>
        [StructuresField("EndOffsetMax")]
        public double EndOffsetMax;
        [StructuresField("StartOffsetMax")]
        public double StartOffsetMax;

        /// <summary>
        /// AddOffsetStachion is an int, so it holds a whole number; its key is spelled exactly like
        /// the field.
        /// </summary>
        [StructuresField("AddOffsetStachion")]
        public int AddOffsetStachion;

        /// <summary>
        /// Insulation sizes are doubles and the descriptive values are strings. InsMaterial has the
        /// short key InsMaterial, and InsulationCom is keyed as InsulationCom, so both keys must be
        /// used as written.
        /// </summary>
        [StructuresField("InsulationThick")]
        public double InsulationThick;
        [StructuresField("InsulationWidth")]
        public double InsulationWidth;
        [StructuresField("InsulationHeight")]
        public double InsulationHeight;
        [StructuresField("InsMaterial")]
        public string InsMaterial;
        [StructuresField("InsulationName")]
        public string InsulationName;
        [StructuresField("InsulationClass")]
        public string InsulationClass;
        [StructuresField("InsulationZone")]
        public string InsulationZone;
        [StructuresField("InsulationCom")]
        public string InsulationCom;

        /// <summary>
        /// VerticalPlayOut and VerticalPlayIn are doubles, one value each for out and in.
        /// </summary>
        [StructuresField("VerticalPlayOut")]
        public double VerticalPlayOut;
        [StructuresField("VerticalPlayIn")]
        public double VerticalPlayIn;

        /// <summary>
        /// HorizontalPlayIn and HorizontalPlayOut are doubles, the horizontal counterparts of the
        /// vertical play values above.
        /// </summary>
        [StructuresField("HorizontalPlayIn")]
        public double HorizontalPlayIn;
        [StructuresField("HorizontalPlayOut")]
        public double HorizontalPlayOut;

        /// <summary>
        /// CreateInsulation is an int, so it stores its choice as a whole number.
        /// </summary>
        [StructuresField("CreateInsulation")]
        public int CreateInsulation;

        /// <summary>
        /// InsPartPrefix is a string and InsPartStNumber an int; EdgeType and FillEdge are ints
        /// keyed by their own names.
        /// </summary>
        [StructuresField("InsPartPrefix")]
        public String InsPartPrefix;
        [StructuresField("InsPartStNumber")]
        public int InsPartStNumber;
        [StructuresField("EdgeType")]
        public int EdgeType;
        [StructuresField("FillEdge")]
        public int FillEdge;

        /// <summary>
        /// The Fill strings may be null or empty. FillTopDistanceFront and MinFillHeightFront are
        /// bound to keys FillTopDistance and MinFillHeight without the word Front, whereas their
        /// back counterparts below use Back in both key and field name.
        /// </summary>
        [StructuresField("FillPrefix")]
        public String FillPrefix;
        [StructuresField("FillStNumber")]
        public int FillStNumber;
        [StructuresField("FillMaterial")]
        public String FillMaterial;
        [StructuresField("FillName")]
        public String FillName;
        [StructuresField("FillClass")]
        public String FillClass;        
        [StructuresField("FillComment")]
        public String FillComment;
        [StructuresField("FillTopDistance")]
        public double FillTopDistanceFront;
        [StructuresField("MinFillHeight")]
        public double MinFillHeightFront;


        /// <summary>
        /// Type1EdgeLen and Type1EdgeHeight are single doubles for the first edge type.
        /// </summary>
        [StructuresField("Type1EdgeLen")]
        public double Type1EdgeLen;
        [StructuresField("Type1EdgeHeight")]
        public double Type1EdgeHeight;

        /// <summary>
        /// Type2EdgeLen1 and Type2EdgeLen2 pair by their final digit with Type2EdgeHeight1 and
        /// Type2EdgeHeight2 below.
        /// </summary>
        [StructuresField("Type2EdgeLen1")]
        public double Type2EdgeLen1;
        [StructuresField("Type2EdgeLen2")]
        public double Type2EdgeLen2;

        /// <summary>
        /// Type2EdgeHeight2 is declared before Type2EdgeHeight1; each still binds by its own key,
        /// so the order of declaration does not swap their values.
        /// </summary>
        [StructuresField("Type2EdgeHeight2")]
        public double Type2EdgeHeight2;
        [StructuresField("Type2EdgeHeight1")]
        public double Type2EdgeHeight1;

        /// <summary>
        /// ShortingChamfers is a single int keyed exactly by its name.
        /// </summary>
        [StructuresField("ShortingChamfers")]
        public int ShortingChamfers;

        /// <summary>
        /// FillFillOption is an int. FillTopDistanceBack and MinFillHeightBack are doubles whose
        /// keys include Back, unlike the front pair bound to keys without Front.
        /// </summary>
        [StructuresField("FillFillOption")]
        public int FillFillOption;
        [StructuresField("FillTopDistanceBack")]
        public double FillTopDistanceBack;
        [StructuresField("MinFillHeightBack")]
        public double MinFillHeightBack;

        [StructuresField("ConnectionType1")]
        public int ConnectionType1;
        [StructuresField("ConnectionType2")]
        public int ConnectionType2;
        [StructuresField("ConnectionType3")]
        public int ConnectionType3;
        [StructuresField("ConnectionType4")]
        public int ConnectionType4;
        [StructuresField("ConnectionType5")]
        public int ConnectionType5;
        [StructuresField("ConnectionType6")]
        public int ConnectionType6;
        [StructuresField("ConnectionType7")]
        public int ConnectionType7;
        [StructuresField("ConnectionType8")]
        public int ConnectionType8;
        [StructuresField("ConnectionType9")]
        public int ConnectionType9;
        [StructuresField("ConnectionType10")]
        public int ConnectionType10;

        /// <summary>
        /// ComponentName1 to ComponentName10 are strings in the ten-slot numbering and may be null.
        /// </summary>
        [StructuresField("ComponentName1")]
        public string ComponentName1;
        [StructuresField("ComponentName2")]
        public string ComponentName2;
        [StructuresField("ComponentName3")]
        public string ComponentName3;
        [StructuresField("ComponentName4")]
        public string ComponentName4;
        [StructuresField("ComponentName5")]
        public string ComponentName5;
        [StructuresField("ComponentName6")]
        public string ComponentName6;
        [StructuresField("ComponentName7")]
        public string ComponentName7;
        [StructuresField("ComponentName8")]
        public string ComponentName8;
        [StructuresField("ComponentName9")]
        public string ComponentName9;
        [StructuresField("ComponentName10")]
        public string ComponentName10;

        /// <summary>
        /// ConfFile1 to ConfFile10 are strings, separate from the single ConfigFilePath field; this
        /// class does not check that any of them names an existing file.
        /// </summary>
        [StructuresField("ConfFile1")]
        public string ConfFile1;
        [StructuresField("ConfFile2")]
        public string ConfFile2;
        [StructuresField("ConfFile3")]
        public string ConfFile3;
        [StructuresField("ConfFile4")]
        public string ConfFile4;
        [StructuresField("ConfFile5")]
        public string ConfFile5;
        [StructuresField("ConfFile6")]
        public string ConfFile6;
        [StructuresField("ConfFile7")]
        public string ConfFile7;
        [StructuresField("ConfFile8")]
        public string ConfFile8;
        [StructuresField("ConfFile9")]
        public string ConfFile9;
        [StructuresField("ConfFile10")]
        public string ConfFile10;

        /// <summary>
        /// BendLength1 to BendLength10 are doubles in the ten-slot numbering.
        /// </summary>
        [StructuresField("BendLength1")]
        public double BendLength1;
        [StructuresField("BendLength2")]
        public double BendLength2;
        [StructuresField("BendLength3")]
        public double BendLength3;
        [StructuresField("BendLength4")]
        public double BendLength4;
        [StructuresField("BendLength5")]
        public double BendLength5;
        [StructuresField("BendLength6")]
        public double BendLength6;
        [StructuresField("BendLength7")]
        public double BendLength7;
        [StructuresField("BendLength8")]
        public double BendLength8;
        [StructuresField("BendLength9")]
        public double BendLength9;
        [StructuresField("BendLength10")]
        public double BendLength10;

        /// <summary>
        /// Rotation1 to Rotation10 are ints, separate from the BeamRotation set, with their own
        /// keys.
        /// </summary>
        [StructuresField("Rotation1")]
        public int Rotation1;
        [StructuresField("Rotation2")]
        public int Rotation2;
        [StructuresField("Rotation3")]
        public int Rotation3;
        [StructuresField("Rotation4")]
        public int Rotation4;
        [StructuresField("Rotation5")]
        public int Rotation5;
        [StructuresField("Rotation6")]
        public int Rotation6;
        [StructuresField("Rotation7")]
        public int Rotation7;
        [StructuresField("Rotation8")]
        public int Rotation8;
        [StructuresField("Rotation9")]
        public int Rotation9;
        [StructuresField("Rotation10")]
        public int Rotation10;        

        [StructuresField("NoSecond1")]
        public int NoSecond1;
        [StructuresField("NoSecond2")]
        public int NoSecond2;
        [StructuresField("NoSecond3")]
        public int NoSecond3;
        [StructuresField("NoSecond4")]
        public int NoSecond4;
        [StructuresField("NoSecond5")]
        public int NoSecond5;
        [StructuresField("NoSecond6")]
        public int NoSecond6;
        [StructuresField("NoSecond7")]
        public int NoSecond7;
        [StructuresField("NoSecond8")]
        public int NoSecond8;
        [StructuresField("NoSecond9")]
        public int NoSecond9;
        [StructuresField("NoSecond10")]
        public int NoSecond10;

        /// <summary>
        /// CreateJoints is a single int for the whole input.
        /// </summary>
        [StructuresField("CreateJoints")]
        public int CreateJoints;

        /// <summary>
        /// The connection type and rotation sets have different lengths: WinConType and WinConRot
        /// run 1 to 8, DoorConType and DoorConRot 1 to 6, VerticalConType and VerticalConRot 1 to
        /// 3, StartConType, StartConRot, EndConType and EndConRot 1 to 5. Code that walks these
        /// sets needs a separate bound for each, since using 8 for the door sets would name fields
        /// that do not exist.
        /// </summary>
        [StructuresField("WinConType1")]
        public int WinConType1;
        [StructuresField("WinConType2")]
        public int WinConType2;
        [StructuresField("WinConType3")]
        public int WinConType3;
        [StructuresField("WinConType4")]
        public int WinConType4;
        [StructuresField("WinConType5")]
        public int WinConType5;
        [StructuresField("WinConType6")]
        public int WinConType6;
        [StructuresField("WinConType7")]
        public int WinConType7;
        [StructuresField("WinConType8")]
        public int WinConType8;

        /// <summary>
        /// WinConRot1 to WinConRot8 pair by suffix with WinConType1 to WinConType8.
        /// </summary>
        [StructuresField("WinConRot1")]
        public int WinConRot1;
        [StructuresField("WinConRot2")]
        public int WinConRot2;
        [StructuresField("WinConRot3")]
        public int WinConRot3;
        [StructuresField("WinConRot4")]
        public int WinConRot4;
        [StructuresField("WinConRot5")]
        public int WinConRot5;
        [StructuresField("WinConRot6")]
        public int WinConRot6;
        [StructuresField("WinConRot7")]
        public int WinConRot7;
        [StructuresField("WinConRot8")]
        public int WinConRot8;

        /// <summary>
        /// DoorConType1 to DoorConType6 form a six-slot int set.
        /// </summary>
        [StructuresField("DoorConType1")]
        public int DoorConType1;
        [StructuresField("DoorConType2")]
        public int DoorConType2;
        [StructuresField("DoorConType3")]
        public int DoorConType3;
        [StructuresField("DoorConType4")]
        public int DoorConType4;
        [StructuresField("DoorConType5")]
        public int DoorConType5;
        [StructuresField("DoorConType6")]
        public int DoorConType6;

        /// <summary>
        /// DoorConRot1 to DoorConRot6 pair by suffix with DoorConType1 to DoorConType6.
        /// </summary>
        [StructuresField("DoorConRot1")]
        public int DoorConRot1;
        [StructuresField("DoorConRot2")]
        public int DoorConRot2;
        [StructuresField("DoorConRot3")]
        public int DoorConRot3;
        [StructuresField("DoorConRot4")]
        public int DoorConRot4;
        [StructuresField("DoorConRot5")]
        public int DoorConRot5;
        [StructuresField("DoorConRot6")]
        public int DoorConRot6;

        /// <summary>
        /// VerticalConType1 to VerticalConType3 form a three-slot int set.
        /// </summary>
        [StructuresField("VerticalConType1")]
        public int VerticalConType1;
        [StructuresField("VerticalConType2")]
        public int VerticalConType2;
        [StructuresField("VerticalConType3")]
        public int VerticalConType3;

        /// <summary>
        /// VerticalConRot1 to VerticalConRot3 pair by suffix with VerticalConType1 to
        /// VerticalConType3.
        /// </summary>
        [StructuresField("VerticalConRot1")]
        public int VerticalConRot1;
        [StructuresField("VerticalConRot2")]
        public int VerticalConRot2;
        [StructuresField("VerticalConRot3")]
        public int VerticalConRot3;

        /// <summary>
        /// StartConType1 to StartConType5 form a five-slot int set.
        /// </summary>
        [StructuresField("StartConType1")]
        public int StartConType1;
        [StructuresField("StartConType2")]
        public int StartConType2;
        [StructuresField("StartConType3")]
        public int StartConType3;
        [StructuresField("StartConType4")]
        public int StartConType4;
        [StructuresField("StartConType5")]
        public int StartConType5;

        /// <summary>
        /// StartConRot1 to StartConRot5 pair by suffix with StartConType1 to StartConType5.
        /// </summary>
        [StructuresField("StartConRot1")]
        public int StartConRot1;
        [StructuresField("StartConRot2")]
        public int StartConRot2;
        [StructuresField("StartConRot3")]
        public int StartConRot3;
        [StructuresField("StartConRot4")]
        public int StartConRot4;
        [StructuresField("StartConRot5")]
        public int StartConRot5;

        /// <summary>
        /// EndConType1 to EndConType5 mirror the start set with the same five slots.
        /// </summary>
        [StructuresField("EndConType1")]
        public int EndConType1;
        [StructuresField("EndConType2")]
        public int EndConType2;
        [StructuresField("EndConType3")]
        public int EndConType3;
        [StructuresField("EndConType4")]
        public int EndConType4;
        [StructuresField("EndConType5")]
        public int EndConType5;

        /// <summary>
        /// EndConRot1 to EndConRot5 pair by suffix with EndConType1 to EndConType5.
        /// </summary>
        [StructuresField("EndConRot1")]
        public int EndConRot1;
        [StructuresField("EndConRot2")]
        public int EndConRot2;
        [StructuresField("EndConRot3")]
        public int EndConRot3;
        [StructuresField("EndConRot4")]
        public int EndConRot4;
        [StructuresField("EndConRot5")]
        public int EndConRot5;

        /// <summary>
        /// WinConTypeVer1 to WinConTypeVer4 form a four-slot set, separate from the eight-slot
        /// WinConType set.
        /// </summary>
        [StructuresField("WinConTypeVer1")]
        public int WinConTypeVer1;
        [StructuresField("WinConTypeVer2")]
        public int WinConTypeVer2;
        [StructuresField("WinConTypeVer3")]
        public int WinConTypeVer3;
        [StructuresField("WinConTypeVer4")]
        public int WinConTypeVer4;

        /// <summary>
        /// WinConRotVer1 to WinConRotVer4 pair by suffix with WinConTypeVer1 to WinConTypeVer4.
        /// </summary>
        [StructuresField("WinConRotVer1")]
        public int WinConRotVer1;
        [StructuresField("WinConRotVer2")]
        public int WinConRotVer2;
        [StructuresField("WinConRotVer3")]
        public int WinConRotVer3;
        [StructuresField("WinConRotVer4")]
        public int WinConRotVer4;

        /// <summary>
        /// DoorConTypeMid1 and DoorConTypeMid2 form a two-slot set.
        /// </summary>
        [StructuresField("DoorConTypeMid1")]
        public int DoorConTypeMid1;
        [StructuresField("DoorConTypeMid2")]
        public int DoorConTypeMid2;

        /// <summary>
        /// DoorConTypeVer1 and DoorConTypeVer2 form a two-slot set, separate from the Mid pair.
        /// </summary>
        [StructuresField("DoorConTypeVer1")]
        public int DoorConTypeVer1;
        [StructuresField("DoorConTypeVer2")]
        public int DoorConTypeVer2;

        /// <summary>
        /// DoorConRotMid1 and DoorConRotMid2 pair by suffix with DoorConTypeMid1 and
        /// DoorConTypeMid2.
        /// </summary>
        [StructuresField("DoorConRotMid1")]
        public int DoorConRotMid1;
        [StructuresField("DoorConRotMid2")]
        public int DoorConRotMid2;

        /// <summary>
        /// DoorConRotVer1 and DoorConRotVer2 pair by suffix with DoorConTypeVer1 and
        /// DoorConTypeVer2.
        /// </summary>
        [StructuresField("DoorConRotVer1")]
        public int DoorConRotVer1;
        [StructuresField("DoorConRotVer2")]
        public int DoorConRotVer2;

        /// <summary>
        /// The SteelLayer numbers run 1, 2, 4 and 5 in every set that carries them (StartNo, Prefix
        /// and Name), while the Layer sets run 1 to 6. Code mapping a layer number onto the
        /// SteelLayer fields therefore finds no field for 3 or 6.
        /// </summary>
        [StructuresField("SteelLayer1StartNo")]
        public int SteelLayer1StartNo;
        [StructuresField("SteelLayer2StartNo")]
        public int SteelLayer2StartNo;
        [StructuresField("SteelLayer4StartNo")]
        public int SteelLayer4StartNo;
        [StructuresField("SteelLayer5StartNo")]
        public int SteelLayer5StartNo;

        /// <summary>
        /// Layer1StartNo to Layer6StartNo are ints covering all six layer numbers, with keys equal
        /// to their names.
        /// </summary>
        [StructuresField("Layer1StartNo")]
        public int Layer1StartNo;
        [StructuresField("Layer2StartNo")]
        public int Layer2StartNo;
        [StructuresField("Layer3StartNo")]
        public int Layer3StartNo;
        [StructuresField("Layer4StartNo")]
        public int Layer4StartNo;
        [StructuresField("Layer5StartNo")]
        public int Layer5StartNo;
        [StructuresField("Layer6StartNo")]
        public int Layer6StartNo;
                
        /// <summary>
        /// FrameStartNo and WallStartNo are single ints keyed by their names.
        /// </summary>
        [StructuresField("FrameStartNo")]
        public int FrameStartNo;
        [StructuresField("WallStartNo")]
        public int WallStartNo;

        /// <summary>
        /// The prefix strings for wall, frame, six layers and four steel layers may each be null;
        /// the SteelLayer prefixes again use only numbers 1, 2, 4 and 5.
        /// </summary>
        [StructuresField("WallPrefix")]
        public String WallPrefix;
        [StructuresField("FramePrefix")]
        public String FramePrefix;
        [StructuresField("Layer1Prefix")]
        public String Layer1Prefix;
        [StructuresField("Layer2Prefix")]
        public String Layer2Prefix;
        [StructuresField("Layer3Prefix")]
        public String Layer3Prefix;
        [StructuresField("Layer4Prefix")]
        public String Layer4Prefix;
        [StructuresField("Layer5Prefix")]
        public String Layer5Prefix;
        [StructuresField("Layer6Prefix")]
        public String Layer6Prefix;
        [StructuresField("SteelLayer1Prefix")]
        public String SteelLayer1Prefix;
        [StructuresField("SteelLayer2Prefix")]
        public String SteelLayer2Prefix;
        [StructuresField("SteelLayer4Prefix")]
        public String SteelLayer4Prefix;
        [StructuresField("SteelLayer5Prefix")]
        public String SteelLayer5Prefix;

        /// <summary>
        /// CreateAssembly is a single int keyed by its name.
        /// </summary>
        [StructuresField("CreateAssembly")]
        public int CreateAssembly;

        /// <summary>
        /// InsulationStartNo is an int and InsulationPrefix a string, separate from InsPartStNumber
        /// and InsPartPrefix, with their own keys.
        /// </summary>
        [StructuresField("InsulationStartNo")]
        public int InsulationStartNo;
        [StructuresField("InsulationPrefix")]
        public String InsulationPrefix;

        /// <summary>
        /// Most assembly name fields are bound to shorter keys: WallAssembyName to WallName,
        /// FrameAssemblyName to FrameName, each LayerNAssemblyName to LayerNName, and each
        /// SteelLayerNAssName to SteelLayerNName. InsulationAssName is the only one whose key
        /// equals its field name. The framework matches the key strings, so these must stay as
        /// written.
        /// </summary>
        [StructuresField("WallName")]
        public String WallAssembyName;
        [StructuresField("FrameName")]
        public String FrameAssemblyName;
        [StructuresField("InsulationAssName")]
        public String InsulationAssName;
        [StructuresField("Layer1Name")]
        public String Layer1AssemblyName;
        [StructuresField("Layer2Name")]
        public String Layer2AssemblyName;
        [StructuresField("Layer3Name")]
        public String Layer3AssemblyName;
        [StructuresField("Layer4Name")]
        public String Layer4AssemblyName;
        [StructuresField("Layer5Name")]
        public String Layer5AssemblyName;
        [StructuresField("Layer6Name")]
        public String Layer6AssemblyName;
        [StructuresField("SteelLayer1Name")]
        public String SteelLayer1AssName;
        [StructuresField("SteelLayer2Name")]
        public String SteelLayer2AssName;
        [StructuresField("SteelLayer4Name")]
        public String SteelLayer4AssName;
        [StructuresField("SteelLayer5Name")]
        public String SteelLayer5AssName;

        /// <summary>
        /// The four resistance fields are bound to short keys FireRes, NoiseRes, ImpactRes and
        /// HumidityRes; the field names differ from these keys.
        /// </summary>
        [StructuresField("FireRes")]
        public String FireResistance;
        [StructuresField("NoiseRes")]
        public String NoiseResistance;
        [StructuresField("ImpactRes")]
        public String ImpactResistance;
        [StructuresField("HumidityRes")]
        public String HumidityResistance;


        //  UDA wall type
        [StructuresField("UDAwallType")]
        public String UDAwallType;

        /// <summary>
        /// Indicator is bound to the key Indicator074, not to its field name. The UDA resistance
        /// strings that follow have their own keys ending in UDA, so they hold values separate from
        /// the plain resistance fields above.
        /// </summary>
        [StructuresField("Indicator074")]
        public int Indicator;
        [StructuresField("FireResUDA")]
        public String FireResistanceUDA;
        [StructuresField("NoiseResUDA")]
        public String NoiseResistanceUDA;
        [StructuresField("ImpactResUDA")]
        public String ImpactResistanceUDA;
        [StructuresField("HumidityResUDA")]
        public String HumidityResistanceUDA;


        /// <summary>
        /// SteelPlate1 to SteelPlate4 start the four-slot steel plate sets: SteelPlate,
        /// VertProfOverlap, SPoffsetStart, SPsizeType, SPoffsetEnd and OverlapMove. Values sharing
        /// a suffix belong to the same slot, so SteelPlate2 pairs with SteelPlateOffsetStart2 and
        /// SteelPlateOffsetEnd2.
        /// </summary>
        [StructuresField("SteelPlate1")]
        public int SteelPlate1;
        [StructuresField("SteelPlate2")]
        public int SteelPlate2;
        [StructuresField("SteelPlate3")]
        public int SteelPlate3;
        [StructuresField("SteelPlate4")]
        public int SteelPlate4;

        /// <summary>
        /// The VerticalProfileOverlap fields are bound to the shorter keys VertProfOverlap1 to
        /// VertProfOverlap4; they are ints.
        /// </summary>
        [StructuresField("VertProfOverlap1")]
        public int VerticalProfileOverlap1;
        [StructuresField("VertProfOverlap2")]
        public int VerticalProfileOverlap2;
        [StructuresField("VertProfOverlap3")]
        public int VerticalProfileOverlap3;
        [StructuresField("VertProfOverlap4")]
        public int VerticalProfileOverlap4;

        /// <summary>
        /// SteelPlateOffsetStart1 to SteelPlateOffsetStart4 are doubles bound to keys
        /// SPoffsetStart1 to SPoffsetStart4.
        /// </summary>
        [StructuresField("SPoffsetStart1")]
        public double SteelPlateOffsetStart1;
        [StructuresField("SPoffsetStart2")]
        public double SteelPlateOffsetStart2;
        [StructuresField("SPoffsetStart3")]
        public double SteelPlateOffsetStart3;
        [StructuresField("SPoffsetStart4")]
        public double SteelPlateOffsetStart4;

        /// <summary>
        /// SteelPlateSizeType1 to SteelPlateSizeType4 are ints bound to keys SPsizeType1 to
        /// SPsizeType4.
        /// </summary>
        [StructuresField("SPsizeType1")]
        public int SteelPlateSizeType1;
        [StructuresField("SPsizeType2")]
        public int SteelPlateSizeType2;
        [StructuresField("SPsizeType3")]
        public int SteelPlateSizeType3;
        [StructuresField("SPsizeType4")]
        public int SteelPlateSizeType4;

        /// <summary>
        /// SteelPlateOffsetEnd1 to SteelPlateOffsetEnd4 are doubles bound to SPoffsetEnd1 to
        /// SPoffsetEnd4, pairing by suffix with the start offsets.
        /// </summary>
        [StructuresField("SPoffsetEnd1")]
        public double SteelPlateOffsetEnd1;
        [StructuresField("SPoffsetEnd2")]
        public double SteelPlateOffsetEnd2;
        [StructuresField("SPoffsetEnd3")]
        public double SteelPlateOffsetEnd3;
        [StructuresField("SPoffsetEnd4")]
        public double SteelPlateOffsetEnd4;

        /// <summary>
        /// OverlapMove1 to OverlapMove4 are ints with keys equal to their names.
        /// </summary>
        [StructuresField("OverlapMove1")]
        public int OverlapMove1;
        [StructuresField("OverlapMove2")]
        public int OverlapMove2;
        [StructuresField("OverlapMove3")]
        public int OverlapMove3;
        [StructuresField("OverlapMove4")]
        public int OverlapMove4;

        /// <summary>
        /// SteelPlateOverlapHorizontal and SteelPlateOverlapVertical are single doubles bound to
        /// keys SPoverlapHor and SPoverlapVer.
        /// </summary>
        [StructuresField("SPoverlapHor")]
        public double SteelPlateOverlapHorizontal;
        [StructuresField("SPoverlapVer")]
        public double SteelPlateOverlapVertical;

        /// <summary>
        /// The start-side group is SecWallSideStart, StartDetail and ConDetailStart, bound to
        /// fields SecondWallSideStart, StartDetail and ConnectionDetailStart; all three are ints.
        /// </summary>
        [StructuresField("SecWallSideStart")]
        public int SecondWallSideStart;
        [StructuresField("StartDetail")]
        public int StartDetail;
        [StructuresField("ConDetailStart")]
        public int ConnectionDetailStart;


        /// <summary>
        /// The end-side group mirrors the start side: SecWallSideEnd, EndDetail and ConDetailEnd,
        /// bound to SecondWallSideEnd, EndDetail and ConnectionDetailEnd.
        /// </summary>
        [StructuresField("SecWallSideEnd")]
        public int SecondWallSideEnd;
        [StructuresField("EndDetail")]
        public int EndDetail;
        [StructuresField("ConDetailEnd")]
        public int ConnectionDetailEnd;

        /// <summary>
        /// SecondWallPlate1 to SecondWallPlate6 are ints whose keys equal their names; the end-side
        /// set below uses different keys.
        /// </summary>
        [StructuresField("SecondWallPlate1")]
        public int SecondWallPlate1;
        [StructuresField("SecondWallPlate2")]
        public int SecondWallPlate2;
        [StructuresField("SecondWallPlate3")]
        public int SecondWallPlate3;
        [StructuresField("SecondWallPlate4")]
        public int SecondWallPlate4;
        [StructuresField("SecondWallPlate5")]
        public int SecondWallPlate5;
        [StructuresField("SecondWallPlate6")]
        public int SecondWallPlate6;

        /// <summary>
        /// SecondWallPlateEnd1 to SecondWallPlateEnd6 are bound to keys SecWallPlateEnd1 to
        /// SecWallPlateEnd6, and pair by suffix with SecondWallPlate1 to SecondWallPlate6.
        /// </summary>
        [StructuresField("SecWallPlateEnd1")]
        public int SecondWallPlateEnd1;
        [StructuresField("SecWallPlateEnd2")]
        public int SecondWallPlateEnd2;
        [StructuresField("SecWallPlateEnd3")]
        public int SecondWallPlateEnd3;
        [StructuresField("SecWallPlateEnd4")]
        public int SecondWallPlateEnd4;
        [StructuresField("SecWallPlateEnd5")]
        public int SecondWallPlateEnd5;
        [StructuresField("SecWallPlateEnd6")]
        public int SecondWallPlateEnd6;

        /// <summary>
        /// SecondWallProfileStart is bound to the key SecondWallProfile, which has no Start in it,
        /// while its end counterpart SecondWallProfileEnd uses SecWallProfileEnd.
        /// </summary>
        [StructuresField("SecondWallProfile")]
        public int SecondWallProfileStart;
        [StructuresField("SecWallProfileEnd")]
        public int SecondWallProfileEnd;

        /// <summary>
        /// ConnectionDetailStartB and ConnectionDetailEndB are ints bound to ConDetailStartB and
        /// ConDetailEndB, separate from the detail fields without the B suffix.
        /// </summary>
        [StructuresField("ConDetailStartB")]
        public int ConnectionDetailStartB;
        [StructuresField("ConDetailEndB")]
        public int ConnectionDetailEndB;

        /// <summary>
        /// The start-side doubles are bound to keys without underscores, so the field A1_Start
        /// reads the key A1Start, and likewise for A2, B1, B2, C1, C2 and E. Code refers to the
        /// underscored names, while stored values use the keys.
        /// </summary>
        [StructuresField("A1Start")]
        public double A1_Start;
        [StructuresField("A2Start")]
        public double A2_Start;
        [StructuresField("B1Start")]
        public double B1_Start;
        [StructuresField("B2Start")]
        public double B2_Start;
        [StructuresField("C1Start")]
        public double C1_Start;
        [StructuresField("C2Start")]
        public double C2_Start;
        [StructuresField("EStart")]
        public double E_Start;

        /// <summary>
        /// The end-side doubles mirror the start side, bound to keys A1End through EEnd, so A1_End
        /// and A1_Start share a prefix and differ only in side.
        /// </summary>
        [StructuresField("A1End")]
        public double A1_End;
        [StructuresField("A2End")]
        public double A2_End;
        [StructuresField("B1End")]
        public double B1_End;
        [StructuresField("B2End")]
        public double B2_End;
        [StructuresField("C1End")]
        public double C1_End;
        [StructuresField("C2End")]
        public double C2_End;
        [StructuresField("EEnd")]
        public double E_End;

        // Plate division
        [StructuresField("PlDivTypeFront")]
        public int PlateDivisionTypeFront;
        /// <summary>
        /// PlateDivisionTypeFront and PlateDivisionTypeBack are ints bound to PlDivTypeFront and
        /// PlDivTypeBack; PlateDivisionBegin is bound to PlateDivBegin. The front and back values
        /// are kept in separate fields.
        /// </summary>
        [StructuresField("PlDivTypeBack")]
        public int PlateDivisionTypeBack;
        [StructuresField("PlateDivBegin")]
        public int PlateDivisionBegin;

        /// <summary>
        /// OffsetSeams and AddMiddleLine are both doubles, so AddMiddleLine holds a decimal value
        /// rather than a whole-number choice.
        /// </summary>
        [StructuresField("OffsetSeams")]
        public double OffsetSeams;
        [StructuresField("AddMiddleLine")]
        public double AddMiddleLine;

        /// <summary>
        /// ExtraBeamType and ExtraBeamProfile are single ints keyed by their names. Like the other
        /// profile settings held as int, ExtraBeamProfile stores a number, not profile text.
        /// </summary>
        [StructuresField("ExtraBeamType")]
        public int ExtraBeamType;
        [StructuresField("ExtraBeamProfile")]
        public int ExtraBeamProfile;

    }
}
