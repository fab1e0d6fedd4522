// Stand-in for the Tekla Structures API: a list of points that outlines an area.
using System.Collections;

namespace Tekla.Structures.Model
{
    public class Polygon
    {
        public Polygon()
        {
            Points = new ArrayList();
        }

        public ArrayList Points { get; set; }
    }
}
