// Stand-in for the Tekla Structures API: the enumerators of drawings and drawing objects.
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Solid;

namespace Tekla.Structures.Drawing
{
    public class DrawingObjectEnumerator : ItemEnumerator<DrawingObject>
    {
        internal DrawingObjectEnumerator(IEnumerable<DrawingObject> items)
            : base(items.ToList())
        {
        }

        /// <summary>The objects are always read in full; the flag only tells what the caller asked for.</summary>
        public bool SelectInstances { get; set; }
    }

    public class DrawingEnumerator : ItemEnumerator<Drawing>
    {
        internal DrawingEnumerator(IEnumerable<Drawing> items)
            : base(items.ToList())
        {
        }
    }
}
