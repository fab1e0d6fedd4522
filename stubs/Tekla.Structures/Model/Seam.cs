// Stand-in for the Tekla Structures API: a seam of the host between two parts along two input
// positions; stored, not run (see BaseComponent).
using System.Linq;
using System.Xml.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public class Seam : ConnectiveComponent
    {
        private Point[] positions = new Point[0];

        public bool AutoPosition { get; set; }

        public bool SetInputPositions(Point startPoint, Point endPoint)
        {
            positions = new[] { new Point(startPoint), new Point(endPoint) };
            return true;
        }

        internal override void Read(XElement element)
        {
            base.Read(element);
            AutoPosition = (bool?)element.Attribute("autoPosition") ?? false;
            positions = element.Elements("Point").Select(ReadPoint).ToArray();
        }

        internal override void Write(XElement element)
        {
            base.Write(element);
            element.SetAttributeValue("autoPosition", AutoPosition);
            foreach (var position in positions)
            {
                WritePoint(element, position);
            }
        }
    }
}
