/*
 * Builds filigree slab parts over beams in a Tekla Structures model: slab bodies from outline
 * points, plus border filler profiles along their edges. BuildFlatSlab and BuildSlopedSlab order
 * and project an outline and derive a span line through its middle. They then create a bounded
 * beam or a contour plate, wrap it in a FiligreeObject and append it to leftFiligrees,
 * leftFiligrees2 or centerFiligrees. The two filler methods take a finished FiligreeObject and the
 * running partHangerList, pick a profile height from that list or from the outline, create side or
 * end beams, cut them with the outline and append them to the list. Each geometric step runs
 * inside a SetPlane frame opened with Begin and closed with End. With slab unification on,
 * four-point outlines are matched into shared shape groups.
 */
using System;
using System.Collections.Generic;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;
using pelnovel;

namespace CS_Filigree_slabs_on_beams_Net_m079
{
    public partial class CSFiligreeslabsonbeamsNetm079Plugin : PluginBase
    {
        #region CreateBorderFillers

        /// <summary>
        /// Adds at most one left and one right border filler profile for a slab whose main slab on
        /// that side is off. Each new beam is appended to partHangerList, so the right side can
        /// read heights from parts the left side just added.
        /// </summary>
        private void CreateBorderFillers(FiligreeObject filigreeObject, ref List<Part> partHangerList)
        {
            // Each flag needs the border on, the main slab on that side off, and at least two
            // border points; with neither set, nothing is created.
            var normal = false;
            var parallel = false;
            if (settings.LeftBorder == 1 && settings.MainLeftSlab == 0 && filigreeObject.leftBorderPoints.Count > 1)
                normal = true;
            if (settings.RightBorder == 1 && settings.MainRightSlab == 0 && filigreeObject.rightBorderPoints.Count > 1)
                parallel = true;
            if (!(normal || parallel))
                return;

            // Sign applied to the thickness offsets at 74-75 and 124-125; it becomes -1 when the
            // raised reference point has negative Z in the filigree frame.
            var value = 1;
            //Find point on Z axis
            var filRefPoint = new Point(filigreeObject.filigreeCoordinate.Origin);
            // Example: thickness 60 and a filigree frame whose Z runs against global up give a
            // local Z near -60, so value becomes -1 and the offsets subtract 60.
            filRefPoint = filRefPoint + new Vector(0, 0, settings.SlabProfileThickness);
            //Find Beam Midline
            var middleIntersectOrigin = new Point(filigreeObject.intersectLine.Origin);
            // Fallback midline: two points 100 units apart along intersectLine, used only to give
            // CutBeamWithContour a line to cut against.
            var middleIntersectEnd = new Point(filigreeObject.intersectLine.Origin + 100 * filigreeObject.intersectLine.Direction);
            // A middleLine with a zero direction vector is treated like a missing one.
            if (filigreeObject.middleLine != null && filigreeObject.middleLine.Direction != new Vector())
            {
                middleIntersectOrigin = new Point(filigreeObject.middleLine.Origin);
                middleIntersectEnd = new Point(filigreeObject.middleLine.Origin + 100 * filigreeObject.middleLine.Direction);
            }
            // Z values are read only after Begin, so every point, line and part registered here is
            // used in the filigree coordinate system until End.
            var plane = new SetPlane(model);
            plane.Add(filigreeObject.intersectionPoints);
            plane.Add(filigreeObject.leftBorderPoints);
            plane.Add(filigreeObject.rightBorderPoints);
            plane.Add(middleIntersectOrigin, middleIntersectEnd);
            plane.Add(filRefPoint);
            plane.Add(partHangerList);
            plane.Begin(filigreeObject.filigreeCoordinate);
            // Lowest Z of the intersection outline; it is the profile height whenever no hanger
            // beam supplies one.
            var minZ = PointUtils.CreateComplexPolygon(filigreeObject.intersectionPoints).minZ;
            if (Compare.LT(filRefPoint.Z, 0)) value = -1;

            if (normal)
            {
                //create leftProfile
                var filLeftRefPoint1 = new Point(filigreeObject.leftBorderPoints[0]);
                var filLeftRefPoint2 = new Point(filigreeObject.leftBorderPoints[1]);
                // The casts below expect the parts in partHangerList to be Beam instances; any
                // other Part type would throw InvalidCastException.
                if (settings.SlabType == 0 || filigreeObject.beam is Beam)
                {
                    if (partHangerList.Count > 0)
                    {
                        // Left filler sits at the height of the end point of the last hanger part
                        // created so far.
                        filLeftRefPoint1.Z = ((Beam)partHangerList[partHangerList.Count - 1]).EndPoint.Z;
                        filLeftRefPoint2.Z = ((Beam)partHangerList[partHangerList.Count - 1]).EndPoint.Z;
                    }
                    else
                    {
                        filLeftRefPoint1.Z = minZ;
                        filLeftRefPoint2.Z = minZ;
                    }
                }
                else
                {
                    filLeftRefPoint1.Z = minZ;
                    filLeftRefPoint2.Z = minZ;
                }
                // BorderPosition 0 moves both points by one slab thickness in the direction of
                // value and later gets depth FRONT; other values keep the reference height and get
                // BEHIND.
                if (settings.BorderPosition == 0)
                {
                    filLeftRefPoint1.Z = filLeftRefPoint1.Z + settings.SlabProfileThickness * value;
                    filLeftRefPoint2.Z = filLeftRefPoint2.Z + settings.SlabProfileThickness * value;
                }
                // The right side at 127 uses the opposite rule, so for one startDir the two
                // fillers get opposite position planes.
                var plane1 = Position.PlaneEnum.LEFT;
                if (!filigreeObject.startDir)
                    plane1 = Position.PlaneEnum.RIGHT;
                if (CreateSideBeam(filLeftRefPoint1, filLeftRefPoint2, out Beam beam, plane1))
                {
                    SlabGeometry.CutBeamWithContour(ref beam, filigreeObject.intersectionPoints, middleIntersectOrigin, middleIntersectEnd);
                    // The beam is registered before End so it returns with the other registered
                    // objects before its position is set and Modify commits it; Begin at 92
                    // reopens the frame for the right side.
                    plane.Add(beam);
                    plane.End();
                    if (settings.BorderPosition == 0)
                        beam.Position.Depth = Position.DepthEnum.FRONT;
                    else
                        beam.Position.Depth = Position.DepthEnum.BEHIND;
                    beam.Position.Plane = plane1;
                    beam.Modify();
                    partHangerList.Add(beam);
                    plane.Begin(filigreeObject.filigreeCoordinate);
                }
            }

            if (parallel)
            {
                //create rightProfile
                var filRightRefPoint1 = new Point(filigreeObject.rightBorderPoints[0]);
                var filRightRefPoint2 = new Point(filigreeObject.rightBorderPoints[1]);
                if (settings.SlabType == 0 || filigreeObject.beam is Beam)
                {
                    if (partHangerList.Count > 0)
                    {
                        // If the left filler was just appended it is the last entry, so the index
                        // steps back one. Example: [h0] becomes [h0, L] and the right side reads
                        // h0.StartPoint.Z.
                        var index = partHangerList.Count - 1;
                        if (normal && partHangerList.Count > 1)
                            index = partHangerList.Count-2;
                        filRightRefPoint1.Z = ((Beam)partHangerList[index]).StartPoint.Z;
                        filRightRefPoint2.Z = ((Beam)partHangerList[index]).StartPoint.Z;
                    }
                    else
                    {
                        filRightRefPoint1.Z = minZ;
                        filRightRefPoint2.Z = minZ;
                    }
                }
                else
                {
                    filRightRefPoint1.Z = minZ;
                    filRightRefPoint2.Z = minZ;
                }
                if (settings.BorderPosition == 0)
                {
                    filRightRefPoint1.Z = filRightRefPoint1.Z + settings.SlabProfileThickness * value;
                    filRightRefPoint2.Z = filRightRefPoint2.Z + settings.SlabProfileThickness * value;
                }
                var plane1 = Position.PlaneEnum.LEFT;
                if (filigreeObject.startDir)
                    plane1 = Position.PlaneEnum.RIGHT;
                if (CreateEndBeam(filRightRefPoint1, filRightRefPoint2, out Beam beam, plane1))
                {
                    SlabGeometry.CutBeamWithContour(ref beam, filigreeObject.intersectionPoints, middleIntersectOrigin, middleIntersectEnd);
                    plane.Add(beam);
                    plane.End();
                    if (settings.BorderPosition == 0)
                        beam.Position.Depth = Position.DepthEnum.FRONT;
                    else
                        beam.Position.Depth = Position.DepthEnum.BEHIND;
                    beam.Position.Plane = plane1;
                    beam.Modify();
                    partHangerList.Add(beam);
                    plane.Begin(filigreeObject.filigreeCoordinate);
                }
            }
            // Closes the frame reopened after the last filler, or the one from 45 when no beam was
            // created.
            plane.End();
        }

        #endregion

        #region BuildFlatSlab
        /// <summary>
        /// Creates one flat slab part from an outline. Exactly one entry is added to leftFiligrees
        /// on every path, null when the outline is degenerate or creation fails. AxisX of the
        /// caller's coordinate system is rewritten through ref.
        /// </summary>
        private void BuildFlatSlab(List<Point> pointList, out GeometricPlane workingPlane, Line startLine, Line endLine, Line lineOnBeam, ref List<Part> partHangerList, GeometricPlane pointPlane, ref CoordinateSystem localCoordinateSystem, out Vector workingVector, bool myDir, List<Point> startProfilePoints, List<Point> endProfilePoints, Constants.SlabDefinition slabSet)
        {
            // Both out values must be set before the early returns; defaults are an empty plane
            // and global Y, replaced by pointPlane and its frame's Y axis when a plane is given.
            workingPlane = new GeometricPlane();
            workingVector = new Vector(0, 1, 0);
            if (pointPlane != null)
            {
                workingPlane = pointPlane;
                workingVector = localCoordinateSystem.AxisY;
            }

            if (pointList.Count <= 2)
            {
                leftFiligrees.Add(null);
                return;
            }

            // Puts the outline into a consistent point order before projection and bounding-box
            // work.
            PointUtils.RearrangeDesiredOrder(ref pointList);
            PointUtils.RearrangeDesiredOrderClockWise(ref pointList);
            PointUtils.RearrangeDesiredOrder(ref pointList);

            if (pointPlane != null)
            {
                workingPlane = pointPlane;
                // Outline and profile points are projected onto pointPlane between the start and
                // end lines; profile lists with fewer than two points are left as they are.
                pointList = ProjectPointsOntoEdges(pointList, pointPlane, startLine, endLine);
                if (startProfilePoints.Count > 1) 
                    startProfilePoints = ProjectPointsOntoEdges(startProfilePoints, pointPlane, startLine, endLine);
                if (endProfilePoints.Count > 1)
                    endProfilePoints = ProjectPointsOntoEdges(endProfilePoints, pointPlane, startLine, endLine);
            }

            // A three-point outline whose two sides from the middle point are both 15 or less is
            // skipped. Example: sides of 10 and 12 add null.
            if (pointList.Count == 3 && Compare.LE(Distance.PointToPoint(pointList[0], pointList[1]), 15) && Compare.LE(Distance.PointToPoint(pointList[2], pointList[1]), 15))
            {
                leftFiligrees.Add(null);
                return;
            }

            // create slope lines for filigree
            if (pointList.Count > 2)
            {
                var plane = new SetPlane(model);
                plane.Add(pointList);
                plane.Begin(localCoordinateSystem);
                // In the local frame, refP1 and refP2 span the outline's Y range at its middle X
                // and lowest Z.
                var filPly = PointUtils.CreateComplexPolygon(pointList);
                var middleX = (filPly.maxX + filPly.minX) / 2;
                var refP1 = new Point(middleX, filPly.minY, filPly.minZ);
                var refP2 = new Point(middleX, filPly.maxY, filPly.minZ);
                
                plane.Add(refP1, refP2);
                // After End the outline and both reference points are no longer local, so the
                // bounding box and middle X are computed again before building refP3 and refP4.
                plane.End();
                filPly = PointUtils.CreateComplexPolygon(pointList);
                middleX = (filPly.maxX + filPly.minX) / 2;
                var refP3 = new Point(middleX, filPly.minY, refP1.Z);
                var refP4 = new Point(middleX, filPly.maxY, refP2.Z);
                // When refP3 lies nearer refP2 than refP1, the Y ends are swapped so refP3 matches
                // the refP1 end and refP4 the refP2 end.
                if (Compare.LT(Distance.PointToPoint(refP2, refP3), Distance.PointToPoint(refP1, refP3)))
                {
                    refP3.Y = filPly.maxY;
                    refP4.Y = filPly.minY;
                }
                // A beam line with a zero direction is ignored, as at 33.
                if (lineOnBeam != null && lineOnBeam.Direction != new Vector())
                {
                    refP3 = Projection.PointToLine(refP3, lineOnBeam);
                    refP4 = Projection.PointToLine(refP4, lineOnBeam);
                }
                // Normalized span direction of the slab, also returned to the caller through out.
                workingVector = new Vector(refP4 - refP3);
                workingVector.Normalize();
                plane.Add(refP3, refP4);
                plane.Begin(localCoordinateSystem.Origin, localCoordinateSystem.AxisX, workingVector);
                var z = new Vector(refP4 - refP3);
                // Perpendicular to the span in the XY plane. Example: z = (0, 500, 0) gives (500,
                // 0, 0).
                var multiplying = new Vector(z.Y, -z.X, 0);                                
                plane.Add(multiplying);
                plane.End();
                // New X axis from the origin and the perpendicular brought back by End, normalized
                // and written into the caller's coordinate system.
                var xDir = new Vector(localCoordinateSystem.Origin - multiplying);
                xDir.Normalize();
                localCoordinateSystem.AxisX = xDir;
                // Bounded beam when SlabType is 0 or the slab is not adjusted on beams; only
                // SlabType 1 with ADJUST_ON_BEAMS reaches the contour plate below.
                if (settings.SlabType == 0 || slabSet.slabAdjustmentType != Constants.SlabAdjustmentType.ADJUST_ON_BEAMS)
                {
                    plane.Begin(localCoordinateSystem.Origin, localCoordinateSystem.AxisX, workingVector);
                    var LCS = new CoordinateSystem(localCoordinateSystem.Origin, localCoordinateSystem.AxisX, workingVector);
                    // refP3 and refP4 are still registered, so the beam is placed in the frame
                    // opened just above, along the span on its middle plane.
                    if (CreateBoundedBeam(refP3, refP4, out Beam beam, out List<Point> beamPoints, slabSet, Position.PlaneEnum.MIDDLE))
                    {
                        var filigree = new FiligreeObject(pointList, LCS, beam, beamPoints,
                            startLine, lineOnBeam, startProfilePoints, endProfilePoints,
                            myDir, settings.UnifyAngleTolerance, slabSet.slabProfileWidth);
                        RegisterMainShape(pointList, ref filigree);
                        leftFiligrees.Add(filigree);
                    }
                    else
                        leftFiligrees.Add(null);
                    plane.End();
                    return;
                }
                // The edit flag needs myDir, SlabType 1, and either unification off or an outline
                // other than four points.
                if (CreateContourPlate(pointList, out ContourPlate contourPlate, myDir && settings.SlabType == 1 && (settings.UnifySlabs == 0 || !(pointList.Count == 4))))
                {
                    // The new plate joins the registered objects so the reopened frame matches
                    // LCS2 given to the FiligreeObject.
                    plane.Add(contourPlate);
                    plane.Begin(localCoordinateSystem.Origin, localCoordinateSystem.AxisX, workingVector);
                }
                else
                {
                    leftFiligrees.Add(null);
                    return;
                }
                var LCS2 = new CoordinateSystem(localCoordinateSystem.Origin, localCoordinateSystem.AxisX, workingVector);
                var filigree2 = new FiligreeObject(pointList, LCS2, contourPlate, new List<Point>(),
                    startLine, lineOnBeam, startProfilePoints, endProfilePoints,
                    myDir, settings.UnifyAngleTolerance, slabSet.slabProfileWidth);
                RegisterMainShape(pointList, ref filigree2);
                leftFiligrees.Add(filigree2);
                plane.End();
                return;
            }
            // Reached when projection cut the outline to two points or fewer.
            leftFiligrees.Add(null);
        }
        #endregion

        #region CreateSlopedBeamFiller

        /// <summary>
        /// Adds one filler profile on the chosen side of a sloped slab along joistModifiedPoints,
        /// only when that side's border is on.
        /// </summary>
        private void CreateSlopedBeamFiller(FiligreeObject filigreeObject, ref List<Part> partHangerList, bool sideDirectionIsLeft, List<Point> joistModifiedPoints)
        {
            // Requires the main slab on that side to be on, the reverse of CreateBorderFillers, so
            // one set of settings lets only one of the two methods fill a side.
            var sideIsDrawn = sideDirectionIsLeft
                ? settings.LeftBorder == 1 && settings.MainLeftSlab == 1
                : settings.RightBorder == 1 && settings.MainRightSlab == 1;
            if (!sideIsDrawn || joistModifiedPoints.Count <= 1)
                return;

            var value = 1;
            //Find point on Z axis
            var filRefPoint = new Point(filigreeObject.slopedCoordination.Origin);
            filRefPoint = filRefPoint + new Vector(0, 0, settings.SlabProfileThickness);
            //Find Beam Midline
            var middleIntersectOrigin = new Point(filigreeObject.middleLine.Origin);
            var middleIntersectEnd =
                new Point(filigreeObject.middleLine.Origin + 100 * filigreeObject.middleLine.Direction);
            var plane = new SetPlane(model);
            plane.Add(filigreeObject.intersectionPoints);
            plane.Add(filigreeObject.beamPoints);
            plane.Add(joistModifiedPoints);
            plane.Add(middleIntersectOrigin, middleIntersectEnd);
            plane.Add(filRefPoint);
            plane.Add(partHangerList);
            plane.Begin(filigreeObject.slopedCoordination);
            var polygonValue = PointUtils.CreateComplexPolygon(filigreeObject.intersectionPoints);
            if (Compare.LT(filRefPoint.Z, 0)) value = -1;

            //create leftProfile
            var filLeftRefPoint1 = new Point(joistModifiedPoints[0]);
            var filLeftRefPoint2 = new Point(joistModifiedPoints[1]);
            var minZ = polygonValue.minZ;

            // Height order: a hanger beam's end (left) or start (right) Z; else beamPoints[1]
            // (left) or beamPoints[0] (right) when hangers exist; else the outline's lowest Z.
            if (settings.SlabType == 0 || filigreeObject.beam is Beam)
            {
                if (partHangerList.Count > 0)
                {
                    minZ = ((Beam)partHangerList[partHangerList.Count - 1]).EndPoint.Z;
                    if (!sideDirectionIsLeft)
                        minZ = ((Beam)partHangerList[partHangerList.Count - 1]).StartPoint.Z;
                    filLeftRefPoint1.Z = minZ;
                    filLeftRefPoint2.Z = minZ;
                }
                else
                {
                    filLeftRefPoint1.Z = polygonValue.minZ;
                    filLeftRefPoint2.Z = polygonValue.minZ;
                }
            }
            else if (partHangerList.Count > 0 && filigreeObject.beamPoints.Count >= 2)
            {
                minZ = filigreeObject.beamPoints[1].Z;
                if (!sideDirectionIsLeft)
                    minZ = filigreeObject.beamPoints[0].Z;
                filLeftRefPoint1.Z = minZ;
                filLeftRefPoint2.Z = minZ;
            }
            else
            {
                filLeftRefPoint1.Z = polygonValue.minZ;
                filLeftRefPoint2.Z = polygonValue.minZ;
            }

            // Same thickness offset and depth rule as in CreateBorderFillers.
            if (settings.BorderPosition == 0)
            {
                filLeftRefPoint1.Z = filLeftRefPoint1.Z + settings.SlabProfileThickness * value;
                filLeftRefPoint2.Z = filLeftRefPoint2.Z + settings.SlabProfileThickness * value;
            }                    

            var plane1 = Position.PlaneEnum.LEFT;
            // RIGHT exactly when startDir differs from sideDirectionIsLeft, matching the left and
            // right rules of CreateBorderFillers.
            if ((!filigreeObject.startDir && sideDirectionIsLeft) || (filigreeObject.startDir && !sideDirectionIsLeft))
                plane1 = Position.PlaneEnum.RIGHT;
            // Short-circuit evaluation calls only the creator for the requested side; beam is
            // assigned by whichever call runs.
            if ((sideDirectionIsLeft && CreateSideBeam(filLeftRefPoint1, filLeftRefPoint2, out Beam beam, plane1)) ||
                (!sideDirectionIsLeft && CreateEndBeam(filLeftRefPoint1, filLeftRefPoint2, out beam, plane1)))
            {
                SlabGeometry.CutBeamWithContour(ref beam, filigreeObject.intersectionPoints,
                    middleIntersectOrigin, middleIntersectEnd);
                // Registered before End, then positioned, committed and appended, and the sloped
                // frame is reopened for the final End.
                plane.Add(beam);
                plane.End();
                if (settings.BorderPosition == 0)
                    beam.Position.Depth = Position.DepthEnum.FRONT;
                else
                    beam.Position.Depth = Position.DepthEnum.BEHIND;
                beam.Position.Plane = plane1;
                beam.Modify();
                partHangerList.Add(beam);
                plane.Begin(filigreeObject.slopedCoordination);
            }
            plane.End();
        }

        #endregion

        #region BuildSlopedSlab
        /// <summary>
        /// Creates one sloped slab part. Exactly one entry is added to leftFiligrees2 when isLeft,
        /// otherwise to centerFiligrees, null when the outline is degenerate or creation fails.
        /// </summary>
        private void BuildSlopedSlab(List<Point> pointList, GeometricPlane pointPlane, Line startLine, Line endLine, Line lineOnBeam, ref List<Part> partHangerList, CoordinateSystem localCoordinateSystem, Vector workingVector, bool isLeft, bool myDir, List<Point> profilePoints, Constants.SlabDefinition slabSet)
        {
            if (pointList.Count <= 2)
            {
                if (isLeft)
                    leftFiligrees2.Add(null);
                else
                    centerFiligrees.Add(null);
                return;
            }

            PointUtils.RearrangeDesiredOrder(ref pointList);
            PointUtils.RearrangeDesiredOrderClockWise(ref pointList);
            PointUtils.RearrangeDesiredOrder(ref pointList);
            pointList = ProjectPointsOntoEdges(pointList, pointPlane, startLine, endLine);
            // Fresh copies of the frame, plane and lines, so the adjustment below changes none of
            // the caller's objects.
            var newCoordinateSystem = new CoordinateSystem(new Point(localCoordinateSystem.Origin), new Vector(localCoordinateSystem.AxisX), new Vector(localCoordinateSystem.AxisY));
            var newPlane = new GeometricPlane(new Point(pointPlane.Origin), new Vector(pointPlane.Normal));
            Line newStartLine = null;
            Line newEndLine = null;
            Line newLineOnBeam = null;
            if (startLine != null)
                newStartLine = new Line(new Point(startLine.Origin), new Vector(startLine.Direction));
            if (endLine != null)
                newEndLine = new Line(new Point(endLine.Origin), new Vector(endLine.Direction));
            if (lineOnBeam != null)
                newLineOnBeam = new Line(new Point(lineOnBeam.Origin), new Vector(lineOnBeam.Direction));
            // Tries to fit the plane and frame to the main filler part on this side; on success
            // addFilValue is the height shift applied to the copied lines.
            if (SlabGeometry.TryAdjustPlaneToParts(ref pointList, isLeft ? LeftMainFillerObject : RightMainFillerObject, model, myDir, ref newPlane, ref newCoordinateSystem, isLeft, out var addFilValue))
            {
                var plane11 = new SetPlane(model);
                if (newStartLine != null) plane11.Add(newStartLine.Origin);
                if (newEndLine != null) plane11.Add(newEndLine.Origin);
                if (newLineOnBeam != null) plane11.Add(newLineOnBeam.Origin);
                // Each line origin is raised by addFilValue along the adjusted frame's local Z,
                // then projection is redone onto the adjusted plane.
                plane11.Begin(newCoordinateSystem);
                if (newStartLine != null) newStartLine.Origin.Z = newStartLine.Origin.Z + addFilValue;
                if (newEndLine != null) newEndLine.Origin.Z = newEndLine.Origin.Z + addFilValue;
                if (newLineOnBeam != null) newLineOnBeam.Origin.Z = newLineOnBeam.Origin.Z + addFilValue;
                plane11.End();
                pointList = ProjectPointsOntoEdges(pointList, newPlane, newStartLine, newEndLine);
            }
            // Profile points use the copied plane and lines, which equal the originals when no
            // adjustment took place.
            if (profilePoints.Count > 1)
                profilePoints = ProjectPointsOntoEdges(profilePoints, newPlane, newStartLine, newEndLine);

            // Projection can reduce the outline to two points or fewer. In that case the list gets
            // a null placeholder.
            if (pointList.Count <= 2)
            {
                if (isLeft)
                    leftFiligrees2.Add(null);
                else
                    centerFiligrees.Add(null);
                return;
            }

            var plane = new SetPlane(model);
            plane.Add(pointList);
            plane.Begin(newCoordinateSystem.Origin, newCoordinateSystem.AxisX, workingVector);
            var filPly = PointUtils.CreateComplexPolygon(pointList);
            var middleX = (filPly.maxX + filPly.minX) / 2;
            var refP1 = new Point(middleX, filPly.minY, filPly.minZ);
            var refP2 = new Point(middleX, filPly.maxY, filPly.minZ);
            plane.Add(refP1, refP2);
            plane.End();
            filPly = PointUtils.CreateComplexPolygon(pointList);
            middleX = (filPly.maxX + filPly.minX) / 2;
            var refP3 = new Point(middleX, filPly.minY, refP1.Z);
            var refP4 = new Point(middleX, filPly.maxY, refP2.Z);
            // Same Y-end swap as in BuildFlatSlab, here decided by which reference point lies
            // nearer maxY.
            if (Compare.LT(Math.Abs(filPly.maxY - refP1.Y), Math.Abs(filPly.maxY - refP2.Y)))
            {
                refP3.Y = filPly.maxY;
                refP4.Y = filPly.minY;
            }
            if (newLineOnBeam != null && newLineOnBeam.Direction != new Vector())
            {
                refP3 = Projection.PointToLine(refP3, newLineOnBeam);
                refP4 = Projection.PointToLine(refP4, newLineOnBeam);
            }
            plane.Add(refP3, refP4);
            // Keeps the largest span seen so far: baseWidth for left slabs, baseHeight for center
            // slabs. Example: baseWidth 2400 and a span of 2600 give 2600.
            var filRefDis = Distance.PointToPoint(refP3, refP4);
            if (isLeft && Compare.GT(filRefDis, baseWidth))
                baseWidth = filRefDis;
            else if (!isLeft && Compare.GT(filRefDis, baseHeight))
                baseHeight = filRefDis;
            // Same split as in BuildFlatSlab: bounded beam unless SlabType 1 with ADJUST_ON_BEAMS.
            if (settings.SlabType == 0 || slabSet.slabAdjustmentType != Constants.SlabAdjustmentType.ADJUST_ON_BEAMS)
            {
                plane.Begin(newCoordinateSystem.Origin, newCoordinateSystem.AxisX, workingVector);
                if (CreateBoundedBeam(refP3, refP4, out Beam beam, out List<Point> beamPoints, slabSet, Position.PlaneEnum.MIDDLE))
                {
                    var newFC = new CoordinateSystem(newCoordinateSystem.Origin, newCoordinateSystem.AxisX, workingVector);
                    if (isLeft)
                    {
                        // Left slabs pass profilePoints as start profile points; center slabs at
                        // 459 pass them as end profile points.
                        var filigree = new FiligreeObject(pointList, newFC, beam, beamPoints,
                            newStartLine, newLineOnBeam, profilePoints, new List<Point>(),
                            myDir, settings.UnifyAngleTolerance,
                            slabSet.slabProfileWidth);
                        SetShapeListType(pointList, myDir, isLeft, ref filigree);
                        leftFiligrees2.Add(filigree);
                    }
                    else
                    {
                        var filigree = new FiligreeObject(pointList, newFC, beam, beamPoints,
                            newStartLine, newLineOnBeam, new List<Point>(), profilePoints,
                            myDir, settings.UnifyAngleTolerance,
                            slabSet.slabProfileWidth);
                        SetShapeListType(pointList, myDir, isLeft, ref filigree);
                        centerFiligrees.Add(filigree);
                    }
                }
                else if (isLeft)
                    leftFiligrees2.Add(null);
                else
                    centerFiligrees.Add(null);
                plane.End();
                return;
            }

            // Editing needs SlabType 1, unification off or an outline other than four points, and
            // myDir equal to isLeft.
            var needEdit = settings.SlabType == 1 && (settings.UnifySlabs == 0 || pointList.Count != 4) &&
                           ((myDir && isLeft) || (!myDir && !isLeft));
            if (!CreateContourPlate(pointList, out ContourPlate contourPlate, needEdit))
            {
                if (isLeft)
                    leftFiligrees2.Add(null);
                else
                    centerFiligrees.Add(null);
                return;
            }
            plane.Add(contourPlate);
            plane.Begin(newCoordinateSystem.Origin, newCoordinateSystem.AxisX, workingVector);

            var LCS = new CoordinateSystem(newCoordinateSystem.Origin, newCoordinateSystem.AxisX, workingVector);

            if (isLeft)
            {
                // The span end points refP3 and refP4 stand in as beam points for the plate.
                var filigree = new FiligreeObject(pointList, LCS, contourPlate, new List<Point> { refP3, refP4 },
                    newStartLine, newLineOnBeam, profilePoints, new List<Point>(),
                    myDir, settings.UnifyAngleTolerance,
                    slabSet.slabProfileWidth);
                SetShapeListType(pointList, myDir, isLeft, ref filigree);
                leftFiligrees2.Add(filigree);
            }
            else
            {
                var filigree = new FiligreeObject(pointList, LCS, contourPlate, new List<Point> { refP3, refP4 },
                    newStartLine, newLineOnBeam, new List<Point>(), profilePoints,
                    myDir, settings.UnifyAngleTolerance,
                    slabSet.slabProfileWidth);
                SetShapeListType(pointList, myDir, isLeft, ref filigree);
                centerFiligrees.Add(filigree);
            }
            plane.End();
        }
        #endregion

        #region Shape grouping
        /// <summary>
        /// With unification on, groups a four-point outline into mainShapes; other outlines get no
        /// group.
        /// </summary>
        private void RegisterMainShape(List<Point> pointList, ref FiligreeObject filigreeObject)
        {
            if (settings.UnifySlabs != 1)
                return;
            if (pointList.Count != 4)
                return;
            // Returns the index of a matching entry, or a negative value when none matches within
            // the tolerances.
            var value = filigreeObject.FindSimilarShapeInList(mainShapes, offsetValues,
                pointTolerance, out var shapeStrip, null);
            if (value < 0)
            {
                // No match: the strip is appended and its new index is the group. Example: two
                // entries give group 2.
                mainShapes.Add(shapeStrip);
                filigreeObject.SetShapeGroup(mainShapes.Count - 1, FiligreeObject.ListType.Main);
                return;
            }
            // A match replaces the stored strip with the new one and keeps the index.
            mainShapes[value] = shapeStrip;
            filigreeObject.SetShapeGroup(value, FiligreeObject.ListType.Main);
        }

        /// <summary>
        /// Gives a sloped slab its list type and, for unified four-point outlines, a shape group in
        /// centerShapes or rightShapes.
        /// </summary>
        private void SetShapeListType(List<Point> pointList, bool myDir, bool isLeft, ref FiligreeObject filigreeObject)
        {
            var listType = FiligreeObject.ListType.Left;
            if (!isLeft)
                listType = FiligreeObject.ListType.Right;

            if (settings.UnifySlabs != 1 || pointList.Count != 4)
            {
                filigreeObject.SetListType(listType);
                return;
            }

            // centerShapes is used when isLeft equals myDir, rightShapes otherwise; the list type
            // still follows isLeft alone.
            var useCenter = (isLeft && myDir) || (!isLeft && !myDir);
            var list = useCenter ? centerShapes : rightShapes;
            filigreeObject.SetListType(listType);
            var value = filigreeObject.FindSimilarShapeInList(list, offsetValues, pointTolerance, out var shapeStrip, null);
            if (value < 0)
            {
                list.Add(shapeStrip);
                filigreeObject.SetShapeGroup(list.Count - 1, listType);
            }
            else
            {
                list[value] = shapeStrip;
                filigreeObject.SetShapeGroup(value, listType);
            }
            // Writes the list reference back to the field it came from.
            if (useCenter)
                centerShapes = list;
            else
                rightShapes = list;
        }
        #endregion
    }
}
