using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

namespace pelnovel
{
    /// <summary>
    /// Crossings of lines, segments, planes and part bodies, in the current work plane. A face is
    /// a list of loops (outer loop first, holes after) or, as a point list, its outer loop.
    /// </summary>
    public static class Intersect
    {
        /// <summary>The outer loop of each face of the part's body.</summary>
        public static List<List<Point>> GetPartFacesPoints(Part part, Solid.SolidCreationTypeEnum type)
        {
            return Faces(part.GetSolid(type)).Select(face => face[0]).ToList();
        }

        /// <summary>
        /// The section of the solid with the plane through the three points: ArrayLists of Point,
        /// the largest (the outline) first, holes and smaller pieces after.
        /// </summary>
        public static ArrayList IntersectAllFaces(Solid solid, Point point1, Point point2, Point point3)
        {
            return ToArrayList(Section(Faces(solid), point1, point2, point3));
        }

        /// <summary>
        /// The points gets the crossing point, or for segments along one line the two ends of the
        /// stretch they share (one point where they only touch). A point at an end of a segment
        /// is that end exactly.
        /// </summary>
        public static bool IntersectLineSegmentToLineSegment3D(LineSegment segment1, LineSegment segment2, ref List<Point> points)
        {
            return Cross(segment1.Point1, segment1.Point2, false, segment2, ref points);
        }

        /// <summary>As the 3D case, seen in the XY plane; the points get Z 0. The last argument is false at every caller and changes nothing.</summary>
        public static bool IntersectLineSegmentToLineSegment2D(LineSegment segment1, LineSegment segment2, ref List<Point> points, bool notUsed)
        {
            return Cross(Geo.Flat(segment1.Point1), Geo.Flat(segment1.Point2), false, Flat(segment2), ref points);
        }

        public static bool IntersectLineToLineSegment2D(Line line, LineSegment segment, ref List<Point> points)
        {
            return Cross(Geo.Flat(line.Origin), Geo.Flat(line.Origin + line.Direction), true, Flat(segment), ref points);
        }

        public static bool IntersectLineToLineSegment3D(Line line, LineSegment segment, ref List<Point> points)
        {
            return Cross(line.Origin, line.Origin + line.Direction, true, segment, ref points);
        }

        /// <summary>Sections of part bodies with a plane through three points; an empty list where there is none.</summary>
        public class PlaneSolidIntersect
        {
            public PlaneSolidIntersect(Tekla.Structures.Model.Model model)
            {
            }

            public List<List<Point>> PlaneIntersectList(List<List<Point>> faces, Point point1, Point point2, Point point3)
            {
                return Section(faces.Select(face => new List<List<Point>> { face }).ToList(), point1, point2, point3);
            }

            public List<List<Point>> PlaneIntersectList(Part part, Point point1, Point point2, Point point3, Solid.SolidCreationTypeEnum type)
            {
                return Section(Faces(part.GetSolid(type)), point1, point2, point3);
            }

            public ArrayList PlaneIntersect(Part part, Point point1, Point point2, Point point3, Solid.SolidCreationTypeEnum type)
            {
                return ToArrayList(PlaneIntersectList(part, point1, point2, point3, type));
            }
        }

        /// <summary>Points where a line meets the faces of a part body, in order along the line.</summary>
        public class LineSolidIntersect
        {
            public LineSolidIntersect(Tekla.Structures.Model.Model model)
            {
            }

            /// <summary>The points of the segment from point1 to point2 on the faces.</summary>
            public List<Point> LineIntersect(List<List<Point>> faces, Point point1, Point point2)
            {
                return Hits(faces, new Line(point1, point2), new LineSegment(point1, point2));
            }

            public IEnumerable<Point> LineIntersect(Part part, Line line, Solid.SolidCreationTypeEnum type)
            {
                return Hits(GetPartFacesPoints(part, type), line, null);
            }
        }

        private static List<Point> Hits(List<List<Point>> faces, Line line, LineSegment segment)
        {
            List<Point> hits = new List<Point>();
            foreach (List<Point> face in faces)
            {
                Vector normal = Normal(face);
                Point hit = Intersection.LineToPlane(line, new GeometricPlane(face[0], normal));
                if (hit == null || segment != null && Compare.NZ(Distance.PointToLineSegment(hit, segment)))
                {
                    continue;
                }
                // The face and the point seen along the largest part of the normal.
                double x = Math.Abs(normal.X);
                double y = Math.Abs(normal.Y);
                double z = Math.Abs(normal.Z);
                Func<Point, Point> flat = z >= x && z >= y ? Geo.Flat : x >= y ? (Func<Point, Point>)(p => new Point(p.Y, p.Z)) : p => new Point(p.X, p.Z);
                if (Geo.IsPointInsidePolygon2D(face.Select(flat).ToList(), flat(hit), true) && !hits.Exists(p => Geo.CompareTwoPoints3D(p, hit)))
                {
                    hits.Add(hit);
                }
            }
            return hits.OrderBy(p => Vector.Dot(new Vector(p - line.Origin), line.Direction)).ToList();
        }

        /// <summary>
        /// The loops where the plane through the three points cuts the faces, largest first. A face
        /// lying in the plane is itself the section there.
        /// </summary>
        private static List<List<Point>> Section(List<List<List<Point>>> faces, Point point1, Point point2, Point point3)
        {
            List<List<Point>> loops = new List<List<Point>>();
            Vector normal = Vector.Cross(new Vector(point2 - point1), new Vector(point3 - point1));
            if (Compare.ZR(normal.GetLength()))
            {
                // Three points on one line span no plane.
                return loops;
            }
            GeometricPlane plane = new GeometricPlane(point1, normal);
            Func<Point, double> side = p => Vector.Dot(new Vector(p - point1), plane.GetNormal());
            List<List<Point>> pieces = new List<List<Point>>();
            foreach (List<List<Point>> face in faces)
            {
                if (face.All(loop => loop.All(p => Compare.ZR(side(p)))))
                {
                    loops.AddRange(face.Select(loop => loop.Select(p => new Point(p)).ToList()));
                    continue;
                }
                // Each edge from a vertex on or below the plane to one above it crosses the plane.
                List<Point> crossings = new List<Point>();
                foreach (List<Point> loop in face)
                {
                    for (int i = 0; i < loop.Count; i++)
                    {
                        Point below = loop[i];
                        Point above = loop[(i + 1) % loop.Count];
                        if (side(below) > 0 == side(above) > 0)
                        {
                            continue;
                        }
                        if (side(below) > 0)
                        {
                            below = above;
                            above = loop[i];
                        }
                        crossings.Add(below + (above - below) * (side(below) / (side(below) - side(above))));
                    }
                }
                if (crossings.Count == 0)
                {
                    continue;
                }
                // In order along the line where the face meets the plane, the crossings pair up
                // into the pieces that lie on the face.
                Point first = crossings[0];
                Vector along = new Vector(crossings.OrderBy(p => Distance.PointToPoint(p, first)).Last() - first);
                crossings = crossings.OrderBy(p => Vector.Dot(new Vector(p - first), along)).ToList();
                for (int i = 0; i + 1 < crossings.Count; i += 2)
                {
                    if (!Geo.CompareTwoPoints3D(crossings[i], crossings[i + 1]))
                    {
                        pieces.Add(new List<Point> { crossings[i], crossings[i + 1] });
                    }
                }
            }
            bool faceInPlane = loops.Count > 0;
            while (!faceInPlane && pieces.Count > 0)
            {
                List<Point> loop = pieces[0];
                pieces.RemoveAt(0);
                List<Point> next;
                while ((next = pieces.FirstOrDefault(p => Geo.CompareTwoPoints3D(p[0], loop.Last()) || Geo.CompareTwoPoints3D(p[1], loop.Last()))) != null)
                {
                    pieces.Remove(next);
                    loop.Add(Geo.CompareTwoPoints3D(next[0], loop.Last()) ? next[1] : next[0]);
                }
                if (Geo.CompareTwoPoints3D(loop[0], loop.Last()))
                {
                    loop.RemoveAt(loop.Count - 1);
                }
                if (loop.Count > 2)
                {
                    loops.Add(loop);
                }
            }
            return loops.OrderByDescending(loop => Normal(loop).GetLength()).ToList();
        }

        /// <summary>Newell's normal of a loop; its length is twice the loop's area.</summary>
        internal static Vector Normal(List<Point> loop)
        {
            Vector normal = new Vector();
            for (int i = 0; i < loop.Count; i++)
            {
                Point a = loop[i];
                Point b = loop[(i + 1) % loop.Count];
                normal.X += (a.Y - b.Y) * (a.Z + b.Z);
                normal.Y += (a.Z - b.Z) * (a.X + b.X);
                normal.Z += (a.X - b.X) * (a.Y + b.Y);
            }
            return normal;
        }

        /// <summary>The faces of the solid: for each face its loops of vertices (copies).</summary>
        private static List<List<List<Point>>> Faces(Solid solid)
        {
            List<List<List<Point>>> faces = new List<List<List<Point>>>();
            Tekla.Structures.Solid.FaceEnumerator faceEnumerator = solid.GetFaceEnumerator();
            while (faceEnumerator.MoveNext())
            {
                List<List<Point>> loops = new List<List<Point>>();
                Tekla.Structures.Solid.LoopEnumerator loopEnumerator = faceEnumerator.Current.GetLoopEnumerator();
                while (loopEnumerator.MoveNext())
                {
                    List<Point> vertices = new List<Point>();
                    Tekla.Structures.Solid.VertexEnumerator vertexEnumerator = loopEnumerator.Current.GetVertexEnumerator();
                    while (vertexEnumerator.MoveNext())
                    {
                        vertices.Add(new Point(vertexEnumerator.Current));
                    }
                    loops.Add(vertices);
                }
                faces.Add(loops);
            }
            return faces;
        }

        private static ArrayList ToArrayList(List<List<Point>> loops)
        {
            return new ArrayList(loops.Select(loop => new ArrayList(loop)).ToList());
        }

        private static LineSegment Flat(LineSegment segment)
        {
            return new LineSegment(Geo.Flat(segment.Point1), Geo.Flat(segment.Point2));
        }

        /// <summary>
        /// The crossing of the line or segment a1-a2 with the segment, see
        /// IntersectLineSegmentToLineSegment3D; endless makes a1-a2 an endless line.
        /// </summary>
        private static bool Cross(Point a1, Point a2, bool endless, LineSegment segment, ref List<Point> points)
        {
            points = new List<Point>();
            LineSegment a = new LineSegment(a1, a2);
            Func<Point, bool> onBoth = p => Compare.ZR(endless ? Distance.PointToLine(p, new Line(a)) : Distance.PointToLineSegment(p, a))
                && Compare.ZR(Distance.PointToLineSegment(p, segment));
            List<Point> ends = endless ? new List<Point> { segment.Point1, segment.Point2 } : new List<Point> { a1, a2, segment.Point1, segment.Point2 };
            LineSegment nearest = Intersection.LineToLine(new Line(a), new Line(segment));
            if (nearest == null)
            {
                // Parallel: the ends that lie on both are the ends of the shared stretch.
                foreach (Point end in ends.Where(onBoth))
                {
                    if (!points.Exists(p => Geo.CompareTwoPoints3D(p, end)))
                    {
                        points.Add(new Point(end));
                    }
                }
            }
            else if (onBoth(nearest.Point2))
            {
                points.Add(new Point(ends.FirstOrDefault(end => Geo.CompareTwoPoints3D(end, nearest.Point2)) ?? nearest.Point2));
            }
            return points.Count > 0;
        }
    }
}
