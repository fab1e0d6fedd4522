/*
 * Holds one dimension between points, with its unit direction, its distance list used as the
 * grouping key, and a base line and offset line taken from a polygon's vertices. The first and
 * last flags decide which vertices form those lines. The move and set methods shift the end points
 * and write them back into the point list. They leave the direction and distances as computed at
 * construction.
 */
using System;

using Tekla.Structures.Geometry3d;
using Tekla.Structures.Drawing;
using Tekla.Structures.Model;
using Drawing = Tekla.Structures.Drawing;
using Tekla.Structures;

using Constants = CS_Opening_and_border_dimensioning_Net_m061.Constants;

using pelnovel;
using System.Collections.Generic;

using Line = Tekla.Structures.Geometry3d.Line;
using Polygon = Tekla.Structures.Model.Polygon;

class DimensionSegment
{
    private Point p1;
    private Point p2;
    private Drawing.Part part;
    /// <summary>
    /// Unit vector from p1 to p2, fixed at construction.
    /// </summary>
    private Vector normalVec;
    private Line longestLine;
    private Line shortestLine;
    private PointList pointList;
    /// <summary>
    /// Rounded distances from p1 to each later point; HasSameDistances compares these to group
    /// segments.
    /// </summary>
    private List<double> lenghtList;

    public DimensionSegment(Point p1, Point p2, Polygon poly, Drawing.Part part, bool isFirstSegment, bool isLastSegment)
    {
        // Z is dropped by rebuilding both points from X and Y.
        this.p1 = new Point(p1.X, p1.Y);
        this.p2 = new Point(p2.X, p2.Y);
        this.part = part;

        this.normalVec = new Vector(this.p2 - this.p1);
        double len = normalVec.Normalize();

        this.lenghtList = new List<double>();
        // One distance, rounded to one decimal by dimPrecision.
        this.lenghtList.Add(Math.Round(Distance.PointToPoint(this.p1, this.p2), Constants.dimPrecision));

        // For the first segment, the base line runs from the polygon's first to last vertex and
        // the offset line from the second to the second-last. Otherwise, the base runs from the
        // first to the second vertex and the offset from the last to the second-last. A last
        // segment reuses its base line as offset line. All cases except first-and-last need at
        // least two vertices.
        if (isFirstSegment)
        {
            this.longestLine = new Line(poly.Points[0] as Point, poly.Points[poly.Points.Count - 1] as Point);

            if (isLastSegment)
                this.shortestLine = this.longestLine;
            else
                this.shortestLine = new Line(poly.Points[1] as Point, poly.Points[poly.Points.Count - 2] as Point);
        }
        else
        {
            this.longestLine = new Line(poly.Points[0] as Point, poly.Points[1] as Point);

            if (isLastSegment)
                this.shortestLine = this.longestLine;
            else
                this.shortestLine = new Line(poly.Points[poly.Points.Count - 1] as Point, poly.Points[poly.Points.Count - 2] as Point);
        }

            this.pointList = new PointList();
            this.pointList.Add(this.p1);
            this.pointList.Add(this.p2);
    }

    //constructor from a point list
    public DimensionSegment(PointList point, Polygon poly, Drawing.Part part, bool isFirstSegment, bool isLastSegment)
    {
        // Needs at least two points; unlike the other constructor, Z is kept here.
        this.p1 = point[0];
        this.p2 = point[1];
        this.part = part;

        this.normalVec = new Vector(p2 - p1);
        this.normalVec.Normalize();

        if (isFirstSegment)
        {
            this.longestLine = new Line(poly.Points[0] as Point, poly.Points[poly.Points.Count - 1] as Point);

            if (isLastSegment)
                this.shortestLine = this.longestLine;
            else
                this.shortestLine = new Line(poly.Points[1] as Point, poly.Points[poly.Points.Count - 2] as Point);
        }
        else
        {
            this.longestLine = new Line(poly.Points[0] as Point, poly.Points[1] as Point);

            if (isLastSegment)
                this.shortestLine = this.longestLine;
            else
                this.shortestLine = new Line(poly.Points[poly.Points.Count - 1] as Point, poly.Points[poly.Points.Count - 2] as Point);
        }

        this.pointList = point;
        // Distances are measured from the first point to each later point: (0,0), (100,0), (250,0)
        // gives [100, 250].
        SetsectionsList();
    }

    //return the normal vector of the line segment
    public Vector GetDirection()
    {
        return this.normalVec;
    }

    //return the longer part line
    public Line GetBaseLine()
    {
        return this.longestLine;
    }

    //return the second node of the longer part line
    public Point GetBaseLineEnd()
    {
        // Second defining point of the base line, taken as Origin plus Direction.
        return this.longestLine.Origin + this.longestLine.Direction;
    }

    public double GetBaseLineLength()
    {
        return Distance.PointToPoint(this.longestLine.Origin, this.longestLine.Origin + this.longestLine.Direction);
    }

    //return the part opening line
    public Line GetOffsetLine()
    {
        return this.shortestLine;
    }

    public double GetOffsetLineLength()
    {
        return Distance.PointToPoint(this.shortestLine.Origin, this.shortestLine.Origin + this.shortestLine.Direction);
    }

    //return the first extreme point
    public Point GetStartPoint()
    {
        return this.p1;
    }

    //return the second extreme point
    public Point GetEndPoint()
    {
        return this.p2;
    }

    //return the pointList of the extremes
    public PointList GetPointList()
    {
        return this.pointList;
    }

    //creates temp values
    private void SetsectionsList()
    {
        this.lenghtList = new List<double>();

        for (int p = 1; p < this.pointList.Count; p++)
            this.lenghtList.Add(Math.Round(Distance.PointToPoint(this.p1, this.pointList[p]), Constants.dimPrecision));
    }

    //return the extremes point value
    public List<double> GetDistances()
    {
        return this.lenghtList;
    }

    //get the indices of the distances equal to the length
    public List<int> FindDistanceIndices(double lenght)
    {
        // Indexes are 1-based so they match positions in the point list: distance k is measured to
        // point k+1. For [100, 250, 100] and 100, the result is [1, 3].
        List<int> indVal = new List<int>();

        for (int k = 0; k < this.lenghtList.Count; k++)
            if (Compare.EQ(this.lenghtList[k], lenght))
                indVal.Add(k + 1);

        return indVal;
    }

    //method that control the match of the rules
    public Boolean HasSameDistances(List<double> targetValue)
    {
        // Lists of different length never match; values compare within Compare's tolerance.
        if (this.lenghtList.Count != targetValue.Count)
            return false;

        for (int i = 0; i < this.lenghtList.Count; i++)
            if (Compare.NE(this.lenghtList[i], targetValue[i]))
                return false;

        return true;
    }

    //add offsetValue to p1
    public void MoveStartBy(double offsetValue)
    {
        // Subtracting moves p1 backwards along the direction, so a positive offset lengthens the
        // segment: p1 (0,0), direction (1,0), offset 5 gives (-5,0). Distances are not recomputed.
        this.p1 -= (this.normalVec * offsetValue);

        this.pointList[0] = this.p1;
    }

    //add offsetValue to p2
    public void MoveEndBy(double offsetValue)
    {
        // A positive offset pushes p2 further along the direction.
        this.p2 += (this.normalVec * offsetValue);

        this.pointList[1] = this.p2;
    }

    //set new extreme points
    public void SetPoints(Point p1, Point p2)
    {
        // Direction and distances keep their constructed values; the point list must already hold
        // two entries.
        this.p1 = p1;
        this.p2 = p2;

        this.pointList[0] = this.p1;
        this.pointList[1] = this.p2;
    }
}
