// Stand-in for the Tekla Structures API: a custom component of the host, by name or number, with
// its input; stored, not run (see BaseComponent), so it creates no parts of its own. Inserting one
// without input fails as in the host.
using System.Xml.Linq;

namespace Tekla.Structures.Model
{
    public class Component : BaseComponent
    {
        private ComponentInput input;

        public Component()
        {
        }

        public Component(ComponentInput componentInput)
        {
            input = componentInput;
        }

        public bool SetComponentInput(ComponentInput componentInput)
        {
            input = componentInput;
            return true;
        }

        public override bool Insert()
        {
            return input != null && !input.IsEmpty && base.Insert();
        }

        internal override void Write(XElement element)
        {
            base.Write(element);
            var stored = new XElement("Input");
            input?.Write(stored);
            element.Add(stored);
        }
    }
}
