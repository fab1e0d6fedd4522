// Stand-in for the Tekla Structures API: the drawing editor of the open model. It answers from
// the drawings in model.xml (see DatabaseObject for the file).
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Model;

namespace Tekla.Structures.Drawing
{
    public class DrawingHandler
    {
        public bool GetConnectionStatus()
        {
            return ModelStore.IsOpen;
        }

        /// <summary>The drawing open in the editor (marked "active"), or null.</summary>
        public Drawing GetActiveDrawing()
        {
            return Drawings("active").FirstOrDefault();
        }

        public UI.DrawingObjectSelector GetDrawingObjectSelector()
        {
            return new UI.DrawingObjectSelector();
        }

        public DrawingSelector GetDrawingSelector()
        {
            return new DrawingSelector();
        }

        public UI.Picker GetPicker()
        {
            return new UI.Picker();
        }

        /// <summary>The drawings whose element has the flag set to true.</summary>
        internal static IEnumerable<Drawing> Drawings(string flag)
        {
            return ModelStore.Section("Drawings").Elements("Drawing").Where(e => (bool?)e.Attribute(flag) == true).Select(Drawing.FromElement).ToList();
        }
    }

    public class DrawingSelector
    {
        /// <summary>The drawings chosen in the drawing list (marked "selected").</summary>
        public DrawingEnumerator GetSelected()
        {
            return new DrawingEnumerator(DrawingHandler.Drawings("selected"));
        }
    }
}
