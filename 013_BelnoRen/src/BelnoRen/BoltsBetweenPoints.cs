/*
 * Places a row of site bolts between two picked points on one picked part. DefineInput asks for
 * the part and the points. Run fills unset attributes, shortens the line by the start and end
 * offsets, and stores bolt count and spacing in shared fields. The first/last trimming and
 * InsertBoltArray then read those fields, so the order of these steps matters. InsertBoltArray
 * inserts the BoltArray, may flip its side in CorrectOffset, and when AutoDetect is 0 attaches the
 * parts the bolt lines pass through.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Tekla.Structures.Plugins;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using Tekla.Structures.Geometry3d;
using Tekla.Structures;
using Tekla.Structures.Datatype;
using System.Windows.Forms;
using pelnovel;
using pelnovel.Extensions;
using static pelnovel.Intersect;
using Model = Tekla.Structures.Model.Model;


namespace BelnoRen
{
    [Plugin("BelnoRen")]
    [PluginUserInterface("BelnoRen.MainForm")]
    public class BoltsBetweenPoints : PluginBase
    {
        /// <summary>
        /// Widening applied on each side in X and Y of the bolt positions when GetParts builds its
        /// search box; positions spanning X 0 to 500 give a box from -10 to 510.
        /// </summary>
        private const double BoundingBoxMargin = 10;
        /// <summary>
        /// Equal gap along the line, used for every X distance and for the first/last trimming.
        /// </summary>
        private double boltDistance;
        private PluginData _data;
        private double totalDistance;
        private Model _Model;
        /// <summary>
        /// Number of X distances; reduced by one for each of CreateFirst and CreateLast, and read
        /// again in CorrectOffset as a position index.
        /// </summary>
        private int boltCount;
        private CSLocalization _Localization;

        public BoltsBetweenPoints(PluginData data)
        {
            Model = new Model();
            _data = data;
            this.Localization = new CSLocalization(typeof(BoltsBetweenPoints).Namespace);
        }
        public Model Model
        {
            get { return _Model; }
            set { _Model = value; }
        }
        public CSLocalization Localization
        {
            get { return _Localization; }
            private set { _Localization = value; }
        }
        private PluginData data
        {
            get { return _data; }
            set { _data = value; }
        }
        /// <summary>
        /// Prompts for the part first and then the points; Run reads them back in this order, at
        /// input indexes 0 and 1.
        /// </summary>
        public override List<InputDefinition> DefineInput()
        {
            var inputs = new List<InputDefinition>();
            var picker = new Picker();
            var pickedPart = picker.PickObject(Picker.PickObjectEnum.PICK_ONE_PART, Localization.GetText("Info3"));
            var pickedPoints = picker.PickPoints(Picker.PickPointEnum.PICK_TWO_POINTS, Localization.GetText("Info4"));

            inputs.Add(new InputDefinition(pickedPart.Identifier));
            inputs.Add(new InputDefinition(pickedPoints));

            return inputs;
        }
        /// <summary>
        /// Nothing is created unless ObtainPermission grants access; exceptions are caught and true
        /// is returned in all cases.
        /// </summary>
        public override bool Run(List<InputDefinition> input)
        {
            try
            {
                var security = pelnovel.Security.GetInstance();

                security.SecretProgramNameString = typeof(BoltsBetweenPoints).Name;
                security.SecretVersionNumberString = StringResolver.GetString(13229);

                bool hasPermission = security.ObtainPermission(true);

                if (hasPermission)
                {
                    // Defaults must be in place before the private Run reads data.
                    SelectIssue();

                    Part part = Model.SelectModelObject((Identifier)input[0].GetInput()) as Part;

                    var points = input[1].GetInput() as ArrayList;
                    var startPoint = points[0] as Point;
                    var endPoint = points[1] as Point;

                    Run(part, startPoint, endPoint);
                }
            }
            catch (Exception exception)
            {
                exception.ToString();
            }
            return true;
        }
        /// <summary>
        /// Fills each attribute still unset with its default, e.g. MaxHOH 250, Length 110, BoltSize
        /// 16 with standard M; BoltDistanceY defaults to empty, so no Y distances are added.
        /// </summary>
        private void SelectIssue()
        {
            SetDefaultValue(ref data.StartOffset, 25);
            SetDefaultValue(ref data.EndOffset, 25);
            SetDefaultValue(ref data.OffsetY, 0);
            SetDefaultValue(ref data.MaxHOH, 250);
            SetDefaultValue(ref data.BoltDistanceY, String.Empty);
            SetDefaultValue(ref data.CreateFirst, 0);
            SetDefaultValue(ref data.CreateLast, 0);
            SetDefaultValue(ref data.BoltSize, 16);
            SetDefaultValue(ref data.BoltStandard, "M");
            SetDefaultValue(ref data.BoltRotation, 1);
            SetDefaultValue(ref data.Length, 110);
            SetDefaultValue(ref data.ExtraLength, 0);
            SetDefaultValue(ref data.Tolerance, 2);
            SetDefaultValue(ref data.Bolt, 1);
            SetDefaultValue(ref data.Washer1, 1);
            SetDefaultValue(ref data.Washer2, 1);
            SetDefaultValue(ref data.Washer3, 1);
            SetDefaultValue(ref data.Nut1, 1);
            SetDefaultValue(ref data.Nut2, 1);
            SetDefaultValue(ref data.AutoDetect, 0);
        }
        /// <summary>
        /// Overwrites the field only when IsDefaultValue reports it unset, so values the user
        /// entered survive; the string and int overloads follow the same rule.
        /// </summary>
        private void SetDefaultValue(ref double sp1, double sp2)
        {
            if (IsDefaultValue(sp1))
            {
                sp1 = sp2;
            }
        }
        private void SetDefaultValue(ref string sp1, string sp2)
        {
            if (IsDefaultValue(sp1))
            {
                sp1 = sp2;
            }
        }
        private void SetDefaultValue(ref int sp1, int sp2)
        {
            if (IsDefaultValue(sp1))
            {
                sp1 = sp2;
            }
        }
        /// <summary>
        /// Attaches other parts crossed by the bolt lines. Positions, the search box and each test
        /// line are built between Begin and End in the bolt array's coordinate system, and parts
        /// are attached only after End. Each line runs parallel to Z through a bolt position, half
        /// the cut length either side: CutLength 110 gives Z +55 to -55.
        /// </summary>
        private void SetOtherPartsToBolt(BoltArray boltArray, Part part)
        {
            List<Part> otherParts = new List<Part>();
            var plane = new SetPlane(Model);
            plane.Add(new ModelObject[] { boltArray, part });
            plane.Begin(boltArray.GetCoordinateSystem());

            var positions = boltArray.BoltPositions.ToPointList();
            List<PartFaceData> candidates = GetParts(part.Identifier.GUID, positions);

            if (candidates.Count > 0)
            {
                var intersect = new LineSolidIntersect(Model);
                var halfLength = boltArray.CutLength / 2;

                for (int i = 0; i < positions.Count; i++)
                {
                    if (candidates.Count == 0)
                    {
                        break;
                    }

                    var line = new LineSegment(new Point(positions[i].X, positions[i].Y, positions[i].Z + halfLength), new Point(positions[i].X, positions[i].Y, positions[i].Z - halfLength));

                    // Walks candidates backwards so RemoveAt does not skip entries; a matched part
                    // is removed, so it is added at most once even if several lines hit it.
                    for (int j = candidates.Count - 1; j >= 0; j--)
                    {

                        if (intersect.LineIntersect(candidates[j].FacePoints, line.Point1, line.Point2).Count > 0)
                        {
                            otherParts.Add(candidates[j].SourcePart);
                            candidates.RemoveAt(j);
                        }
                    }
                }
            }

            plane.End();

            for (int k = 0; k < otherParts.Count; k++)
            {
                boltArray.AddOtherPartToBolt(otherParts[k]);
            }
        }
        /// <summary>
        /// Uses the solid's minimum and maximum points, so a point inside the box but outside the
        /// actual shape still counts as inside.
        /// </summary>
        private bool isPointInsidePart(Part part, Point point)
        {
            Solid solid = part.GetSolid();

            return Geo.IsPointInsideBoundingBox(point, solid.MinimumPoint, solid.MaximumPoint);
        }
        /// <summary>
        /// Chooses which side the rows lie on from the midpoint of positions[0] and
        /// positions[boltCount]. With OffsetY positive that midpoint must be inside the part's box,
        /// with OffsetY negative outside; otherwise the side is flipped. OffsetY zero changes
        /// nothing, and the caller's Modify applies the result.
        /// </summary>
        private void CorrectOffset(BoltArray boltArray, Part part, int count, List<double> distancesY)
        {
            List<Point> positions = boltArray.BoltPositions.ToPointList();
            Point firstPoint = positions[0];
            Point lastPoint = positions[boltCount];

            if (data.OffsetY > 0)
            {
                if (!isPointInsidePart(part, Geo.GetCenterPoint3D(firstPoint, lastPoint)))
                {
                    int distYCount = boltArray.GetBoltDistYCount();

                    // The plane and depth offsets are negated and every Y distance is rebuilt
                    // with the opposite sign.
                    boltArray.Position.PlaneOffset *= -1;
                    boltArray.Position.DepthOffset *= -1;
                    count = boltCount;

                    // Removes from the highest index down so the remaining indexes stay valid.
                    for (int i = distYCount - 1; i >= 0; i--)
                    {
                        boltArray.RemoveBoltDistY(i);
                    }

                    distancesY.ForEach(distance => boltArray.AddBoltDistY(distance * -1));
                }
            }
            else if (data.OffsetY < 0)
            {
                if (isPointInsidePart(part, Geo.GetCenterPoint3D(firstPoint, lastPoint)))
                {
                    int distYCount = boltArray.GetBoltDistYCount();

                    boltArray.Position.PlaneOffset *= -1;
                    boltArray.Position.DepthOffset *= -1;
                    count = boltCount;

                    for (int i = distYCount - 1; i >= 0; i--)
                    {
                        boltArray.RemoveBoltDistY(i);
                    }

                    distancesY.ForEach(distance => boltArray.AddBoltDistY(distance * -1));
                }
            }
        }
        private void GetDistBetweenBOltsAndBoltArrays()
        {
            // Rounding up keeps every gap within MaxHOH, then the length is split evenly: 1000
            // with MaxHOH 250 gives 4 gaps of 250, while 1100 gives ceil(4.4) = 5 gaps of 220.
            boltCount = Convert.ToInt32(Math.Ceiling(totalDistance / data.MaxHOH));
            this.boltDistance = Convert.ToDouble(totalDistance / boltCount);
        }
        /// <summary>
        /// Holes are all off, and the bolt, washer and nut flags are on only where the data value
        /// is 1. The array is inserted and modified before parts are attached, since
        /// SetOtherPartsToBolt reads its inserted positions and coordinate system.
        /// </summary>
        private void InsertBoltArray(Part part, Point startPoint, Point endPoint, List<double> distancesY)
        {
            BoltArray boltArray = new BoltArray();
            boltArray.PartToBeBolted = part;
            boltArray.PartToBoltTo = part;
            boltArray.FirstPosition = startPoint;
            boltArray.SecondPosition = endPoint;
            boltArray.BoltSize = data.BoltSize;
            boltArray.Tolerance = data.Tolerance;
            boltArray.BoltStandard = data.BoltStandard;
            boltArray.BoltType = BoltGroup.BoltTypeEnum.BOLT_TYPE_SITE;
            boltArray.CutLength = data.Length;
            boltArray.Length = data.Length;
            boltArray.ExtraLength = data.ExtraLength;
            boltArray.ThreadInMaterial = BoltGroup.BoltThreadInMaterialEnum.THREAD_IN_MATERIAL_YES;
            boltArray.Position.Depth = Position.DepthEnum.MIDDLE;
            boltArray.Position.Plane = Position.PlaneEnum.MIDDLE;
            boltArray.Position.Rotation = GetRotation();
            boltArray.Bolt = data.Bolt == 1;
            boltArray.Washer1 = data.Washer1 == 1;
            boltArray.Washer2 = data.Washer2 == 1;
            boltArray.Washer3 = data.Washer3 == 1;
            boltArray.Nut1 = data.Nut1 == 1;
            boltArray.Nut2 = data.Nut2 == 1;
            boltArray.Hole1 = false;
            boltArray.Hole2 = false;
            boltArray.Hole3 = false;
            boltArray.Hole4 = false;
            boltArray.Hole5 = false;

            // FRONT and BACK put the offset on the plane axis, TOP and BELOW on depth. Half the
            // sum of the Y distances centres the rows on the line, then OffsetY shifts them: "60
            // 60" with OffsetY 20 gives -(60 + 20) = -80.
            if (boltArray.Position.Rotation == Position.RotationEnum.FRONT || boltArray.Position.Rotation == Position.RotationEnum.BACK)
            {
                if (distancesY.Count > 0)
                {
                    boltArray.Position.PlaneOffset = (distancesY.Sum() / 2 + data.OffsetY) * -1;
                }
                else
                {
                    boltArray.Position.PlaneOffset = data.OffsetY * -1;
                }
            }
            else
            {
                if (distancesY.Count > 0)
                {
                    boltArray.Position.DepthOffset = (distancesY.Sum() / 2 + data.OffsetY) * -1;
                }
                else
                {
                    boltArray.Position.DepthOffset = data.OffsetY * -1;
                }
            }

            // boltCount equal X distances give boltCount + 1 positions along the line; remaining
            // ends at 0.
            int remaining = boltCount;

            while (remaining > 0)
            {
                boltArray.AddBoltDistX(this.boltDistance);
                remaining--;
            }

            foreach (double distance in distancesY)
            {
                boltArray.AddBoltDistY(distance);
            }

            // Select reloads the inserted array so CorrectOffset reads the positions actually
            // created.
            boltArray.Insert();
            boltArray.Select();
            CorrectOffset(boltArray, part, remaining, distancesY);
            boltArray.Modify();

            if (this.data.AutoDetect == 0)
            {
                boltArray.Select();
                SetOtherPartsToBolt(boltArray, part);
                boltArray.Modify();
            }
        }
        /// <summary>
        /// Trims StartOffset and EndOffset off the picked line and sizes the pattern on the rest:
        /// points 1000 apart with offsets of 25 leave 950, so MaxHOH 250 gives 4 gaps of 237.5.
        /// </summary>
        private void Run(Part part, Point startPoint, Point endPoint)
        {
            var startDirection = new Vector(endPoint - startPoint);
            startDirection.Normalize(data.StartOffset);
            var endDirection = new Vector(startPoint - endPoint);
            endDirection.Normalize(data.EndOffset);
            startPoint = startPoint + startDirection;
            endPoint += endDirection;
            var distancesY = ConvertStringToDouble(data.BoltDistanceY);

            totalDistance = Geo.GetDistanceBeetveenTwoPoints3D(startPoint, endPoint);

            GetDistBetweenBOltsAndBoltArrays();

            // A non-zero CreateFirst moves the start one gap inward and drops that gap.
            if (this.data.CreateFirst != 0)
            {
                startDirection = new Vector(endPoint - startPoint);
                startDirection.Normalize(this.boltDistance);
                startPoint += startDirection;
                boltCount -= 1;
            }

            if (this.data.CreateLast != 0)
            {
                // With both flags set and no gap left, nothing is inserted. With one gap left the
                // end stays put, since pulling it back would land it on the start. For example,
                // 500 with MaxHOH 250 gives 2 gaps, and CreateFirst leaves 1.
                if (this.data.CreateFirst != 0 && boltCount < 1)
                    return;
                if (this.data.CreateFirst == 0 || boltCount > 1)
                {
                    endDirection = new Vector(startPoint - endPoint);
                    endDirection.Normalize(this.boltDistance);
                    endPoint += endDirection;
                }
                boltCount -= 1;
            }

            InsertBoltArray(part, startPoint, endPoint, distancesY);
        }
        /// <summary>
        /// Reads the Y distances in invariant culture as millimetres. An empty string, or a current
        /// unit other than millimetre, gives an empty list. A parse failure shows a message and
        /// returns null.
        /// </summary>
        private List<double> ConvertStringToDouble(string sourceString)
        {
            try
            {
                var values = new List<double>();

                if (!string.IsNullOrEmpty(sourceString))
                {
                    if (Tekla.Structures.Datatype.Distance.CurrentUnitType == Tekla.Structures.Datatype.Distance.UnitType.Millimeter)
                    {
                        var distances = DistanceList.Parse(sourceString, CultureInfo.InvariantCulture, Tekla.Structures.Datatype.Distance.UnitType.Millimeter);

                        foreach (Tekla.Structures.Datatype.Distance distance in distances)
                        {
                            values.Add(distance.ConvertTo(Tekla.Structures.Datatype.Distance.UnitType.Millimeter));
                        }
                    }
                }

                return values;
            }
            catch (Exception exception)
            {
                MessageBox.Show("Invalid format: " + exception.ToString());
                return null;
            }
        }
        /// <summary>
        /// Maps 0 to FRONT, 1 to TOP, 2 to BACK and 3 to BELOW; any other value stays FRONT.
        /// </summary>
        private Position.RotationEnum GetRotation()
        {
            Position.RotationEnum rotation = Position.RotationEnum.FRONT;
            switch (data.BoltRotation)
            {
                case 0:
                    rotation = Position.RotationEnum.FRONT;
                    break;
                case 1:
                    rotation = Position.RotationEnum.TOP;
                    break;
                case 2:
                    rotation = Position.RotationEnum.BACK;
                    break;
                case 3:
                    rotation = Position.RotationEnum.BELOW;
                    break;
            }
            return rotation;
        }
        /// <summary>
        /// Returns every part except the bolted one found in a box around the bolt positions. The
        /// box has their X/Y extent plus the margin and Z within ±Length/1.5, rounded to two
        /// places, so Length 110 gives ±73.33.
        /// </summary>
        private List<PartFaceData> GetParts(Guid partGuid, List<Point> points)
        {
            List<PartFaceData> result = new List<PartFaceData>();
            double maxX = points.Select(point => point.X).Max() + BoundingBoxMargin;
            double minX = points.Select(point => point.X).Min() - BoundingBoxMargin;
            double maxY = points.Select(point => point.Y).Max() + BoundingBoxMargin;
            double minY = points.Select(point => point.Y).Min() - BoundingBoxMargin;
            Point maxPoint = new Point(maxX, maxY, Math.Round(data.Length / 1.5, 2));
            Point minPoint = new Point(minX, minY, Math.Round(-data.Length / 1.5, 2));
            var selector = Model.GetModelObjectSelector();
            ModelObjectEnumerator enumerator = selector.GetObjectsByBoundingBox(minPoint, maxPoint);

            while (enumerator.MoveNext())
            {
                var current = enumerator.Current as Part;

                if (current != null && enumerator.Current.Identifier.GUID != partGuid)
                {
                    result.Add(new PartFaceData(enumerator.Current as Part));
                }
            }

            return result;
        }
    }
}

/// <summary>
/// Pairs a part with face point lists taken once from its NORMAL solid, so many lines are tested
/// against the same faces without rebuilding them.
/// </summary>
internal class PartFaceData
{
    private List<List<Point>> _facePoints;
    private Part _sourcePart;

    public PartFaceData(Part part)
    {
        this.SourcePart = part;
        this.FacePoints = pelnovel.Intersect.GetPartFacesPoints(this.SourcePart, Solid.SolidCreationTypeEnum.NORMAL);
    }
    public List<List<Point>> FacePoints
    {
        get { return _facePoints; }
        private set { _facePoints = value; }
    }
    public Part SourcePart
    {
        get { return _sourcePart; }
        private set { _sourcePart = value; }
    }
}
