/*
 * Builds and refines lists of DimensionGroup objects, each holding DimensionSegment parts of one
 * dimension type, and turns lengths into drawing dimension texts. Most list passes read the ref
 * list, build a new result list and swap it in, copy groups of other types across unchanged, and
 * send each kept or changed segment back through AddItemToGroups, so every pass groups by the same
 * rules. The passes extend segments toward neighbouring lead lines, drop grid segments that others
 * cover, thin crowded part dimensions, split off groups with too many parts, snap nearby segments
 * onto one line and join segments that share points. The text methods create a temporary straight
 * dimension set in a view, read the value the drawing formats, adjust it and delete the set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Drawing;
using pelnovel;
using Line = Tekla.Structures.Geometry3d.Line;
using Point = Tekla.Structures.Geometry3d.Point;
using Vector = Tekla.Structures.Geometry3d.Vector;

/// <summary>
/// Holds no fields, so each method depends only on its arguments and on the lists and segments it
/// is handed, which several methods change in place.
/// </summary>
internal static class SlabDimensionBuilder
{
    /// <summary>
    /// Adds the segment to the first group whose lengths, offsets, dimension type and direction all
    /// match and whose main or second line lies on the segment's matching line; if no group
    /// matches, the segment starts a new group of its own.
    /// </summary>
    public static void AddItemToGroups(DimensionSegment segment, RenraVan.Constants.dimensionType dimType, ref List<DimensionGroup> groups)
    {
        Boolean addOk = false;
        for (int j = 0; j < groups.Count; j++)
        {
            DimensionGroup tmp = groups[j];
            // Lengths are compared first, so most groups are rejected before the offset, type and
            // direction checks run.
            bool sameLengths = segment.HasSameLengths(tmp.GetLengths());
            if (!sameLengths) continue;
            if (!(segment.HasSameOffsets(tmp.GetOffsets()) && dimType == tmp.GetDimensionType() && GeometryHelper.IsSameDirection(segment.GetDirection(), tmp.GetDirection()))) continue;
            // A match on either the main lines or the second lines is enough, so a segment that
            // shares only one side with a group still joins it.
            if (AreLinesCoincident(segment.GetLine(), tmp.GetMainLine()) || AreLinesCoincident(segment.GetSecondLine(), tmp.GetSecondLine()))
            {
                groups[j].AddPart(segment);
                addOk = true;
                break;
            }
        }
        // A segment that matched no group becomes the first part of a new group, so the list grows
        // by at most one group per call.
        if (!(addOk))
        {
            DimensionGroup tmGridLines = new DimensionGroup(
                                        segment,
                                        dimType);

            groups.Add(tmGridLines);
        }
    }

    /// <summary>
    /// Measures two points of L2, its origin and origin plus direction, against L1, so the result
    /// depends on which line is passed first.
    /// </summary>
    public static bool AreLinesCoincident(Line L1, Line L2)
    {
        bool retVal = false;
        double d1 = Geo.GetDistancePointFromLine(L2.Origin, L1);
        double d2 = Geo.GetDistancePointFromLine((L2.Origin + L2.Direction), L1);

        // Both distances are rounded to one decimal before the test: 0.94 becomes 0.9 and is under
        // 1, while 0.96 becomes 1.0 and is compared as 1.
        if (Compare.LT(Math.Round(d1, 1), 1))
        {
            if (Compare.LT(Math.Round(d2, 1), 1))
            {
                retVal = true;
            }
        }
        return retVal;
    }

    /// <summary>
    /// Returns the point that lies the given fraction of the way from begin to end; with begin
    /// (0,0,0), end (10,0,0) and ratio 0.25 it gives (2.5,0,0), and a ratio above 1 goes past end.
    /// </summary>
    public static Point PointAlongLine(Point begin, Point end, double ratio)
    {
        double distance = Distance.PointToPoint(
                            begin,
                            end);

        Vector tmp = new Vector(end - begin);
        tmp.Normalize();

        return new Point(begin + (tmp * (distance * ratio)));
    }

    /// <summary>
    /// Rebuilds the list so that every part of the given type may first be stretched toward the
    /// nearest neighbour lead line, then regrouped. Groups of other types are copied across
    /// unchanged.
    /// </summary>
    public static void MergeNeighbourGroups(ref List<DimensionGroup> groups, List<RenraVan.MainDialog.NeighbourItem> neighbours, RenraVan.Constants.dimensionType dimType, RenraVan.Constants.ConsiderPlays plays, double threshold)
    {
        List<DimensionGroup> tmpList = new List<DimensionGroup>();

        for (int i = 0; i < groups.Count; i++)
        {
            DimensionGroup mGridLines = groups[i];
            List<DimensionSegment> myPartItemsList = mGridLines.GetParts();
            RenraVan.Constants.dimensionType myDimensionType = mGridLines.GetDimensionType();
            RenraVan.Constants.dimensionType dimensionType = dimType;
            if (myDimensionType == dimensionType)
            {
                for (int j = 0; j < myPartItemsList.Count; j++)
                {
                    DimensionSegment tmpPartItems = myPartItemsList[j];

                    DimensionSegment minNeighbour = null;
                    // With ConsiderPlays.No the part is regrouped exactly as it is, and
                    // minNeighbour stays null.
                    if (plays != RenraVan.Constants.ConsiderPlays.No)
                    {
                        ExtendToNearestLead(
                                ref tmpPartItems,
                                neighbours,
                                plays,
                                threshold,
                                out minNeighbour
                                );
                    }
                    // Regrouping runs after the extension, because moving a start or end point
                    // changes the lengths that AddItemToGroups matches on.
                    AddItemToGroups(tmpPartItems, dimType, ref tmpList);
                    // In the YesNotIncludedMaxValue mode the gap is added as a segment of its own,
                    // but only when no segment already in the new list spans it.
                    if (plays == RenraVan.Constants.ConsiderPlays.YesNotIncludedMaxValue && minNeighbour != null && !IsCoveredByGroups(minNeighbour, dimType, tmpList))
                    {
                        AddItemToGroups(minNeighbour, dimType, ref tmpList);
                    }
                }
            }
            else
            {
                tmpList.Add(mGridLines);
            }
        }
        // The caller's list is replaced by the rebuilt one; the old group objects are not reused
        // for the changed type.
        groups = tmpList;
    }

    /// <summary>
    /// Searches all neighbours for the nearest lead line on each side of the segment: one search
    /// against its main line, one against its second line. A hit within threshold either moves the
    /// segment's own end by half the gap or is returned through aMin as a separate gap segment.
    /// </summary>
    public static void ExtendToNearestLead(ref DimensionSegment aPartItems, List<RenraVan.MainDialog.NeighbourItem> neighbours, RenraVan.Constants.ConsiderPlays plays, double threshold, out DimensionSegment aMin)
    {
        // Large starting values, so the first real distance found on each side replaces them.
        double shortestDIstExist = 2.147483647e9;
        double shortestDIstNotEs = 2.147483647e9;

        aMin = null;
        double d1, d2;

        Line L1 = aPartItems.GetLine();
        Line L2 = aPartItems.GetSecondLine();
        Line shortestLeadLineE1 = null;
        Line shortestLeadLineNe = null;

        for (int i = 0; i < neighbours.Count; i++)
        {
            Line L3 = neighbours[i].leadLine;
            Line L4 = neighbours[i].leadLine2;

            // A neighbour whose lead line lies on this side's line is skipped, since it marks the
            // same position rather than a gap.
            if (!AreLinesCoincident(L1, L3) && !AreLinesCoincident(L1, L4))
            {
                d1 = Geo.GetDistanceBetweenTwoLineSegments3D(
                                                    L3.Origin,
                                                    L3.Origin + L3.Direction,
                                                    L1.Origin,
                                                    L1.Origin + L1.Direction,
                                                    false);

                d2 = Geo.GetDistanceBetweenTwoLineSegments3D(
                                                    L4.Origin,
                                                    L4.Origin + L4.Direction,
                                                    L1.Origin,
                                                    L1.Origin + L1.Direction,
                                                    false);

                // A distance is kept only if Compare.NZ accepts it and it is smaller than the best
                // so far; the second lead line is checked after the first, so on a tie the first
                // one found stays.
                if (Compare.NZ(d1) && Compare.LT(d1, shortestDIstExist))
                {
                    shortestDIstExist = d1;
                    shortestLeadLineE1 = L3;
                }
                if (Compare.NZ(d2) && Compare.LT(d2, shortestDIstExist))
                {
                    shortestDIstExist = d2;
                    shortestLeadLineE1 = L4;
                }
            }

            if (!AreLinesCoincident(L2, L3) && !AreLinesCoincident(L2, L4))
            {
                d1 = Geo.GetDistanceBetweenTwoLineSegments3D(
                                                    L3.Origin,
                                                    L3.Origin + L3.Direction,
                                                    L2.Origin,
                                                    L2.Origin + L2.Direction,
                                                    false);

                d2 = Geo.GetDistanceBetweenTwoLineSegments3D(
                                                    L4.Origin,
                                                    L4.Origin + L4.Direction,
                                                    L2.Origin,
                                                    L2.Origin + L2.Direction,
                                                    false);

                if (Compare.NZ(d1) && Compare.LT(d1, shortestDIstNotEs))
                {
                    shortestDIstNotEs = d1;
                    shortestLeadLineNe = L3;
                }
                if (Compare.NZ(d2) && Compare.LT(d2, shortestDIstNotEs))
                {
                    shortestDIstNotEs = d2;
                    shortestLeadLineNe = L4;
                }
            }
        }

        // If no neighbour was found, the distance keeps its large starting value and fails the
        // threshold test, so nothing changes on that side.
        if (Compare.NZ(shortestDIstExist) && Compare.LE(shortestDIstExist, threshold))
        {
            if (plays == RenraVan.Constants.ConsiderPlays.YesIncludedMaxValue)
            {
                // Only half the gap is added: a gap of 40 moves the start point by 20.
                aPartItems.MoveStartPoint(shortestDIstExist / 2);
            }
            else
            {
                // The new segment runs from this side's line to the nearest lead line, and true
                // marks it as the start side.
                aMin = new DimensionSegment(
                                aPartItems,
                                L1,
                                shortestLeadLineE1,
                                shortestDIstExist,
                                true
                            );
            }
        }
        // When both sides fall within threshold in the not-included mode, this assignment replaces
        // the start-side segment, so aMin holds only the end-side gap.
        if (Compare.NZ(shortestDIstNotEs) && Compare.LE(shortestDIstNotEs, threshold))
        {
            if (plays == RenraVan.Constants.ConsiderPlays.YesIncludedMaxValue)
            {
                aPartItems.MoveEndPoint(shortestDIstNotEs / 2);
            }
            else
            {
                aMin = new DimensionSegment(
                                aPartItems,
                                L2,
                                shortestLeadLineNe,
                                shortestDIstNotEs,
                                false
                            );
            }
        }
    }

    /// <summary>
    /// Tells whether a segment already in the groups spans from this segment's start to its end
    /// with one of its dimension lengths. Only groups of the given type and parts running in their
    /// group's direction are tested.
    /// </summary>
    private static bool IsCoveredByGroups(DimensionSegment segment, RenraVan.Constants.dimensionType dimType, List<DimensionGroup> groups)
    {
        bool covered = false;
        Vector direction = segment.GetDirection();
        // Rotates the direction a quarter turn in the XY plane, for example (1,0,0) becomes
        // (0,-1,0); scaled by the line length, it gives cross lines through the start and end
        // points that SpansSegments uses as targets.
        Vector perpendicular = new Vector(direction.Y, direction.X * -1, 0);
        perpendicular = perpendicular * segment.GetLineLength();
        LineSegment startSegment = new LineSegment(segment.GetStartPoint() - perpendicular, segment.GetStartPoint() + perpendicular);
        LineSegment endSegment = new LineSegment(segment.GetEndPoint() - perpendicular, segment.GetEndPoint() + perpendicular);
        // Only the first length of the segment is looked for in the other parts.
        double length = segment.GetLengths()[0];

        for (int i = 0; i < groups.Count; i++)
        {
            DimensionGroup group = groups[i];
            List<DimensionSegment> parts = group.GetParts();
            if (group.GetDimensionType() != dimType)
            {
                continue;
            }
            for (int k = 0; k < parts.Count; k++)
            {
                DimensionSegment part = parts[k];
                if (GeometryHelper.IsSameDirection(part.GetDirection(), group.GetDirection()))
                {
                    // A part qualifies only if its main line lies on this segment's second line,
                    // or its second line on this segment's main line.
                    if (AreLinesCoincident(part.GetLine(), segment.GetSecondLine()) || AreLinesCoincident(part.GetSecondLine(), segment.GetLine()))
                    {
                        covered = SpansSegments(part, startSegment, endSegment, length);
                        if (covered)
                        {
                            return covered;
                        }
                    }
                }
            }
        }
        return covered;
    }

    /// <summary>
    /// For the two grid types, drops each two-point part that another part already spans and
    /// regroups the rest; groups of other types pass through unchanged.
    /// </summary>
    public static void FilterDimensionGroups(ref List<DimensionGroup> myList)
    {
        List<DimensionGroup> filtered = new List<DimensionGroup>();

        for (int j = 0; j < myList.Count; j++)
        {
            DimensionGroup mGridLines = myList[j];
            List<DimensionSegment> mPartItemsList = mGridLines.GetParts();
            RenraVan.Constants.dimensionType groupType = mGridLines.GetDimensionType();

            if (groupType == RenraVan.Constants.dimensionType.GRIDLONG ||
                mGridLines.GetDimensionType() == RenraVan.Constants.dimensionType.GRIDTRAN)
            {
                for (int i = 0; i < mPartItemsList.Count; i++)
                {
                    DimensionSegment mPartItems = mPartItemsList[i];
                    // Parts with more than two points are always kept. The coverage test reads the
                    // original list, so parts dropped earlier still count as covering later ones.
                    if (mPartItems.GetPointList().Count > 2 || !IsCoveredByOtherParts(mPartItems, mGridLines.GetDimensionType(), j, i, myList))
                    {
                        AddItemToGroups(mPartItems, mGridLines.GetDimensionType(), ref filtered);
                    }
                }
            }
            else
            {
                filtered.Add(mGridLines);
            }
        }

        myList = filtered;
    }

    /// <summary>
    /// Checks coverage in three stages around the part at groups[groupIndex], partIndex: groups
    /// before it, its own group, then groups after it. The stages apply different rules, so of two
    /// parts that cover each other only one is removed.
    /// </summary>
    private static bool IsCoveredByOtherParts(DimensionSegment segment, RenraVan.Constants.dimensionType dimType, int groupIndex, int partIndex, List<DimensionGroup> groups)
    {
        bool covered = false;
        Vector direction = segment.GetDirection();
        Vector perpendicular = new Vector(direction.Y, direction.X * -1, 0);
        perpendicular = perpendicular * segment.GetLineLength();
        LineSegment startSegment = new LineSegment(segment.GetStartPoint() - perpendicular, segment.GetStartPoint() + perpendicular);
        LineSegment endSegment = new LineSegment(segment.GetEndPoint() - perpendicular, segment.GetEndPoint() + perpendicular);
        double length = segment.GetLengths()[0];

        DimensionGroup group;
        List<DimensionSegment> parts;

        // In earlier groups any part of the same type and direction that lies on the matching line
        // can cover the segment.
        for (int i = 0; i < groupIndex; i++)
        {
            group = groups[i];
            parts = group.GetParts();
            if (group.GetDimensionType() != dimType)
            {
                continue;
            }
            for (int k = 0; k < parts.Count; k++)
            {
                DimensionSegment part = parts[k];
                if (GeometryHelper.IsSameDirection(part.GetDirection(), group.GetDirection()))
                {
                    if (AreLinesCoincident(part.GetLine(), segment.GetSecondLine()) || AreLinesCoincident(part.GetSecondLine(), segment.GetLine()))
                    {
                        covered = SpansSegments(part, startSegment, endSegment, length);
                        if (covered)
                        {
                            return covered;
                        }
                    }
                }
            }
        }

        // Within its own group no direction or line check is made, but a cover counts only if the
        // other part has more than two points or comes earlier in the list.
        group = groups[groupIndex];
        parts = group.GetParts();
        for (int k = 0; k < parts.Count; k++)
        {
            if (k == partIndex)
            {
                continue;
            }
            DimensionSegment other = parts[k];
            covered = SpansSegments(other, startSegment, endSegment, length);
            if (covered)
            {
                // For two equal two-point parts in one group, the earlier one does not count as
                // covered by the later one, but the later one is covered by the earlier one, so
                // only the first survives.
                if (other.GetPointList().Count > 2 || k < partIndex)
                {
                    break;
                }
                // The cover is discarded and the search goes on; if the last candidate is also
                // discarded, the stage ends with covered false.
                covered = false;
            }
        }
        if (covered)
        {
            return covered;
        }

        // In later groups only parts with more than two points can cover the segment, so a
        // two-point part is never removed in favour of a two-point part that comes after it.
        for (int i = groupIndex + 1; i < groups.Count; i++)
        {
            group = groups[i];
            parts = group.GetParts();
            if (group.GetDimensionType() != dimType)
            {
                continue;
            }
            for (int k = 0; k < parts.Count; k++)
            {
                DimensionSegment part = parts[k];
                if (part.GetPointList().Count > 2 && GeometryHelper.IsSameDirection(part.GetDirection(), group.GetDirection()))
                {
                    if (AreLinesCoincident(part.GetLine(), segment.GetSecondLine()) || AreLinesCoincident(part.GetSecondLine(), segment.GetLine()))
                    {
                        covered = SpansSegments(part, startSegment, endSegment, length);
                        if (covered)
                        {
                            return covered;
                        }
                    }
                }
            }
        }
        return covered;
    }

    /// <summary>
    /// The segment spans the target when its first point lies on the start cross line and the point
    /// at an index returned by FindLengthIndices for the length lies on the end cross line.
    /// </summary>
    private static bool SpansSegments(DimensionSegment segment, LineSegment startSegment, LineSegment endSegment, double length)
    {
        bool retVal = false;
        // With no index found, the segment cannot span the target.
        List<int> ll = segment.FindLengthIndices(length);
        if (ll.Count <= 0)
        {
            return retVal;
        }

        Tekla.Structures.Drawing.PointList mtmppoint = segment.GetPointList();

        for (int il = 0; il < ll.Count; il++)
        {
            // For example, with index 2 and four points, point 0 must lie on the start cross line
            // and point 2 on the end cross line; an index beyond the point list is skipped.
            if (mtmppoint.Count > ll[il] &&
                Geo.IsPointInLineSegment2D(startSegment.Point1, startSegment.Point2, mtmppoint[0]) &&
                Geo.IsPointInLineSegment2D(endSegment.Point1, endSegment.Point2, mtmppoint[ll[il]]))
            {
                retVal = true;
                break;
            }
        }
        return retVal;
    }

    /// <summary>
    /// Thins crowded part dimension groups of the types switched on. Transversal groups that
    /// contain skipLength among their lengths are dropped altogether.
    /// </summary>
    public static void TrimDimensionParts(ref List<DimensionGroup> myList, bool trimLongitudinal, bool trimTransversal, double skipLength)
    {
        List<DimensionGroup> result = new List<DimensionGroup>();

        for (int j = 0; j < myList.Count; j++)
        {
            DimensionGroup mGridLines = myList[j];
            List<DimensionSegment> mPartItemsList = mGridLines.GetParts();
            List<double> lengths = mGridLines.GetLengths();

            // Contains compares doubles exactly, so a length that differs from skipLength in the
            // last digits keeps the group.
            if (trimTransversal && mGridLines.GetDimensionType() == RenraVan.Constants.dimensionType.PARTTRAN && lengths.Contains(skipLength))
            {
                continue;
            }
            // The && pairs bind before ||, so each flag applies only to its own type.
            if (trimLongitudinal && mGridLines.GetDimensionType() == RenraVan.Constants.dimensionType.PARTLONG ||
                trimTransversal && mGridLines.GetDimensionType() == RenraVan.Constants.dimensionType.PARTTRAN)
            {
                List<DimensionSegment> thinned = new List<DimensionSegment>();
                // The group's largest length is used as the gap, and transversal groups keep the
                // first part of each run instead of the middle one; the parts are replaced only
                // when the thinning reports true.
                if (ThinPointsByDistance(mPartItemsList, ref thinned, mGridLines.GetMaxLength(), mGridLines.GetDimensionType() == RenraVan.Constants.dimensionType.PARTTRAN))
                {
                    mGridLines.SetParts(thinned);
                }
            }
            result.Add(mGridLines);
        }

        myList = result;
    }

    /// <summary>
    /// Walks the parts in list order and splits them into runs of neighbours, where a run ends when
    /// both gaps to the next part exceed maxDistance; one part per run goes into thinned. Returns
    /// false only for a single part, which is copied as it is.
    /// </summary>
    public static bool ThinPointsByDistance(List<DimensionSegment> parts, ref List<DimensionSegment> thinned, double maxDistance, bool keepFirst)
    {
        bool retVal = true;
        int index = parts.Count - 1;
        // A single part cannot be thinned; false tells the caller to keep its original list. With
        // an empty list nothing is added and true is returned.
        if (index == 0)
        {
            thinned.Add(parts[index]);
            return false;
        }

        // Counts the parts in the current run, including the one at i - 1.
        int neighbourCount = 1;
        for (int i = 1; i < parts.Count; i++)
        {
            double gap1 = Distance.PointToPoint(parts[i - 1].GetLineEnd(), parts[i].GetLine().Origin);
            double gap2 = Distance.PointToPoint(parts[i - 1].GetLine().Origin, parts[i].GetLineEnd());
            // Both gaps, previous end to current start and previous start to current end, must
            // exceed maxDistance for the parts to count as separate.
            if (Compare.GT(gap1, maxDistance) && Compare.GT(gap2, maxDistance))
            {
                index = i - 1;
                if (neighbourCount > 1)
                {
                    if (keepFirst)
                    {
                        // For a run of the four parts 3 to 6 closed at i - 1 = 6, keepFirst picks
                        // 6 - 3 = 3, while the other branch picks 6 - 3 / 2 = 5, since integer
                        // division gives 1.
                        index -= neighbourCount - 1;
                    }
                    else
                    {
                        index -= (neighbourCount - 1) / 2;
                    }
                }
                thinned.Add(parts[index]);
                neighbourCount = 1;
            }
            else
            {
                neighbourCount++;
            }

            // The last part closes the final run the same way; if a run was just closed at i - 1,
            // this run holds only part i.
            if (i == parts.Count - 1)
            {
                index = i;
                if (neighbourCount > 1)
                {
                    if (keepFirst)
                    {
                        index -= neighbourCount - 1;
                    }
                    else
                    {
                        index -= (neighbourCount - 1) / 2;
                    }
                }
                thinned.Add(parts[index]);
                return retVal;
            }
        }
        return retVal;
    }

    /// <summary>
    /// Moves out of myList each group whose first part has a part object and whose part count
    /// exceeds the limit for its type, and returns them; a limit of zero or less turns the check
    /// off for that type.
    /// </summary>
    public static List<DimensionGroup> ExtractItemsWithPoints(ref List<DimensionGroup> myList, int longitudinalLimit, int transversalLimit)
    {
        List<DimensionGroup> extracted = new List<DimensionGroup>();
        List<DimensionGroup> remaining = new List<DimensionGroup>();

        for (int j = 0; j < myList.Count; j++)
        {
            DimensionGroup mGridLines = myList[j];
            List<DimensionSegment> mPartItemsList = mGridLines.GetParts();

            // Reads the first part directly, so every group here must hold at least one part.
            if (mPartItemsList[0].GetPart() != null)
            {
                // With longitudinalLimit 3, a longitudinal group of four parts is extracted and a
                // group of three stays.
                if (longitudinalLimit > 0 && longitudinalLimit < mPartItemsList.Count && mGridLines.GetDimensionType() == RenraVan.Constants.dimensionType.PARTLONG ||
                    transversalLimit > 0 && transversalLimit < mPartItemsList.Count && mGridLines.GetDimensionType() == RenraVan.Constants.dimensionType.PARTTRAN)
                {
                    extracted.Add(mGridLines);
                    continue;
                }
            }
            remaining.Add(mGridLines);
        }

        myList = remaining;
        return extracted;
    }

    /// <summary>
    /// Gathers parts of the given type into clusters of nearby, same-direction segments, aligns
    /// each cluster onto the line of its shortest member and regroups everything; groups of other
    /// types are kept unchanged.
    /// </summary>
    public static void GroupByProximity(ref List<DimensionGroup> myList, RenraVan.Constants.dimensionType dimType, double maxDistance)
    {
        List<DimensionGroup> result = new List<DimensionGroup>();
        List<List<DimensionSegment>> clusters = new List<List<DimensionSegment>>();
        List<DimensionSegment> cluster = new List<DimensionSegment>();
        // Holds, for each group index, the indices of its parts already placed in a cluster, so no
        // part lands in two clusters.
        List<List<int>> used = new List<List<int>>();

        for (int j = 0; j < myList.Count; j++)
        {
            used.Add(new List<int>());
        }

        for (int j = 0; j < myList.Count; j++)
        {
            DimensionGroup mGridLines = myList[j];
            List<DimensionSegment> mPartItemsList = mGridLines.GetParts();
            if (mGridLines.GetDimensionType() == dimType)
            {
                for (int i = 0; i < mPartItemsList.Count; i++)
                {
                    DimensionSegment mPartItems = mPartItemsList[i];
                    if (!used[j].Contains(i))
                    {
                        cluster.Add(mPartItems);
                        used[j].Add(i);
                        // Each unused part seeds a new cluster, which is then grown from the whole
                        // list before the next seed is taken.
                        CollectNearbyItems(myList, ref cluster, ref used, dimType, maxDistance);
                        clusters.Add(cluster);
                        cluster = new List<DimensionSegment>();
                    }
                }
            }
            else
            {
                result.Add(mGridLines);
            }
        }

        for (int c = 0; c < clusters.Count; c++)
        {
            cluster = clusters[c];
            // A single-part cluster has nothing to align and is regrouped unchanged.
            if (cluster.Count > 1)
            {
                int shortestIndex = 0;
                double shortest = 2.147483647e9;
                for (int k = 0; k < cluster.Count; k++)
                {
                    DimensionSegment item = cluster[k];
                    // The shortest main or second line length across the cluster selects the
                    // reference member; a later member wins only with a strictly smaller value.
                    if (Compare.LT(item.GetLineLength(), shortest))
                    {
                        shortest = item.GetLineLength();
                        shortestIndex = k;
                    }
                    if (Compare.LT(item.GetSecondLineLength(), shortest))
                    {
                        shortest = item.GetSecondLineLength();
                        shortestIndex = k;
                    }
                }

                // The reference is the member's own start to end, so the others are moved onto the
                // line it dimensions along.
                LineSegment reference = new LineSegment(cluster[shortestIndex].GetStartPoint(), cluster[shortestIndex].GetEndPoint());
                for (int k = 0; k < cluster.Count; k++)
                {
                    if (k == shortestIndex)
                    {
                        continue;
                    }
                    DimensionSegment item = cluster[k];
                    Point start = item.GetStartPoint();
                    Point end = item.GetEndPoint();
                    // The projection changes the segment object itself, so the change is seen in
                    // every list that holds it.
                    ProjectOntoSegment(ref start, ref end, reference);
                    item.SetPoints(start, end);
                    cluster[k] = item;
                }
            }
        }

        // Regrouping runs after all clusters are aligned, since alignment changes the lines
        // AddItemToGroups compares.
        for (int c = 0; c < clusters.Count; c++)
        {
            cluster = clusters[c];
            for (int k = 0; k < cluster.Count; k++)
            {
                AddItemToGroups(cluster[k], dimType, ref result);
            }
        }

        myList = result;
    }

    /// <summary>
    /// Makes one pass over the groups and adds each unused part of the given type that runs in the
    /// same direction as, and lies within maxDistance of, any member already in the cluster.
    /// </summary>
    public static void CollectNearbyItems(List<DimensionGroup> myList, ref List<DimensionSegment> cluster, ref List<List<int>> used, RenraVan.Constants.dimensionType dimType, double maxDistance)
    {
        for (int j = 0; j < myList.Count; j++)
        {
            DimensionGroup mGridLines = myList[j];
            List<DimensionSegment> mPartItemsList = mGridLines.GetParts();
            if (mGridLines.GetDimensionType() != dimType)
            {
                continue;
            }
            for (int i = 0; i < mPartItemsList.Count; i++)
            {
                if (used[j].Contains(i))
                {
                    continue;
                }
                DimensionSegment mPartItems = mPartItemsList[i];
                // The loop reads cluster.Count each time, so parts added earlier in the pass are
                // also compared against later candidates.
                for (int k = 0; k < cluster.Count; k++)
                {
                    if (GeometryHelper.IsSameDirection(mPartItems.GetDirection(), cluster[k].GetDirection()) && AreWithinDistance(mPartItems, cluster[k], maxDistance))
                    {
                        cluster.Add(mPartItems);
                        used[j].Add(i);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Compares the shortest distance between the two start-to-end segments with maxDistance,
    /// counting equality as within.
    /// </summary>
    public static bool AreWithinDistance(DimensionSegment first, DimensionSegment second, double maxDistance)
    {
        return Compare.LE(
                    Geo.GetDistanceBetweenTwoLineSegments3D(first.GetStartPoint(), first.GetEndPoint(), second.GetStartPoint(), second.GetEndPoint(), false),
                    maxDistance);
    }

    /// <summary>
    /// Projects both points at right angles onto the infinite line through the reference; with
    /// reference (0,0,0) to (10,0,0), start (3,2,0) becomes (3,0,0). Points are not clamped to the
    /// reference ends.
    /// </summary>
    public static void ProjectOntoSegment(ref Point start, ref Point end, LineSegment reference)
    {
        Vector direction = new Vector(reference.Point2 - reference.Point1);
        direction.Normalize();

        double position = direction.Dot(new Vector(start - reference.Point1));
        start = reference.Point1 + (direction * position);

        position = direction.Dot(new Vector(end - reference.Point1));
        end = reference.Point1 + (direction * position);
    }

    /// <summary>
    /// Joins parts of the given type that share at least one point into sets, then merges each set
    /// into its first segment, which alone is regrouped; the other members of a set are left out of
    /// the result.
    /// </summary>
    public static void RegroupDimensionSets(ref List<DimensionGroup> myList, RenraVan.Constants.dimensionType dimType)
    {
        List<DimensionGroup> result = new List<DimensionGroup>();
        List<List<DimensionSegment>> sets = new List<List<DimensionSegment>>();
        List<DimensionSegment> current = new List<DimensionSegment>();
        List<List<int>> used = new List<List<int>>();

        for (int j = 0; j < myList.Count; j++)
        {
            used.Add(new List<int>());
        }

        for (int j = 0; j < myList.Count; j++)
        {
            DimensionGroup mGridLines = myList[j];
            List<DimensionSegment> mPartItemsList = mGridLines.GetParts();
            if (mGridLines.GetDimensionType() == dimType)
            {
                for (int i = 0; i < mPartItemsList.Count; i++)
                {
                    DimensionSegment mPartItems = mPartItemsList[i];
                    if (!used[j].Contains(i))
                    {
                        current.Add(mPartItems);
                        used[j].Add(i);
                        CollectConnectedItems(myList, ref current, ref used, dimType);
                        sets.Add(current);
                        current = new List<DimensionSegment>();
                    }
                }
            }
            else
            {
                result.Add(mGridLines);
            }
        }

        for (int s = 0; s < sets.Count; s++)
        {
            current = sets[s];
            // The first segment receives the merged points and offsets, so its own point list and
            // offsets change.
            DimensionSegment first = current[0];
            Tekla.Structures.Drawing.PointList points = first.GetPointList();
            List<double> offsets = new List<double>();
            for (int k = 0; k < current.Count; k++)
            {
                // Points and their offsets merge from all segments. The first segment's own points
                // are skipped as already present.
                List<double> merged;
                MergePointList(current[k], ref points, out merged);
                offsets.AddRange(merged);
            }
            // Appended points keep the order in which segments joined the set; nothing here sorts
            // them.
            first.SetPointList(points);
            first.AddOffsets(offsets);
            AddItemToGroups(first, dimType, ref result);
        }

        myList = result;
    }

    /// <summary>
    /// Grows the connected list by walking it while it lengthens, so parts added later are searched
    /// in turn and a chain of shared points is followed to its end.
    /// </summary>
    public static void CollectConnectedItems(List<DimensionGroup> myList, ref List<DimensionSegment> connected, ref List<List<int>> used, RenraVan.Constants.dimensionType dimType)
    {
        for (int m = 0; m < connected.Count; m++)
        {
            DimensionSegment current = connected[m];
            for (int j = 0; j < myList.Count; j++)
            {
                DimensionGroup mGridLines = myList[j];
                List<DimensionSegment> mPartItemsList = mGridLines.GetParts();
                if (mGridLines.GetDimensionType() != dimType)
                {
                    continue;
                }
                for (int i = 0; i < mPartItemsList.Count; i++)
                {
                    if (used[j].Contains(i))
                    {
                        continue;
                    }
                    DimensionSegment candidate = mPartItemsList[i];
                    // Opposite directions count too, so two segments running toward each other can
                    // still be joined.
                    if (GeometryHelper.IsSameDirection(candidate.GetDirection(), current.GetDirection()) ||
                        GeometryHelper.IsSameDirection(candidate.GetDirection() * -1, current.GetDirection()))
                    {
                        if (HasMatchingPoints(candidate, current))
                        {
                            connected.Add(candidate);
                            used[j].Add(i);
                            // At most one new part per group is taken for each member; other
                            // matches in that group can still be reached through the members added
                            // later.
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Compares every point of one list with every point of the other and stops at the first pair
    /// that GeometryHelper.ArePointsEqual accepts.
    /// </summary>
    public static bool HasMatchingPoints(DimensionSegment first, DimensionSegment second)
    {
        Tekla.Structures.Drawing.PointList firstPoints = first.GetPointList();
        Tekla.Structures.Drawing.PointList secondPoints = second.GetPointList();

        for (int i = 0; i < firstPoints.Count; i++)
        {
            for (int k = 0; k < secondPoints.Count; k++)
            {
                if (GeometryHelper.ArePointsEqual(firstPoints[i], secondPoints[k]))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Appends the points not already present. A new point i takes the offset of the length that
    /// ends at it, index i - 1, where the segment has one.
    /// </summary>
    private static void MergePointList(DimensionSegment segment, ref Tekla.Structures.Drawing.PointList points, out List<double> offsets)
    {
        Tekla.Structures.Drawing.PointList segmentPoints = segment.GetPointList();
        List<double> segmentOffsets = segment.GetOffsets();
        offsets = new List<double>();

        // For points A, B, C with offsets o0, o1, where A is already present, B is appended with
        // o0 and C with o1.
        for (int i = 0; i < segmentPoints.Count; i++)
        {
            if (points.Contains(segmentPoints[i]))
            {
                continue;
            }
            points.Add(segmentPoints[i]);
            // A first point has no length ending at it, and a point past the offsets list gets
            // none, so the offsets can be fewer than the points appended.
            if (i > 0 && i <= segmentOffsets.Count)
            {
                offsets.Add(segmentOffsets[i - 1]);
            }
        }
    }

    /// <summary>
    /// Gets the text the drawing shows for one length by drawing a temporary two-point dimension in
    /// the view with the given format, reading its value and deleting it again.
    /// </summary>
    public static string GetDimensionText(View view, double length, DimensionSetBaseAttributes.DimensionValueFormats valueFormat, DimensionSetBaseAttributes.DimensionValueUnits valueUnit, DimensionSetBaseAttributes.DimensionValuePrecisions valuePrecision)
    {
        bool negative = false;
        StraightDimension dimension = null;

        DimensionSetBaseAttributes.DimensionFormatAttributes format = new DimensionSetBaseAttributes.DimensionFormatAttributes(valuePrecision, valueFormat, valueUnit);
        StraightDimensionSet.StraightDimensionSetAttributes attributes = new StraightDimensionSet.StraightDimensionSetAttributes((ModelObject)null);
        attributes.Format = format;
        StraightDimensionSetHandler handler = new StraightDimensionSetHandler();
        Tekla.Structures.Drawing.PointList points = new Tekla.Structures.Drawing.PointList();
        points.Add(new Point(0, 0, 0));
        points.Add(new Point(length, 0, 0));
        // The set spans from the origin to (length, 0, 0) along X, so only the length itself sets
        // the value.
        StraightDimensionSet dimensionSet = handler.CreateDimensionSet(view, points, new Vector(0, 0.1, 0), 0, attributes);

        if (Compare.LT(length, 0))
        {
            negative = true;
        }

        DrawingObjectEnumerator objects = dimensionSet.GetObjects();
        bool searching = true;
        // Takes the first StraightDimension the set contains; the & operator evaluates MoveNext on
        // every pass, even once one is found.
        while (objects.MoveNext() & searching)
        {
            if (objects.Current is StraightDimension)
            {
                dimension = (StraightDimension)objects.Current;
                searching = false;
            }
        }

        // The value is read before the set is deleted at the end.
        string text = dimension.Value.GetUnformattedString();
        if (text.Length > 4)
        {
            // Two characters are cut from each end: a seven-character value keeps only its middle
            // three.
            text = text.Substring(2, text.Length - 4);
            if (negative)
            {
                text = ResourceStrings.GetString(119992) + text;
            }
        }
        else
        {
            // Values of four characters or fewer are replaced with a fixed resource string.
            text = ResourceStrings.GetString(32987);
        }

        // For inch units the value passes through ConvertFeetToInches, and a resource string may
        // then be appended when the text lacks an inch mark.
        if (valueUnit == DimensionSetBaseAttributes.DimensionValueUnits.Inch)
        {
            text = ConvertFeetToInches(text);
        }
        if (valueUnit == DimensionSetBaseAttributes.DimensionValueUnits.Inch && !text.Contains('"'))
        {
            if (text.Contains('-') || text.Contains('\\') || !text.Contains('\''))
            {
                text += ResourceStrings.GetString(33078);
            }
        }

        // Deleting the set removes the temporary dimension from the view; the dimension is deleted
        // as well when one was found.
        dimensionSet.Delete();
        if (dimension != null)
        {
            dimension.Delete();
        }
        return text;
    }

    /// <summary>
    /// Does the same as GetDimensionText for many lengths but builds a single dimension and moves
    /// its end point for each one, so lengths must not be empty and the texts come back in the
    /// order of the lengths.
    /// </summary>
    public static List<string> GetDimensionTexts(View view, List<double> lengths, DimensionSetBaseAttributes.DimensionValueFormats valueFormat, DimensionSetBaseAttributes.DimensionValueUnits valueUnit, DimensionSetBaseAttributes.DimensionValuePrecisions valuePrecision)
    {
        List<string> texts = new List<string>();
        StraightDimension dimension = null;

        DimensionSetBaseAttributes.DimensionFormatAttributes format = new DimensionSetBaseAttributes.DimensionFormatAttributes(valuePrecision, valueFormat, valueUnit);
        StraightDimensionSet.StraightDimensionSetAttributes attributes = new StraightDimensionSet.StraightDimensionSetAttributes((ModelObject)null);
        attributes.Format = format;
        StraightDimensionSetHandler handler = new StraightDimensionSetHandler();
        Tekla.Structures.Drawing.PointList points = new Tekla.Structures.Drawing.PointList();
        points.Add(new Point(0, 0, 0));
        // The first length only sets up the dimension; each length, including the first, is
        // applied again in the loop below.
        points.Add(new Point(lengths[0], 0, 0));
        StraightDimensionSet dimensionSet = handler.CreateDimensionSet(view, points, new Vector(0, 0.1, 0), 0, attributes);

        DrawingObjectEnumerator objects = dimensionSet.GetObjects();
        bool searching = true;
        while (objects.MoveNext() & searching)
        {
            if (objects.Current is StraightDimension)
            {
                dimension = (StraightDimension)objects.Current;
                searching = false;
            }
        }

        for (int i = 0; i < lengths.Count; i++)
        {
            // Modify writes the new end point so the value read next belongs to this length.
            dimension.EndPoint = new Point(lengths[i], 0, 0);
            dimension.Modify();
            string text = dimension.Value.GetUnformattedString();
            // The sign is taken per length, because only negative lengths receive the prefix.
            bool negative = Compare.LT(lengths[i], 0);

            if (text.Length > 4)
            {
                text = text.Substring(2, text.Length - 4);
                if (negative)
                {
                    text = ResourceStrings.GetString(119992) + text;
                }
            }
            else
            {
                text = ResourceStrings.GetString(32987);
            }

            if (valueUnit == DimensionSetBaseAttributes.DimensionValueUnits.Inch)
            {
                text = ConvertFeetToInches(text);
            }
            if (valueUnit == DimensionSetBaseAttributes.DimensionValueUnits.Inch && !text.Contains('"'))
            {
                if (text.Contains('-') || text.Contains('\\') || !text.Contains('\''))
                {
                    text += ResourceStrings.GetString(33078);
                }
            }

            texts.Add(text);
        }

        dimensionSet.Delete();
        if (dimension != null)
        {
            dimension.Delete();
        }
        return texts;
    }

    /// <summary>
    /// Rewrites a feet-and-inches value as whole inches: the feet count before the first apostrophe
    /// is multiplied by 12 and the inches after a dash are added, so 5'-3 gives 63. Text after a
    /// backslash is kept and joined back unchanged.
    /// </summary>
    private static string ConvertFeetToInches(string value)
    {
        string result = string.Empty;
        int feet = 0;
        int inches = 0;
        char inchMark = '"';

        // Empty input returns empty at once, without the suffix added at the end.
        if (value == string.Empty)
        {
            return result;
        }

        // Only the part before the first backslash is converted.
        string[] parts = value.Split(new char[] { '\\' });
        string[] feetParts = parts[0].Split(new char[] { '\'' });
        // The conversion runs only when the text before the apostrophe is an integer; otherwise
        // result stays empty and later replaces the first part.
        if (int.TryParse(feetParts[0], out feet) && parts[0].Contains('\''))
        {
            // From here on this value counts inches, with the feet converted at 12 inches each.
            feet *= 12;
            if (feetParts.Length > 1 && feetParts[1].Contains('-'))
            {
                result = feetParts[1].Substring(feetParts[1].IndexOf('-') + 1);
            }
            if (feetParts.Length == 1)
            {
                result = feetParts[0];
            }
            // A trailing inch mark is cut as the last character before the inch count is parsed.
            if (result.Contains(inchMark))
            {
                result = result.Substring(0, result.Length - 1);
            }

            // Only the whole-number part before a comma is added; any part after the comma is kept
            // as text.
            string[] inchParts = result.Split(new char[] { ',' });
            if (int.TryParse(inchParts[0], out inches))
            {
                feet += inches;
            }
            if (inchParts.Length > 1)
            {
                // The sum and the part after the comma are joined with a resource string between
                // them.
                result = string.Concat(feet, ResourceStrings.GetString(121694), inchParts[1]);
            }
            else
            {
                result = feet.ToString();
            }
        }
        // A value without an apostrophe is passed through as it is.
        if (feetParts.Length == 1 && !parts[0].Contains('\''))
        {
            result = feetParts[0];
        }

        parts[0] = result;
        // The converted first part is joined back to the rest of the split value with a resource
        // string.
        result = string.Join(ResourceStrings.GetString(33148), parts);

        // A resource string is appended whenever the result has no inch mark.
        if (!result.Contains('"'))
        {
            result += ResourceStrings.GetString(33078);
        }
        return result;
    }
}
