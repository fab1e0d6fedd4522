// Stand-in for the Tekla Structures API: the base of the host's components (connections, details,
// seams, custom components). The stand-in does not run a component: it stores the component in
// model.xml with its name, number, attribute file, attributes and input, so that what a program
// asks the host to create can be read back.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public abstract class BaseComponent : ModelObject
    {
        private readonly Dictionary<string, string> attributes = new Dictionary<string, string>();

        protected BaseComponent()
        {
            Name = string.Empty;
            AttributeFile = string.Empty;
        }

        public string Name { get; set; }

        public int Number { get; set; }

        /// <summary>The attribute file the component is created with (the host reads it when it runs the component).</summary>
        internal string AttributeFile { get; set; }

        public bool LoadAttributesFromFile(string filename)
        {
            AttributeFile = filename ?? string.Empty;
            return true;
        }

        public void SetAttribute(string attributeName, int value)
        {
            attributes[attributeName] = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        public void SetAttribute(string attributeName, double value)
        {
            attributes[attributeName] = ModelStore.Text(value);
        }

        internal override void Read(XElement element)
        {
            Name = (string)element.Attribute("name") ?? string.Empty;
            Number = (int?)element.Attribute("number") ?? -1;
            AttributeFile = (string)element.Attribute("attributeFile") ?? string.Empty;
            attributes.Clear();
            foreach (var attribute in element.Elements("Attribute"))
            {
                attributes[(string)attribute.Attribute("name")] = (string)attribute.Attribute("value");
            }
        }

        internal override void Write(XElement element)
        {
            element.SetAttributeValue("name", Name);
            element.SetAttributeValue("number", Number);
            element.SetAttributeValue("attributeFile", AttributeFile);
            foreach (var pair in attributes)
            {
                element.Add(new XElement("Attribute", new XAttribute("name", pair.Key), new XAttribute("value", pair.Value)));
            }
        }

        /// <summary>A direction, stored in global coordinates under the given element name.</summary>
        internal static void WriteVector(XElement element, string name, Vector vector)
        {
            var global = ToGlobal.TransformVector(vector);
            element.Add(new XElement(name, new XAttribute("x", ModelStore.Text(global.X)), new XAttribute("y", ModelStore.Text(global.Y)), new XAttribute("z", ModelStore.Text(global.Z))));
        }

        internal static Vector ReadVector(XElement element, string name)
        {
            var stored = element.Element(name);
            return stored == null ? new Vector() : ToLocal.TransformVector(new Vector(ModelStore.Number(stored, "x"), ModelStore.Number(stored, "y"), ModelStore.Number(stored, "z")));
        }
    }
}
