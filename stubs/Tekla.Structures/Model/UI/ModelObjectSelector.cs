// Stand-in for the Tekla Structures API: the objects selected in the model view, kept in the
// <Selection> of model.xml.
using System.Collections;
using System.Linq;
using System.Xml.Linq;

namespace Tekla.Structures.Model.UI
{
    public class ModelObjectSelector
    {
        public ModelObjectEnumerator GetSelectedObjects()
        {
            var objects = ModelStore.Section("Selection").Elements("Object")
                .Select(e => ModelObject.FromStore(ModelStore.Find((int)e.Attribute("id"))))
                .Where(o => o != null);
            return new ModelObjectEnumerator(objects);
        }

        public bool Select(ArrayList objects)
        {
            var selection = ModelStore.Section("Selection");
            selection.RemoveNodes();
            foreach (ModelObject modelObject in objects)
            {
                selection.Add(new XElement("Object", new XAttribute("id", modelObject.Identifier.ID)));
            }
            return true;
        }
    }
}
