// Stand-in for the Tekla Structures API: walks the components of the catalog.
using System.Collections.Generic;

namespace Tekla.Structures.Catalogs
{
    public class ComponentItemEnumerator
    {
        private readonly List<ComponentItem> items;
        private int index = -1;

        internal ComponentItemEnumerator(List<ComponentItem> items)
        {
            this.items = items;
        }

        public ComponentItem Current
        {
            get { return items[index]; }
        }

        public bool MoveNext()
        {
            return ++index < items.Count;
        }

        public int GetSize()
        {
            return items.Count;
        }
    }
}
