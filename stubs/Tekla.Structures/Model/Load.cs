// Stand-in for the Tekla Structures API: what the loads share - the part the load is bound to
// (father), how it is spread to the parts in its bounding box, and its primary axis. Stored in
// model.xml with the load; the stand-in does no analysis.
using System.Xml.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public abstract class Load : ModelObject
    {
        public enum LoadPartNamesEnum
        {
            LOAD_PART_NAMES_INCLUDE,
        }

        public enum LoadSpanningEnum
        {
            LOAD_SPANNING_DOUBLE,
        }

        public Identifier FatherId { get; set; } = new Identifier();

        public bool AutomaticPrimaryAxisWeight { get; set; }

        public double BoundingBoxDx { get; set; }

        public double BoundingBoxDy { get; set; }

        public double BoundingBoxDz { get; set; }

        public double LoadDispersionAngle { get; set; }

        public LoadPartNamesEnum PartNames { get; set; }

        public Vector PrimaryAxisDirection { get; set; } = new Vector();

        public LoadSpanningEnum Spanning { get; set; }

        public double Weight { get; set; }

        public bool CreateFixedSupportConditionsAutomatically { get; set; }

        internal override void Read(XElement element)
        {
            PlainProperties.Read(this, element);
            FatherId = new Identifier((int?)element.Attribute("father") ?? 0);
            PrimaryAxisDirection = BaseComponent.ReadVector(element, "PrimaryAxisDirection");
        }

        internal override void Write(XElement element)
        {
            PlainProperties.Write(this, element);
            element.SetAttributeValue("father", FatherId?.ID);
            BaseComponent.WriteVector(element, "PrimaryAxisDirection", PrimaryAxisDirection);
        }
    }
}
