/*
 * Gathers DimensionSegments that DimensionHelper.AddToGroup judges alike into one group. Its key
 * values (distances, direction, kind and the two lines) come from the first segment and stay
 * fixed. AddSegment grows the member list and the longest base-line length. SortSegments orders
 * members by base-line origin. CollectDimensionPoints relies on that order to merge each run of
 * nearby segments into one point list, while CollectAllPoints keeps every member.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Tekla.Structures.Drawing;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

using pelnovel;
using Constants = CS_Opening_and_border_dimensioning_Net_m061.Constants;
using Line = Tekla.Structures.Geometry3d.Line;

class DimensionGroup
{
    private List<double> distances;
    private Vector dimDirection;
    private Constants.dimensionType dimType;
    private List<DimensionSegment> dimSets;
    /// <summary>
    /// Base and offset lines of the first segment only; AddToGroup tests every new segment against
    /// these.
    /// </summary>
    private Line partLine;
    private Line openingLine;
    /// <summary>
    /// Largest base-line length among added segments; RemoveSegmentAt does not lower it.
    /// </summary>
    private double longestSegmentLength;

    //constructor
    public DimensionGroup(DimensionSegment segment, Constants.dimensionType dimType)
    {
        this.distances = segment.GetDistances();
        this.dimDirection = segment.GetDirection();

        //set the new dimension
        this.dimSets = new List<DimensionSegment>();
        this.dimSets.Add(segment);

        this.dimType = dimType;

        this.partLine = segment.GetBaseLine();
        this.openingLine = segment.GetOffsetLine();

        this.longestSegmentLength = GetsectionLenght(segment.GetBaseLine());
    }

    //return the dimension direction
    public Vector GetDirection()
    {
        return this.dimDirection;
    }

    //return the dimension type: 0 = PARTLONG; 1 = PARTTRAN; 2 = GRIDLONG; 3 = GRIDTRAN
    public Constants.dimensionType GetDimensionKind()
    {
        return this.dimType;
    }

    //return all the segments of the dimension
    public List<DimensionSegment> GetSegments()
    {
        return this.dimSets;
    }

    //return the part line
    public Line GetFirstLine()
    {
        return this.partLine;
    }

    //return opening line
    public Line GetSecondLine()
    {
        return this.openingLine;
    }

    //return the longest segment lenght
    public double GetMaxLength()
    {
        return this.longestSegmentLength;
    }

    //return the distances of the dimension
    public List<double> GetDistances()
    {
        return this.distances;
    }

    //save new segment
    public void AddSegment(DimensionSegment segment)
    {
        this.dimSets.Add(segment);

        if (Compare.GT(GetsectionLenght(segment.GetBaseLine()), this.longestSegmentLength))
            this.longestSegmentLength = GetsectionLenght(segment.GetBaseLine());
    }

    //remove the segment at the index
    public void RemoveSegmentAt(int index)
    {
        // Indexes at or past the end are ignored.
        if (this.dimSets.Count > index)
            this.dimSets.RemoveAt(index);
    }

    //sort the segments
    public void SortSegments()
    {
        // List.Sort is not stable, so segments whose origins compare equal may swap.
        this.dimSets.Sort(CompareForDim);
    }

    //sort dimensions
    private int CompareForDim(DimensionSegment id1, DimensionSegment id2)
    { 
        int digit = 0;

        Point p1A = id1.GetBaseLine().Origin;
        Point p2A = id2.GetBaseLine().Origin;

        // Orders by origin X, then Y, each compared within Compare's tolerance; equal on both
        // gives 0.
        if (Compare.GT(p1A.X, p2A.X))
            return 1;
        else if (Compare.LT(p1A.X, p2A.X))
            return -1;
        else if (Compare.GT(p1A.Y, p2A.Y))
            return 1;
        else if (Compare.LT(p1A.Y, p2A.Y))
            return -1;

        return digit;
    }

    //calculate the line lenght
    private double GetsectionLenght(Line line)
    {
        // Length of the Direction vector, which is the distance between the line's two defining
        // points as GetBaseLineEnd treats them.
        return Distance.PointToPoint(line.Origin, line.Origin + line.Direction);
    }

    //collect the points of the segments that are far enough from each other
    public void CollectDimensionPoints(ref List<PointList> pointLists, double minDistance)
    {
        // Expects sorted segments. An empty group starts at index -1, skips the loop and adds
        // nothing; a single segment is added directly.
        int index = this.dimSets.Count - 1;

        if (index == 0)
        {
            pointLists.Add(this.dimSets[index].GetPointList());
            return;
        }

        int nearCount = 1;

        for (int i = 1; i < this.dimSets.Count; i++)
        {
            double distEndToStart = Distance.PointToPoint(this.dimSets[i - 1].GetBaseLineEnd(), this.dimSets[i].GetBaseLine().Origin);
            double distStartToEnd = Distance.PointToPoint(this.dimSets[i - 1].GetBaseLine().Origin, this.dimSets[i].GetBaseLineEnd());

            // Two neighbours count as far apart only when both the end-to-start and the
            // start-to-end gaps exceed minDistance; otherwise the run of near segments grows.
            if (Compare.GT(distEndToStart, minDistance) && Compare.GT(distStartToEnd, minDistance))
            {
                index = i - 1;

                // A run of near segments collapses to one member: the first for PARTTRAN,
                // otherwise the middle, or the later middle for an even run. Five segments where
                // 0, 1, 2 are near and 3, 4 are near: at i = 3, index 2 - 1 = 1 is kept (0 for
                // PARTTRAN); at the end, 4 - 0 = 4 (3 for PARTTRAN).
                if (nearCount > 1)
                {
                    if (this.dimType == Constants.dimensionType.PARTTRAN)
                        index -= nearCount - 1;
                    else
                        index -= (nearCount - 1) / 2;
                }

                pointLists.Add(this.dimSets[index].GetPointList());
                nearCount = 1;
            }
            else
                nearCount++;

            // The last segment always closes the current run, so each run, including the final
            // one, adds exactly one list.
            if (i == this.dimSets.Count - 1)
            {
                index = i;

                if (nearCount > 1)
                {
                    if (this.dimType == Constants.dimensionType.PARTTRAN)
                        index -= nearCount - 1;
                    else
                        index -= (nearCount - 1) / 2;
                }

                pointLists.Add(this.dimSets[index].GetPointList());
                return;
            }
        }
    }

    //collect the points of all the segments
    public void CollectAllPoints(ref List<PointList> pointLists)
    {
        // Adds every member's list, with no distance filtering.
        for (int i = 0; i < this.dimSets.Count; i++)
            pointLists.Add(this.dimSets[i].GetPointList());
    }
}
