// Stand-in for the Tekla Structures API: a line segment between two points.
namespace Tekla.Structures.Geometry3d
{
    public class LineSegment
    {
        public Point Point1;
        public Point Point2;

        public LineSegment()
        {
            Point1 = new Point();
            Point2 = new Point();
        }

        public LineSegment(Point point1, Point point2)
        {
            Point1 = point1;
            Point2 = point2;
        }

        public double Length()
        {
            return Distance.PointToPoint(Point1, Point2);
        }

        public Vector GetDirectionVector()
        {
            return new Vector(Point2 - Point1).GetNormal();
        }
    }
}
