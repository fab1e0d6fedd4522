// Stand-in for the Tekla Structures API: the elements of composed drawing texts, such as the
// value, prefix and postfix of a dimension.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Tekla.Structures.Drawing
{
    public abstract class ElementBase
    {
    }

    public class TextElement : ElementBase
    {
        public TextElement(string value)
        {
            Value = value;
        }

        public string Value { get; set; }
    }

    public class ContainerElement : ElementBase, IEnumerable
    {
        private readonly List<ElementBase> elements = new List<ElementBase>();

        internal void Add(ElementBase element)
        {
            elements.Add(element);
        }

        public IEnumerator GetEnumerator()
        {
            return elements.GetEnumerator();
        }

        /// <summary>The text with the drawing's formatting codes: its plain text between two "\T" marks.</summary>
        public string GetUnformattedString()
        {
            return "\\T" + string.Concat(elements.OfType<TextElement>().Select(e => e.Value)) + "\\T";
        }
    }
}
