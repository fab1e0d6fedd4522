// Stand-in for the Tekla Structures API: intersections (real math); null where there is none.
using System;

namespace Tekla.Structures.Geometry3d
{
    public static class Intersection
    {
        private const double Tolerance = 1e-9;

        public static Point LineToPlane(Line line, GeometricPlane plane)
        {
            var normal = plane.GetNormal();
            double denominator = Vector.Dot(line.Direction, normal);
            if (Math.Abs(denominator) < Tolerance * line.Direction.GetLength())
            {
                return null;
            }
            double t = Vector.Dot(new Vector(plane.Origin - line.Origin), normal) / denominator;
            return line.Origin + line.Direction * t;
        }

        public static Point LineSegmentToPlane(LineSegment segment, GeometricPlane plane)
        {
            var direction = new Vector(segment.Point2 - segment.Point1);
            var point = LineToPlane(new Line(segment.Point1, direction), plane);
            if (point == null)
            {
                return null;
            }
            double length = direction.GetLength();
            double along = Vector.Dot(new Vector(point - segment.Point1), direction) / length;
            return along >= -1e-6 && along <= length + 1e-6 ? point : null;
        }

        /// <summary>The shortest segment between two lines; null for parallel lines.</summary>
        public static LineSegment LineToLine(Line line1, Line line2)
        {
            var d1 = line1.Direction;
            var d2 = line2.Direction;
            var r = new Vector(line1.Origin - line2.Origin);
            double a = Vector.Dot(d1, d1);
            double b = Vector.Dot(d1, d2);
            double c = Vector.Dot(d2, d2);
            double d = Vector.Dot(d1, r);
            double e = Vector.Dot(d2, r);
            double denominator = a * c - b * b;
            if (Math.Abs(denominator) < Tolerance * a * c)
            {
                return null;
            }
            double s = (b * e - c * d) / denominator;
            double t = (a * e - b * d) / denominator;
            return new LineSegment(line1.Origin + d1 * s, line2.Origin + d2 * t);
        }

        public static Line PlaneToPlane(GeometricPlane plane1, GeometricPlane plane2)
        {
            var n1 = plane1.GetNormal();
            var n2 = plane2.GetNormal();
            var direction = Vector.Cross(n1, n2);
            if (direction.GetLength() < Tolerance)
            {
                return null;
            }
            // The point of the line nearest to plane1's origin.
            var inPlane1 = Vector.Cross(direction, n1);
            var point = LineToPlane(new Line(plane1.Origin, inPlane1), plane2);
            return new Line(point, direction.GetNormal());
        }
    }
}
