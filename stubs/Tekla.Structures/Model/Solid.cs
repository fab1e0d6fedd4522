// Stand-in for the Tekla Structures API: the body of a part as planar faces, in the current plane.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Solid;

namespace Tekla.Structures.Model
{
    public class Solid
    {
        public enum SolidCreationTypeEnum
        {
            RAW,
            NORMAL,
            FITTED,
            PLANECUTTED,
            HIGH_ACCURACY,
        }

        internal readonly List<Face> Faces;

        internal Solid(List<List<List<Point>>> faces)
        {
            Faces = faces.Select(f => new Face(f)).ToList();
            var points = faces.SelectMany(f => f).SelectMany(l => l).ToList();
            if (points.Count > 0)
            {
                MinimumPoint = new Point(points.Min(p => p.X), points.Min(p => p.Y), points.Min(p => p.Z));
                MaximumPoint = new Point(points.Max(p => p.X), points.Max(p => p.Y), points.Max(p => p.Z));
            }
            else
            {
                MinimumPoint = new Point();
                MaximumPoint = new Point();
            }
        }

        private Point minimum;
        private Point maximum;

        /// <summary>A new point at each read, as the host gives: changing it leaves the solid as it is.</summary>
        public Point MinimumPoint
        {
            get { return new Point(minimum); }
            private set { minimum = value; }
        }

        public Point MaximumPoint
        {
            get { return new Point(maximum); }
            private set { maximum = value; }
        }

        public FaceEnumerator GetFaceEnumerator()
        {
            return new FaceEnumerator(Faces);
        }

        /// <summary>Points where the segment from point1 to point2 crosses the faces.</summary>
        public ArrayList Intersect(Point point1, Point point2)
        {
            var result = new ArrayList();
            foreach (var face in Faces)
            {
                var plane = new GeometricPlane(face.Loops[0].Vertices[0], face.Normal);
                var hit = Intersection.LineSegmentToPlane(new LineSegment(point1, point2), plane);
                if (hit != null && face.Contains(hit) && !result.Cast<Point>().Any(p => Point.AreEqual(p, hit)))
                {
                    result.Add(hit);
                }
            }
            var direction = new Vector(point2 - point1);
            var sorted = result.Cast<Point>().OrderBy(p => Vector.Dot(new Vector(p - point1), direction)).ToList();
            return new ArrayList(sorted);
        }

        public ArrayList Intersect(LineSegment segment)
        {
            return Intersect(segment.Point1, segment.Point2);
        }
    }
}
