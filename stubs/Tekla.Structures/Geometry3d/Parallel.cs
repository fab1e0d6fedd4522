// Stand-in for the Tekla Structures API: parallelism checks (real math).
namespace Tekla.Structures.Geometry3d
{
    public static class Parallel
    {
        private const double Tolerance = 1e-6;

        internal static bool VectorToVector(Vector a, Vector b)
        {
            return Vector.Cross(a.GetNormal(), b.GetNormal()).GetLength() < Tolerance;
        }

        public static bool LineToLine(Line a, Line b)
        {
            return VectorToVector(a.Direction, b.Direction);
        }

        public static bool LineSegmentToLineSegment(LineSegment a, LineSegment b)
        {
            return VectorToVector(new Vector(a.Point2 - a.Point1), new Vector(b.Point2 - b.Point1));
        }

        public static bool PlaneToPlane(GeometricPlane a, GeometricPlane b)
        {
            return VectorToVector(a.Normal, b.Normal);
        }
    }
}
