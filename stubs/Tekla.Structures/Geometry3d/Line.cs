// Stand-in for the Tekla Structures API: an endless line through a point.
namespace Tekla.Structures.Geometry3d
{
    public class Line
    {
        public Point Origin;
        public Vector Direction;

        public Line()
        {
            Origin = new Point();
            Direction = new Vector(1, 0, 0);
        }

        public Line(Point point1, Point point2)
        {
            Origin = new Point(point1);
            Direction = new Vector(point2 - point1);
        }

        public Line(Point origin, Vector direction)
        {
            Origin = new Point(origin);
            Direction = new Vector(direction);
        }

        public Line(LineSegment segment)
            : this(segment.Point1, segment.Point2)
        {
        }
    }
}
