// Stand-in for the Tekla Structures API: an axis-aligned bounding box.
namespace Tekla.Structures.Geometry3d
{
    public class AABB
    {
        public Point MinPoint;
        public Point MaxPoint;

        public AABB(Point minPoint, Point maxPoint)
        {
            MinPoint = minPoint;
            MaxPoint = maxPoint;
        }

        public bool IsInside(Point point)
        {
            return point.X >= MinPoint.X && point.X <= MaxPoint.X && point.Y >= MinPoint.Y && point.Y <= MaxPoint.Y
                && point.Z >= MinPoint.Z && point.Z <= MaxPoint.Z;
        }

        public bool Collide(AABB other)
        {
            return MinPoint.X <= other.MaxPoint.X && MaxPoint.X >= other.MinPoint.X && MinPoint.Y <= other.MaxPoint.Y
                && MaxPoint.Y >= other.MinPoint.Y && MinPoint.Z <= other.MaxPoint.Z && MaxPoint.Z >= other.MinPoint.Z;
        }
    }
}
