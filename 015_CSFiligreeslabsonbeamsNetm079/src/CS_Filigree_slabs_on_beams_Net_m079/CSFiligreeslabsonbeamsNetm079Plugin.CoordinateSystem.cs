/*
 * Derives the local coordinate system used for laying out the slab, clips the main and secondary
 * point lists, and joins them into one polygon description. ComputeCoordinateSystem reads the
 * reference seam and the two boundary objects. It rewrites the shared beamLine and endBoundary
 * fields and may swap them. TrimSecondaryObjects replaces the point list fields with clipped
 * copies, using the fields firstEdgePlane, endPlane and settings. ComputePolygonProperties reads
 * those same six lists. SetPlane is used throughout: points added to it are read in local
 * coordinates between Begin and End, and used as global positions after End.
 */
using System;
using Tekla.Structures.Plugins;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using System.Collections.Generic;
using pelnovel;

namespace CS_Filigree_slabs_on_beams_Net_m079
{
    public partial class CSFiligreeslabsonbeamsNetm079Plugin
    {
        /// <summary>
        /// Returns axes oriented from the reference seam object and an origin at the near corner of
        /// the point lists. As a side effect it sets beamLine and endBoundary from the boundary
        /// objects, possibly swapped so the start boundary lies on the expected side.
        /// </summary>
        private CoordinateSystem ComputeCoordinateSystem()
        {
            CoordinateSystem referenceSeamCoordinateSystem = new CoordinateSystem();

            // Three cases: ControlLine, ContourPlate, and otherwise a Beam, whose cast would yield
            // null for any other type.
            if (ReferenceSeamObject is ControlLine)
            {
                LineSegment line = (ReferenceSeamObject as ControlLine).Line;
                Vector xVector = new Vector(line.Point2 - line.Point1);
                xVector.Normalize();

                // Temporary system with X along the line and Y vertical. Its local Z is therefore
                // horizontal and perpendicular to the line in plan.
                referenceSeamCoordinateSystem = new CoordinateSystem(line.Point1, xVector, new Vector(0, 0, 1));
                SetPlane setPlane = new SetPlane(model);
                setPlane.Add(ReferenceSeamObject);
                setPlane.Begin(referenceSeamCoordinateSystem);
                Point contourPoint0 = new Point(100, 0, 0);
                Point contourPoint90 = new Point(0, 100, 0);
                Point contourPoint180 = new Point(0, 0, 100);
                setPlane.Add(contourPoint0, contourPoint90, contourPoint180);
                setPlane.End();

                // The final Y is the line direction flattened to plan. The final X is the
                // horizontal normal taken from the transformed (0,0,100) point.
                referenceSeamCoordinateSystem.AxisY = new Vector(xVector.X, xVector.Y, 0);
                referenceSeamCoordinateSystem.AxisX = new Vector(contourPoint180 - referenceSeamCoordinateSystem.Origin);
                referenceSeamCoordinateSystem.AxisX.Normalize();
            }
            else if (ReferenceSeamObject is ContourPlate)
            {
                // For a plate, the final X becomes the plate's local Z (its normal), read from the
                // transformed (0,0,100) point.
                referenceSeamCoordinateSystem = (ReferenceSeamObject as ContourPlate).GetCoordinateSystem();
                SetPlane setPlane = new SetPlane(model);
                setPlane.Add(ReferenceSeamObject);
                setPlane.Begin(referenceSeamCoordinateSystem);
                Point contourPoint0 = new Point(100, 0, 0);
                Point contourPoint90 = new Point(0, 100, 0);
                Point contourPoint180 = new Point(0, 0, 100);
                setPlane.Add(contourPoint0, contourPoint90, contourPoint180);
                setPlane.End();
                referenceSeamCoordinateSystem.AxisX = new Vector(contourPoint180 - referenceSeamCoordinateSystem.Origin);
                referenceSeamCoordinateSystem.AxisX.Normalize();
                // Y is taken from whichever of the plate's local X and Y has the smaller vertical
                // component. For example, if local X rises 80 in Z and local Y rises 0, local Y is
                // chosen.
                if (Compare.GT(Math.Abs(new Vector(contourPoint0 - referenceSeamCoordinateSystem.Origin).Z * 100), Math.Abs(new Vector(contourPoint90 - referenceSeamCoordinateSystem.Origin).Z * 100)))
                    referenceSeamCoordinateSystem.AxisY = new Vector(contourPoint90 - referenceSeamCoordinateSystem.Origin);
                else
                    referenceSeamCoordinateSystem.AxisY = new Vector(contourPoint0 - referenceSeamCoordinateSystem.Origin);
                referenceSeamCoordinateSystem.AxisY.Normalize();
            }
            else
            {
                // For a beam, X stays along the beam.
                referenceSeamCoordinateSystem = (ReferenceSeamObject as Beam).GetCoordinateSystem();
                SetPlane setPlane = new SetPlane(model);
                setPlane.Add(ReferenceSeamObject);
                setPlane.Begin(referenceSeamCoordinateSystem);
                Point contourPoint90 = new Point(0, 100, 0);
                Point contourPoint180 = new Point(0, 0, 100);
                setPlane.Add(contourPoint90, contourPoint180);
                setPlane.End();

                // Y is the more horizontal of the beam's local Y and Z axes.
                if (Compare.GT(Math.Abs(new Vector(contourPoint180 - referenceSeamCoordinateSystem.Origin).Z * 100), Math.Abs(new Vector(contourPoint90 - referenceSeamCoordinateSystem.Origin).Z * 100)))
                    referenceSeamCoordinateSystem.AxisY = new Vector(contourPoint90 - referenceSeamCoordinateSystem.Origin);
                else
                    referenceSeamCoordinateSystem.AxisY = new Vector(contourPoint180 - referenceSeamCoordinateSystem.Origin);
                referenceSeamCoordinateSystem.AxisY.Normalize();
            }

            if (BoundaryStartObject is ControlLine)
            {
                beamLine = (BoundaryStartObject as ControlLine).Line;
            }
            else if (BoundaryStartObject is ContourPlate)
            {
                ContourPlate clBoundaryStart = BoundaryStartObject as ContourPlate;
                // The first plate edge is the start boundary. If that edge is vertical (same X and
                // Y), the third contour point is used instead, dropped to the first point's
                // height.
                beamLine.Point1 = clBoundaryStart.Contour.ContourPoints[0] as Point;
                beamLine.Point2 = clBoundaryStart.Contour.ContourPoints[1] as Point;
                if (Compare.EQ(beamLine.Point1.X, beamLine.Point2.X) && Compare.EQ(beamLine.Point1.Y, beamLine.Point2.Y))
                {
                    beamLine.Point2 = clBoundaryStart.Contour.ContourPoints[2] as Point;
                    beamLine.Point2.Z = beamLine.Point1.Z;
                }
            }
            else
            {
                beamLine.Point1 = (BoundaryStartObject as Beam).StartPoint;
                beamLine.Point2 = (BoundaryStartObject as Beam).EndPoint;
            }
            if (BoundaryEndObject is ControlLine)
            {
                endBoundary = (BoundaryEndObject as ControlLine).Line;
            }
            else if (BoundaryEndObject is ContourPlate)
            {
                ContourPlate clBoundaryEnd = BoundaryEndObject as ContourPlate;
                endBoundary.Point1 = clBoundaryEnd.Contour.ContourPoints[0] as Point;
                endBoundary.Point2 = clBoundaryEnd.Contour.ContourPoints[1] as Point;
                if (Compare.EQ(endBoundary.Point1.X, endBoundary.Point2.X) && Compare.EQ(endBoundary.Point1.Y, endBoundary.Point2.Y))
                {
                    endBoundary.Point2 = clBoundaryEnd.Contour.ContourPoints[2] as Point;
                    endBoundary.Point2.Z = endBoundary.Point1.Z;
                }
            }
            else
            {
                endBoundary.Point1 = (BoundaryEndObject as Beam).StartPoint;
                endBoundary.Point2 = (BoundaryEndObject as Beam).EndPoint;
            }

            bool xFlip = false;
            bool yFlip = false;
            List<Point> leftMainObjOrdered;
            // When the setting equals 6, the filler plate's contour points are used. Otherwise the
            // ordered list is the same List object as LeftMainObjList, so the sort below also
            // reorders that field.
            if (settings.LeftMainObjects != 6)
                leftMainObjOrdered = LeftMainObjList;
            else
                leftMainObjOrdered = SlabGeometry.GetContourPlatePoints(LeftMainFillerObject);
            List<Point> rightMainObjOrdered;
            if (settings.RightMainObjects != 6)
                rightMainObjOrdered = RightMainObjList;
            else
                rightMainObjOrdered = SlabGeometry.GetContourPlatePoints(RightMainFillerObject);
            SetPlane defultPlane = new SetPlane(model);
            defultPlane.Add(leftMainObjOrdered);
            defultPlane.Add(rightMainObjOrdered);
            defultPlane.Add(beamLine.Point1, endBoundary.Point1);
            // Between Begin and End the added points are in seam coordinates, so the sort and the
            // sign tests below work on local X and Y.
            defultPlane.Begin(referenceSeamCoordinateSystem);
            leftMainObjOrdered.Sort(PointUtils.SortC);
            rightMainObjOrdered.Sort(PointUtils.SortC);
            // Flip X if the start boundary lies on the positive side of the seam or the end
            // boundary on the negative side.
            if (Compare.GT(beamLine.Point1.X, 0) || Compare.LT(endBoundary.Point1.X, 0))
                xFlip = true;
            // Flip Y if the first sorted left point lies below the first sorted right point in
            // local Y. This test needs both lists to be non-empty.
            if (leftMainObjOrdered.Count > 0 && rightMainObjOrdered.Count > 0 && Compare.LT(leftMainObjOrdered[0].Y, rightMainObjOrdered[0].Y))
                yFlip = true;
            defultPlane.End();

            // Axes are always reversed in pairs. The local Z stays the same and the system keeps
            // its handedness. X only: boundaries are swapped and the axes are unchanged. Both: X
            // and Y are reversed with no swap. Y only: both axes are reversed and the boundaries
            // are swapped.
            if (xFlip)
            {
                if (!yFlip)
                {
                    LineSegment bSl = new LineSegment(beamLine.Point1, beamLine.Point2);
                    beamLine = new LineSegment(endBoundary.Point1, endBoundary.Point2);
                    endBoundary = bSl;
                }
                else
                    referenceSeamCoordinateSystem.AxisX *= -1;
            }

            if (yFlip)
            {
                referenceSeamCoordinateSystem.AxisY *= -1;
                if (!xFlip)
                {
                    LineSegment bEl = new LineSegment(beamLine.Point1, beamLine.Point2);
                    beamLine = new LineSegment(endBoundary.Point1, endBoundary.Point2);
                    endBoundary = bEl;
                    referenceSeamCoordinateSystem.AxisX *= -1;
                }
            }

            Point refPoint = new Point();
            // With no points in any list, the origin from the seam object is kept.
            if (LeftMainObjList.Count > 0 || RightMainObjList.Count > 0 || LeftSecObjList.Count > 0 || RightSecObjList.Count > 0)
            {
                xFlip = false;
                defultPlane.Add(LeftMainObjList);
                defultPlane.Add(RightMainObjList);
                defultPlane.Add(LeftSecObjList);
                defultPlane.Add(RightSecObjList);
                defultPlane.Begin(referenceSeamCoordinateSystem);
                Point plus = new Point(1, 0, 0);
                if (ReferenceSeamObject is ControlLine)
                {
                    LeftMainObjList.Sort(PointUtils.SortC);
                    // For a control line seam whose left main run spans more than 1000, the run's
                    // slope is blended into the X axis.
                    if (LeftMainObjList.Count > 0 && Compare.GT(Distance.PointToPoint(LeftMainObjList[0], LeftMainObjList[LeftMainObjList.Count - 1]), 1000))
                    {
                        xFlip = true;
                        Vector addedAxisX = new Vector(LeftMainObjList[LeftMainObjList.Count - 1] - LeftMainObjList[0]);
                        addedAxisX.Normalize();
                        plus = addedAxisX;
                        defultPlane.Add(plus);
                        defultPlane.End();
                        // The direction is recomputed after End, so it is now in global
                        // coordinates. Its Z is then added to AxisX to tilt the axis along the
                        // run's gradient.
                        addedAxisX = new Vector(LeftMainObjList[LeftMainObjList.Count - 1] - LeftMainObjList[0]);
                        addedAxisX.Normalize();
                        referenceSeamCoordinateSystem.AxisX.Z += addedAxisX.Z;
                        referenceSeamCoordinateSystem.AxisX.Normalize();
                        // The plane is restarted with the tilted axes, so the extents below are
                        // measured in the final system.
                        defultPlane.Begin(referenceSeamCoordinateSystem);
                    }
                }
                // The sentinels start at the int limits and are narrowed by each ProcessPointList
                // call across all non-empty lists.
                double minX = int.MaxValue;
                double minY = minX;
                double maxZ = int.MinValue;
                double zStart = minX;
                PointUtils.ProcessPointList(LeftMainObjList, ref minX, ref minY, ref maxZ, ref zStart);
                PointUtils.ProcessPointList(RightMainObjList, ref minX, ref minY, ref maxZ, ref zStart);
                if (LeftSecObjList.Count > 0)
                    PointUtils.ProcessPointList(LeftSecObjList, ref minX, ref minY, ref maxZ, ref zStart);
                if (RightSecObjList.Count > 0)
                    PointUtils.ProcessPointList(RightSecObjList, ref minX, ref minY, ref maxZ, ref zStart);
                // The origin candidate is built in local coordinates as X 0, Y minX, Z minY. It is
                // converted back by End before it becomes Origin.
                refPoint = new Point(0, minX, minY);
                defultPlane.Add(refPoint);
                defultPlane.End();
                referenceSeamCoordinateSystem.Origin = refPoint;
            }
            return referenceSeamCoordinateSystem;
        }

        /// <summary>
        /// Builds the inner secondary lists from the unclipped main lists, then clips every list
        /// between firstEdgePlane and endPlane with its own signed offset. Left lists pass positive
        /// main and negative secondary offsets, and right lists the opposite signs.
        /// </summary>
        private void TrimSecondaryObjects(bool includeHalfBar, bool includeHalfMiddleBar)
        {
            // A list taken from a filler plate keeps its contour order; otherwise it is sorted
            // first.
            if (LeftMainFillerObject == null)
                LeftMainObjList.Sort(PointUtils.SortC);

            LeftSecInObjList = new List<Point>();
            // AddLeftSection runs on every left main point before clipping, so LeftSecInObjList
            // covers the full run.
            LeftMainObjList.ForEach(AddLeftSection);
            LeftSecInObjList.Sort(PointUtils.SortC);
            // The clipped left main list is held in a local and only assigned after the left
            // secondary lists are clipped.
            List<Point> tempObjList = SlabGeometry.ClipPointsToPlanes(LeftMainObjList, settings.MainLeftDist, firstEdgePlane, endPlane, includeHalfBar);

            if (RightMainFillerObject == null)
                RightMainObjList.Sort(PointUtils.SortC);

            RightSecInObjList = new List<Point>();
            RightMainObjList.ForEach(AddRightSection);
            RightSecInObjList.Sort(PointUtils.SortC);
            RightMainObjList = SlabGeometry.ClipPointsToPlanes(RightMainObjList, -settings.MainRightDist, firstEdgePlane, endPlane, includeHalfMiddleBar);

            LeftSecObjList.Sort(PointUtils.SortC);
            // The outer secondary lists never add the half bar.
            LeftSecObjList = SlabGeometry.ClipPointsToPlanes(LeftSecObjList, -settings.LeftLeftDist, firstEdgePlane, endPlane, false);
            LeftSecInObjList = SlabGeometry.ClipPointsToPlanes(LeftSecInObjList, -settings.LeftRightDist, firstEdgePlane, endPlane, includeHalfBar);
            LeftMainObjList = tempObjList;

            RightSecObjList.Sort(PointUtils.SortC);
            RightSecObjList = SlabGeometry.ClipPointsToPlanes(RightSecObjList, settings.RightRightDist, firstEdgePlane, endPlane, false);

            RightSecInObjList = SlabGeometry.ClipPointsToPlanes(RightSecInObjList, settings.RightLeftDist, firstEdgePlane, endPlane, includeHalfMiddleBar);
        }

        /// <summary>
        /// Starts the polygon from the left main points, then merges the right main list and the
        /// four secondary lists in a fixed order, each with the flag false. It reads the lists as
        /// TrimSecondaryObjects left them, if it has run.
        /// </summary>
        private Constants.PolygonProperties ComputePolygonProperties()
        {
            Constants.PolygonProperties pp = PointUtils.CreateComplexPolygon(LeftMainObjList);

            SlabGeometry.AddPolygon(RightMainObjList, ref pp, false);
            SlabGeometry.AddPolygon(LeftSecInObjList, ref pp, false);
            SlabGeometry.AddPolygon(LeftSecObjList, ref pp, false);
            SlabGeometry.AddPolygon(RightSecInObjList, ref pp, false);
            SlabGeometry.AddPolygon(RightSecObjList, ref pp, false);

            return pp;
        }
    }
}
