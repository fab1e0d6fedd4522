// Stand-in for the Tekla Structures API: a line in a drawing view, stored with its end points
// and colour.
using System.Xml.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Drawing
{
    public class Line : OpenGraphicObject
    {
        public Line(ViewBase view, Point startPoint, Point endPoint)
            : this(view, startPoint, endPoint, new LineAttributes())
        {
        }

        public Line(ViewBase view, Point startPoint, Point endPoint, LineAttributes attributes)
            : base(view)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
            Attributes = attributes;
        }

        public LineAttributes Attributes { get; set; }

        public Point StartPoint { get; set; }

        public Point EndPoint { get; set; }

        /// <summary>
        /// Only the end points and line colour are stored here; the line type and arrowheads are
        /// dropped, whereas Tekla keeps them with the inserted line.
        /// </summary>
        internal override void Write(XElement element)
        {
            element.SetAttributeValue("start", Text(StartPoint));
            element.SetAttributeValue("end", Text(EndPoint));
            element.SetAttributeValue("color", Attributes.Line.Color);
        }

        public class LineAttributes : OpenGraphicObjectAttributes
        {
        }
    }
}
