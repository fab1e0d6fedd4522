// Stand-in for the Tekla Structures API: a line in a drawing view.
using System.Xml.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Drawing
{
    public class Line : DrawingObject
    {
        public Line(ViewBase view, Point startPoint, Point endPoint)
            : base(view)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        public Point StartPoint { get; set; }

        public Point EndPoint { get; set; }

        internal override void Write(XElement element)
        {
            element.SetAttributeValue("start", Text(StartPoint));
            element.SetAttributeValue("end", Text(EndPoint));
        }
    }
}
