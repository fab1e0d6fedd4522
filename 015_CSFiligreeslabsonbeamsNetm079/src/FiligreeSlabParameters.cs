/*
 * Holds the settings of a Tekla Structures slab plug-in and the model objects it reads. The
 * constructor does four things in order. It copies every value from a StructuresData object and
 * parses the cutout lists. DefaultData then replaces values that were never set with fixed
 * defaults. After that, five slab definitions are built through setSlabDefinition, and four inner
 * distances have their sign flipped depending on the main-object modes. SelectInputObjects must be
 * called afterwards with the plug-in's input definitions to resolve the picked objects, and
 * IsValid should be checked after both steps because it starts true and is only ever cleared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Tekla.Structures;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;

using CS_Filigree_slabs_on_beams_Net_m079;



/// <summary>
/// Settings and resolved input for one plug-in run; every property has a private setter, so values
/// change only inside the constructor, DefaultData, setSlabDefinition and SelectInputObjects.
/// </summary>
class FiligreeSlabParameters
{
    #region Dane wejściowe
    /// <summary>
    /// Kept from the last SelectInputObjects call; that method reads entries 0 to 6 by fixed index,
    /// so the order of the plug-in's input definitions must match it.
    /// </summary>
    private List<PluginBase.InputDefinition> inputDefinitions;
    /// <summary>
    /// The plug-in instance, used here only for IsDefaultValue, which separates values the user
    /// never set from real ones.
    /// </summary>
    private PluginBase baseDialog;

    //Odległości od belek
    public double LeftLeftDist { get; private set; }
    /// <summary>
    /// This one and MainLeftDist are negated at the end of the constructor unless LeftMainObjects
    /// is 6.
    /// </summary>
    public double LeftRightDist { get; private set; }
    public double MainLeftDist { get; private set; }
    public double MainRightDist { get; private set; }
    /// <summary>
    /// This one and MainRightDist are negated at the end of the constructor unless RightMainObjects
    /// is 6.
    /// </summary>
    public double RightLeftDist { get; private set; }
    public double RightRightDist { get; private set; }

    //Kąty przycięcia
    public double LeftSlabAngle { get; private set; }
    public int LeftSlabAngleType { get; private set; }
    public double RightSlabAngle { get; private set; }
    public int RightSlabAngleType { get; private set; }

    //Elementy/plyty
    public int MainLeftSlab { get; private set; }
    public int MainRightSlab { get; private set; }
    public int LeftSecondaryObjects { get; private set; }
    public string LeftSecondaryClasses { get; private set; }
    public string LeftSecondaryNames { get; private set; }
    public string LeftSecondaryFilter { get; private set; }
    /// <summary>
    /// The value 6 is a mode switch: SelectInputObjects then reads only the first left main
    /// identifier as a single Part into LeftMainPart and the left distances keep their sign; any
    /// other value reads every identifier into LeftMainModelObjects.
    /// </summary>
    public int LeftMainObjects { get; private set; }
    public string LeftMainClasses { get; private set; }
    public string LeftMainNames { get; private set; }
    public string LeftMainFilter { get; private set; }
    /// <summary>
    /// Same mode switch as LeftMainObjects, applied to the right side, RightMainPart and the right
    /// distances.
    /// </summary>
    public int RightMainObjects { get; private set; }
    public string RightMainClasses { get; private set; }
    public string RightMainNames { get; private set; }
    public string RightMainFilter { get; private set; }
    public int RightSecondaryObjects { get; private set; }
    public string RightSecondaryClasses { get; private set; }
    public string RightSecondaryNames { get; private set; }
    public string RightSecondaryFilter { get; private set; }

    //Profil pły i nadanie atrybutów
    public int SlabProfileThickness { get; private set; }
    public int SlabProfileWidth { get; private set; }
    public string SlabPrefix { get; private set; }
    public string SlabPrefix2 { get; private set; }
    public int SlabStartNum { get; private set; }
    public int SlabStartNum2 { get; private set; }
    public string SlabMaterial { get; private set; }
    public string SlabName { get; private set; }
    public string SlabClass { get; private set; }
    public string SlabComment { get; private set; }
    public string SlabComment2 { get; private set; }
    public string SlabFinish { get; private set; }
    public string SlabUserField1 { get; private set; }
    public string SlabUserField2 { get; private set; }
    public string SlabUserField3 { get; private set; }
    public string SlabUserField4 { get; private set; }
    
    //Inne parametry
    public double PlayBetweenSlabs { get; private set; }
    public int SlabType { get; private set; }
    public string SlabBeamPrefix { get; private set; }
    public int SlabJoin { get; private set; }

    /// <summary>
    /// When the raw data value is 0, the constructor builds RightAnglesShape from index 0 instead
    /// of the stored start index.
    /// </summary>
    public int UnifySlabs { get; private set; }

    public double UnifyBiggerTolerance { get; private set; }
    public double UnifySmallerTolerance { get; private set; }
    public double UnifyAngleTolerance { get; private set; }

    public Constants.SlabRightAnglesShape RightAnglesShape { get; private set; }
    public double RightAnglesShapeStartValue { get; private set; }

    /// <summary>
    /// Built from the numbered data fields 1 to 5 by setSlabDefinition, after DefaultData has
    /// filled the plug-in-wide fallbacks they rely on.
    /// </summary>
    public Constants.SlabDefinition Slab1Definition { get; private set; }
    public Constants.SlabDefinition Slab2Definition { get; private set; }
    public Constants.SlabDefinition Slab3Definition { get; private set; }
    public Constants.SlabDefinition Slab4Definition { get; private set; }
    public Constants.SlabDefinition Slab5Definition { get; private set; }

    /// <summary>
    /// Never null: an unset or empty source string gives an empty list, otherwise the string is
    /// parsed by SlabGeometry.
    /// </summary>
    public List<string> CutoutClass1 { get; private set; }
    public List<double> CutoutOffset1 { get; private set; }
    public List<string> CutoutClass2 { get; private set; }
    public List<double> CutoutOffset2 { get; private set; }
    public List<string> CutoutClass3 { get; private set; }
    public List<double> CutoutOffset3 { get; private set; }

    //Krawędzie
    public int LeftBorder { get; private set; }
    public string LeftBorderProfile { get; private set; }
    public string LeftBorderPrefix { get; private set; }
    public string LeftBorderPrefix2 { get; private set; }
    public int LeftBorderStartNum { get; private set; }
    public int LeftBorderStartNum2 { get; private set; }
    public string LeftBorderName { get; private set; }
    public string LeftBorderClass { get; private set; }
    public string LeftBorderComment { get; private set; }
    public string LeftBorderFinish { get; private set; }
    public int LeftBorderRotation { get; private set; }

    public int RightBorder { get; private set; }
    public string RightBorderProfile { get; private set; }
    public string RightBorderPrefix { get; private set; }
    public string RightBorderPrefix2 { get; private set; }
    public int RightBorderStartNum { get; private set; }
    public int RightBorderStartNum2 { get; private set; }
    public string RightBorderName { get; private set; }
    public string RightBorderClass { get; private set; }
    public string RightBorderComment { get; private set; }
    public string RightBorderFinish { get; private set; }
    public int RightBorderRotation { get; private set; }

    public int BorderPosition { get; private set; }

    /// <summary>
    /// Set true by the constructor; nothing in this class sets it back to true, so one failed check
    /// stays failed for this instance.
    /// </summary>
    public bool IsValid { get; private set; }

    
    //Model
    public Model TeklaModel { get; private set; }

    public ModelObject MainModelObject { get; private set; }
    public List<ModelObject> LeftMainModelObjects { get; private set; }

    /// <summary>
    /// Filled only in the LeftMainObjects == 6 mode; otherwise it stays null and
    /// LeftMainModelObjects holds the input.
    /// </summary>
    public Part LeftMainPart { get; private set; }
    public List<ModelObject> RightMainModelObjects { get; private set; }
    public Part RightMainPart { get; private set; }
    public List<ModelObject> LeftSecondaryModelObjects { get; private set; }
    public List<ModelObject> RightSecondaryModelObjects { get; private set; }

    /// <summary>
    /// Each is resolved from one picked Identifier, unlike the list inputs above.
    /// </summary>
    public ModelObject LeftBorderModelObject { get; private set; }
    public ModelObject RightBorderModelObject { get; private set; }
    public ModelObject BorderPositionObject { get; private set; }
    #endregion



    #region Konstruktor
    /// <summary>
    /// Order matters: raw values are copied first, defaults then fill gaps, slab definitions are
    /// built from the defaulted values, and only then are the distances negated.
    /// </summary>
    public FiligreeSlabParameters(PluginBase pluginBase, StructuresData data)
    {
        IsValid = true;
        baseDialog = pluginBase;
        TeklaModel = new Model();

        LeftLeftDist = data.LeftLeftDist;
        LeftRightDist = data.LeftRightDist;
        MainLeftDist = data.MainLeftDist;
        MainRightDist = data.MainRightDist;
        RightLeftDist = data.RightLeftDist;
        RightRightDist = data.RightRightDist;

        LeftSlabAngle = data.LeftSlabAngle;
        LeftSlabAngleType = data.LeftSlabAngleType;
        RightSlabAngle = data.RightSlabAngle;
        RightSlabAngleType = data.RightSlabAngleType;

        MainLeftSlab = data.MainLeftSlab;
        MainRightSlab = data.MainRightSlab;
        LeftSecondaryObjects = data.LeftSecondaryObjects;
        LeftSecondaryClasses = data.LeftSecondaryClasses;
        LeftSecondaryNames = data.LeftSecondaryNames;
        LeftSecondaryFilter = data.LeftSecondaryFilter;
        LeftMainObjects = data.LeftMainObjects;
        LeftMainClasses = data.LeftMainClasses;
        LeftMainNames = data.LeftMainNames;
        LeftMainFilter = data.LeftMainFilter;
        RightMainObjects = data.RightMainObjects;
        RightMainClasses = data.RightMainClasses;
        RightMainNames = data.RightMainNames;
        RightMainFilter = data.RightMainFilter;
        RightSecondaryObjects = data.RightSecondaryObjects;
        RightSecondaryClasses = data.RightSecondaryClasses;
        RightSecondaryNames = data.RightSecondaryNames;
        RightSecondaryFilter = data.RightSecondaryFilter;

        SlabProfileThickness = data.SlabProfileThickness;
        SlabProfileWidth = data.SlabProfileWidth;
        SlabPrefix = data.SlabPrefix;
        SlabPrefix2 = data.SlabPrefix2;
        SlabStartNum = data.SlabStartNum;
        SlabStartNum2 = data.SlabStartNum2;
        SlabMaterial = data.SlabMaterial;
        SlabName = data.SlabName;
        SlabClass = data.SlabClass;
        SlabComment = data.SlabComment;
        SlabComment2 = data.SlabComment2;
        SlabFinish = data.SlabFinish;
        SlabUserField1 = data.SlabUserField1;
        SlabUserField2 = data.SlabUserField2;
        SlabUserField3 = data.SlabUserField3;
        SlabUserField4 = data.SlabUserField4;
        PlayBetweenSlabs = data.PlayBetweenSlabs;
        SlabType = data.SlabType;
        SlabBeamPrefix = data.SlabBeamPrefix;
        SlabJoin = data.SlabJoin;
        UnifySlabs = data.UnifySlabs;
        UnifyBiggerTolerance = data.UnifyBiggerTolerance;
        UnifySmallerTolerance = data.UnifySmallerTolerance;
        UnifyAngleTolerance = data.UnifyAngleTolerance;
        // Reads data.UnifySlabs directly, before DefaultData runs; when it is 0 the index passed
        // is 0, otherwise the stored RightAnglesStart, with Default given to
        // Constants.GetSlabRightAnglesType as the fallback shape.
        RightAnglesShape = Constants.GetSlabRightAnglesType((data.UnifySlabs == 0) ? 0 : data.RightAnglesStart, Constants.SlabRightAnglesShape.Default);
        RightAnglesShapeStartValue = data.RightAnglesShapeStartValue;

        LeftBorder = data.LeftBorder;
        LeftBorderProfile = data.LeftBorderProfile;
        LeftBorderPrefix = data.LeftBorderPrefix;
        LeftBorderPrefix2 = data.LeftBorderPrefix2;
        LeftBorderStartNum = data.LeftBorderStartNum;
        LeftBorderStartNum2 = data.LeftBorderStartNum2;
        LeftBorderName = data.LeftBorderName;
        LeftBorderClass = data.LeftBorderClass;
        LeftBorderComment = data.LeftBorderComment;
        LeftBorderFinish = data.LeftBorderFinish;
        LeftBorderRotation = data.LeftBorderRotation;

        RightBorder = data.RightBorder;
        RightBorderProfile = data.RightBorderProfile;
        RightBorderPrefix = data.RightBorderPrefix;
        RightBorderPrefix2 = data.RightBorderPrefix2;
        RightBorderStartNum = data.RightBorderStartNum;
        RightBorderStartNum2 = data.RightBorderStartNum2;
        RightBorderName = data.RightBorderName;
        RightBorderClass = data.RightBorderClass;
        RightBorderComment = data.RightBorderComment;
        RightBorderFinish = data.RightBorderFinish;
        RightBorderRotation = data.RightBorderRotation;

        BorderPosition = data.BorderPosition;

        // Each cutout string is parsed only when it is set and non-empty; for example an unset
        // cutoutOffset1 leaves CutoutOffset1 as an empty list rather than null.
        CutoutClass1 = (baseDialog.IsDefaultValue(data.cutoutClass1) || data.cutoutClass1 == string.Empty) ?
            new List<string>() : SlabGeometry.ToStringList(data.cutoutClass1);
        CutoutOffset1 = (baseDialog.IsDefaultValue(data.cutoutOffset1) || data.cutoutOffset1 == string.Empty) ?
            new List<double>() : SlabGeometry.ToDoubleList(data.cutoutOffset1);
        CutoutClass2 = (baseDialog.IsDefaultValue(data.cutoutClass2) || data.cutoutClass2 == string.Empty) ?
            new List<string>() : SlabGeometry.ToStringList(data.cutoutClass2);
        CutoutOffset2 = (baseDialog.IsDefaultValue(data.cutoutOffset2) || data.cutoutOffset2 == string.Empty) ?
            new List<double>() : SlabGeometry.ToDoubleList(data.cutoutOffset2);
        CutoutClass3 = (baseDialog.IsDefaultValue(data.cutoutClass3) || data.cutoutClass3 == string.Empty) ?
            new List<string>() : SlabGeometry.ToStringList(data.cutoutClass3);
        CutoutOffset3 = (baseDialog.IsDefaultValue(data.cutoutOffset3) || data.cutoutOffset3 == string.Empty) ?
            new List<double>() : SlabGeometry.ToDoubleList(data.cutoutOffset3);

        // Must run before the slab definitions, because setSlabDefinition falls back to
        // SlabProfileThickness, SlabProfileWidth and SlabClass, which would otherwise still hold
        // unset values.
        DefaultData();

        // Passed by reference through all five setSlabDefinition calls in turn, so a change made
        // while building one slab is carried into the following calls.
        bool profileWidthChange = false;

        Slab1Definition = setSlabDefinition
            (data.SlabDirection1, data.SlabColumnNumberList1, data.SlabAdjustmentType1, data.SlabProfile1, data.SlabProfileWidth1, data.SlabPosition1, data.SlabClass1, ref profileWidthChange);
        Slab2Definition = setSlabDefinition
            (data.SlabDirection2, data.SlabColumnNumberList2, data.SlabAdjustmentType2, data.SlabProfile2, data.SlabProfileWidth2, data.SlabPosition2, data.SlabClass2, ref profileWidthChange);
        Slab3Definition = setSlabDefinition
            (data.SlabDirection3, data.SlabColumnNumberList3, data.SlabAdjustmentType3, data.SlabProfile3, data.SlabProfileWidth3, data.SlabPosition3, data.SlabClass3, ref profileWidthChange);
        Slab4Definition = setSlabDefinition
            (data.SlabDirection4, data.SlabColumnNumberList4, data.SlabAdjustmentType4, data.SlabProfile4, data.SlabProfileWidth4, data.SlabPosition4, data.SlabClass4, ref profileWidthChange);
        Slab5Definition = setSlabDefinition
            (data.SlabDirection5, data.SlabColumnNumberList5, data.SlabAdjustmentType5, data.SlabProfile5, data.SlabProfileWidth5, data.SlabPosition5, data.SlabClass5, ref profileWidthChange);
                    
        // Runs after DefaultData, so distances that were unset are already 0 and stay 0; a set
        // LeftRightDist of 50 becomes -50 unless LeftMainObjects is 6.
        if (LeftMainObjects != 6)
        {
            LeftRightDist *= -1;
            MainLeftDist *= -1;
        }
        if(RightMainObjects != 6)
        {
            MainRightDist *= -1;
            RightLeftDist *= -1;
        }
    }
    #endregion



    #region Default Values

    //Metoda dla wartości pustych przy pierwszym automatycznym odpaleniu wtyczki
    private void DefaultData()
    {
        // Each property that IsDefaultValue reports as unset gets a fixed value; values the user
        // set are left as they are, except the few numeric checks below that also reject zero or
        // negative input.
        if (baseDialog.IsDefaultValue(LeftLeftDist))
        { LeftLeftDist = 0; }
        if (baseDialog.IsDefaultValue(LeftRightDist))
        { LeftRightDist = 0; }

        if (baseDialog.IsDefaultValue(MainLeftDist))
        { MainLeftDist = 0; }
        if (baseDialog.IsDefaultValue(MainRightDist))
        { MainRightDist = 0; }

        if (baseDialog.IsDefaultValue(RightLeftDist))
        { RightLeftDist = 0; }
        if (baseDialog.IsDefaultValue(RightRightDist))
        { RightRightDist = 0; }

        if (baseDialog.IsDefaultValue(LeftSlabAngle))
        { LeftSlabAngle = 0; }
        if (baseDialog.IsDefaultValue(LeftSlabAngleType))
        { LeftSlabAngleType = 0; }

        if (baseDialog.IsDefaultValue(RightSlabAngle))
        { RightSlabAngle = 0; }
        if (baseDialog.IsDefaultValue(RightSlabAngleType))
        { RightSlabAngleType = 0; }


        
        if (baseDialog.IsDefaultValue(MainLeftSlab))
        { MainLeftSlab = 0; }
        if (baseDialog.IsDefaultValue(MainRightSlab))
        { MainRightSlab = 0; }

        if (baseDialog.IsDefaultValue(LeftSecondaryObjects))
        { LeftSecondaryObjects = 0; }
        if (baseDialog.IsDefaultValue(LeftSecondaryClasses))
        { LeftSecondaryClasses = string.Empty; }
        if (baseDialog.IsDefaultValue(LeftSecondaryNames))
        { LeftSecondaryNames = string.Empty; }
        // Filters fall back to *, while the class and name strings beside them fall back to empty.
        if (baseDialog.IsDefaultValue(LeftSecondaryFilter))
        { LeftSecondaryFilter = "*"; }

        if (baseDialog.IsDefaultValue(LeftMainObjects))
        { LeftMainObjects = 0; }
        if (baseDialog.IsDefaultValue(LeftMainClasses))
        { LeftMainClasses = string.Empty; }
        if (baseDialog.IsDefaultValue(LeftMainNames))
        { LeftMainNames = string.Empty; }
        if (baseDialog.IsDefaultValue(LeftMainFilter))
        { LeftMainFilter = "*"; }

        if (baseDialog.IsDefaultValue(RightMainObjects))
        { RightMainObjects = 0; }
        if (baseDialog.IsDefaultValue(RightMainClasses))
        { RightMainClasses = string.Empty; }
        if (baseDialog.IsDefaultValue(RightMainNames))
        { RightMainNames = string.Empty; }
        if (baseDialog.IsDefaultValue(RightMainFilter))
        { RightMainFilter = "*"; }

        if (baseDialog.IsDefaultValue(RightSecondaryObjects))
        { RightSecondaryObjects = 0; }
        if (baseDialog.IsDefaultValue(RightSecondaryClasses))
        { RightSecondaryClasses = string.Empty; }
        if (baseDialog.IsDefaultValue(RightSecondaryNames))
        { RightSecondaryNames = string.Empty; }
        if (baseDialog.IsDefaultValue(RightSecondaryFilter))
        { RightSecondaryFilter = "*"; }

        // Thickness and width are also reset when zero or negative, so a stored width of -5
        // becomes 1200; these two defaults also feed the fallback slab profile string built in
        // setSlabDefinition.
        if (baseDialog.IsDefaultValue(SlabProfileThickness) || pelnovel.Compare.LE(SlabProfileThickness, 0))
        { SlabProfileThickness = 200; }
        if (baseDialog.IsDefaultValue(SlabProfileWidth) || pelnovel.Compare.LE(SlabProfileWidth, 0))
        { SlabProfileWidth = 1200; }
        if (baseDialog.IsDefaultValue(SlabPrefix))
        { SlabPrefix = ""; }
        if (baseDialog.IsDefaultValue(SlabPrefix2))
        { SlabPrefix2 = ""; }
        if (baseDialog.IsDefaultValue(SlabStartNum))
        { SlabStartNum = 0; }
        if (baseDialog.IsDefaultValue(SlabStartNum2))
        { SlabStartNum2 = 0; }
        if (baseDialog.IsDefaultValue(SlabMaterial))
        { SlabMaterial = "C45/55"; }
        if (baseDialog.IsDefaultValue(SlabName))
        { SlabName = "ZBL"; }
        if (baseDialog.IsDefaultValue(SlabClass))
        { SlabClass = "10"; }
        if (baseDialog.IsDefaultValue(SlabComment))
        { SlabComment = ""; }
        if (baseDialog.IsDefaultValue(SlabComment2))
        { SlabComment2 = ""; }
        if (baseDialog.IsDefaultValue(SlabFinish))
        { SlabFinish = ""; }
        if (baseDialog.IsDefaultValue(SlabUserField1))
        { SlabUserField1 = string.Empty; }
        if (baseDialog.IsDefaultValue(SlabUserField2))
        { SlabUserField2 = string.Empty; }
        if (baseDialog.IsDefaultValue(SlabUserField3))
        { SlabUserField3 = string.Empty; }
        if (baseDialog.IsDefaultValue(SlabUserField4))
        { SlabUserField4 = string.Empty; }

        // Zero or negative play, or an unset one, ends up as 0, so the play is never negative.
        if (baseDialog.IsDefaultValue(PlayBetweenSlabs) || pelnovel.Compare.LE(PlayBetweenSlabs, 0))
        { PlayBetweenSlabs = 0; }
        if (baseDialog.IsDefaultValue(SlabType))
        { SlabType = 0; }
        if (baseDialog.IsDefaultValue(SlabBeamPrefix))
        { SlabBeamPrefix = ""; }
        if (baseDialog.IsDefaultValue(SlabJoin))
        { SlabJoin = 0; }
        if (baseDialog.IsDefaultValue(UnifySlabs))
        { UnifySlabs = 0; }

        // Both size tolerances default to 100 and the angle tolerance to 0.
        if (baseDialog.IsDefaultValue(UnifyBiggerTolerance))
        { UnifyBiggerTolerance = 100; }
        if (baseDialog.IsDefaultValue(UnifySmallerTolerance))
        { UnifySmallerTolerance = 100; }
        if (baseDialog.IsDefaultValue(UnifyAngleTolerance))
        { UnifyAngleTolerance = 0; }
        // Only the start value is defaulted here; RightAnglesShape itself was already set in the
        // constructor from the raw data.
        if (baseDialog.IsDefaultValue(RightAnglesShapeStartValue))
        { RightAnglesShapeStartValue = 5; }

        if (baseDialog.IsDefaultValue(LeftBorder))
        { LeftBorder = 0; }
        // Both border sides share the same default profile, class and name.
        if (baseDialog.IsDefaultValue(LeftBorderProfile))
        { LeftBorderProfile = "H - 100"; }
        if (baseDialog.IsDefaultValue(LeftBorderPrefix))
        { LeftBorderPrefix = ""; }
        if (baseDialog.IsDefaultValue(LeftBorderPrefix2))
        { LeftBorderPrefix2 = ""; }
        if (baseDialog.IsDefaultValue(LeftBorderStartNum))
        { LeftBorderStartNum = 0; }
        if (baseDialog.IsDefaultValue(LeftBorderStartNum2))
        { LeftBorderStartNum2 = 0; }
        if (baseDialog.IsDefaultValue(LeftBorderClass))
        { LeftBorderClass = "10"; }
        if (baseDialog.IsDefaultValue(LeftBorderName))
        { LeftBorderName = "Krawędź"; }
        if (baseDialog.IsDefaultValue(LeftBorderComment))
        { LeftBorderComment = ""; }
        if (baseDialog.IsDefaultValue(LeftBorderFinish))
        { LeftBorderFinish = ""; }
        if (baseDialog.IsDefaultValue(LeftBorderRotation))
        { LeftBorderRotation = 0; }

        if (baseDialog.IsDefaultValue(RightBorder))
        { RightBorder = 0; }
        if (baseDialog.IsDefaultValue(RightBorderProfile))
        { RightBorderProfile = "H - 100"; }
        if (baseDialog.IsDefaultValue(RightBorderPrefix))
        { RightBorderPrefix = ""; }
        if (baseDialog.IsDefaultValue(RightBorderPrefix2))
        { RightBorderPrefix2 = ""; }
        if (baseDialog.IsDefaultValue(RightBorderStartNum))
        { RightBorderStartNum = 0; }
        if (baseDialog.IsDefaultValue(RightBorderStartNum2))
        { RightBorderStartNum2 = 0; }
        if (baseDialog.IsDefaultValue(RightBorderClass))
        { RightBorderClass = "10"; }
        if (baseDialog.IsDefaultValue(RightBorderName))
        { RightBorderName = "Krawędź"; }
        if (baseDialog.IsDefaultValue(RightBorderComment))
        { RightBorderComment = ""; }
        if (baseDialog.IsDefaultValue(RightBorderFinish))
        { RightBorderFinish = ""; }
        if (baseDialog.IsDefaultValue(RightBorderRotation))
        { RightBorderRotation = 0; }

        if (baseDialog.IsDefaultValue(BorderPosition))
        { BorderPosition = 0; }
    }
    #endregion



    #region Input

    //Sprawdzenie połączenia z obiektami i obsługa błędów
    public void SelectInputObjects(List<PluginBase.InputDefinition> inputDefinitions)
    {
        // Inputs are read by fixed index: 0 and 1 are the left and right main objects, 2 and 3 the
        // left and right secondary objects, 4 and 5 the left and right border objects, 6 the
        // border position object. Entries 0 to 3 hold lists of identifiers, 4 to 6 one identifier
        // each, and any exception while reading ends in the catch, which sets IsValid to false.
        try
        {
            this.inputDefinitions = inputDefinitions;

            // With no definitions, the index access on the next line throws, and the catch keeps
            // IsValid false.
            if (this.inputDefinitions.Count == 0) IsValid = false;

            // If GetInput does not return an ArrayList, input is null and input.Count throws,
            // which the catch turns into IsValid = false.
            ArrayList input = inputDefinitions[0].GetInput() as ArrayList;

            LeftMainModelObjects = new List<ModelObject>();
            if (input.Count > 0)
            {
                // In mode 6 only the first identifier is used and cast to Part; a non-Part object
                // gives null, the list stays empty, and the final check then fails.
                if (LeftMainObjects != 6)
                {
                    for (int i = 0; i < input.Count; i++)
                    {
                        LeftMainModelObjects.Add(TeklaModel.SelectModelObject(input[i] as Identifier));
                    }
                }
                else { LeftMainPart = TeklaModel.SelectModelObject(input[0] as Identifier) as Part; }
            }

            input = inputDefinitions[1].GetInput() as ArrayList;

            RightMainModelObjects = new List<ModelObject>();
            if (input.Count > 0)
            {
                if (RightMainObjects != 6)
                {
                    for (int i = 0; i < input.Count; i++)
                    {
                        RightMainModelObjects.Add(TeklaModel.SelectModelObject(input[i] as Identifier));
                    }
                }
                else { RightMainPart = TeklaModel.SelectModelObject(input[0] as Identifier) as Part; }
            }
            

            // Secondary inputs have no single-part mode; every identifier in the list is resolved
            // and added.
            input = inputDefinitions[2].GetInput() as ArrayList;

            LeftSecondaryModelObjects = new List<ModelObject>();
            if (input.Count > 0)
            {
                for (int i = 0; i < input.Count; i++)
                {
                    LeftSecondaryModelObjects.Add(TeklaModel.SelectModelObject(input[i] as Identifier));
                }
            }

            input = inputDefinitions[3].GetInput() as ArrayList;

            RightSecondaryModelObjects = new List<ModelObject>();
            if (input.Count > 0)
            {
                for (int i = 0; i < input.Count; i++)
                {
                    RightSecondaryModelObjects.Add(TeklaModel.SelectModelObject(input[i] as Identifier));
                }
            }

            // A null result here is rejected by the final check below.
            Identifier inputObject = inputDefinitions[4].GetInput() as Identifier;
            LeftBorderModelObject = TeklaModel.SelectModelObject(inputObject);

            inputObject = inputDefinitions[5].GetInput() as Identifier;
            RightBorderModelObject = TeklaModel.SelectModelObject(inputObject);

            inputObject = inputDefinitions[6].GetInput() as Identifier;
            BorderPositionObject = TeklaModel.SelectModelObject(inputObject);
            
            // Every group must yield something: each main side needs a non-empty list or a Part,
            // both secondary lists must be non-empty, and all three single objects must be
            // present.
            if ((LeftMainModelObjects.Count == 0 && LeftMainPart == null) ||
                (RightMainModelObjects.Count == 0 && RightMainPart == null) ||
                LeftSecondaryModelObjects.Count == 0 || RightSecondaryModelObjects.Count == 0 ||
                LeftBorderModelObject == null || RightBorderModelObject == null || BorderPositionObject == null)
            { IsValid = false; }
        }
        catch { IsValid = false; }
    }
    #endregion



    #region Private methods

    /// <summary>
    /// Builds one slab definition from the raw numbered fields, replacing unset ones with
    /// plug-in-wide values; relies on DefaultData having already run.
    /// </summary>
    private Constants.SlabDefinition setSlabDefinition(int slabDirection, string slabColumnNumberList, int slabAdjustmentType, string slabProfile, double slabProfileWidth, int slabPosition, string slabClass, ref bool profileWidthChange)
    {
        Constants.SlabDefinition newSlabDefinition = new Constants.SlabDefinition();

        // True when unset or below 1, so 0 gives true and 1 gives false.
        newSlabDefinition.slabDirection = (baseDialog.IsDefaultValue(slabDirection) || slabDirection < 1) ? true : false;

        newSlabDefinition.slabColumnNumberList = (baseDialog.IsDefaultValue(slabColumnNumberList) || slabColumnNumberList == string.Empty) ?
            new List<int>() : SlabGeometry.ParseIntegers(slabColumnNumberList);

        // An unset type becomes DefaultSlab without calling Constants.GetSlabAdjustmentType, so
        // profileWidthChange is touched only for set types.
        newSlabDefinition.slabAdjustmentType = !baseDialog.IsDefaultValue(slabAdjustmentType) ?
            Constants.GetSlabAdjustmentType(slabAdjustmentType, ref profileWidthChange) : Constants.SlabAdjustmentType.DefaultSlab;

        // The fallback profile is built from the defaulted plug-in values, so thickness 200 and
        // width 1200 give 200*1200.
        newSlabDefinition.slabProfile = (baseDialog.IsDefaultValue(slabProfile) || slabProfile == string.Empty) ?
             SlabProfileThickness + "*" + SlabProfileWidth : slabProfile;

        newSlabDefinition.slabPosition = (baseDialog.IsDefaultValue(slabPosition)) ? 1 : slabPosition;

        // Only an unset class is replaced by SlabClass; an empty string is kept, unlike the
        // profile above.
        newSlabDefinition.slabClass = (baseDialog.IsDefaultValue(slabClass)) ? SlabClass : slabClass;
                    
        Constants.SlabDefinition newSlabDefinition2 = newSlabDefinition;

        //Szerokość
        if (slabAdjustmentType > 0)
        {
            // Uses the raw slabAdjustmentType, not the converted enum. Type 2 with width 900 gives
            // 900. Type 1, or any width not above 0, takes the width from the raw slabProfile
            // string, and only an empty profile falls back to SlabProfileWidth. A type of 0 or
            // below assigns no width here.
            if (slabAdjustmentType != 1 && pelnovel.Compare.GT(slabProfileWidth, 0))
            {
                newSlabDefinition2.slabProfileWidth = slabProfileWidth;
            }
            else if (slabProfile != string.Empty)
            {
                // Passes the raw argument, not the fallback profile stored in slabProfile above.
                newSlabDefinition2.slabProfileWidth = profileWidth(slabProfile);
            }
            else
            {
                newSlabDefinition2.slabProfileWidth = SlabProfileWidth;
            }
        }
        //Zrugowanie kolumn
        if (slabAdjustmentType >= 5)
        {
            // Types 5 and above keep only the first column number, so a list [3, 5, 7] becomes
            // [3]; an empty or single-entry list is left as it is.
            if(newSlabDefinition2.slabColumnNumberList.Count > 1)
            {
                newSlabDefinition2.slabColumnNumberList = new List<int>() { newSlabDefinition2.slabColumnNumberList[0] };
            }
        }
        
        return newSlabDefinition2;
    }

    //Pobiera szerokość
    private double profileWidth(string slabProfile)
    {
        // SlabProfileWidth is the result whenever neither the catalog lookup nor the string parse
        // gives a non-zero width.
        double newSlabProfileWidth = SlabProfileWidth;
        // Requests the W property for the profile name; only index 0 of the returned list is read.
        List<double> profileData = pelnovel.Model.GetProfileData(slabProfile, new string[]{ "W" });

        if(pelnovel.Compare.NZ(profileData[0]))
        {
            newSlabProfileWidth = profileData[0];
        }
        else
        {
            // For 200*1500 the split gives two parts and 1500 is used; 200*1500*20 has three parts
            // and returns the fallback width.
            string[] profile = slabProfile.Split('*');

            if (profile.Length != 2) return newSlabProfileWidth;

            double profileWidth;
            // A failed parse leaves 0, which the NZ check below treats the same as no width.
            double.TryParse(profile[1], out profileWidth);

            if (pelnovel.Compare.NZ(profileWidth)) newSlabProfileWidth = profileWidth;
        }

        return newSlabProfileWidth;
    }
    #endregion
}
