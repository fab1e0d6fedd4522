/*
 * Builds roof plates over a closed outline, one level at a time. Each edge gets a plane that rises
 * at the edge's angle. The planes are cut against one another at sorted heights, and the top
 * outlines left at a level's limit become the input of the next level. Plates are shared objects
 * that many helpers change in place, so plate lists, point lists and flags such as
 * RoofPlateComplete carry state from step to step. After the levels, a separate test roof groups
 * the sides around peaks, tower peaks may be re-sloped and the whole roof rebuilt, parallel plates
 * are merged and offset eave corners are split or joined.
 */
using System;
using System.Collections.Generic;
using pelnovel;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Line = Tekla.Structures.Geometry3d.Line;
using Model = Tekla.Structures.Model.Model;
using Parallel = Tekla.Structures.Geometry3d.Parallel;
using Point = Tekla.Structures.Geometry3d.Point;

namespace CS_Roof_generator_Net_m072
{
    #region Roof Class


    /// <summary>
    /// Holds no fields, so every call works only on the lists passed in. RoofPlates is a reference
    /// type, since list entries have members assigned through the indexer. A change made to a plate
    /// through one list therefore shows in every list that holds the same plate.
    /// </summary>
    public class Roof
    {
        /// <summary>
        /// Each level pass takes the remaining outlines and reads edge data from plates already
        /// built wherever such a plate borders an edge. It then builds the plates from the previous
        /// limit up to the next one and turns their tops at that limit into the next outlines. With
        /// minHeight 0 and limits 3000 and 20000, the first pass hands CalcFlatRoofPlates a span of
        /// 3000 and the second a span of 17000. The loop ends early once no outline is left.
        /// roofPlateData needs at least one set.
        /// </summary>
        public List<RoofPlates> CreateRoof(
            List<Point> roofContourInput, 
            double minHeight, 
            List<List<RoofPlateData>> roofPlateData,
            List<double> maxHeight, 
            List<int> roofTypes, 
            List<int> roofLimits, 
            List<int> roofLimitsTower,
            bool fixingHeight, 
            List<double> maxHeightTower, 
            Dictionary<Point, Tools.CornerType> cornerType, 
            List<double> angles)
        {
            // reduce all RoofPlateDatas to only one RoofHeight
            List<double> actualRoofLimits = ReduceToRoofHeights(roofPlateData, maxHeight);
            // Collects the indices of second-layer fallback entries that FillRoofPlateData has
            // already marked, across all levels, so each index is marked only once.
            List<int> allRoofTypes = new List<int>();
            List<RoofPlates> roofPlates = new List<RoofPlates>();
            List<List<Point>> remainingPolygons = new List<List<Point>>();
            remainingPolygons.Add(roofContourInput);
            // Accumulates those same indices as text, each followed by ';'. Every later mark is
            // placed with the whole string built so far.
            string roofData = string.Empty;
            // treat all roof planes of given (roofPlateData) individually 
            for (int n = 0; n < actualRoofLimits.Count && remainingPolygons.Count > 0; n++)
            {
                // Example: with two data sets and four limits, passes 2 and 3 both read set 1.
                int z = n >= roofPlateData.Count ? roofPlateData.Count - 1 : n; // in case over the top planes are left out and only a default set is added we need to change that while filling the array
                // calculate roof plate data from roof plates for individual work
                List<RoofPlateData> actualRoofPlateData = FillRoofPlateData(
                    roofPlateData[z], 
                    roofPlates, 
                    actualRoofLimits[n], 
                    remainingPolygons,
                    ref roofData, 
                    ref allRoofTypes, 
                    fixingHeight, 
                    minHeight);
                
                // Roof types and remaining heights come per edge from the plate that holds both
                // ends of that edge. They fall back to the input lists when no edge matches, as on
                // the first pass, where roofPlates is still empty.
                List<int> initialRoofTypes = FillRoofTypes(roofTypes, roofPlates, actualRoofLimits[n], remainingPolygons);
                List<double> remainingHeight = FillRemainingHeight(maxHeight, roofPlates, actualRoofLimits[n], remainingPolygons);

                // first get all roofplates that don't intersect with another plate on this level
                List<RoofPlates> flatPlates = CalcFlatRoofPlates(remainingPolygons, actualRoofPlateData, actualRoofLimits[n] - minHeight, remainingHeight, roofLimits, initialRoofTypes);

                // Must run before AddRange. Flat top surfaces found at this limit are appended to
                // flatPlates itself, and only the sloped outlines are returned as the next pass's
                // input. An empty result ends the loop.
                remainingPolygons = GetCalculatedRemainingPolygons(flatPlates, actualRoofLimits[n]);
                roofPlates.AddRange(flatPlates);
                // Runs with deleteMergedPlates true, so only plates of the same layer and Create
                // flag are joined, and the absorbed plates leave the list.
                roofPlates = MergePlates(roofPlates, true);
                // The next pass starts at the height where this one stopped.
                minHeight = actualRoofLimits[n];
            }
            // Draws the outline of every plate built so far; plates with two points or fewer are
            // skipped.
            foreach (List<Point> roofPolygon in GetRoofPolygons(roofPlates))
            {
                if (roofPolygon.Count > 2)
                {
                    DrawContour.DrawImage(roofPolygon,true);
                }

            }
            // Peaks are found on a separate test roof built from the original outline and angles,
            // not from roofPlates. Each key is a peak number and its value lists the edge indices
            // that meet there.
            Dictionary<int, List<int>> tempSides = GetPeakPoints(roofContourInput, 0d, angles);
            // May replace roofPlates with a fully rebuilt roof when a tower peak's slope changed.
            roofPlates = MergePlatesTower(roofPlates, tempSides, roofLimitsTower, roofLimits, maxHeight, maxHeightTower);
            // With fixingHeight false, a second merge runs with deleteMergedPlates false, which
            // also lets plates of different layers join. The rebuild started from MergePlatesTower
            // passes true and so skips this merge.
            if (!fixingHeight)
            {
                roofPlates = MergePlates(roofPlates, false);
            }

            // Corner work comes last so it acts on the final merged plates and on the first lines
            // they recorded while merging.
            roofPlates = AddCornerPlates(roofPlates, cornerType);

            return roofPlates;
        }

        /// <summary>
        /// Adjusts the corners where first layer plates with an offset meet.
        /// </summary>
        private List<RoofPlates> AddCornerPlates(List<RoofPlates> roofPlates, Dictionary<Point, Tools.CornerType> cornerType)
        {
            // FirstLinesFromMergedPlates, StartOffsetFromMergedPlates and
            // EndOffsetFromMergedPlates are read with the same index j. All three lists must
            // therefore have the same length.
            for (int i = 0; i < roofPlates.Count; i++)
            {
                for (int j = 0; j < roofPlates[i].FirstLinesFromMergedPlates.Count; j++)
                {
                    LineSegment toSplitFirstLine = roofPlates[i].FirstLinesFromMergedPlates[j];
                    double roofPlate1StartOffset = roofPlates[i].StartOffsetFromMergedPlates[j];
                    double roofPlate1EndOffset = roofPlates[i].EndOffsetFromMergedPlates[j];
                    // A first line with no offset at either end needs no corner work.
                    if (!Compare.NZ(roofPlate1StartOffset) && !Compare.NZ(roofPlate1EndOffset)) { continue; }

                    // The offsets become vertical drops through the plate's slope. Example: angle
                    // π/6, whose sine is 0.5, with an offset of 200 gives a drop of 100.
                    double startOffset = Math.Sin(roofPlates[i].Angle) * roofPlate1StartOffset;
                    double endOffset = Math.Sin(roofPlates[i].Angle) * roofPlate1EndOffset;
                    // Both cut planes are horizontal, with their normal along Z. Both are measured
                    // down from the height of the line's Point1, including the one used for the
                    // end offset.
                    GeometricPlane toSplitPlaneStart = new GeometricPlane(new Point(0, 0, toSplitFirstLine.Point1.Z - startOffset), new Vector(0, 0, 100));
                    GeometricPlane toSplitPlaneEnd = new GeometricPlane(new Point(0, 0, toSplitFirstLine.Point1.Z - endOffset), new Vector(0, 0, 100));

                    for (int k = 0; k < roofPlates.Count; k++)
                    {
                        // A plate outside the first layer gets no corner work. The check sits
                        // inside the k loop, so it ends that loop on its first turn.
                        if (!roofPlates[i].FirstLayer) { break; }
                        if (i == k) { continue; }
                        if (!roofPlates[k].FirstLayer) { continue; }


                        List<Point> intersectedPoints = new List<Point>();
                        LineSegment firstLine = new LineSegment(toSplitFirstLine.Point1, toSplitFirstLine.Point2);
                        LineSegment secondFirstLine = new LineSegment(roofPlates[k].FirstLine.Point1, roofPlates[k].FirstLine.Point2);
                        // overlap the height of the bigger height offset
                        var minOffset = GetBiggerOffset(roofPlates[i].HeightOffset, roofPlates[k].HeightOffset);

                        // When the two first lines do not meet directly, AreLinesIntersecting may
                        // replace secondFirstLine with one of plate k's merged first lines that
                        // does meet this one.
                        if (!AreLinesIntersecting(firstLine, ref secondFirstLine, ref intersectedPoints, roofPlates[k], minOffset)) { continue; }

                        // None comes back when no marker lies near both lines; neither branch
                        // below then changes the plate.
                        Tools.CornerType cornerTypeTemp = CompareSecondPlateCorners(firstLine, secondFirstLine, cornerType, minOffset, roofPlates[k].Angle);
                        // This is the line where the two plate planes cross. Whichever end of the
                        // first line lies on it is treated as the shared corner.
                        Line tempIntersectionLine = Intersection.PlaneToPlane(Tools.GetPlaneFromPointList(roofPlates[i].RoofPoints), Tools.GetPlaneFromPointList(roofPlates[k].RoofPoints));

                        // A split adds an extra outline point where the cut plane meets the plate
                        // at the corner end, so that edge steps down by the offset.
                        if (cornerTypeTemp == Tools.CornerType.SplitOuterCorners || cornerTypeTemp == Tools.CornerType.SplitInnerCorners)
                        {
                            // A zero distance puts that end on the crossing line. Point2 is tested
                            // first, so when both ends qualify only the end offset is applied.
                            if (Compare.ZR(Distance.PointToLine(firstLine.Point2, tempIntersectionLine)))
                            {
                                LineSegment newHeightLine = SplitLine(roofPlates[i], toSplitPlaneEnd, firstLine.Point2);
                                // GetRightIndex decides whether the new point goes before or after
                                // the corner point in the outline.
                                int index = GetRightIndex(firstLine.Point2, roofPlates[i]);
                                roofPlates[i].RoofPoints.Insert(index, newHeightLine.Point2);
                            }
                            else if (Compare.ZR(Distance.PointToLine(firstLine.Point1, tempIntersectionLine)))
                            {
                                LineSegment newHeightLine = SplitLine(roofPlates[i], toSplitPlaneStart, firstLine.Point1);
                                int index = GetRightIndex(firstLine.Point1, roofPlates[i]);
                                roofPlates[i].RoofPoints.Insert(index, newHeightLine.Point1);
                            }
                        }
                        else if (cornerTypeTemp == Tools.CornerType.JoinOuterCorners || cornerTypeTemp == Tools.CornerType.JoinInnerCorners)
                        {
                            // A join moves the corner point to where the plates' crossing line
                            // meets the cut plane, so both plates meet at the lowered corner.
                            if (Tools.ListPointContains(firstLine.Point1, intersectedPoints))
                            {
                                Point intersectionPoint = Intersection.LineToPlane(tempIntersectionLine, toSplitPlaneStart);
                                // If the corner point is no longer in the list, nothing is
                                // inserted or removed.
                                int index = roofPlates[i].RoofPoints.IndexOf(firstLine.Point1);
                                if (index >= 0)
                                {
                                    // The new point is inserted at the old point's index before
                                    // the old point is removed, so it takes that point's place.
                                    roofPlates[i].InsertPoint(intersectionPoint, index);
                                    //remove old point
                                    roofPlates[i].RoofPoints.Remove(firstLine.Point1);
                                }
                            }
                            else if (Tools.ListPointContains(firstLine.Point2, intersectedPoints))
                            {
                                Point intersectionPoint = Intersection.LineToPlane(tempIntersectionLine, toSplitPlaneEnd);
                                int index = roofPlates[i].RoofPoints.IndexOf(firstLine.Point2);
                                if (index >= 0)
                                {
                                    roofPlates[i].InsertPoint(intersectionPoint, index);
                                    //remove old point
                                    roofPlates[i].RoofPoints.Remove(firstLine.Point2);
                                }
                            }
                        }
                    }
                }
            }

            return roofPlates;
        }

        /// <summary>
        /// Finds the list position of endPoint with LastIndexOf. On a merged plate the position
        /// moves one step further when endPoint starts one of its merged first lines, so the new
        /// point goes after it; otherwise it goes before it. On an unmerged plate, position 0
        /// becomes 1, so the new point is never put at the front.
        /// </summary>
        private int GetRightIndex(Point endPoint, RoofPlates toSplitRoofPlate)
        {
            int tempIndex = toSplitRoofPlate.RoofPoints.LastIndexOf(endPoint);
            int index = tempIndex;
            if (toSplitRoofPlate.WasMerged)
            {
                foreach (LineSegment tempLs in toSplitRoofPlate.FirstLinesFromMergedPlates)
                {
                    if (Geo.CompareTwoPoints3D(tempLs.Point1, endPoint))
                    {
                        index++;
                        break;
                    }
                }
            }
            else
            {
                index = index != 0 ? index : 1;
            }
            return index;
        }

        /// <summary>
        /// Ties return second. The larger height offset sets how low two first lines may lie and
        /// still be tested through the merged first lines.
        /// </summary>
        private double GetBiggerOffset(double first, double second)
        {
            if (Compare.GT(first, second))
            {
                return first;
            }
            return second;
        }

        /// <summary>
        /// Crosses the plate's plane with the horizontal cut plane, then drops a line from
        /// intersectionPoint onto that crossing. The segment joining the two lines at their closest
        /// points is returned, and callers take its Point2 or Point1 as the new outline point. The
        /// work happens inside a SetPlane begun on the plate's coordinate system and is drawn
        /// there.
        /// </summary>
        private LineSegment SplitLine(RoofPlates roofPlate, GeometricPlane toSplitPlane, Point intersectionPoint)
        {
            var planefromPointList = Tools.GetPlaneFromPointList(roofPlate.RoofPoints);
            Line toSplitRoofPlane = Intersection.PlaneToPlane(planefromPointList, toSplitPlane);

            // Two points one direction vector away on either side of the origin fix the crossing
            // line as a line through two points.
            Point planePoint1 = toSplitRoofPlane.Origin + (Point)toSplitRoofPlane.Direction;
            Point planePoint2 = toSplitRoofPlane.Origin - (Point)toSplitRoofPlane.Direction;
            
            SetPlane splitPlaneDraw = new SetPlane(new Model());
            splitPlaneDraw.AddPoints(new Point[] {planePoint1, planePoint2, intersectionPoint}); 
            splitPlaneDraw.Begin(Tools.GetCoordinateSystemFromPolygon(roofPlate.RoofPoints));
            Line lineToSplitPlaneNormalized = new Line(planePoint1, planePoint2);
            // The drop direction comes from Geo.GetNormalVectorInPlane, given the cut line's
            // direction and (1, 1, 0).
            var splitPlaneNormalVector = Geo.GetNormalVectorInPlane(lineToSplitPlaneNormalized.Direction, new Vector(1, 1, 0));

            // A line from the corner point in that direction, to be met with the cut line.
            Line normalLineToSplitLine = new Line(intersectionPoint, splitPlaneNormalVector);

            // new up line
            LineSegment newHeightLine = Intersection.LineToLine(normalLineToSplitLine, lineToSplitPlaneNormalized);

            // draw new calculated line
            splitPlaneDraw.AddLineSegment(new LineSegment[] { newHeightLine });
            // Closes the SetPlane begun above before the segment is returned.
            splitPlaneDraw.End();
            return newHeightLine;
        }

        /// <summary>
        /// Reports whether firstLine meets plate k's first line. If it does not, and both ends of
        /// firstLine lie at or below minOffset, plate k's merged first lines that also lie that low
        /// are tried in turn. On the first hit that line is written back into secondLine, so the
        /// caller's corner tests use it.
        /// </summary>
        private bool AreLinesIntersecting(LineSegment firstLine, ref LineSegment secondLine, ref List<Point> intersectedPoints, RoofPlates roofPlate, double minOffset)
        {
            bool hasIntersection = Intersect.IntersectLineSegmentToLineSegment3D(firstLine, secondLine, ref intersectedPoints);

            // The fallback runs only for low first lines, so lines higher than the larger offset
            // count only when they meet directly.
            if (!hasIntersection && Compare.LE(firstLine.Point1.Z, minOffset) && Compare.LE(firstLine.Point2.Z, minOffset))
            {
                for (int size = 0; size < roofPlate.FirstLinesFromMergedPlates.Count; size++)
                {
                    // check if the height offset of intersecting is lower, so old corner gets higher intersecting corner
                    if (!Compare.LE(roofPlate.FirstLinesFromMergedPlates[size].Point1.Z, minOffset) || !Compare.LE(roofPlate.FirstLinesFromMergedPlates[size].Point2.Z, minOffset)) { continue; }

                    hasIntersection = Intersect.IntersectLineSegmentToLineSegment3D(firstLine, roofPlate.FirstLinesFromMergedPlates[size], ref intersectedPoints);
                    if (!hasIntersection) { continue; }
                    // The matching merged first line replaces the caller's line through ref.
                    secondLine = roofPlate.FirstLinesFromMergedPlates[size];
                    break;
                }
            }
            return hasIntersection;
        }

        /// <summary>
        /// A marker counts for this corner when it lies within minOffset / sin(angle) of both first
        /// lines. This reverses the drop computed in AddCornerPlates: minOffset 100 at angle π/6
        /// gives 200. Markers are visited in the dictionary's key order, and the first match is
        /// used.
        /// </summary>
        private Tools.CornerType CompareSecondPlateCorners(LineSegment firstLine1, LineSegment firstLine2, Dictionary<Point, Tools.CornerType> cornerType, double minOffset, double roofPlateAngle)
        {
            Tools.CornerType tempType = Tools.CornerType.None;
            // get dictionary item
            double distance = minOffset / Math.Sin(roofPlateAngle);
            foreach (var tempPoint in cornerType.Keys)
            {

                double distanceToSelected1 = Distance.PointToLineSegment(tempPoint, firstLine1);
                double distanceToSelected2 = Distance.PointToLineSegment(tempPoint, firstLine2);

                if (!Compare.LE(distanceToSelected1, distance)) { continue; }
                if (!Compare.LE(distanceToSelected2, distance)) { continue; }

                // The first marker near both lines wins. If none is found, the result stays None
                // and no trimming happens.
                tempType = cornerType[tempPoint];
                break;
            }
            return tempType;
        }

        /// <summary>
        /// For each tower with a nonzero limit, takes the sloped plates (RoofType 0) of its peak
        /// and finds their top points. A top point above the tower height, or below it when the
        /// limit is 1, makes that plate re-sloped so its top reaches the tower height. Any real
        /// change of angle rebuilds the whole roof through CreateRoof from the changed plates.
        /// roofLimitsTower and maxHeightTower are read with the same tower index, and the peak's
        /// plate indices are used as indices into roofPlates.
        /// </summary>
        private List<RoofPlates> MergePlatesTower(List<RoofPlates> roofPlates, Dictionary<int, List<int>> peakPoints, List<int> roofLimitsTower, List<int> roofLimits, List<double> maxHeight, List<double> maxHeightTower)
        {
            // if one plate of a peak is a top plane, its angle is adjusted to the tower height and the roof is calculated again
            bool altered = false;
            for (int counter = 0; counter < roofLimitsTower.Count; counter++)
            {
                // A limit of 0 leaves that tower as built.
                if (roofLimitsTower[counter] == 0) { continue; }
                List<RoofPlates> helperRoofPlates = new List<RoofPlates>();
                // Towers beyond the number of peaks found are skipped.
                if (counter >= peakPoints.Count) { continue; }
                double topHeight = 0d;
                foreach (int plateIndex in peakPoints[counter])
                {
                    if (roofPlates[plateIndex].RoofType != 0) { continue; }
                    // GetTowerTopPlate may return a second-layer plate that sits on the first one,
                    // and then sets topHeight.
                    helperRoofPlates.Add(GetTowerTopPlate(roofPlates, plateIndex, ref topHeight));
                }
                if (helperRoofPlates.Count <= 0) { continue; }
                // topHeight stays 0 when no plate was swapped, so only corners at Z 0 seed the top
                // search.
                List<Point> topPoints = GetTowerTopPoints(helperRoofPlates, topHeight);
                // topPoints has one entry per helper plate in the same order, because
                // MergeRoofPlates returns the same list with the same count.
                for (int i = 0; i < helperRoofPlates.Count; i++)
                {
                    if (Compare.GT(topPoints[i].Z, maxHeightTower[counter]) ||
                        (Compare.LT(topPoints[i].Z, maxHeightTower[counter]) && roofLimitsTower[counter] == 1))
                    {
                        // The top point is moved to the tower height. The base point lies straight
                        // below it at the height of the first line, so the distance between the
                        // two is the rise.
                        topPoints[i].Z = maxHeightTower[counter];
                        Point basePoint = new Point(topPoints[i].X, topPoints[i].Y, helperRoofPlates[i].FirstLine.Point1.Z);
                        double baseDistance = Distance.PointToLineSegment(basePoint, helperRoofPlates[i].FirstLine);
                        // The run is the distance from the base point to the first line. Example:
                        // a rise of 3000 over a run of 3000 gives atan(1), which is π/4.
                        double newAngle = Math.Atan(Distance.PointToPoint(topPoints[i], basePoint) / baseDistance);
                        // The new angle is written into the shared plate object, which
                        // CreateTowerRoofData reads below. Only a ratio other than 1 counts as a
                        // change, so a plate already at the right slope does not force a rebuild.
                        double ratio = newAngle / helperRoofPlates[i].Angle;
                        helperRoofPlates[i].Angle = newAngle;
                        if (Compare.NE(ratio, 1))
                        {
                            altered = true;
                        }
                    }
                }
            }
            // A single changed plate in any tower is enough to rebuild everything.
            if (altered)
            {
                List<Point> contour = new List<Point>();
                List<double> angles = new List<double>();
                List<int> roofTypes = new List<int>();
                List<List<RoofPlateData>> roofPlateData = CreateTowerRoofData(roofPlates, ref contour, ref roofTypes, ref angles);
                // The rebuild starts at height 0 with fixingHeight true and an empty marker
                // dictionary. Inside it the final non-deleting merge is skipped, and
                // AddCornerPlates finds no marker for any corner.
                roofPlates = CreateRoof(contour, 0d, roofPlateData, maxHeight, roofTypes, roofLimits, roofLimitsTower, true, maxHeightTower, new Dictionary<Point, Tools.CornerType>(), angles);
            }
            return roofPlates;
        }

        /// <summary>
        /// Returns the plate at index unless some second-layer plate has exactly two of its points
        /// inside that plate. In that case the first such plate is returned instead, and topHeight
        /// is set to the original plate's MaxPlateHeight. Otherwise topHeight is left unchanged.
        /// </summary>
        private RoofPlates GetTowerTopPlate(List<RoofPlates> roofPlates, int index, ref double topHeight)
        {
            RoofPlates result = roofPlates[index];
            foreach (RoofPlates tempPlate in roofPlates)
            {
                if (!tempPlate.FirstLayer && GetPointsInPlate(tempPlate, result).Count == 2)
                {
                    topHeight = result.MaxPlateHeight;
                    result = tempPlate;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Turns the current plates back into CreateRoof input. The outline is every distinct
        /// first-layer point at Z 0, in plate order, and each first-layer plate adds one type, one
        /// angle and one data entry. Second-layer plates add data entries with zero overhangs and
        /// zero offset. Both data lists and the types are padded to 20 entries, and the result
        /// holds the first-layer list followed by the second-layer list.
        /// </summary>
        private List<List<RoofPlateData>> CreateTowerRoofData(List<RoofPlates> roofPlates, ref List<Point> contour, ref List<int> roofTypes, ref List<double> angles)
        {
            List<List<RoofPlateData>> result = new List<List<RoofPlateData>>();
            List<RoofPlateData> firstLayerData = new List<RoofPlateData>();
            List<RoofPlateData> secondLayerData = new List<RoofPlateData>();
            for (int i = 0; i < roofPlates.Count; i++)
            {
                if (roofPlates[i].FirstLayer)
                {
                    foreach (Point tempPoint in roofPlates[i].RoofPoints)
                    {
                        // A corner shared by two neighbouring plates enters the outline only once.
                        if (Tools.ListPointContains(tempPoint, contour)) { continue; }
                        if (Compare.EQ(tempPoint.Z, 0))
                        {
                            contour.Add(tempPoint);
                        }
                    }
                    // Types and angles follow first-layer plate order, which must match the order
                    // of the outline edges for the rebuild.
                    roofTypes.Add((int)roofPlates[i].RoofType);
                    angles.Add(roofPlates[i].Angle);
                    firstLayerData.Add(new RoofPlateData(roofPlates[i].Angle, roofPlates[i].MaxPlateHeight, roofPlates[i].StartOverhang,
                        roofPlates[i].EndOverhang, roofPlates[i].HeightOffset, roofPlates[i].Create, true));
                }
                else
                {
                    secondLayerData.Add(new RoofPlateData(roofPlates[i].Angle, roofPlates[i].MaxPlateHeight, 0, 0, 0, roofPlates[i].Create, false));
                }
            }
            FillUpRoofPlateData(ref firstLayerData, true);
            FillUpRoofPlateData(ref secondLayerData, false);
            FillUpRoofTypes(ref roofTypes);
            result.Add(firstLayerData);
            result.Add(secondLayerData);
            return result;
        }

        /// <summary>
        /// Pads the list to 20 entries with type 0; a longer list is left as it is.
        /// </summary>
        private void FillUpRoofTypes(ref List<int> roofTypes)
        {
            while (roofTypes.Count < 20)
            {
                roofTypes.Add(0);
            }
        }

        /// <summary>
        /// Pads the list to 20 entries with slope π/4, height 20000, no overhangs, no offset and no
        /// plate created, keeping the given layer flag.
        /// </summary>
        private void FillUpRoofPlateData(ref List<RoofPlateData> roofPlateData, bool firstLayer)
        {
            while (roofPlateData.Count < 20)
            {
                roofPlateData.Add(new RoofPlateData(Math.PI / 4, 20000, 0, 0, 0, false, firstLayer));
            }
        }

        /// <summary>
        /// For each plate, crosses its plane with the next plate's plane and meets that line with
        /// the plane after it, collecting the distinct heights of these three-plane points. A new
        /// plate on each input plate's plane starts from that plate's corners at topHeight and is
        /// grown by MergeRoofPlates at the sorted heights. Its highest point becomes the top point
        /// for that input plate.
        /// </summary>
        private List<Point> GetTowerTopPoints(List<RoofPlates> roofPlates, double topHeight)
        {
            List<Point> result = new List<Point>();
            List<double> heights = new List<double>();
            List<RoofPlates> topPlates = new List<RoofPlates>();
            for (int i = 0; i < roofPlates.Count; i++)
            {
                // Indices wrap around. With three plates, plate 2 uses plates 0 and 1 as its next
                // and after-next.
                int next = (i + 1) % roofPlates.Count;
                int afterNext = (i + 2) % roofPlates.Count;
                GeometricPlane firstPlane = Tools.GetPlaneFromPointList(roofPlates[i].RoofPoints);
                GeometricPlane secondPlane = Tools.GetPlaneFromPointList(roofPlates[next].RoofPoints);
                GeometricPlane thirdPlane = Tools.GetPlaneFromPointList(roofPlates[afterNext].RoofPoints);
                Line intersectionLine = Intersection.PlaneToPlane(firstPlane, secondPlane);
                // A null line means the two planes do not cross in a single line, so no height is
                // taken for this plate.
                if (intersectionLine != null)
                {
                    Point intersectedPoint = Intersection.LineToPlane(intersectionLine, thirdPlane);
                    if (intersectedPoint != null && !Tools.ContainsDoubleValue(heights, intersectedPoint.Z))
                    {
                        heights.Add(intersectedPoint.Z);
                    }
                }
                GeometricPlane topPlane = Tools.GetPlaneFromPointList(roofPlates[i].RoofPoints);
                // Fresh plate with heights of 20000. It holds only the corners of the input plate
                // that lie at topHeight.
                topPlates.Add(new RoofPlates(topPlane, 20000d, false, roofPlates[i].Angle, 20000d, 0, true));
                foreach (Point tempPoint in roofPlates[i].RoofPoints)
                {
                    if (Compare.EQ(tempPoint.Z, topHeight))
                    {
                        topPlates[topPlates.Count - 1].AddPoint(tempPoint);
                    }
                }
            }
            // Ascending order lets MergeRoofPlates cut from the lowest height upward.
            heights.Sort((a, b) => a.CompareTo(b));
            topPlates = MergeRoofPlates(heights, topPlates);
            for (int i = 0; i < topPlates.Count; i++)
            {
                result.Add(topPlates[i].GetHighestPoint());
            }
            return result;
        }

        /// <summary>
        /// Each plate's point list is copied into a new list, but the Point objects inside are the
        /// same ones.
        /// </summary>
        private List<List<Point>> GetRoofPolygons(List<RoofPlates> roofPlates)
        {
            List<List<Point>> result = new List<List<Point>>();
            for (int i = 0; i < roofPlates.Count; i++)
            {
                result.Add(new List<Point>(roofPlates[i].RoofPoints));
            }
            return result;
        }

        /// <summary>
        /// Builds this level's plates for every outline. CreateNewRoofPlates gives one plane per
        /// edge, the planes are cut at the sorted heights from 0 to maxHeight, and each plate is
        /// then sorted, cleaned of points on a line and merged with its parallel neighbours.
        /// roofClosed carries the running edge count, so the edges of a later outline continue the
        /// numbering used to index the per-edge lists.
        /// </summary>
        private List<RoofPlates> CalcFlatRoofPlates(List<List<Point>> remainingPolygons, List<RoofPlateData> roofPlates, double maxHeight, List<double> remainingPlateHeight, List<int> roofHeigths, List<int> roofTypes)
        {
            int roofClosed = 0;
            List<RoofPlates> resultPlates = new List<RoofPlates>();
            foreach (List<Point> points in remainingPolygons)
            {
                // Outlines of two points or fewer enclose no area and yield no plates.
                if (points.Count <= 2) { continue; }
                SetPlane generate = new SetPlane(new Model());
                generate.AddPoints(points.ToArray());
                generate.Begin(Tools.GetCoordFromPointListMinimum(points));
                // The outline is reversed in the caller's own list, so CreateNewRoofPlates
                // receives an order that Tools.IsClockwise does not report as clockwise.
                if (Tools.IsClockwise(points))
                {
                    points.Reverse();
                }
                var roofPl = CreateNewRoofPlates(points, roofPlates, roofClosed, remainingPlateHeight, roofHeigths, roofTypes);
                // Example: after an outline of 4 points, the next outline starts at edge index 4.
                roofClosed = roofClosed + points.Count;
                // Cut heights span 0 to this level's span.
                List<double> points2 = CollectPointsSortedExtern(roofPl, 0, maxHeight);
                roofPl = MergeRoofPlates(points2, roofPl);

                // final roof plate calculation
                for (int i = 0; i < roofPl.Count; i++)
                {
                    // Sorting and cleaning run once the points from all heights are in place.
                    roofPl[i].SortRoofPoints(false);
                    roofPl[i].RemovePointsOnLine();
                    generate.AddList(roofPl[i].RoofPoints);
                }
                // Closes the SetPlane begun above, after the plates' points have been added to it.
                generate.End();

                // With deletion, absorbed plates are removed, so the result can hold fewer plates
                // than the outline has edges.
                roofPl = MergeParallelPlates(roofPl, true);
                resultPlates.AddRange(roofPl);
            }
            return resultPlates;
        }

        /// <summary>
        /// Returns the sorted cut heights. Each plate adds its MaxPlateHeight when that height is
        /// new and within maxHeight, and otherwise adds maxHeight. Every point where three plate
        /// planes meet adds its height when that height lies between minHeight and maxHeight, is
        /// not zero and is not already listed. Example: plates with MaxPlateHeight 3000 and 9000
        /// and a maxHeight of 5000 give 3000 and 5000, plus any such three-plane heights.
        /// </summary>
        private List<double> CollectPointsSortedExtern(List<RoofPlates> roofPlates, double minHeight, double maxHeight)
        {
            List<double> points = new List<double>();
            for (int size = 0; size < roofPlates.Count; size++)
            {
                // The else branch also runs when the plate's height is already listed, so
                // maxHeight is added in that case too.
                if (!Tools.ContainsDoubleValue(points, roofPlates[size].MaxPlateHeight) && Compare.LE(roofPlates[size].MaxPlateHeight, maxHeight)) 
                {
                    points.Add(roofPlates[size].MaxPlateHeight);
                }
                else if (!Tools.ContainsDoubleValue(points, maxHeight))
                {
                    points.Add(maxHeight);
                }
                //intersection Line between this roofPlane and all other
                for (int item = size+1; item < roofPlates.Count; item++)
                {
                    // Each pair with size below item is crossed once, and the line is met only
                    // with planes later than item, so every triple is tested once.
                    Line intersectionLine = Intersection.PlaneToPlane(roofPlates[item].RoofPlane, roofPlates[size].RoofPlane);
                    for (int second = item+1; second < roofPlates.Count; second++)
                    {
                        // A null line leaves this pair without a crossing line, so every third
                        // plane is skipped for it.
                        if ((size == second) || (second == item) || (intersectionLine == null)) continue;
                        Point intersectedPoint = Intersection.LineToPlane(intersectionLine, roofPlates[second].RoofPlane);
                        // make sure that these planes intersect!
                        if (intersectedPoint == null) continue;
                        // make sure that point is between actual sorting heights
                        if (!Tools.IsBetween(intersectedPoint.Z, minHeight, maxHeight)) continue;
                        // only heights above zero are added
                        if (!Compare.NZ(intersectedPoint.Z) || Tools.ContainsDoubleValue(points, intersectedPoint.Z)) { continue; }
                        points.Add(intersectedPoint.Z);
                    }
                }
            }
            // Ascending order is what MergeRoofPlates expects, since it cuts from the lowest
            // height up.
            points.Sort((a, b) => a.CompareTo(b));
            return points;
        }
        
        /// <summary>
        /// Lists the level limits: every distinct first-layer data height, then every distinct
        /// entry of roofHeights, plus 20000, sorted ascending. Second-layer entries never create a
        /// level. Example: first-layer heights 3000, 3000 and 5000 with roofHeights 5000 and 8000
        /// give 3000, 5000, 8000 and 20000.
        /// </summary>
        private List<double> ReduceToRoofHeights(List<List<RoofPlateData>> roofPlateData, List<double> roofHeights)
        {
            List<double> roofTypeDecider = new List<double>();
            foreach (List<RoofPlateData> roofArrayOptions in roofPlateData) // pro polygon tower
            {
                foreach (RoofPlateData tempData in roofArrayOptions) // pro roofplate in polygon
                {
                    if (!tempData.FirstLayer) continue;

                    if (!Tools.ContainsDoubleValue(roofTypeDecider, tempData.Height))
                    {
                        roofTypeDecider.Add(tempData.Height);
                    }
                }
            }
            for (int i = 0; i < roofHeights.Count; i++)
            {
                bool contains = Tools.ContainsDoubleValue(roofTypeDecider, roofHeights[i]);
                if (contains) { continue; }
                roofTypeDecider.Add(roofHeights[i]);
            }
            // Adding 20000 makes it the last limit unless a larger height was given.
            if (!Tools.ContainsDoubleValue(roofTypeDecider, 20000))
            {
                roofTypeDecider.Add(20000);
            }
            roofTypeDecider.Sort((a, b) => a.CompareTo(b)); // sorts in a proper way!
            return roofTypeDecider;
        }

        /// <summary>
        /// Makes one plate per outline edge. Its plane contains the edge and rises inward at the
        /// edge's angle. Its height is the data height, capped by maxHeight unless both the edge's
        /// limit and its type are 0. start offsets every per-edge lookup, so roofData, maxHeight,
        /// roofLimits and roofTypes need entries up to start plus the point count minus one.
        /// </summary>
        private List<RoofPlates> CreateNewRoofPlates(List<Point> pkt, List<RoofPlateData> roofData, int start, List<double> maxHeight, List<int> roofLimits, List<int> roofTypes)
        {
            List<RoofPlates> result = new List<RoofPlates>();
            Polygon poly = Geo.ConvertPolygon(pkt);
            for (int size = 0; size < pkt.Count; size++)
            {
                Point start1 = pkt[size];
                Point end1 = pkt[(size + 1) % pkt.Count];
                // Slope as rise per unit of run; angles above π/2 give a negative rise. Example:
                // π/4 gives 1 and 3π/4 gives -1.
                double angleB = Math.Abs(Math.Tan(roofData[size + start].Angle));
                if (Compare.GT(roofData[size + start].Angle, Math.PI / 2))
                {
                    angleB *= -1;
                }
                Point third1 = pkt[(size + 2) % pkt.Count];
                // The normal is built from the edge and the direction to the point after next. Its
                // unit vector is added to the edge midpoint, and subtracted instead when the sum
                // falls outside the outline, so the offset point lies inside.
                Vector normal = Geo.GetNormalVectorInPlane(new Vector(end1 - start1),new Vector(third1 - start1));
                // The edge midpoint: the two corners are summed and each coordinate is then
                // halved.
                Point mid1 = start1 + end1;
                mid1.X /= 2;
                mid1.Y /= 2;
                mid1.Z /= 2;
                Point extr = mid1 + (Point)normal.GetNormal();
                if (!Geo.IsPointInsidePolygon2D(poly, extr, true))
                {
                    extr = mid1 - (Point)normal.GetNormal();
                }
                // Setting Z to the rise makes the second plane direction climb tan(angle) per unit
                // moved inward, when the edge lies at Z 0.
                extr.Z = angleB;
                GeometricPlane newPlane = new GeometricPlane(start1, new Vector(end1 - start1), new Vector(extr - mid1));
                RoofPlates tempPlates = new RoofPlates();
                double helpVar = 0.0d;
                double helpVarMax = 0.0d;
                // Edges with limit 0 and type 0 keep their data height and get a cap of 20000.
                // Other edges take the smaller of the data height and maxHeight, with maxHeight as
                // the cap. Example: data 6000 with maxHeight 4000 gives 4000 for both.
                if (roofLimits[size + start] == 0 && roofTypes[size + start] == 0)
                {
                    helpVar = roofData[size + start].Height;
                    helpVarMax = 20000;
                }
                else
                {
                    if (Compare.GT(roofData[size + start].Height, maxHeight[size + start]))
                    {
                        helpVar = maxHeight[size + start];
                        helpVarMax = maxHeight[size + start];
                    }
                    else
                    {
                        helpVar = roofData[size + start].Height;
                        helpVarMax = maxHeight[size + start];
                    }
                }
                tempPlates = new RoofPlates(newPlane, roofData[size + start], helpVar, roofData[size + start].CreateRoofPlate, helpVarMax, roofTypes[size + start]);
                tempPlates.AddFirstLine(start1, end1);
                // Edges with a height of 0 or less get no plate, so the result can hold fewer
                // plates than the outline has edges.
                if (Compare.GT(helpVar, 0))
                {
                    result.Add(tempPlates);
                }
            }
            return result;
        }

        /// <summary>
        /// Cuts the plates at each height, lowest first. At a given height, each unfinished plate
        /// that reaches it gains the point where its crossing line with each touching plate, which
        /// must also reach that height, meets the horizontal plane, provided
        /// IsIntersectionPointValid accepts the point. A plate that gains no point at a height, or
        /// whose MaxPlateHeight lies below it, is marked complete and is not cut again. The plates
        /// are changed in place and the same list is returned.
        /// </summary>
        private List<RoofPlates> MergeRoofPlates(List<double> points, List<RoofPlates> roofPlates)
        {
            for (int i = 0; i < points.Count; i++)
            {
                double pointForSorting = points[i];
                // Horizontal plane at the current height; only its Z matters.
                GeometricPlane mirrorPlane = new GeometricPlane(new Point(0, 0, pointForSorting), new Vector(0, 0, 100));
                for (int j = 0; j < roofPlates.Count; j++)
                {
                    bool correctMaxHeight = true;
                    // A plate whose MaxPlateHeight lies below this height is not cut and keeps
                    // correctMaxHeight true, so it is marked complete below.
                    if (Compare.LE(points[i], roofPlates[j].MaxPlateHeight))
                    {
                        if (!roofPlates[j].RoofPlateComplete)
                        {
                            //get intersection point
                            for (int k = 0; k < roofPlates.Count; k++)
                            {
                                if (j == k) { continue; }
                                if (!ArePlatesTouching(roofPlates[j], roofPlates[k])) { continue; }
                                if (!Compare.LE(points[i], roofPlates[k].MaxPlateHeight)) { continue; }
                                // A plate with a parallel, coplanar plate touching it is not cut
                                // here.
                                if (HasParallelTouchingPlate(roofPlates, j)) { continue; }

                                Line intersectionLine1 = Intersection.PlaneToPlane(roofPlates[k].RoofPlane, roofPlates[j].RoofPlane);
                                if (intersectionLine1 == null) { continue; }
                                Point intersectedPoint = Intersection.LineToPlane(intersectionLine1, mirrorPlane);
                                if (intersectedPoint == null) { continue; }

                                if (!IsIntersectionPointValid(roofPlates, intersectedPoint, j, k, intersectionLine1)) { continue; }

                                // Each plate gets its own copy of the point, so a later edit to
                                // one plate's point does not move the other's.
                                roofPlates[j].AddPoint(new Point(intersectedPoint));
                                roofPlates[k].AddPoint(new Point(intersectedPoint));
                                correctMaxHeight = false;

                            }
                            //try to add missed roof planes
                            for (int z = 0; z < roofPlates.Count && !correctMaxHeight; z++)
                            {
                                if (j == z) { continue; }
                                // When this plate gained points at this height, points lying in
                                // one plate's plane and within its outline are copied across in
                                // both directions. Neighbours that were not cut directly still
                                // pick up shared corners this way.
                                AddPointsBetweenPlanes(roofPlates[j], roofPlates[z]);
                                AddPointsBetweenPlanes(roofPlates[z], roofPlates[j]);
                            }
                        }
                    }
                    // A complete plate is skipped at every greater height.
                    if (correctMaxHeight)
                    {
                        roofPlates[j].RoofPlateComplete = true;
                    }
                }
            }
            return roofPlates;
        }

        /// <summary>
        /// Rejects a point cut from plates index1 and index2 when another plate with more than two
        /// points disagrees. If that plate lies below neither of them and holds a point on their
        /// crossing line, the point must not have negative Z inside a SetPlane begun on that
        /// plate's coordinate system. If that plate lies below either of them and is within one
        /// list position of index1 or index2, the point must not have positive Z there. Each
        /// SetPlane is ended before the loop moves on or stops.
        /// </summary>
        private bool IsIntersectionPointValid(List<RoofPlates> roofPlates, Point checkPoint, int index1, int index2, Line intersectionLine1)
        {
            bool correct = true;
            for (int i = 0; i < roofPlates.Count; i++)
            {
                if (i == index1 || i == index2) { continue; }
                if (roofPlates[i].RoofPoints.Count <= 2) { continue; }

                if (!IsPlateBelow(roofPlates[i], roofPlates[index1], roofPlates, index1) &&
                    !IsPlateBelow(roofPlates[i], roofPlates[index2], roofPlates, index2) &&
                    ContainsLine(roofPlates[i], intersectionLine1))
                {
                    SetPlane tempPlane = new SetPlane(new Model());
                    tempPlane.AddPoints(new[] { checkPoint });
                    tempPlane.Begin(Tools.GetCoordinateSystemFromPolygon(roofPlates[i].RoofPoints));
                    if (Compare.LT(checkPoint.Z, 0))
                    {
                        tempPlane.End();
                        correct = false;
                        break;
                    }
                    tempPlane.End();
                }
                if ((!IsPlateBelow(roofPlates[i], roofPlates[index1], roofPlates, index1) &&
                     !IsPlateBelow(roofPlates[i], roofPlates[index2], roofPlates, index2)) ||
                    (Math.Abs(index2 - i) > 1 && Math.Abs(index1 - i) > 1))
                {
                    continue;
                }
                SetPlane belowPlane = new SetPlane(new Model());
                belowPlane.AddPoints(new[] { checkPoint });
                belowPlane.Begin(Tools.GetCoordinateSystemFromPolygon(roofPlates[i].RoofPoints));
                if (Compare.GT(checkPoint.Z, 0))
                {
                    belowPlane.End();
                    correct = false;
                    break;
                }
                belowPlane.End();
            }
            return correct;
        }

        /// <summary>
        /// Builds a line from otherPlate's first two points, lengthened by ExtendLine with the
        /// first lines of coplanar, parallel plates touching the plate at otherIndex. It then
        /// reports whether both ends of that line have Z of 0 or less inside a SetPlane begun on
        /// plate's coordinate system. A plate with two points or fewer counts as below. Callers
        /// pass roofPlates[otherIndex] as otherPlate.
        /// </summary>
        private bool IsPlateBelow(RoofPlates plate, RoofPlates otherPlate, List<RoofPlates> roofPlates, int otherIndex)
        {
            bool below = true;
            Point startPoint = new Point(otherPlate.RoofPoints[0]);
            Point endPoint = new Point(otherPlate.RoofPoints[1]);
            for (int i = 0; i < roofPlates.Count; i++)
            {
                if (i == otherIndex) { continue; }
                if (!Tekla.Structures.Geometry3d.Parallel.PlaneToPlane(roofPlates[i].RoofPlane, roofPlates[otherIndex].RoofPlane)) { continue; }
                // A distance under 1 from the first point to the other plane counts as lying in
                // the same plane.
                if (Compare.LT(Distance.PointToPlane(roofPlates[i].RoofPoints[0], roofPlates[otherIndex].RoofPlane), 1) &&
                    ArePlatesTouching(roofPlates[i], roofPlates[otherIndex]))
                {
                    ExtendLine(ref startPoint, ref endPoint, roofPlates[i].RoofPoints[0], roofPlates[i].RoofPoints[1]);
                }
            }
            if (plate.RoofPoints.Count <= 2)
            {
                return below;
            }
            SetPlane setPlane = new SetPlane(new Model());
            setPlane.AddPoints(new[] { startPoint, endPoint });
            setPlane.Begin(Tools.GetCoordinateSystemFromPolygon(plate.RoofPoints));
            // Both ends must lie at or under the plate for it to count as below.
            below = Compare.LE(startPoint.Z, 0) && Compare.LE(endPoint.Z, 0);
            setPlane.End();
            return below;
        }

        /// <summary>
        /// Keeps whichever pair of the four end points lies furthest apart. The six distances,
        /// meaning both lengths and the four cross distances, are compared, and the line takes the
        /// pair belonging to the single strictly largest one. Example: (0,0)-(10,0) with
        /// (10,0)-(20,0) has a start-to-other-end distance of 20, the largest, so the end moves to
        /// (20,0). When two distances tie for largest, no branch holds and the line is unchanged.
        /// </summary>
        private void ExtendLine(ref Point startPoint, ref Point endPoint, Point otherStart, Point otherEnd)
        {
            double lineLength = Distance.PointToPoint(startPoint, endPoint);
            double otherLength = Distance.PointToPoint(otherStart, otherEnd);
            double startToOtherStart = Distance.PointToPoint(startPoint, otherStart);
            double endToOtherEnd = Distance.PointToPoint(endPoint, otherEnd);
            double startToOtherEnd = Distance.PointToPoint(startPoint, otherEnd);
            double endToOtherStart = Distance.PointToPoint(endPoint, otherStart);
            if (Compare.GT(otherLength, lineLength) && Compare.GT(otherLength, startToOtherStart) && Compare.GT(otherLength, endToOtherEnd) &&
                Compare.GT(otherLength, startToOtherEnd) && Compare.GT(otherLength, endToOtherStart))
            {
                startPoint = new Point(otherStart);
                endPoint = new Point(otherEnd);
            }
            else if (Compare.GT(startToOtherStart, lineLength) && Compare.GT(startToOtherStart, otherLength) && Compare.GT(startToOtherStart, endToOtherEnd) &&
                     Compare.GT(startToOtherStart, startToOtherEnd) && Compare.GT(startToOtherStart, endToOtherStart))
            {
                endPoint = new Point(otherStart);
            }
            else if (Compare.GT(endToOtherEnd, lineLength) && Compare.GT(endToOtherEnd, otherLength) && Compare.GT(endToOtherEnd, startToOtherStart) &&
                     Compare.GT(endToOtherEnd, startToOtherEnd) && Compare.GT(endToOtherEnd, endToOtherStart))
            {
                startPoint = new Point(otherEnd);
            }
            else if (Compare.GT(startToOtherEnd, lineLength) && Compare.GT(startToOtherEnd, otherLength) && Compare.GT(startToOtherEnd, startToOtherStart) &&
                     Compare.GT(startToOtherEnd, endToOtherEnd) && Compare.GT(startToOtherEnd, endToOtherStart))
            {
                endPoint = new Point(otherEnd);
            }
            else if (Compare.GT(endToOtherStart, lineLength) && Compare.GT(endToOtherStart, otherLength) && Compare.GT(endToOtherStart, startToOtherStart) &&
                     Compare.GT(endToOtherStart, endToOtherEnd) && Compare.GT(endToOtherStart, startToOtherEnd))
            {
                startPoint = new Point(otherStart);
            }
        }

        /// <summary>
        /// True when another plate is parallel, its first point lies within 1 of this plate's
        /// plane, and ArePlatesTouching accepts the pair.
        /// </summary>
        private bool HasParallelTouchingPlate(List<RoofPlates> roofPlates, int index)
        {
            bool found = false;
            for (int i = 0; i < roofPlates.Count; i++)
            {
                if (i == index) { continue; }
                if (!Tekla.Structures.Geometry3d.Parallel.PlaneToPlane(roofPlates[i].RoofPlane, roofPlates[index].RoofPlane)) { continue; }
                if (!Compare.LT(Distance.PointToPlane(roofPlates[i].RoofPoints[0], roofPlates[index].RoofPlane), 1)) { continue; }
                if (ArePlatesTouching(roofPlates[i], roofPlates[index]))
                {
                    found = true;
                    break;
                }
            }
            return found;
        }

        /// <summary>
        /// True as soon as one point of firstPlate lies within 1 of secondPlate's plane and on that
        /// plate. A two-point secondPlate requires the point to lie on its segment; otherwise the
        /// point must lie inside its outline in 2D, tested inside a SetPlane begun on secondPlate's
        /// coordinate system. Only firstPlate's points are tested, so swapping the two plates can
        /// change the answer.
        /// </summary>
        private bool ArePlatesTouching(RoofPlates firstPlate, RoofPlates secondPlate)
        {
            bool found = false;
            foreach (Point tempPoint in firstPlate.RoofPoints)
            {
                if (!Compare.LT(Distance.PointToPlane(tempPoint, secondPlate.RoofPlane), 1)) { continue; }

                SetPlane tempPlane = new SetPlane(new Model());
                tempPlane.AddList(secondPlate.RoofPoints);
                tempPlane.AddPoints(new [] { tempPoint });
                tempPlane.Begin(Tools.GetCoordinateSystemFromPolygon(secondPlate.RoofPoints));
                if (secondPlate.RoofPoints.Count == 2)
                {
                    LineSegment tempLs = new LineSegment(secondPlate.RoofPoints[0], secondPlate.RoofPoints[1]);
                    if (Compare.EQ(Distance.PointToLineSegment(tempPoint, tempLs), 0))
                    {
                        found = true;
                        tempPlane.End();
                        break;
                    }
                }
                else if (Geo.IsPointInsidePolygon2D(secondPlate.RoofPoints, tempPoint, true))
                {
                    found = true;
                    tempPlane.End();
                    break;
                }
                tempPlane.End();
            }
            return found;
        }

        /// <summary>
        /// Copies into otherRoofPlate each point of roofPlate that lies within 1 of its plane and
        /// on it. For a two-point plate the point must lie on the segment. Otherwise it must lie
        /// inside the outline in 2D, or have X between the X values of the outline's first two
        /// points. An empty otherRoofPlate is left as it is.
        /// </summary>
        private void AddPointsBetweenPlanes(RoofPlates roofPlate, RoofPlates otherRoofPlate)
        {
            if (!(otherRoofPlate.RoofPoints.Count > 0)) return;
            foreach (Point tempPoint in roofPlate.RoofPoints)
            {
                // if point is in plane
                if (!Compare.LT(Distance.PointToPlane(tempPoint, otherRoofPlate.RoofPlane), 1)) continue;
                // add point if its in between other
                SetPlane tempPlane = new SetPlane(new Model());
                tempPlane.AddList(otherRoofPlate.RoofPoints);
                tempPlane.AddPoints(new [] { tempPoint });
                tempPlane.Begin(Tools.GetCoordinateSystemFromPolygon(otherRoofPlate.RoofPoints));
                if (otherRoofPlate.RoofPoints.Count == 2)
                {
                    LineSegment tempLs = new LineSegment(otherRoofPlate.RoofPoints[0], otherRoofPlate.RoofPoints[1]);
                    tempPlane.End();
                    // For a two-point plate, only a point on the segment is copied.
                    if (!Compare.EQ(Distance.PointToLineSegment(tempPoint, tempLs), 0)) continue;
                    otherRoofPlate.AddPoint(tempPoint);
                    continue;
                }
                // A point passing neither test is skipped, after ending the SetPlane.
                if (!Geo.IsPointInsidePolygon2D(otherRoofPlate.RoofPoints, tempPoint, true) 
                    && !Tools.IsBetween(tempPoint.X, otherRoofPlate.RoofPoints[0].X, otherRoofPlate.RoofPoints[1].X))
                {
                    tempPlane.End();
                    continue;
                }
                tempPlane.End();
                otherRoofPlate.AddPoint(tempPoint);
            }
        }

        /// <summary>
        /// Returns the first point of firstPlate found inside secondPlate, or null when there is
        /// none. Callers use it as a touch test.
        /// </summary>
        private Point GetFirstPointInPlate(RoofPlates firstPlate, RoofPlates secondPlate)
        {
            Point intersectionPoint = null;
            List<Point> pointsInPlate = GetPointsInPlate(firstPlate, secondPlate);
            if (pointsInPlate.Count > 0)
            {
                intersectionPoint = pointsInPlate[0];
            }
            return intersectionPoint;
        }

        /// <summary>
        /// Lists the points of firstPlate that lie within 1 of secondPlate's plane and on that
        /// plate: on its segment when it has two points, otherwise inside its outline in 2D. The
        /// plane is built from secondPlate's points, not taken from RoofPlane. Several points can
        /// come back, and GetTowerTopPlate looks for exactly two.
        /// </summary>
        private List<Point> GetPointsInPlate(RoofPlates firstPlate, RoofPlates secondPlate)
        {
            List<Point> resultPoints = new List<Point>(); // might be more than 1
            foreach (Point tempPoint in firstPlate.RoofPoints)
            {
                if (!Compare.LT(Distance.PointToPlane(tempPoint, Tools.GetPlaneFromPointList(secondPlate.RoofPoints)), 1)) continue;

                SetPlane tempPlane = new SetPlane(new Model());
                tempPlane.AddPoints(secondPlate.RoofPoints.ToArray());
                tempPlane.AddPoints(new [] { tempPoint });
                tempPlane.Begin(Tools.GetCoordinateSystemFromPolygon(secondPlate.RoofPoints));
                if (secondPlate.RoofPoints.Count == 2)
                {
                    LineSegment tempLs = new LineSegment(secondPlate.RoofPoints[0], secondPlate.RoofPoints[1]);
                    if (Compare.EQ(Distance.PointToLineSegment(tempPoint, tempLs), 0))
                    {
                        resultPoints.Add(tempPoint);
                    }
                    tempPlane.End();
                    continue;
                }
                if (Geo.IsPointInsidePolygon2D(secondPlate.RoofPoints, tempPoint, true))
                {
                    resultPoints.Add(tempPoint);
                }
                tempPlane.End();
            }
            return resultPoints;
        }
        
        /// <summary>
        /// True when any point of the plate lies on the line, judged by a zero distance.
        /// </summary>
        private bool ContainsLine(RoofPlates roofPlates, Line recentLine)
        {
            bool contains = false;
            foreach (Point point in roofPlates.RoofPoints)
            {
                if (Compare.ZR(Distance.PointToLine(point, recentLine)))
                {
                    contains = true;
                    break;
                }
            }
            return contains;
        }

        /// <summary>
        /// Finds the outlines left at the limit. For each ordered pair of connected plates that
        /// both have height left, or that have none left but both carry a non-zero RoofType, the
        /// point where their crossing line meets the limit plane is kept if both plates already
        /// hold it. Kept points are grouped into chains of neighbouring corners, and groups sharing
        /// a point are joined. Flat groups are appended to roofPlates as new plates, and the rest
        /// are returned as outlines for the next level.
        /// </summary>
        private List<List<Point>> GetCalculatedRemainingPolygons(List<RoofPlates> roofPlates, double actualRoofLimit)
        {
            List<TopPoints> topPointsList = new List<TopPoints>();
            List<List<Point>> remainingVisiblePolygons = new List<List<Point>>();
            for (int first = 0; first < roofPlates.Count; first++)
            {
                // Horizontal plane at the limit, the same on every turn of the outer loop.
                GeometricPlane limitPlane = new GeometricPlane(new Point(0, 0, actualRoofLimit), new Vector(0, 0, 100));
                for (int second = 0; second < roofPlates.Count; second++)
                {
                    if (first == second) { continue; }
                    bool isFlat = false;
                    // isFlat marks a pair with no height left but typed plates. The top of such a
                    // pair becomes a plate at once rather than an outline for a later level.
                    if (Compare.EQ(roofPlates[first].RemainingHeight, 0) && Compare.EQ(roofPlates[second].RemainingHeight, 0) &&
                        roofPlates[first].RoofType != 0 && roofPlates[second].RoofType != 0)
                    {
                        isFlat = true;
                    }
                    // Pairs where only one plate has height left, and that are not flat, are
                    // skipped.
                    if (!(Compare.GT(roofPlates[first].RemainingHeight, 0) && Compare.GT(roofPlates[second].RemainingHeight, 0)) && !isFlat) { continue; }
                    if (!AreConnectedPlates(roofPlates[first], roofPlates[second], roofPlates) &&
                        !AreConnectedPlates(roofPlates[second], roofPlates[first], roofPlates)) { continue; }

                    Line intersectionLine = Intersection.PlaneToPlane(Tools.GetPlaneFromPointList(roofPlates[first].RoofPoints), Tools.GetPlaneFromPointList(roofPlates[second].RoofPoints));
                    if (intersectionLine == null) { continue; }
                    Point topPoint = Intersection.LineToPlane(intersectionLine, limitPlane);
                    // The point must already be a corner of both plates, so only points cut at
                    // this limit count.
                    if (topPoint == null || !Tools.ListPointContains(topPoint, roofPlates[first].RoofPoints) ||
                        !Tools.ListPointContains(topPoint, roofPlates[second].RoofPoints)) { continue; }

                    if (topPointsList.Count > 0)
                    {
                        for (int index = 0; index < topPointsList.Count; index++)
                        {
                            // Only groups of exactly one point take new points. A point that
                            // neighbours that group's point in either plate's outline joins it,
                            // after it when its X is larger and before it otherwise, read inside a
                            // SetPlane begun on one plate's coordinate system.
                            if (topPointsList[index].topPoints.Count == 1)
                            {
                                if (AreNeighbourPoints(topPointsList[index].topPoints[0], topPoint, roofPlates[first].RoofPoints) ||
                                    AreNeighbourPoints(topPointsList[index].topPoints[0], topPoint, roofPlates[second].RoofPoints))
                                {
                                    if (Tools.ListPointContains(topPoint, topPointsList[index].topPoints) ||
                                        !IsTopPointValid(topPoint, topPointsList[index].topPoints[0], roofPlates, first, second, intersectionLine))
                                    {
                                        continue;
                                    }
                                    SetPlane setPlane = new SetPlane(new Model());
                                    setPlane.AddList(topPointsList[index].topPoints);
                                    setPlane.AddPoints(new[] { topPoint });
                                    if (!roofPlates[first].WasMerged)
                                    {
                                        setPlane.Begin(Tools.GetCoordinateSystemFromPolygon(roofPlates[first].RoofPoints));
                                    }
                                    else
                                    {
                                        setPlane.Begin(Tools.GetCoordinateSystemFromPolygon(roofPlates[second].RoofPoints));
                                    }
                                    if (Compare.GT(topPoint.X, topPointsList[index].topPoints[0].X))
                                    {
                                        topPointsList[index].topPoints.Add(topPoint);
                                    }
                                    else
                                    {
                                        topPointsList[index].topPoints.Insert(0, topPoint);
                                    }
                                    setPlane.End();
                                    // The scan goes on to the next group, so one point can join
                                    // several single-point groups; those groups are joined further
                                    // down.
                                    continue;
                                }
                                // A point that neighbours no group starts a new group once the
                                // last group is reached.
                                if (index != topPointsList.Count - 1) { continue; }
                                TopPoints newTopPoints = new TopPoints(isFlat);
                                newTopPoints.topPoints.Add(topPoint);
                                topPointsList.Add(newTopPoints);
                                break;
                            }
                            // Groups of two or more points take no new point here; reaching the
                            // last group starts a new group.
                            if (index == topPointsList.Count - 1)
                            {
                                TopPoints newTopPoints = new TopPoints(isFlat);
                                newTopPoints.topPoints.Add(topPoint);
                                topPointsList.Add(newTopPoints);
                                break;
                            }
                        }
                    }
                    else
                    {
                        TopPoints newTopPoints = new TopPoints(isFlat);
                        newTopPoints.topPoints.Add(topPoint);
                        topPointsList.Add(newTopPoints);
                    }
                }
            }
            // Any later group sharing a point with group i is merged into it and removed. j--
            // keeps the group that moves into slot j from being skipped.
            for (int i = 0; i < topPointsList.Count; i++)
            {
                for (int j = i + 1; j < topPointsList.Count; j++)
                {
                    for (int k = 0; k < topPointsList[j].topPoints.Count; k++)
                    {
                        if (Tools.ListPointContains(topPointsList[j].topPoints[k], topPointsList[i].topPoints))
                        {
                            topPointsList[i].topPoints = Tools.JoinLists(topPointsList[i].topPoints, topPointsList[j].topPoints);
                            topPointsList.RemoveAt(j);
                            j--;
                            break;
                        }
                    }
                }
            }
            foreach (TopPoints tempTopPoints in topPointsList)
            {
                if (tempTopPoints.isFlat)
                {
                    // Flat groups go into the caller's list, which in CreateRoof is this level's
                    // plate list.
                    roofPlates.Add(new RoofPlates(tempTopPoints.topPoints));
                }
                else
                {
                    remainingVisiblePolygons.Add(tempTopPoints.topPoints);
                }
            }
            return remainingVisiblePolygons;
        }

        /// <summary>
        /// Connected when a point of firstPlate lies in secondPlate. They also count as connected
        /// through a third plate that is parallel to secondPlate and holds a point of secondPlate
        /// as well as a point of firstPlate. Only firstPlate's points are tested directly, so
        /// callers check both orders.
        /// </summary>
        private bool AreConnectedPlates(RoofPlates firstPlate, RoofPlates secondPlate, List<RoofPlates> allRoofPlates)
        {
            bool connected = GetFirstPointInPlate(firstPlate, secondPlate) != null;
            if (connected)
            {
                return connected;
            }
            foreach (RoofPlates tempPlate in allRoofPlates)
            {
                if (tempPlate == firstPlate) { continue; }
                if (tempPlate == secondPlate ||
                    !Tekla.Structures.Geometry3d.Parallel.PlaneToPlane(secondPlate.RoofPlane, tempPlate.RoofPlane) ||
                    GetFirstPointInPlate(secondPlate, tempPlate) == null) { continue; }
                if (GetFirstPointInPlate(firstPlate, tempPlate) != null)
                {
                    connected = true;
                    break;
                }
            }
            return connected;
        }

        /// <summary>
        /// A top point is refused when some third plate holds both it and the group's point, and
        /// any of three lines is missing or horizontal, meaning zero Z direction. The three lines
        /// are that plate's crossing lines with the two plates and the pair's own crossing line.
        /// Without such a third plate the point is valid.
        /// </summary>
        private bool IsTopPointValid(Point topPoint, Point otherTopPoint, List<RoofPlates> roofPlates, int firstIndex, int secondIndex, Line intersectionLine)
        {
            bool valid = true;
            for (int i = 0; i < roofPlates.Count; i++)
            {
                if (i == firstIndex || i == secondIndex) { continue; }
                if (!Tools.ListPointContains(topPoint, roofPlates[i].RoofPoints) || !Tools.ListPointContains(otherTopPoint, roofPlates[i].RoofPoints)) { continue; }
                Line firstLine = Intersection.PlaneToPlane(roofPlates[i].RoofPlane, roofPlates[firstIndex].RoofPlane);
                Line secondLine = Intersection.PlaneToPlane(roofPlates[i].RoofPlane, roofPlates[secondIndex].RoofPlane);
                if (firstLine == null || secondLine == null || Compare.ZR(intersectionLine.Direction.Z) ||
                    Compare.ZR(firstLine.Direction.Z) || Compare.ZR(secondLine.Direction.Z))
                {
                    valid = false;
                    break;
                }
            }
            return valid;
        }

        /// <summary>
        /// Neighbours are points whose positions from IndexOf differ by exactly one; the last and
        /// first positions are not treated as neighbours. When neither point is found, both indices
        /// are -1 and the result is false.
        /// </summary>
        private bool AreNeighbourPoints(Point firstPoint, Point secondPoint, List<Point> points)
        {
            int firstIndex = points.IndexOf(firstPoint);
            int secondIndex = points.IndexOf(secondPoint);
            if (Math.Abs(firstIndex - secondIndex) <= 1)
            {
                return firstIndex != secondIndex;
            }
            return false;
        }

        /// <summary>
        /// Joins each pair of parallel plates that CanMergePlates accepts and for which
        /// OtherPlateWithHigherPointExists finds no third plate between them. The plate whose start
        /// lies further left absorbs the other's points. With deleteMergedPlates true the absorbed
        /// plate is removed. With false it stays in the list and takes the merged point list, so
        /// positions in the list keep matching.
        /// </summary>
        private List<RoofPlates> MergeParallelPlates(List<RoofPlates> roofPlates, bool deleteMergedPlates)
        {
            for (int size = 0; size < roofPlates.Count; size++)
            {
                for (int second = 0; second < roofPlates.Count; second++)
                {
                    if (size == second) { continue; }
                    if (!Tekla.Structures.Geometry3d.Parallel.PlaneToPlane(roofPlates[size].RoofPlane, roofPlates[second].RoofPlane)) { continue; }

                    int firstIndex = 0;
                    int secondIndex = 0;
                    bool commonPoint = false;
                    // firstIndex counts positions up to the first point this plate shares with the
                    // other. With no shared point it ends at this plate's point count, and
                    // CanMergePlates then picks both indices.
                    foreach (Point tempPoint in roofPlates[size].RoofPoints)
                    {
                        if (Tools.ListPointContains(tempPoint, roofPlates[second].RoofPoints))
                        {
                            secondIndex = roofPlates[second].RoofPoints.IndexOf(tempPoint);
                            commonPoint = true;
                            break;
                        }
                        firstIndex++;
                    }
                    Point firstStart = roofPlates[size].RoofPoints[0];
                    Point secondStart = roofPlates[second].RoofPoints[0];
                    SetPlane setPlane = new SetPlane(new Model());
                    setPlane.AddPoints(new[] { firstStart, secondStart });
                    setPlane.Begin(Tools.GetCoordinateSystemFromPolygon(roofPlates[size].RoofPoints));
                    // The side is decided by comparing the start points' X inside a SetPlane begun
                    // on this plate's coordinate system.
                    bool secondIsRight = Compare.GT(secondStart.X, firstStart.X);
                    setPlane.End();
                    bool noHigherPlate = !OtherPlateWithHigherPointExists(roofPlates[size], roofPlates[second], roofPlates);
                    if (CanMergePlates(roofPlates[size], roofPlates[second], ref firstIndex, ref secondIndex, commonPoint, deleteMergedPlates, secondIsRight) && noHigherPlate)
                    {
                        if (secondIsRight)
                        {
                            if (InsertPlatePoints(roofPlates[size], roofPlates[second], firstIndex, secondIndex, deleteMergedPlates))
                            {
                                roofPlates[size].PlateWasMerged(roofPlates[second]);
                                if (deleteMergedPlates)
                                {
                                    // When the second plate is removed, second is stepped back so
                                    // that the entry now at that index is not skipped, and size
                                    // too when it stood after it, so it still names the merged plate.
                                    roofPlates.RemoveAt(second);
                                    if (second < size) size--;
                                    second--;
                                }
                                else
                                {
                                    // With deletion off, the absorbed plate keeps its place in the
                                    // list and takes the merged outline.
                                    roofPlates[second].RoofPoints = roofPlates[size].RoofPoints;
                                }
                            }
                        }
                        else if (InsertPlatePoints(roofPlates[second], roofPlates[size], secondIndex, firstIndex, deleteMergedPlates))
                        {
                            roofPlates[second].PlateWasMerged(roofPlates[size]);
                            if (deleteMergedPlates)
                            {
                                roofPlates.RemoveAt(size);
                                size--;
                            }
                            else
                            {
                                roofPlates[size].RoofPoints = roofPlates[second].RoofPoints;
                            }
                            // This plate was absorbed, so its search ends here. With deletion its
                            // slot now holds the next plate, and size-- makes the outer loop visit
                            // that slot again.
                            break;
                        }
                    }
                }
            }
            return roofPlates;
        }

        /// <summary>
        /// With a shared point, merging is allowed unless deletion is on and both shared points are
        /// at their plate's highest point. Without one, both plates need the same MaxPlateHeight,
        /// and a side of each, not parallel to its first line, must cross the other at one point.
        /// That point must lie above the four side ends, which in turn stay below each plate's top.
        /// The joint indices then come from the first pair of those ends at equal height.
        /// </summary>
        private bool CanMergePlates(RoofPlates firstPlate, RoofPlates secondPlate, ref int firstIndex, ref int secondIndex, bool commonPoint, bool deleteMergedPlates, bool secondIsRight)
        {
            bool canMerge = false;
            if (commonPoint)
            {
                if (IsAtHighestPoint(firstPlate.RoofPoints[firstIndex], firstPlate.RoofPoints) &&
                    IsAtHighestPoint(secondPlate.RoofPoints[secondIndex], secondPlate.RoofPoints) && deleteMergedPlates)
                {
                    return canMerge;
                }
                return true;
            }
            if (!Compare.EQ(firstPlate.MaxPlateHeight, secondPlate.MaxPlateHeight))
            {
                return canMerge;
            }
            Line firstLine = new Line(firstPlate.RoofPoints[0], firstPlate.RoofPoints[1]);
            Line secondLine = new Line(secondPlate.RoofPoints[0], secondPlate.RoofPoints[1]);
            for (int i = 1; i < firstPlate.RoofPoints.Count; i++)
            {
                int nextI = (i + 1) % firstPlate.RoofPoints.Count;
                Line firstSide = new Line(firstPlate.RoofPoints[i], firstPlate.RoofPoints[nextI]);
                if (Tekla.Structures.Geometry3d.Parallel.LineToLine(firstSide, firstLine)) { continue; }
                for (int j = 1; j < secondPlate.RoofPoints.Count; j++)
                {
                    int nextJ = (j + 1) % secondPlate.RoofPoints.Count;
                    Line secondSide = new Line(secondPlate.RoofPoints[j], secondPlate.RoofPoints[nextJ]);
                    if (Tekla.Structures.Geometry3d.Parallel.LineToLine(secondSide, secondLine)) { continue; }
                    LineSegment crossing = Intersection.LineToLine(firstSide, secondSide);
                    if (crossing != null && Tools.PointsAreSame(crossing.Point1, crossing.Point2) &&
                        Compare.GT(crossing.Point1.Z, firstPlate.RoofPoints[i].Z) &&
                        Compare.GT(crossing.Point1.Z, firstPlate.RoofPoints[nextI].Z) &&
                        Compare.GT(crossing.Point1.Z, secondPlate.RoofPoints[j].Z) &&
                        Compare.GT(crossing.Point1.Z, secondPlate.RoofPoints[nextJ].Z) &&
                        Compare.LT(firstPlate.RoofPoints[i].Z, firstPlate.GetHighestPoint().Z) &&
                        Compare.LT(secondPlate.RoofPoints[j].Z, secondPlate.GetHighestPoint().Z) &&
                        Compare.LT(firstPlate.RoofPoints[nextI].Z, firstPlate.GetHighestPoint().Z) &&
                        Compare.LT(secondPlate.RoofPoints[nextJ].Z, secondPlate.GetHighestPoint().Z))
                    {
                        // The guards keep the equal-height corner off point 1 and point 0, the
                        // ends of the first line.
                        if (Compare.EQ(firstPlate.RoofPoints[i].Z, secondPlate.RoofPoints[j].Z) && i != 1 && j != 1)
                        {
                            firstIndex = i;
                            secondIndex = j - 1;
                            canMerge = true;
                        }
                        else if (Compare.EQ(firstPlate.RoofPoints[i].Z, secondPlate.RoofPoints[nextJ].Z) && i != 1 && nextJ != 0)
                        {
                            firstIndex = i;
                            secondIndex = j;
                            canMerge = true;
                        }
                        else if (Compare.EQ(firstPlate.RoofPoints[nextI].Z, secondPlate.RoofPoints[j].Z) && nextI != 0 && j != 1)
                        {
                            firstIndex = nextI;
                            secondIndex = j - 1;
                            canMerge = true;
                        }
                        else if (Compare.EQ(firstPlate.RoofPoints[nextI].Z, secondPlate.RoofPoints[nextJ].Z) && nextI != 0 && nextJ != 0)
                        {
                            firstIndex = nextI;
                            secondIndex = j;
                            canMerge = true;
                        }
                        // When the second plate is not to the right, firstIndex steps back one and
                        // secondIndex forward one, matching the swapped roles in
                        // MergeParallelPlates.
                        if (canMerge && !secondIsRight)
                        {
                            firstIndex = firstIndex - 1;
                            secondIndex = secondIndex + 1;
                        }
                        // Only the first matching side of the second plate is used for each side
                        // of the first.
                        break;
                    }
                }
                if (canMerge)
                {
                    return canMerge;
                }
            }
            return canMerge;
        }

        /// <summary>
        /// Joins parallel plates that share a run of corners. From a point of plate size also held
        /// by plate second, it walks second's outline and inserts each point after that point until
        /// it reaches a point size already holds; second is then removed. Pairs must share the
        /// Create flag and, when deleteMergedPlates is true, the FirstLayer flag. Example: A,B,C,D
        /// with B,E,F,C gives A,B,E,F,C,D.
        /// </summary>
        private List<RoofPlates> MergePlates(List<RoofPlates> roofPlates, bool deleteMergedPlates)
        {
            for (int size = 0; size < roofPlates.Count; size++)
            {
                for (int second = 0; second < roofPlates.Count; second++)
                {
                    bool roof1FirstLayer = roofPlates[size].FirstLayer;
                    bool roof2FirstLayer = roofPlates[second].FirstLayer;
                    if (roof1FirstLayer != roof2FirstLayer)
                    {
                        if (deleteMergedPlates)
                        {
                            continue;
                        }
                    }

                    bool create1 = roofPlates[size].Create;
                    bool create2 = roofPlates[second].Create;
                    if (create1 != create2)
                    {
                        continue;
                    }
                    bool isParallel = Tekla.Structures.Geometry3d.Parallel.PlaneToPlane(roofPlates[size].RoofPlane, roofPlates[second].RoofPlane);
                    if (isParallel && size != second)
                    {
                        // find Start Point
                        bool recentTaken = false;
                        for (int i = 0; i < roofPlates[size].RoofPoints.Count; i++)
                        {
                            // Copy of the outline taken before each try and put back when the walk
                            // fails.
                            List<Point> toCheckPoints = new List<Point>(roofPlates[size].RoofPoints);
                            if (Tools.ListPointContains(roofPlates[size].RoofPoints[i], roofPlates[second].RoofPoints))
                            {
                                int qx = roofPlates[second].RoofPoints.IndexOf(roofPlates[size].RoofPoints[i]);
                                for (int j = 0; j < roofPlates[second].RoofPoints.Count; j++)
                                {
                                    int xu = (qx + 1 + j)%roofPlates[second].RoofPoints.Count;
                                    int xu2 = (xu + 1)%roofPlates[second].RoofPoints.Count;
                                    // Success: the next point on second's outline is already in
                                    // this plate and is not the point the walk started from.
                                    if (Tools.ListPointContains(roofPlates[second].RoofPoints[xu2], roofPlates[size].RoofPoints) && qx != xu2)
                                    {
                                        recentTaken = true;
                                        roofPlates[size].PlateWasMerged(roofPlates[second]);
                                        roofPlates[size].InsertPoint(roofPlates[second].RoofPoints[xu], i + 1);
                                        roofPlates[size].RemovePointsOnLine();
                                        roofPlates.RemoveAt(second);
                                        if (second < size)
                                        {
                                            size--;
                                        }
                                        // After a removal the scan starts over, and the loop
                                        // increment makes it resume at index 1.
                                        second = 0;
                                        break;
                                    }
                                    // The walk came back to its start without meeting a shared
                                    // point, so this try fails.
                                    if (qx == xu2)
                                    {
                                        break;
                                    }
                                    // Points passed on the walk are inserted one after another; i
                                    // moves with them so each insertion follows the last.
                                    roofPlates[size].InsertPoint(roofPlates[second].RoofPoints[xu], i + 1);
                                    i++;
                                }
                                if (recentTaken)
                                {
                                    break;
                                }
                                // Undoes the insertions of a failed walk.
                                roofPlates[size].RoofPoints = toCheckPoints;
                            }
                        }
                    }
                }
            }
            return roofPlates;
        }

        /// <summary>
        /// Inserts every source point after targetIndex, starting with the one after sourceIndex
        /// and ending with sourceIndex itself. Example: four source points with sourceIndex 1
        /// insert points 2, 3, 0 and 1, in that order. Without force it refuses when the target
        /// point lies on the segment from the next target point to the source point before
        /// sourceIndex.
        /// </summary>
        private bool InsertPlatePoints(RoofPlates targetPlate, RoofPlates sourcePlate, int targetIndex, int sourceIndex, bool force)
        {
            int nextIndex = (targetIndex + 1) % targetPlate.RoofPoints.Count;
            int previousIndex = sourceIndex - 1 < 0 ? sourcePlate.RoofPoints.Count - 1 : sourceIndex - 1;
            LineSegment checkLine = new LineSegment(targetPlate.RoofPoints[nextIndex], sourcePlate.RoofPoints[previousIndex]);
            if (!(Compare.NZ(Distance.PointToLineSegment(targetPlate.RoofPoints[targetIndex], checkLine)) || force))
            {
                return false;
            }
            int actualIndex = sourceIndex + 1;
            int counter = sourceIndex + 1;
            // Each loop inserts the point first and then checks it, so sourceIndex is inserted
            // last before the loop stops.
            while (actualIndex != sourceIndex)
            {
                actualIndex = counter % sourcePlate.RoofPoints.Count;
                targetPlate.InsertPoint(sourcePlate.RoofPoints[actualIndex], targetIndex + 1);
                targetIndex++;
                counter++;
            }
            return true;
        }

        /// <summary>
        /// True when the point lies within 1 of the highest Z in the list. An empty list gives
        /// false, because maxZ stays at double.MinValue.
        /// </summary>
        private bool IsAtHighestPoint(Point point, List<Point> points)
        {
            double maxZ = double.MinValue;
            foreach (Point tempPoint in points)
            {
                if (Compare.GT(tempPoint.Z, maxZ))
                {
                    maxZ = tempPoint.Z;
                }
            }
            return Compare.LT(Math.Abs(point.Z - maxZ), 1);
        }

        /// <summary>
        /// True when another plate, parallel to firstPlate, has the midpoint of its first line
        /// between both plates in X and at Z 0 or above. These values are read inside a SetPlane
        /// begun on firstPlate's coordinate system. MergeParallelPlates merges only when this is
        /// false.
        /// </summary>
        private bool OtherPlateWithHigherPointExists(RoofPlates firstPlate, RoofPlates secondPlate, List<RoofPlates> allRoofPlates)
        {
            bool found = false;
            foreach (RoofPlates tempPlate in allRoofPlates)
            {
                if (tempPlate == firstPlate || tempPlate == secondPlate) continue;
                SetPlane setPlane = new SetPlane(new Model());
                setPlane.AddList(firstPlate.RoofPoints);
                setPlane.AddList(secondPlate.RoofPoints);
                setPlane.AddList(tempPlate.RoofPoints);
                setPlane.Begin(Tools.GetCoordinateSystemFromPolygon(firstPlate.RoofPoints));
                Point centerPoint =
                    Tools.GetMiddlePoint(new LineSegment(tempPlate.RoofPoints[0], tempPlate.RoofPoints[1]));
                if (Tools.IsBetween(centerPoint.X, firstPlate.RoofPoints[0].X,
                    secondPlate.RoofPoints[1].X)
                    && Tools.IsBetween(centerPoint.X, secondPlate.RoofPoints[0].X, firstPlate.RoofPoints[1].X)
                    && Tekla.Structures.Geometry3d.Parallel.PlaneToPlane(tempPlate.RoofPlane, firstPlate.RoofPlane)
                    && Compare.GE(centerPoint.Z, 0)
                    )
                {
                    found = true;
                    setPlane.End();
                    break;
                }
                setPlane.End();
            }
            return found;
        }

        /// <summary>
        /// Gives, for each edge of each outline, the RemainingHeight of the first plate holding
        /// both ends of that edge; an edge held by no plate adds nothing. With no match at all, as
        /// on the first pass, the maxHeight list itself is returned.
        /// </summary>
        private List<double> FillRemainingHeight(List<double> maxHeight, List<RoofPlates> roofPlates, double actualRoofLimit, List<List<Point>> remainingPolygons)
        {
            List<double> output = new List<double>();
            foreach (List<Point> remainingPolygon in remainingPolygons)
            {
                for (int size = 0; size < remainingPolygon.Count; size++)
                {
                    for (int second = 0; second < roofPlates.Count; second++)
                    {
                        if (Tools.ListPointContains(remainingPolygon[size], roofPlates[second].RoofPoints) &&
                            Tools.ListPointContains(remainingPolygon[(size + 1) % remainingPolygon.Count],
                                roofPlates[second].RoofPoints))
                        {
                            output.Add(roofPlates[second].RemainingHeight);
                            break;
                        }
                    }
                }
            }
            if (output.Count == 0)
            {
                output = maxHeight;
            }
            return output;
        }

        /// <summary>
        /// Matches edges the same way as FillRemainingHeight but returns RoofType. With no match at
        /// all, the given roofTypes list itself is returned.
        /// </summary>
        private List<int> FillRoofTypes(List<int> roofTypes, List<RoofPlates> roofPlates, double actualRoofLimit, List<List<Point>> remainingPolygons)
        {
            List<int> output = new List<int>();
            foreach (List<Point> remainingPolygon in remainingPolygons)
            {
                for (int size = 0; size < remainingPolygon.Count; size++)
                {
                    for (int second = 0; second < roofPlates.Count; second++)
                    {
                        if (Tools.ListPointContains(remainingPolygon[size], roofPlates[second].RoofPoints) &&
                            Tools.ListPointContains(remainingPolygon[(size + 1) % remainingPolygon.Count],
                                roofPlates[second].RoofPoints))
                        {
                            output.Add((int)roofPlates[second].RoofType);
                            break;
                        }
                    }
                }
            }
            if (output.Count == 0)
            {
                output = roofTypes;
            }
            return output;
        }

        /// <summary>
        /// Gives one data entry per edge of the remaining outlines, numbered across outlines by
        /// tempCounter. An entry is read from the plate holding both edge ends when that plate's
        /// MaxPlateHeight reaches the limit, or when the limit is 20000 and the plate is second
        /// layer. Otherwise it is taken from roofPlateData at the running edge index, so
        /// roofPlateData needs an entry for every index reached.
        /// </summary>
        private List<RoofPlateData> FillRoofPlateData(List<RoofPlateData> roofPlateData, List<RoofPlates> roofPlates, double actualRoofLimit, List<List<Point>> remainingPolygons, ref string fieldsToMark, ref List<int> roofTypes, bool fixingHeight, double minHeight)
        {
            // create a new RoofPlateData on specific height set and take values plus already calculated => NOT inputdata as maxheight fits not!
            List<RoofPlateData> output = new List<RoofPlateData>();
            int tempCounter = 0;
            foreach (List<Point> remainingPolygon in remainingPolygons)
            {
                for (int size = 0; size < remainingPolygon.Count; size++)
                {
                    bool roofInResult = false;
                    for (int second = 0; second < roofPlates.Count; second++)
                    {
                        if (Tools.ListPointContains(remainingPolygon[size], roofPlates[second].RoofPoints) &&
                            Tools.ListPointContains(remainingPolygon[(size + 1) % remainingPolygon.Count],
                                roofPlates[second].RoofPoints))
                        {
                            // A plate already capped below this limit does not supply the data, so
                            // the input data takes over for that edge.
                            if (Compare.LE(actualRoofLimit, roofPlates[second].MaxPlateHeight) ||
                                (Compare.EQ(actualRoofLimit, 20000) && !roofPlates[second].FirstLayer))
                            {
                                output.Add(new RoofPlateData(roofPlates[second].Angle,
                                    roofPlates[second].MaxPlateHeight, roofPlates[second].StartOverhang,
                                    roofPlates[second].EndOverhang, roofPlates[second].HeightOffset,
                                    roofPlates[second].Create, roofPlates[second].FirstLayer));
                                roofInResult = true;
                                break;
                            }
                        }
                    }
                    if (!roofInResult)
                    {
                        output.Add(new RoofPlateData(roofPlateData[size + tempCounter].Angle,
                            roofPlateData[size + tempCounter].Height,
                            roofPlateData[size + tempCounter].StartOverhang,
                            roofPlateData[size + tempCounter].EndOverhang, roofPlateData[size + tempCounter].Offset,
                            roofPlateData[size + tempCounter].CreateRoofPlate,
                            roofPlateData[size + tempCounter].FirstLayer));
                        // A second-layer fallback entry whose index is not yet recorded in
                        // roofTypes is marked once: its index goes into roofTypes and into
                        // fieldsToMark.
                        if (!roofTypes.Contains(size + tempCounter) && !roofPlateData[size + tempCounter].FirstLayer)
                        {
                            roofTypes.Add(size + tempCounter);
                            // Example: starting from an empty string, marking 3 and then 5 leaves
                            // "3;5;".
                            fieldsToMark =
                                fieldsToMark + (size + tempCounter) + ";";
                            // Fields are placed only for a non-zero angle and when fixingHeight is
                            // false.
                            if (Compare.NZ(roofPlateData[size + tempCounter].Angle) && !fixingHeight)
                            {
                                DrawContour.PlaceFieldsForSecondLayer(remainingPolygon[size],
                                    remainingPolygon[(size + 1) % remainingPolygon.Count], fieldsToMark);
                            }
                        }
                    }
                }
                // The next outline continues the edge numbering, so after a 4-point outline it
                // starts at 4.
                tempCounter += remainingPolygon.Count;
            }
            return output;
        }

        /// <summary>
        /// Finds peaks on a test roof. It has one plate per contour edge, with that edge's angle,
        /// all at height 20000 with type 0 and limit 0, cut and cleaned. Points where three
        /// mutually touching plates meet at a corner that tops all three become peaks. Pairs of
        /// peaks that two or more plates share become peak lines, and each plate not yet placed is
        /// then attached to a line or a point. Returns peak number to edge indices, with lines
        /// numbered first and then single points. angles needs an entry for each contour point.
        /// </summary>
        private Dictionary<int, List<int>> GetPeakPoints(List<Point> pkt, double  minHeight, List<double> roofAngles)
        {
            List<RoofPlateData> tempRoofPlateData = new List<RoofPlateData>();
            List<double> mockMaxHeight = new List<double>();
            List<int> initialRoofTypes = new List<int>();
            foreach (double tempDouble in roofAngles)
            {
                tempRoofPlateData.Add(new RoofPlateData(tempDouble, 20000.0d, 0, 0, 0, false, true));
                mockMaxHeight.Add(20000.0d);
                initialRoofTypes.Add(0);
            }

            // The all-zero list serves as both limits and types, so every plate keeps height 20000
            // and none is dropped, and plate i stays edge i.
            List<RoofPlates> allRoofPlates = CreateNewRoofPlates(pkt, tempRoofPlateData, 0, mockMaxHeight, initialRoofTypes, initialRoofTypes);
            
            List<double> heightsForTest = CollectPointsSortedExtern(allRoofPlates, minHeight, 20000);
            // Cut heights span minHeight to 20000.
            allRoofPlates = MergeRoofPlates(heightsForTest, allRoofPlates);

            for (int i = 0; i < allRoofPlates.Count; i++)
            {
                allRoofPlates[i].SortRoofPoints(false);
                allRoofPlates[i].RemovePointsOnLine();
            }
            // Deletion is off, so no plate is removed and positions still equal edge indices.
            allRoofPlates = MergeParallelPlates(allRoofPlates, false);

            int count1 = 0;
            Dictionary<Point, string>
                intersections = new Dictionary<Point, string>();
            List<PeakLines> finalPeakLinesList = new List<PeakLines>();
            for (int i = 0; i < allRoofPlates.Count; i++)
            {
                for (int j = i + 1; j < allRoofPlates.Count; j++)
                {
                    for (int k = j + 1; k < allRoofPlates.Count; k++)
                    {
                        // All three pairs must touch before the three-plane point is tested.
                        if (GetFirstPointInPlate(allRoofPlates[i], allRoofPlates[j]) != null && GetFirstPointInPlate(allRoofPlates[i], allRoofPlates[k]) != null && GetFirstPointInPlate(allRoofPlates[j], allRoofPlates[k]) != null)
                        {
                            Line tempLine = Intersection.PlaneToPlane(Tools.GetPlaneFromPointList(allRoofPlates[i].RoofPoints), Tools.GetPlaneFromPointList(allRoofPlates[j].RoofPoints));
                            if (tempLine != null)
                            {
                                Point interSect = Intersection.LineToPlane(tempLine, Tools.GetPlaneFromPointList(allRoofPlates[k].RoofPoints));
                                // The point must be a corner of all three plates, not merely a
                                // crossing of their planes.
                                if (interSect != null && Tools.ListPointContains(interSect, allRoofPlates[i].RoofPoints) && Tools.ListPointContains(interSect, allRoofPlates[j].RoofPoints) && Tools.ListPointContains(interSect, allRoofPlates[k].RoofPoints))
                                {
                                    // A peak is either strictly higher than both outline
                                    // neighbours in all three plates, or equal to each plate's
                                    // highest Z. && binds tighter than ||, so these are the two
                                    // alternatives.
                                    if (IsHighest(allRoofPlates[i], interSect) && IsHighest(allRoofPlates[j], interSect) && IsHighest(allRoofPlates[k], interSect) || Compare.EQ(interSect.Z, allRoofPlates[j].GetHighestPoint().Z) && Compare.EQ(interSect.Z, allRoofPlates[i].GetHighestPoint().Z) && Compare.EQ(interSect.Z, allRoofPlates[k].GetHighestPoint().Z))
                                    {
                                        if (!intersections.ContainsKey(interSect))
                                        {
                                            // Sides are kept as text, for example "0;1;2".
                                            string PointIndex = i + ";" + j + ";" + k;
                                            intersections.Add(interSect, PointIndex);
                                        }
                                        else
                                        {
                                            // A point met by another triple gets the new indices
                                            // appended through MergeSides.
                                            intersections[interSect] = MergeSides(intersections[interSect], i + ";" + j + ";" + k);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Peak lines join two peak points that more than one plate holds.
            finalPeakLinesList = makeIt(intersections, allRoofPlates);
            foreach (PeakLines tempPeakLines in finalPeakLinesList)
            {
                // Line ends are removed from the single peaks, so a plate listed only there must
                // be attached again below.
                intersections.Remove(tempPeakLines.topLine.Point1);
                intersections.Remove(tempPeakLines.topLine.Point2);
            }
            // Each plate is placed by the first test that succeeds: in a line's sides, in a single
            // peak's sides, on a line with two of its points, at a line end among its points, at a
            // peak point among its points, or at the peak whose sides touch it most.
            for (int i = 0; i < allRoofPlates.Count; i++)
            {
                bool found = false;
                foreach (PeakLines tempPeakLines in finalPeakLinesList)
                {
                    if (Tools.SidesContains(tempPeakLines.sides, i))
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    foreach (string tempString in intersections.Values)
                    {
                        if (Tools.SidesContains(tempString, i))
                        {
                            found = true;
                            break;
                        }
                    }
                }
                if (!found)
                {
                    for (int k = 0; k < finalPeakLinesList.Count; k++)
                    {
                        // A line holding two of the plate's points counts as running along that
                        // plate.
                        if (IfPointExists(finalPeakLinesList[k].topLine, allRoofPlates[i].RoofPoints))
                        {
                            finalPeakLinesList[k].AddSide(i);
                            found = true;
                            break;
                        }
                    }
                }
                if (!found)
                {
                    for (int k = 0; k < finalPeakLinesList.Count; k++)
                    {
                        if (Tools.ListPointContains(finalPeakLinesList[k].topLine.Point1, allRoofPlates[i].RoofPoints) || Tools.ListPointContains(finalPeakLinesList[k].topLine.Point2, allRoofPlates[i].RoofPoints))
                        {
                            finalPeakLinesList[k].AddSide(i);
                            found = true;
                            break;
                        }
                    }
                }
                if (!found)
                {
                    Point point10 = null;
                    int save5 = 0;
                    int save6 = 0;
                    foreach (Point tempPoint in intersections.Keys)
                    {
                        // When only one single peak is left, the plate is attached to it outright.
                        if (Tools.ListPointContains(tempPoint, allRoofPlates[i].RoofPoints) || intersections.Count == 1)
                        {
                            intersections[tempPoint] = intersections[tempPoint] + ";" + i;
                            found = true;
                            break;
                        }
                        else
                        {
                            foreach (int k in DeConcat(intersections[tempPoint]))
                            {
                                if (GetFirstPointInPlate(allRoofPlates[i], allRoofPlates[k]) != null)
                                {
                                    save5++;
                                }
                            }
                            if (save6 < save5)
                            {
                                save6 = save5;
                                point10 = tempPoint;
                            }
                        }
                    }
                    // If no point was chosen, the plate stays in no group.
                    if (!found)
                    {
                        if (point10 != null)
                        {
                            intersections[point10] = intersections[point10] + ";" + i;
                        }
                    }
                }
            }


            // Collinear lines that share an end are joined, and lines lying on another line are
            // dropped, before numbering.
            CheckPeakLines(finalPeakLinesList, allRoofPlates);
            // Earlier marks are cleared before this call places its own.
            DrawContour.ClearSides();
            Dictionary<int, List<int>> fourTest = new Dictionary<int, List<int>>();
            foreach (PeakLines tempPeakLine in finalPeakLinesList)
            {
                // Numbers start at 0 with the lines and continue with the single peaks. The same
                // number labels the mark and keys the dictionary.
                DrawContour.PlacePeakMark(Tools.GetMiddlePoint(tempPeakLine.topLine), count1, tempPeakLine.sides);
                fourTest.Add(count1, DeConcatList(tempPeakLine.sides));
                count1++;
            }
            foreach (Point tempPoint in intersections.Keys)
            {
                DrawContour.PlacePeakMark(tempPoint, count1, intersections[tempPoint]);
                fourTest.Add(count1, DeConcatList(intersections[tempPoint]));
                count1++;
            }

            return fourTest;
        }

        /// <summary>
        /// Splits a ';'-separated side list into integers, skipping empty and non-numeric parts.
        /// Example: "0;;2;" gives 0 and 2.
        /// </summary>
        private List<int> DeConcatList(string sides)
        {
            string[] temp2 = sides.Split(new char[] { ';' });
            List<int> sides2 = new List<int>();
            for (int i = 0; i < temp2.Length; i++)
            {
                if (temp2[i] == string.Empty)
                {
                    continue;
                }
                int side;
                if (!int.TryParse(temp2[i], out side))
                {
                    continue;
                }
                sides2.Add(side);
            }
            return sides2;
        }

        /// <summary>
        /// True when p is strictly higher than both outline neighbours of the position IndexOf
        /// finds for it; the neighbours wrap around the ends of the list.
        /// </summary>
        private bool IsHighest(RoofPlates actual, Point p)
        {
            int pointIndex = actual.RoofPoints.IndexOf(p);
            int pointIndex2 = (pointIndex + 1) % actual.RoofPoints.Count;
            int pointIndex3 = pointIndex - 1 >= 0 ? pointIndex - 1 : actual.RoofPoints.Count - 1;
            return Compare.GT(p.Z, actual.RoofPoints[pointIndex2].Z) && Compare.GT(p.Z, actual.RoofPoints[pointIndex3].Z);
        }

        /// <summary>
        /// Parses every ';'-separated part with int.Parse, so an empty part throws FormatException.
        /// The side strings built in GetPeakPoints hold only indices joined by ';'.
        /// </summary>
        private List<int> DeConcat(string points)
        {
            string[] temp2 = points.Split(new char[] { ';' });
            List<int> list = new List<int>();
            for (int i = 0; i < temp2.Length; i++)
            {
                list.Add(int.Parse(temp2[i]));
            }
            return list;
        }

        /// <summary>
        /// True when at least two roof points lie on the segment; counting stops once two are
        /// found.
        /// </summary>
        private bool IfPointExists(LineSegment side, List<Point> roofPoints)
        {
            int nums = 0;
            foreach (Point tempPoint in roofPoints)
            {
                if (Compare.ZR(Distance.PointToLineSegment(tempPoint, side)))
                {
                    nums++;
                }
                if (nums > 1)
                {
                    break;
                }
            }
            return nums > 1;
        }

        /// <summary>
        /// Turns every two distinct peak points held together by more than one plate into a peak
        /// line, with the two points' sides merged. A pair is added only when
        /// Tools.ListPointContains2 returns a negative value for it against the lines found so far.
        /// </summary>
        private List<PeakLines> makeIt(Dictionary<Point, string> intersections, List<RoofPlates> allRoofPlates)
        {
            List<PeakLines> result = new List<PeakLines>();
            foreach (Point first in intersections.Keys)
            {
                foreach (Point second in intersections.Keys)
                {
                    if (!Tools.PointsAreSame(first, second) && Tools.ListPointContains2(first, second, result) < 0)
                    {
                        int number1 = 0;
                        for (int actual = 0; actual < allRoofPlates.Count; actual++)
                        {
                            if (Tools.ListPointContains(first, allRoofPlates[actual].RoofPoints) && Tools.ListPointContains(second, allRoofPlates[actual].RoofPoints))
                            {
                                number1++;
                            }
                        }
                        if (number1 > 1)
                        {
                            string newString1 = MergeSides(intersections[first], intersections[second]);
                            LineSegment fixLine = new LineSegment(first, second);
                            result.Add(new PeakLines(fixLine, newString1));
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Appends to save1 each part of save2 that save1 lacks, keeping save1's order. Example:
        /// "0;1;2" and "1;2;3" give "0;1;2;3".
        /// </summary>
        private string MergeSides(string save1, string save2)
        {
            string[] saveSave = save1.Split(new char[] { ';' });
            string[] getSaveSave = save2.Split(new char[] { ';' });
            for (int loop2 = 0; loop2 < getSaveSave.Length; loop2++)
            {
                bool save3 = false;
                for (int loop4 = 0; loop4 < saveSave.Length; loop4++)
                {
                    if (saveSave[loop4] == getSaveSave[loop2])
                    {
                        save3 = true;
                        break;
                    }
                }
                if (!save3)
                {
                    save1 = save1 + ";" + getSaveSave[loop2];
                }
            }
            return save1;
        }

        /// <summary>
        /// Cleans the peak lines in place. A line whose two ends lie on a later line is dropped.
        /// Two lines sharing an end are replaced by one line from outer end to outer end when
        /// CheckIt accepts them. Joined lines wait in temp and are appended at the end, so they are
        /// not compared again in this call.
        /// </summary>
        private void CheckPeakLines(List<PeakLines> lines, List<RoofPlates> allRoofPlates)
        {
            List<PeakLines> temp = new List<PeakLines>();
            for (int num = 0; num < lines.Count; num++)
            {
                for (int num2 = num + 1; num2 < lines.Count; num2++)
                {
                    bool toRemove = Compare.ZR(Distance.PointToLineSegment(lines[num].topLine.Point1, lines[num2].topLine));
                    bool toRemove2 = Compare.ZR(Distance.PointToLineSegment(lines[num].topLine.Point2, lines[num2].topLine));
                    if (toRemove && toRemove2)
                    {
                        // num-- followed by the outer increment revisits the slot that now holds
                        // the next line.
                        lines.RemoveAt(num);
                        num--;
                        break;
                    }
                    // The four shared-end cases differ only in which ends meet. Each passes the
                    // outer ends as point1 and point4 and the shared end as point2.
                    if (Tools.PointsAreSame(lines[num2].topLine.Point1, lines[num].topLine.Point1))
                    {
                        if (!CheckIt(allRoofPlates, lines[num2].topLine.Point2, lines[num2].topLine.Point1, lines[num].topLine.Point1, lines[num].topLine.Point2))
                        {
                            continue;
                        }
                        LineSegment dude1 = new LineSegment(lines[num].topLine.Point2, lines[num2].topLine.Point2);
                        temp.Add(new PeakLines(dude1, MergeSides(lines[num2].sides, lines[num].sides)));
                        // num lies before num2, so after num is removed the second line sits at
                        // num2 - 1.
                        lines.RemoveAt(num);
                        lines.RemoveAt(num2 - 1);
                        num--;
                        break;
                    }
                    if (Tools.PointsAreSame(lines[num2].topLine.Point2, lines[num].topLine.Point2))
                    {
                        if (!CheckIt(allRoofPlates, lines[num2].topLine.Point1, lines[num2].topLine.Point2, lines[num].topLine.Point2, lines[num].topLine.Point1))
                        {
                            continue;
                        }
                        LineSegment dude2 = new LineSegment(lines[num].topLine.Point1, lines[num2].topLine.Point1);
                        temp.Add(new PeakLines(dude2, MergeSides(lines[num2].sides, lines[num].sides)));
                        lines.RemoveAt(num);
                        lines.RemoveAt(num2 - 1);
                        num--;
                        break;
                    }
                    if (Tools.PointsAreSame(lines[num2].topLine.Point1, lines[num].topLine.Point2))
                    {
                        if (!CheckIt(allRoofPlates, lines[num2].topLine.Point2, lines[num2].topLine.Point1, lines[num].topLine.Point2, lines[num].topLine.Point1))
                        {
                            continue;
                        }
                        LineSegment dude3 = new LineSegment(lines[num].topLine.Point1, lines[num2].topLine.Point2);
                        temp.Add(new PeakLines(dude3, MergeSides(lines[num2].sides, lines[num].sides)));
                        lines.RemoveAt(num);
                        lines.RemoveAt(num2 - 1);
                        num--;
                        break;
                    }
                    if (!Tools.PointsAreSame(lines[num2].topLine.Point2, lines[num].topLine.Point1) || !CheckIt(allRoofPlates, lines[num2].topLine.Point1, lines[num2].topLine.Point2, lines[num].topLine.Point1, lines[num].topLine.Point2))
                    {
                        continue;
                    }
                    LineSegment dude5 = new LineSegment(lines[num].topLine.Point2, lines[num2].topLine.Point1);
                    temp.Add(new PeakLines(dude5, MergeSides(lines[num2].sides, lines[num].sides)));
                    lines.RemoveAt(num);
                    lines.RemoveAt(num2 - 1);
                    num--;
                    break;
                }
            }
            foreach (PeakLines tempPeakLines in temp)
            {
                lines.Add(tempPeakLines);
            }
        }

        /// <summary>
        /// Accepts a join when the shared point point2 lies on the segment between the outer ends
        /// point1 and point4, which makes the two lines collinear, and some plate holds both outer
        /// ends.
        /// </summary>
        private bool CheckIt(List<RoofPlates> allRoofPlates, Point point1, Point point2, Point point3, Point point4)
        {
            bool result = false;
            LineSegment joinedLine = new LineSegment(point1, point4);
            bool isOnLine = Compare.ZR(Distance.PointToLineSegment(point2, joinedLine));
            if (!isOnLine)
            {
                return result;
            }
            for (int i = 0; i < allRoofPlates.Count; i++)
            {
                if (Tools.ListPointContains(point1, allRoofPlates[i].RoofPoints) && Tools.ListPointContains(point4, allRoofPlates[i].RoofPoints))
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Gives one height per data entry: maxPointsHeight for every entry when type is not 0, and
        /// each entry's own Height otherwise.
        /// </summary>
        private List<double> FillHeights(List<RoofPlateData> roofHeightData, double maxPointsHeight, int type)
        {
            List<double> returnList = new List<double>();
            foreach (RoofPlateData tempData in roofHeightData)
            {
                if (type != 0)
                {
                    returnList.Add(maxPointsHeight);
                    continue;
                }
                returnList.Add(tempData.Height);
            }
            return returnList;
        }
    }
    #endregion
}
