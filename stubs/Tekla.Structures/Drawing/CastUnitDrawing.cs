// Stand-in for the Tekla Structures API: the drawings of one cast unit (type="CastUnitDrawing") and
// of one assembly (type="AssemblyDrawing") in model.xml (see DatabaseObject).
using System.Xml.Linq;

namespace Tekla.Structures.Drawing
{
    public class CastUnitDrawing : Drawing
    {
        internal CastUnitDrawing(XElement element)
            : base(element)
        {
        }
    }

    public class AssemblyDrawing : Drawing
    {
        internal AssemblyDrawing(XElement element)
            : base(element)
        {
        }
    }
}
