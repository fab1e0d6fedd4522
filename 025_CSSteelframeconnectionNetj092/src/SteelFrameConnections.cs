/*
 * Cuts connection details into a main beam and the beams that cross it: lip cuts, notches, swages
 * and hole-only dimple bolt arrays, plus fittings and truss cuts on the crossing members. Public
 * properties set the sizes and switches. Initialise resets the per-connection state, and then a
 * CreateStdConnection overload fills mainMember and the secondaries list before HandleConnection
 * runs the steps. HandleConnection switches the work plane to the main member's local system and
 * stores line and face intersection results on each SecondaryMember. It then merges X ranges that
 * come too close, inserts the cuts and holes, and restores the previous plane.
 * CreateConnectionAtPoint instead places one set of details around a single picked point on one
 * member.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

using Tekla.Structures;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Model;
using Tekla.Structures.Geometry3d;

namespace CS_Steel_frame_connection_Net_j092
{
    /// <summary>
    /// Holds settings that outlive a connection (sizes, switches, truss options, the backmark
    /// value) next to per-connection state (main member, secondaries, cut-back type and distance).
    /// Initialise resets only the per-connection state, so one instance can be reused for several
    /// connections if Initialise is called in between.
    /// </summary>
    public class SteelFrameConnections
    {
        /// <summary>
        /// Profile parameter symbols that GetCorrespondingDimpleSecMemberThickness_ searches, in
        /// this order, for a thickness value.
        /// </summary>
        public const string ThicknessParameterSymbol1 = "t";
        public const string ThicknessParameterSymbol2 = "s";

        //statics
        public static double DimpleBoltSize = 10.0;
        /// <summary>
        /// A single Model shared by every instance; only its work plane handler is used, to switch
        /// and restore the current transformation plane.
        /// </summary>
        static Model model = new Model();

        //private stuff
        private const double ExtraLipLength = 10.0; // extra liplänge für Spaltung
        /// <summary>
        /// Minimum lengths along the main member's X axis. Notch and lip cut ranges shorter than
        /// these are widened about their midpoint and are merged when too close, and MinSwageSize
        /// sets the default swage span.
        /// </summary>
        private double minNotchSize = 46; //notch size
        private double minLipCutSize = 46; //lipcut size
        private double minSwageSize = 46; //swage size
        /// <summary>
        /// Copied from DimpleBoltSize when the instance is built, so a later change to the static
        /// does not reach it. The part above DimpleBoltSize becomes the bolt array tolerance, so
        /// the default gives a tolerance of 0.
        /// </summary>
        private double dimpleSize = DimpleBoltSize; //dimple size
        private bool placeDimples = true; //place dimples
        private bool placeSwage = true;
        private bool placeNotch = true;
        private bool placeLipcut = true;
        /// <summary>
        /// pointTolerance (1.0) is the distance below which X ranges count as empty and Y offsets
        /// as zero. contactTolerance (0.001) is used for the equal-height check and for testing
        /// which side of the dimple origin a point lies on.
        /// </summary>
        private double pointTolerance = 1.0; //point distance sensitivity
        private double contactTolerance = 0.001; //contact sensitivity
        /// <summary>
        /// Distance from the -MaxWidth/2 face to the dimple line along local Z. Unless it was set
        /// through DimpleBackmark, CreateStdConnection(Identifier, …) overwrites it with half the
        /// main member's MaxWidth.
        /// </summary>
        private double dimpleBackmark;
        private bool trussTool = false; //indicates truss tool mode
        /// <summary>
        /// Truss geometry is only built when TrussTool is on and this exceeds 1.001, so values at
        /// or below that turn it off.
        /// </summary>
        private double trussCutLength = 10;
        private bool dimpleBackmarkSet = false; //if dimple backmark was set, it's used
        private SteelFrameMember mainMember = null;
        /// <summary>
        /// Holds SecondaryMember objects. Entries are added by the CreateStdConnection overloads
        /// and removed only by Initialise, so a second call without Initialise keeps the earlier
        /// secondaries.
        /// </summary>
        private ArrayList secondaries = new ArrayList();                //speichert SecondaryMembers
        /// <summary>
        /// double.MinValue marks the distance as unset. Any value below -0.001 makes the back range
        /// and the contact check fall back to the main member's thickness.
        /// </summary>
        private double cutBackDistance = double.MinValue;                         //distance for secondaries to be cut back from edge of main
        private bool limitToOneSide = false;
        private double dimpleOuterOversize = 0.0;
        /// <summary>
        /// When this is 1 and the non-standard cut-back type is active, GetDimpleOrigin adds the
        /// main profile's thickness parameter to cutBackDistance; any other value adds nothing.
        /// </summary>
        private int cutbackOrigin = 0;
        /// <summary>
        /// Starts as the looked-up string that UseStandardCutBack matches, and Initialise resets it
        /// to that string.
        /// </summary>
        private string cutBackType = StringResolver.LookupString(14615);
        
        /// <summary>
        /// Puts the swage into one-sided mode. MinSwageSize then accepts non-positive values, the
        /// radial offset uses the angle-based formula, and an overhanging swage end is clamped
        /// without shifting the other end.
        /// </summary>
        internal bool LimitToOneSide { get { return limitToOneSide; } set { limitToOneSide = value; } }

        public double CutBackDistance { get { return cutBackDistance; } set { cutBackDistance = value; } }
        /// <summary>
        /// Turns on the inward shift of the face lines by TrussCutLength and the truss cut made on
        /// each secondary after its fitting.
        /// </summary>
        public bool TrussTool { get { return trussTool; } set { trussTool = value; } }

        public bool PlaceDimples { get { return placeDimples; } set { placeDimples = value; } }
        /// <summary>
        /// Setting it also raises dimpleBackmarkSet. That stops CreateStdConnection from replacing
        /// the value and makes CreateConnectionAtPoint offset the dimple from the face instead of
        /// centring it. Initialise clears the flag but keeps the value.
        /// </summary>
        public double DimpleBackmark { get { return dimpleBackmark; } set { dimpleBackmark = value; dimpleBackmarkSet = true; } }
        /// <summary>
        /// Negative values are ignored and the previous length is kept.
        /// </summary>
        public double TrussCutLength { get { return trussCutLength; } set { if (value >= 0) trussCutLength = value; } }

        /// <summary>
        /// Only sizes larger than DimpleBoltSize are accepted, so a size set here always gives a
        /// positive tolerance. The minimum-size setters below likewise ignore zero and negative
        /// values.
        /// </summary>
        public double DimpleSize { get { return dimpleSize; } set { if (value > DimpleBoltSize) dimpleSize = value; } }
        public double MinNotchSize { get { return minNotchSize; } set { if (value > 0) minNotchSize = value; } }
        public double MinLipCutSize { get { return minLipCutSize; } set { if (value > 0) minLipCutSize = value; } }
        /// <summary>
        /// A non-positive size is accepted only while LimitToOneSide is true, so LimitToOneSide has
        /// to be set before this property for such a value to take effect.
        /// </summary>
        public double MinSwageSize { get { return minSwageSize; }
            set
            {
                if (value > 0 || LimitToOneSide)
                    minSwageSize = value;
            }
        }
        /// <summary>
        /// Write-only: the value becomes SlottedHoleX on every dimple bolt array.
        /// </summary>
        public double SetDimpleOuterOversize { set { dimpleOuterOversize = value; } }
        public int SetCutbackOrigin { set { cutbackOrigin = value; } }
        public string CutBackType { get { return cutBackType; } set { cutBackType = value; } }
        /// <summary>
        /// True when the type is empty or equals the looked-up default string, ignoring case.
        /// UseNonStandardCutBack matches a second looked-up string, so any other type makes both
        /// false, and HandleConnection then skips the face intersections, fittings and truss cuts.
        /// </summary>
        public bool UseStandardCutBack { get { return cutBackType.Length == 0 || String.Compare(cutBackType, StringResolver.LookupString(14615), true) == 0; } }
        public bool UseNonStandardCutBack { get { return String.Compare(cutBackType, StringResolver.LookupString(14594), StringComparison.OrdinalIgnoreCase) == 0; } }
        public bool PlaceSwage { get { return placeSwage; } set { placeSwage = value; } }
        public bool PlaceNotch { get { return placeNotch; } set { placeNotch = value; } }
        public bool PlaceLipcut { get { return placeLipcut; } set { placeLipcut = value; } }

        //call before any operation
        public void Initialise()
        {
            // Sizes, switches, truss settings and the backmark value are left as they are; only
            // the state used for one connection starts fresh here.
            mainMember = null;
            cutBackDistance = double.MinValue;
            secondaries.Clear();
            cutBackType = StringResolver.LookupString(14615);

            dimpleBackmarkSet = false;
        }

        /// <summary>
        /// Takes beams that are already read. Every non-null secondary is wrapped and added, and
        /// HandleConnection runs only if at least one was added.
        /// </summary>
        public bool CreateStdConnection(Beam MainBeam, ArrayList SecondaryBeams)
        {
            bool isValid = false;
            // The for loop runs its body at most once, and only when MainBeam is non-null, so it
            // acts as an if that break can leave early. A null main beam returns false without
            // touching mainMember.
            for (Beam HeadBeam = MainBeam; HeadBeam != null; HeadBeam = null)
            {
                mainMember = new SteelFrameMember();
                mainMember.Member = MainBeam;
                foreach (Beam b in SecondaryBeams)
                {
                    if (b == null) continue;
                    isValid = true;
                    SecondaryMember secMemb = new SecondaryMember();
                    secMemb.Member = b;
                    secondaries.Add(secMemb);
                }
                if (!isValid) break;
                isValid = HandleConnection();
            }
            return isValid;
        }

        /// <summary>
        /// Reads the main member and the secondaries by identifier and loads their profile
        /// properties and solids. Only secondaries whose Height is within contactTolerance of the
        /// main member's are kept. A secondary that cannot be read is skipped without notice, while
        /// one whose profile properties fail aborts the call. HandleConnection runs only if at
        /// least one secondary was accepted and none aborted.
        /// </summary>
        public bool CreateStdConnection(Identifier MainId, List<Identifier> SecondariesIds)
        {
            bool isValid = false;
            Beam MainBeam = new Beam();
            // Each of these nested for loops runs at most once and acts as an if: the body runs
            // only when the main beam is read, then when it is non-null, then when its profile
            // properties load.
            for (bool ret = GetByIdentifier(MainId, ref MainBeam); ret; ret = false)
            {
                mainMember = new SteelFrameMember();
                SteelFrameMember MemberClass = mainMember;
                Beam BeamTo = MainBeam;
                for (MemberClass.Member = BeamTo; BeamTo != null; BeamTo = null)
                {
                    for (bool GetPpIsValid = mainMember.GetProfileProperties(); GetPpIsValid; GetPpIsValid = false)
                    {
                        // The default backmark is half the main profile's MaxWidth. For example
                        // MaxWidth 90 gives 45, which puts the dimple line at local Z = -45 + 45 =
                        // 0, the centre plane.
                        if (!dimpleBackmarkSet) dimpleBackmark = mainMember.MaxWidth / 2.0;
                        mainMember.SetSolid();
                        foreach (Identifier idc in SecondariesIds)
                        {
                            if (idc == null) continue;
                            Beam b = new Beam();
                            if (GetByIdentifier(idc, ref b))
                            {
                                SecondaryMember secMemb = new SecondaryMember();
                                secMemb.Member = b;
                                if (secMemb.GetProfileProperties())
                                {
                                    if (Math.Abs(secMemb.Height - mainMember.Height) < contactTolerance) //secondary profiles must have same height (NOT THICKNESS)
                                    {
                                        isValid = true;
                                        secMemb.SetSolid();
                                        secondaries.Add(secMemb);
                                    }
                                }
                                else
                                {
                                    // A profile that cannot be resolved ends the loop with isValid
                                    // false, so HandleConnection is skipped even if earlier
                                    // secondaries were accepted. Those secondaries stay in the
                                    // list until Initialise.
                                    isValid = false;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            if (isValid)
                isValid = HandleConnection();
            return isValid;
        }

        /// <summary>
        /// Any Beam passed in is replaced by a new one carrying only the identifier; the result is
        /// what Select reports for it.
        /// </summary>
        private bool GetByIdentifier(Identifier id, ref Beam b)
        {
            b = new Beam();
            b.Identifier = id;
            return b.Select();
        }

        /// <summary>
        /// Counts entries that are non-null SecondaryMember instances; an entry whose Member is
        /// null still counts.
        /// </summary>
        private int CountSecondaries()
        {
            int count = 0;
            foreach (object sec in secondaries)
                if (sec as SecondaryMember != null)
                    count++;
            return count;
        }

        /// <summary>
        /// Runs the connection for mainMember and the filled secondaries list, and the order of its
        /// steps matters. The work plane is switched first, the members are read again in that
        /// plane, and the secondary transforms are built from there. Dimple line intersections must
        /// exist before the face intersections and fittings, and the solid-based ranges are
        /// computed after the fittings. A failed orientation or dimple check shows a message. Every
        /// path past the secondary count check restores the previous plane.
        /// </summary>
        private bool HandleConnection()
        {
            if (mainMember == null || mainMember.Member == null)
                return false;

            if (CountSecondaries() == 0)
            {
                System.Windows.Forms.MessageBox.Show(StringResolver.LookupString(14489));
                return false;
            }

            bool retVal = false;
            // Every point computed between here and the restore at the end is in the main member's
            // local system, with the main member running along X.
            TransformationPlane TempWorkingPlane = SetTemporaryTransformationPlane(mainMember.Member);
            // Members are selected again after the plane switch so that their coordinates and
            // solids are read in the main member's system.
            SelectModelObjects();
            SetSecondaryCoordinateSystems();
            if (!CheckForInvalidOrientations())
            {
                System.Windows.Forms.MessageBox.Show(StringResolver.LookupString(14527));
            }
            else if (!FindAllDimpleLineIntersections())
            {
                System.Windows.Forms.MessageBox.Show(StringResolver.LookupString(14350));
            }
            else
            {
                bool IsValid = true;
                // Face intersections, fittings and truss cuts run only for the two recognised
                // cut-back types. For any other type IsValid stays true and the steps go on
                // directly to the ranges.
                if (UseStandardCutBack || UseNonStandardCutBack)
                    IsValid = FindSecondaryFaceIntersections();
                if (IsValid)
                {
                    // This recomputes BackMinX/BackMaxX from the solids and replaces the values
                    // that FindSecondaryLineIntersections stored for the fittings. Lip cuts then
                    // use the front ranges and notches use the back ranges.
                    FindAllIntersectionRanges();

                    if (PlaceLipcut)
                        PutLipCut();
                    if (PlaceNotch)
                        PutNotch();
                    if (PlaceSwage)
                        PlaceMainSwage();
                    // With dimples on, the result is false as soon as one dimple point falls
                    // outside its secondary's X extent. With dimples off, the connection counts as
                    // done once the cuts are placed.
                    if (PlaceDimples)
                        retVal = PutDimples();
                    else
                        retVal = true;
                }
            }

            // Restores the plane saved at the start, so later model reads no longer use the main
            // member's system.
            model.GetWorkPlaneHandler().SetCurrentTransformationPlane(TempWorkingPlane);
            return retVal;
        }

        //works without any preparation made by the CreateStdConnection method
        internal bool CreateConnectionAtPoint(Identifier id, Point p)
        {
            // Places a lip cut, notch, swage and dimple holes centred on the picked point's
            // position along the member, each sized by the minimum sizes. p is given in the work
            // plane that is current on entry. The result is true whenever the member can be read,
            // even if its profile properties fail to load and nothing is placed.
            bool IsValid = false;
            Beam b = new Beam();

            if (GetByIdentifier(id, ref b))
            {
                mainMember = new SteelFrameMember();
                mainMember.Member = b;
                Matrix fromModelPointToMemberCoords = new Matrix();
                // The matrix is built before the switch, so it maps points from the entry plane
                // into the member's local system.
                TransformationPlane tmpWorkingPlane = SetTemporaryTransformationPlane(mainMember.Member, ref fromModelPointToMemberCoords);

                mainMember.Member.Select();
                if (mainMember.GetProfileProperties())
                {
                    mainMember.SetSolid();
                    Point relevantPoint = fromModelPointToMemberCoords.Transform(p); //in member coordinate system

                    //zero those since they dictate the location inside the member, only the position along the member is relevant here
                    relevantPoint.Z = 0;
                    relevantPoint.Y = 0;

                    if (PlaceLipcut)
                        PutLipCut(relevantPoint.X - MinLipCutSize / 2, relevantPoint.X + MinLipCutSize / 2);
                    // The notch sits at the solid's lowest Z. Its requested length equals
                    // MinNotchSize exactly, so PutNotch keeps it unchanged.
                    if (PlaceNotch)
                        PutNotch(relevantPoint.X - MinNotchSize / 2, relevantPoint.X + MinNotchSize / 2, mainMember.Solid.MinimumPoint.Z);
                    if (PlaceSwage)
                        PlaceMainSwage(relevantPoint, mainMember.Height, mainMember.MaxWidth, mainMember.Thickness, mainMember.Member);

                    if (PlaceDimples)
                    {
                        Point dimpleOriginPoint = new Point(relevantPoint);
                        // With a backmark set, the dimple line lies that far from the -MaxWidth/2
                        // face, so width 90 and backmark 20 give Z = -25. Without one it lies on
                        // the centre plane.
                        if (dimpleBackmarkSet) dimpleOriginPoint.Z = -mainMember.MaxWidth / 2 + dimpleBackmark;
                        else dimpleOriginPoint.Z = 0;
                        PutSingleDimple(mainMember.Member, dimpleOriginPoint);
                    }
                }
                //exit
                model.GetWorkPlaneHandler().SetCurrentTransformationPlane(tmpWorkingPlane);
                IsValid = true;
            }
            return IsValid;
        }

        /// <summary>
        /// Must run after the work plane switch. The coordinate system is then read in the main
        /// member's plane, so ToMainCoords takes secondary-local points into main-local ones and
        /// ToSecCoords does the reverse.
        /// </summary>
        private void SetSecondaryCoordinateSystems()
        {
            foreach (SecondaryMember sec in secondaries)
            {
                if (sec == null || sec.Member == null)
                    continue;

                sec.CoordsSys = sec.Member.GetCoordinateSystem();
                sec.ToMainCoords = MatrixFactory.FromCoordinateSystem(sec.CoordsSys);
                sec.ToSecCoords = MatrixFactory.ToCoordinateSystem(sec.CoordsSys);
            }
        }

        //needs to be called after FindAllDimpleLineIntersections
        private bool FindSecondaryFaceIntersections()
        {
            // Secondaries whose faces do not cross the dimple origin line are skipped. The first
            // fitting that fails its contact check stops the loop with false. The result is true
            // only if at least one secondary was fitted and none failed.
            bool retVal = false;
            foreach (SecondaryMember sec in secondaries)
            {
                if (sec == null || sec.Member == null || !FindSecondaryLineIntersections(sec))
                    continue;

                if (!PlaceSecondaryFitting(sec))
                {
                    retVal = false;
                    break;
                }

                // The truss cut uses the outline that PlaceSecondaryFitting collected through
                // FindDimpleFaceNode, so it has to follow the fitting.
                if (TrussTool)
                    DimpleCuts(sec);
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// Places one lip cut for each front range left after merging.
        /// </summary>
        private void PutLipCut()
        {
            var hashSetOfKeys = GetLipcutIntersectionDistances().GetEnumerator();
            while (hashSetOfKeys.MoveNext())
            {
                IntersectionRange range = (IntersectionRange)hashSetOfKeys.Current;
                PutLipCut(range.MinX, range.MaxX);
            }
        }

        private void PutNotch()
        {
            var hashSetsOfKeys = GetNotchIntersectionDistances();
            // Every notch is placed at the main solid's lowest Z.
            double pnZpos = mainMember.Solid.MinimumPoint.Z;
            var hashSetOfKeys = hashSetsOfKeys.GetEnumerator();
            while (hashSetOfKeys.MoveNext())
            {
                IntersectionRange range = (IntersectionRange)hashSetOfKeys.Current;
                PutNotch(range.MinX, range.MaxX, pnZpos);
            }
        }

        /// <summary>
        /// Collects each secondary's front range, taken at the main solid's maximum-Z side. Ranges
        /// that would come too close once widened to MinLipCutSize are then merged.
        /// </summary>
        private ArrayList GetLipcutIntersectionDistances()
        {
            ArrayList intersection = new ArrayList();
            IEnumerator enumerator = secondaries.GetEnumerator();
            while (enumerator.MoveNext())
            {
                SecondaryMember sec = (SecondaryMember)enumerator.Current;
                {
                    if (sec != null && sec.Member != null)                                              //do not include invalid beams!
                        intersection.Add(new IntersectionRange(sec.FrontMinX, sec.FrontMaxX));
                }
            }

            AdjustIntersectionDistancesByMinimumSize(MinLipCutSize, ref intersection);
            return intersection;
        }
        /// <summary>
        /// Works like the lip cut version but uses the back ranges at the minimum-Z side and
        /// MinNotchSize for merging.
        /// </summary>
        private ArrayList GetNotchIntersectionDistances()
        {
            ArrayList intersection = new ArrayList();
            IEnumerator enumerator = secondaries.GetEnumerator();
            while (enumerator.MoveNext())
            {
                SecondaryMember sec = (SecondaryMember)enumerator.Current;
                {
                    if (sec != null && sec.Member != null)                                              //do not include invalid beams!
                        intersection.Add(new IntersectionRange(sec.BackMinX, sec.BackMaxX));
                }
            }

            AdjustIntersectionDistancesByMinimumSize(MinNotchSize, ref intersection);
            return intersection;
        }

        /// <summary>
        /// Merges ranges until no pair clashes under BadCutMinDist. On the first clash the union is
        /// appended and both originals are removed, then both loops end because the indices no
        /// longer match the list, and the recursion rescans everything. Each pass removes one
        /// range, so it ends after at most Count - 1 merges. Example with size 46: [100,110] and
        /// [145,155] clash and become [100,155].
        /// </summary>
        private void AdjustIntersectionDistancesByMinimumSize(double minimumSize, ref ArrayList intersectionDistances)
        {
            bool recalc = false;
            {
                //Check all ranges pairwise. If any two are closer than the minimum size allows, combine them into one
                int num = intersectionDistances.Count;

                for (int i = 0; i < num; i++)
                {
                    IntersectionRange elem1 = intersectionDistances[i] as IntersectionRange;
                    for (int j = i + 1; j < num; j++)
                    {
                        IntersectionRange elem2 = intersectionDistances[j] as IntersectionRange;
                        if (BadCutMinDist(minimumSize, elem1.MaxX, elem1.MinX, elem2.MaxX, elem2.MinX))
                        {
                            intersectionDistances.Add(new IntersectionRange(Math.Min(elem1.MinX, elem2.MinX), Math.Max(elem1.MaxX, elem2.MaxX)));

                            // Removing index i first shifts every later element down by one, which
                            // puts the second range at j - 1.
                            intersectionDistances.RemoveAt(i);
                            intersectionDistances.RemoveAt(j - 1);
                            recalc = true;                                  //recalculate only at the end
                            i = j = num;                                    //since the elements from which i and j pointer derived have been deleted
                        }
                    }
                }     
            }                                                               //then try again
            if (recalc)
                AdjustIntersectionDistancesByMinimumSize(minimumSize, ref intersectionDistances);
        }

        //helper
        private TransformationPlane SetTemporaryTransformationPlane(Beam b)
        {
            // Overload for callers that need no conversion matrix; the matrix is still computed
            // and then dropped.
            Matrix toBeamPointConv = new Matrix();
            return SetTemporaryTransformationPlane(b, ref toBeamPointConv);
        }

        /// <summary>
        /// Makes b's local coordinate system the current work plane and returns the previous plane,
        /// which the caller must restore. The matrix is built before the switch, so it converts
        /// points given in the old plane into b's local coordinates.
        /// </summary>
        private TransformationPlane SetTemporaryTransformationPlane(Beam b, ref Matrix toModelPointConv)
        {
            TransformationPlane TrPoldMainPl = model.GetWorkPlaneHandler().GetCurrentTransformationPlane();
            CoordinateSystem coordsOfPart = b.GetCoordinateSystem();
            toModelPointConv = MatrixFactory.ToCoordinateSystem(coordsOfPart);
            TransformationPlane TrPmainPl = new TransformationPlane(coordsOfPart.Origin, coordsOfPart.AxisX, coordsOfPart.AxisY);
            model.GetWorkPlaneHandler().SetCurrentTransformationPlane(TrPmainPl);

            return TrPoldMainPl;
        }

        /// <summary>
        /// Reads the main member and every non-null secondary again so that their data match the
        /// work plane now current.
        /// </summary>
        private void SelectModelObjects()
        {
            if (mainMember != null && mainMember.Member != null)
                mainMember.Member.Select();

            foreach (SecondaryMember sec in secondaries)
            {
                if (sec != null && sec.Member != null)
                    sec.Member.Select();
            }
        }

        /// <summary>
        /// Returns the main solid's minimum point raised in Z. For the non-standard type it is
        /// raised by cutBackDistance, plus the thickness from
        /// GetCorrespondingDimpleSecMemberThickness when cutbackOrigin is 1; otherwise by the main
        /// member's thickness. Example: non-standard, cutBackDistance 5, cutbackOrigin 1 and
        /// thickness 1.2 give minimum Z + 6.2.
        /// </summary>
        private Point GetDimpleOrigin()
        {
            Point origin = new Point(mainMember.Solid.MinimumPoint);
            if (UseNonStandardCutBack)
            {
                double offset;
                if (cutbackOrigin == 1)
                    GetCorrespondingDimpleSecMemberThickness(mainMember.Member, out offset);
                else
                    offset = 0;
                origin.Z += cutBackDistance + offset;
            }
            else
            {
                origin.Z += mainMember.Thickness;
            }
            return origin;
        }

        /// <summary>
        /// Looks the profile string up as a library profile first and as a parametric profile only
        /// if that fails. It returns false with thickness 0 when neither lookup succeeds or no
        /// thickness symbol exists.
        /// </summary>
        private bool GetCorrespondingDimpleSecMemberThickness(Beam secMember, out double thickness)
        {
            bool isValid = false;
            ParametricProfileItem ppi = new ParametricProfileItem();
            LibraryProfileItem lpi = new LibraryProfileItem();
            thickness = 0;
            if (lpi.Select(secMember.Profile.ProfileString))
                isValid = GetCorrespondingDimpleSecMemberThickness_(lpi.aProfileItemParameters, secMember.Profile.ProfileString, out thickness);
            else if (ppi.Select(secMember.Profile.ProfileString))
                isValid = GetCorrespondingDimpleSecMemberThickness_(ppi.aProfileItemParameters, secMember.Profile.ProfileString, out thickness);
            return isValid;
        }

        /// <summary>
        /// Searches the whole list for symbol "t" before trying "s", so a profile that has both
        /// always yields its "t" value; within each search the first match wins.
        /// </summary>
        private bool GetCorrespondingDimpleSecMemberThickness_(ArrayList ProfileItemParameters, String ProfileName, out double thickness)
        {
            thickness = 0;

            bool isValid = false;
            {
                for (int i = 0; i < ProfileItemParameters.Count; i++)
                {
                    ProfileItemParameter item = ProfileItemParameters[i] as ProfileItemParameter;
                    if (item.Symbol.Equals(ThicknessParameterSymbol1))
                    {
                        thickness = item.Value;
                        isValid = true;
                        break;
                    }
                }
                if (!isValid)
                {
                    for (int i = 0; i < ProfileItemParameters.Count; i++)
                    {
                        ProfileItemParameter item = ProfileItemParameters[i] as ProfileItemParameter;
                        if (item.Symbol.Equals(ThicknessParameterSymbol2))
                        {
                            thickness = item.Value;
                            isValid = true;
                            break;
                        }
                    }
                }
            }

            return isValid;
        }

        /// <summary>
        /// Builds two points that share intersect's Y and Z but sit at BackMinX and BackMaxX along
        /// the main member, and returns them in the secondary's local system.
        /// </summary>
        private void SetIntersectionPoints(Point intersect, SecondaryMember sec, ref Point intersectionPoint1, ref Point intersectionPoint2)
        {
            Point relDimpleIntersectionPoint = new Point(intersect);
            Point relDimpleIntersectionPoint_ = new Point(intersect);

            relDimpleIntersectionPoint.X = sec.BackMinX;
            relDimpleIntersectionPoint_.X = sec.BackMaxX;

            intersectionPoint1 = sec.ToSecCoords.Transform(relDimpleIntersectionPoint);
            intersectionPoint2 = sec.ToSecCoords.Transform(relDimpleIntersectionPoint_);
        }

        /// <summary>
        /// Finds where the secondary's two long faces cross the main member's dimple origin line
        /// and stores that X extent in BackMinX/BackMaxX. All lines are flattened to Y = 0 so they
        /// can meet. On false, when either face line misses, the back values keep what they held.
        /// This depends on DimpleLineIntersection and on the work plane set by HandleConnection.
        /// </summary>
        public bool FindSecondaryLineIntersections(SecondaryMember secondary)
        {
            Point MainP1 = GetDimpleOrigin();
            Point MainP2 = new Point(MainP1);
            // The main line runs along X at the dimple origin's Z; the second point only gives the
            // direction, so 1000 is not a limit.
            MainP2.X = 1000;
            MainP1.Y = MainP2.Y = 0;
            Line MainLine = new Line(MainP1, MainP2);

            // Transform line to secondary local coordinates (This is done by finding the 2 local points)
            Point relDimpleLineIntersect = secondary.ToSecCoords.Transform(secondary.DimpleLineIntersection);

            // The dimple line point lies at local Z = -MaxWidth/2 + backmark. Subtracting the
            // backmark therefore lands on the -MaxWidth/2 face and adding MaxWidth lands on the
            // +MaxWidth/2 face. For example, width 90 and backmark 20 take Z = -25 to -45 and +45.
            Point BackP1 = new Point(relDimpleLineIntersect.X, relDimpleLineIntersect.Y, relDimpleLineIntersect.Z - DimpleBackmark);
            Point BackP2 = new Point(relDimpleLineIntersect.X + 1000, relDimpleLineIntersect.Y, relDimpleLineIntersect.Z - DimpleBackmark);
            //compensate for back face
            Point FrontP1 = new Point(relDimpleLineIntersect.X, relDimpleLineIntersect.Y, relDimpleLineIntersect.Z - DimpleBackmark + secondary.MaxWidth);
            Point FrontP2 = new Point(relDimpleLineIntersect.X + 1000, relDimpleLineIntersect.Y, relDimpleLineIntersect.Z - DimpleBackmark + secondary.MaxWidth);

            // In truss mode both face lines move inwards by TrussCutLength, which narrows the back
            // range accordingly.
            if (TrussTool && TrussCutLength > 1.001)
            {
                BackP1.Z += TrussCutLength;
                BackP2.Z += TrussCutLength;
                FrontP1.Z -= TrussCutLength;
                FrontP2.Z -= TrussCutLength;
            }

            Point TrussMotionBackP1 = secondary.ToMainCoords.Transform(BackP1);
            Point TrussMotionBackP2 = secondary.ToMainCoords.Transform(BackP2);
            Point TrussMotionFrontP1 = secondary.ToMainCoords.Transform(FrontP1);
            Point TrussMotionFrontP2 = secondary.ToMainCoords.Transform(FrontP2);
            // Y is dropped after the transform so that both face lines lie in the main line's
            // plane.
            TrussMotionBackP1.Y = TrussMotionBackP2.Y = TrussMotionFrontP1.Y = TrussMotionFrontP2.Y = 0;
            Line BackSecondaryLine = new Line(TrussMotionBackP1, TrussMotionBackP2);
            Line FrontSecondaryLine = new Line(TrussMotionFrontP1, TrussMotionFrontP2);

            Point intersect1 = null;
            Point intersect2 = null;
            bool bFrontintersect = false;
            // The front face line is only intersected when the back face line meets the main line.
            if (IntersectLines(MainLine, BackSecondaryLine, out intersect1))
                bFrontintersect = IntersectLines(MainLine, FrontSecondaryLine, out intersect2);

            if (bFrontintersect)
            {
                secondary.BackMinX = Math.Min(intersect1.X, intersect2.X);
                secondary.BackMaxX = Math.Max(intersect1.X, intersect2.X);
            }

            return bFrontintersect;
        }

        //local to singular secondary local system as indicated
        //DIMPLE FACE CONTACT
        private void FindDimpleFaceNode(ref SecondaryMember secondary, Point CutPoint)
        {
            // Builds a six-point cut outline in the secondary's local XZ plane around CutPoint.X,
            // spanning the full width plus 10 on each side, and appends it to TrussCutPnts in
            // main-local coordinates for DimpleCuts. Only CutPoint.X is read. When |length - X|
            // exceeds |X| the outline extends TrussCutLength + 10 towards +X, otherwise towards
            // -X.
            Point pStart = new Point(CutPoint.X, 0, -secondary.MaxWidth / 2);
            Point pEnd = new Point(CutPoint.X, 0, secondary.MaxWidth / 2);


            List<Point> TrussCut = new List<Point>(6);
            TrussCut.Add(new Point(pStart)); //front face main
            TrussCut.Add(new Point(pEnd)); //rear face main
            TrussCut.Add(new Point(pEnd)); //rear face main
            TrussCut.Add(new Point(pEnd)); //rear face main
            TrussCut.Add(new Point(pStart)); //front face main
            TrussCut.Add(new Point(pStart)); //front face main

            double MainBeamLength = Math.Abs(Tekla.Structures.Geometry3d.Distance.PointToPoint(secondary.Member.StartPoint, secondary.Member.EndPoint) - CutPoint.X);
            double PointToOpposite = Math.Abs(CutPoint.X);
            if (MainBeamLength > PointToOpposite)
            {
                // Example with MaxWidth 90, TrussCutLength 10 and X = 200 on a secondary 3000 long
                // (2800 > 200): the X,Z points become (190,-55), (190,55), (220,55), (195,30),
                // (195,-30) and (220,-55).
                TrussCut[0].Z = TrussCut[0].Z - 10;
                TrussCut[0].X = TrussCut[0].X - 10;
                TrussCut[1].Z = TrussCut[1].Z + 10;
                TrussCut[1].X = TrussCut[1].X - 10;
                TrussCut[2].Z = TrussCut[2].Z + 10;
                TrussCut[2].X = TrussCut[2].X + TrussCutLength + 10;
                TrussCut[3].Z = TrussCut[3].Z - TrussCutLength - 5;
                TrussCut[3].X = TrussCut[3].X - 5;
                TrussCut[4].Z = TrussCut[4].Z + TrussCutLength + 5;
                TrussCut[4].X = TrussCut[4].X - 5;
                TrussCut[5].Z = TrussCut[5].Z - 10;
                TrussCut[5].X = TrussCut[5].X + TrussCutLength + 10;
            }
            else 
            {
                TrussCut[0].Z = TrussCut[0].Z - 10;
                TrussCut[0].X = TrussCut[0].X + 10;
                TrussCut[1].Z = TrussCut[1].Z + 10;
                TrussCut[1].X = TrussCut[1].X + 10;
                TrussCut[2].Z = TrussCut[2].Z + 10;
                TrussCut[2].X = TrussCut[2].X - TrussCutLength - 10;
                TrussCut[3].Z = TrussCut[3].Z - TrussCutLength - 5;
                TrussCut[3].X = TrussCut[3].X + 5;
                TrussCut[4].Z = TrussCut[4].Z + TrussCutLength + 5;
                TrussCut[4].X = TrussCut[4].X + 5;
                TrussCut[5].Z = TrussCut[5].Z - 10;
                TrussCut[5].X = TrussCut[5].X - TrussCutLength - 10;
            }
            // Points are added to whatever TrussCutPnts already holds.
            for(int i = 0; i < TrussCut.Count; i++)
                secondary.TrussCutPnts.Add(secondary.ToMainCoords.Transform(TrussCut[i]));
        }

        /// <summary>
        /// Turns TrussCutPnts into a temporary contour plate 10 thicker than the secondary's
        /// Height, centred on the outline. It cuts the plate from the secondary, tags the cut
        /// through a user property and deletes the plate. The result is whether the cut was
        /// inserted.
        /// </summary>
        private bool DimpleCuts(SecondaryMember secondary) 
        {
            bool retVal;


            BooleanPart booleanPart = new BooleanPart();
            ContourPlate cp1 = new ContourPlate();
            foreach(Point contourPoint in secondary.TrussCutPnts)
            {
                ContourPoint cp = new ContourPoint(new Point(contourPoint), null);
                cp1.AddContourPoint(cp);
            }
            // The invariant culture keeps a '.' decimal separator in the profile string whatever
            // the locale, so Height 90 gives "PL100.0000000000".
            cp1.Profile.ProfileString = "PL"+ (10.0 + secondary.Height).ToString("0.0000000000", CultureInfo.InvariantCulture);
            cp1.Class = "0";
            cp1.Position.Plane = Position.PlaneEnum.MIDDLE;
            cp1.Position.PlaneOffset = 0;
            cp1.Position.Depth = Position.DepthEnum.MIDDLE;
            cp1.Position.DepthOffset = 0;
            cp1.Position.Rotation = Position.RotationEnum.TOP;
            cp1.Position.RotationOffset = 0;
            cp1.Material.MaterialString = "S460GP";
            cp1.Name = "MI";
            cp1.Insert();
            booleanPart.Father = secondary.Member;
            booleanPart.Type = BooleanPart.BooleanTypeEnum.BOOLEAN_CUT;
            booleanPart.SetOperativePart(cp1);
            retVal = booleanPart.Insert();
            booleanPart.SetUserProperty("stan", "MTC"); //MTC for Main Truss Cut
            cp1.Delete();
            return retVal;

        }

        /// <summary>
        /// Places a fitting on the secondary at one end of its back range. If the BackMinX
        /// centre-plane point lies below the dimple origin's Z (within contactTolerance), the
        /// fitting goes to the BackMaxX point; otherwise, if the BackMaxX point does, it goes to
        /// the BackMinX point. When neither does, nothing is inserted and the result is true.
        /// Otherwise the result is the contact check made after insertion.
        /// </summary>
        private bool PlaceSecondaryFitting(SecondaryMember secondary)
        {
            bool retVal = true;
            Point swagePoint1 = new Point();
            Point swagePoint2 = new Point();
            Point dimpleOrigin = GetDimpleOrigin();

            SetIntersectionPoints(dimpleOrigin, secondary, ref swagePoint1, ref swagePoint2);
            // Zeroing local Z moves both points onto the secondary's centre plane before they are
            // tested in main coordinates.
            swagePoint1.Z = 0;
            swagePoint2.Z = 0;

            Point AfterTransformation = secondary.ToMainCoords.Transform(swagePoint1);
            Point AfterTransformation_ = secondary.ToMainCoords.Transform(swagePoint2);
            Fitting f = new Fitting();
            f.Father = secondary.Member;

            bool isPlaced = false;
            if (AfterTransformation.Z < dimpleOrigin.Z + contactTolerance)
            {
                // SetFittingPlane changes the point's Z, but FindDimpleFaceNode reads only X, so
                // passing the same point afterwards is unaffected.
                SetFittingPlane(secondary, swagePoint2, ref f);
                if (TrussTool && TrussCutLength > 1.001)
                    FindDimpleFaceNode(ref secondary, swagePoint2);
                isPlaced = true;
            }
            else if (AfterTransformation_.Z < dimpleOrigin.Z + contactTolerance)
            {
                SetFittingPlane(secondary, swagePoint1, ref f);
                if (TrussTool && TrussCutLength > 1.001)
                    FindDimpleFaceNode(ref secondary, swagePoint1);
                isPlaced = true;
            }

            if (isPlaced)
            {
                // AxisY is the main member's Y axis, so the fitting plane is spanned by the
                // secondary's width direction and the main Y direction.
                f.Plane.AxisY = new Vector(0, 1, 0);
                f.Insert();
                secondary.Fitting = f.Identifier;

                if (!CheckIfContactToRelevantSolid(secondary))
                    retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Sections the secondary solid with a plane 30 above the main member's thickness level (or
        /// cutBackDistance level for the standard type with a set distance). Contact is reported
        /// when the section spans more than pointTolerance along X. In the thickness case the
        /// bottom-face section is merged in too. Missing members give false, and when nothing is
        /// hit both limits stay 0.
        /// </summary>
        private bool CheckIfContactToRelevantSolid(SecondaryMember sec)
        {
            bool isContact = false;
            double zOffset = 30;
            double minX = 0;
            double maxX = 0;

            if (mainMember == null || mainMember.Member == null)
                return isContact;
            if (sec == null || sec.Member == null)
                return isContact;

            if (cutBackDistance < -0.001 || !UseStandardCutBack)
                IntersectBackFaces(ref minX, ref maxX, mainMember.Solid, sec.Solid, mainMember.Thickness + zOffset, false);
            else
                IntersectBackFaces(ref minX, ref maxX, mainMember.Solid, sec.Solid, cutBackDistance + zOffset, true);

            if (Math.Abs(maxX - minX) > pointTolerance)
                isContact = true; //interference
            return isContact;
        }

        /// <summary>
        /// Puts the origin on the secondary's -MaxWidth/2 face at the given X and points AxisX
        /// across the width to the +MaxWidth/2 face. The point itself is changed and ends with its
        /// Z raised by MaxWidth/2.
        /// </summary>
        private void SetFittingPlane(SecondaryMember sec, Point secToTransform, ref Fitting f)
        {
            secToTransform.Z = secToTransform.Z - sec.MaxWidth / 2;
            f.Plane.Origin = sec.ToMainCoords.Transform(secToTransform);
            secToTransform.Z = secToTransform.Z + sec.MaxWidth;
            Point tmpPoint = sec.ToMainCoords.Transform(secToTransform);
            f.Plane.AxisX = new Vector(tmpPoint - f.Plane.Origin);
        }

        /// <summary>
        /// Tests whether a main-local point lies strictly between the secondary solid's X limits,
        /// with the solid read in the secondary's own work plane. The current plane is saved first
        /// and restored at the end, and the member is selected again after each switch so its data
        /// match the plane in use.
        /// </summary>
        private bool IsPointWithinSecondary(Point point, SecondaryMember sec)
        {
            TransformationPlane currentWorkingPlane = model.GetWorkPlaneHandler().GetCurrentTransformationPlane();
            SetTemporaryTransformationPlane(sec.Member);
            Point localPoint = sec.ToSecCoords.Transform(point);
            sec.Member.Select();

            bool isInside = localPoint.X < sec.Solid.MaximumPoint.X && localPoint.X > sec.Solid.MinimumPoint.X;

            model.GetWorkPlaneHandler().SetCurrentTransformationPlane(currentWorkingPlane);
            sec.Member.Select();
            return isInside;
        }

        #region narrow functions
        //DIMPLE RELATED
        private bool PutDimples()
        {
            // Places dimple holes at each secondary's DimpleLineIntersection. It stops after the
            // first secondary whose point lies outside its X extent; that secondary's holes are
            // still placed, later ones get none, and the result is false.
            bool retVal = true;
            foreach (SecondaryMember sec in secondaries)
            {
                if (sec != null && sec.Member != null)
                {
                    if (!PutSingleDimple(mainMember.Member, sec.DimpleLineIntersection, sec))
                    {
                        retVal = false;
                        break;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Dimple holes for the at-point mode, with the bolt array joining the member to itself;
        /// CreateConnectionAtPoint does not use the return value.
        /// </summary>
        private bool PutSingleDimple(Beam fatherMember, Point origin)
        {
            bool isContact = false;
            Point p1 = new Point(origin);
            Point p2 = new Point(origin);
            // The array runs 100 along X from the origin with one bolt at offset 0, so a single
            // hole is made at the origin's X, first with both positions at Y = +Height/2.
            p2.X += 100;
            p2.Y = p1.Y = mainMember.Height / 2;
            BoltArray DimpleBolt = new BoltArray();

            DimpleBolt.PartToBeBolted = fatherMember;
            DimpleBolt.PartToBoltTo = fatherMember;
            DimpleBolt.FirstPosition = p1;
            DimpleBolt.SecondPosition = p2;
            DimpleBolt.BoltSize = DimpleBoltSize;
            // Tolerance is the hole's extra diameter over DimpleBoltSize, so DimpleSize 14 with
            // the default 10 gives 4.
            DimpleBolt.Tolerance = dimpleSize - DimpleBoltSize;
            DimpleBolt.BoltStandard = "8.8";
            DimpleBolt.BoltType = BoltGroup.BoltTypeEnum.BOLT_TYPE_WORKSHOP;
            DimpleBolt.CutLength = 50;
            DimpleBolt.Length = 50;
            DimpleBolt.ExtraLength = 0;
            DimpleBolt.ThreadInMaterial = BoltGroup.BoltThreadInMaterialEnum.THREAD_IN_MATERIAL_YES;
            DimpleBolt.Position.Depth = Position.DepthEnum.MIDDLE;
            DimpleBolt.Position.Plane = Position.PlaneEnum.MIDDLE;
            DimpleBolt.Position.Rotation = Position.RotationEnum.TOP;
            DimpleBolt.HoleType = BoltGroup.BoltHoleTypeEnum.HOLE_TYPE_OVERSIZED;
            DimpleBolt.SlottedHoleX = dimpleOuterOversize;
            // Only Hole1 is on and the bolt, washers and nuts are off, so the array makes holes
            // without hardware.
            DimpleBolt.Bolt = false;
            DimpleBolt.Washer1 = false;
            DimpleBolt.Washer2 = false;
            DimpleBolt.Washer3 = false;
            DimpleBolt.Nut1 = false;
            DimpleBolt.Nut2 = false;
            DimpleBolt.Hole1 = true;
            DimpleBolt.Hole2 = false;
            DimpleBolt.Hole3 = false;
            DimpleBolt.Hole4 = false;
            DimpleBolt.Hole5 = false;
            DimpleBolt.AddBoltDistX(0);
            DimpleBolt.AddBoltDistY(0);
            DimpleBolt.Insert();
            DimpleBolt.SetUserProperty("stan", "DIMPLE");
            // The same array is moved to Y = -Height/2, inserted again and given the same tag.
            p1.Y = p2.Y = -mainMember.Height / 2;
            DimpleBolt.FirstPosition = p1;
            DimpleBolt.SecondPosition = p2;
            DimpleBolt.Insert();
            DimpleBolt.SetUserProperty("stan", "DIMPLE");
            return isContact;
        }

        /// <summary>
        /// Makes the same pair of holes as the overload above, but bolts the main member to the
        /// secondary. The result is whether the +Height/2 point lies within the secondary's X
        /// extent, tested before the holes are placed.
        /// </summary>
        private bool PutSingleDimple(Beam obj1, Point origin, SecondaryMember sec)
        {
            Point p1 = new Point(origin);
            Point p2 = new Point(origin);
            p2.X += 100;
            p2.Y = p1.Y = mainMember.Height / 2;
            bool isContact = IsPointWithinSecondary(p1, sec);
            Beam TmpBeam = sec.Member;
            BoltArray DimpleBolt = new BoltArray();

            DimpleBolt.PartToBeBolted = obj1;
            DimpleBolt.PartToBoltTo = TmpBeam;
            DimpleBolt.FirstPosition = p1;
            DimpleBolt.SecondPosition = p2;
            DimpleBolt.BoltSize = DimpleBoltSize;
            DimpleBolt.Tolerance = dimpleSize - DimpleBoltSize;
            DimpleBolt.BoltStandard = "8.8";
            DimpleBolt.BoltType = BoltGroup.BoltTypeEnum.BOLT_TYPE_WORKSHOP;
            DimpleBolt.CutLength = 50;
            DimpleBolt.Length = 50;
            DimpleBolt.ExtraLength = 0;
            DimpleBolt.ThreadInMaterial = BoltGroup.BoltThreadInMaterialEnum.THREAD_IN_MATERIAL_YES;
            DimpleBolt.Position.Depth = Position.DepthEnum.MIDDLE;
            DimpleBolt.Position.Plane = Position.PlaneEnum.MIDDLE;
            DimpleBolt.Position.Rotation = Position.RotationEnum.TOP;
            DimpleBolt.HoleType = BoltGroup.BoltHoleTypeEnum.HOLE_TYPE_OVERSIZED;
            DimpleBolt.SlottedHoleX = dimpleOuterOversize;
            DimpleBolt.Bolt = false;
            DimpleBolt.Washer1 = false;
            DimpleBolt.Washer2 = false;
            DimpleBolt.Washer3 = false;
            DimpleBolt.Nut1 = false;
            DimpleBolt.Nut2 = false;
            DimpleBolt.Hole1 = true;
            DimpleBolt.Hole2 = false;
            DimpleBolt.Hole3 = false;
            DimpleBolt.Hole4 = false;
            DimpleBolt.Hole5 = false;
            DimpleBolt.AddBoltDistX(0);
            DimpleBolt.AddBoltDistY(0);
            DimpleBolt.Insert();
            DimpleBolt.SetUserProperty("stan", "DIMPLE");
            p1.Y = p2.Y = -mainMember.Height / 2;
            DimpleBolt.FirstPosition = p1;
            DimpleBolt.SecondPosition = p2;
            DimpleBolt.Insert();
            DimpleBolt.SetUserProperty("stan", "DIMPLE");
            return isContact;
        }

        //SWAGE RELATED
        private void PlaceMainSwage()
        {
            // Places a swage on each secondary; the individual results are ignored.
            foreach (SecondaryMember sec in secondaries)
            {
                if (sec != null && sec.Member != null)
                    PlaceSecondarySwage(sec);
            }
        }

        /// <summary>
        /// Cuts a U-shaped swage into the secondary around SwageIntersection, where its axis
        /// crosses the main member's axis at Z = 0, taken in secondary-local coordinates on the
        /// centre plane. The span is twice the radial offset, clamped to the secondary solid's X
        /// limits.
        /// </summary>
        private bool PlaceSecondarySwage(SecondaryMember sec)
        {
            Beam secBeam = sec.Member;
            Point swageOrigin = sec.ToSecCoords.Transform(sec.SwageIntersection);
            swageOrigin.Z = 0;
            double materialThickness = sec.Thickness;
            // The U profile is one thickness taller and four thicknesses wider than the secondary,
            // so Height 90, MaxWidth 40 and thickness 1.2 give 91.2 by 44.8.
            double swageHeight = sec.Height + materialThickness;
            double swageWidth = sec.MaxWidth + materialThickness * 4;
            double radialOffset = CalculateRadialOffsetValueForSwageEnlargement(sec);

            pelnovel.SetPlane setPlane = new pelnovel.SetPlane(new Model());
            setPlane.Begin(sec.CoordsSys);
            Point location1 = new Point(swageOrigin.X - radialOffset, swageOrigin.Y, swageOrigin.Z);
            Point location2 = new Point(swageOrigin.X + radialOffset, swageOrigin.Y, swageOrigin.Z);
            setPlane.AddPoints(new Point[] { location1, location2 });
            secBeam.Select();
            Solid secSolid = secBeam.GetSolid();

            // If both ends overhang the solid, both are clamped to its ends. If only one does, it
            // is clamped and, unless LimitToOneSide is set, the other end moves away by the same
            // overhang without passing the solid, so the span keeps its length. Example on a solid
            // from 0 to 3000 with origin 2980 and offset 23: 2957..3003 becomes 2954..3000.
            if (pelnovel.Compare.GT(location2.X, secSolid.MaximumPoint.X) && pelnovel.Compare.LT(location1.X, secSolid.MinimumPoint.X))
            {
                location2 = new Point(secSolid.MaximumPoint.X, location2.Y, location2.Z);
                location1 = new Point(secSolid.MinimumPoint.X, location1.Y, location1.Z);
                setPlane.AddPoints(new Point[] { location1, location2 });
            }
            else if (pelnovel.Compare.GT(location2.X, secSolid.MaximumPoint.X))
            {
                double overhang = Math.Abs(location2.X - secSolid.MaximumPoint.X);
                location2 = new Point(secSolid.MaximumPoint.X, location2.Y, location2.Z);
                setPlane.AddPoints(new Point[] { location2 });
                if (!LimitToOneSide)
                {
                    location1 = new Point(location1.X - overhang, location1.Y, location1.Z);
                    if (pelnovel.Compare.LT(location1.X, secSolid.MinimumPoint.X))
                        location1 = new Point(secSolid.MinimumPoint.X, location1.Y, location1.Z);
                    setPlane.AddPoints(new Point[] { location1 });
                }
            }
            else if (pelnovel.Compare.LT(location1.X, secSolid.MinimumPoint.X))
            {
                double overhang = Math.Abs(secSolid.MinimumPoint.X - location1.X);
                location1 = new Point(secSolid.MinimumPoint.X, location1.Y, location1.Z);
                setPlane.AddPoints(new Point[] { location1 });
                if (!LimitToOneSide)
                {
                    location2 = new Point(location2.X + overhang, location2.Y, location2.Z);
                    if (pelnovel.Compare.GT(location2.X, secSolid.MaximumPoint.X))
                        location2 = new Point(secSolid.MaximumPoint.X, location2.Y, location2.Z);
                    setPlane.AddPoints(new Point[] { location2 });
                }
            }
            setPlane.End();
            secBeam.Select();

            // The cut goes into secBeam, the secondary, which the called method takes as the
            // father of the boolean cut.
            return PlaceMainSwage(sec.Height, materialThickness, secBeam, swageWidth, location1, location2, swageHeight);
        }

        /// <summary>
        /// Without LimitToOneSide the offset is half of MinSwageSize, 23 by default, for a span of
        /// MinSwageSize. With it the offset is mainWidth/2/sin(a) + sqrt(d² - (secWidth/2)²) +
        /// MinSwageSize, where d comes from MemberDistanceCheckMethod and a is clamped to 15..165
        /// degrees. Widths of 90 and 90 at 30 degrees give 90 + 77.94 + 46 ≈ 213.9; at 90 degrees
        /// they give 45 + 0 + 46 = 91.
        /// </summary>
        private double CalculateRadialOffsetValueForSwageEnlargement(SecondaryMember sec)
        {
            double requiredSpace = MinSwageSize / 2;
            if (LimitToOneSide)
            {
                double angle = mainMember.Member.GetCoordinateSystem().AxisX.GetAngleBetween(sec.Member.GetCoordinateSystem().AxisX);
                double angleInDegree = angle * pelnovel.Constants.RAD_TO_DEG;
                if (pelnovel.Compare.LT(angleInDegree, 15d))
                    angle = 15d * pelnovel.Constants.DEG_TO_RAD;
                else if (pelnovel.Compare.GT(angleInDegree, 165d))
                    angle = 165d * pelnovel.Constants.DEG_TO_RAD;

                requiredSpace = mainMember.MaxWidth / 2 / Math.Sin(angle);
                double height = sec.MaxWidth / 2;
                // d equals secWidth/2 divided by a sine of at most 1, so it is never below
                // secWidth/2 and the square root never gets a negative argument.
                double sqrtComp = Math.Sqrt(Math.Pow(MemberDistanceCheckMethod(sec), 2) - Math.Pow(height, 2));
                requiredSpace = requiredSpace + sqrtComp + MinSwageSize;
            }
            return requiredSpace;
        }

        /// <summary>
        /// Returns half the secondary's width divided by the sine of the angle between the two X
        /// axes. Clamping to 15..165 degrees caps the factor at 1/sin 15° ≈ 3.86, so members that
        /// are nearly parallel do not make the value blow up.
        /// </summary>
        private double MemberDistanceCheckMethod(SecondaryMember sec)
        {
            double angle = mainMember.Member.GetCoordinateSystem().AxisX.GetAngleBetween(sec.Member.GetCoordinateSystem().AxisX);
            double angleInDegree = angle * pelnovel.Constants.RAD_TO_DEG;
            if (pelnovel.Compare.LT(angleInDegree, 15d))
                angle = 15d * pelnovel.Constants.DEG_TO_RAD;
            else if (pelnovel.Compare.GT(angleInDegree, 165d))
                angle = 165d * pelnovel.Constants.DEG_TO_RAD;
            return sec.MaxWidth / 2 / Math.Sin(angle);
        }

        /// <summary>
        /// At-point variant: a swage span of MinSwageSize centred on the origin's X, cut into the
        /// member passed in.
        /// </summary>
        private bool PlaceMainSwage(Point origin, double height, double width, double materialThickness, Beam main)
        {
            double SwageHeight = height + materialThickness;
            double swageWidth = width + materialThickness * 4;

            Point location1 = new Point(origin.X - MinSwageSize / 2, origin.Y, origin.Z);
            Point location2 = new Point(origin.X + MinSwageSize / 2, origin.Y, origin.Z);
            return PlaceMainSwage(height, materialThickness, main, swageWidth, location1, location2, SwageHeight);
        }

        /// <summary>
        /// Inserts a temporary U-profile beam between the two locations and cuts it from main,
        /// tagging the cut. It then moves the temporary beam's end points to Y = -height/2,
        /// modifies it and deletes it. Always returns true.
        /// </summary>
        private bool PlaceMainSwage(double height, double materialThickness, Beam main, double swageWidth, Point location1, Point location2, double swageHeight)
        {
            Beam Swage = new Beam(location1, location2);
            Swage.Profile.ProfileString = SwageProfileString(swageHeight, swageWidth, materialThickness);
            Swage.Class = "0";
            Swage.Position.Plane = Position.PlaneEnum.MIDDLE;
            Swage.Position.PlaneOffset = 0;
            Swage.Position.Depth = Position.DepthEnum.MIDDLE;
            Swage.Position.DepthOffset = 0;
            Swage.Position.Rotation = Position.RotationEnum.FRONT;
            Swage.Position.RotationOffset = 0;
            Swage.Material.MaterialString = "S460GP";
            Swage.Name = "MI";
            Swage.Insert();

            BooleanPart boolPart = new BooleanPart();
            boolPart.Father = main;
            boolPart.Type = BooleanPart.BooleanTypeEnum.BOOLEAN_CUT;
            boolPart.SetOperativePart(Swage);
            boolPart.Insert();
            boolPart.SetUserProperty("stan", "MI");
            Swage.StartPoint.Y = Swage.EndPoint.Y = -height / 2;
            Swage.Modify();
            Swage.Delete();

            return true;
        }

        /// <summary>
        /// Builds "U h*w*t" with ten decimals, using the invariant culture to keep '.' as decimal
        /// separator. For example 91.2, 44.8 and 1.2 give "U
        /// 91.2000000000*44.8000000000*1.2000000000".
        /// </summary>
        private string SwageProfileString(double height, double width, double thickness)
        {
            string Height = height.ToString("0.0000000000", CultureInfo.InvariantCulture);
            string Width = width.ToString("0.0000000000", CultureInfo.InvariantCulture);
            string Thickness = thickness.ToString("0.0000000000", CultureInfo.InvariantCulture);
            return "U " + Height + "*" + Width + "*" + Thickness;
        }

        //true if two ranges, widened to the minimum size, come too close to each other
        private bool BadCutMinDist(double minimumSize, double maxX1, double minX1, double maxX2, double minX2)
        {
            // A range 1.1 long or shorter is never reported. Each range is widened to at least
            // minimumSize about its midpoint, and a clash is any end of one range lying inside the
            // other widened range extended by 1.1 on both sides. With 46, [100,110] becomes
            // [82,128] and [150,160] becomes [132,178], which do not clash (132 > 129.1);
            // [145,155] becomes [127,173], which does.
            double tolerance = 1.1;
            bool isBad = false;
            if (maxX1 - minX1 > tolerance && maxX2 - minX2 > tolerance)
            {
                double mid1 = (maxX1 + minX1) / 2;
                double mid2 = (maxX2 + minX2) / 2;
                double from1 = Math.Min(minX1, mid1 - minimumSize / 2);
                double from2 = Math.Min(minX2, mid2 - minimumSize / 2);
                double to1 = Math.Max(maxX1, mid1 + minimumSize / 2);
                double to2 = Math.Max(maxX2, mid2 + minimumSize / 2);
                if ((from1 > from2 - tolerance && from1 < to2 + tolerance) ||
                    (from2 > from1 - tolerance && from2 < to1 + tolerance) ||
                    (to1 > from2 - tolerance && to1 < to2 + tolerance) ||
                    (to2 > from1 - tolerance && to2 < to1 + tolerance))
                    isBad = true;
            }
            return isBad;
        }

        //INTERSECTION RANGES
        private bool FindAllIntersectionRanges()
        {
            // Recomputes every secondary's back and front X ranges from the solids. The back range
            // is taken at the main thickness, merged with the bottom face, when cutBackDistance is
            // unset or the type is not the standard one, and only at cutBackDistance otherwise.
            // The front range uses the top face and one thickness below it.
            if (mainMember == null || mainMember.Member == null)
                return false;

            bool isValid = true;
            foreach (SecondaryMember sec in secondaries)
            {
                if (sec == null || sec.Member == null)
                    continue;

                sec.ResetMinMax();
                if (cutBackDistance < -0.001 || !UseStandardCutBack)
                    SetBackRange(sec, mainMember.Solid, sec.Solid, mainMember.Thickness, false);
                else
                    SetBackRange(sec, mainMember.Solid, sec.Solid, cutBackDistance, true);
                SetFrontRange(sec, mainMember.Solid, sec.Solid, mainMember.Thickness);
                isValid = true;
            }
            return isValid;
        }

        /// <summary>
        /// Stores IntersectBackFaces' limits as the secondary's back range; both are 0 when nothing
        /// is hit.
        /// </summary>
        private void SetBackRange(SecondaryMember sec, Solid mainSolid, Solid secSolid, double offset, bool offsetOnly)
        {
            double minX = 0;
            double maxX = 0;
            IntersectBackFaces(ref minX, ref maxX, mainSolid, secSolid, offset, offsetOnly);
            sec.BackMinX = minX;
            sec.BackMaxX = maxX;
        }

        /// <summary>
        /// Sections the secondary solid with a plane of constant Z at the main solid's minimum Z
        /// plus offset, defined by three points that differ only in X or Y, and takes the X extent
        /// of the first section polygon only. Unless offsetOnly is set, a second section at the
        /// minimum Z itself is merged in, or used alone when the first found nothing. The return
        /// value tells only whether the offset plane hit.
        /// </summary>
        private bool IntersectBackFaces(ref double minX, ref double maxX, Solid mainSolid, Solid secSolid, double offset, bool offsetOnly)
        {
            double foundMin = 0;
            double foundMax = 0;
            bool isFound = false;

            Point p1 = new Point(mainSolid.MinimumPoint);
            Point p2 = new Point(mainSolid.MinimumPoint);
            Point p3 = new Point(mainSolid.MinimumPoint);
            p2.X = mainSolid.MaximumPoint.X;
            p3.Y += 1000;
            p1.Z = p2.Z = p3.Z = mainSolid.MinimumPoint.Z + offset;

            ArrayList intersections = pelnovel.Intersect.IntersectAllFaces(secSolid, p1, p2, p3);
            if (intersections.Count > 0)
            {
                GetMinMaxX(intersections[0] as ArrayList, ref foundMin, ref foundMax);
                isFound = true;
            }
            minX = foundMin;
            maxX = foundMax;
            if (offsetOnly)
                return isFound;

            p1.Z = p2.Z = p3.Z = mainSolid.MinimumPoint.Z;
            intersections = pelnovel.Intersect.IntersectAllFaces(secSolid, p1, p2, p3);
            if (intersections.Count > 0)
                GetMinMaxX(intersections[0] as ArrayList, ref foundMin, ref foundMax);

            if (isFound)
            {
                minX = Math.Min(foundMin, minX);
                maxX = Math.Max(foundMax, maxX);
            }
            else
            {
                minX = foundMin;
                maxX = foundMax;
            }
            return isFound;
        }

        /// <summary>
        /// Works like IntersectBackFaces from the maximum-Z side. It sections at the main solid's
        /// maximum Z and one thickness below it and merges both into FrontMinX/FrontMaxX; the
        /// result reflects only the first plane.
        /// </summary>
        private bool SetFrontRange(SecondaryMember sec, Solid mainSolid, Solid secSolid, double thickness)
        {
            double foundMin = 0;
            double foundMax = 0;
            bool isFound = false;

            Point p1 = new Point(mainSolid.MaximumPoint);
            Point p2 = new Point(mainSolid.MaximumPoint);
            Point p3 = new Point(mainSolid.MaximumPoint);
            p1.X = p3.X = mainSolid.MinimumPoint.X;
            p3.Y += 1000;

            ArrayList intersections = pelnovel.Intersect.IntersectAllFaces(secSolid, p1, p2, p3);
            if (intersections.Count > 0)
            {
                GetMinMaxX(intersections[0] as ArrayList, ref foundMin, ref foundMax);
                isFound = true;
            }
            sec.FrontMinX = foundMin;
            sec.FrontMaxX = foundMax;

            p1.Z = p2.Z = p3.Z = mainSolid.MaximumPoint.Z - thickness;
            intersections = pelnovel.Intersect.IntersectAllFaces(secSolid, p1, p2, p3);
            if (intersections.Count <= 0)
                return isFound;

            GetMinMaxX(intersections[0] as ArrayList, ref foundMin, ref foundMax);
            if (isFound)
            {
                sec.FrontMinX = Math.Min(foundMin, sec.FrontMinX);
                sec.FrontMaxX = Math.Max(foundMax, sec.FrontMaxX);
            }
            else
            {
                sec.FrontMinX = foundMin;
                sec.FrontMaxX = foundMax;
            }
            return isFound;
        }

        /// <summary>
        /// An empty list leaves minX at double.MaxValue and maxX at double.MinValue, so callers get
        /// an inverted range.
        /// </summary>
        private void GetMinMaxX(ArrayList points, ref double minX, ref double maxX)
        {
            minX = double.MaxValue;
            maxX = double.MinValue;
            for (int i = 0; i < points.Count; i++)
            {
                Point p = points[i] as Point;
                if (p.X > maxX)
                    maxX = p.X;
                if (p.X < minX)
                    minX = p.X;
            }
        }

        //NOTCH AND LIPCUT
        private void PutNotch(double fromX, double toX, double fromY)
        {
            if (toX - fromX < pointTolerance) //notch nicht notwendig
                return;
            BooleanPart booleanPart = new BooleanPart();

            //Create Notch Cut
            Point p1, p2;
            // A range shorter than minNotchSize is replaced by a minNotchSize span centred on it,
            // so 100..110 with 46 becomes 82..128.
            if (toX - fromX < minNotchSize)
            {
                double midNotch = (fromX + toX) / 2;
                p1 = new Point(midNotch - minNotchSize / 2, 0, fromY);
                p2 = new Point(midNotch + minNotchSize / 2, 0, fromY);
            }
            else
            {
                p1 = new Point(fromX, 0, fromY);
                p2 = new Point(toX, 0, fromY);
            }
            Beam b = new Beam(p1, p2);
            // The profile string is "a*b" with a = thickness + 10 and b = Height - 2 × thickness,
            // so thickness 1.2 and Height 90 give 11.2 by 87.6. The fromY argument serves as the Z
            // of the beam's axis.
            b.Profile.ProfileString = (10.0 + mainMember.Thickness).ToString("0.0000000000", CultureInfo.InvariantCulture) + "*" + (mainMember.Height - 2 * mainMember.Thickness).ToString("0.0000000000", CultureInfo.InvariantCulture);

            b.Class = "0";
            b.Position.Plane = Position.PlaneEnum.MIDDLE;
            b.Position.PlaneOffset = 0;
            b.Position.Depth = Position.DepthEnum.MIDDLE;
            b.Position.DepthOffset = 0;
            b.Position.Rotation = Position.RotationEnum.TOP;
            b.Position.RotationOffset = 0;
            b.Material.MaterialString = "S460GP";
            b.Name = "MI";
            b.Insert();

            booleanPart.Father = mainMember.Member;
            booleanPart.Type = BooleanPart.BooleanTypeEnum.BOOLEAN_CUT;
            booleanPart.SetOperativePart(b);
            booleanPart.Insert();
            booleanPart.SetUserProperty("stan", "MI");
            // The temporary beam is deleted after the cut has been inserted.
            b.Delete();
        }

        private void PutLipCut(double fromX, double toX)
        {
            // Only profiles whose EdgeFold exceeds 0.01 get lip cuts. The cut is a chamfered
            // rectangle on the main solid's maximum-Z face. In Y it spans between ±(Height/2 -
            // thickness); in X it covers the range widened by EdgeFold on each side.
            double liplength = mainMember.EdgeFold;
            double liptest = 0.01;

            if (liplength > liptest)
            {
                if (toX - fromX < pointTolerance) //no lip cut necessary
                    return;

                BooleanPart booleanPart = new BooleanPart();

                //Create Lip Cut
                double pY = -mainMember.Height / 2 + mainMember.Thickness;
                double nY = mainMember.Height / 2 - mainMember.Thickness;
                double pX = toX + mainMember.EdgeFold;
                double nX = fromX - mainMember.EdgeFold;
                // A short range is first centred and widened to minLipCutSize, so 100..120 with 46
                // and EdgeFold 12 gives X from 75 to 145.
                if (toX - fromX < minLipCutSize)
                {
                    double midNotch = (fromX + toX) / 2;
                    pX = midNotch + minLipCutSize / 2 + mainMember.EdgeFold;
                    nX = midNotch - minLipCutSize / 2 - mainMember.EdgeFold;
                }
                // Every corner is chamfered by EdgeFold in both directions.
                Chamfer ContourChamfer = new Chamfer(mainMember.EdgeFold, mainMember.EdgeFold, Chamfer.ChamferTypeEnum.CHAMFER_LINE);
                ContourPlate contourPlate = new ContourPlate();

                ContourPoint cp = new ContourPoint(new Point(nX, nY, mainMember.Solid.MaximumPoint.Z), ContourChamfer);
                ContourPoint cp1 = new ContourPoint(new Point(pX, nY, mainMember.Solid.MaximumPoint.Z), ContourChamfer);
                ContourPoint cp2 = new ContourPoint(new Point(pX, pY, mainMember.Solid.MaximumPoint.Z), ContourChamfer);
                ContourPoint cp3 = new ContourPoint(new Point(nX, pY, mainMember.Solid.MaximumPoint.Z), ContourChamfer);

                contourPlate.AddContourPoint(cp);
                contourPlate.AddContourPoint(cp1);
                contourPlate.AddContourPoint(cp2);
                contourPlate.AddContourPoint(cp3);

                // The plate is thickness + 10 thick and centred on the face plane.
                contourPlate.Profile.ProfileString = "PL" + (10.0 + mainMember.Thickness).ToString("0.0000000000", CultureInfo.InvariantCulture);

                contourPlate.Class = "0";
                contourPlate.Position.Plane = Position.PlaneEnum.MIDDLE;
                contourPlate.Position.PlaneOffset = 0;
                contourPlate.Position.Depth = Position.DepthEnum.MIDDLE;
                contourPlate.Position.DepthOffset = 0;
                contourPlate.Position.Rotation = Position.RotationEnum.TOP;
                contourPlate.Position.RotationOffset = 0;
                contourPlate.Material.MaterialString = "S460GP";
                contourPlate.Name = "MI";
                contourPlate.Insert();

                booleanPart.Father = mainMember.Member;
                booleanPart.Type = BooleanPart.BooleanTypeEnum.BOOLEAN_CUT;
                booleanPart.SetOperativePart(contourPlate);
                booleanPart.Insert();
                booleanPart.SetUserProperty("stan", "MI");

                contourPlate.Delete();
            }
        }

        /// <summary>
        /// Rejects the connection if any secondary's origin or X axis has a Y component larger than
        /// pointTolerance in the main member's system; the first offender ends the check.
        /// </summary>
        private bool CheckForInvalidOrientations()
        { 
            bool isValid = true;
            foreach (SecondaryMember sec in secondaries)
            {
                if (sec != null && sec.Member != null)
                {
                    //both y values of the origin and axisx are enough.
                    if (Math.Abs(sec.CoordsSys.AxisX.Y) > pointTolerance || Math.Abs(sec.CoordsSys.Origin.Y) > pointTolerance)
                    {
                        isValid = false;
                        break;
                    }
                }
            }

            return isValid;
        }

        /// <summary>
        /// Because &amp;&amp; short-circuits, FindDimpleLineIntersection is no longer called after
        /// the first failure, and later secondaries keep no dimple or swage point.
        /// </summary>
        private bool FindAllDimpleLineIntersections()
        {
            bool isValid = true;
            foreach (SecondaryMember sec in secondaries)
            {
                if (sec != null && sec.Member != null)
                    isValid = isValid && FindDimpleLineIntersection(sec);
            }
            return isValid;
        }

        /// <summary>
        /// Shifts the secondary's axis to its dimple line at local Z = -MaxWidth/2 + backmark and
        /// intersects it with the main member's X axis twice. At Z = 0 this gives
        /// SwageIntersection, and at Z = -mainWidth/2 + backmark it gives DimpleLineIntersection.
        /// Only the second result is returned. Y offsets under pointTolerance are set to zero so
        /// the lines can meet exactly.
        /// </summary>
        private bool FindDimpleLineIntersection(SecondaryMember secondary)
        {
            CoordinateSystem mainCoords = mainMember.Member.GetCoordinateSystem();
            Line mainLine = new Line(mainCoords.Origin, mainCoords.AxisX);
            Line secondaryLine = null;

            Point tmpPoint = new Point(secondary.CoordsSys.Origin);
            Vector tmpVector = new Vector(secondary.CoordsSys.AxisX);
            Point localPoint = secondary.ToSecCoords.Transform(tmpPoint);
            // With both widths 90 and the default backmark of 45, both lines lie at Z = 0, so the
            // dimple and swage points coincide.
            localPoint.Z = -secondary.MaxWidth / 2 + dimpleBackmark;
            tmpPoint = secondary.ToMainCoords.Transform(localPoint);
            if (Math.Abs(tmpVector.Y) < pointTolerance && Math.Abs(tmpPoint.Y) < pointTolerance)
            {
                tmpPoint.Y = 0;
                tmpVector.Y = 0;
            }
            secondaryLine = new Line(tmpPoint, tmpVector);

            Point intersection = null;
            mainLine.Origin.Z = 0;
            if (IntersectLines(mainLine, secondaryLine, out intersection))
                secondary.SwageIntersection = intersection;

            mainLine.Origin.Z = -mainMember.MaxWidth / 2 + dimpleBackmark;
            bool isFound = IntersectLines(mainLine, secondaryLine, out intersection);
            secondary.DimpleLineIntersection = intersection;
            return isFound;
        }

        /// <summary>
        /// Accepts only lines that actually meet: the shortest segment between them must exist and
        /// be shorter than 0.001, and its first point is returned; otherwise intersection stays
        /// null.
        /// </summary>
        private bool IntersectLines(Line line1, Line line2, out Point intersection)
        {
            intersection = null;
            LineSegment segment = Intersection.LineToLine(line1, line2);
            if (segment != null && Math.Abs(segment.Length()) < 0.001)
            {
                intersection = segment.Point1;
                return true;
            }
            return false;
        }
        #endregion narrow functions
    }
}
