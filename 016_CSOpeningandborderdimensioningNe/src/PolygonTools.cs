using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using pelnovel;
using Constants = CS_Opening_and_border_dimensioning_Net_m061.Constants;

using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

using Model = Tekla.Structures.Model.Model;

/// <summary>
/// The outline, openings and border cuts of a part as polygons, and their conversion into the
/// drawing plane of the view.
/// </summary>
static class PolygonTools
{
    /// <summary>
    /// Sections the part at the middle of its depth. The work plane is the one the plug-in sets:
    /// the part's face lies in its XZ plane and Y runs through the depth. Returns the outline with
    /// all the part's cuts, or null where the part has no section. second gets the outline without
    /// cuts when the cuts change it, else it stays empty; holes the sections of the cutters that
    /// lie inside the uncut outline; slots, for each cutter that cuts into the border, the edges
    /// of the outline that it makes. rect, the bounding rectangle, stays as the caller made it.
    /// </summary>
    public static Polygon GetOpeningPolygon(Part part, Model model, ref Polygon rect, out Polygon second, List<Part> cutters, out List<Polygon> holes, out List<List<LineSegment>> slots)
    {
        second = new Polygon();
        holes = new List<Polygon>();
        slots = new List<List<LineSegment>>();

        Solid solid = part.GetSolid(Solid.SolidCreationTypeEnum.HIGH_ACCURACY);
        double depth = (solid.MinimumPoint.Y + solid.MaximumPoint.Y) / 2;
        Point p1 = new Point(0, depth, 0);
        Point p2 = new Point(1, depth, 0);
        Point p3 = new Point(0, depth, 1);

        ArrayList sections = Intersect.IntersectAllFaces(solid, p1, p2, p3);
        ArrayList uncutSections = Intersect.IntersectAllFaces(part.GetSolid(Solid.SolidCreationTypeEnum.RAW), p1, p2, p3);
        if (sections.Count == 0 || uncutSections.Count == 0)
            return null;

        Polygon outline = ToPolygon(sections[0] as ArrayList);
        Polygon uncut = ToPolygon(uncutSections[0] as ArrayList);
        if (outline.Points.Count != uncut.Points.Count || !uncut.Points.Cast<Point>().All(p => IsOnPolygon(p, outline)))
            second = uncut;

        // the uncut outline seen on the part's face (X, Z)
        List<Point> uncutFace = uncut.Points.Cast<Point>().Select(FacePoint).ToList();

        foreach (Part cutter in cutters)
        {
            foreach (ArrayList section in Intersect.IntersectAllFaces(cutter.GetSolid(), p1, p2, p3))
            {
                Polygon cut = ToPolygon(section);

                if (cut.Points.Cast<Point>().All(p => Geo.IsPointInsidePolygon2D(uncutFace, FacePoint(p), false)))
                    holes.Add(cut);
                else
                {
                    List<LineSegment> cutEdges = Edges(outline).Where(e => IsOnPolygon(Geo.GetCenterPoint3D(e.Point1, e.Point2), cut)).ToList();

                    if (cutEdges.Count > 0)
                        slots.Add(cutEdges);
                }
            }
        }

        return outline;
    }

    /// <summary>
    /// The polygon in the drawing plane of the view (Z 0) as a new polygon, without repeated
    /// points; with mergeStraight a point between two edges in one line is dropped too, so that
    /// each straight edge is one edge.
    /// </summary>
    public static void SetToUcsLocal(ref Polygon polygon, bool mergeStraight)
    {
        Polygon local = new Polygon();

        foreach (Point point in polygon.Points)
        {
            Point localPoint = new Point(point.X, point.Y, 0);

            if (local.Points.Count == 0 || !Geo.CompareTwoPoints3D(localPoint, local.Points[local.Points.Count - 1] as Point))
                local.Points.Add(localPoint);
        }

        if (local.Points.Count > 1 && Geo.CompareTwoPoints3D(local.Points[0] as Point, local.Points[local.Points.Count - 1] as Point))
            local.Points.RemoveAt(local.Points.Count - 1);

        for (int i = local.Points.Count - 1; mergeStraight && i >= 0 && local.Points.Count > 3; i--)
        {
            int count = local.Points.Count;
            Point previous = local.Points[(i + count - 1) % count] as Point;
            Point current = local.Points[i] as Point;
            Point next = local.Points[(i + 1) % count] as Point;

            if (AreParallel(new Vector(current - previous), new Vector(next - current)))
                local.Points.RemoveAt(i);
        }

        polygon = local;
    }

    //set the polygons of the list in the drawing plane
    public static void UcsLocalOlist(ref List<Polygon> polygons, bool mergeStraight)
    {
        for (int i = 0; i < polygons.Count; i++)
        {
            Polygon polygon = polygons[i];
            SetToUcsLocal(ref polygon, mergeStraight);
            polygons[i] = polygon;
        }
    }

    /// <summary>
    /// Sets the segments in the drawing plane (Z 0). Each segment is one straight edge already,
    /// so mergeStraight changes nothing here.
    /// </summary>
    public static void UcsLocalSlots(ref List<List<LineSegment>> slots, bool mergeStraight)
    {
        foreach (List<LineSegment> segments in slots)
            foreach (LineSegment segment in segments)
            {
                segment.Point1.Z = 0;
                segment.Point2.Z = 0;
            }
    }

    /// <summary>
    /// Finds the point where the polygon's numbering starts: the lowest point, of several the
    /// leftmost. first gets its index.
    /// </summary>
    public static void UpdateRemark(Polygon polygon, ref int first)
    {
        first = 0;

        for (int i = 1; i < polygon.Points.Count; i++)
        {
            Point point = polygon.Points[i] as Point;
            Point firstPoint = polygon.Points[first] as Point;

            if (Compare.LT(point.Y, firstPoint.Y) || (Compare.EQ(point.Y, firstPoint.Y) && Compare.LT(point.X, firstPoint.X)))
                first = i;
        }
    }

    //renumber the points so that the point at index first is the first one
    public static void UpdatePointNo(ref Polygon polygon, int first)
    {
        Polygon renumbered = new Polygon();

        for (int i = 0; i < polygon.Points.Count; i++)
            renumbered.Points.Add(polygon.Points[(first + i) % polygon.Points.Count]);

        polygon = renumbered;
    }

    //parallel or opposite within the line angle tolerance (degrees)
    public static bool AreParallel(Vector vector1, Vector vector2)
    {
        double angle = vector1.GetAngleBetween(vector2) * 180 / Math.PI;

        return angle < Constants.lineAngleTollerance || angle > 180 - Constants.lineAngleTollerance;
    }

    private static Polygon ToPolygon(ArrayList points)
    {
        Polygon polygon = new Polygon();
        polygon.Points.AddRange(points);
        return polygon;
    }

    private static List<LineSegment> Edges(Polygon polygon)
    {
        List<LineSegment> edges = new List<LineSegment>();

        for (int i = 0; i < polygon.Points.Count; i++)
            edges.Add(new LineSegment(polygon.Points[i] as Point, polygon.Points[(i + 1) % polygon.Points.Count] as Point));

        return edges;
    }

    private static bool IsOnPolygon(Point point, Polygon polygon)
    {
        return Edges(polygon).Any(e => Compare.LE(Distance.PointToLineSegment(point, e), Constants.pointTollerance));
    }

    //the point on the part's face: X and Z of the work plane
    private static Point FacePoint(Point point)
    {
        return new Point(point.X, point.Z, 0);
    }
}
