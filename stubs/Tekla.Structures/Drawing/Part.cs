// Stand-in for the Tekla Structures API: a model part as shown in a drawing view (an <Object>
// element of the view, see DatabaseObject).
using System.Xml.Linq;

namespace Tekla.Structures.Drawing
{
    public class Part : ModelObject
    {
        internal Part()
            : base(null)
        {
        }

        public Identifier ModelIdentifier { get; private set; }

        internal override void Read(XElement element)
        {
            ModelIdentifier = new Identifier((int)element.Attribute("id"));
        }
    }
}
