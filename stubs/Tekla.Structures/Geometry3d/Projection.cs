// Stand-in for the Tekla Structures API: projections (real math).
namespace Tekla.Structures.Geometry3d
{
    public static class Projection
    {
        public static Point PointToLine(Point point, Line line)
        {
            double lengthSquared = Vector.Dot(line.Direction, line.Direction);
            if (lengthSquared == 0.0)
            {
                return new Point(line.Origin);
            }
            double t = Vector.Dot(new Vector(point - line.Origin), line.Direction) / lengthSquared;
            return line.Origin + line.Direction * t;
        }

        public static Point PointToPlane(Point point, GeometricPlane plane)
        {
            var normal = plane.GetNormal();
            return point - normal * Vector.Dot(new Vector(point - plane.Origin), normal);
        }
    }
}
