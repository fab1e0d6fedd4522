/*
 * Carries the plug-in's input as plain fields. The Tekla plug-in framework fills each public field
 * from the dialog attribute named in its StructuresField attribute, so that string, not the field
 * name, is the binding key. The class has no logic and uses only string, int and double fields,
 * with flags and choices held as ints rather than bools or enums.
 */
using Tekla.Structures.Plugins;

namespace RaltaVia
{
    /// <summary>
    /// The plug-in's dialog values, each field bound by its StructuresField name; BeamSettings reads
    /// them. The original attribute names are not in the project.
    /// </summary>
    public class StructuresData
    {
        // Main member (SL) and arms (SH): profile, material, name, class, numbering, splice UDA
        [StructuresField("ProfileSL")] public string ProfileSL;
        /// <summary>
        /// Each attribute string must match the dialog's attribute name exactly; a mismatch leaves
        /// the field unfilled, so both sides must change together.
        /// </summary>
        [StructuresField("ProfileSH")] public string ProfileSH;
        [StructuresField("MaterialSL")] public string MaterialSL;
        [StructuresField("MaterialSH")] public string MaterialSH;
        [StructuresField("PartNameSL")] public string PartNameSL;
        [StructuresField("PartNameSH")] public string PartNameSH;
        [StructuresField("PartClassSL")] public string PartClassSL;
        [StructuresField("PartClassSH")] public string PartClassSH;
        [StructuresField("PartPrefixSL")] public string PartPrefixSL;
        [StructuresField("PartPrefixSH")] public string PartPrefixSH;
        /// <summary>
        /// A Tekla numbering series is a prefix plus a start number, so each int number pairs with
        /// the prefix of the same kind and the same SL or SH suffix.
        /// </summary>
        [StructuresField("PartNumberSL")] public int PartNumberSL;
        [StructuresField("PartNumberSH")] public int PartNumberSH;
        [StructuresField("AssemblyPrefixSL")] public string AssemblyPrefixSL;
        [StructuresField("AssemblyPrefixSH")] public string AssemblyPrefixSH;
        [StructuresField("AssemblyNumberSL")] public int AssemblyNumberSL;
        [StructuresField("AssemblyNumberSH")] public int AssemblyNumberSH;
        [StructuresField("KoeffSpliceSL")] public double KoeffSpliceSL;
        [StructuresField("KoeffSpliceSH")] public double KoeffSpliceSH;

        // Placing: arm length, offsets, loads
        [StructuresField("BoltOffset")] public double BoltOffset;
        [StructuresField("OffsetMb")] public double OffsetMb;
        [StructuresField("OffsetSlTop")] public double OffsetSlTop;
        [StructuresField("OffsetSlDown")] public double OffsetSlDown;
        [StructuresField("Distance")] public double Distance;
        /// <summary>
        /// KoeffBonding is an int among doubles, so it takes only whole values from the dialog.
        /// </summary>
        [StructuresField("KoeffBonding")] public int KoeffBonding;
        [StructuresField("LoadP")] public double LoadP;

        // Welds main member - arm: above (Up) and below (Dw) the reference line
        [StructuresField("TextWeld")] public string TextWeld;
        [StructuresField("ThicknessWeld")] public double ThicknessWeld;
        [StructuresField("SizBel")] public double SizBel;
        [StructuresField("TypeStrokaUp")] public int TypeStrokaUp;
        [StructuresField("TypeStrokaDw")] public int TypeStrokaDw;
        [StructuresField("AngleUp")] public double AngleUp;
        [StructuresField("AngleDw")] public double AngleDw;
        [StructuresField("ContourUp")] public int ContourUp;
        [StructuresField("ContourDw")] public int ContourDw;
        [StructuresField("FinishUp")] public int FinishUp;
        [StructuresField("FinishDw")] public int FinishDw;
        [StructuresField("LengthUp")] public double LengthUp;
        [StructuresField("LengthDw")] public double LengthDw;
        [StructuresField("PitchUp")] public double PitchUp;
        [StructuresField("PitchDw")] public double PitchDw;
        /// <summary>
        /// From here on the weld fields are single ints or doubles again, not split into Up and Dw.
        /// </summary>
        [StructuresField("IsIntermittentType")] public int IsIntermittentType;
        [StructuresField("GrooveAbove")] public double GrooveAbove;
        [StructuresField("EffectiveThroat")] public double EffectiveThroat;
        [StructuresField("RootOpening")] public double RootOpening;
        [StructuresField("Around")] public int Around;
        [StructuresField("ShopOrSite")] public int ShopOrSite;
        [StructuresField("ConnectAssemblies")] public int ConnectAssemblies;
    }
}
