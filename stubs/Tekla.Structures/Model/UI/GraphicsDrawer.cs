// Stand-in for the Tekla Structures API: temporary graphics in the model view. The stand-in has
// no view: each line, text or polygon is printed to the console.
using System;
using System.Collections;
using System.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model.UI
{
    public class GraphicsDrawer
    {
        public bool DrawLineSegment(Point point1, Point point2, Color color)
        {
            Console.WriteLine("view line " + point1 + " " + point2 + " " + color);
            return true;
        }

        public bool DrawText(Point location, string text, Color color)
        {
            Console.WriteLine("view text " + location + " \"" + text + "\" " + color);
            return true;
        }

        private bool DrawFilledPolygon(ArrayList points, Color color)
        {
            Console.WriteLine("view polygon " + string.Join(" ", points.Cast<Point>()) + " " + color);
            return true;
        }
    }
}
