// Stand-in for the Tekla Structures API: a cut or addition of a part by another part. The
// operative part is stored as a copy inside the boolean, so it may be deleted afterwards.
using System;
using System.Linq;
using System.Xml.Linq;

namespace Tekla.Structures.Model
{
    public class BooleanPart : ModelObject
    {
        public enum BooleanTypeEnum
        {
            BOOLEAN_CUT,
            BOOLEAN_ADD,
        }

        /// <summary>The class that marks a part made only to serve as a boolean's operative part.</summary>
        public const string BooleanOperativeClassName = "BlOpCl";

        public ModelObject Father { get; set; }

        public BooleanTypeEnum Type { get; set; }

        public Part OperativePart { get; set; }

        public bool SetOperativePart(Part part)
        {
            OperativePart = part;
            return true;
        }

        internal override void Read(XElement element)
        {
            Father = FromStore(ModelStore.Find((int?)element.Attribute("father") ?? 0));
            Type = (BooleanTypeEnum)Enum.Parse(typeof(BooleanTypeEnum), (string)element.Attribute("type") ?? "BOOLEAN_CUT");
            OperativePart = FromStore(element.Elements().FirstOrDefault(e => e.Name.LocalName != "Uda")) as Part;
        }

        internal override void Write(XElement element)
        {
            element.SetAttributeValue("father", Father?.Identifier.ID);
            element.SetAttributeValue("type", Type);
            if (OperativePart != null)
            {
                var operative = new XElement(OperativePart.TypeName, new XAttribute("id", OperativePart.Identifier.ID));
                OperativePart.Write(operative);
                element.Add(operative);
            }
        }
    }
}
