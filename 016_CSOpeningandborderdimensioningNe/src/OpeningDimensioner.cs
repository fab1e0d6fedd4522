using System;
using System.Collections.Generic;
using System.Linq;

using pelnovel;
using Constants = CS_Opening_and_border_dimensioning_Net_m061.Constants;

using Tekla.Structures.Drawing;
using Tekla.Structures.Geometry3d;

using Drawing = Tekla.Structures.Drawing;
using Model = Tekla.Structures.Model.Model;
using Polygon = Tekla.Structures.Model.Polygon;


/// <summary>
/// Dimensions the openings and holes of a part in a drawing view. An opening gets a horizontal
/// chain from the left side of the part's bounding rectangle to its two sides, along its upper
/// edge, and a vertical chain from the lower side of the rectangle to its lower and upper edge,
/// along its left edge; a round hole gets both chains to its centre. Chains with the same
/// distances whose openings stand in one line form a group, and of the openings of a group that
/// lie near each other only one is dimensioned.
/// </summary>
class OpeningDimensioner
{
    private DimensionSettings main;
    public Model model;

    //constructor
    public OpeningDimensioner(DimensionSettings main, ref Model model)
    {
        this.main = main;
        this.model = model;
    }

    //method that creates the dimensions of the openings in the view
    public void CreatePolygonMarks(Drawing.View view, Drawing.Part part, Polygon gridLP, Polygon gridTP, Polygon polyPart, List<Polygon> polyOpenings, List<List<LineSegment>> gridTPSegments)
    {
        view.Select();

        Point border = Corner(gridTP, Math.Min);
        List<DimensionGroup> groups = new List<DimensionGroup>();

        foreach (Polygon opening in polyOpenings)
        {
            Point min = Corner(opening, Math.Min);
            Point max = Corner(opening, Math.Max);
            Point center = Geo.GetCenterPoint3D(min, max);
            bool hole = IsRound(opening, center);

            //horizontal chain, grouped by the left side of the opening
            if (hole ? main.DimensionHoles && main.HoleHorizontal == 1 : main.DimensionOpenings && main.OpeningHorizontal == 1)
            {
                double y = hole ? center.Y : max.Y;
                PointList points = Chain(new Point(border.X, y), hole ? new[] { new Point(center.X, y) } : new[] { new Point(min.X, y), new Point(max.X, y) });
                AddChain(points, Box(min, new Point(max.X, min.Y), max, new Point(min.X, max.Y)), part, Constants.dimensionType.PARTLONG, ref groups);
            }

            //vertical chain, grouped by the lower side of the opening
            if (hole ? main.DimensionHoles && main.HoleVertical == 1 : main.DimensionOpenings && main.OpeningVertical == 1)
            {
                double x = hole ? center.X : min.X;
                PointList points = Chain(new Point(x, border.Y), hole ? new[] { new Point(x, center.Y) } : new[] { new Point(x, min.Y), new Point(x, max.Y) });
                AddChain(points, Box(min, new Point(min.X, max.Y), max, new Point(max.X, min.Y)), part, Constants.dimensionType.PARTTRAN, ref groups);
            }
        }

        StraightDimensionSet.StraightDimensionSetAttributes attributes = new StraightDimensionSet.StraightDimensionSetAttributes(part);
        attributes.LoadAttributes(Constants.dimStandard);

        foreach (DimensionGroup group in groups)
        {
            List<PointList> pointLists = new List<PointList>();
            group.SortSegments();
            group.CollectDimensionPoints(ref pointLists, Constants.defaultDistance);

            // the dimension line lies above a horizontal chain and left of a vertical one
            Vector up = group.GetDimensionKind() == Constants.dimensionType.PARTLONG ? new Vector(0, 1, 0) : new Vector(-1, 0, 0);

            foreach (PointList pointList in pointLists)
                new StraightDimensionSetHandler().CreateDimensionSet(view, pointList, up, main.distDashDimension * view.Attributes.Scale, attributes);
        }
    }

    //chain from the border point: a point nearer than the least dimension to the one before is left out
    PointList Chain(Point borderPoint, Point[] openingPoints)
    {
        PointList points = new PointList();
        points.Add(borderPoint);

        foreach (Point point in openingPoints)
            if (Compare.GE(Distance.PointToPoint(points[points.Count - 1], point), Constants.minDimValue))
                points.Add(point);

        return points;
    }

    //the box's first and last point give the line along which chains are grouped
    void AddChain(PointList points, Polygon box, Drawing.Part part, Constants.dimensionType type, ref List<DimensionGroup> groups)
    {
        if (points.Count > 1)
            DimensionHelper.AddToGroup(new DimensionSegment(points, box, part, true, false), type, ref groups);
    }

    Polygon Box(params Point[] corners)
    {
        Polygon box = new Polygon();
        box.Points.AddRange(corners);
        return box;
    }

    //lower left (Math.Min) or upper right (Math.Max) corner of the polygon's bounding rectangle
    Point Corner(Polygon polygon, Func<double, double, double> pick)
    {
        List<Point> points = polygon.Points.Cast<Point>().ToList();
        return new Point(points.Select(p => p.X).Aggregate(pick), points.Select(p => p.Y).Aggregate(pick), 0);
    }

    //round hole: more than four points, all at one distance from the centre
    bool IsRound(Polygon polygon, Point center)
    {
        List<double> radii = polygon.Points.Cast<Point>().Select(p => Distance.PointToPoint(p, center)).ToList();
        return radii.Count > 4 && radii.Max() - radii.Min() <= Constants.tollerance;
    }
}
