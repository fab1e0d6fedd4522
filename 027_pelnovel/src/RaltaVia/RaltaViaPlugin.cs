/*
 * Builds a small steel assembly in a Tekla Structures model from at least three picked parts and
 * one picked point. It cuts the middle parts with a vertical plane and places a main beam between
 * two computed end points. It then adds a short support member at each end, welds both supports to
 * the main beam and, depending on a setting, attaches a point load to each support. DefineInput
 * stores the part identifiers first and the point last, and Run relies on that order. Run rebuilds
 * and sorts the shared _Parts list and repeatedly restarts a SetPlane work plane; CutAllParts and
 * SortCollectionByZ read _Parts and leave out its first and last entries. GetProperty supplies
 * profile dimensions, parsing them from the profile string when the profile library gives no
 * positive value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Tekla.Structures.Plugins;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures;
using Tekla.Structures.Model.UI;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Model.Operations;

using pelnovel;

namespace RaltaVia
{
    /// <summary>
    /// DEPENDENT ties the plugin instance to its input objects, and the named form class supplies
    /// the dialog whose values BeamSettings reads.
    /// </summary>
    [Plugin("RaltaVia")]
    [InputObjectDependency(PluginBase.InputObjectDependency.DEPENDENT)]
    [PluginUserInterface("RaltaVia.RaltaViaForm")]
    public class RaltaViaPlugin : PluginBase
    {
        #region Fields
        
        /// <summary>
        /// Holds the dialog values and the model handle, and is created once per plugin instance in
        /// the constructor.
        /// </summary>
        private BeamSettings _Parameters;
        /// <summary>
        /// Stays null until DefineInput runs on this instance, and Run uses that null to tell that
        /// it was called without a fresh pick.
        /// </summary>
        private List<InputDefinition> _Input = null;
        /// <summary>
        /// Rebuilt at the start of each Run, holding each picked part once; after sorting, index 0
        /// and the last index are the end parts and the rest are the middle parts.
        /// </summary>
        private List<Part> _Parts;

        /// <summary>
        /// Characters that GetProperty keeps when it pulls a number out of the first token of a
        /// profile string.
        /// </summary>
        List<char> _Digits = new List<char> { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };

        public const double offsetMB = 15.0;
        public const double offsetSH = 0.0;
        /// <summary>
        /// Fallback thickness used when a profile gives no positive thickness; CreateMainBeam also
        /// uses it as the rounding step and plate thickness of a generated profile.
        /// </summary>
        public const double thicknessMB = 10.0;
        public const double offsetSHCenter = 0.0;
        public const double supportHandLength = 120.0;

        #endregion

        #region Constructor

        public RaltaViaPlugin(StructuresData data)
        {
            _Parameters = new BeamSettings(this, data);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Asks for several parts and then for one point, and returns identifiers followed by the
        /// point as the last entry. Any exception thrown while picking is swallowed, so the method
        /// returns whatever it collected before the exception, possibly an empty list.
        /// </summary>
        public override List<InputDefinition> DefineInput()
        {
            _Input = new List<InputDefinition>();

            Picker picker = new Picker();

            try
            {
                CSLocalization localization = new CSLocalization(ResourceStrings.Lookup(7294));


                string localizationString = ResourceStrings.Lookup(3636);

                bool allParts = true;

                ModelObjectEnumerator enumerator = picker.PickObjects(Picker.PickObjectsEnum.PICK_N_PARTS, localization.GetText(localizationString));

                // Two or fewer picked objects add nothing and only show a prompt.
                if (enumerator.GetSize() > 2)
                {
                    while (enumerator.MoveNext())
                    {
                        Part objectToPick = enumerator.Current as Part;

                        if (objectToPick != null)
                        {
                            _Input.Add(new InputDefinition(objectToPick.Identifier));
                        }

                        else
                        {
                            // Identifiers already added stay in _Input, but no point is asked for,
                            // so the returned list ends with a part rather than a point.
                            allParts = false;
                        }
                    }

                    if (allParts)
                    {
                        // Appended after every part so that Run can read it at index Count - 1.
                        Point pickedPoint = picker.PickPoint(localization.GetText(ResourceStrings.Lookup(3688)));

                        _Input.Add(new InputDefinition(pickedPoint));
                    }

                    else
                    {
                        Operation.DisplayPrompt(localization.GetText(ResourceStrings.Lookup(3658)));
                    }
                }

                else
                {
                    Operation.DisplayPrompt(localization.GetText(ResourceStrings.Lookup(3754)));
                }
            }

            catch
            {
            }

            // The panel receives the list even when picking failed or the list is partial.
            _Parameters.SetDynamycPanelPropertyValue(_Input);

            return _Input;
        }

        public override bool Run(List<InputDefinition> input)
        {
            // Panel values must be loaded before any _Parameters field is read below.
            _Parameters.GetParametersFromDynamicPanel();
            _Parts = new List<Part>();

            try
            {
                Security secureObject = Security.GetInstance();

                secureObject.SecretProgramNameString = ResourceStrings.Lookup(3715);
                secureObject.SecretVersionNumberString = ResourceStrings.Lookup(3836);

                // Nothing is built without permission, yet the method still returns true.
                if (secureObject.ObtainPermission(true))
                {
                    // When DefineInput was not called on this instance, the input passed in is
                    // adopted and pushed to the panel.
                    if (_Input == null)
                    {
                        _Input = input;

                        _Parameters.SetDynamycPanelPropertyValue(_Input);
                    }

                    // Geometry is created only in this mode; otherwise Run ends without changing
                    // the model.
                    if (_Parameters._UsePlaneFromInput)
                    {
                        int inputCount = input.Count;
                        int countOfParts = 0;

                        List<int> partsID = new List<int>();

                        SetPlane setPlane = new SetPlane(_Parameters._Model);

                        // Walks every entry except the last, which is the picked point. A part
                        // picked twice is kept once, compared by ID, and every kept part is
                        // registered with the work plane.
                        while (countOfParts < inputCount - 1)
                        {
                            Identifier identifier = input[countOfParts].GetInput() as Identifier;

                            Part part = _Parameters._Model.SelectModelObject(identifier) as Part;

                            if (partsID.Contains(part.Identifier.ID).Equals(false))
                            {
                                _Parts.Add(part);
                                partsID.Add(part.Identifier.ID);
                                setPlane.AddModelObjects(new ModelObject[] { part });
                            }

                            countOfParts++;
                        }

                        int countOfPartsInList = _Parts.Count;

                        // Fewer than three distinct parts creates nothing and still returns true.
                        if (countOfPartsInList > 2)
                        {   
                            Point pickedPoint = (Point)input[inputCount - 1].GetInput();
                       
                            setPlane.AddPoints(new Point[] { pickedPoint});

                            // _Parts is still in pick order here, so this is the second distinct
                            // part picked.
                            CoordinateSystem coordinateSystem = _Parts[1].GetCoordinateSystem();


                            // Turns the part's normalized X axis by 90 degrees in the XY plane and
                            // drops Z. For example, AxisX (1,0,0) gives (0,-1,0), which is negated
                            // to (0,1,0) when passed to Begin.
                            Vector axisY = coordinateSystem.AxisX;
                            axisY.Normalize();
                            axisY = new Vector(axisY.Y, -axisY.X, 0.0);

                            // Normalizes the coordinate system's own AxisX before it is handed to
                            // Begin.
                            coordinateSystem.AxisX.Normalize();
                            setPlane.Begin(coordinateSystem.Origin, coordinateSystem.AxisX, -1 * axisY);



                            // Orders parts by ascending minimum Y, so _Parts[0] has the lowest
                            // minimum Y and the last part the highest.
                            _Parts.Sort(SortPartsByMinimumPointAndZ);

                            // These locals shadow the class constant, and both start at 10.
                            double thicknessMB = RaltaViaPlugin.thicknessMB;
                            double thicknessSH = RaltaViaPlugin.thicknessMB;

                            double offsetHalf = _Parameters._BoltOffset / 2.0;

                            // An empty main profile is left empty here because CreateMainBeam
                            // generates one later.
                            if (_Parameters._ProfileSL != "")
                            {
                                thicknessMB = GetProperty(ref _Parameters._ProfileSL, ResourceStrings.Lookup(3838), ResourceStrings.Lookup(6592));
                            }

                            // A profile that cannot be read yields 0 or -1 from GetProperty, so
                            // the fallback thickness is used instead.
                            if (Compare.LE(thicknessMB, 0.0))
                            {
                                thicknessMB = RaltaViaPlugin.thicknessMB;
                            }

                            thicknessSH = GetProperty(ref _Parameters._ProfileSH, ResourceStrings.Lookup(3838), ResourceStrings.Lookup(6592));

                            if (Compare.LE(thicknessSH, 0.0))
                            {
                                thicknessSH = RaltaViaPlugin.thicknessMB;
                            }


                            double centerXOffset = 0.0;

                            bool flag;

                            Point topPoint = new Point();
                            Point bottomPoint = new Point();


                            // After sorting, this is the part with the second-lowest minimum Y,
                            // not the one whose coordinate system set the plane.
                            Solid solidSel = _Parts[1].GetSolid();

                            double pointX = pickedPoint.X;


                            // Distances beyond the end parts at which the main beam starts and
                            // stops, each including the support thickness.
                            double pointYtop = _Parameters._OffsetSlTop + thicknessSH;
                            double pointYbot = _Parameters._OffsetSlDown + thicknessSH;


                            // When the report property cannot be read, the solid's X extent is
                            // used, and half of that value separates the left case from the right
                            // case.
                            if (!_Parts[1].GetReportProperty(ResourceStrings.Lookup(3835), ref centerXOffset))
                            {
                                centerXOffset = Math.Abs(solidSel.MaximumPoint.X - solidSel.MinimumPoint.X);
                            }

                            Point pointIfLeftColumn = new Point();

                            // The cut point moves inward from the picked point by the offset plus
                            // the plate thickness. For example, with a width of 300, an offset of
                            // 15 and a thickness of 10, a picked X of 100 (at most 150) gives 125
                            // and flag true, while a picked X of 200 gives 175 and flag false.
                            if (Compare.LE(pickedPoint.X, centerXOffset / 2.0))
                            {
                                pointX = pointX + _Parameters._OffsetMb + thicknessMB;
                                pointIfLeftColumn = new Point(pointX, pickedPoint.Y, pickedPoint.Z);

                                flag = true;
                            }

                            else
                            {
                                pointX = pointX - (_Parameters._OffsetMb + thicknessMB);
                                pointIfLeftColumn = new Point(pointX, pickedPoint.Y, pickedPoint.Z);

                                flag = false;
                            }

                            // Registers the shifted point with the work plane.
                            setPlane.AddPoints(new Point[] { pointIfLeftColumn });

                            Plane cuttingPlane = new Plane();


                            // The plane lies in the YZ directions through the cut point, and
                            // swapping its axes reverses the normal: X × Y is (-1,0,0) in the left
                            // case and (1,0,0) in the right case, which controls which side of the
                            // cut is kept.
                            if (Compare.LE(pickedPoint.X, centerXOffset / 2.0))
                            {
                                cuttingPlane.AxisY = new Vector(0.0, -100, 0.0);
                                cuttingPlane.AxisX = new Vector(0.0, 0.0, -100);
                            }

                            else
                            {
                                cuttingPlane.AxisX = new Vector(0.0, -100, 0.0);
                                cuttingPlane.AxisY = new Vector(0.0, 0.0, -100);
                            }


        

                            cuttingPlane.Origin = pointIfLeftColumn;
                            // Only the middle parts are cut; the first and last parts in _Parts
                            // are left whole.
                            CutAllParts(cuttingPlane, setPlane);
    
    
    
    
                            // The part with the highest minimum Y after sorting.
                            Part toplPart = (Part)_Parts[countOfPartsInList - 1];
                            setPlane.AddModelObjects(new ModelObject[] { toplPart });

                            // Height is the lowest minimum Z among the middle parts less the plate
                            // thickness, and it is used only for the two end points.
                            double pointZ = SortCollectionByZ(_Parts).GetSolid().MinimumPoint.Z - thicknessMB;

                            solidSel = _Parts[0].GetSolid();

                            // The ends lie beyond the outer edges of the end parts. For example, a
                            // maximum Y of 200 with a top offset of 20 and a support thickness of
                            // 10 gives Y = 230.
                            topPoint = new Point(pickedPoint.X, solidSel.MaximumPoint.Y + pointYtop, pointZ);
                            bottomPoint = new Point(pickedPoint.X, toplPart.GetSolid().MinimumPoint.Y - pointYbot, pointZ);

                            setPlane.AddPoints(new Point[] { topPoint, bottomPoint });

                            // Swaps the points when they are in the wrong order for the side: the
                            // left case needs topPoint.Y below bottomPoint.Y, the right case needs
                            // it above. For example, with flag true, a top Y of 230 and a bottom Y
                            // of 50 are swapped so that topPoint has Y 50.
                            if (flag.Equals(true) && Compare.GE(topPoint.Y, bottomPoint.Y) || flag.Equals(false) && Compare.LE(topPoint.Y, bottomPoint.Y))
                            {
                                Point itemToMove = topPoint;

                                topPoint = bottomPoint;
                                bottomPoint = itemToMove;
                            }



                            // Restarts the work plane at topPoint, with the axes reversed in the
                            // right case.
                            if (flag.Equals(true))
                            {
                                Vector xAxisPoint = new Vector(100, 0, 0);
                                Vector yAxisPoint = new Vector(0, 100, 0);

                                setPlane.Begin(topPoint, xAxisPoint, yAxisPoint);

                            }

                            else
                            {
                                Vector xAxisPoint = new Vector(-100, 0, 0);
                                Vector yAxisPoint = new Vector(0, -100, 0);

                                setPlane.Begin(topPoint, xAxisPoint, yAxisPoint);

                                // Only this branch sorts again after the plane change, so the
                                // indices 0 and last read below may refer to different parts in
                                // the two cases.
                                _Parts.Sort(SortPartsByMinimumPointAndZ);
                            }


                            Beam beam = new Beam();

                            // Each end's height is the top of its end part plus the support
                            // thickness; the main beam is set at the higher of the two. For
                            // example, tops of 3000 and 3200 with a thickness of 10 give 3210.
                            pointZ = _Parts[0].GetSolid().MaximumPoint.Z + thicknessSH;
                            double maxZ = _Parts[(countOfPartsInList - 1)].GetSolid().MaximumPoint.Z + thicknessSH;

                            if (Compare.GT(pointZ, maxZ))
                            {
                                beam = CreateMainBeam(topPoint, bottomPoint, pointZ);
                            }

                            else
                            {
                                beam = CreateMainBeam(topPoint, bottomPoint, maxZ);
                            }
                            

                            setPlane.AddModelObjects(new ModelObject[] { beam });

                            // The first support is placed at topPoint at the first end's height,
                            // and the plane is then restarted at bottomPoint with reversed axes
                            // for the second support at maxZ.
                            Beam supportsHandLeft = CreateHet(offsetHalf, thicknessMB, thicknessSH, topPoint, pointZ, setPlane, true);

                            Vector temp2 = new Vector(-100, 0, 0);
                            Vector temp3 = new Vector(0, -100, 0);
                            setPlane.Begin(bottomPoint, temp2, temp3);

                            Beam supportsHandRight = CreateHet(offsetHalf, thicknessMB, thicknessSH, bottomPoint, maxZ, setPlane, false);

                            setPlane.AddModelObjects(new ModelObject[] { supportsHandLeft, supportsHandRight });
                            setPlane.End();

                            // Each support is welded to the main beam, with the main beam as the
                            // main weld object.
                            Weld alpha = CreateWeld(beam, supportsHandLeft);
                            Weld beta = CreateWeld(beam, supportsHandRight);

                            setPlane.AddModelObjects(new ModelObject[] { alpha, beta });

                            LoadPoint loadPoint = new LoadPoint();
                            setPlane.End();

                            setPlane.End();
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                // Any exception, for example from a part identifier that no longer selects a Part,
                // is shown as a prompt and makes Run return false.
                Operation.DisplayPrompt(ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Метод создания главной балки
        /// </summary>
        /// <param name="startPoint"></param>
        /// <param name="endPoint"></param>
        /// <param name="point_Z"></param>
        /// <returns></returns>
        public Beam CreateMainBeam(Point startPoint, Point endPoint, double point_Z)
        {
            // When no main profile is set, builds one whose height is point_Z less half a
            // dimension of the support profile, rounded up to a multiple of 10. For example, 3113
            // gives Round(311.3) = 311 and then 3110, which is below 3113, so 3120. The generated
            // string is stored back in _ProfileSL, so later reads through _Parameters find it set.
            Beam beam = new Beam();

            if (_Parameters._ProfileSL == "")
            {
                point_Z = point_Z - GetProperty(ref _Parameters._ProfileSH, ResourceStrings.Lookup(6646), "") / 2.0;

                double num = Math.Round(point_Z / thicknessMB);
                double result = num;

                result = result * thicknessMB;

                if (result < point_Z)
                {
                    result += thicknessMB;
                }

                _Parameters._ProfileSL = ResourceStrings.Lookup(3824) + result + ResourceStrings.Lookup(3826) + thicknessMB;
            }

            beam.Profile.ProfileString = _Parameters._ProfileSL;

            beam.Material.MaterialString = _Parameters._MaterialSL;
            beam.Name = _Parameters._PartNameSL;
            beam.Class = _Parameters._PartClassSL;

            beam.StartPoint = startPoint;
            beam.EndPoint = endPoint;

            // Positioning opposite to CreateSupHand's LEFT/BELOW/BEHIND settings.
            beam.Position.Plane = Position.PlaneEnum.RIGHT;
            beam.Position.Rotation = Position.RotationEnum.TOP;
            beam.Position.Depth = Position.DepthEnum.FRONT;

            beam.PartNumber.Prefix = _Parameters._PartPrefixSL;
            beam.PartNumber.StartNumber = _Parameters._PartNumberSL;

            beam.AssemblyNumber.Prefix = _Parameters._AssemblyPrefixSL;
            beam.AssemblyNumber.StartNumber = _Parameters._AssemblyNumberSL;

            // The user property is written after Insert, once the beam exists in the model.
            beam.Insert();

            beam.SetUserProperty(ResourceStrings.Lookup(3784), _Parameters._KoeffSpliceSL);

            return beam;
        }

        /// <summary>
        /// Builds one support whose two points lie on a line in X of length 2 × isX, centred on
        /// startPoint shifted by half the thickness plus _Distance. The shift goes toward +X when
        /// flow is true and toward -X otherwise. For example, with X = 0, isX = 50, thickness 10
        /// and distance 5, the points are 60 and -40 when true, and 40 and -60 when false.
        /// </summary>
        private Beam CreateHet(double isX, double thicknessNick, double thicknessPl, Point startPoint, double point_Z, SetPlane sPlane, bool flow)
        {
            Beam hetBeam = new Beam();

            Point firstPoint = new Point();
            Point secondPoint = new Point();

            if (flow.Equals(true))
            {
                firstPoint = new Point(startPoint.X + isX + (thicknessNick / 2) + _Parameters._Distance, startPoint.Y, point_Z);
                secondPoint = new Point(startPoint.X - isX + (thicknessNick / 2) + _Parameters._Distance, startPoint.Y, point_Z);
            }

            else
            {
                firstPoint = new Point(startPoint.X + isX - thicknessNick / 2 - _Parameters._Distance, startPoint.Y, point_Z);
                secondPoint = new Point(startPoint.X - isX - thicknessNick / 2 - _Parameters._Distance, startPoint.Y, point_Z);
            }

            SetPlane setPlane = sPlane;
            Point[] pointArray = new Point[2] { firstPoint, secondPoint };

            // The points are registered with the caller's work plane, since setPlane and sPlane
            // are the same object.
            setPlane.AddPoints(pointArray);
            Beam supportHand = CreateSupHand(firstPoint, secondPoint);

            hetBeam = supportHand;

            // A load is created only when this setting is 0, and it is attached to the new support
            // through its identifier.
            if (_Parameters._KoeffBonding == 0)
            {
                LoadPoint loLoad = CreateLoad(firstPoint, secondPoint, GetProperty(ref _Parameters._ProfileSH, ResourceStrings.Lookup(6601), ""), thicknessPl, hetBeam.Identifier);

                sPlane.AddModelObjects(new ModelObject[] { loLoad });
            }

            return hetBeam;
        }

        #region Метод CreateSupHand

        /// <summary>
        /// Метод создания сошки
        /// </summary>
        /// <param name="startPoint"></param>
        /// <param name="endPoint"></param>
        /// <returns></returns>
        public Beam CreateSupHand(Point startPoint, Point endPoint)
        {
            // Builds a support member from the support (SH) panel settings between the two given
            // points.
            Beam beam = new Beam();

            beam.Profile.ProfileString = _Parameters._ProfileSH;
            beam.Material.MaterialString = _Parameters._MaterialSH;

            beam.Name = _Parameters._PartNameSH;
            beam.Class = _Parameters._PartClassSH;

            beam.StartPoint = startPoint;
            beam.EndPoint = endPoint;

            beam.Position.Plane = Position.PlaneEnum.LEFT;
            beam.Position.Rotation = Position.RotationEnum.BELOW;
            beam.Position.Depth = Position.DepthEnum.BEHIND;

            beam.PartNumber.Prefix = _Parameters._PartPrefixSH;
            beam.PartNumber.StartNumber = _Parameters._PartNumberSH;

            beam.AssemblyNumber.Prefix = _Parameters._AssemblyPrefixSH;
            beam.AssemblyNumber.StartNumber = _Parameters._AssemblyNumberSH;

            // Inserted before the user property is set, as in CreateMainBeam.
            beam.Insert();

            beam.SetUserProperty(ResourceStrings.Lookup(3784), _Parameters._KoeffSpliceSH);

            return beam;
        }

        #endregion

        #region Метод CutAllParts

        /// <summary>
        /// Cuts every part except the first and last in _Parts with the same plane, so three parts
        /// produce a single cut on _Parts[1]. Each cut is registered with the work plane.
        /// </summary>
        public void CutAllParts(Plane plane, SetPlane setPlane)
        {
            for (int i = 1; i < _Parts.Count - 1; i++)
            {
                CutPlane cutPlane = new CutPlane();
                cutPlane.Father = _Parts[i];

                cutPlane.Plane = plane;

                cutPlane.Insert();
                setPlane.AddModelObjects(new ModelObject[] { cutPlane });
            }
        }

        #endregion

        #region Метод GetPropertyTypeString

        /// <param name="profile"></param>
        /// <param name="property"></param>
        /// <param name="secondProperty"></param>
        /// <returns></returns>
        public double GetProperty(ref string profile, string property, string secondProperty = "")
        {
            // Starts at -1, so a profile missing from the library, or a symbol that matches
            // neither name, reaches the string fallback.
            double propertyValue = -1.0;

            LibraryProfileItem profileItem = new LibraryProfileItem();

            if (profileItem.Select(profile))
            {
                foreach (ProfileItemParameter itemParameter in profileItem.aProfileItemParameters)
                {
                    // The first parameter matching either symbol wins.
                    if (itemParameter.Symbol == property
                        || itemParameter.Symbol == secondProperty)
                    {
                        propertyValue = itemParameter.Value;
                        break;
                    }
                }
            }

            // Fallback: for the two thickness symbols, the last token after splitting on '*', '/'
            // and '-' is parsed, for example "AB200*10" gives 10. For any other symbol, the digits
            // of the first token are joined, for example "AB200" gives 200. A failed parse leaves
            // 0, which callers treat as missing.
            if (Compare.LE(propertyValue, 0.0))
            {
                string[] profileArray = profile.Split(new char[] { '*', '/', '-' });

                if (property == ResourceStrings.Lookup(3838) || property == ResourceStrings.Lookup(6592))
                {
                    double.TryParse(profileArray[profileArray.Length - 1], out propertyValue);
                }

                else
                {
                    string thicknessString = string.Empty;

                    for (int i = 0; i < profileArray[0].Length; i++)
                        if (_Digits.Contains(profileArray[0][i])) { thicknessString += profileArray[0][i].ToString(); }

                    double.TryParse(thicknessString, out propertyValue);
                }
            }

            return propertyValue;
        }

        #endregion

        #region private int SortPartsByMinimumPointAndZ(Part pPart1, Part pPart2)

        /// <summary>
        /// Метод проверки сортировки по минимальному значению Y
        /// </summary>
        /// <param name="pPart1"></param>
        /// <param name="pPart2"></param>
        /// <returns></returns>
        private int SortPartsByMinimumPointAndZ(Part pPart1, Part pPart2)
        {
            // Compares only the minimum Y of each solid: 1 when the first is higher, -1 when it is
            // lower, and 0 when they are equal. Z plays no part in the result.
            int result = 0;

            double yMinPart1 = pPart1.GetSolid().MinimumPoint.Y;
            double yMinPart2 = pPart2.GetSolid().MinimumPoint.Y;

            if (yMinPart1 > yMinPart2)
            {
                result = 1;
            }

            else
            {
                if (pPart1.GetSolid().MinimumPoint.Y < pPart2.GetSolid().MinimumPoint.Y)
                {
                    result = -1;
                }
            }

            return result;
        }

        #endregion

        #region private Weld CreateWeld(Beam mainBeam, Beam secondaryBeam)

        /// <summary>
        /// Метод создания сварных швов
        /// </summary>
        /// <param name="mainBeam"></param>
        /// <param name="secondaryBeam"></param>
        /// <returns></returns>
        private Weld CreateWeld(Beam mainBeam, Beam secondaryBeam)
        {
            // Copies the panel weld values into a new weld. Around is true when its setting is 0,
            // shop weld when its setting is 1, and contour and finish values are cast directly to
            // the enums.
            Weld weld = new Weld
            {
                MainObject = mainBeam,
                SecondaryObject = secondaryBeam,
                ReferenceText = _Parameters._TextWeld,
                SizeAbove = _Parameters._ThicknessWeld,
                SizeBelow = _Parameters._SizBel,
                TypeAbove = ConvertWeldType(_Parameters._TypeStrokaUp),
                TypeBelow = ConvertWeldType(_Parameters._TypeStrokaDw),
                AngleAbove = _Parameters._AngleUp,
                AngleBelow = _Parameters._AngleDw,
                ContourAbove = (BaseWeld.WeldContourEnum)_Parameters._ContourUp,
                ContourBelow = (BaseWeld.WeldContourEnum)_Parameters._ContourDw,
                FinishAbove = (BaseWeld.WeldFinishEnum)_Parameters._FinishUp,
                FinishBelow = (BaseWeld.WeldFinishEnum)_Parameters._FinishDw,
                LengthAbove = _Parameters._LengthUp,
                LengthBelow = _Parameters._LengthDw,
                PitchAbove = _Parameters._PitchUp,
                PitchBelow = _Parameters._PitchDw,
                AroundWeld = _Parameters._Around.Equals(0),
                ShopWeld = _Parameters._ShopOrSite.Equals(1),
                RootFaceAbove = _Parameters._GrooveAbove,
                RootFaceBelow = _Parameters._GrooveAbove,
                Position = Weld.WeldPositionEnum.WELD_POSITION_MINUS_X,

            };

            // With setting 1, two non-zero pitches give a staggered weld, one non-zero pitch gives
            // a chain weld and none gives a continuous weld; with any other setting, a staggered
            // weld is never chosen.
            if (_Parameters._IsIntermittentType == 1)
            {
                if (Compare.NE(weld.PitchAbove, 0) && Compare.NE(weld.PitchBelow, 0))
                {
                    weld.IntermittentType = BaseWeld.WeldIntermittentTypeEnum.STAGGERED_INTERMITTENT;
                }

                else
                {
                    if (Compare.NE(weld.PitchAbove, 0) || Compare.NE(weld.PitchBelow, 0))
                    {
                        weld.IntermittentType = BaseWeld.WeldIntermittentTypeEnum.CHAIN_INTERMITTENT;
                    }

                    else
                    {
                        weld.IntermittentType = BaseWeld.WeldIntermittentTypeEnum.CONTINOUS;
                    }
                }
            }

            else
            {
                if (Compare.NE(weld.PitchAbove, 0) || Compare.NE(weld.PitchBelow, 0))
                {
                    weld.IntermittentType = BaseWeld.WeldIntermittentTypeEnum.CHAIN_INTERMITTENT;
                }
                else
                {
                    weld.IntermittentType = BaseWeld.WeldIntermittentTypeEnum.CONTINOUS;
                }
            }

            weld.EffectiveThroatAbove = _Parameters._EffectiveThroat;
            weld.EffectiveThroatBelow = _Parameters._EffectiveThroat;

            weld.RootOpeningAbove = _Parameters._RootOpening;
            weld.RootOpeningBelow = _Parameters._RootOpening;

            // Assemblies are connected only when the setting is 1.
            weld.ConnectAssemblies = (_Parameters._ConnectAssemblies.Equals(1));

            weld.Insert();

            return weld;
        }

        #endregion

        /// <summary>
        /// Метод преобразования типа сварного шва
        /// </summary>
        /// <param name="weldTypeAsInt"></param>
        /// <returns></returns>
        private BaseWeld.WeldTypeEnum ConvertWeldType(int weldTypeAsInt)
        {
            // Maps panel indices 0 to 26 to weld types in the order listed; any other value,
            // including a negative one, gives WELD_TYPE_NONE.
            BaseWeld.WeldTypeEnum result = BaseWeld.WeldTypeEnum.WELD_TYPE_NONE;

            switch (weldTypeAsInt)
            {
                case 0:
                    result = BaseWeld.WeldTypeEnum.WELD_TYPE_NONE;
                    break;

                case 1:
                    result = BaseWeld.WeldTypeEnum.WELD_TYPE_FILLET;
                    break;

                case 2:
                    result = BaseWeld.WeldTypeEnum.WELD_TYPE_BEVEL_GROOVE_SINGLE_V_BUTT;
                    break;

                case 3:
                    result = BaseWeld.WeldTypeEnum.WELD_TYPE_BEVEL_GROOVE_SINGLE_BEVEL_BUTT;
                    break;

                case 4:
                    result = BaseWeld.WeldTypeEnum.WELD_TYPE_SQUARE_GROOVE_SQUARE_BUTT;
                    break;

                case 5:
                    result = BaseWeld.WeldTypeEnum.WELD_TYPE_SINGLE_V_BUTT_WITH_BROAD_ROOT_FACE;
                    break;

                case 6:
                    result = BaseWeld.WeldTypeEnum.WELD_TYPE_SINGLE_BEVEL_BUTT_WITH_BROAD_ROOT_FACE;
                    break;

                case 7:
                    result = BaseWeld.WeldTypeEnum.WELD_TYPE_U_GROOVE_SINGLE_U_BUTT;
                    break;

                case 8:
                    result = BaseWeld.WeldTypeEnum.WELD_TYPE_J_GROOVE_J_BUTT;
                    break;

                case 9:
                    result = BaseWeld.WeldTypeEnum.WELD_TYPE_FLARE_V_GROOVE;
                    break;

                case 10:
                    result = BaseWeld.WeldTypeEnum.WELD_TYPE_FLARE_BEVEL_GROOVE;
                    break;

                case 11:
                    result = BaseWeld.WeldTypeEnum.WELD_TYPE_EDGE_FLANGE;
                    break;

                case 12:
                    result = BaseWeld.WeldTypeEnum.WELD_TYPE_CORNER_FLANGE;

                    break;

                case 13:
                    result = BaseWeld.WeldTypeEnum.WELD_TYPE_PLUG;

                    break;

                case 14:
                    result = BaseWeld.WeldTypeEnum.WELD_TYPE_BEVEL_BACKING;

                    break;

                case 15:
                    result = BaseWeld.WeldTypeEnum.WELD_TYPE_SPOT;

                    break;

                case 16:
                    result = BaseWeld.WeldTypeEnum.WELD_TYPE_SEAM;

                    break;

                case 17:
                    result = BaseWeld.WeldTypeEnum.WELD_TYPE_SLOT;

                    break;

                case 18:
                    result = BaseWeld.WeldTypeEnum.WELD_TYPE_PARTIAL_PENETRATION_SINGLE_BEVEL_BUTT_PLUS_FILLET;

                    break;

                case 19:
                    result = BaseWeld.WeldTypeEnum.WELD_TYPE_PARTIAL_PENETRATION_SQUARE_GROOVE_PLUS_FILLET;

                    break;

                case 20:
                    result = BaseWeld.WeldTypeEnum.WELD_TYPE_MELT_THROUGH;

                    break;

                case 21:
                    result = BaseWeld.WeldTypeEnum.STEEP_FLANKED_BEVEL_GROOVE_SINGLE_V_BUTT;

                    break;

                case 22:
                    result = BaseWeld.WeldTypeEnum.STEEP_FLANKED_BEVEL_GROOVE_SINGLE_BEVEL_BUTT;

                    break;

                case 23:
                    result = BaseWeld.WeldTypeEnum.EDGE_WELD;

                    break;

                case 24:
                    result = BaseWeld.WeldTypeEnum.ISO_SURFACING;

                    break;

                case 25:
                    result = BaseWeld.WeldTypeEnum.FOLD;

                    break;

                case 26:
                    result = BaseWeld.WeldTypeEnum.INCLINED;

                    break;

                default:
                    result = BaseWeld.WeldTypeEnum.WELD_TYPE_NONE;

                    break;
            }

            return result;
        }

        /// <summary>
        /// Метод создания нагрузки
        /// </summary>
        /// <param name="startPoint"></param>
        /// <param name="endPoint"></param>
        /// <param name="offset"></param>
        /// <param name="heightOffset"></param>
        /// <returns></returns>
        private LoadPoint CreateLoad(Point startPoint, Point endPoint, double offset, double heightOffset, Identifier fatherID)
        {
            // Places the load at the midpoint of the support in X, moved by half the offset in Y
            // and down by heightOffset in Z. The load value is multiplied by 1000 and applied
            // along Z, for example 2 gives 2000.
            LoadPoint loPoint = new LoadPoint
            {
                Position = new Point((startPoint.X + endPoint.X) / 2, startPoint.Y - offset / 2, startPoint.Z - heightOffset),

                P = new Vector(0, 0, _Parameters._LoadP * 1000),
                Moment = new Vector(0, 0, 0),

                FatherId = fatherID,
                AutomaticPrimaryAxisWeight = true,
                BoundingBoxDx = 500,
                BoundingBoxDy = 500,
                BoundingBoxDz = 500,
                LoadDispersionAngle = 0,
                PartNames = Load.LoadPartNamesEnum.LOAD_PART_NAMES_INCLUDE,
                PrimaryAxisDirection = new Vector(1, 0, 0),
                Spanning = Load.LoadSpanningEnum.LOAD_SPANNING_DOUBLE,
                Weight = 0.5,
                CreateFixedSupportConditionsAutomatically = false,
            };

            loPoint.Insert();

            return loPoint;
        }

        /// <summary>
        /// Метод сортировки коллекции
        /// </summary>
        /// <param name="partsList"></param>
        /// <returns></returns>
        private Part SortCollectionByZ(List<Part> partsList)
        {
            // Returns the middle part with the lowest minimum Z, starting from _Parts[1]; with
            // three parts the loop does not run and _Parts[1] is returned. The list needs at least
            // two entries, which Run's three-part check ensures.
            Part minIndexPart = partsList[1];

            for (int index = 2; index < partsList.Count - 1; index++)
            {
                double choosenMinIndexPartZ = minIndexPart.GetSolid().MinimumPoint.Z;

                // A part with a strictly lower Z replaces the current choice, so on a tie the
                // earlier part is kept.
                if (Compare.LT(partsList[index].GetSolid().MinimumPoint.Z, choosenMinIndexPartZ))
                {
                    minIndexPart = partsList[index];
                    choosenMinIndexPartZ = minIndexPart.GetSolid().MinimumPoint.Z;
                }
            }

            return minIndexPart;
        }
        #endregion
    }
}
