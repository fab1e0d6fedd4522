// Stand-in for the Tekla Structures API: a chamfer along the edge of its father part between two
// points. Stored with its ends (global), its chamfer sizes and its father; the stand-in does not
// take it out of the father's body.
using System.Linq;
using System.Xml.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public class EdgeChamfer : ModelObject
    {
        public EdgeChamfer()
            : this(new Point(), new Point())
        {
        }

        public EdgeChamfer(Point firstEnd, Point secondEnd)
        {
            FirstEnd = firstEnd;
            SecondEnd = secondEnd;
            Chamfer = new Chamfer { Type = Chamfer.ChamferTypeEnum.CHAMFER_LINE };
        }

        public Point FirstEnd { get; set; }

        public Point SecondEnd { get; set; }

        public Chamfer Chamfer { get; set; }

        public ModelObject Father { get; set; }

        internal override void Read(XElement element)
        {
            Father = FromStore(ModelStore.Find((int?)element.Attribute("father") ?? 0));
            var points = element.Elements("Point").ToList();
            FirstEnd = ReadPoint(points[0]);
            SecondEnd = ReadPoint(points[1]);
            Chamfer.Read(points[0]);
        }

        internal override void Write(XElement element)
        {
            element.SetAttributeValue("father", Father?.Identifier.ID);
            WritePoint(element, FirstEnd);
            WritePoint(element, SecondEnd);
            Chamfer.Write(element.Elements("Point").First());
        }
    }
}
