// Stand-in for the Tekla Structures API: a weld between two parts.
using System.Xml.Linq;

namespace Tekla.Structures.Model
{
    public class Weld : BaseWeld
    {
        public ModelObject MainObject { get; set; }

        public ModelObject SecondaryObject { get; set; }

        public double SizeAbove { get; set; }

        public double SizeBelow { get; set; }

        internal override void Read(XElement element)
        {
            base.Read(element);
            MainObject = FromStore(ModelStore.Find((int?)element.Attribute("main") ?? 0));
            SecondaryObject = FromStore(ModelStore.Find((int?)element.Attribute("secondary") ?? 0));
            SizeAbove = ModelStore.Number(element, "sizeAbove");
            SizeBelow = ModelStore.Number(element, "sizeBelow");
        }

        internal override void Write(XElement element)
        {
            base.Write(element);
            element.SetAttributeValue("main", MainObject?.Identifier.ID);
            element.SetAttributeValue("secondary", SecondaryObject?.Identifier.ID);
            element.SetAttributeValue("sizeAbove", ModelStore.Text(SizeAbove));
            element.SetAttributeValue("sizeBelow", ModelStore.Text(SizeBelow));
        }
    }
}
