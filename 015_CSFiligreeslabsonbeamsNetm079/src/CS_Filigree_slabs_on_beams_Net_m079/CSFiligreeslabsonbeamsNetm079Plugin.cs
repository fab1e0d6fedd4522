/*
 * Runs a Tekla Structures plug-in that collects slab layout input from the user and passes it on
 * to BuildSlabFiligree. DefineInput prompts for seven groups in a fixed order. It filters each
 * multi-pick through SelectObjects according to that group's selection mode, and it stops
 * prompting at the first pick that yields nothing or has the wrong type. The collected identifiers
 * are returned to Tekla Structures and also loaded into the settings object. Run asks the Security
 * singleton for permission, reloads the input into settings when none is cached, and, when
 * settings report valid, turns the chosen objects into point lists and boundary references before
 * building. State shared by these steps lives in instance fields, chiefly settings,
 * inputDefinitions and the accumulated error and warning texts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using pelnovel;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;
using Tekla.Structures.Model.UI;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Filtering;
using Tekla.Structures.Filtering.Categories;
using Model = Tekla.Structures.Model.Model;

namespace CS_Filigree_slabs_on_beams_Net_m079
{
    [Plugin("CS_Filigree_slabs_on_beams_Net_m079")]
    [PluginUserInterface("CS_Filigree_slabs_on_beams_Net_m079.CSFiligreeslabsonbeamsNetm079Form")]
    [InputObjectDependency(InputObjectDependency.GEOMETRICALLY_DEPENDENT)]
    public partial class CSFiligreeslabsonbeamsNetm079Plugin : PluginBase
    {
        #region 宣告區

        #region 檢查區

        /// <summary>
        /// Created in the constructor from a resource key; every prompt and message text shown to
        /// the user passes through its GetText.
        /// </summary>
        private CSLocalization localization; // 宣告使用到的多國語系語法項目

        #endregion 檢查區

        #region 資料區

        /// <summary>
        /// Built from the plug-in's StructuresData; supplies the selection modes, name, class and
        /// filter criteria, and, after SelectInputObjects, the resolved model objects that
        /// LoadLayoutObjects reads.
        /// </summary>
        private FiligreeSlabParameters settings; // 載入設定資料

        // 接收輸入資料
        private List<InputDefinition> inputDefinitions; // 輸入資訊

        private Model model; // 建立宣告物件

        /// <summary>
        /// Text collected from failed picks during DefineInput; any non-empty value makes
        /// DefineInput show an error box and discard the whole input.
        /// </summary>
        private string errorMessage; // 錯誤資訊儲存變數
        /// <summary>
        /// Appended to by SelectObjects when a group reaches 95 objects; it is shown to the user
        /// but, unlike errorMessage, it does not cancel the input.
        /// </summary>
        private string warningMessage; // 警告資訊儲存變數

        /// <summary>
        /// These are the backing fields for the public properties below; LoadLayoutObjects refills
        /// the main, filler, secondary and boundary ones on each Run.
        /// </summary>
        private List<Point> leftMainPoints;
        private Part leftMainFiller;
        private List<Point> leftMainFillerPoints;
        private List<Point> rightMainPoints;
        private Part rightMainFiller;
        private List<Point> rightMainFillerPoints;
        private List<Point> leftSecPoints;
        private List<Point> leftSecInPoints;
        private List<Point> rightSecPoints;
        private List<Point> rightSecInPoints;
        private ModelObject boundaryStart;
        private ModelObject boundaryEnd;
        private ModelObject referenceSeam;
        private List<Constants.SlabDefinition> slabLayouts;

        public bool useDefaultProcedure = false;

        #endregion 資料區

        /// <summary>
        /// Fallback slab description built in the constructor and handed to PickSlabDefinition
        /// along with the five configured slab definitions.
        /// </summary>
        private Constants.SlabDefinition defaultSlab;

        /// <summary>
        /// The slab definition that PickSlabDefinition chose from the five configured ones and the
        /// default.
        /// </summary>
        private Constants.SlabDefinition layoutSlab;

        private LineSegment beamLine;
        private GeometricPlane firstEdgePlane;
        private LineSegment endBoundary;
        private GeometricPlane endPlane;

        private List<List<Part>> partGroups;

        private List<Point> excludedPointsA;

        private List<Point> boundaryPoints;

        private List<FiligreeObject> leftFiligrees;

        private List<Constants.ShapeStruct> mainShapes;

        private List<FiligreeObject> leftFiligrees2;

        private List<Constants.ShapeStruct> rightShapes;

        private List<FiligreeObject> centerFiligrees;

        private List<Constants.ShapeStruct> centerShapes;

        private List<Fitting> fittings;

        private Constants.PointTolerance pointTolerance;

        private List<double> offsetValues;

        private double baseWidth;

        private double baseHeight;

        private double leftOffset;

        private double rightOffset;

        #endregion 宣告區

        #region 屬性區

        /// <summary>
        /// Each property lets outside code read a field; only this class assigns it, through the
        /// private setter.
        /// </summary>
        public List<Point> LeftMainObjList
        {
            get { return leftMainPoints; }
            private set { leftMainPoints = value; }
        }

        /// <summary>
        /// Holds the left filler part only when no left main model objects were resolved; otherwise
        /// LoadLayoutObjects leaves it null.
        /// </summary>
        public Part LeftMainFillerObject
        {
            get { return leftMainFiller; }
            private set { leftMainFiller = value; }
        }

        /// <summary>
        /// The field behind this property is not assigned anywhere in the constructor or in
        /// LoadLayoutObjects.
        /// </summary>
        public List<Point> LeftMainFillerContour
        {
            get { return leftMainFillerPoints; }
            private set { leftMainFillerPoints = value; }
        }

        public List<Point> RightMainObjList
        {
            get { return rightMainPoints; }
            private set { rightMainPoints = value; }
        }

        /// <summary>
        /// Set the same way as the left filler: only when the right main model object list is empty
        /// and a right main part exists.
        /// </summary>
        public Part RightMainFillerObject
        {
            get { return rightMainFiller; }
            private set { rightMainFiller = value; }
        }

        public List<Point> RightMainFillerContour
        {
            get { return rightMainFillerPoints; }
            private set { rightMainFillerPoints = value; }
        }

        public List<Point> LeftSecObjList
        {
            get { return leftSecPoints; }
            private set { leftSecPoints = value; }
        }

        public List<Point> LeftSecInObjList
        {
            get { return leftSecInPoints; }
            private set { leftSecInPoints = value; }
        }

        public List<Point> RightSecObjList
        {
            get { return rightSecPoints; }
            private set { rightSecPoints = value; }
        }

        public List<Point> RightSecInObjList
        {
            get { return rightSecInPoints; }
            private set { rightSecInPoints = value; }
        }

        /// <summary>
        /// The three boundary and seam properties are copied directly from settings in
        /// LoadLayoutObjects, with no type check at that point.
        /// </summary>
        public ModelObject BoundaryStartObject
        {
            get { return boundaryStart; }
            private set { boundaryStart = value; }
        }

        public ModelObject BoundaryEndObject
        {
            get { return boundaryEnd; }
            private set { boundaryEnd = value; }
        }

        public ModelObject ReferenceSeamObject
        {
            get { return referenceSeam; }
            private set { referenceSeam = value; }
        }

        public List<Constants.SlabDefinition> SlabLayoutDefinition
        {
            get { return slabLayouts; }
            private set { slabLayouts = value; }
        }

        #endregion 屬性區

        #region 函式區

        /// <summary>
        /// 傳遞Form1裡面的資料取得方法
        /// </summary>
        public CSFiligreeslabsonbeamsNetm079Plugin(StructuresData data)
        {
            // Must run first, because later lines in the constructor read slab angles, class and
            // profile values from settings.
            settings = new FiligreeSlabParameters(this, data); // 所有的資訊由Form1資訊輸入

            // Localization is created before any method runs, because DefineInput and
            // SelectObjects use it to build every prompt and message.
            localization = new CSLocalization(ResourceStrings.LookupString(19988));

            model = new Model();

            // Both message buffers start empty; DefineInput tests them against string.Empty to
            // decide whether to report.
            errorMessage = string.Empty;
            warningMessage = string.Empty;

            beamLine = new LineSegment();
            endBoundary = new LineSegment();

            // The collections start as empty lists rather than null.
            partGroups = new List<List<Part>>();

            excludedPointsA = new List<Point>();
            boundaryPoints = new List<Point>();

            fittings = new List<Fitting>();

            leftFiligrees = new List<FiligreeObject>();
            mainShapes = new List<Constants.ShapeStruct>();
            leftFiligrees2 = new List<FiligreeObject>();
            rightShapes = new List<Constants.ShapeStruct>();
            centerFiligrees = new List<FiligreeObject>();
            centerShapes = new List<Constants.ShapeStruct>();

            InitializeTolerances();

            baseWidth = 0;
            baseHeight = 0;
            // These copy the angle values at construction, so later changes to settings do not
            // reach leftOffset or rightOffset.
            leftOffset = settings.LeftSlabAngle;
            rightOffset = settings.RightSlabAngle;

            SlabLayoutDefinition = new List<Constants.SlabDefinition>();

            // The profile string joins thickness and width with a resource-supplied separator
            // between them, and the column number list starts empty.
            defaultSlab = new Constants.SlabDefinition
            {
                slabDirection = true,
                slabColumnNumberList = new List<int>(),
                slabAdjustmentType = Constants.SlabAdjustmentType.DefaultSlab,
                slabClass = settings.SlabClass,
                slabProfile = settings.SlabProfileThickness + ResourceStrings.LookupString(26485) + settings.SlabProfileWidth,
                slabPosition = 1,
                slabProfileWidth = settings.SlabProfileWidth
            };

            // defaultSlab has to be fully built before this call, because it is passed in as the
            // last candidate.
            layoutSlab = SlabGeometry.PickSlabDefinition(settings.Slab1Definition, settings.Slab2Definition, settings.Slab3Definition,
                        settings.Slab4Definition, settings.Slab5Definition, defaultSlab);
        }

        /// <summary>
        /// 輸入資料項目
        /// 0.Left main objects
        /// 1.Right main objects
        /// 2.Left secondary objects
        /// 3.Right secondary objects
        /// 4.Boundary start object (ControlLine, ContourPlate or Beam)
        /// 5.Boundary end object (ControlLine, ContourPlate or Beam)
        /// 6.Seam object (ControlLine, ContourPlate or Beam)
        /// </summary>
        /// <returns></returns>
        public override List<InputDefinition> DefineInput()
        {
            // A fresh list is made on each call, and items are appended in prompt order, so their
            // positions match the numbering in the summary. When picking stops early, the list is
            // shorter than seven.
            inputDefinitions = new List<InputDefinition>();

            #region 擷取模型物件

            try
            {
                Picker picker = new Picker();

                // pickingMode is appended after each multi-pick prompt; the single-object prompts
                // below use the bare prompt text.
                string pickingMode = localization.GetText(ResourceStrings.LookupString(26475));
                string prompt = localization.GetText(ResourceStrings.LookupString(26428));

                // Acts as a gate: once one step fails, every later prompt is skipped, so the user
                // is not asked for further objects.
                bool picking = true;
                ModelObjectEnumerator pickedObjects;
                ArrayList selected;
                ModelObject pickedObject;

                #region 左側主桿件

                // The user is always asked to pick. However, for selection modes 4 and 5,
                // SelectObjects ignores the picked objects and searches the whole model instead.
                pickedObjects = picker.PickObjects(Picker.PickObjectsEnum.PICK_N_OBJECTS, prompt + ResourceStrings.LookupString(26406) + pickingMode);
                selected = SelectObjects(pickedObjects, settings.LeftMainObjects, settings.LeftMainNames, settings.LeftMainClasses, settings.LeftMainFilter);
                inputDefinitions.Add(new InputDefinition(selected));
                // An empty result, whether from a mismatched type, an unknown mode or an empty
                // search, counts as an error and ends picking.
                if (selected.Count == 0)
                {
                    errorMessage += localization.GetText(ResourceStrings.LookupString(26404)) + ResourceStrings.LookupString(26608);
                    picking = false;
                }

                #endregion 左側主桿件

                #region 右側主桿件

                if (picking)
                {
                    prompt = localization.GetText(ResourceStrings.LookupString(26614));
                    pickedObjects = picker.PickObjects(Picker.PickObjectsEnum.PICK_N_OBJECTS, prompt + ResourceStrings.LookupString(26406) + pickingMode);
                    selected = SelectObjects(pickedObjects, settings.RightMainObjects, settings.RightMainNames, settings.RightMainClasses, settings.RightMainFilter);
                    inputDefinitions.Add(new InputDefinition(selected));
                    if (selected.Count == 0)
                    {
                        errorMessage += localization.GetText(ResourceStrings.LookupString(26521)) + ResourceStrings.LookupString(26608);
                        picking = false;
                    }
                }

                #endregion 右側主桿件

                #region 左側次桿件

                if (picking)
                {
                    prompt = localization.GetText(ResourceStrings.LookupString(26538));
                    pickedObjects = picker.PickObjects(Picker.PickObjectsEnum.PICK_N_OBJECTS, prompt + ResourceStrings.LookupString(26406) + pickingMode);
                    selected = SelectObjects(pickedObjects, settings.LeftSecondaryObjects, settings.LeftSecondaryNames, settings.LeftSecondaryClasses, settings.LeftSecondaryFilter);
                    inputDefinitions.Add(new InputDefinition(selected));
                    if (selected.Count == 0)
                    {
                        errorMessage += localization.GetText(ResourceStrings.LookupString(25681)) + ResourceStrings.LookupString(26608);
                        picking = false;
                    }
                }

                #endregion 左側次桿件

                #region 右側次桿件

                if (picking)
                {
                    prompt = localization.GetText(ResourceStrings.LookupString(25702));
                    pickedObjects = picker.PickObjects(Picker.PickObjectsEnum.PICK_N_OBJECTS, prompt + ResourceStrings.LookupString(26406) + pickingMode);
                    selected = SelectObjects(pickedObjects, settings.RightSecondaryObjects, settings.RightSecondaryNames, settings.RightSecondaryClasses, settings.RightSecondaryFilter);
                    inputDefinitions.Add(new InputDefinition(selected));
                    if (selected.Count == 0)
                    {
                        errorMessage += localization.GetText(ResourceStrings.LookupString(25602)) + ResourceStrings.LookupString(26608);
                        picking = false;
                    }
                }

                #endregion 右側次桿件

                #region 起始邊界物件

                if (picking)
                {
                    prompt = localization.GetText(ResourceStrings.LookupString(25808));
                    pickedObject = picker.PickObject(Picker.PickObjectEnum.PICK_ONE_OBJECT, prompt);
                    // Only a ControlLine, ContourPlate or Beam is accepted; its single Identifier
                    // is stored, not a list.
                    if (pickedObject is ControlLine || pickedObject is ContourPlate || pickedObject is Beam)
                    {
                        inputDefinitions.Add(new InputDefinition(pickedObject.Identifier));
                    }
                    else
                    {
                        errorMessage += localization.GetText(ResourceStrings.LookupString(25914)) + ResourceStrings.LookupString(26608);
                        picking = false;
                    }
                }

                #endregion 起始邊界物件

                #region 結束邊界物件

                if (picking)
                {
                    prompt = localization.GetText(ResourceStrings.LookupString(25844));
                    pickedObject = picker.PickObject(Picker.PickObjectEnum.PICK_ONE_OBJECT, prompt);
                    if (pickedObject is ControlLine || pickedObject is ContourPlate || pickedObject is Beam)
                    {
                        inputDefinitions.Add(new InputDefinition(pickedObject.Identifier));
                    }
                    else
                    {
                        errorMessage += localization.GetText(ResourceStrings.LookupString(25952)) + ResourceStrings.LookupString(26608);
                        picking = false;
                    }
                }

                #endregion 結束邊界物件

                #region 接縫參考物件

                if (picking)
                {
                    prompt = localization.GetText(ResourceStrings.LookupString(25738));
                    pickedObject = picker.PickObject(Picker.PickObjectEnum.PICK_ONE_OBJECT, prompt);
                    // Because this is the last prompt, a wrong object here only adds an error;
                    // there is no later step that would need picking cleared.
                    if (pickedObject is ControlLine || pickedObject is ContourPlate || pickedObject is Beam)
                    {
                        inputDefinitions.Add(new InputDefinition(pickedObject.Identifier));
                    }
                    else
                    {
                        errorMessage += localization.GetText(ResourceStrings.LookupString(25945)) + ResourceStrings.LookupString(26608);
                    }
                }

                #endregion 接縫參考物件
            }
            catch (Exception ex)
            {
                // Any exception thrown while picking or selecting lands here and ends the picking
                // sequence. If no error text was recorded before it, whatever was added to
                // inputDefinitions so far is still returned.
                ex.ToString();
            }

            #endregion 擷取模型物件

            // 判斷錯誤並控制後續流程
            if (errorMessage != string.Empty)
            {
                // With any error, the user sees a single box listing every failure, and the input
                // is dropped by returning null.
                MessageBox.Show(errorMessage, ResourceStrings.LookupString(26066),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                inputDefinitions = null;
            }

            // Warnings are shown even when the input is accepted, so the user learns that a group
            // was cut off at 95 objects.
            if (warningMessage != string.Empty)
            {
                MessageBox.Show(warningMessage, ResourceStrings.LookupString(26068),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // settings receives the same list that is returned to Tekla Structures, and that list
            // may be null after an error.
            settings.SelectInputObjects(inputDefinitions);//檢查並將輸入物件結果轉到結構參數中
            return inputDefinitions;
        }

        /// <summary>
        /// 執行按下預覽(Preview)或創建(Create)按鈕後執行
        /// </summary>
        /// <returns></returns>
        public override bool Run(List<InputDefinition> input)
        {
            try
            {
                #region 檢查與設定區

                // The program name and version strings are set on the singleton before
                // ObtainPermission, and the rest of Run is skipped unless it returns true.
                Security security = Security.GetInstance();

                security.SecretProgramNameString = ResourceStrings.LookupString(26060);
                security.SecretVersionNumberString = ResourceStrings.LookupString(26044);

                bool permitted = security.ObtainPermission(true);

                if (permitted)
                {
                    // inputDefinitions is assigned only in DefineInput. When this instance did not
                    // run DefineInput, or DefineInput nulled it after an error, the input given by
                    // Tekla Structures is loaded into settings instead.
                    if (inputDefinitions == null)
                    {
                        inputDefinitions = input;

                        settings.SelectInputObjects(inputDefinitions);
                    }

                    // LoadLayoutObjects runs before BuildSlabFiligree, so the point lists and
                    // boundary properties are refreshed from settings on every Run.
                    if (settings.IsValid)
                    {
                        LoadLayoutObjects();
                        BuildSlabFiligree();
                    }
                }

                #endregion
            }
            catch (Exception ex)
            { ex.ToString(); }
            // The result is true on every path, including when permission is refused, settings are
            // invalid or an exception is caught.
            return true;
        }

        /// <summary>
        /// 依選取模式取得物件
        /// </summary>
        /// <param name="pickedObjects">已選取的模型物件集合</param>
        /// <param name="selectMode">選取模式</param>
        /// <param name="names">名稱條件</param>
        /// <param name="classes">類別條件</param>
        /// <param name="filterName">Filter檔案名稱</param>
        /// <returns>回傳ID集合</returns>
        private ArrayList SelectObjects(ModelObjectEnumerator pickedObjects, int selectMode, string names, string classes, string filterName)
        {
            // Holds the objects' Identifier values rather than the model objects themselves, in
            // the form InputDefinition takes.
            var selected = new ArrayList();

            // Counts the objects added; every branch stops at exactly 95, checking after each
            // object it examines, and appends a warning.
            int count = 0;

            #region 依據不同的選取方式取得物件

            // Mode 4 queries the whole model through a new Model, so pickedObjects is not used in
            // this branch.
            if (selectMode == 4) // 依名稱與類別選取
            {
                // With no criteria at all, the empty list is returned, and DefineInput reports the
                // group as missing.
                if (names == string.Empty && classes == string.Empty)
                {
                    return selected;
                }

                var selectModel = new Model();
                ModelObjectEnumerator candidates = null;

                if (names != string.Empty)
                {
                    var nameExpression = new PartFilterExpressions.Name();
                    var nameFilters = new BinaryFilterExpressionCollection();
                    // Names are split on spaces, with empty entries dropped. For example, "B1  B2"
                    // gives two IS_EQUAL name tests joined by OR, matching parts named exactly B1
                    // or B2.
                    string[] nameList = names.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    // A names string made only of spaces yields no entries, so candidates stays
                    // null and the class filter alone decides.
                    if (nameList.Length != 0)
                    {
                        for (var i = 0; i < nameList.Length; i++)
                        {
                            var nameValue = new StringConstantFilterExpression(nameList[i]);
                            var nameFilter = new BinaryFilterExpression(nameExpression, StringOperatorType.IS_EQUAL, nameValue);
                            nameFilters.Add(new BinaryFilterExpressionItem(nameFilter, BinaryFilterOperatorType.BOOLEAN_OR));
                        }
                        candidates = selectModel.GetModelObjectSelector().GetObjectsByFilter(nameFilters);
                    }
                }

                if (classes != string.Empty)
                {
                    var classExpression = new PartFilterExpressions.Class();
                    var classFilters = new BinaryFilterExpressionCollection();
                    string[] classList = classes.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (classList.Length != 0)
                    {
                        for (var i = 0; i < classList.Length; i++)
                        {
                            // Each class entry must parse as an integer; an entry such as "A"
                            // makes int.Parse throw, which leaves this method and is caught in
                            // DefineInput.
                            var classValue = new NumericConstantFilterExpression(int.Parse(classList[i]));
                            var classFilter = new BinaryFilterExpression(classExpression, NumericOperatorType.IS_EQUAL, classValue);
                            classFilters.Add(new BinaryFilterExpressionItem(classFilter, BinaryFilterOperatorType.BOOLEAN_OR));
                        }
                        ModelObjectEnumerator classObjects = selectModel.GetModelObjectSelector().GetObjectsByFilter(classFilters);

                        // When both filters are given, the result is their intersection by ID. For
                        // each Beam or PolyBeam from the name results, the class results are
                        // rescanned from the start, which is why Reset comes before each inner
                        // loop.
                        if (candidates != null)
                        {
                            foreach (ModelObject candidate in candidates)
                            {
                                if (candidate is Beam || candidate is PolyBeam)
                                {
                                    classObjects.Reset();
                                    foreach (ModelObject classObject in classObjects)
                                    {
                                        if (candidate.Identifier.ID == classObject.Identifier.ID)
                                        {
                                            selected.Add(candidate.Identifier);
                                            count += 1;
                                            break;
                                        }
                                    }
                                }
                                // The cap check runs once per name candidate, whether or not that
                                // candidate was added.
                                if (count == 95)
                                {
                                    warningMessage += localization.GetText(ResourceStrings.LookupString(26034)) + ResourceStrings.LookupString(26608);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // With only classes given, the class results take the place of the
                            // name results for the loop below.
                            candidates = classObjects;
                        }
                    }
                }

                // This returns early when the intersection found objects, or when neither filter
                // produced an enumerator.
                if (selected.Count != 0 || candidates == null)
                {
                    return selected;
                }

                // With a single filter, every Beam or PolyBeam in its result is taken.
                foreach (ModelObject candidate in candidates)
                {
                    if (candidate is Beam || candidate is PolyBeam)
                    {
                        selected.Add(candidate.Identifier);
                        count += 1;
                    }
                    if (count == 95)
                    {
                        warningMessage += localization.GetText(ResourceStrings.LookupString(26034)) + ResourceStrings.LookupString(26608);
                        break;
                    }
                }
            }
            else if (selectMode == 5) // 依Filter檔案選取
            {
                // Mode 5 runs the named selection filter over the whole model and keeps only
                // objects of type Beam; unlike mode 4, it does not accept PolyBeam here.
                foreach (ModelObject filtered in new Model().GetModelObjectSelector().GetObjectsByFilterName(filterName))
                {
                    if (filtered is Beam)
                    {
                        selected.Add(filtered.Identifier);
                        count += 1;
                    }
                    if (count == 95)
                    {
                        warningMessage += localization.GetText(ResourceStrings.LookupString(26034)) + ResourceStrings.LookupString(26608);
                        break;
                    }
                }
            }
            else
            {
                // The remaining modes walk the objects the user picked, keeping only the types
                // that each mode allows.
                while (pickedObjects.MoveNext())
                {
                    var current = pickedObjects.Current;

                    switch (selectMode)
                    {
                        // Mode 0 is the broadest picked mode, accepting beams, polybeams, control
                        // lines and control points.
                        case 0:
                            if (current is Beam || current is PolyBeam ||
                                current is ControlLine || current is ControlPoint)
                            {
                                selected.Add(current.Identifier);
                                count += 1;
                            }
                            break;

                        case 1: // controlPoint
                            if (current is ControlPoint)
                            {
                                selected.Add(current.Identifier);
                                count += 1;
                            }
                            break;

                        case 2:
                            if (current is Beam || current is PolyBeam)
                            {
                                selected.Add(current.Identifier);
                                count += 1;
                            }
                            break;

                        case 3: // ControlLine
                            if (current is ControlLine)
                            {
                                selected.Add(current.Identifier);
                                count += 1;
                            }
                            break;

                        // Mode 6 accepts beams, polybeams and contour plates. Any mode not listed,
                        // such as 7, adds nothing, so the group comes back empty and is reported
                        // as an error.
                        case 6:
                            if (current is Beam || current is PolyBeam
                                || current is ContourPlate)
                            {
                                selected.Add(current.Identifier);
                                count += 1;
                            }
                            break;

                        default: break;
                    }

                    // The cap is also checked after objects that were skipped, so a pick of more
                    // than 95 matching objects is cut at the 95th match.
                    if (count == 95)
                    {
                        warningMessage += localization.GetText(ResourceStrings.LookupString(26034)) + ResourceStrings.LookupString(26608);
                        break;
                    }
                }
            }

            #endregion
            return selected;
        }

        /// <summary>
        /// 定義組裝物件取得方法
        /// </summary>
        private void LoadLayoutObjects()
        {
            #region 取得主物件與填塞物件

            // The lists are recreated on each call, so points from an earlier Run do not
            // accumulate.
            LeftMainObjList = new List<Point>();
            LeftMainFillerObject = null;
            // Main model objects take precedence. The filler part is consulted only when that list
            // is empty, and if neither exists, the point list stays empty and the filler stays
            // null.
            if (settings.LeftMainModelObjects.Count > 0)
            {
                #region 取得主物件

                for (var i = 0; i < settings.LeftMainModelObjects.Count; i++)
                {
                    // Points are appended in the order of the model object list, so each object's
                    // points stay contiguous.
                    LeftMainObjList.AddRange(SlabGeometry.GetModelObjectPoints(settings.LeftMainModelObjects[i]));
                }

                #endregion 取得主物件
            }
            else if (settings.LeftMainPart != null)
            {
                #region 取得填塞物件

                LeftMainObjList.AddRange(SlabGeometry.GetModelObjectPoints(settings.LeftMainPart));
                LeftMainFillerObject = settings.LeftMainPart;

                #endregion 取得填塞物件
            }

            #endregion 取得主物件與填塞物件

            #region 取得主物件右側部分

            RightMainObjList = new List<Point>();
            RightMainFillerObject = null;
            if (settings.RightMainModelObjects.Count > 0)
            {
                #region 依數量LoopPoint 座標

                for (var i = 0; i < settings.RightMainModelObjects.Count; i++)
                {
                    RightMainObjList.AddRange(SlabGeometry.GetModelObjectPoints(settings.RightMainModelObjects[i]));
                }

                #endregion 依數量LoopPoint 座標
            }
            else if (settings.RightMainPart != null)
            {
                RightMainObjList.AddRange(SlabGeometry.GetModelObjectPoints(settings.RightMainPart));
                RightMainFillerObject = settings.RightMainPart;
            }

            #endregion 取得主物件右側部分

            #region 取得Sec Obj

            // Secondary groups have no filler fallback; without model objects, their point lists
            // stay empty.
            LeftSecObjList = new List<Point>();
            if (settings.LeftSecondaryModelObjects.Count > 0)
            {
                for (var i = 0; i < settings.LeftSecondaryModelObjects.Count; i++)
                {
                    LeftSecObjList.AddRange(SlabGeometry.GetModelObjectPoints(settings.LeftSecondaryModelObjects[i]));
                }
            }

            #endregion 取得Sec Obj

            #region 取得右側Sec Obj

            RightSecObjList = new List<Point>();
            if (settings.RightSecondaryModelObjects.Count > 0)
            {
                for (var i = 0; i < settings.RightSecondaryModelObjects.Count; i++)
                {
                    RightSecObjList.AddRange(SlabGeometry.GetModelObjectPoints(settings.RightSecondaryModelObjects[i]));
                }
            }

            #endregion 取得右側Sec Obj

            #region 設定邊界與接縫物件

            // These references are taken from settings as they are, including whatever object type
            // was picked for each of them.
            BoundaryStartObject = settings.LeftBorderModelObject;

            BoundaryEndObject = settings.RightBorderModelObject;

            ReferenceSeamObject = settings.BorderPositionObject;

            #endregion 設定邊界與接縫物件
        }

        #endregion 函式區
    }
}
