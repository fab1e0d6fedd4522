/*
 * Places connection objects between a wall part, a slab part and an optional third part of a
 * structural model, and cuts the slab where they meet. ComputeHelpPoints builds a local coordinate
 * system from the two input points and inserts a helper beam along them.
 * ComputeAnchorDistributionInX then turns the input distances into shared lists of X positions on
 * one to three parallel lines. The detail, component, item and seam methods each read one of those
 * lists per input row and insert objects at its points. The cut and fitting methods work from a
 * second helper beam made by ComputeSlabSideBeamForCuts and from planes through the wall's box
 * corners.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Globalization;
using System.Linq;

using Tekla.Structures;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;
using Tekla.Structures.Catalogs;

using pelnovel;

namespace CS_Parts_connection_Net_m071
{
    /// <summary>
    /// Each instance keeps the computed point lists and mid points between calls and only ever
    /// appends to the lists, so one instance serves one run. The order is ComputeHelpPoints, then
    /// ComputeAnchorDistributionInX, then the creation and cut methods, then deleteTempBeam. The
    /// two helper beams are static and so are shared by every instance.
    /// </summary>
    public class PartsConnection
    {
        /// <summary>
        /// Catalog type codes that IsComponentInType compares against the integer value of a
        /// catalog entry's ComponentTypeEnum. A name that resolves to either code is inserted as a
        /// Detail by CreateCCPDetails.
        /// </summary>
        private const int CUSTOM_COMPONENT_TYPE = 24;
        private const int CUSTOM_DETAIL_TYPE = 27;

        /// <summary>
        /// Input values shared with the caller, and several methods write back into it.
        /// ComputeAnchorDistributionInX turns distStart into an absolute X, and the vertical-offset
        /// arrays are reset to 0 when no wall hits are found. Because distStart is rewritten for
        /// every handled location system, the distribution must run only once per data object.
        /// </summary>
        private StructuresDataPlugin data;
        private Tekla.Structures.Model.Model model;
        private CSLocalization localization;

        /// <summary>
        /// Helper beams inserted into the model: slabSideLineBeam runs along the two input points
        /// (ComputeHelpPoints), and slabSideBeamForCuts runs between the two highest of four slab
        /// box points (ComputeSlabSideBeamForCuts). In both, the start is the end with the smaller
        /// X. adLeftRightLocalOffset, adVertCalcOffset and the cut methods read them back, and
        /// deleteTempBeam deletes both.
        /// </summary>
        public static Beam slabSideLineBeam;
        public static Beam slabSideBeamForCuts;

        /// <summary>
        /// ComputeHelpPoints sets this from three report properties of the slab.
        /// adLeftRightLocalOffset uses it to decide which way along the slab edge a direction
        /// points.
        /// </summary>
        private Point slabCenter;
        private Point thirdPartCenter;
        private Point intersection;
        private Point thirdPartIntersection;
        /// <summary>
        /// Computed by ComputeAnchorDistributionInX: the wall X length, the slab X length, the
        /// length the positions are spread over, and that length minus the extra start and end
        /// distances.
        /// </summary>
        private double wallLengthX;
        private double slabLengthX;
        private double distributionLength;
        private double freeLength;

        /// <summary>
        /// Parsed extra start and end distances. Counts are capped at bl, and a count is forced to
        /// 0 together with its sum when the sum is below 0.1. spacing is the equal gap left between
        /// the remaining positions.
        /// </summary>
        private int extraStartCount;
        private int extraEndCount;
        private int spacingCount;
        private double extraStartSum;
        private double extraEndSum;
        private double spacing;

        /// <summary>
        /// Points at the slab's middle X on the first, second and third distribution lines. The
        /// second and third stay null unless distribLineNumber asks for them, and every reader
        /// checks distribLineNumber before touching them.
        /// </summary>
        private Point midPoint;
        private Point midPointSecond;
        private Point midPointThird;

        private int[] detailFlags = new int[LayoutConstants.cb + 1];

        private List<double> extraStartDistances = new List<double>();
        private List<double> extraEndDistances = new List<double>();
        private int[] detailNumbers = new int[LayoutConstants.cb];

        /// <summary>
        /// Gaps that are summed into positions. Slot 0 is the absolute start X, followed by up to
        /// bl extra start distances, up to bl + 1 equal spacings and up to bl extra end distances.
        /// spacingCount starts at 2 and grows by at most bl three times, so its largest value is
        /// 3·bl + 2, which is the array length.
        /// </summary>
        private double[] spacings = new double[3 * LayoutConstants.bl + 2];
        private double[] offsetsX = new double[3 * LayoutConstants.bl];
        private double[] offsetsZ = new double[3 * LayoutConstants.bl];
        private Point[] helpPoints = new Point[LayoutConstants.bk];

        /// <summary>
        /// Position lists in local coordinates. Each X is repeated once per distribution line, with
        /// Z at that line's level, so line k of each group sits at an index equal to k modulo
        /// distribLineNumber + 1. distributionPoints holds every position, endPoints only the ends,
        /// innerPoints everything except the ends, and the two distance lists the listed X values
        /// that fall on the slab.
        /// </summary>
        private List<Point> distributionPoints = new List<Point>();
        private List<Point> endPoints = new List<Point>();
        private List<Point> innerPoints = new List<Point>();
        private List<Point> distanceList1Points = new List<Point>();
        private List<Point> distanceList2Points = new List<Point>();

        public PartsConnection() { }

        /// <summary>
        /// Keeps references to the plugin data, the model and the localization. The ref parameters
        /// are only read, so the caller's variables are not changed. The remembered points stay
        /// null until ComputeHelpPoints sets them.
        /// </summary>
        public PartsConnection(ref StructuresDataPlugin _data, ref Tekla.Structures.Model.Model _model, CSLocalization localization)
        {
            data = _data;
            model = _model;
            this.localization = localization;
            slabCenter = null;
            thirdPartCenter = null;
            intersection = null;
            thirdPartIntersection = null;
        }

        /// <summary>
        /// Builds coordWall at the wall origin. Its X axis is the direction between the two input
        /// points, snapped to a global axis when one component dominates. Its second axis is a
        /// candidate taken from the wall's own axes, or, when a 2-unit step along that candidate
        /// lands inside the wall box, the direction to a probe point outside it. The method also
        /// records slabCenter, inserts slabSideLineBeam and returns the midpoint of the input
        /// points as intersectPoint.
        /// </summary>
        public void ComputeHelpPoints(Part wall, Part slab, out CoordinateSystem coordWall, out Point intersectPoint, Part thirdPart = null)
        {
            double x = 0, y = 0, z = 0;

            // Select loads the slab's current values. The three report properties, named by string
            // resources, are read into x, y and z and stored as slabCenter.
            slab.Select();
            slab.GetReportProperty(StringResources.GetString(27368), ref x);
            slab.GetReportProperty(StringResources.GetString(27362), ref y);
            slab.GetReportProperty(StringResources.GetString(27364), ref z);

            // Midpoint of the two input points. It serves as the origin of the second work plane,
            // the base of every probe point and the value returned as intersectPoint.
            Point virtualP = GetMidPoint(data.firstPoint, data.secondPoint);

            slabCenter = new Point(x, y, z);

            if (thirdPart != null)
            {
                thirdPart.Select();
                thirdPart.GetReportProperty(StringResources.GetString(27368), ref x);
                thirdPart.GetReportProperty(StringResources.GetString(27362), ref y);
                thirdPart.GetReportProperty(StringResources.GetString(27364), ref z);
                thirdPartCenter = new Point(x, y, z);
            }

            wall.Select();
            CoordinateSystem coordT = wall.GetCoordinateSystem();
            coordWall = coordT;

            // Direction from the first to the second input point, scaled to length 1000 so that it
            // has the same length as the wall axes it is compared with later.
            Vector cVector = new Vector(data.secondPoint - data.firstPoint);
            cVector.Normalize(1000);
            SetPlane coordPlane = new SetPlane(model);
            coordPlane.AddPoints(new Point[] { virtualP });
            Vector back = null;
            coordWall = new CoordinateSystem(coordT.Origin, cVector, back);
            coordPlane.Begin(coordT);
            Vector upVec = new Vector(0, 0, 100);
            Point pMax = wall.GetSolid().MaximumPoint;
            coordPlane.AddPoints(new Point[] { upVec, pMax });
            coordPlane.End();
            back = null;

            // Replaces cVector with the global axis of its strictly largest component, keeping
            // length 1000. For example, (800, 600, 0) becomes (1000, 0, 0), while a tie such as
            // (707, 707, 0) matches no branch and stays diagonal.
            if (Compare.GT(Math.Abs(cVector.X), Math.Abs(cVector.Y)) && Compare.GT(Math.Abs(cVector.X), Math.Abs(cVector.Z)))
                cVector = new Vector(1000, 0, 0);
            else if (Compare.GT(Math.Abs(cVector.Y), Math.Abs(cVector.X)) && Compare.GT(Math.Abs(cVector.Y), Math.Abs(cVector.Z)))
                cVector = new Vector(0, 1000, 0);
            else if (Compare.GT(Math.Abs(cVector.Z), Math.Abs(cVector.Y)) && Compare.GT(Math.Abs(cVector.Z), Math.Abs(cVector.X)))
                cVector = new Vector(0, 0, 1000);

            // Both wall axes are scaled to 1000 so the Equals tests below compare vectors of the
            // same length as cVector. When no test matches, the fallback axis of each branch is
            // used.
            coordT.AxisX.Normalize(1000);
            coordT.AxisY.Normalize(1000);

            // For a contour plate, the second axis is upVec minus the wall origin, unless cVector
            // already equals that vector. In that case the wall's X axis is used instead.
            if (wall is ContourPlate)
            {
                if (cVector.Equals(coordT.AxisX))
                    back = new Vector((upVec - coordT.Origin));
                else if (cVector.Equals(new Vector((upVec - coordT.Origin))))
                    back = coordT.AxisX;

                if (back != null)
                    coordWall = new CoordinateSystem(coordT.Origin, cVector, back);
                else
                    coordWall = new CoordinateSystem(coordT.Origin, cVector, new Vector((upVec - coordT.Origin)));

            }
            else
            {
                // Any wall that is not a ContourPlate is treated as a Beam. The second axis is
                // whichever wall axis cVector does not match. When neither matches, columns and
                // pad footings fall back to the wall's X axis and other beams to its Y axis.
                Beam pBeam = wall as Beam;
                if (cVector.Equals(coordT.AxisY))
                    back = coordT.AxisX;
                else if (cVector.Equals(coordT.AxisX))
                    back = coordT.AxisY;

                if (pBeam.Type == Beam.BeamTypeEnum.COLUMN || pBeam.Type == Beam.BeamTypeEnum.PAD_FOOTING)
                {
                    if (back != null)
                        coordWall = new CoordinateSystem(coordT.Origin, cVector, back);
                    else
                        coordWall = new CoordinateSystem(coordT.Origin, cVector, coordT.AxisX);
                }
                else
                {
                    if (back != null)
                        coordWall = new CoordinateSystem(coordT.Origin, cVector, back);
                    else
                        coordWall = new CoordinateSystem(coordT.Origin, cVector, coordT.AxisY);
                }
            }

            // A 2-unit step along the chosen second axis from the midpoint gives the probe point
            // upVec2. It is used to test whether that direction stays inside the wall's bounding
            // box.
            back = coordWall.AxisY;
            back.Normalize(2);

            Point upVec2 = new Point(virtualP + back);

            // Second work plane, begun at the midpoint with the slab's own X and Y axes. The
            // midpoint and the probe are registered with it, and the final probe is added again
            // before End.
            CoordinateSystem coordT3 = slab.GetCoordinateSystem();
            SetPlane coordPlane2 = new SetPlane(model);
            coordPlane2.AddPoints(new Point[] { virtualP });
            coordPlane2.AddPoints(new Point[] { upVec2 });
            coordPlane2.Begin(virtualP, coordT3.AxisX, coordT3.AxisY);

            Solid sSolid = wall.GetSolid();
            Point pMaxX = sSolid.MaximumPoint;
            Point pMinX = sSolid.MinimumPoint;
            Solid sSolid2 = slab.GetSolid();

            double dOff = 2;
            bool moveType = false;
            // The probe counts as inside when, for any non-zero coordinate, it lies strictly
            // between the wall box's minimum and maximum on that axis. The code then tries a (2,
            // 2, 2) step, followed by a 100-unit step along the first axis on which that probe
            // falls outside the box. Failing that, it negates the probe's coordinates and tests
            // them the same way with -100 steps. If nothing falls outside, moveType is cleared and
            // the original direction is kept.
            if ((Compare.NZ(upVec2.X) && Compare.LT(upVec2.X, pMaxX.X) && Compare.GT(upVec2.X, pMinX.X))
                || (Compare.NZ(upVec2.Y) && Compare.LT(upVec2.Y, pMaxX.Y) && Compare.GT(upVec2.Y, pMinX.Y))
                || (Compare.NZ(upVec2.Z) && Compare.LT(upVec2.Z, pMaxX.Z) && Compare.GT(upVec2.Z, pMinX.Z)))
            {
                moveType = true;
                upVec2 = new Point(virtualP + new Vector(dOff, dOff, dOff));

                if (Compare.GT(upVec2.X, pMaxX.X) || Compare.LT(upVec2.X, pMinX.X))
                    upVec2 = new Point(virtualP + new Vector(100.0, 0.0, 0.0));
                else if (Compare.GT(upVec2.Y, pMaxX.Y) || Compare.LT(upVec2.Y, pMinX.Y))
                    upVec2 = new Point(virtualP + new Vector(0.0, 100.0, 0.0));
                else if (Compare.GT(upVec2.Z, pMaxX.Z) || Compare.LT(upVec2.Z, pMinX.Z))
                    upVec2 = new Point(virtualP + new Vector(0.0, 0.0, 100.0));
                else
                {
                    upVec2.X *= -1;
                    upVec2.Y *= -1;
                    upVec2.Z *= -1;

                    if (Compare.GT(upVec2.X, pMaxX.X) || Compare.LT(upVec2.X, pMinX.X))
                        upVec2 = new Point(virtualP + new Vector(-100.0, 0.0, 0.0));
                    else if (Compare.GT(upVec2.Y, pMaxX.Y) || Compare.LT(upVec2.Y, pMinX.Y))
                        upVec2 = new Point(virtualP + new Vector(0.0, -100.0, 0.0));
                    else if (Compare.GT(upVec2.Z, pMaxX.Z) || Compare.LT(upVec2.Z, pMinX.Z))
                        upVec2 = new Point(virtualP + new Vector(0.0, 0.0, -100.0));
                    else
                        moveType = false;
                }
            }

            coordPlane2.AddPoints(new Point[] { upVec2 });
            coordPlane2.End();

            // When the probe was moved, the second axis becomes the direction from the midpoint to
            // the probe. Either way it is scaled to 1000 and combined with the snapped cVector
            // into the coordWall returned to the caller.
            if (moveType)
                back = new Vector(upVec2 - virtualP);
            back.Normalize(1000);
            coordWall = new CoordinateSystem(coordT.Origin, cVector, back);

            coordPlane.AddPoints(new Point[] { data.firstPoint, data.secondPoint });
            coordPlane.Begin(coordWall);

            // The helper beam starts at whichever input point has the smaller X, which fixes the
            // order used by adLeftRightLocalOffset directions 4 and 5. Its profile and class come
            // from string resources, and it is registered with coordPlane before End.
            if (data.firstPoint.X < data.secondPoint.X)
                slabSideLineBeam = new Beam(data.firstPoint, data.secondPoint);
            else
                slabSideLineBeam = new Beam(data.secondPoint, data.firstPoint);

            slabSideLineBeam.Profile.ProfileString = StringResources.GetString(27196);
            slabSideLineBeam.Class = StringResources.GetString(27294);
            slabSideLineBeam.Insert();

            coordPlane.AddModelObjects(new ModelObject[] { slabSideLineBeam });
            coordPlane.End();

            // intersectPoint is a copy of the midpoint, not a computed intersection of the parts.
            // The same value is stored in intersection and, when a third part is given, in
            // thirdPartIntersection.
            intersectPoint = new Point(virtualP);
            intersection = intersectPoint;

            if (thirdPart != null)
                thirdPartIntersection = new Point(virtualP);
        }

        /// <summary>
        /// Begins a work plane at intersectPoint with global X and Y directions. newOrigin is that
        /// plane's origin (0, 0, 0) moved in Z by topOffsetVal, and it is registered with the plane
        /// before End. For example, topOffsetVal 50 with the slab below Z 0 gives (0, 0, -50).
        /// </summary>
        public void MoveCoordSystem(Part wall, Part slab, Point intersectPoint, out Point newOrigin)
        {
            CoordinateSystem coordWall = new CoordinateSystem((new Point(intersectPoint)), new Vector(1000, 0, 0), new Vector(0, 1000, 0));

            intersection = intersectPoint;

            SetPlane coordPlane = new SetPlane(model);
            coordPlane.Begin(coordWall);
            coordWall = new CoordinateSystem(new Point(0, 0, 0), new Vector(1000, 0, 0), new Vector(0, 1000, 0));
            newOrigin = coordWall.Origin;
            CorrectZForNewOrigin(wall, slab, ref newOrigin);
            coordPlane.AddPoints(new Point[] { newOrigin });
            coordPlane.End();
        }

        /// <summary>
        /// Moves newOrigin by topOffsetVal towards the side of Z 0 where IsSlabInMinusZ places the
        /// slab: down when it reports true, up otherwise. wall is not used for the result.
        /// </summary>
        private void CorrectZForNewOrigin(Part wall, Part slab, ref Point newOrigin)
        {
            bool isSlabInMinusZ = IsSlabInMinusZ(slab);
            Solid wSol = wall.GetSolid();

            if (isSlabInMinusZ)
            {
                newOrigin.Z -= data.topOffsetVal;
            }
            else
            {
                newOrigin.Z += data.topOffsetVal;
            }
        }

        /// <summary>
        /// Fills the shared position lists. X values come from the chosen location system, the
        /// start and end offsets, and the extra and equal spacings. Z values are the levels of the
        /// one to three distribution lines. Y is 0 here and is replaced with detOff by most
        /// creation paths.
        /// </summary>
        public void ComputeAnchorDistributionInX(Part wall, Part slab)
        {
            double wMinX, wMaxX, wMidX, sWidth, wWidth, sMidX;
            double zObtHelp1, zObtHelp2, zObtOff = 0;

            // The first line lies at Z = -jointDisVal. distribLineOffset gives the step to the
            // second line and then on to the third, and LayoutConstants.bs replaces any missing
            // step. For example, jointDisVal 100 with offsets 50 and 30 and distribLineNumber 2
            // gives Z -100, -50 and -20.
            zObtHelp1 = data.jointDisVal * -1;
            zObtHelp2 = 0;
            if (data.distribLineNumber > 0)
            {
                zObtHelp2 = zObtHelp1 + LayoutConstants.bs;

                List<double> valueIn;
                valueIn = new List<double>();
                // ret is the number of values parsed from distribLineOffset. With none, both steps
                // fall back to bs; with one, only the step to the third line falls back.
                int ret = Input.ParseFloatList(data.distribLineOffset, ref valueIn);

                if (ret > 0)
                {
                    zObtHelp2 = zObtHelp1 + valueIn[0];
                    if (data.distribLineNumber == 2)
                    {
                        if (ret >= 2)
                            zObtOff = zObtHelp2 + valueIn[1];
                        else
                            zObtOff = zObtHelp2 + LayoutConstants.bs;
                    }
                }
                else
                {
                    if (data.distribLineNumber == 2)
                        zObtOff = zObtHelp2 + LayoutConstants.bs;
                }
            }

            Solid wSolid = wall.GetSolid();
            Solid sSolid = slab.GetSolid();
            // The wall's X extent and middle are taken from its solid's box in the current
            // coordinates.
            wMinX = wSolid.MinimumPoint.X;
            wMaxX = wSolid.MaximumPoint.X;
            wMidX = (wSolid.MinimumPoint.X + wSolid.MaximumPoint.X) / 2;

            // The slab's box corners are taken inside a plane begun from the slab's own coordinate
            // system and registered with it, then read after End as the slab's X extent. Their X
            // order is not fixed, which is why the next step sorts them.
            SetPlane cPlane = new SetPlane(model);
            ModelObject[] mo1 = new ModelObject[] { slab };
            cPlane.AddModelObjects(mo1);
            cPlane.Begin(slab.GetCoordinateSystem());

            slab.Select();
            Solid sSolid2 = slab.GetSolid();
            Point pMin2 = sSolid2.MinimumPoint;
            Point pMax2 = sSolid2.MaximumPoint;
            cPlane.AddPoints(new Point[] { pMax2, pMin2 });
            cPlane.End();

            // sMidX ends up holding the smaller slab X and wWidth the larger one, and sWidth is
            // their average. For example, X values 3000 and -200 give sMidX -200, wWidth 3000,
            // sWidth 1400 and slabLengthX 3200.
            if (Compare.LT(pMax2.X, pMin2.X))
            {
                sMidX = pMax2.X;
                wWidth = pMin2.X;
            }
            else
            {
                sMidX = pMin2.X;
                wWidth = pMax2.X;
            }

            sWidth = (sMidX + wWidth) / 2;
            wallLengthX = Math.Abs(wMaxX - wMinX);
            slabLengthX = Math.Abs(wWidth - sMidX);

            // Only the first bl extra start distances are summed and used. A sum below 0.1,
            // including a negative one, drops them all. For example, the values 100 and 150 give
            // extraStartCount 2 and extraStartSum 250.
            extraStartCount = Input.ParseFloatList(data.extraDistStart, ref extraStartDistances);
            extraStartSum = 0;
            for (int x = 0; x < Math.Min(extraStartCount, LayoutConstants.bl); x++)
            {
                extraStartSum += extraStartDistances[x];
            }
            if (extraStartCount > LayoutConstants.bl)
                extraStartCount = LayoutConstants.bl;

            if (extraStartSum < 0.1)
            {
                extraStartSum = 0;
                extraStartCount = 0;
            }

            // The number of extra details is clamped to 0..bl, written back to data, because it
            // sizes writes into spacings, which holds 3·bl + 2 slots.
            if (data.numberExtraDet < 0)
                data.numberExtraDet = 0;
            else if (data.numberExtraDet > LayoutConstants.bl)
                data.numberExtraDet = LayoutConstants.bl;

            // Extra end distances follow the same rules as the start ones: at most bl are used,
            // and a sum below 0.1 clears both the count and the sum.
            extraEndCount = Input.ParseFloatList(data.extraDistEnd, ref extraEndDistances);
            extraEndSum = 0;
            for (int x = 0; x < Math.Min(extraEndCount, LayoutConstants.bl); x++)
            {
                extraEndSum += extraEndDistances[x];
            }
            if (extraEndCount > LayoutConstants.bl)
                extraEndCount = LayoutConstants.bl;

            if (extraEndSum < 0.1)
            {
                extraEndSum = 0;
                extraEndCount = 0;
            }

            double logStart, logEnd;

            // locationSystem picks the span for the positions. 0 is the overlap of the wall and
            // slab X ranges, 1 the wall, 2 the slab, 3 wall minimum to slab maximum, and 4 slab
            // minimum to wall maximum. 5 and 6 are a span of distStart + distEnd around the wall
            // or slab middle. distStart is rewritten as the absolute start X. Any other value
            // leaves distributionLength at its field value and distStart unchanged.
            if (data.locationSystem == 0)
            {
                // Example for system 0: a wall from 0 to 4000, a slab from -200 to 3000, and
                // distStart and distEnd of 100 give logStart 0, logEnd 3000, distributionLength
                // 2800 and a new distStart of 100.
                if (sMidX > wMinX)
                    logStart = sMidX;
                else
                    logStart = wMinX;

                if (wWidth < wMaxX)
                    logEnd = wWidth;
                else
                    logEnd = wMaxX;

                // When the ranges do not overlap, logEnd falls below logStart. The swap keeps the
                // length positive, so the gap between the parts becomes the span. For example, a
                // wall from 0 to 1000 and a slab from 2000 to 3000 give the span 1000 to 2000.
                if (logEnd < logStart)
                {
                    double logTs = logEnd;
                    logEnd = logStart;
                    logStart = logTs;
                }

                distributionLength = Math.Abs(logEnd - logStart) - data.distStart - data.distEnd;
                data.distStart = logStart + data.distStart;
            }
            else if (data.locationSystem == 1)
            {
                distributionLength = wallLengthX - data.distStart - data.distEnd;
                data.distStart = data.distStart + wMinX;
            }
            else if (data.locationSystem == 2)
            {
                distributionLength = slabLengthX - data.distStart - data.distEnd;
                data.distStart = data.distStart + sMidX;
            }
            else if (data.locationSystem == 3)
            {
                distributionLength = wWidth - wMinX - data.distStart - data.distEnd;
                data.distStart = data.distStart + wMinX;
            }
            else if (data.locationSystem == 4)
            {
                distributionLength = wMaxX - sMidX - data.distStart - data.distEnd;
                data.distStart = sMidX + data.distStart;
            }
            else if (data.locationSystem == 5)
            {
                // Here distStart and distEnd are the lengths on either side of the middle.
                // distStart 500 and distEnd 300 around a wall middle of 2000 give a span of 800
                // starting at 1500.
                distributionLength = data.distStart + data.distEnd;
                data.distStart = wMidX - data.distStart;
            }
            else if (data.locationSystem == 6)
            {
                distributionLength = data.distStart + data.distEnd;
                data.distStart = sWidth - data.distStart;
            }

            // The equal gap splits whatever the extra distances leave into numberExtraDet + 1
            // parts. Continuing the example, 2800 - 250 - 0 with numberExtraDet 3 gives freeLength
            // 2550 and spacing 637.5.
            freeLength = distributionLength - extraStartSum - extraEndSum;
            spacing = freeLength / (data.numberExtraDet + 1);

            // spacings[1] briefly holds the whole span so that endPoints can place the far end at
            // start + span. It is overwritten below, either by the first extra distance or by the
            // first equal gap.
            spacingCount = 2;
            spacings[0] = data.distStart;
            spacings[1] = distributionLength;

            // leftRight 0 keeps both ends, 2 only the start end and 1 only the far end. Each end
            // gets one point per distribution line.
            if (data.leftRight == 0 || data.leftRight == 2)
            {
                endPoints.Add(new Point(spacings[0], 0, zObtHelp1));
                if (data.distribLineNumber > 0)
                {
                    endPoints.Add(new Point(spacings[0], 0, zObtHelp2));
                    if (data.distribLineNumber == 2)
                    {
                        endPoints.Add(new Point(spacings[0], 0, zObtOff));
                    }
                }
            }
            if (data.leftRight == 0 || data.leftRight == 1)
            {
                endPoints.Add(new Point(spacings[0] + spacings[1], 0, zObtHelp1));
                if (data.distribLineNumber > 0)
                {
                    endPoints.Add(new Point(spacings[0] + spacings[1], 0, zObtHelp2));
                    if (data.distribLineNumber == 2)
                    {
                        endPoints.Add(new Point(spacings[0] + spacings[1], 0, zObtOff));
                    }
                }
            }

            // The mid points sit at the slab's middle X, independent of the span and the location
            // system.
            midPoint = new Point((sMidX + wWidth) / 2, 0, zObtHelp1);
            if (data.distribLineNumber > 0)
            {
                midPointSecond = new Point((sMidX + wWidth) / 2, 0, zObtHelp2);
                if (data.distribLineNumber == 2)
                {
                    midPointThird = new Point((sMidX + wWidth) / 2, 0, zObtOff);
                }
            }

            // Extra start distances overwrite the slots from 1 onward, and the equal gaps then
            // begin at slot spacingCount - 1. With two extra start distances and numberExtraDet 3,
            // slots 3 to 6 receive 637.5 and spacingCount becomes 7. The running sum then ends at
            // start + 250 + 4·637.5 = start + 2800, the far end.
            if (extraStartSum > 0)
            {
                for (int r = 0; r < extraStartCount; r++)
                {
                    spacings[r + 1] = extraStartDistances[r];
                }
                spacingCount += extraStartCount;
            }

            if (data.numberExtraDet > 0)
            {
                for (int i = 0; i < (data.numberExtraDet + 1); i++)
                {
                    spacings[(spacingCount - 1) + i] = spacing;
                }

                spacingCount += data.numberExtraDet;
            }
            else
            {
                // With no extra details, the single equal gap, which is the whole free length,
                // goes into the last slot. With no extra distances either, the result is just the
                // start and the far end.
                spacings[(spacingCount - 1)] = spacing;
            }
            // Extra end distances go after the equal gaps. The equal gaps end at start +
            // distributionLength - extraEndSum, so the last position still lands on the far end.
            if (extraEndSum > 0)
            {
                for (int f = 0; f < extraEndCount; f++)
                {
                    spacings[spacingCount + f] = extraEndDistances[f];
                }

                spacingCount += extraEndCount;
            }

            double g1 = 0;

            // innerPoints are all the running sums except the first (the start) and the last (the
            // far end), each added once per line.
            for (int d = 0; d < spacingCount; d++)
            {
                g1 += spacings[d];
                if (d != 0 && d != spacingCount - 1)
                {
                    innerPoints.Add(new Point(g1, 0, zObtHelp1));
                    if (data.distribLineNumber > 0)
                    {
                        innerPoints.Add(new Point(g1, 0, zObtHelp2));
                        if (data.distribLineNumber == 2)
                        {
                            innerPoints.Add(new Point(g1, 0, zObtOff));
                        }
                    }
                }
            }

            // leftRight 1 drops the last slot, so distributionPoints stop before the far end.
            // leftRight 2 merges the first two slots and shifts the rest down, so the list starts
            // at the first position after the start. For example, the slots start, 250, 637.5
            // become start + 250, 637.5.
            if (data.leftRight == 1)
            {
                spacingCount--;
            }

            if (data.leftRight == 2)
            {
                spacings[0] = spacings[0] + spacings[1];
                for (int e = 1; e < spacingCount - 1; e++)
                {
                    spacings[e] = spacings[e + 1];
                }
                spacingCount--;
            }

            // distributionPoints are the running sums of the remaining slots, interleaved per line
            // like the other lists.
            g1 = 0;
            for (int cc = 0; cc < spacingCount; cc++)
            {
                g1 += spacings[cc];
                distributionPoints.Add(new Point(g1, 0, zObtHelp1));
                if (data.distribLineNumber > 0)
                {
                    distributionPoints.Add(new Point(g1, 0, zObtHelp2));
                    if (data.distribLineNumber == 2)
                    {
                        distributionPoints.Add(new Point(g1, 0, zObtOff));
                    }
                }
            }

            if (data.interSwitch == 1) // intersecting lines switch
            {
                UI.DrawLine(new Point(slabSideLineBeam.StartPoint.X, 0, 0), new Point(slabSideLineBeam.EndPoint.X, 0, 0));
            }

            // Each line is drawn from its first to its last entry. Because the lines are
            // interleaved, line k starts at index k and ends at Count - (lines - k); with three
            // lines, the first runs from index 0 to Count - 3.
            if (data.distriSwitch == 1) // distribution lines switch
            {
                if (data.distribLineNumber == 0)
                {
                    UI.DrawLine(distributionPoints[0], distributionPoints[(distributionPoints.Count - 1)], UI.black);
                }
                else if (data.distribLineNumber == 1)
                {
                    UI.DrawLine(distributionPoints[0], distributionPoints[(distributionPoints.Count - 2)], UI.black);
                    UI.DrawLine(distributionPoints[1], distributionPoints[(distributionPoints.Count - 1)], UI.black);
                }
                else
                {
                    UI.DrawLine(distributionPoints[0], distributionPoints[(distributionPoints.Count - 3)], UI.black);
                    UI.DrawLine(distributionPoints[1], distributionPoints[(distributionPoints.Count - 2)], UI.black);
                    UI.DrawLine(distributionPoints[2], distributionPoints[(distributionPoints.Count - 1)], UI.black);
                }
            }

            // Listed distances are absolute X values, kept only when they lie strictly between the
            // slab's X extents. Unlike the distribution, they are not offset by distStart, and a
            // value equal to an extent is dropped.
            List<double> sideOne = new List<double>();
            List<double> sideTwo = new List<double>();
            Input.ParseFloatList(data.distanceList1, ref sideOne);
            Input.ParseFloatList(data.distanceList2, ref sideTwo);

            for (int h = 0; h < sideOne.Count; h++)
            {
                double num1 = sideOne[h];

                if (sMidX < num1 && num1 < wWidth)
                {
                    distanceList1Points.Add(new Point(num1, 0, zObtHelp1));
                    if (data.distribLineNumber > 0)
                    {
                        distanceList1Points.Add(new Point(num1, 0, zObtHelp2));
                        if (data.distribLineNumber == 2)
                        {
                            distanceList1Points.Add(new Point(num1, 0, zObtOff));
                        }
                    }
                }
            }

            for (int i = 0; i < sideTwo.Count; i++)
            {
                double cNum1 = sideTwo[i];
                if (sMidX < cNum1 && cNum1 < wWidth)
                {
                    distanceList2Points.Add(new Point(cNum1, 0, zObtHelp1));
                    if (data.distribLineNumber > 0)
                    {
                        distanceList2Points.Add(new Point(cNum1, 0, zObtHelp2));
                        if (data.distribLineNumber == 2)
                        {
                            distanceList2Points.Add(new Point(cNum1, 0, zObtOff));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Inserts details for each of the cd rows that has a create position, a name and a
        /// connect-to value other than 3. Each row picks a point list, sets Y to detOff and inserts
        /// one detail or component per point, using the row's up vector and attribute file.
        /// Failures are reported on the prompt line and the loop continues.
        /// </summary>
        public void CreateCCPDetails(Part wall, Part slab, Part thirdPart, CoordinateSystem coordWall)
        {
            // Temporary beam from the origin along X. After it is reselected under the current
            // plane, its start Z is passed as an attribute for columns, panels and non-beam parts.
            // It is deleted after all rows.
            Beam tempBeam = new Beam(new Point(0, 0, 0), new Point(100, 0, 0));
            tempBeam.Class = StringResources.GetString(27294);
            tempBeam.Profile.ProfileString = StringResources.GetString(27196);
            tempBeam.Insert();
            SetPlane cPlane = new SetPlane(model);

            for (int r = 0; r < LayoutConstants.cd; r++)
            {
                if (data.ccpdCreatePos[r] != 0 && data.ccpdName[r].Length > 0 && data.ccpdConTo[r] != 3)
                {
                    // A non-zero vertical position begins a work plane at the base point from
                    // adVertCalcOffset, with global X and Y directions. The matching End comes at
                    // the end of the same row.
                    if (data.ccpdVer[r] != 0)
                    {
                        Point basePoint = new Point();

                        double rd = data.ccpdCbVerRot[r];
                        adVertCalcOffset(wall, slab, ref basePoint, rd, data.ccpdVer[r], coordWall);

                        cPlane.Begin(basePoint, new Vector(1000, 0, 0), new Vector(0, 1000, 0));
                    }

                    // connect-to 0 uses the wall, 1 the slab and 2 the third part, falling back to
                    // the wall when no third part was given.
                    Part pBeam = wall;
                    switch (data.ccpdConTo[r])
                    {
                        case 0:
                            break;
                        case 1:
                            pBeam = slab;
                            break;
                        case 2:
                            if (thirdPart != null)
                                pBeam = thirdPart;
                            break;
                    }

                    List<Point> pDetList = new List<Point>();
                    pBeam.Select();
                    Solid ot2 = pBeam.GetSolid();
                    double detOff = 0;
                    // detOff is the Y of the target part's box minimum, middle or maximum (pos 0,
                    // 1 or any other value) minus the row's horizontal offset. For example, a box
                    // from Y -100 to 100 with pos 1 and offset 20 gives -20.
                    if (data.ccpdPos[r] == 0)
                    {
                        detOff = ot2.MinimumPoint.Y - data.ccpdHOffset[r];
                    }
                    else if (data.ccpdPos[r] == 1)
                    {
                        detOff = (ot2.MaximumPoint.Y + ot2.MinimumPoint.Y) / 2 - data.ccpdHOffset[r];
                    }
                    else
                    {
                        detOff = ot2.MaximumPoint.Y - data.ccpdHOffset[r];
                    }

                    // Create position 1 uses every distribution position, 2 the mid points, 3 the
                    // ends, 5 and 6 the listed distances, and any other value the inner positions.
                    // The listed-distance points are added as they are, so their Y stays 0 instead
                    // of detOff.
                    if (data.ccpdCreatePos[r] == 1)
                    {
                        for (int i = 0; i < distributionPoints.Count; i++)
                        {
                            pDetList.Add(new Point(distributionPoints[i].X, detOff, distributionPoints[i].Z));
                        }
                    }
                    else if (data.ccpdCreatePos[r] == 2)
                    {
                        pDetList.Add(new Point(midPoint.X, detOff, midPoint.Z));
                        if (data.distribLineNumber > 0)
                        {
                            pDetList.Add(new Point(midPointSecond.X, detOff, midPointSecond.Z));
                            if (data.distribLineNumber == 2)
                            {
                                pDetList.Add(new Point(midPointThird.X, detOff, midPointThird.Z));
                            }
                        }
                    }
                    else if (data.ccpdCreatePos[r] == 3)
                    {
                        for (int i = 0; i < endPoints.Count; i++)
                        {
                            pDetList.Add(new Point(endPoints[i].X, detOff, endPoints[i].Z));
                        }
                    }
                    else if (data.ccpdCreatePos[r] == 5)
                    {
                        pDetList.AddRange(distanceList1Points);
                    }
                    else if (data.ccpdCreatePos[r] == 6)
                    {
                        pDetList.AddRange(distanceList2Points);
                    }
                    else
                    {
                        for (int i = 0; i < innerPoints.Count; i++)
                        {
                            pDetList.Add(new Point(innerPoints[i].X, detOff, innerPoints[i].Z));
                        }
                    }

                    for (int i = 0; i < pDetList.Count; i++)
                    {
                        // The current transformation plane is saved for each point and restored
                        // after the insert. This keeps the per-point plane set for connect-to 0
                        // from carrying over into the next point or row.
                        WorkPlaneHandler wph = model.GetWorkPlaneHandler();
                        TransformationPlane orig = wph.GetCurrentTransformationPlane();

                        // For the wall, the plane moves to the point's X and to the middle Y and Z
                        // of the wall box as read before the move, with global X and Y directions.
                        if (data.ccpdConTo[r] == 0)
                        {
                            pBeam.Select();
                            Solid soa1 = pBeam.GetSolid();
                            Point pPoint = new Point(pDetList[i].X, (soa1.MaximumPoint.Y + soa1.MinimumPoint.Y) / 2, (soa1.MaximumPoint.Z + soa1.MinimumPoint.Z) / 2);
                            TransformationPlane tPlane = new TransformationPlane(pPoint, new Vector(1000, 0, 0), new Vector(0, 1000, 0));
                            wph.SetCurrentTransformationPlane(tPlane);
                        }
                        // Orientation maps to the up vector: 4 gives +X, 3 -X, 6 -Y, 1 +Z and 2
                        // -Z, while 0, 5 or any other value gives +Y.
                        Vector sp = new Vector(0, 1000, 0);
                        if (data.ccpdOrientation[r] != 0)
                        {
                            if (data.ccpdOrientation[r] == 4)
                                sp = new Vector(1000, 0, 0);
                            else if (data.ccpdOrientation[r] == 3)
                                sp = new Vector(-1000, 0, 0);
                            else if (data.ccpdOrientation[r] == 5)
                                sp = new Vector(0, 1000, 0);
                            else if (data.ccpdOrientation[r] == 6)
                                sp = new Vector(0, -1000, 0);
                            else if (data.ccpdOrientation[r] == 1)
                                sp = new Vector(0, 0, 1000);
                            else if (data.ccpdOrientation[r] == 2)
                                sp = new Vector(0, 0, -1000);
                        }

                        // A name equal to one particular resource string is inserted through
                        // adModPointDetard as a component, from X and Y only. Any other name must
                        // resolve in the catalog to one of the two accepted type codes; otherwise
                        // only a prompt is shown.
                        if (data.ccpdName[r] == StringResources.GetString(27281))
                        {
                            adModPointDetard(data.ccpdFile[r], pDetList[i].X, pBeam, pDetList[i].Y, data.ccpdName[r]);
                        }
                        else if (IsComponentInType(data.ccpdName[r]))
                        {
                            // A numeric name also sets the detail number. Otherwise the number
                            // stays -1 and the name alone identifies the detail.
                            int newpnum;
                            Detail detail = new Detail();
                            detail.Name = data.ccpdName[r];
                            detail.Number = -1;
                            if (Int32.TryParse(data.ccpdName[r], out newpnum))
                                detail.Number = newpnum;
                            detail.LoadAttributesFromFile(data.ccpdFile[r]);
                            detail.PositionType = PositionTypeEnum.COLLISION_PLANE;
                            detail.UpVector = sp;
                            detail.SetPrimaryObject(pBeam);
                            detail.SetReferencePoint(pDetList[i]);
                            detail.AutoDirectionType = AutoDirectionTypeEnum.AUTODIR_FROM_ATTRIBUTE_FILE;
                            // For beams other than columns and panels, the two attributes get the
                            // point's Y and X. For every other part they get detOff and the
                            // temporary beam's start Z in the current plane.
                            if (pBeam is Beam && (pBeam as Beam).Type != Beam.BeamTypeEnum.COLUMN && (pBeam as Beam).Type != Beam.BeamTypeEnum.PANEL)
                            {
                                detail.SetAttribute(StringResources.GetString(27323), pDetList[i].Y);
                                detail.SetAttribute(StringResources.GetString(27307), pDetList[i].X);
                            }
                            else
                            {
                                detail.SetAttribute(StringResources.GetString(27323), detOff);
                                tempBeam.Select();
                                detail.SetAttribute(StringResources.GetString(27307), tempBeam.StartPoint.Z);
                            }

                            if (!detail.Insert())
                            {
                                Tekla.Structures.Model.Operations.Operation.DisplayPrompt(localization.GetText(StringResources.GetString(27993)) + detail.Name);
                            }
                        }
                        else
                        {
                            Tekla.Structures.Model.Operations.Operation.DisplayPrompt(localization.GetText(StringResources.GetString(28016)) + StringResources.GetString(27257) + data.ccpdName[r]);
                        }
                        wph.SetCurrentTransformationPlane(orig);
                    }

                    if (data.ccpdVer[r] != 0)
                    {
                        cPlane.End();
                    }
                }
            }
            tempBeam.Delete();
        }

        /// <summary>
        /// Inserts a catalog component with the part as input object and a one-point polygon at
        /// (xser, yser, 0). The number is looked up by name in the full catalog on every call and
        /// is -1 when absent. A failed insert shows a message box rather than the prompt used
        /// elsewhere.
        /// </summary>
        private void adModPointDetard(string detFile, double xser, Part pBeam, double yser, string detName)
        {
            List<ComponentItem> partCom = GetListComp();
            ComponentInput compInput = new ComponentInput();
            Point macP1 = new Point(xser, yser);
            Tekla.Structures.Model.Polygon cPol = new Tekla.Structures.Model.Polygon();
            cPol.Points.Add(macP1);
            compInput.AddInputObject(pBeam);
            compInput.AddInputPolygon(cPol);
            Component com1 = new Component(compInput);
            com1.Name = detName;
            com1.Number = ComNumber(partCom, detName);
            com1.LoadAttributesFromFile(detFile);
            if (!com1.Insert())
            {
                MessageBox.Show(StringResources.GetString(27915));
            }
        }

        /// <summary>
        /// Returns the Number of the first catalog item whose Name equals detName exactly, or -1
        /// when there is none.
        /// </summary>
        private int ComNumber(List<ComponentItem> partCom, string detName)
        {
            int pnum = -1;
            foreach (ComponentItem com1 in partCom)
            {
                if (com1.Name == detName)
                {
                    pnum = com1.Number;
                    break;
                }
            }
            return pnum;
        }

        /// <summary>
        /// Collects every catalog component item. A null Current is skipped, and an exception
        /// thrown while reading Current drops that item without stopping the enumeration.
        /// </summary>
        private List<ComponentItem> GetListComp()
        {
            CatalogHandler catalog = new CatalogHandler();
            ComponentItemEnumerator compIE = catalog.GetComponentItems();
            MaterialItemEnumerator matIE = catalog.GetMaterialItems();
            List<ComponentItem> CompItems = new List<ComponentItem>(compIE.GetSize());
            while (compIE.MoveNext())
            {
                try
                {
                    if (compIE.Current != null) CompItems.Add(compIE.Current);
                }
                catch { }
            }
            return CompItems;
        }

        /// <summary>
        /// Looks up detName in the catalog, by Number when it parses to a positive integer and by
        /// Name otherwise, and reports whether the first match has one of the two accepted type
        /// codes. A name such as "0" or "-5" is matched by Name. With no match the enum keeps its
        /// default value 0, which gives false.
        /// </summary>
        private bool IsComponentInType(string detName)
        {
            ComponentItemEnumerator coIt = new CatalogHandler().GetComponentItems();
            int pnum;
            Int32.TryParse(detName, out pnum);
            ComponentItem.ComponentTypeEnum typeEnum = default(ComponentItem.ComponentTypeEnum);

            while (coIt.MoveNext())
            {
                if (pnum > 0)
                {
                    if (coIt.Current.Number == pnum)
                    {
                        typeEnum = coIt.Current.Type;
                        break;
                    }
                }
                else if (coIt.Current.Name == detName)
                {
                    typeEnum = coIt.Current.Type;
                    break;
                }
            }

            return (int)typeEnum == CUSTOM_COMPONENT_TYPE || (int)typeEnum == CUSTOM_DETAIL_TYPE;
        }

        /// <summary>
        /// Places basePoint on the slab side line. adLeftRightLocalOffset with direction 2 yields
        /// (0, 0, 100), which is rescaled here to length rd, and the side line's ends are ordered
        /// by Z. Position 1 is the low end plus the offset, 2 the middle minus it, and 3 the high
        /// end minus it. For rd 50 and end Z values of 0 and 3000 that gives Z 50, 1450 and 2950.
        /// Other positions leave basePoint at the origin.
        /// </summary>
        private void adVertCalcOffset(Part wall, Part slab, ref Point basePoint, double rd, int adVertPositionCBx, CoordinateSystem coordWall)
        {
            wall.Select();

            Vector offsetVector = null;
            adLeftRightLocalOffset(wall, slab, 2, ref offsetVector, coordWall);
            wall.Select();

            Point lowPoint = slabSideLineBeam.StartPoint;
            Point highPoint = slabSideLineBeam.EndPoint;
            if (lowPoint.Z > highPoint.Z)
            {
                Point tPoint = new Point(highPoint);
                highPoint = new Point(lowPoint);
                lowPoint = new Point(tPoint);
            }

            offsetVector.Normalize(rd);

            if (adVertPositionCBx == 1)
            {
                basePoint.X = lowPoint.X + offsetVector.X;
                basePoint.Y = lowPoint.Y + offsetVector.Y;
                basePoint.Z = lowPoint.Z + offsetVector.Z;
            }
            else if (adVertPositionCBx == 2)
            {
                basePoint.X = (lowPoint.X + highPoint.X) / 2 - offsetVector.X;
                basePoint.Y = (lowPoint.Y + highPoint.Y) / 2 - offsetVector.Y;
                basePoint.Z = (lowPoint.Z + highPoint.Z) / 2 - offsetVector.Z;
            }
            else if (adVertPositionCBx == 3)
            {
                basePoint.X = highPoint.X - offsetVector.X;
                basePoint.Y = highPoint.Y - offsetVector.Y;
                basePoint.Z = highPoint.Z - offsetVector.Z;
            }
        }

        /// <summary>
        /// Deletes both static helper beams. ComputeHelpPoints and ComputeSlabSideBeamForCuts must
        /// both have run first, or Delete is called on a null beam.
        /// </summary>
        public void deleteTempBeam()
        {
            slabSideLineBeam.Delete();
            slabSideBeamForCuts.Delete();
        }

        /// <summary>
        /// Inserts components for each of the ce rows that has a name and a create position. Each
        /// component takes two input positions: the point itself and the point plus a 100-unit
        /// direction. Successful components are recorded with their target part and connection
        /// type. Afterwards their shared sub-assemblies are cleaned up, and every child object is
        /// connected to its target part with one weld.
        /// </summary>
        public void CreateCCPParts(Part wall, Part slab, Part thirdPart, CoordinateSystem coordWall)
        {
            List<Component> modComponents = new List<Component>();
            List<int> modComCon = new List<int>();
            List<Part> modComParts = new List<Part>();

            Point sSolMin = slab.GetSolid().MinimumPoint;
            Point sSolMax = slab.GetSolid().MaximumPoint;

            // A vertical line through the slab box's minimum corner, reaching 5000 below and above
            // the slab. The wall solid is intersected with it when a row's vertical offset equals
            // int.MinValue.
            Point p1 = new Point(sSolMin.X, sSolMin.Y, sSolMin.Z - 5000); // - dist to down
            Point p2 = new Point(sSolMin.X, sSolMin.Y, sSolMax.Z + 5000); // + dist to up

            SetPlane cPlane = new SetPlane(model);
            for (int index = 0; index < LayoutConstants.ce; index++)
            {
                int textLength = data.ccppName[index].Length;
                if (textLength > 0)
                {
                    int positionCBx = data.ccppCreatePos[index];

                    if (positionCBx != 0)
                    {
                        if (data.ccppVer[index] != 0)
                        {
                            Point basePoint = new Point();
                            double rd = data.ccppCbVerRot[index];
                            // An offset of int.MinValue means it is derived from the wall hits.
                            // Position 1 uses the distance between the last two hits, 2 the
                            // negated Z of the second-to-last hit, and 3 the distance from the
                            // first hit to the second-to-last. With fewer than two hits, the
                            // stored offset is reset to 0 in data and 0 is used.
                            if (Compare.EQ(rd, int.MinValue))
                            {
                                ArrayList cp = wall.GetSolid().Intersect(p2, p1);
                                if (cp.Count > 1)
                                {
                                    if (data.ccppVer[index] == 1)
                                        rd = Distance.PointToPoint((cp[cp.Count - 1] as Point), (cp[cp.Count - 2] as Point));
                                    else if (data.ccppVer[index] == 2)
                                        rd = 0 - (cp[cp.Count - 2] as Point).Z;
                                    else if (data.ccppVer[index] == 3)
                                        rd = Distance.PointToPoint((cp[0] as Point), (cp[cp.Count - 2] as Point));
                                }
                                else
                                {
                                    data.ccppCbVerRot[index] = 0;
                                    rd = data.ccppCbVerRot[index];
                                }
                            }
                            adVertCalcOffset(wall, slab, ref basePoint, rd, data.ccppVer[index], coordWall);
                            cPlane.Begin(basePoint, new Vector(1000, 0, 0), new Vector(0, 1000, 0));
                        }

                        Part pBeam = wall;
                        int conType = data.ccppConTo[index];
                        switch (conType)
                        {
                            case 0:
                                break;
                            case 1:
                                pBeam = slab;
                                break;
                            case 2:
                                if (thirdPart != null)
                                    pBeam = thirdPart;
                                break;
                        }

                        List<Point> pDetList = new List<Point>();
                        // detOff always comes from the slab box here, whatever part the row
                        // connects to. CreateCCPDetails, by contrast, uses the target part's box.
                        Solid ot = slab.GetSolid();
                        double detOff = 0;
                        if (data.ccppPos[index] == 0)
                        {
                            detOff = ot.MinimumPoint.Y - data.ccppHOffset[index];
                        }
                        else if (data.ccppPos[index] == 1)
                        {
                            detOff = (ot.MaximumPoint.Y + ot.MinimumPoint.Y) / 2 - data.ccppHOffset[index];
                        }
                        else
                        {
                            detOff = ot.MaximumPoint.Y - data.ccppHOffset[index];
                        }

                        // vp is the row's direction from adLeftRightLocalOffset, of length 100.
                        // vp2 starts as a copy and becomes the mirror direction when mirroring is
                        // on.
                        Vector vp = null;
                        adLeftRightLocalOffset(wall, slab, data.ccppDirection[index], ref vp, coordWall);
                        Vector vp2 = new Vector(vp);
                        if (data.mirrorCcpp[index] == 1)
                        {
                            adLeftRightLocalOffset(wall, slab, data.mirrorDirCcpp[index], ref vp2, coordWall);
                        }

                        if (data.ccppCreatePos[index] == 1)
                        {
                            for (int i = 0; i < distributionPoints.Count; i++)
                            {
                                pDetList.Add(new Point(distributionPoints[i].X, detOff, distributionPoints[i].Z));
                            }
                        }
                        else if (data.ccppCreatePos[index] == 2)
                        {
                            pDetList.Add(new Point(midPoint.X, detOff, midPoint.Z));
                            if (data.distribLineNumber > 0)
                            {
                                pDetList.Add(new Point(midPointSecond.X, detOff, midPointSecond.Z));
                                if (data.distribLineNumber == 2)
                                {
                                    pDetList.Add(new Point(midPointThird.X, detOff, midPointThird.Z));
                                }
                            }
                        }
                        else if (data.ccppCreatePos[index] == 3)
                        {
                            for (int i = 0; i < endPoints.Count; i++)
                            {
                                pDetList.Add(new Point(endPoints[i].X, detOff, endPoints[i].Z));
                            }
                        }
                        else if (data.ccppCreatePos[index] == 5)
                        {
                            pDetList.AddRange(distanceList1Points);
                        }
                        else if (data.ccppCreatePos[index] == 6)
                        {
                            pDetList.AddRange(distanceList2Points);
                        }
                        else
                        {
                            for (int i = 0; i < innerPoints.Count; i++)
                            {
                                pDetList.Add(new Point(innerPoints[i].X, detOff, innerPoints[i].Z));
                            }
                        }

                        for (int i = 0; i < pDetList.Count; i++)
                        {
                            ComponentInput cInput = new ComponentInput();
                            bool isInputVectorS = true;
                            cInput.AddOneInputPosition(pDetList[i]);
                            // The last line of each interleaved group, meaning an index i where i
                            // modulo (distribLineNumber + 1) equals distribLineNumber, takes the
                            // vp2 direction. With three lines, indexes 2, 5 and 8 use vp2; with a
                            // single line (distribLineNumber 0) none do.
                            if (data.distribLineNumber > 0 && i != 0 && i % (data.distribLineNumber + 1) == data.distribLineNumber)
                            {
                                cInput.AddOneInputPosition(pDetList[i] + vp2);
                                isInputVectorS = false;
                            }
                            if (isInputVectorS)
                                cInput.AddOneInputPosition(pDetList[i] + vp);

                            Component modi = new Component();
                            modi.Name = data.ccppName[index];
                            modi.Number = -1;
                            modi.LoadAttributesFromFile(data.ccppFile[index]);
                            // One attribute is forced to 0. The rotation choice 0 to 3 becomes 0,
                            // 90, 180 or 270 degrees on another attribute; mirrored points use the
                            // mirror rotation, and any other choice leaves the file's value.
                            modi.SetAttribute(StringResources.GetString(27946), 0);

                            int nRot = data.ccppRotation[index];
                            if (data.mirrorCcpp[index] == 1 && isInputVectorS == false)
                                nRot = data.mirrorRotCcpp[index];

                            if (nRot == 0)
                            {
                                modi.SetAttribute(StringResources.GetString(27939), 0.0);
                            }
                            else if (nRot == 1)
                            {
                                modi.SetAttribute(StringResources.GetString(27939), 90.0);
                            }
                            else if (nRot == 2)
                            {
                                modi.SetAttribute(StringResources.GetString(27939), 180.0);
                            }
                            else if (nRot == 3)
                            {
                                modi.SetAttribute(StringResources.GetString(27939), 270.0);
                            }

                            modi.SetComponentInput(cInput);
                            if (!modi.Insert())
                            {
                                Tekla.Structures.Model.Operations.Operation.DisplayPrompt(localization.GetText(StringResources.GetString(28125)) + modi.Name);
                            }
                            else
                            {
                                // The three lists grow together, so index i in each refers to the
                                // same inserted component.
                                modComponents.Add(modi);
                                modComCon.Add(data.ccppConnection[index]);
                                modComParts.Add(pBeam);
                            }
                        }

                        if (data.ccppVer[index] != 0)
                            cPlane.End();
                    }
                }
            }

            // Weld settings come from the first entry built from data's weld structure list, or
            // from a default Weld when that list is empty.
            cleanupBoltSW(modComponents);
            List<pelnovel.Connection.weldStructureData> sData = data.GetWeldStructureList();
            List<Weld> pWelds = pelnovel.Connection.GetWeldList(ref sData);
            Weld pWeld = new Weld();
            if (pWelds.Count > 0)
                pWeld = pWelds[0];

            // Each child of each inserted component is connected to the part recorded for that
            // component, using the recorded connection type.
            for (int i = 0; i < modComponents.Count; i++)
            {
                ModelObjectEnumerator moE = modComponents[i].GetChildren();
                while (moE.MoveNext())
                {
                    pelnovel.Connection.ConnectPartToPart(modComParts[i], moE.Current, (Constants.ConnectionType)modComCon[i], pWeld);
                }
            }
        }

        /// <summary>
        /// For every ordered pair of distinct components, collects the Part children of each and
        /// calls the two-part cleanup in both directions for every pair of parts. Each component
        /// pair is therefore visited twice and each part pair handled four times, so the cost grows
        /// with the square of the component count times the square of the part count.
        /// </summary>
        private void cleanupBoltSW(List<Component> detList)
        {
            for (int i = 0; i < detList.Count; i++)
            {
                for (int j = 0; j < detList.Count; j++)
                {
                    if (i == j)
                        continue;

                    ModelObjectEnumerator firstChildren = detList[i].GetChildren();
                    firstChildren.Reset();
                    ArrayList firstParts = new ArrayList();
                    while (firstChildren.MoveNext())
                    {
                        Part part = firstChildren.Current as Part;
                        if (part != null)
                            firstParts.Add(part);
                    }

                    ModelObjectEnumerator secondChildren = detList[j].GetChildren();
                    secondChildren.Reset();
                    ArrayList secondParts = new ArrayList();
                    while (secondChildren.MoveNext())
                    {
                        Part part = secondChildren.Current as Part;
                        if (part != null)
                            secondParts.Add(part);
                    }

                    for (int a = 0; a < firstParts.Count; a++)
                    {
                        for (int b = 0; b < secondParts.Count; b++)
                        {
                            cleanupBoltSW(firstParts[a] as Part, secondParts[b] as Part);
                            cleanupBoltSW(secondParts[b] as Part, firstParts[a] as Part);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes from pa's assembly every sub-assembly whose main part has pb's identifier. The
        /// assembly is then saved with Modify, even when nothing was removed.
        /// </summary>
        void cleanupBoltSW(Part pa, Part pb)
        {
            Assembly bolt1 = pa.GetAssembly();
            ArrayList bolt3 = bolt1.GetSubAssemblies();
            for (int i = 0; i < bolt3.Count; i++)
            {
                Assembly bolt4 = bolt3[i] as Assembly;
                int bid1 = bolt4.GetMainPart().Identifier.ID;
                int bid2 = pb.Identifier.ID;
                if (bid1 == bid2)
                {
                    bolt1.Remove(bolt4);
                }
            }
            bolt1.Modify();
        }

        /// <summary>
        /// Inserts one Brep part per point for each of the cg rows that has a create position; no
        /// name is needed. The start is the point and the end is the point plus the row or mirror
        /// direction. Profile, material, name, class, numbering and rotation all come from the row.
        /// The inserted parts are then connected to their target part with the first weld.
        /// </summary>
        public void CreateItems(Part wall, Part slab, Part thirdPart, CoordinateSystem coordWall)
        {
            List<Brep> pBreps = new List<Brep>();
            List<Part> pModComPart = new List<Part>();
            List<int> pModCon = new List<int>();
            Point sSolMin = slab.GetSolid().MinimumPoint;
            Point sSolMax = slab.GetSolid().MaximumPoint;
            Point p1 = new Point(sSolMin.X, sSolMin.Y, sSolMin.Z - 5000); // - dist to down
            Point p2 = new Point(sSolMin.X, sSolMin.Y, sSolMax.Z + 5000); // + dist to up

            SetPlane cPlane = new SetPlane(model);
            for (int index = 0; index < LayoutConstants.cg; index++)
            {
                int positionCBx = data.itemCreatePos[index];
                if (positionCBx == 0)
                    continue;

                if (data.itemVertPos[index] != 0)
                {
                    Point basePoint = new Point();
                    double rd = data.itemVertOffset[index];
                    // The same int.MinValue rule as in CreateCCPParts derives the vertical offset
                    // from the wall hits, and stores 0 back into data when there are fewer than
                    // two hits.
                    if (Compare.EQ(rd, int.MinValue))
                    {
                        ArrayList cp = wall.GetSolid().Intersect(p2, p1);
                        if (cp.Count > 1)
                        {
                            if (data.itemVertPos[index] == 1)
                                rd = Distance.PointToPoint((cp[cp.Count - 1] as Point), (cp[cp.Count - 2] as Point));
                            else if (data.itemVertPos[index] == 2)
                                rd = 0 - (cp[cp.Count - 2] as Point).Z;
                            else if (data.itemVertPos[index] == 3)
                                rd = Distance.PointToPoint((cp[0] as Point), (cp[cp.Count - 2] as Point));
                        }
                        else
                        {
                            data.itemVertOffset[index] = 0;
                            rd = data.itemVertOffset[index];
                        }
                    }

                    adVertCalcOffset(wall, slab, ref basePoint, rd, data.itemVertPos[index], coordWall);
                    cPlane.Begin(basePoint, new Vector(1000, 0, 0), new Vector(0, 1000, 0));
                }

                Part pBeam = wall;
                int conType = data.itemConnectTo[index];
                switch (conType)
                {
                    case 0:
                        break;
                    case 1:
                        pBeam = slab;
                        break;
                    case 2:
                        if (thirdPart != null)
                            pBeam = thirdPart;
                        break;
                }

                List<Point> pDetList = new List<Point>();
                // As in CreateCCPParts, detOff is measured on the slab box regardless of
                // itemConnectTo.
                Solid ot = slab.GetSolid();
                double detOff = 0;
                if (data.itemHorPos[index] == 0)
                {
                    detOff = ot.MinimumPoint.Y - data.itemHorOffset[index];
                }
                else if (data.itemHorPos[index] == 1)
                {
                    detOff = (ot.MaximumPoint.Y + ot.MinimumPoint.Y) / 2 - data.itemHorOffset[index];
                }
                else
                {
                    detOff = ot.MaximumPoint.Y - data.itemHorOffset[index];
                }

                Vector vp = null;
                adLeftRightLocalOffset(wall, slab, data.itemDirection[index], ref vp, coordWall);
                Vector vp2 = new Vector(vp);
                if (data.mirrorItem[index] == 1)
                {
                    adLeftRightLocalOffset(wall, slab, data.mirrorDirItem[index], ref vp2, coordWall);
                }

                if (data.itemCreatePos[index] == 1)
                {
                    for (int i = 0; i < distributionPoints.Count; i++)
                    {
                        pDetList.Add(new Point(distributionPoints[i].X, detOff, distributionPoints[i].Z));
                    }
                }
                else if (data.itemCreatePos[index] == 2)
                {
                    pDetList.Add(new Point(midPoint.X, detOff, midPoint.Z));
                    if (data.distribLineNumber > 0)
                    {
                        pDetList.Add(new Point(midPointSecond.X, detOff, midPointSecond.Z));
                        if (data.distribLineNumber == 2)
                        {
                            pDetList.Add(new Point(midPointThird.X, detOff, midPointThird.Z));
                        }
                    }
                }
                else if (data.itemCreatePos[index] == 3)
                {
                    for (int i = 0; i < endPoints.Count; i++)
                    {
                        pDetList.Add(new Point(endPoints[i].X, detOff, endPoints[i].Z));
                    }
                }
                else if (data.itemCreatePos[index] == 5)
                {
                    pDetList.AddRange(distanceList1Points);
                }
                else if (data.itemCreatePos[index] == 6)
                {
                    pDetList.AddRange(distanceList2Points);
                }
                else
                {
                    for (int i = 0; i < innerPoints.Count; i++)
                    {
                        pDetList.Add(new Point(innerPoints[i].X, detOff, innerPoints[i].Z));
                    }
                }

                for (int d = 0; d < pDetList.Count; d++)
                {
                    bool isInputVectorS = true;

                    Brep beam = new Brep();
                    beam.StartPoint = pDetList[d];
                    // As in CreateCCPParts, the last line of each interleaved group ends along vp2
                    // and, when mirroring is on, uses the mirror rotation.
                    if (data.distribLineNumber > 0 && d != 0 && d % (data.distribLineNumber + 1) == data.distribLineNumber)
                    {
                        beam.EndPoint = pDetList[d] + vp2;
                        isInputVectorS = false;
                    }
                    if (isInputVectorS)
                        beam.EndPoint = pDetList[d] + vp;

                    beam.Profile.ProfileString = data.itemShape[index];
                    beam.Material.MaterialString = data.itemMaterial[index];
                    beam.Name = data.itemName[index];
                    beam.Class = data.itemClass[index];
                    beam.PartNumber.StartNumber = data.itemPartNumber[index];
                    beam.AssemblyNumber.StartNumber = data.itemAssmNumber[index];
                    // Prefixes are set only when they are non-empty, so an empty input keeps the
                    // part's existing prefix. Start numbers are always set.
                    if (data.itemAssmPrefix[index] != "")
                    {
                        beam.AssemblyNumber.Prefix = data.itemAssmPrefix[index];
                    }
                    if (data.itemPartPrefix[index] != "")
                    {
                        beam.PartNumber.Prefix = data.itemPartPrefix[index];
                    }

                    int nRot = data.itemRotation[index];
                    if (data.mirrorItem[index] == 1 && isInputVectorS == false)
                        nRot = data.mirrorRorItem[index];

                    if (nRot == 0)
                    {
                        beam.Position.RotationOffset = 0;
                    }
                    else if (nRot == 1)
                    {
                        beam.Position.RotationOffset = 90;
                    }
                    else if (nRot == 2)
                    {
                        beam.Position.RotationOffset = 180;
                    }
                    else if (nRot == 3)
                    {
                        beam.Position.RotationOffset = 270;
                    }

                    // Only parts whose Insert succeeds are recorded for connecting; a failure
                    // shows the item name on the prompt line.
                    if (beam.Insert())
                    {
                        pBreps.Add(beam);
                        pModComPart.Add(pBeam);
                        pModCon.Add(data.itemConnection[index]);
                    }
                    else
                    {
                        Tekla.Structures.Model.Operations.Operation.DisplayPrompt(localization.GetText(StringResources.GetString(28145)) + data.itemName[index]);
                    }
                }
                if (data.itemVertPos[index] != 0)
                    cPlane.End();
            }

            List<pelnovel.Connection.weldStructureData> sData = data.GetWeldStructureList();
            List<Weld> pWelds = pelnovel.Connection.GetWeldList(ref sData);
            Weld pWeld = new Weld();
            if (pWelds.Count > 0)
                pWeld = pWelds[0];

            for (int i = 0; i < pBreps.Count; i++)
            {
                pelnovel.Connection.ConnectPartToPart(pModComPart[i], pBreps[i], (Constants.ConnectionType)pModCon[i], pWeld);
            }
        }

        /// <summary>
        /// Inserts seams between the wall (primary) and the slab (secondary) for each of the cf
        /// rows that has a name and a create position. The input positions are the point and the
        /// point plus the row direction. There is no mirroring, and the seams are not connected
        /// afterwards.
        /// </summary>
        public void CreateCCPSeams(Part wall, Part slab, CoordinateSystem coordWall)
        {
            List<Component> modComponents = new List<Component>();
            List<int> modComCon = new List<int>();
            List<Beam> modComParts = new List<Beam>();
            SetPlane cPlane = new SetPlane(model);

            for (int index = 0; index < LayoutConstants.cf; index++)
            {
                int textLength = data.ccpsName[index].Length;

                if (textLength > 0)
                {
                    int positionCBx = data.ccpsCreatePos[index];

                    if (positionCBx != 0)
                    {
                        if (data.ccpsVer[index] != 0)
                        {
                            Point basePoint = new Point();
                            double rd = data.ccpsCbVerRot[index];
                            adVertCalcOffset(wall, slab, ref basePoint, rd, data.ccpsVer[index], coordWall);
                            cPlane.Begin(basePoint, new Vector(1000, 0, 0), new Vector(0, 1000, 0));
                        }

                        List<Point> pDetList = new List<Point>();
                        Solid ot = slab.GetSolid();
                        double detOff = 0;
                        if (data.ccpsPos[index] == 0)
                        {
                            detOff = ot.MinimumPoint.Y - data.ccpsHOffset[index];
                        }
                        else if (data.ccpsPos[index] == 1)
                        {
                            detOff = (ot.MaximumPoint.Y + ot.MinimumPoint.Y) / 2 - data.ccpsHOffset[index];
                        }
                        else
                        {
                            detOff = ot.MaximumPoint.Y - data.ccpsHOffset[index];
                        }

                        Vector vp = null;
                        adLeftRightLocalOffset(wall, slab, data.ccpsDirection[index], ref vp, coordWall);
                        if (data.ccpsCreatePos[index] == 1)
                        {
                            for (int i = 0; i < distributionPoints.Count; i++)
                            {
                                pDetList.Add(new Point(distributionPoints[i].X, detOff, distributionPoints[i].Z));
                            }
                        }
                        else if (data.ccpsCreatePos[index] == 2)
                        {
                            pDetList.Add(new Point(midPoint.X, detOff, midPoint.Z));
                            if (data.distribLineNumber > 0)
                            {
                                pDetList.Add(new Point(midPointSecond.X, detOff, midPointSecond.Z));
                                if (data.distribLineNumber == 2)
                                {
                                    pDetList.Add(new Point(midPointThird.X, detOff, midPointThird.Z));
                                }
                            }
                        }
                        else if (data.ccpsCreatePos[index] == 3)
                        {
                            for (int i = 0; i < endPoints.Count; i++)
                            {
                                pDetList.Add(new Point(endPoints[i].X, detOff, endPoints[i].Z));
                            }
                        }
                        else if (data.ccpsCreatePos[index] == 5)
                        {
                            pDetList.AddRange(distanceList1Points);
                        }
                        else if (data.ccpsCreatePos[index] == 6)
                        {
                            pDetList.AddRange(distanceList2Points);
                        }
                        else
                        {
                            for (int i = 0; i < innerPoints.Count; i++)
                            {
                                pDetList.Add(new Point(innerPoints[i].X, detOff, innerPoints[i].Z));
                            }
                        }

                        for (int i = 0; i < pDetList.Count; i++)
                        {
                            Seam sMod = new Seam();
                            sMod.Name = data.ccpsName[index];
                            sMod.Number = -1;
                            sMod.LoadAttributesFromFile(data.ccpsFile[index]);
                            sMod.SetInputPositions(pDetList[i], pDetList[i] + vp);

                            sMod.SetPrimaryObject(wall);
                            sMod.SetSecondaryObject(slab);
                            sMod.AutoPosition = true;
                            // The up vector starts as zero and stays zero for choices outside 0 to
                            // 6. Choice 0 takes the direction from the attribute file; 1 gives +Z,
                            // 2 -Z, 3 -X, 4 +X, 5 +Y and 6 -Y.
                            sMod.UpVector = new Vector(0, 0, 0);
                            if (data.ccpsUpdir[index] == 0)
                            {
                                sMod.AutoDirectionType = AutoDirectionTypeEnum.AUTODIR_FROM_ATTRIBUTE_FILE;
                            }
                            else if (data.ccpsUpdir[index] == 3)
                            {
                                sMod.UpVector = new Vector(-1000, 0, 0);
                            }
                            else if (data.ccpsUpdir[index] == 4)
                            {
                                sMod.UpVector = new Vector(1000, 0, 0);
                            }
                            else if (data.ccpsUpdir[index] == 2)
                            {
                                sMod.UpVector = new Vector(0, 0, -1000);
                            }
                            else if (data.ccpsUpdir[index] == 1)
                            {
                                sMod.UpVector = new Vector(0, 0, 1000);
                            }
                            else if (data.ccpsUpdir[index] == 6)
                            {
                                sMod.UpVector = new Vector(0, -1000, 0);
                            }
                            else if (data.ccpsUpdir[index] == 5)
                            {
                                sMod.UpVector = new Vector(0, 1000, 0);
                            }

                            if (!sMod.Insert())
                            {
                                Tekla.Structures.Model.Operations.Operation.DisplayPrompt(localization.GetText(StringResources.GetString(28042)) + sMod.Name);
                            }
                        }
                        if (data.ccpsVer[index] != 0)
                            cPlane.End();
                    }
                }
            }
        }

        /// <summary>
        /// Inserts up to two joints between the wall and the slab: one by name when ccpjName is
        /// non-empty, and one by number when ccpjNr is positive.
        /// </summary>
        public void CreateCCPJoints(Part wall, Part slab)
        {
            int textLength = data.ccpjName.Length;
            if (textLength > 0)
            {
                CreateJoint(wall, slab, -1, data.ccpjName, data.ccpjRotation1, data.ccpjFile1);
            }

            if (data.ccpjNr > 0)
            {
                // The number is ccpjAppNr · 10000000 + ccpjNr, so ccpjAppNr 3 and ccpjNr 45 give
                // 30000045. A ccpjAppNr of 215 or more makes the product exceed the int range.
                CreateJoint(wall, slab, data.ccpjAppNr * 10000000 + data.ccpjNr, "", data.ccpjRotation2, data.ccpjFile2);
            }
        }

        /// <summary>
        /// Inserts a joint at the middle plane with the wall as primary and the slab as secondary.
        /// The up vector defaults to +Z. Rotation 0 takes the direction from the attribute file,
        /// and 1 to 6 map to +Z, -Z, -X, +X, +Y and -Y. A failed insert is reported on the prompt
        /// line.
        /// </summary>
        public void CreateJoint(Part wall, Part slab, int jointNr, string jointName, int jointRotation, string fileAttr)
        {
            Tekla.Structures.Model.Connection ktoMod = new Tekla.Structures.Model.Connection();
            bool p1 = ktoMod.SetPrimaryObject(wall);
            bool p2 = ktoMod.SetSecondaryObject(slab);
            ktoMod.AutoDirectionType = AutoDirectionTypeEnum.AUTODIR_NA;
            ktoMod.Name = jointName;
            ktoMod.Number = jointNr;
            ktoMod.PositionType = PositionTypeEnum.MIDDLE_PLANE;
            ktoMod.UpVector = new Vector(0, 0, 1000);
            if (jointRotation == 0)
            {
                ktoMod.AutoDirectionType = AutoDirectionTypeEnum.AUTODIR_FROM_ATTRIBUTE_FILE;
            }
            else if (jointRotation == 3)
            {
                ktoMod.UpVector = new Vector(-1000, 0, 0);
            }
            else if (jointRotation == 4)
            {
                ktoMod.UpVector = new Vector(1000, 0, 0);
            }
            else if (jointRotation == 2)
            {
                ktoMod.UpVector = new Vector(0, 0, -1000);
            }
            else if (jointRotation == 1)
            {
                ktoMod.UpVector = new Vector(0, 0, 1000);
            }
            else if (jointRotation == 6)
            {
                ktoMod.UpVector = new Vector(0, -1000, 0);
            }
            else if (jointRotation == 5)
            {
                ktoMod.UpVector = new Vector(0, 1000, 0);
            }
            ktoMod.LoadAttributesFromFile(fileAttr);
            if (!ktoMod.Insert())
            {
                Tekla.Structures.Model.Operations.Operation.DisplayPrompt(localization.GetText(StringResources.GetString(28079)) + ktoMod.Name);
            }
        }

        /// <summary>
        /// Builds slabSideBeamForCuts from the slab's box inside a plane begun from the slab's own
        /// coordinate system. Four box points are registered with the plane and read back after
        /// End. The two with the highest Z become the beam, which starts at the smaller X.
        /// </summary>
        public void ComputeSlabSideBeamForCuts(Part slab)
        {
            SetPlane sPlane = new SetPlane(model);
            sPlane.AddModelObjects(new ModelObject[] { slab });
            sPlane.Begin(slab.GetCoordinateSystem());
            Solid s1 = slab.GetSolid();
            Point distance = s1.MinimumPoint;
            Point wor = s1.MaximumPoint;

            Point point1 = null;
            Point point2 = null;

            Point p, p2;

            // For a contour plate, the two extra points are the min and max corners with their X
            // values exchanged. For a beam, they are those corners with Z exchanged; for columns
            // and pad footings, the max corner is first moved to the min X, so all four points
            // share it.
            if (slab is ContourPlate)
            {
                point1 = new Point(wor.X, distance.Y, distance.Z);
                point2 = new Point(distance.X, wor.Y, wor.Z);
            }
            else
            {
                Beam pBeam = slab as Beam;
                if (pBeam.Type == Beam.BeamTypeEnum.COLUMN || pBeam.Type == Beam.BeamTypeEnum.PAD_FOOTING)
                {
                    wor = new Point(distance.X, wor.Y, wor.Z);
                }

                point1 = new Point(distance.X, distance.Y, wor.Z);
                point2 = new Point(wor.X, wor.Y, distance.Z);
            }

            sPlane.AddPoints(new Point[] { wor, point2, distance, point1 });
            sPlane.End();

            p = wor;
            p2 = point2;

            ArrayList pArList = new ArrayList();
            pArList.Add(distance);
            pArList.Add(point1);
            pArList.Add(wor);
            pArList.Add(point2);

            // adSmallesPoint returns the list entry with the largest Z. Removing that entry and
            // asking again gives the second highest, so the beam runs between the two highest of
            // the four points.
            adSmallesPoint(ref p, pArList);
            pArList.Remove(p);
            adSmallesPoint(ref p2, pArList);

            if (p.X < p2.X)
                slabSideBeamForCuts = new Beam(p, p2);
            else
                slabSideBeamForCuts = new Beam(p2, p);

            slabSideBeamForCuts.Profile.ProfileString = StringResources.GetString(27196);
            slabSideBeamForCuts.Class = StringResources.GetString(27294);
            slabSideBeamForCuts.Insert();
        }

        /// <summary>
        /// Cuts the slab along planes derived from the wall and the cut helper beam. When cutsCB1
        /// is set and cutsCB2 is 1, a cut plane is inserted. When cutsCB4 is set, openings of
        /// height ht at the top and hb at the bottom are cut along the slab. Input.Def is first
        /// applied to the offsets with 0, 200, 200, 0 and 20.
        /// </summary>
        public void CreateSlabCuts(Part wall, Part slab, CoordinateSystem coordWall)
        {
            SetPlane setPlane = new SetPlane(model);
            Input.Def(ref data.offs1, 0);
            Input.Def(ref data.offs2, 200);
            Input.Def(ref data.offs3, 200);
            Input.Def(ref data.hb, 0);
            Input.Def(ref data.ht, 20);

            if (data.cutsCB1 > 0 || data.cutsCB4 > 0)
            {
                Vector vvp5 = null;
                // Directions from adLeftRightLocalOffset, each 100 long: 3 gives (0, 0, -100), 1
                // gives (-100, 0, 0), and 7 gives the slab-based direction. vvp7 and vvp8 are
                // copied before vvp5 is stretched to 2000.
                adLeftRightLocalOffset(wall, slab, 3, ref vvp5, coordWall);
                Vector vvp7 = new Vector(vvp5);
                Vector vvp8 = new Vector(vvp5);

                Vector vvpA = null;
                adLeftRightLocalOffset(wall, slab, 1, ref vvpA, coordWall);
                Vector vvpB = null;
                adLeftRightLocalOffset(wall, slab, 7, ref vvpB, coordWall);

                vvp5.Normalize(2000);

                Point sSPoint = slabSideBeamForCuts.StartPoint;
                Point sEPoint = slabSideBeamForCuts.EndPoint;

                // Lines from each end of the cut beam running 2000 straight down along vvp5. They
                // are later crossed with the wall planes.
                Point upp7 = new Point(sSPoint.X + vvp5.X, sSPoint.Y + vvp5.Y, sSPoint.Z + vvp5.Z);
                Point upp8 = new Point(sEPoint.X + vvp5.X, sEPoint.Y + vvp5.Y, sEPoint.Z + vvp5.Z);
                Point ip1 = null;
                Point ip2 = null;
                Point intersectPoint5 = null;
                Point intersectPoint6 = null;

                Line upP1 = new Line(sSPoint, upp7);
                Line upP2 = new Line(sEPoint, upp8);
                Line wall1Line = new Line(new Point(0, 0, 0), new Point(0, 0, 1000));

                Solid wSolid = wall.GetSolid();
                CoordinateSystem wCoord = wall.GetCoordinateSystem();

                wall.Select();
                Solid wSolid2 = wall.GetSolid();
                Point wSolidMin = wSolid2.MinimumPoint;
                Point wSolidMax = wSolid2.MaximumPoint;
                ip1 = wSolid2.MinimumPoint;
                ip1.X = ip1.X + 100;
                ip2 = wSolid2.MaximumPoint;
                ip2.X = ip2.X + 100;
                Point wSolidMin2 = new Point(ip1.X, ip1.Y + 100, ip1.Z);
                Point wSolidMax2 = new Point(ip2.X, ip2.Y + 100, ip2.Z);

                Vector pp1v = new Vector(ip1 - wSolidMin);
                Vector pp2v = new Vector(wSolidMin2 - wSolidMin);
                Vector pp3v = new Vector(ip2 - wSolidMax);
                Vector pp4v = new Vector(wSolidMax2 - wSolidMax);

                // Planes through the wall box's minimum and maximum corners, spanned by vectors
                // built from 100-unit steps in X and Y. intersectPoint5 and intersectPoint6 are
                // where the vertical line at X = 0, Y = 0 crosses them. The swap below makes
                // wall1Plane the lower plane and wall2Plane the upper one, and exchanges the
                // corners and spanning vectors along with them.
                GeometricPlane wall1Plane = new GeometricPlane(wSolidMin, pp1v, pp2v);
                GeometricPlane wall2Plane = new GeometricPlane(wSolidMax, pp3v, pp4v);

                intersectPoint5 = Intersection.LineToPlane(wall1Line, wall1Plane);
                intersectPoint6 = Intersection.LineToPlane(wall1Line, wall2Plane);

                if (intersectPoint5.Z > intersectPoint6.Z)
                {
                    Point pt1 = new Point(wSolidMin);
                    wSolidMin = wSolidMax;
                    wSolidMax = pt1;

                    Vector vt1 = new Vector(pp1v);
                    pp1v = pp3v;
                    pp3v = vt1;
                    vt1 = new Vector(pp2v);
                    pp2v = pp4v;
                    pp4v = vt1;

                    Point tPoint1 = intersectPoint5;
                    intersectPoint5 = intersectPoint6;
                    intersectPoint6 = tPoint1;

                    GeometricPlane t1 = new GeometricPlane();
                    t1 = wall1Plane;
                    wall1Plane = wall2Plane;
                    wall2Plane = t1;
                }

                // With vvpA = (-100, 0, 0), up1 = vvpA × (0, 0, 1000) = (0, 100000, 0). This plane
                // therefore starts at the upper crossing with its X pointing along -X and its Y
                // along +Y.
                Vector up2 = new Vector(0, 0, 1000);
                Vector up1 = vvpA.Cross(up2);
                setPlane.Begin(intersectPoint6, vvpA, up1);

                // The cut beam is reselected under that plane, and its ends are ordered so that
                // sSPoint is the lower one in Z.
                slabSideBeamForCuts.Select();
                sSPoint = slabSideBeamForCuts.StartPoint;
                sEPoint = slabSideBeamForCuts.EndPoint;

                if (sSPoint.Z > sEPoint.Z)
                {
                    sSPoint = slabSideBeamForCuts.EndPoint;
                    sEPoint = slabSideBeamForCuts.StartPoint;
                }

                setPlane.AddPoints(new Point[] { sSPoint });
                setPlane.AddPoints(new Point[] { sEPoint });
                setPlane.End();
                // slabSS1 and slabSS2 are where the downward line from the beam's start crosses
                // the lower and upper wall planes. cutsCB3 picks the lower one, the middle or the
                // upper one.
                Point slabSS1 = Intersection.LineToPlane(upP1, wall1Plane);
                Point slabSS2 = Intersection.LineToPlane(upP1, wall2Plane);

                int ing1 = data.cutsCB2;
                int ing2 = data.cutsCB1;
                int ing3 = data.cutsCB3;
                double ingOff1 = data.offs1;

                // Example: slabSS1 at Z 0, slabSS2 at Z 200, cutsCB3 1 and offs1 30 put normPoint1
                // at Z 100 - 30 = 70, because vvp5 points down.
                if (ing2 != 0 && ing1 == 1)
                {
                    Point normPoint1 = new Point();
                    Vector planeVector1 = new Vector();
                    if (ing3 == 0)
                    {
                        vvp5.Normalize(ingOff1);
                        normPoint1.X = slabSS1.X + vvp5.X;
                        normPoint1.Y = slabSS1.Y + vvp5.Y;
                        normPoint1.Z = slabSS1.Z + vvp5.Z;
                    }
                    else if (ing3 == 1)
                    {
                        vvp5.Normalize(ingOff1);
                        normPoint1.X = (slabSS1.X + slabSS2.X) / 2 + vvp5.X;
                        normPoint1.Y = (slabSS1.Y + slabSS2.Y) / 2 + vvp5.Y;
                        normPoint1.Z = (slabSS1.Z + slabSS2.Z) / 2 + vvp5.Z;
                    }
                    else if (ing3 == 2)
                    {
                        vvp5.Normalize(ingOff1);
                        normPoint1.X = slabSS2.X + vvp5.X;
                        normPoint1.Y = slabSS2.Y + vvp5.Y;
                        normPoint1.Z = slabSS2.Z + vvp5.Z;
                    }

                    GeometricPlane fPlane1 = new GeometricPlane(normPoint1, vvpA, new Vector(0, 1000, 0));
                    Point slabPoint1 = new Point();

                    // cutsCB1 1 projects the beam start onto the plane and cuts along vvpA. 2 and
                    // 3 take the crossing of a line from the beam's end or start along -vvpB,
                    // falling back to a projection when the line gives no point, and cut along the
                    // beam direction.
                    if (ing2 == 1)
                    {
                        slabPoint1 = Projection.PointToPlane(sSPoint, fPlane1);
                        planeVector1 = vvpA;
                    }
                    else if (ing2 == 2)
                    {
                        slabPoint1 = Intersection.LineToPlane(new Line(sEPoint, sEPoint - (vvpB * 100)), fPlane1);
                        if (slabPoint1 == null)
                        {
                            slabPoint1 = Projection.PointToPlane(sEPoint, fPlane1);
                        }
                        planeVector1 = new Vector(slabSideBeamForCuts.EndPoint - slabSideBeamForCuts.StartPoint);
                    }
                    else if (ing2 == 3)
                    {
                        slabPoint1 = Intersection.LineToPlane(new Line(sSPoint, sSPoint - (vvpB * 100)), fPlane1);
                        if (slabPoint1 == null)
                        {
                            slabPoint1 = Projection.PointToPlane(sSPoint, fPlane1);
                        }
                        planeVector1 = new Vector(slabSideBeamForCuts.EndPoint - slabSideBeamForCuts.StartPoint);
                    }

                    // The plane's X axis is flipped to a non-negative X component, so opposite
                    // beam directions give the same axis.
                    if (planeVector1.X < 0)
                    {
                        planeVector1.X = -1 * planeVector1.X;
                        planeVector1.Y = -1 * planeVector1.Y;
                        planeVector1.Z = -1 * planeVector1.Z;
                    }

                    CutPlane cPlane = new CutPlane();
                    cPlane.Plane = new Plane();
                    cPlane.Plane.Origin = slabPoint1;
                    cPlane.Plane.AxisX = planeVector1;
                    cPlane.Plane.AxisY = new Vector(0, 1000, 0);
                    cPlane.Father = slab;
                    cPlane.Insert();
                }

                int dwo1 = data.cutsCB4;
                int dwo2 = data.cutsCB5;
                int dwo3 = data.cutsCB6;
                double dwo5 = data.offs2;
                double dwo6 = data.offs3;
                double dwo9 = data.ht;
                double dwo10 = data.hb;

                // Openings: plnPoint1 and plnPoint2 are placed like normPoint1, but cutsCB5 and
                // cutsCB6 choose the level and offs2 and offs3 give the downward offset, for the
                // top and bottom openings respectively.
                if (dwo1 != 0)
                {
                    Point plnPoint1 = new Point();
                    Point plnPoint2 = new Point();
                    slab.Select();

                    vvp7.Normalize(dwo5);
                    vvp8.Normalize(dwo6);

                    if (dwo2 == 0)
                    {
                        plnPoint1.X = slabSS1.X + vvp7.X;
                        plnPoint1.Y = slabSS1.Y + vvp7.Y;
                        plnPoint1.Z = slabSS1.Z + vvp7.Z;
                    }
                    else if (dwo2 == 1)
                    {
                        plnPoint1.X = (slabSS1.X + slabSS2.X) / 2 + vvp7.X;
                        plnPoint1.Y = (slabSS1.Y + slabSS2.Y) / 2 + vvp7.Y;
                        plnPoint1.Z = (slabSS1.Z + slabSS2.Z) / 2 + vvp7.Z;
                    }
                    else if (dwo2 == 2)
                    {
                        plnPoint1.X = slabSS2.X + vvp7.X;
                        plnPoint1.Y = slabSS2.Y + vvp7.Y;
                        plnPoint1.Z = slabSS2.Z + vvp7.Z;
                    }

                    if (dwo3 == 0)
                    {
                        plnPoint2.X = slabSS1.X + vvp8.X;
                        plnPoint2.Y = slabSS1.Y + vvp8.Y;
                        plnPoint2.Z = slabSS1.Z + vvp8.Z;
                    }
                    else if (dwo3 == 1)
                    {
                        plnPoint2.X = (slabSS1.X + slabSS2.X) / 2 + vvp8.X;
                        plnPoint2.Y = (slabSS1.Y + slabSS2.Y) / 2 + vvp8.Y;
                        plnPoint2.Z = (slabSS1.Z + slabSS2.Z) / 2 + vvp8.Z;
                    }
                    else if (dwo3 == 2)
                    {
                        plnPoint2.X = slabSS2.X + vvp8.X;
                        plnPoint2.Y = slabSS2.Y + vvp8.Y;
                        plnPoint2.Z = slabSS2.Z + vvp8.Z;
                    }

                    // pp3v is turned to a non-negative X component before the opening planes are
                    // begun with it.
                    if (pp3v.X < 0)
                    {
                        pp3v *= -1;
                    }

                    GeometricPlane fPlane7 = new GeometricPlane(plnPoint1, pp3v, pp4v);
                    GeometricPlane fPlane8 = new GeometricPlane(plnPoint2, pp3v, pp4v);
                    CoordinateSystem cs = slab.GetCoordinateSystem();

                    Point butPoint1 = null;
                    Point butPoint2 = null;
                    Point butPoint3 = null;
                    Point butPoint4 = null;

                    // The slab box is grown by 5 in X and Z, and its four XZ corners are
                    // registered with a plane at the slab origin along the slab's X axis.
                    // SortBoxPoints later orders each pair by Z.
                    setPlane.Begin(cs.Origin, cs.AxisX, new Vector(0, 100, 0));
                    slab.Select();

                    Solid solid1 = slab.GetSolid();
                    butPoint1 = solid1.MinimumPoint;
                    butPoint3 = solid1.MaximumPoint;
                    butPoint1.X = butPoint1.X - 5;
                    butPoint3.X = butPoint3.X + 5;
                    butPoint1.Z = solid1.MinimumPoint.Z - 5;
                    butPoint3.Z = solid1.MaximumPoint.Z + 5;
                    butPoint2 = new Point(butPoint3);
                    butPoint2.X = butPoint1.X;
                    butPoint4 = new Point(butPoint1);
                    butPoint4.X = butPoint3.X;

                    setPlane.AddPoints(new Point[] { butPoint1 });
                    setPlane.AddPoints(new Point[] { butPoint3 });
                    setPlane.AddPoints(new Point[] { butPoint2 });
                    setPlane.AddPoints(new Point[] { butPoint4 });
                    setPlane.End();

                    slab.Select();
                    double dwo12 = 5;

                    // Top opening: the centre points are set to Y = maxY + 5 - (ht + 5) / 2, the
                    // middle of a band running from maxY - ht to maxY + 5. With ht 20 that is maxY
                    // - 7.5.
                    if (dwo9 != 0)
                    {
                        setPlane.Begin(plnPoint1, pp3v, pp4v);
                        SortBoxPoints(ref butPoint1, ref butPoint2, ref butPoint3, ref butPoint4);

                        slab.Select();
                        solid1 = slab.GetSolid();

                        Point centrePoint5 = new Point(butPoint1);
                        Point centrePoint6 = new Point(butPoint2);
                        Point centrePoint7 = new Point(butPoint4);
                        Point centrePoint8 = new Point(butPoint3);

                        double holeHeightC2 = (dwo9 + dwo12) / 2;

                        centrePoint5.Y = solid1.MaximumPoint.Y + dwo12 - holeHeightC2;
                        centrePoint6.Y = solid1.MaximumPoint.Y + dwo12 - holeHeightC2;
                        centrePoint7.Y = solid1.MaximumPoint.Y + dwo12 - holeHeightC2;
                        centrePoint8.Y = solid1.MaximumPoint.Y + dwo12 - holeHeightC2;

                        ArrayList aList2 = new ArrayList();
                        aList2.Add(centrePoint5);
                        aList2.Add(centrePoint6);
                        aList2.Add(centrePoint7);
                        aList2.Add(centrePoint8);

                        ArrayList dArList = new ArrayList();
                        // The slab is sampled with six horizontal rays across the band; the first
                        // and the last ray are nudged 0.26 inside the band's ends so they still hit.
                        adAdvCenter(ref dArList, solid1.MaximumPoint.Y, dwo9, solid1);

                        Point drJa1 = null;
                        Point drJa2 = null;

                        // The leftmost and rightmost sampled hits form the opening's edge. With no
                        // hits, both stay null and no top opening is cut.
                        GetOutEdgesBox2(dArList, ref drJa1, ref drJa2);

                        if (drJa1 != null && drJa2 != null)
                        {
                            drJa1.Y = solid1.MaximumPoint.Y + dwo12 - holeHeightC2;
                            drJa2.Y = solid1.MaximumPoint.Y + dwo12 - holeHeightC2;

                            // Each end of the edge is pushed outwards in X by GetBoxOff2 of the
                            // angle between the edge and the slab's X axis, with that axis first
                            // turned to point down. A sloped edge is extended further: by 5 at 90
                            // degrees and by 10 at 30 degrees.
                            Vector npv = new Vector(drJa1 - drJa2);

                            cs = slab.GetCoordinateSystem();
                            Vector bvp = cs.AxisX;

                            if (bvp.Z > 0)
                            {
                                bvp = bvp * -1;
                            }

                            double rw = npv.GetAngleBetween(bvp);
                            double rw2 = GetBoxOff2(rw);
                            drJa1.X -= rw2;
                            drJa2.X += rw2;

                            ArrayList ar1 = new ArrayList();
                            ar1.Add(drJa1);
                            ar1.Add(drJa2);

                            ArrayList ar2 = new ArrayList();
                            ar2.Add(drJa1);
                            ar2.Add(drJa2);

                            // The polygon is the edge pair followed by the box corners with Z ≥ 0,
                            // taken in rotated order starting from the last corner with negative
                            // Z. It is built once in that order and once reversed, and whichever
                            // ordering has the larger shoelace area is cut as the opening.
                            int fIndex = GetSmallPoint(aList2);
                            ArrayList ar3 = new ArrayList();

                            for (int i = 0; i < aList2.Count; i++)
                            {
                                int shiftInd = (i + fIndex) % aList2.Count;

                                Point tp = aList2[shiftInd] as Point;
                                if (tp.Z >= 0)
                                    ar3.Add(tp);
                            }

                            ar1.AddRange(ar3);
                            ar3.Reverse();
                            ar2.AddRange(ar3);

                            double area1 = GetPolyArea2(ref ar1);
                            double area2 = GetPolyArea2(ref ar2);

                            if (area1 > area2)
                                CenterOpening(ar1, slab, dwo9, dwo12);
                            else
                                CenterOpening(ar2, slab, dwo9, dwo12);
                        }
                        setPlane.End();
                    }

                    // The bottom opening mirrors the top one. The centre Y is minY - 5 + (hb + 5)
                    // / 2, rays are cast downward from minY + hb through the band, and the points
                    // registered with the plane are cleared before End.
                    if (dwo10 != 0)
                    {
                        setPlane.Begin(plnPoint2, pp3v, pp4v);
                        SortBoxPoints(ref butPoint1, ref butPoint2, ref butPoint3, ref butPoint4);
                        slab.Select();
                        solid1 = slab.GetSolid();

                        Point centrePoint1 = new Point(butPoint1);
                        Point centrePoint2 = new Point(butPoint2);
                        Point centrePoint3 = new Point(butPoint4);
                        Point centrePoint4 = new Point(butPoint3);

                        double holeHeightC1 = (dwo10 + dwo12) / 2;

                        centrePoint1.Y = solid1.MinimumPoint.Y - dwo12 + holeHeightC1;
                        centrePoint2.Y = solid1.MinimumPoint.Y - dwo12 + holeHeightC1;
                        centrePoint3.Y = solid1.MinimumPoint.Y - dwo12 + holeHeightC1;
                        centrePoint4.Y = solid1.MinimumPoint.Y - dwo12 + holeHeightC1;

                        ArrayList aList1 = new ArrayList();
                        aList1.Add(centrePoint1);
                        aList1.Add(centrePoint2);
                        aList1.Add(centrePoint3);
                        aList1.Add(centrePoint4);

                        Point pPoint1 = null;
                        Point pPoint2 = null;

                        ArrayList dArList = new ArrayList();
                        adAdvCenter(ref dArList, solid1.MinimumPoint.Y + dwo10, dwo10, solid1);
                        GetOutEdgesBox2(dArList, ref pPoint1, ref pPoint2);

                        if (pPoint1 != null && pPoint2 != null)
                        {
                            pPoint1.Y = solid1.MinimumPoint.Y - dwo12 + holeHeightC1;
                            pPoint2.Y = solid1.MinimumPoint.Y - dwo12 + holeHeightC1;

                            Vector npv = new Vector(pPoint1 - pPoint2);

                            cs = slab.GetCoordinateSystem();
                            Vector bvp = cs.AxisX;

                            if (bvp.Z > 0)
                                bvp *= -1;

                            double rw = npv.GetAngleBetween(bvp);
                            double rw2 = GetBoxOff2(rw);

                            pPoint1.X -= rw2;
                            pPoint2.X += rw2;

                            ArrayList ar1 = new ArrayList();
                            ar1.Add(pPoint1);
                            ar1.Add(pPoint2);

                            ArrayList ar2 = new ArrayList();
                            ar2.Add(pPoint1);
                            ar2.Add(pPoint2);

                            int fIndex = GetSmallPoint(aList1);
                            ArrayList ar3 = new ArrayList();

                            for (int i = 0; i < aList1.Count; i++)
                            {
                                int shiftInd = (i + fIndex) % aList1.Count;
                                Point tp = aList1[shiftInd] as Point;
                                if (tp.Z >= 0)
                                    ar3.Add(tp);
                            }
                            ar1.AddRange(ar3);
                            ar3.Reverse();
                            ar2.AddRange(ar3);
                            double area1 = GetPolyArea2(ref ar1);
                            double area2 = GetPolyArea2(ref ar2);

                            if (area1 > area2)
                            {
                                CenterOpening(ar1, slab, dwo10, dwo12);
                            }
                            else
                            {
                                CenterOpening(ar2, slab, dwo10, dwo12);
                            }
                        }
                        setPlane.RemoveAllPoints();
                        setPlane.End();
                    }
                }
            }
        }

        /// <summary>
        /// Inserts a fitting on the slab, built like the first cut plane of CreateSlabCuts: the
        /// same wall planes, cut beam and level choice from cutsCB3 and offs1. It needs only
        /// cutsCB1 to be non-zero and ignores cutsCB2.
        /// </summary>
        public void CreateFitting(Part wall, Part slab, CoordinateSystem coordWall)
        {
            SetPlane setPlane = new SetPlane(model);
            Input.Def(ref data.offs1, 0);
            Part wSl6 = wall;
            Part wSl7 = slab;
            int ad10 = 3;
            CoordinateSystem ad11 = coordWall;
            {
                Vector hv = null;
                adLeftRightLocalOffset(wSl6, wSl7, ad10, ref hv, ad11);
                Vector vvp5 = hv;

                Vector vvpA = null;
                adLeftRightLocalOffset(wall, slab, 1, ref vvpA, coordWall);
                Vector vvpB = null;
                adLeftRightLocalOffset(wall, slab, 7, ref vvpB, coordWall);

                vvp5.Normalize(2000);
                Point sSPoint = slabSideBeamForCuts.StartPoint;
                Point sEPoint = slabSideBeamForCuts.EndPoint;

                Point upp7 = new Point(sSPoint.X + vvp5.X, sSPoint.Y + vvp5.Y, sSPoint.Z + vvp5.Z);
                Point upp8 = new Point(sEPoint.X + vvp5.X, sEPoint.Y + vvp5.Y, sEPoint.Z + vvp5.Z);
                Point ip1 = null;
                Point ip2 = null;
                Point intersectPoint5 = null;
                Point intersectPoint6 = null;

                Line upP1 = new Line(sSPoint, upp7);
                Line upP2 = new Line(sEPoint, upp8);
                Line wall1Line = new Line(new Point(0, 0, 0), new Point(0, 0, 1000));

                Solid wSolid = wall.GetSolid();
                CoordinateSystem wCoord = wall.GetCoordinateSystem();

                wall.Select();
                Solid wSolid2 = wall.GetSolid();
                Point wSolidMin = wSolid2.MinimumPoint;
                Point wSolidMax = wSolid2.MaximumPoint;
                ip1 = wSolid2.MinimumPoint;
                ip1.X = ip1.X + 100;
                ip2 = wSolid2.MaximumPoint;
                ip2.X = ip2.X + 100;
                Point wSolidMin2 = new Point(ip1.X, ip1.Y + 100, ip1.Z);
                Point wSolidMax2 = new Point(ip2.X, ip2.Y + 100, ip2.Z);

                Vector pp1v = new Vector(ip1 - wSolidMin);
                Vector pp2v = new Vector(wSolidMin2 - wSolidMin);
                Vector pp3v = new Vector(ip2 - wSolidMax);
                Vector pp4v = new Vector(wSolidMax2 - wSolidMax);

                GeometricPlane wall1Plane = new GeometricPlane(wSolidMin, pp1v, pp2v);
                GeometricPlane wall2Plane = new GeometricPlane(wSolidMax, pp3v, pp4v);

                intersectPoint5 = Intersection.LineToPlane(wall1Line, wall1Plane);
                intersectPoint6 = Intersection.LineToPlane(wall1Line, wall2Plane);

                if (intersectPoint5.Z > intersectPoint6.Z)
                {
                    Point pt1 = new Point(wSolidMin);
                    wSolidMin = wSolidMax;
                    wSolidMax = pt1;

                    Vector vt1 = new Vector(pp1v);
                    pp1v = pp3v;
                    pp3v = vt1;
                    vt1 = new Vector(pp2v);
                    pp2v = pp4v;
                    pp4v = vt1;

                    Point tPoint1 = intersectPoint5;
                    intersectPoint5 = intersectPoint6;
                    intersectPoint6 = tPoint1;

                    GeometricPlane t1 = new GeometricPlane();
                    t1 = wall1Plane;
                    wall1Plane = wall2Plane;
                    wall2Plane = t1;
                }

                Vector up2 = new Vector(0, 0, 1000);
                Vector up1 = vvpA.Cross(up2);
                setPlane.Begin(intersectPoint6, vvpA, up1);

                slabSideBeamForCuts.Select();
                sSPoint = slabSideBeamForCuts.StartPoint;
                sEPoint = slabSideBeamForCuts.EndPoint;

                if (sSPoint.Z > sEPoint.Z)
                {
                    sSPoint = slabSideBeamForCuts.EndPoint;
                    sEPoint = slabSideBeamForCuts.StartPoint;
                }
                slabSideBeamForCuts.Select();
                setPlane.AddPoints(new Point[] { sSPoint });
                setPlane.AddPoints(new Point[] { sEPoint });
                setPlane.End();
                Point slabSS1 = Intersection.LineToPlane(upP1, wall1Plane);
                Point slabSS2 = Intersection.LineToPlane(upP1, wall2Plane);

                int ing2 = data.cutsCB1;
                int ing3 = data.cutsCB3;
                double ingOff1 = data.offs1;

                // cutsCB1 picks the origin and axis exactly as in CreateSlabCuts: 1 projects the
                // lower beam end, while 2 and 3 cross a line along -vvpB from the upper or lower
                // end.
                if (ing2 != 0)
                {
                    Point normPoint1 = new Point();
                    Vector planeVector1 = new Vector();
                    if (ing3 == 0)
                    {
                        vvp5.Normalize(ingOff1);
                        normPoint1.X = slabSS1.X + vvp5.X;
                        normPoint1.Y = slabSS1.Y + vvp5.Y;
                        normPoint1.Z = slabSS1.Z + vvp5.Z;
                    }
                    else if (ing3 == 1)
                    {
                        vvp5.Normalize(ingOff1);
                        normPoint1.X = (slabSS1.X + slabSS2.X) / 2 + vvp5.X;
                        normPoint1.Y = (slabSS1.Y + slabSS2.Y) / 2 + vvp5.Y;
                        normPoint1.Z = (slabSS1.Z + slabSS2.Z) / 2 + vvp5.Z;
                    }
                    else if (ing3 == 2)
                    {
                        vvp5.Normalize(ingOff1);
                        normPoint1.X = slabSS2.X + vvp5.X;
                        normPoint1.Y = slabSS2.Y + vvp5.Y;
                        normPoint1.Z = slabSS2.Z + vvp5.Z;
                    }

                    GeometricPlane fPlane1 = new GeometricPlane(normPoint1, vvpA, new Vector(0, 1000, 0));
                    Point slabPoint1 = new Point();

                    if (ing2 == 1)
                    {
                        slabPoint1 = Projection.PointToPlane(sSPoint, fPlane1);
                        planeVector1 = vvpA;
                    }
                    else if (ing2 == 2)
                    {
                        slabPoint1 = Intersection.LineToPlane(new Line(sEPoint, sEPoint - (vvpB * 100)), fPlane1);
                        if (slabPoint1 == null)
                        {
                            slabPoint1 = Projection.PointToPlane(sEPoint, fPlane1);
                        }
                        planeVector1 = new Vector(slabSideBeamForCuts.EndPoint - slabSideBeamForCuts.StartPoint);
                    }
                    else if (ing2 == 3)
                    {
                        slabPoint1 = Intersection.LineToPlane(new Line(sSPoint, sSPoint - (vvpB * 100)), fPlane1);
                        if (slabPoint1 == null)
                        {
                            slabPoint1 = Projection.PointToPlane(sSPoint, fPlane1);
                        }
                        planeVector1 = new Vector(slabSideBeamForCuts.EndPoint - slabSideBeamForCuts.StartPoint);
                    }

                    if (planeVector1.X < 0)
                    {
                        planeVector1.X = -1 * planeVector1.X;
                        planeVector1.Y = -1 * planeVector1.Y;
                        planeVector1.Z = -1 * planeVector1.Z;
                    }

                    Fitting tFit = new Fitting();
                    tFit.Plane = new Plane();
                    tFit.Plane.Origin = slabPoint1;
                    tFit.Plane.AxisX = planeVector1;
                    tFit.Plane.AxisY = new Vector(0, 1000, 0);
                    tFit.Father = slab;
                    tFit.Insert();
                }
            }
        }

        /// <summary>
        /// Cuts slots into the slab at the points of one position list. Defaults are filled in
        /// first, and nothing further happens when cutsCB9 is 0. Each point gets a top cut and a
        /// bottom cut when their heights are non-zero, shaped as a beam (cutsCB7 0), as a contour
        /// plate collected and applied at the end (1), or as a box-and-neck contour (2).
        /// </summary>
        public void CreateExtraCuts(Part wall, Part slab, CoordinateSystem coordWall)
        {
            SetPlane setPlane = new SetPlane(model);
            SetExtraCutDefaults(slab);

            int cutType = data.cutsCB7;
            double leftWidth = data.cutsBLvalue;
            double rightWidth = data.cutsBRvalue;
            double boxWidth = data.cutsBvalue;
            double boxHeight = data.cutsB2value;
            int topPosition = data.cutsCB8;
            int bottomPosition = data.cutsCB10;
            double topOffset = data.cutsOffset4;
            double bottomOffset = data.cutsOffset5;
            int pointPosition = data.cutsCB9;
            Solid slabSolid = slab.GetSolid();
            double topHeight = data.cutsHT2value;
            double bottomHeight = data.cutsHT2value2;

            // Returning here still leaves the defaults written by SetExtraCutDefaults in data.
            if (pointPosition == 0)
                return;

            Vector sideVector = null;
            adLeftRightLocalOffset(wall, slab, 3, ref sideVector, coordWall);
            Vector wallVector = null;
            adLeftRightLocalOffset(wall, slab, 1, ref wallVector, coordWall);
            // sideVector is (0, 0, -2000), direction 3 from adLeftRightLocalOffset stretched, so
            // sideLine runs down from the origin. firstSide and secondSide are its crossings with
            // the wall box planes; they are ordered below so that firstSide is the lower one.
            sideVector.Normalize(2000);

            Line sideLine = new Line(new Point(0, 0, 0), sideVector);
            wall.GetSolid();
            wall.GetCoordinateSystem();
            wall.Select();
            Solid wallSolid = wall.GetSolid();
            Point wallMin = wallSolid.MinimumPoint;
            Point wallMax = wallSolid.MaximumPoint;
            Point wallMinShifted = wallSolid.MinimumPoint;
            wallMinShifted.X = wallMinShifted.X + 100;
            Point wallMaxShifted = wallSolid.MaximumPoint;
            wallMaxShifted.X = wallMaxShifted.X + 100;
            Point wallMinRaised = new Point(wallMinShifted.X, wallMinShifted.Y + 100, wallMinShifted.Z);
            Point wallMaxRaised = new Point(wallMaxShifted.X, wallMaxShifted.Y + 100, wallMaxShifted.Z);
            Vector minDirX = new Vector(wallMinShifted - wallMin);
            Vector minDirY = new Vector(wallMinRaised - wallMin);
            Vector maxDirX = new Vector(wallMaxShifted - wallMax);
            Vector maxDirY = new Vector(wallMaxRaised - wallMax);
            GeometricPlane minPlane = new GeometricPlane(wallMin, minDirX, minDirY);
            GeometricPlane maxPlane = new GeometricPlane(wallMax, maxDirX, maxDirY);
            Point firstSide = Intersection.LineToPlane(sideLine, minPlane);
            Point secondSide = Intersection.LineToPlane(sideLine, maxPlane);

            if (maxDirX.X < 0)
            {
                maxDirX *= -1;
            }

            setPlane.AddPoints(new Point[] { firstSide, secondSide });
            setPlane.AddModelObjects(new ModelObject[] { slab, wall });
            // The wall crossing points and both parts are registered before this plane is begun,
            // with the wall plane's X direction made non-negative.
            setPlane.Begin(new Point(0, 0, 0), maxDirX, maxDirY);

            double topZ = 0;
            slab.Select();
            slabSolid = slab.GetSolid();
            // topZ is the larger of the slab box's Z values plus 0.26, so every cut starts just
            // above the slab.
            if (slabSolid.MinimumPoint.Z > slabSolid.MaximumPoint.Z)
                topZ = slabSolid.MinimumPoint.Z;
            else
                topZ = slabSolid.MaximumPoint.Z;
            topZ += 0.26;

            if (firstSide.Z > secondSide.Z)
            {
                Point tPoint = new Point(secondSide);
                secondSide = firstSide;
                firstSide = tPoint;
            }

            double topDepth = 0;
            double bottomDepth = 0;
            // Depths are absolute Z levels measured from the wall sides, except for position 3,
            // where the value is the plain offset, later subtracted from the slab's highest hit.
            GetCutDepth(ref topDepth, firstSide, secondSide, topPosition, topOffset);
            GetCutDepth(ref bottomDepth, firstSide, secondSide, bottomPosition, bottomOffset);

            ArrayList cutPoints = new ArrayList();
            GetCutPositionPoints(ref cutPoints, pointPosition);
            ArrayList contourCuts = new ArrayList();

            // For contour cuts with cutsCB3 0 or 2, a further plane is begun at the lower or upper
            // wall side and ended after the loop. cutsCB3 1 adds no plane.
            if (cutType == 1 && data.cutsCB3 != 1)
            {
                if (data.cutsCB3 == 0)
                {
                    setPlane.Begin(firstSide, new Vector(100, 0, 0), new Vector(0, 100, 0));
                }
                else if (data.cutsCB3 == 2)
                {
                    setPlane.Begin(secondSide, new Vector(100, 0, 0), new Vector(0, 100, 0));
                }
            }

            for (int i = 0; i < cutPoints.Count; i++)
            {
                Point cutPoint = cutPoints[i] as Point;
                // Hits of a vertical line through the point across the slab's Z range. The beam
                // and box cuts use the highest of them for position 3.
                ArrayList intersections = slabSolid.Intersect(new Point(cutPoint.X, cutPoint.Y, slabSolid.MinimumPoint.Z), new Point(cutPoint.X, cutPoint.Y, slabSolid.MaximumPoint.Z));

                if (cutType == 0)
                {
                    if (topHeight != 0)
                        CreateBeamCut(cutPoint, topZ, topDepth, leftWidth, rightWidth, topHeight, slab, true, topPosition, intersections);
                    if (bottomHeight != 0)
                        CreateBeamCut(cutPoint, topZ, bottomDepth, leftWidth, rightWidth, bottomHeight, slab, false, bottomPosition, intersections);
                }
                else if (cutType == 1)
                {
                    if (topHeight != 0)
                        CreateContourCut(cutPoint, topZ, data.cutsOffset4, firstSide, secondSide, leftWidth, rightWidth, topHeight, slab, wall, ref contourCuts, true, topPosition, coordWall);
                    if (bottomHeight != 0)
                        CreateContourCut(cutPoint, topZ, data.cutsOffset5, firstSide, secondSide, leftWidth, rightWidth, bottomHeight, slab, wall, ref contourCuts, false, bottomPosition, coordWall);
                }
                else if (cutType == 2)
                {
                    if (topHeight != 0)
                        CreateBoxCut(cutPoint, topZ, topDepth, boxWidth, boxHeight, leftWidth, rightWidth, topHeight, slab, true, topPosition, intersections);
                    if (bottomHeight != 0)
                        CreateBoxCut(cutPoint, topZ, bottomDepth, boxWidth, boxHeight, leftWidth, rightWidth, bottomHeight, slab, false, bottomPosition, intersections);
                }
            }

            // Contour cuts are only collected inside the loop; they are all applied here, before
            // the planes are ended.
            if (cutType == 1)
                ApplyPartCuts(slab, contourCuts);

            // The nested plane for cutsCB3 0 or 2 is ended before the outer plane, keeping each
            // Begin matched with its End.
            if (cutType == 1 && data.cutsCB3 != 1)
            {
                if (data.cutsCB3 == 0 || data.cutsCB3 == 2)
                    setPlane.End();
            }
            setPlane.End();
        }

        /// <summary>
        /// Fills missing or zero cut sizes in data. Both end offsets default to bv, the box width
        /// and box height to 2·bu, and the two heights to the mean of the slab box's absolute Y
        /// extents. A missing side width copies the other one; when both are missing they take bu,
        /// or half the box width for box cuts.
        /// </summary>
        private void SetExtraCutDefaults(Part slab)
        {
            Input.Def(ref data.cutsOffset4, LayoutConstants.bv);
            Input.Def(ref data.cutsOffset5, LayoutConstants.bv);
            bool leftUndefined = false;
            bool rightUndefined = false;

            if (data.cutsBvalue == Constants.DEF || Compare.ZR(data.cutsBvalue))
            {
                data.cutsBvalue = LayoutConstants.bu * 2;
            }
            if (data.cutsBLvalue == Constants.DEF || Compare.ZR(data.cutsBLvalue))
            {
                leftUndefined = true;
            }
            if (data.cutsBRvalue == Constants.DEF || Compare.ZR(data.cutsBRvalue))
            {
                rightUndefined = true;
            }

            if (leftUndefined && rightUndefined)
            {
                double width = LayoutConstants.bu;
                if (data.cutsCB7 == 2)
                {
                    width = data.cutsBvalue / 2;
                }
                data.cutsBLvalue = width;
                data.cutsBRvalue = width;
            }
            else if (!leftUndefined && rightUndefined)
            {
                data.cutsBRvalue = data.cutsBLvalue;
            }
            else if (leftUndefined && !rightUndefined)
            {
                data.cutsBLvalue = data.cutsBRvalue;
            }

            if (data.cutsB2value == Constants.DEF || Compare.ZR(data.cutsB2value))
            {
                data.cutsB2value = LayoutConstants.bu * 2;
            }

            Solid slabSolid = slab.GetSolid();
            // For a slab box from Y -100 to 100, both heights default to 100.
            Input.Def(ref data.cutsHT2value, (Math.Abs(slabSolid.MaximumPoint.Y) + Math.Abs(slabSolid.MinimumPoint.Y)) / 2);
            Input.Def(ref data.cutsHT2value2, (Math.Abs(slabSolid.MaximumPoint.Y) + Math.Abs(slabSolid.MinimumPoint.Y)) / 2);
        }

        /// <summary>
        /// Cuts the slab with each collected contour plate, in the order they were collected.
        /// </summary>
        private void ApplyPartCuts(Part slab, ArrayList cuts)
        {
            for (int i = 0; i < cuts.Count; i++)
            {
                ContourPlate cut = cuts[i] as ContourPlate;
                pelnovel.Model.PartCut(slab, cut);
            }
        }

        /// <summary>
        /// Builds one contour-plate cut along the slab direction: a rectangle of width leftWidth +
        /// rightWidth running from the start point over cutLength, centred on the top or bottom
        /// band. Its start corners are replaced by the highest slab hits along each side. The plate
        /// is only collected here; ApplyPartCuts does the cutting.
        /// </summary>
        private void CreateContourCut(Point cutPoint, double topZ, double cutLength, Point firstSide, Point secondSide, double leftWidth, double rightWidth, double height, Part slab, Part wall, ref ArrayList cuts, bool isTop, int position, CoordinateSystem coordWall)
        {
            Vector slabVector = null;
            adLeftRightLocalOffset(wall, slab, 7, ref slabVector, coordWall);
            // Direction 7 from adLeftRightLocalOffset, stretched to 500 so that GetCutStartPoint
            // gets a line direction of that length.
            slabVector.Normalize(500);

            Solid slabSolid = slab.GetSolid();
            Point startPoint = null;
            GetCutStartPoint(ref startPoint, firstSide, secondSide, slabVector, slab, cutPoint, position);

            Vector lengthVector = new Vector(slabVector);
            lengthVector.Normalize(cutLength);
            Point endPoint = new Point(startPoint.X + lengthVector.X, startPoint.Y + lengthVector.Y, startPoint.Z + lengthVector.Z);

            // The band runs from 0.26 outside the slab face to height inside it. For maxY 100 and
            // height 40 it spans 100.26 to 60 with a middle of 80.13, and the plate thickness of
            // height + 0.26 fills it.
            double outerY = slabSolid.MaximumPoint.Y + 0.26;
            double innerY = slabSolid.MaximumPoint.Y - height;
            if (!isTop)
            {
                outerY = slabSolid.MinimumPoint.Y - 0.26;
                innerY = slabSolid.MinimumPoint.Y + height;
            }
            double middleY = (outerY + innerY) / 2;
            startPoint.Y = middleY;
            endPoint.Y = middleY;

            // The centre moves by half the width difference: leftWidth 60 and rightWidth 40 shift
            // it 10 towards -X, and sideVector then spans 50 to each side of the moved centre.
            double shift = leftWidth - rightWidth;
            shift /= 2;
            startPoint.X -= shift;
            endPoint.X -= shift;

            // The back vector is longer than the slab box diagonal by 10, so a ray extended by it
            // always reaches past the slab.
            double diagonal = Distance.PointToPoint(slabSolid.MinimumPoint, slabSolid.MaximumPoint);
            diagonal += 10;
            Vector backVector = new Vector(slabVector);
            backVector.Normalize(-diagonal);

            // sideVector is slabVector turned a quarter turn in the XZ plane as (z, y, -x), then
            // scaled to half the total width.
            Vector sideVector = new Vector(slabVector.Z, slabVector.Y, -slabVector.X);
            sideVector.Normalize((rightWidth + leftWidth) / 2);

            Point endLeft = new Point(endPoint.X + sideVector.X, endPoint.Y + sideVector.Y, endPoint.Z + sideVector.Z);
            Point startLeft = new Point(startPoint.X + sideVector.X, startPoint.Y + sideVector.Y, startPoint.Z + sideVector.Z);
            Point startRight = new Point(startPoint.X - sideVector.X, startPoint.Y - sideVector.Y, startPoint.Z - sideVector.Z);
            Point endRight = new Point(endPoint.X - sideVector.X, endPoint.Y - sideVector.Y, endPoint.Z - sideVector.Z);

            // Each side ray runs from the start corner to beyond the end corner. If it hits
            // nothing, it is tried again from the end corner back beyond the start. The highest
            // hit replaces the start corner of that side, so the cut follows the slab's top.
            ArrayList leftHits = slabSolid.Intersect(startLeft, new Point(endLeft.X + backVector.X, endLeft.Y, endLeft.Z + backVector.Z));
            if (leftHits == null || leftHits.Count == 0)
            {
                leftHits = slabSolid.Intersect(endLeft, new Point(startLeft.X + backVector.X, middleY, startLeft.Z + backVector.Z));
            }
            Point leftTop = null;
            adSmallesPoint(ref leftTop, leftHits);

            ArrayList rightHits = slabSolid.Intersect(startRight, new Point(endRight.X + backVector.X, endRight.Y, endRight.Z + backVector.Z));
            if (rightHits == null || rightHits.Count == 0)
            {
                rightHits = slabSolid.Intersect(endRight, new Point(startRight.X + backVector.X, middleY, startRight.Z + backVector.Z));
            }
            Point rightTop = null;
            adSmallesPoint(ref rightTop, rightHits);

            ArrayList contour = new ArrayList();
            contour.Add(startLeft);
            contour.Add(endLeft);
            contour.Add(endRight);
            contour.Add(startRight);

            if (leftTop != null)
            {
                leftTop.Y = middleY;
                ArrayList newContour = new ArrayList();
                newContour.Add(leftTop);
                newContour.Add(endLeft);
                newContour.Add(endRight);
                newContour.Add(startRight);
                contour.Clear();
                contour.AddRange(newContour);
            }
            if (rightTop != null)
            {
                ArrayList newContour = new ArrayList(contour);
                newContour.RemoveAt(newContour.Count - 1);
                newContour.Add(rightTop);
                contour.Clear();
                contour.AddRange(newContour);
            }

            ContourPlate cutPlate = new ContourPlate();
            for (int i = 0; i < contour.Count; i++)
            {
                ContourPoint contourPoint = new ContourPoint(contour[i] as Point, null);
                cutPlate.AddContourPoint(contourPoint);
            }

            // The thickness text has one resource string replaced by another before it is used as
            // the plate profile.
            string profile = (height + 0.26).ToString();
            profile = profile.Replace(StringResources.GetString(27715), StringResources.GetString(27713));
            cutPlate.Profile.ProfileString = profile;
            cutPlate.Position.Depth = Position.DepthEnum.MIDDLE;
            cutPlate.Position.Plane = Position.PlaneEnum.MIDDLE;
            cuts.Add(cutPlate);
        }

        /// <summary>
        /// For positions 0, 1 and 2, returns where a line through cutPoint along the slab direction
        /// meets a horizontal plane at the lower side, the middle or the upper side. For position
        /// 3, it returns the highest slab hit of a line spanning the slab diagonal plus 10 in each
        /// direction. Other positions return with startPoint unchanged.
        /// </summary>
        private void GetCutStartPoint(ref Point startPoint, Point firstSide, Point secondSide, Vector direction, Part slab, Point cutPoint, int position)
        {
            GeometricPlane plane = null;
            Line line = new Line(cutPoint, direction);

            switch (position)
            {
                case 0:
                    SetHorizontalPlane(ref plane, firstSide);
                    startPoint = Intersection.LineToPlane(line, plane);
                    return;
                case 1:
                    Point middle = new Point(firstSide);
                    middle.Z = (firstSide.Z + secondSide.Z) / 2;
                    SetHorizontalPlane(ref plane, middle);
                    startPoint = Intersection.LineToPlane(line, plane);
                    return;
                case 2:
                    SetHorizontalPlane(ref plane, secondSide);
                    startPoint = Intersection.LineToPlane(line, plane);
                    return;
                case 3:
                    Solid slabSolid = slab.GetSolid();
                    ArrayList hits = new ArrayList();
                    double length = Distance.PointToPoint(slabSolid.MinimumPoint, slabSolid.MaximumPoint);
                    length += 10;
                    Vector backVector = new Vector(direction);
                    backVector.Normalize(-length);
                    Vector forwardVector = new Vector(direction);
                    forwardVector.Normalize(length);
                    Point lineStart = new Point(cutPoint.X + backVector.X, cutPoint.Y + backVector.Y, cutPoint.Z + backVector.Z);
                    Point lineEnd = new Point(cutPoint.X + forwardVector.X, cutPoint.Y + forwardVector.Y, cutPoint.Z + forwardVector.Z);
                    hits = slabSolid.Intersect(lineStart, lineEnd);
                    Point topPoint = null;
                    adSmallesPoint(ref topPoint, hits);
                    startPoint = new Point(topPoint);
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// Sets point1 to the entry with the largest Z, keeping the first one on ties: Z values 5,
        /// 12, 12 give the first 12. An empty list leaves point1 unchanged.
        /// </summary>
        void adSmallesPoint(ref Point point1, ArrayList alObj)
        {
            for (int i = 0; i < alObj.Count; i++)
            {
                Point cp = alObj[i] as Point;
                if (i == 0)
                {
                    point1 = cp;
                }
                if (point1.Z < cp.Z)
                {
                    point1 = cp;
                }
            }
        }

        /// <summary>
        /// A plane through origin spanned by X and Y, which is the level at origin.Z.
        /// </summary>
        private void SetHorizontalPlane(ref GeometricPlane plane, Point origin)
        {
            plane = new GeometricPlane(origin, new Vector(100, 0, 0), new Vector(0, 100, 0));
        }

        /// <summary>
        /// Maps a position choice to the shared lists: 1 gives the distribution, 2 only the
        /// first-line mid point, 3 the ends, 4 the inner positions, and 5 and 6 the listed
        /// distances. Other values add nothing.
        /// </summary>
        private void GetCutPositionPoints(ref ArrayList points, int position)
        {
            switch (position)
            {
                case 1:
                    points.AddRange(distributionPoints);
                    return;
                case 2:
                    points.Add(midPoint);
                    return;
                case 3:
                    points.AddRange(endPoints);
                    return;
                case 4:
                    points.AddRange(innerPoints);
                    return;
                case 5:
                    points.AddRange(distanceList1Points);
                    return;
                case 6:
                    points.AddRange(distanceList2Points);
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// Cuts a stepped slot: a neck of boxWidth running from topZ down to a wider box of width
        /// leftWidth + rightWidth and height boxHeight at the bottom. For boxWidth 40, side widths
        /// of 30, boxHeight 50, topZ 200 and a bottom at Z 100, the corners run from X -20 at Z
        /// 200, through X -20 and -30 at Z 150, to X ±30 at Z 100, and back up the right side.
        /// </summary>
        private void CreateBoxCut(Point cutPoint, double topZ, double depth, double boxWidth, double boxHeight, double leftWidth, double rightWidth, double height, Part slab, bool isTop, int position, ArrayList intersections)
        {
            Point upperPoint = new Point(cutPoint);
            Point lowerPoint = new Point(cutPoint);
            Solid slabSolid = slab.GetSolid();

            double outerY = slabSolid.MaximumPoint.Y + 0.26;
            double innerY = slabSolid.MaximumPoint.Y - height;
            if (!isTop)
            {
                outerY = slabSolid.MinimumPoint.Y - 0.26;
                innerY = slabSolid.MinimumPoint.Y + height;
            }
            double middleY = (outerY + innerY) / 2;

            // Position 3 measures the bottom from the highest vertical hit. Other positions use
            // depth as an absolute Z taken from GetCutDepth.
            if (position == 3)
            {
                double highestZ = 0;
                GetHighestZ(ref highestZ, intersections);
                upperPoint.Z = topZ;
                lowerPoint.Z = highestZ - depth;
            }
            else
            {
                upperPoint.Z = topZ;
                lowerPoint.Z = depth;
            }
            upperPoint.Y = middleY;
            lowerPoint.Y = middleY;

            double halfWidth = boxWidth / 2;
            Point upperLeft = new Point(upperPoint);
            upperLeft.X -= halfWidth;
            Point upperRight = new Point(upperPoint);
            upperRight.X += halfWidth;
            Point lowerLeft = new Point(lowerPoint);
            lowerLeft.X -= leftWidth;
            Point lowerRight = new Point(lowerPoint);
            lowerRight.X += rightWidth;
            Point boxLeft = new Point(lowerLeft);
            boxLeft.Z += boxHeight;
            Point boxRight = new Point(lowerRight);
            boxRight.Z += boxHeight;
            Point neckLeft = new Point(boxLeft);
            neckLeft.X += leftWidth - halfWidth;
            Point neckRight = new Point(boxRight);
            neckRight.X -= rightWidth - halfWidth;

            ContourPlate cutPlate = new ContourPlate();
            cutPlate.AddContourPoint(new ContourPoint(upperLeft, null));
            cutPlate.AddContourPoint(new ContourPoint(neckLeft, null));
            cutPlate.AddContourPoint(new ContourPoint(boxLeft, null));
            cutPlate.AddContourPoint(new ContourPoint(lowerLeft, null));
            cutPlate.AddContourPoint(new ContourPoint(lowerRight, null));
            cutPlate.AddContourPoint(new ContourPoint(boxRight, null));
            cutPlate.AddContourPoint(new ContourPoint(neckRight, null));
            cutPlate.AddContourPoint(new ContourPoint(upperRight, null));
            cutPlate.Position.Plane = Position.PlaneEnum.MIDDLE;
            cutPlate.Position.Depth = Position.DepthEnum.MIDDLE;

            // The profile is a resource prefix followed by the band thickness, height + 0.26.
            string profile = StringResources.GetString(27719) + (height + 0.26).ToString();
            profile = profile.Replace(StringResources.GetString(27715), StringResources.GetString(27713));
            cutPlate.Profile.ProfileString = profile;
            pelnovel.Model.PartCut(slab, cutPlate);
        }

        /// <summary>
        /// Cuts with a beam running from topZ down to the cut depth, centred on the top or bottom
        /// band and shifted by half the width difference, like the contour cut. Its profile is
        /// leftWidth + rightWidth wide by height + 0.26.
        /// </summary>
        private void CreateBeamCut(Point cutPoint, double topZ, double depth, double leftWidth, double rightWidth, double height, Part slab, bool isTop, int position, ArrayList intersections)
        {
            Point startPoint = new Point(cutPoint);
            Point endPoint = new Point(cutPoint);
            Solid slabSolid = slab.GetSolid();

            if (position == 3)
            {
                double highestZ = 0;
                GetHighestZ(ref highestZ, intersections);
                startPoint.Z = topZ;
                endPoint.Z = highestZ - depth;
            }
            else
            {
                startPoint.Z = topZ;
                endPoint.Z = depth;
            }

            double outerY = slabSolid.MaximumPoint.Y + 0.26;
            double innerY = slabSolid.MaximumPoint.Y - height;
            if (!isTop)
            {
                outerY = slabSolid.MinimumPoint.Y - 0.26;
                innerY = slabSolid.MinimumPoint.Y + height;
            }
            double middleY = (outerY + innerY) / 2;
            startPoint.Y = middleY;
            endPoint.Y = middleY;

            double shift = leftWidth - rightWidth;
            shift /= 2;
            startPoint.X -= shift;
            endPoint.X -= shift;

            Beam cutBeam = new Beam(startPoint, endPoint);
            string profile = (rightWidth + leftWidth).ToString() + StringResources.GetString(27770) + (height + 0.26).ToString();
            profile = profile.Replace(StringResources.GetString(27715), StringResources.GetString(27713));
            cutBeam.Profile.ProfileString = profile;
            cutBeam.Position.Depth = Position.DepthEnum.MIDDLE;
            cutBeam.Position.Plane = Position.PlaneEnum.MIDDLE;
            pelnovel.Model.PartCut(slab, cutBeam);
        }

        /// <summary>
        /// Returns the largest Z among the points. An empty list leaves highestZ as it was passed
        /// in.
        /// </summary>
        private void GetHighestZ(ref double highestZ, ArrayList points)
        {
            for (int i = 0; i < points.Count; i++)
            {
                Point point = points[i] as Point;
                if (i == 0)
                {
                    highestZ = point.Z;
                }
                if (highestZ < point.Z)
                {
                    highestZ = point.Z;
                }
            }
        }

        /// <summary>
        /// Gives the depth as a Z level: the lower side, the middle or the upper side minus offset,
        /// or, for position 3, just the offset. Sides at Z 0 and 200 with offset 30 give -30, 70
        /// and 170.
        /// </summary>
        private void GetCutDepth(ref double depth, Point firstSide, Point secondSide, int position, double offset)
        {
            switch (position)
            {
                case 0:
                    depth = firstSide.Z - offset;
                    return;
                case 1:
                    depth = (firstSide.Z + secondSide.Z) / 2 - offset;
                    return;
                case 2:
                    depth = secondSide.Z - offset;
                    return;
                case 3:
                    depth = offset;
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// Swaps within each pair so that point1 is at least as high in Z as point2, and point3 at
        /// least as high as point4.
        /// </summary>
        private void SortBoxPoints(ref Point point1, ref Point point2, ref Point point3, ref Point point4)
        {
            if (point1.Z < point2.Z)
            {
                Point tPoint = new Point(point1);
                point1 = point2;
                point2 = tPoint;
            }
            if (point3.Z < point4.Z)
            {
                Point tPoint = new Point(point4);
                point4 = point3;
                point3 = tPoint;
            }
        }

        /// <summary>
        /// Collects the slab hits of rays along X, each reaching 5 beyond the solid's X range at Z
        /// 0, stepping down through the band of height firstAdvCtpTop below firstYPoint. For
        /// firstYPoint 100 and height 20, the rays lie at Y 99.74, 96, 92, 88, 84 and 80.26.
        /// </summary>
        void adAdvCenter(ref ArrayList firstArList, double firstYPoint, double firstAdvCtpTop, Solid sSolid)
        {
            ArrayList invObj1 = new ArrayList();
            double inObj4 = firstAdvCtpTop / 5;
            for (int i = 0; i < 5; i++)
            {
                if (i == 0)
                {
                    invObj1 = sSolid.Intersect(new Point(sSolid.MinimumPoint.X - 5, firstYPoint - 0.26, 0), new Point(sSolid.MaximumPoint.X + 5, firstYPoint - 0.26, 0));
                }
                else
                {
                    invObj1 = sSolid.Intersect(new Point(sSolid.MinimumPoint.X - 5, firstYPoint - i * inObj4, 0), new Point(sSolid.MaximumPoint.X + 5, firstYPoint - i * inObj4, 0));
                }
                firstArList.AddRange(invObj1);
                invObj1 = new ArrayList();
            }
            invObj1 = sSolid.Intersect(new Point(sSolid.MinimumPoint.X - 5, firstYPoint - firstAdvCtpTop + 0.26, 0), new Point(sSolid.MaximumPoint.X + 5, firstYPoint - firstAdvCtpTop + 0.26, 0));
            firstArList.AddRange(invObj1);
        }

        /// <summary>
        /// Returns the index of the last point with negative Z, or 0 when none has one. Z values 5,
        /// -3, -1, 4 give 2.
        /// </summary>
        int GetSmallPoint(ArrayList allArList)
        {
            int num1 = 0;

            for (int ind1 = 0; ind1 < allArList.Count; ind1++)
            {
                double num5 = (allArList[ind1] as Point).Z;
                if (num5 < 0)
                {
                    num1 = ind1;
                }
            }
            return num1;
        }

        /// <summary>
        /// Sets inObj5 to a copy of the point with the smallest X and inObj6 to a copy of the one
        /// with the largest. The first point seeds both, and ties keep the earlier point. An empty
        /// list leaves both as they were passed.
        /// </summary>
        void GetOutEdgesBox2(ArrayList invObj1, ref Point inObj5, ref Point inObj6)
        {
            bool flag1;
            bool flag2;

            foreach (Point point3 in invObj1)
            {
                flag1 = inObj5 == null;
                flag2 = inObj6 == null;
                if (flag1 || flag2)
                {
                    inObj5 = new Point(point3);
                    inObj6 = new Point(point3);
                    continue;
                }
                if (inObj5.X > point3.X)
                {
                    inObj5 = new Point(point3);
                }
                if (inObj6.X < point3.X)
                {
                    inObj6 = new Point(point3);
                }
            }
        }

        /// <summary>
        /// Returns 5 / sin(steepness), where steepness is in radians. That gives 5 at 90 degrees,
        /// 10 at 30 degrees and about 286 at 1 degree; an angle of exactly 0 or 180 degrees returns
        /// 5.
        /// </summary>
        double GetBoxOff2(double steepness)
        {
            double num1 = steepness * Constants.RAD_TO_DEG;

            if (num1 == 0 || steepness * Constants.RAD_TO_DEG == 180)
            {
                return 5;
            }
            return 5 / Math.Sin(steepness);
        }

        /// <summary>
        /// Cuts the part with a contour plate through the given points. Its thickness is adWeldOff1
        /// + adWeldOff3, formatted with the culture named by a resource string.
        /// </summary>
        void CenterOpening(ArrayList invObj3, Part partBeam, double adWeldOff1, double adWeldOff3)
        {
            ContourPlate porEj1 = new ContourPlate();
            for (int i = 0; i < invObj3.Count; i++)
            {
                Point point2 = invObj3[i] as Point;
                porEj1.AddContourPoint(new ContourPoint(point2, null));
            }
            porEj1.Position.Depth = Position.DepthEnum.MIDDLE;
            porEj1.Profile.ProfileString = (adWeldOff1 + adWeldOff3).ToString(new CultureInfo(StringResources.GetString(27768)));
            pelnovel.Model.PartCut(partBeam, porEj1);
        }

        /// <summary>
        /// Decides from the slab box's Z range which side of Z 0 the slab lies on, with true
        /// meaning below. When |minZ| ≥ |maxZ| the sign of minZ decides; otherwise the sign of maxZ
        /// does. Z from -300 to 0 gives true, -50 to 200 gives false, and a range with both ends at
        /// 0 gives true.
        /// </summary>
        public bool IsSlabInMinusZ(Part slab)
        {
            slab.Select();
            Solid solid1 = slab.GetSolid();
            double num1 = solid1.MinimumPoint.Z;
            double num2 = solid1.MaximumPoint.Z;

            double num3 = Math.Abs(num1);
            double num4 = Math.Abs(num2);
            bool flag = true;
            if (Compare.GE(num3, num4))
            {
                if (Compare.LT(num1, 0))
                {
                    flag = true;
                }
                else if (Compare.GT(num1, 0))
                {
                    flag = false;
                }
            }
            else
            {
                if (Compare.GT(num2, 0))
                {
                    flag = false;
                }
                else if (Compare.LT(num2, 0))
                {
                    flag = true;
                }
            }
            return flag;
        }

        /// <summary>
        /// Returns the midpoint of a and c, found by stepping half their distance along the unit
        /// direction from a.
        /// </summary>
        private Point GetMidPoint(Point a, Point c)
        {
            Vector p3D = new Vector(c - a);
            p3D.Normalize();
            return new Point(a + (p3D * (Distance.PointToPoint(c, a) / 2)));
        }

        /// <summary>
        /// Returns the shoelace area of the polygon in the XZ plane, made positive. A 10 by 10
        /// square gives 100 with either winding.
        /// </summary>
        double GetPolyArea2(ref ArrayList pArList)
        {
            double num1 = 0;

            for (int ind1 = 0; ind1 < pArList.Count; ind1++)
            {
                int index1 = (ind1 + 1) % pArList.Count;
                num1 += ((Point)pArList[ind1]).X * ((Point)pArList[index1]).Z;
                num1 -= ((Point)pArList[ind1]).Z * ((Point)pArList[index1]).X;
            }
            num1 /= 2;

            if (num1 < 0)
            {
                return -num1;
            }
            return num1;
        }

        void Swap<T0>(ref T0 a, ref T0 c)
        {
            T0 t0 = a;
            a = c;
            c = t0;
        }

        /// <summary>
        /// A line through the part's origin along its X axis, read after Select.
        /// </summary>
        private Line GetPartLine(Part p1)
        {
            p1.Select();
            CoordinateSystem c1 = p1.GetCoordinateSystem();
            return new Line
            {
                Origin = new Point(c1.Origin),
                Direction = new Vector(c1.AxisX)
            };
        }

        /// <summary>
        /// Returns in basePoint a direction of length 100 chosen by dnPoz. 0 to 3 give ±X and ±Z,
        /// and 8 and 9 give ±Y. 4 and 5 run along slabSideLineBeam, from start to end or back. 6
        /// and 7 use the slab edge direction forced up or down, and any other value gives +Y. It
        /// needs slabSideLineBeam and slabCenter from ComputeHelpPoints.
        /// </summary>
        private void adLeftRightLocalOffset(Part wall, Part slab, int dnPoz, ref Vector basePoint, CoordinateSystem coordWall)
        {
            bool isSlabXMin = IsSlabInMinusZ(slab);

            slabSideLineBeam.Select();
            Point lSol = slabSideLineBeam.StartPoint;
            Point sp = slabCenter;

            Vector upPoint = null;
            Point minW2;
            Point maxW2;
            Vector lendm;
            Vector msEnd;

            // For a contour plate, the edge is its longest contour segment, including the closing
            // segment from the last point back to the first. Among equal lengths, the first one
            // wins.
            if (slab is ContourPlate)
            {
                ContourPlate ctp10 = slab as ContourPlate;

                int ing6 = 0;
                double ing7 = 0;
                for (int i = 0; i < ctp10.Contour.ContourPoints.Count; i++)
                {
                    double ing9 = Distance.PointToPoint((ctp10.Contour.ContourPoints[i] as Point), (ctp10.Contour.ContourPoints[(i + 1) % ctp10.Contour.ContourPoints.Count] as Point));
                    if (Compare.GT(ing9, ing7))
                    {
                        ing7 = ing9;
                        ing6 = i;
                    }
                }
                minW2 = (ctp10.Contour.ContourPoints[ing6] as Point);
                maxW2 = (ctp10.Contour.ContourPoints[(ing6 + 1) % ctp10.Contour.ContourPoints.Count] as Point);
            }
            else
            {
                Beam slabBeam = slab as Beam;
                CoordinateSystem cod = slab.GetCoordinateSystem();
                // For columns and pad footings, the edge runs from the origin along whichever of
                // the Y axis and X × Y has the larger vertical part. It is turned towards the side
                // of Z 0 where the box reaches further. Other beams use the X axis.
                if (slabBeam.Type == Beam.BeamTypeEnum.COLUMN || slabBeam.Type == Beam.BeamTypeEnum.PAD_FOOTING)
                {
                    minW2 = cod.Origin;

                    Vector vW = cod.AxisY;
                    Vector vS = Vector.Cross(cod.AxisX, cod.AxisY);
                    vW.Normalize(500);
                    vS.Normalize(500);

                    Solid sol2 = slab.GetSolid();

                    if (Compare.GT(Math.Abs(vW.Z), Math.Abs(vS.Z)))
                    {
                        if (Compare.GE(Math.Abs(sol2.MinimumPoint.Z), Math.Abs(sol2.MaximumPoint.Z)))
                        {
                            if (Compare.GT(vW.Z, 0))
                                vW *= -1;
                        }
                        else
                        {
                            if (Compare.LT(vW.Z, 0))
                                vW *= -1;
                        }
                        maxW2 = cod.Origin + vW;
                    }
                    else
                    {
                        if (Compare.GE(Math.Abs(sol2.MinimumPoint.Z), Math.Abs(sol2.MaximumPoint.Z)))
                        {
                            if (Compare.GT(vS.Z, 0))
                                vS *= -1;
                        }
                        else
                        {
                            if (Compare.LT(vS.Z, 0))
                                vS *= -1;
                        }
                        maxW2 = cod.Origin + vS;
                    }
                }
                else
                {
                    minW2 = cod.Origin;
                    maxW2 = cod.Origin + cod.AxisX;
                }
            }

            // Of the two opposite 500-long edge directions, the one whose tip lies farther from
            // slabCenter, treating both as points, is kept. Its X and Z are negated when the slab
            // is not below Z 0.
            lendm = new Vector(minW2 - maxW2);
            msEnd = new Vector(maxW2 - minW2);
            lendm.Normalize(500);
            msEnd.Normalize(500);

            if (Distance.PointToPoint(lendm, sp) > Distance.PointToPoint(msEnd, sp))
                upPoint = new Vector(lendm);
            else
                upPoint = new Vector(msEnd);

            if (!isSlabXMin)
            {
                upPoint.X *= -1;
                upPoint.Z *= -1;
            }
            wall.Select();
            if (dnPoz == 0)
            {
                basePoint = new Vector(1000, 0, 0);
            }
            else if (dnPoz == 1)
            {
                basePoint = new Vector(-1000, 0, 0);
            }
            else if (dnPoz == 2)
            {
                basePoint = new Vector(0, 0, 1000);
            }
            else if (dnPoz == 3)
            {
                basePoint = new Vector(0, 0, -1000);
            }
            else if (dnPoz == 4)
            {
                Line l1 = new Line(new Point(0, 0, 0), upPoint);
                GeometricPlane g1 = new GeometricPlane(new Point(0, 0, 0), new Vector(100, 0, 0), new Vector(0, 100, 0));
                Point p1 = Intersection.LineToPlane(l1, g1);
                if (p1 == null)
                {
                    upPoint = new Vector(-upPoint.Z, upPoint.Y, upPoint.X);
                    Vector lVect = new Vector(upPoint);
                    lVect.Normalize(500);
                    if (lVect.Z < 0)
                    {
                        upPoint *= -1;
                    }
                }
                double zx = upPoint.Z;
                upPoint.Z = upPoint.X;
                upPoint.X = -zx;
                upPoint.X *= -1;
                upPoint.Z *= -1;
                basePoint = new Vector(upPoint.X, upPoint.Y, upPoint.Z);
                // Direction 4 ends up as the side line from its start to its end, the start being
                // the end with the smaller X.
                basePoint = new Vector(slabSideLineBeam.EndPoint - slabSideLineBeam.StartPoint);
            }
            else if (dnPoz == 5)
            {
                Line l1 = new Line(new Point(0, 0, 0), upPoint);
                GeometricPlane g1 = new GeometricPlane(new Point(0, 0, 0), new Vector(100, 0, 0), new Vector(0, 100, 0));
                Point p1 = Intersection.LineToPlane(l1, g1);
                if (p1 == null)
                {
                    upPoint = new Vector(-upPoint.Z, upPoint.Y, upPoint.X);
                    Vector lVect = new Vector(upPoint);
                    lVect.Normalize(500);
                    if (lVect.Z < 0)
                    {
                        upPoint *= -1;
                    }
                }
                double zx = upPoint.Z;
                upPoint.Z = upPoint.X;
                upPoint.X = -zx;
                basePoint = new Vector(upPoint.X, upPoint.Y, upPoint.Z);
                // Direction 5 ends up as the reverse of direction 4, running from the side line's
                // end to its start.
                basePoint = new Vector(slabSideLineBeam.StartPoint - slabSideLineBeam.EndPoint);
            }
            else if (dnPoz == 6)
            {
                // When LineToPlane returns null for the line along upPoint and the horizontal
                // plane through the origin, upPoint is turned to (-Z, Y, X) and made to point up,
                // so (500, 0, 0) becomes (0, 0, 500). Otherwise only a downward Z is flipped.
                Line l1 = new Line(new Point(0, 0, 0), upPoint);
                GeometricPlane g1 = new GeometricPlane(new Point(0, 0, 0), new Vector(100, 0, 0), new Vector(0, 100, 0));
                Point p1 = Intersection.LineToPlane(l1, g1);
                if (p1 == null)
                {
                    upPoint = new Vector(-upPoint.Z, upPoint.Y, upPoint.X);
                    Vector lVect = new Vector(upPoint);
                    lVect.Normalize(500);
                    if (lVect.Z < 0)
                    {
                        upPoint *= -1;
                    }
                }
                else if (upPoint.Z < 0)
                {
                    upPoint *= -1;
                }
                basePoint = new Vector(upPoint.X, upPoint.Y, upPoint.Z);
            }
            else if (dnPoz == 7)
            {
                // Direction 7 follows the same steps as direction 6, but forces the result to
                // point down instead of up.
                Line l1 = new Line(new Point(0, 0, 0), upPoint);
                GeometricPlane g1 = new GeometricPlane(new Point(0, 0, 0), new Vector(100, 0, 0), new Vector(0, 100, 0));
                Point p1 = Intersection.LineToPlane(l1, g1);
                if (p1 == null)
                {
                    upPoint = new Vector(-upPoint.Z, upPoint.Y, upPoint.X);
                    Vector lVect = new Vector(upPoint);
                    lVect.Normalize(500);
                    if (lVect.Z > 0)
                    {
                        upPoint *= -1;
                    }
                }
                else if (upPoint.Z > 0)
                {
                    upPoint *= -1;
                }
                basePoint = new Vector(upPoint.X, upPoint.Y, upPoint.Z);
            }
            else if (dnPoz == 8)
            {
                basePoint = new Vector(0, 1000, 0);
            }
            else if (dnPoz == 9)
            {
                basePoint = new Vector(0, -1000, 0);
            }
            else
            {
                basePoint = new Vector(0, 1000, 0);
            }
            // Every direction is scaled to 100 here, so callers that need another length rescale
            // it, as adVertCalcOffset and the cut methods do.
            basePoint.Normalize(100);
        }
    }
}
