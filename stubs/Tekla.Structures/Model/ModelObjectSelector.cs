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
