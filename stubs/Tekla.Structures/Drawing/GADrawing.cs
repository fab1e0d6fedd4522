// Stand-in for the Tekla Structures API: a general arrangement drawing (type="GADrawing" in
// model.xml, see DatabaseObject).
using System.Xml.Linq;

namespace Tekla.Structures.Drawing
{
    public class GADrawing : Drawing
    {
        internal GADrawing(XElement element)
            : base(element)
        {
        }
    }
}
