// Stand-in for the Tekla Structures API: picking in the open drawing. The answers come from the
// pick queue of model.xml (see Model.ModelStore): <Object id="..."/> picks the drawing object with
// that id in the active drawing (a drawing part has the id of its model object), <Point view="..."
// x y z/> a point in that view of it; the prompt is printed. An empty queue, an answer of another
// kind or an id the drawing lacks is an interrupt.
using System;
using System.Linq;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

namespace Tekla.Structures.Drawing.UI
{
    public class Picker
    {
        internal Picker()
        {
        }

        public void PickObject(string prompt, out DrawingObject pickedObject, out ViewBase view)
        {
            Console.WriteLine(prompt);
            int id = (int)ModelStore.TakePick("Object").Attribute("id");
            var drawing = new DrawingHandler().GetActiveDrawing();
            pickedObject = drawing == null ? null : DrawingObject.FromElement(drawing.Element.Descendants().FirstOrDefault(e => (int?)e.Attribute("id") == id));
            if (pickedObject == null)
            {
                throw new ApplicationException("User interrupt");
            }
            view = pickedObject.GetView();
        }

        public void PickPoint(string prompt, out Point pickedPoint, out ViewBase view)
        {
            Console.WriteLine(prompt);
            var pick = ModelStore.TakePick("Point");
            int id = (int?)pick.Attribute("view") ?? 0;
            var drawing = new DrawingHandler().GetActiveDrawing();
            view = drawing == null ? null : DrawingObject.FromElement(drawing.Element.Descendants("View").FirstOrDefault(e => (int?)e.Attribute("id") == id)) as ViewBase;
            if (view == null)
            {
                throw new ApplicationException("User interrupt");
            }
            pickedPoint = new Point(ModelStore.Number(pick, "x"), ModelStore.Number(pick, "y"), ModelStore.Number(pick, "z"));
        }
    }
}
