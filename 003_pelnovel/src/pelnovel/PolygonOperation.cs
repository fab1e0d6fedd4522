using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

namespace pelnovel
{
    /// <summary>
    /// Operations on outlines seen in the XY plane of the current work plane; Z is left out of
    /// every decision.
    /// </summary>
    public class PolygonOperation
    {
        public enum PolygonOperationsEnum
        {
            DIFFERENCE,
            INTERSECT,
        }

        public enum CompareResultEnum
        {
            EQUAL,
            DIFFERENT,
        }

        public class PolygonWithHoles
        {
            public Polygon contourPolygon;
        }

        /// <summary>True when the points run clockwise, seen from +Z.</summary>
        public static bool GetPolygonOrientation(List<Point> points)
        {
            return Area(points) < 0;
        }

        /// <summary>The outline shrunk by the distance; empty when nothing is left.</summary>
        public static List<Polygon> ReduseSizePolygon(List<Point> points, double distance)
        {
            List<Point> reduced = ResizePolygon(points, new List<double> { distance });
            return reduced.Count == 0 ? new List<Polygon>() : new List<Polygon> { Geo.ConvertPolygon(reduced) };
        }

        /// <summary>
        /// ResizePolygon in place: the polygon gets the new points, none when nothing is left. The
        /// flags are false and true at the only caller and change nothing.
        /// </summary>
        public static void PolygonOffset(Polygon polygon, List<double> offsets, bool notUsed1, bool notUsed2)
        {
            polygon.Points = new ArrayList(ResizePolygon(Geo.ConvertPolygon(polygon), offsets));
        }

        /// <summary>
        /// Moves each edge (point i to point i + 1) inwards by its offset, outwards for a negative
        /// one; a shorter list of offsets is repeated. The new corners are where the moved edges
        /// meet, each at the Z of its old corner; an edge that the move makes vanish is left out.
        /// An empty list when nothing is left.
        /// </summary>
        public static List<Point> ResizePolygon(List<Point> points, List<double> offsets)
        {
            double area = Area(points);
            List<Line> edges = new List<Line>();
            for (int i = 0; i < points.Count; i++)
            {
                Point point = points[i];
                Vector direction = new Vector(points[(i + 1) % points.Count] - point) { Z = 0.0 };
                if (Compare.NZ(direction.GetLength()))
                {
                    // Left of the edge is inside for a counter-clockwise outline.
                    double offset = System.Math.Sign(area) * offsets[i % offsets.Count];
                    Vector inward = new Vector(-direction.Y, direction.X, 0.0).GetNormal() * offset;
                    edges.Add(new Line(point + inward, direction));
                }
            }
            while (edges.Count > 2 && Compare.NZ(area))
            {
                int count = edges.Count;
                List<Point> corners = edges.Select((edge, i) => Intersection.LineToLine(edges[(i + count - 1) % count], edge)?.Point2 ?? new Point(edge.Origin)).ToList();
                int vanished = Enumerable.Range(0, count)
                    .Where(i => Vector.Dot(new Vector(corners[(i + 1) % count] - corners[i]), edges[i].Direction) <= 0.0)
                    .DefaultIfEmpty(-1).First();
                if (vanished < 0)
                {
                    return Area(corners) * area > 0.0 ? corners : new List<Point>();
                }
                edges.RemoveAt(vanished);
            }
            return new List<Point>();
        }

        /// <summary>
        /// The outlines of the difference (first less second) or of the intersection of the two
        /// polygons, counter-clockwise at Z 0; holes are left out.
        /// </summary>
        public List<PolygonWithHoles> PolygonOperations(Polygon polygon1, Polygon polygon2, PolygonOperationsEnum operation)
        {
            List<Point> first = CounterClockwise(polygon1);
            List<Point> second = CounterClockwise(polygon2);
            bool intersect = operation == PolygonOperationsEnum.INTERSECT;
            // The pieces of both outlines, split where they meet, that bound the result: of the
            // first those inside (outside) the second, and of the second those inside the first,
            // turned round for the difference. A piece on both outlines is kept once.
            List<LineSegment> kept = Pieces(first, second).Where(piece => intersect ? Where(piece, second) > 0 : Where(piece, second) < 0).ToList();
            kept.AddRange(Pieces(second, first).Where(piece => Where(piece, first) == 1)
                .Select(piece => intersect ? piece : new LineSegment(piece.Point2, piece.Point1)));
            List<PolygonWithHoles> result = new List<PolygonWithHoles>();
            while (kept.Count > 0)
            {
                List<Point> loop = new List<Point> { kept[0].Point1 };
                Point end = kept[0].Point2;
                kept.RemoveAt(0);
                LineSegment next;
                while (!Geo.CompareTwoPoints2D(end, loop[0]) && (next = kept.FirstOrDefault(piece => Geo.CompareTwoPoints2D(piece.Point1, end))) != null)
                {
                    kept.Remove(next);
                    loop.Add(end);
                    end = next.Point2;
                }
                loop = loop.Where((point, i) => !Geo.IsPointInLineSegment2D(loop[(i + loop.Count - 1) % loop.Count], loop[(i + 1) % loop.Count], point)).ToList();
                // Clockwise loops are holes.
                if (Geo.CompareTwoPoints2D(end, loop[0]) && Area(loop) > 0.0)
                {
                    result.Add(new PolygonWithHoles { contourPolygon = Geo.ConvertPolygon(loop) });
                }
            }
            return result;
        }

        /// <summary>EQUAL when both have the same corners, seen in the XY plane, in any order.</summary>
        public CompareResultEnum CsCmpTwoPolygons(Polygon polygon1, Polygon polygon2)
        {
            List<Point> points1 = Geo.ConvertPolygon(polygon1);
            List<Point> points2 = Geo.ConvertPolygon(polygon2);
            bool equal = points1.Count == points2.Count && points1.All(p => points2.Exists(q => Geo.CompareTwoPoints2D(p, q)));
            return equal ? CompareResultEnum.EQUAL : CompareResultEnum.DIFFERENT;
        }

        /// <summary>Signed area in the XY plane, positive for a counter-clockwise outline.</summary>
        private static double Area(List<Point> points)
        {
            return Intersect.Normal(points).Z / 2;
        }

        private static List<Point> CounterClockwise(Polygon polygon)
        {
            List<Point> points = Geo.ConvertPolygon(polygon).Select(Geo.Flat).ToList();
            if (GetPolygonOrientation(points))
            {
                points.Reverse();
            }
            return points;
        }

        /// <summary>The edges of the outline, split at every point where the other outline meets them.</summary>
        private static List<LineSegment> Pieces(List<Point> outline, List<Point> other)
        {
            List<LineSegment> pieces = new List<LineSegment>();
            for (int i = 0; i < outline.Count; i++)
            {
                LineSegment edge = new LineSegment(outline[i], outline[(i + 1) % outline.Count]);
                List<Point> cuts = new List<Point> { edge.Point1, edge.Point2 };
                for (int j = 0; j < other.Count; j++)
                {
                    List<Point> crossings = null;
                    Intersect.IntersectLineSegmentToLineSegment2D(edge, new LineSegment(other[j], other[(j + 1) % other.Count]), ref crossings, false);
                    cuts.AddRange(crossings);
                }
                cuts = cuts.OrderBy(p => Distance.PointToPoint(p, edge.Point1)).ToList();
                for (int k = 1; k < cuts.Count; k++)
                {
                    if (!Geo.CompareTwoPoints2D(cuts[k - 1], cuts[k]))
                    {
                        pieces.Add(new LineSegment(cuts[k - 1], cuts[k]));
                    }
                }
            }
            return pieces;
        }

        /// <summary>
        /// Where the piece lies: 1 inside the outline, -1 outside, 2 on it running the same way,
        /// -2 on it running the other way.
        /// </summary>
        private static int Where(LineSegment piece, List<Point> outline)
        {
            Point middle = Geo.GetCenterPoint2D(piece.Point1, piece.Point2);
            for (int i = 0; i < outline.Count; i++)
            {
                Point next = outline[(i + 1) % outline.Count];
                if (Geo.IsPointInLineSegment2D(outline[i], next, middle))
                {
                    return Vector.Dot(new Vector(piece.Point2 - piece.Point1), new Vector(next - outline[i])) > 0.0 ? 2 : -2;
                }
            }
            return Geo.IsPointInsidePolygon2D(outline, middle, false) ? 1 : -1;
        }
    }
}
