// Stand-in for the Tekla Structures API: a detail of the host on a primary part at a reference
// point; stored, not run (see BaseComponent).
using System.Linq;
using System.Xml.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public class Detail : ConnectiveComponent
    {
        private Point referencePoint;

        public bool SetReferencePoint(Point point)
        {
            referencePoint = new Point(point);
            return true;
        }

        internal override void Read(XElement element)
        {
            base.Read(element);
            var point = element.Element("Point");
            referencePoint = point == null ? null : ReadPoint(point);
        }

        internal override void Write(XElement element)
        {
            base.Write(element);
            if (referencePoint != null)
            {
                WritePoint(element, referencePoint);
            }
        }
    }
}
