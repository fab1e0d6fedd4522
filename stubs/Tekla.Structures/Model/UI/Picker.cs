// Stand-in for the Tekla Structures API: interactive picking. The answers come from the pick
// queue of model.xml in order (<Object id>, <Objects>, <Point>, <Points>); the prompt is printed.
// An empty queue, or an answer of another kind, throws as the host does when the user interrupts.
// A part pick answers only parts: a single pick of another object is refused the same way, and of a
// set only its parts are taken.
using System;
using System.Collections;
using System.Linq;
using System.Xml.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model.UI
{
    public class Picker
    {
        public enum PickObjectEnum
        {
            PICK_ONE_OBJECT,
            PICK_ONE_PART,
        }

        public enum PickObjectsEnum
        {
            PICK_N_OBJECTS,
            PICK_N_PARTS,
        }

        public enum PickPointEnum
        {
            PICK_TWO_POINTS,
            PICK_POLYGON,
        }

        public ModelObject PickObject(PickObjectEnum type)
        {
            return PickObject(type, string.Empty);
        }

        public ModelObject PickObject(PickObjectEnum type, string prompt)
        {
            Console.WriteLine(prompt);
            var modelObject = Find(ModelStore.TakePick("Object"));
            if (type == PickObjectEnum.PICK_ONE_PART && !(modelObject is Part))
            {
                throw new ApplicationException("User interrupt");
            }
            return modelObject;
        }

        public ModelObjectEnumerator PickObjects(PickObjectsEnum type, string prompt)
        {
            Console.WriteLine(prompt);
            var objects = ModelStore.TakePick("Objects").Elements("Object").Select(Find)
                .Where(modelObject => type != PickObjectsEnum.PICK_N_PARTS || modelObject is Part).ToList();
            return new ModelObjectEnumerator(objects);
        }

        public Point PickPoint(string prompt)
        {
            Console.WriteLine(prompt);
            return ModelObject.ReadPoint(ModelStore.TakePick("Point"));
        }

        public ArrayList PickPoints(PickPointEnum type)
        {
            return PickPoints(type, string.Empty);
        }

        public ArrayList PickPoints(PickPointEnum type, string prompt)
        {
            Console.WriteLine(prompt);
            return new ArrayList(ModelStore.TakePick("Points").Elements("Point").Select(ModelObject.ReadPoint).ToList());
        }

        private static ModelObject Find(XElement pick)
        {
            var modelObject = ModelObject.FromStore(ModelStore.Find((int)pick.Attribute("id")));
            if (modelObject == null)
            {
                throw new ApplicationException("User interrupt");
            }
            return modelObject;
        }
    }
}
