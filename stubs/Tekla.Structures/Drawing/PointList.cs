// Stand-in for the Tekla Structures API: the points of a drawing dimension set, in view
// coordinates. Contains compares points by value.
using System.Collections;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Drawing
{
    public class PointList : CollectionBase
    {
        public Point this[int index]
        {
            get { return (Point)List[index]; }
            set { List[index] = value; }
        }

        public int Add(Point point)
        {
            return List.Add(point);
        }

        public bool Contains(Point point)
        {
            return List.Contains(point);
        }
    }
}
