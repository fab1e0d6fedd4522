// Stand-in for the Tekla Structures API: a drawing of the model (see DatabaseObject for the file).
using System.Xml.Linq;

namespace Tekla.Structures.Drawing
{
    public class Drawing : DatabaseObject
    {
        internal Drawing(XElement element)
        {
            Id = (int)element.Attribute("id");
            Read(element);
        }

        public string Mark { get; private set; }

        public ContainerView GetSheet()
        {
            return (ContainerView)DrawingObject.FromElement(Element);
        }

        internal override void Read(XElement element)
        {
            Mark = (string)element.Attribute("mark") ?? string.Empty;
        }
    }
}
