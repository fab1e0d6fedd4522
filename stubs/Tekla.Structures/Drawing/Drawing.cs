// Stand-in for the Tekla Structures API: a drawing of the model (see DatabaseObject for the file).
using System.Xml.Linq;
using Tekla.Structures.Model;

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

        /// <summary>The drawing of the element, of the kind its "type" names.</summary>
        internal static Drawing FromElement(XElement element)
        {
            switch ((string)element.Attribute("type"))
            {
                case "GADrawing":
                    return new GADrawing(element);
                case "CastUnitDrawing":
                    return new CastUnitDrawing(element);
                case "AssemblyDrawing":
                    return new AssemblyDrawing(element);
                default:
                    return new Drawing(element);
            }
        }

        /// <summary>Writes the drawing's objects with the model.</summary>
        public bool CommitChanges()
        {
            ModelStore.Save();
            return true;
        }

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
