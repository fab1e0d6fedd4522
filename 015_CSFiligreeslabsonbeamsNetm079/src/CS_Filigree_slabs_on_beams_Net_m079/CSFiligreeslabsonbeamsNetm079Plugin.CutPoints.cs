/*
 * Finds the cut outline points where a supporting part meets the slab's start and end boundaries,
 * turns the slab slope settings into radians, and clips a profile polyline at a cutting plane.
 * ComputeCutPoints intersects the part's solid with vertical planes through beamLine and
 * endBoundary. When a non-plate part gives no usable section there, it inserts the part into the
 * model, adds a Fitting 500 units beyond the boundary, stores that fitting in fittings and
 * intersects again. Contour plates without a section fall back to BuildSlabOutline with
 * firstEdgePlane or endPlane. ClipPointsToPlane walks a caller-owned index along the profile to
 * the plane and also feeds accepted hit points into the caller's HP_points_list.
 */
using System;
using System.Collections.Generic;
using pelnovel;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;

namespace CS_Filigree_slabs_on_beams_Net_m079
{
    public partial class CSFiligreeslabsonbeamsNetm079Plugin : PluginBase
    {
        /// <summary>
        /// Builds the start-boundary points first and then adds the end-boundary points to the same
        /// list, so the final order depends on what the start section produced.
        /// </summary>
        private List<Point> ComputeCutPoints(ref Part part, List<Point> precastConcretePieces, out bool rightIntersect, ref bool needToDelete)
        {
            Part beam = null;
            // Starts false, and only the contour plate paths below ever set it.
            rightIntersect = false;
            if (part is ContourPlate)
            {
                beam = part;
            }
            bool walltest = false;
            List<Point> tempRes = new List<Point>();
            // One intersector is reused for every plane below.
            Intersect.PlaneSolidIntersect psi = new Intersect.PlaneSolidIntersect(model);
            // These face points are reused for the offset start and end sections of a contour
            // plate.
            List<List<Point>> lP = Intersect.GetPartFacesPoints(part, Solid.SolidCreationTypeEnum.PLANECUTTED);
            // The three points span the vertical plane that contains beamLine: Point1, a point 100
            // above it, and Point2.
            List<List<Point>> ints = psi.PlaneIntersectList(lP, beamLine.Point1, beamLine.Point1 + new Vector(0, 0, 100), beamLine.Point2);
            // A section whose points all lie in one Y plane is dropped, so the part is handled as
            // if it had no section here.
            if (ints != null && ints.Count > 0 && PointUtils.TestIfPointsAreInYPlane(ints[0]))
            {
                ints = null;
            }
            // More than four section points are reduced by filleting the point nearest the line,
            // and walltest then lets the section pass the point-count test below.
            if (ints != null && ints.Count > 0 && ints[0].Count > 4)
            {
                ints[0] = PointUtils.FilletClosestPointToLine(ints[0]);
                walltest = true;
            }
            // A section counts as missing when it is absent, or when it has fewer than three
            // points and walltest is not set; && binds tighter than ||, so walltest only relaxes
            // the point count.
            if (ints == null || ints.Count <= 0 || ints[0] == null || ints[0].Count < 3 && !walltest)
            {
                // A contour plate without a section takes the start part of its own outline, built
                // against firstEdgePlane.
                if (part is ContourPlate)
                {
                    tempRes.AddRange(BuildSlabOutline(part as ContourPlate, true, firstEdgePlane));
                    rightIntersect = true;
                }
                else
                {
                    if (part is Beam)
                    {
                        beam = new Beam();
                    }
                    else
                    {
                        beam = new PolyBeam();
                    }
                    // The part itself is inserted, so beam and part refer to the same object from
                    // here on, and needToDelete is raised because the part now exists in the
                    // model.
                    beam = part;
                    beam.Insert();
                    needToDelete = true;
                    Tekla.Structures.Model.Plane plane = new Tekla.Structures.Model.Plane();
                    Fitting fitting = new Fitting();
                    // The fitting plane origin lies 500 units toward -X from the start edge, or
                    // from beamLine.Point2 when that end lies further toward -X.
                    plane.Origin = (firstEdgePlane.Origin - new Vector(500, 0, 0));
                    if (Compare.LT(beamLine.Point2.X, beamLine.Point1.X))
                    {
                        plane.Origin = (beamLine.Point2 - new Vector(500, 0, 0));
                    }
                    // Axes along Z and Y make the fitting plane normal to global X.
                    plane.AxisX = new Vector(0, 0, 100);
                    plane.AxisY = new Vector(0, 100, 0);
                    fitting.Plane = plane;
                    fitting.Father = beam as ModelObject;
                    fitting.Insert();
                    fittings.Add(fitting);
                    // Re-intersects the fitted part with the same start plane; the Y-plane test is
                    // not repeated on this second try.
                    ints = psi.PlaneIntersectList(Intersect.GetPartFacesPoints(beam, Solid.SolidCreationTypeEnum.PLANECUTTED), beamLine.Point1, beamLine.Point1 + new Vector(0, 0, 100), beamLine.Point2);
                    if (ints != null && ints.Count > 0 && ints[0].Count > 4)
                    {
                        ints[0] = PointUtils.FilletClosestPointToLine(ints[0]);
                    }
                    if (ints != null && ints.Count > 0 && ints[0] != null && ints[0].Count > 1)
                    {
                        List<Point> tempList = ints[0];
                        // The two points first in ComparePointsPrimary order form the start pair.
                        tempList.Sort(PointUtils.ComparePointsPrimary);
                        tempRes.Add(tempList[0]);
                        // Example: if tempList[0].Y and tempList[1].Y are both 0 and tempList[2].Y
                        // is 200, the second point becomes (tempList[1].X, 200, tempList[1].Z).
                        if (tempList.Count > 2 && Compare.EQ(tempList[0].Y, tempList[1].Y))
                        {
                            tempRes.Add(new Point(tempList[1].X, tempList[2].Y, tempList[1].Z));
                        }
                        else
                        {
                            tempRes.Add(tempList[1]);
                        }
                    }
                }
            }
            else
            {
                // A usable first section gives the start pair by the same primary order and corner
                // rule as the fitted case.
                if (ints != null && ints.Count > 0 && ints[0] != null && ints[0].Count > 1)
                {
                    List<Point> tempList = ints[0];
                    tempList.Sort(PointUtils.ComparePointsPrimary);
                    tempRes.Add(tempList[0]);
                    if (tempList.Count > 2 && Compare.EQ(tempList[0].Y, tempList[1].Y))
                    {

                        tempRes.Add(new Point(tempList[1].X, tempList[2].Y, tempList[1].Z));
                    }
                    else
                    {
                        tempRes.Add(tempList[1]);
                    }
                    
                    if (part is ContourPlate)
                    {
                        // The start pair is put in secondary and then tertiary comparer order, the
                        // same ordering applied to the offset pair below.
                        tempRes.Sort(PointUtils.ComparePointsSecondary);
                        tempRes.Sort(PointUtils.ComparePointsTertiary);
                        // A second section 50 units along +X from beamLine, cut from the same face
                        // points, gives an offset pair.
                        ints = psi.PlaneIntersectList(lP, new Point(beamLine.Point1 + new Vector(50, 0, 0)),
                            new Point(beamLine.Point1 + new Vector(50, 0, 100)),
                            new Point(beamLine.Point2 + new Vector(50, 0, 0)));
                        if (ints != null && ints.Count > 0 && PointUtils.TestIfPointsAreInYPlane(ints[0]))
                        {
                            ints = null;
                        }
                        if (ints != null && ints.Count > 0 && ints[0].Count > 4)
                        {
                            ints[0] = PointUtils.FilletClosestPointToLine(ints[0]);
                        }
                        if (ints != null && ints.Count > 0 && ints[0] != null && ints[0].Count > 1)
                        {
                            rightIntersect = true;
                            tempList = ints[0];
                            tempList.Sort(PointUtils.ComparePointsPrimary);
                            List<Point> tempOrderList = new List<Point>();
                            tempOrderList.Add(tempList[0]);
                            tempOrderList.Add(tempList[1]);
                            tempOrderList.Sort(PointUtils.ComparePointsSecondary);
                            tempOrderList.Sort(PointUtils.ComparePointsTertiary);
                            // Interleaves the pairs: start pair [a0, a1] and offset pair [o0, o1]
                            // become [a0, o0, a1, o1].
                            tempRes.Insert(1, tempOrderList[0]);
                            tempRes.Add(tempOrderList[1]);
                        }
                        else
                        {
                            // Without an offset section the start points are discarded and the
                            // plate's start outline is used instead.
                            tempRes.Clear();
                            tempRes.AddRange(BuildSlabOutline(part as ContourPlate, true, firstEdgePlane));
                        }
                    }
                }
            }
            // walltest is cleared so the result of the start section does not relax the end test.
            walltest = false;
            // The same test is repeated for the vertical plane through endBoundary, with face
            // points taken afresh from the part.
            ints = psi.PlaneIntersectList(Intersect.GetPartFacesPoints(part, Solid.SolidCreationTypeEnum.PLANECUTTED), endBoundary.Point1, endBoundary.Point1 + new Vector(0, 0, 100), endBoundary.Point2);
            if (ints != null && ints.Count > 0 && PointUtils.TestIfPointsAreInYPlane(ints[0]))
            {
                ints = null;
            }
            if (ints != null && ints.Count > 0 && ints[0].Count > 4)
            {
                ints[0] = PointUtils.FilletClosestPointToLine(ints[0]);
                walltest = true;
            }
            if (ints == null || ints.Count <= 0 || ints[0] == null || ints[0].Count < 3 && !walltest)
            {
                if (part is ContourPlate)
                {
                    // Contour plates without an end section take the end part of their outline,
                    // built against endPlane.
                    tempRes.AddRange(BuildSlabOutline(part as ContourPlate, false, endPlane));
                    rightIntersect = true;
                }
                else
                {
                    // beam is still null for a non-plate part whose start section was found, so
                    // the part is inserted here at most once across both boundaries.
                    if (beam == null)
                    {

                        if (part is Beam)
                        {
                            beam = new Beam();
                        }
                        else
                        {
                            beam = new PolyBeam();
                        }
                        beam = part;
                        beam.Insert();
                        needToDelete = true;
                    }
                    Tekla.Structures.Model.Plane plane = new Tekla.Structures.Model.Plane();
                    Fitting fitting = new Fitting();
                    // Mirrors the start fitting: 500 units toward +X from endPlane.Origin, or from
                    // endBoundary.Point2 when that end lies further toward +X.
                    plane.Origin = (endPlane.Origin + new Vector(500, 0, 0));
                    if (Compare.GT(endBoundary.Point2.X, endBoundary.Point1.X))
                    {
                        plane.Origin = (endBoundary.Point2 + new Vector(500, 0, 0));
                    }
                    plane.AxisX = new Vector(0, 0, 100);
                    plane.AxisY = new Vector(0, 100, 0);
                    fitting.Plane = plane;
                    fitting.Father = beam as ModelObject;
                    fitting.Insert();
                    fittings.Add(fitting);
                    ints = psi.PlaneIntersectList(Intersect.GetPartFacesPoints(beam, Solid.SolidCreationTypeEnum.PLANECUTTED), endBoundary.Point1, endBoundary.Point1 + new Vector(0, 0, 100), endBoundary.Point2);
                    if (ints != null && ints.Count > 0 && ints[0].Count > 4)
                    {
                        ints[0] = PointUtils.FilletClosestPointToLine(ints[0]);
                    }
                    if (ints != null && ints.Count > 0 && ints[0] != null && ints[0].Count > 1)
                    {

                        List<Point> tempList = ints[0];
                        tempList.Sort(PointUtils.ComparePointsPrimary);
                        tempRes.Add(tempList[0]);
                        if (tempList.Count > 2 && Compare.EQ(tempList[0].Y, tempList[1].Y))
                        {
                            tempRes.Add(new Point(tempList[1].X, tempList[2].Y, tempList[1].Z));
                        }
                        else
                        {
                            tempRes.Add(tempList[1]);
                        }
                    }
                }
            }
            else
            {
                if (ints != null && ints.Count > 0 && ints[0] != null && ints[0].Count > 1)
                {
                    List<Point> tempList = ints[0];
                    tempList.Sort(PointUtils.ComparePointsPrimary);
                    // The first two points in primary order are reordered with the secondary and
                    // tertiary comparers; a third point, if any, is kept after them only to supply
                    // the Y of a corner point.
                    List<Point> tList = new List<Point>();
                    tList.Add(tempList[0]);
                    tList.Add(tempList[1]);
                    tList.Sort(PointUtils.ComparePointsSecondary);
                    tList.Sort(PointUtils.ComparePointsTertiary);
                    if (tempList.Count > 2)
                    {
                        tList.Add(tempList[2]);
                    }
                    // tList[0] is appended, and the second end point then goes in front of it for
                    // a contour plate or after it for other parts.
                    tempRes.Add(tList[0]);
                    // The corner rule matches the start section: equal Y on the first two points
                    // takes the third point's Y for the second one.
                    if (tempList.Count > 2 && Compare.EQ(tList[0].Y, tList[1].Y))
                    {

                        if (part is ContourPlate)
                        {
                            tempRes.Insert(tempRes.Count - 1, new Point(tList[1].X, tList[2].Y, tList[1].Z));

                        }
                        else
                        {
                            tempRes.Add(new Point(tList[1].X, tList[2].Y, tList[1].Z));
                        }
                    }
                    else
                    {
                        if (part is ContourPlate)
                        {
                            tempRes.Insert(tempRes.Count - 1, tList[1]);

                        }
                        else
                        {
                            tempRes.Add(tList[1]);
                        }
                    }
                    if (part is ContourPlate)
                    {
                        // A section 50 units toward -X from endBoundary, cut from the stored face
                        // points, gives the inner end pair.
                        ints = psi.PlaneIntersectList(lP, new Point(endBoundary.Point1 + new Vector(-50, 0, 0)),
                            new Point(endBoundary.Point1 + new Vector(-50, 0, 100)),
                            new Point(endBoundary.Point2 + new Vector(-50, 0, 0)));
                        // Set before the offset test, so a contour plate reaching this point
                        // reports true even if the offset section is missing.
                        rightIntersect = true;
                        if (ints != null && ints.Count > 0 && PointUtils.TestIfPointsAreInYPlane(ints[0]))
                        {
                            ints = null;
                        }
                        if (ints != null && ints.Count > 0 && ints[0].Count > 4)
                        {
                            ints[0] = PointUtils.FilletClosestPointToLine(ints[0]);
                        }
                        if (ints != null && ints.Count > 0 && ints[0] != null && ints[0].Count > 1)
                        {
                            tempList = ints[0];
                            tempList.Sort(PointUtils.ComparePointsPrimary);
                            tList = new List<Point>();
                            tList.Add(tempList[0]);
                            tList.Add(tempList[1]);
                            tList.Sort(PointUtils.ComparePointsSecondary);
                            tList.Sort(PointUtils.ComparePointsTertiary);
                            if (tempList.Count > 2)
                            {
                                tList.Add(tempList[2]);
                            }
                            // Trace with the list ending [.., e2, e1]: the offset point f0 goes
                            // before e1, giving [.., e2, f0, e1], and then the second offset point
                            // f1 goes in at Count-3, giving [.., f1, e2, f0, e1].
                            tempRes.Insert(tempRes.Count - 1, tList[0]);
                            if (tempList.Count > 2 && Compare.EQ(tList[0].Y, tList[1].Y))
                            {
                                tempRes.Insert(tempRes.Count - 3, new Point(tList[1].X, tList[2].Y, tList[1].Z));

                            }
                            else
                            {
                                tempRes.Insert(tempRes.Count - 3, tList[1]);
                            }

                        }
                        else
                        {
                            // The last two entries are exactly the two end points added above, so
                            // both are removed before the plate's end outline is appended.
                            tempRes.RemoveAt(tempRes.Count - 1);
                            tempRes.RemoveAt(tempRes.Count - 1);
                            tempRes.AddRange(BuildSlabOutline(part as ContourPlate, false, endPlane));
                        }
                    }

                }
            }
            // With no points from either boundary, the caller's own list is returned rather than a
            // copy, so later changes to the result also change precastConcretePieces.
            if (tempRes.Count == 0)
            {
                tempRes = precastConcretePieces;
            }
            if (beam != null)
            {
                part = beam;
            }
            return tempRes;
        }
        /// <summary>
        /// Converts each non-zero slab angle setting to radians in leftOffset and rightOffset; zero
        /// settings leave those fields unchanged.
        /// </summary>
        private void ComputeSlopeAngles()
        {
            if (Compare.NZ(settings.LeftSlabAngle))
            {
                if (settings.LeftSlabAngleType == 0)
                {
                    // Type 0 reads the setting as a percentage slope, and baseWidth cancels out: 5
                    // gives atan(0.05) ≈ 0.04996 rad, while a zero baseWidth gives 0/0, which is
                    // NaN.
                    leftOffset = Math.Atan((settings.LeftSlabAngle * 0.01 * baseWidth) / baseWidth);
                }
                else
                {
                    leftOffset = pelnovel.Constants.DEG_TO_RAD * leftOffset;
                }
            }
            if (Compare.NZ(settings.RightSlabAngle))
            {
                if (settings.RightSlabAngleType == 0)
                {
                    // Same percentage rule, with baseHeight cancelling out.
                    rightOffset = Math.Atan((settings.RightSlabAngle * 0.01 * baseHeight) / baseHeight);
                }
                else
                {
                    rightOffset = pelnovel.Constants.DEG_TO_RAD * rightOffset;
                }
            }
        }
        /// <summary>
        /// Returns the point or points where profil is cut by gp and moves the shared index i to
        /// the segment that crosses the plane. intersectsBeamOrtContour sets the walk direction
        /// (toward lower indices when true) and, together with bottom, which neighbouring segment
        /// is cut. ok receives any cross-cut verdict other than NoCut and is left alone otherwise.
        /// </summary>
        private List<Point> ClipPointsToPlane(List<Point> profil, GeometricPlane gp, bool intersectsBeamOrtContour, List<Point> points, ref int i, ref List<Point> HP_points_list, bool bottom, ref Constants.CutWithPlane ok, bool multiPlanarIntersection = false)
        {
            List<Point> kP = new List<Point>();
            // An index outside the profile skips the walk and yields at most one point: where gp
            // meets the link from the first (or last) profile point to the matching end of points,
            // or for bottom, that end of points itself.
            if (i < 0 || i >= profil.Count)
            {
                Point point3 = null;
                if (intersectsBeamOrtContour)
                {
                    point3 = SlabGeometry.GetSegmentPlaneIntersection(profil[0], points[0], gp, intersectsBeamOrtContour);
                    if (bottom)
                    {
                        point3 = points[points.Count - 1];
                    }
                }
                else
                {
                    point3 = SlabGeometry.GetSegmentPlaneIntersection(profil[profil.Count - 1], points[points.Count - 1], gp, intersectsBeamOrtContour);
                    if (bottom)
                    {
                        point3 = points[0];
                    }
                }
                if (point3 != null)
                {
                    kP.Add(point3);
                }
                return kP;
            }
            // Walk example: with profile X values 0, 100, 200, 300, gp.Origin.X of 150, i = 3 and
            // the flag set, i steps to 2 and then to 1, where 100 is below 150.
            if (intersectsBeamOrtContour)
            {
                // The walk stops at the first vertex short of gp.Origin.X, or when it runs off the
                // end of the profile, so a profile ending on the plane ends the row.
                while (Compare.GE(profil[i].X, gp.Origin.X))
                {
                    i--;
                    if (i < 0)
                    {
                        break;
                    }
                }
            }
            else
            {
                while (Compare.LE(profil[i].X, gp.Origin.X))
                {
                    i++;
                    if (i == profil.Count)
                    {
                        break;
                    }
                }
            }
            // noCut stays NoCut when the walk left the profile or when the default procedure is in
            // use.
            var noCut = Constants.CutWithPlane.NoCut;
            if (i >= 0 && i < profil.Count)
            {
                // A top cut walking down, or a bottom cut walking up, cuts the segment from i to
                // i+1; any other case cuts the segment from i-1 to i. i is clamped so both indices
                // stay in range, and the clamped value goes back to the caller through ref.
                if (intersectsBeamOrtContour && !bottom || !intersectsBeamOrtContour && bottom)
                {
                    if (i == profil.Count - 1)
                        i -= 1;
                    kP.Add(Intersection.LineToPlane(new Line(profil[i], profil[i + 1]), gp));
                }
                else
                {
                    if (i == 0)
                        i += 1;
                    kP.Add(Intersection.LineToPlane(new Line(profil[i - 1], profil[i]), gp));
                }
                if (!useDefaultProcedure)
                {
                    // If the cross-cut test reports a cut, the new intersection is withdrawn and
                    // the verdict is passed out through ok.
                    noCut = SlabGeometry.testHPpointForXcut(kP[kP.Count - 1], profil, true);
                    if (noCut != Constants.CutWithPlane.NoCut)
                    {
                        kP.RemoveAt(kP.Count - 1);
                        ok = noCut;
                    }
                }
                // HP_points_list gets a new Point built from each kept intersection rather than
                // the same instance.
                if (noCut == Constants.CutWithPlane.NoCut && HP_points_list != null)
                {

                    HP_points_list.Add(new Point(kP[kP.Count - 1]));
                }
            }
            // Only a top cut with an in-range crossing and no cross-cut verdict stops here; every
            // other case also closes the row with profile end points.
            bool keepIntersection = !bottom && noCut == Constants.CutWithPlane.NoCut && i >= 0 && i < profil.Count;
            if (!keepIntersection)
            {
                Point pointGpAdd = null;
                // OneToLeft, or the direction pairs that cut toward i+1, close the row at the
                // profile start; all other cases close it at the profile end.
                if (noCut == Constants.CutWithPlane.OneToLeft || (noCut == Constants.CutWithPlane.NoCut && ((intersectsBeamOrtContour && !bottom) || (!intersectsBeamOrtContour && bottom))))
                {
                    // The start vertex is added only if it lies on or past the plane in X; with
                    // multiPlanarIntersection it is held back so it comes after the segment-plane
                    // point instead of before it.
                    if (Compare.GE(profil[0].X, gp.Origin.X))
                    {
                        if (multiPlanarIntersection)
                        {
                            pointGpAdd = profil[0];
                        }
                        else
                        {

                            kP.Add(profil[0]);
                        }
                        if (HP_points_list != null)
                        {
                            HP_points_list.Add(new Point(profil[0]));
                        }
                    }
                    // The point where gp meets the link from profil[0] to points[0] is added when
                    // there is one.
                    Point temphpoint = SlabGeometry.GetSegmentPlaneIntersection(profil[0], points[0], gp, intersectsBeamOrtContour);
                    if (temphpoint != null)
                    {
                        kP.Add(temphpoint);
                    }
                    if (pointGpAdd != null)
                    {
                        kP.Add(pointGpAdd);
                    }

                }
                else
                {
                    // Mirror for the profile end: the last vertex counts only if it lies on or
                    // before the plane in X.
                    if (Compare.LE(profil[profil.Count - 1].X, gp.Origin.X))
                    {
                        if (multiPlanarIntersection)
                        {
                            pointGpAdd = profil[profil.Count - 1];
                        }
                        else
                        {
                            kP.Add(profil[profil.Count - 1]);
                        }
                        if (HP_points_list != null)
                        {
                            HP_points_list.Add(new Point(profil[profil.Count - 1]));
                        }
                    }
                    Point temphpoint = SlabGeometry.GetSegmentPlaneIntersection(profil[profil.Count - 1], points[points.Count - 1], gp, intersectsBeamOrtContour);
                    if (temphpoint != null)
                    {
                        kP.Add(temphpoint);
                    }
                    if (pointGpAdd != null)
                    {
                        kP.Add(pointGpAdd);
                    }
                }
                // Two closing points within 15 units are merged: normally the later one is
                // dropped, but a held-back profile vertex is kept and the point before it is
                // removed.
                if (kP.Count > 1 && Compare.LE(Tekla.Structures.Geometry3d.Distance.PointToPoint(kP[kP.Count - 1], kP[kP.Count - 2]), 15))
                {
                    if (pointGpAdd == null)
                    {
                        kP.RemoveAt(kP.Count - 1);
                    }
                    else
                    {
                        kP.RemoveAt(kP.Count - 2);
                    }
                }
            }
            // Every exit except the out-of-range one passes through this final coincident-point
            // pass over kP against profil and points.
            kP = SlabGeometry.TestInCoincedentPointsInHalfPipeXList(kP, profil, points);
            return kP;
        }
    }
}
