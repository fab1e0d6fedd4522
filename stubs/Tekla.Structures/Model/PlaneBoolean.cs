// Stand-in for the Tekla Structures API: what a cut plane and a fitting share - a plane acting on
// its father part. Stored with its plane and father; the stand-in does not apply it to the
// father's body.
using System.Xml.Linq;

namespace Tekla.Structures.Model
{
    public abstract class PlaneBoolean : ModelObject
    {
        protected PlaneBoolean()
        {
            Plane = new Plane();
        }

        public Plane Plane { get; set; }

        public ModelObject Father { get; set; }

        internal override void Read(XElement element)
        {
            Father = FromStore(ModelStore.Find((int?)element.Attribute("father") ?? 0));
            Plane = Plane.Read(element);
        }

        internal override void Write(XElement element)
        {
            element.SetAttributeValue("father", Father?.Identifier.ID);
            Plane.Write(element);
        }
    }
}
