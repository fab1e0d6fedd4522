// Stand-in for the Tekla Structures API: construction lines and points.
using System.Linq;
using System.Xml.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public class ControlLine : ModelObject
    {
        public ControlLine()
        {
            Line = new LineSegment();
        }

        public ControlLine(LineSegment line, bool isMagnetic)
        {
            Line = line;
            IsMagnetic = isMagnetic;
        }

        public LineSegment Line { get; set; }

        public bool IsMagnetic { get; set; }

        internal override void Read(XElement element)
        {
            var points = element.Elements("Point").ToList();
            Line = new LineSegment(ReadPoint(points[0]), ReadPoint(points[1]));
            IsMagnetic = (bool?)element.Attribute("magnetic") ?? false;
        }

        internal override void Write(XElement element)
        {
            element.SetAttributeValue("magnetic", IsMagnetic);
            WritePoint(element, Line.Point1);
            WritePoint(element, Line.Point2);
        }
    }

    public class ControlPoint : ModelObject
    {
        public ControlPoint()
        {
            Point = new Point();
        }

        public Point Point { get; set; }

        internal override void Read(XElement element)
        {
            Point = ReadPoint(element.Element("Point"));
        }

        internal override void Write(XElement element)
        {
            WritePoint(element, Point);
        }
    }
}
