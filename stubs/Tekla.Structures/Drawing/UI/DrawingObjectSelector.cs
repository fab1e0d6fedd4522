// Stand-in for the Tekla Structures API: the objects selected in the open drawing, those of the
// active drawing marked selected="true" in model.xml (see DatabaseObject).
using System.Linq;

namespace Tekla.Structures.Drawing.UI
{
    public class DrawingObjectSelector
    {
        internal DrawingObjectSelector()
        {
        }

        public DrawingObjectEnumerator GetSelected()
        {
            var drawing = new DrawingHandler().GetActiveDrawing();
            return new DrawingObjectEnumerator(drawing == null ? Enumerable.Empty<DrawingObject>()
                : drawing.Element.Descendants().Where(e => (bool?)e.Attribute("selected") == true).Select(DrawingObject.FromElement).Where(o => o != null));
        }
    }
}
