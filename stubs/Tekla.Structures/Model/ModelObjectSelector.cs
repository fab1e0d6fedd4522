// Stand-in for the Tekla Structures API: selecting model objects from the model file.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public class ModelObjectSelector
    {
        /// <summary>The objects whose body's box, in the current plane, meets the given box.</summary>
        public ModelObjectEnumerator GetObjectsByBoundingBox(Point minPoint, Point maxPoint)
        {
            var box = new AABB(minPoint, maxPoint);
            var objects = new List<ModelObject>();
            foreach (var modelObject in ModelObjectEnumerator.All())
            {
                var part = modelObject as Part;
                if (part != null)
                {
                    var solid = part.GetSolid();
                    if (box.Collide(new AABB(solid.MinimumPoint, solid.MaximumPoint)))
                    {
                        objects.Add(part);
                    }
                }
            }
            return new ModelObjectEnumerator(objects);
        }

        /// <summary>The objects that the filter expression matches, in the current plane.</summary>
        public ModelObjectEnumerator GetObjectsByFilter(Tekla.Structures.Filtering.FilterExpression filter)
        {
            return new ModelObjectEnumerator(ModelObjectEnumerator.All().Where(filter.Matches));
        }

        /// <summary>
        /// The parts that a selection filter of model.xml selects: &lt;Filters&gt;&lt;Filter name=".."
        /// names="A B" classes="1 3"/&gt;&lt;/Filters&gt;, a part whose name or class is listed. A filter
        /// the model does not hold selects nothing.
        /// </summary>
        public ModelObjectEnumerator GetObjectsByFilterName(string filterName)
        {
            var filter = ModelStore.Root.Element("Filters")?.Elements("Filter").FirstOrDefault(f => (string)f.Attribute("name") == filterName);
            var names = ((string)filter?.Attribute("names") ?? string.Empty).Split(' ');
            var classes = ((string)filter?.Attribute("classes") ?? string.Empty).Split(' ');
            return new ModelObjectEnumerator(ModelObjectEnumerator.All().OfType<Part>().Where(p => filter != null && (names.Contains(p.Name) || classes.Contains(p.Class))));
        }

        /// <summary>Every object of the model, in the current plane.</summary>
        public ModelObjectEnumerator GetAllObjects()
        {
            return new ModelObjectEnumerator(ModelObjectEnumerator.All());
        }
    }

    public class ModelObjectEnumerator : IEnumerator, IEnumerable
    {
        private readonly List<ModelObject> objects;
        private int index = -1;

        internal ModelObjectEnumerator(IEnumerable<ModelObject> objects)
        {
            this.objects = objects.ToList();
        }

        public ModelObject Current
        {
            get { return objects[index]; }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        public bool MoveNext()
        {
            return ++index < objects.Count;
        }

        /// <summary>The objects are always read in full; the flag only tells what the caller asked for.</summary>
        public bool SelectInstances { get; set; }

        public void Reset()
        {
            index = -1;
        }

        public int GetSize()
        {
            return objects.Count;
        }

        public IEnumerator GetEnumerator()
        {
            return this;
        }

        /// <summary>Every object of the model that the stand-in knows, in the current plane.</summary>
        internal static IEnumerable<ModelObject> All()
        {
            return ModelStore.Objects.Elements().Select(ModelObject.FromStore).Where(o => o != null).ToList();
        }
    }
}
