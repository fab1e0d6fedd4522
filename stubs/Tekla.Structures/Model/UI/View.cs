// Stand-in for the Tekla Structures API: the model views, kept in model.xml as
//   <Views><View id="1" name="3D" filter="standard" selected="true"/></Views>
// Modify writes the view filter's name back to the view.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Tekla.Structures.Model.UI
{
    public class View
    {
        private readonly XElement element;

        internal View(XElement element)
        {
            this.element = element;
            ViewFilter = (string)element.Attribute("filter") ?? string.Empty;
        }

        public string ViewFilter { get; set; }

        /// <summary>
        /// Writes back only the view filter, the one property this stub keeps. The host's Modify
        /// applies all of the view's properties.
        /// </summary>
        public bool Modify()
        {
            element.SetAttributeValue("filter", ViewFilter);
            return true;
        }
    }

    public static class ViewHandler
    {
        /// <summary>The views marked selected="true".</summary>
        public static ModelViewEnumerator GetSelectedViews()
        {
            return new ModelViewEnumerator(Views().Where(e => (bool?)e.Attribute("selected") == true));
        }

        public static ModelViewEnumerator GetAllViews()
        {
            return new ModelViewEnumerator(Views());
        }

        private static IEnumerable<XElement> Views()
        {
            return ModelStore.Section("Views").Elements("View");
        }
    }

    public class ModelViewEnumerator
    {
        private readonly List<View> views;
        private int index = -1;

        internal ModelViewEnumerator(IEnumerable<XElement> elements)
        {
            views = elements.Select(e => new View(e)).ToList();
        }

        public int Count
        {
            get { return views.Count; }
        }

        public View Current
        {
            get { return views[index]; }
        }

        public bool MoveNext()
        {
            return ++index < views.Count;
        }
    }
}
