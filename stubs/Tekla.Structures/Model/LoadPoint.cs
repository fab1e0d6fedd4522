// Stand-in for the Tekla Structures API: a point load - force P and moment at a position, in the
// current work plane; stored in model.xml in global coordinates.
using System.Xml.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public class LoadPoint : Load
    {
        public Point Position { get; set; } = new Point();

        public Vector P { get; set; } = new Vector();

        public Vector Moment { get; set; } = new Vector();

        internal override void Read(XElement element)
        {
            base.Read(element);
            Position = ReadPoint(element.Element("Point"));
            P = BaseComponent.ReadVector(element, "P");
            Moment = BaseComponent.ReadVector(element, "Moment");
        }

        internal override void Write(XElement element)
        {
            base.Write(element);
            WritePoint(element, Position);
            BaseComponent.WriteVector(element, "P", P);
            BaseComponent.WriteVector(element, "Moment", Moment);
        }
    }
}
