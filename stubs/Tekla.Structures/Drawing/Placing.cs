// Stand-in for the Tekla Structures API: where a drawing text or mark is placed; along a line it
// runs in the direction of the line.
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Drawing
{
    public abstract class PlacingBase
    {
    }

    public class PointPlacing : PlacingBase
    {
    }

    public class AlongLinePlacing : PlacingBase
    {
        public AlongLinePlacing(Point startPoint, Point endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        public Point StartPoint { get; set; }

        public Point EndPoint { get; set; }
    }
}
