// Stand-in for the Tekla Structures API: distances (real math).
using System;

namespace Tekla.Structures.Geometry3d
{
    public static class Distance
    {
        public static double PointToPoint(Point a, Point b)
        {
            return Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y) + (a.Z - b.Z) * (a.Z - b.Z));
        }

        public static double PointToLine(Point point, Line line)
        {
            return PointToPoint(point, Projection.PointToLine(point, line));
        }

        public static double PointToLineSegment(Point point, LineSegment segment)
        {
            var direction = new Vector(segment.Point2 - segment.Point1);
            double lengthSquared = Vector.Dot(direction, direction);
            if (lengthSquared == 0.0)
            {
                return PointToPoint(point, segment.Point1);
            }
            double t = Vector.Dot(new Vector(point - segment.Point1), direction) / lengthSquared;
            t = Math.Max(0.0, Math.Min(1.0, t));
            return PointToPoint(point, segment.Point1 + direction * t);
        }

        public static double PointToPlane(Point point, GeometricPlane plane)
        {
            return Math.Abs(Vector.Dot(new Vector(point - plane.Origin), plane.GetNormal()));
        }
    }
}
