// Stand-in for the Tekla Structures API: the input of a custom component - objects, polygons and
// positions, in the order given. Points are taken in the work plane current when the component
// is inserted.
using System.Collections.Generic;
using System.Xml.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public class ComponentInput
    {
        private readonly List<object> items = new List<object>();

        public bool AddInputObject(ModelObject modelObject)
        {
            items.Add(modelObject);
            return true;
        }

        public bool AddInputPolygon(Polygon polygon)
        {
            items.Add(polygon);
            return true;
        }

        public bool AddOneInputPosition(Point point)
        {
            items.Add(new Point(point));
            return true;
        }

        internal bool IsEmpty
        {
            get { return items.Count == 0; }
        }

        /// <summary>Objects as &lt;Object id&gt;, polygons as &lt;Polygon&gt; of points, positions as &lt;Point&gt;.</summary>
        internal void Write(XElement element)
        {
            foreach (var item in items)
            {
                if (item is ModelObject)
                {
                    element.Add(new XElement("Object", new XAttribute("id", ((ModelObject)item).Identifier.ID)));
                }
                else if (item is Polygon)
                {
                    var polygon = new XElement("Polygon");
                    foreach (Point point in ((Polygon)item).Points)
                    {
                        ModelObject.WritePoint(polygon, point);
                    }
                    element.Add(polygon);
                }
                else
                {
                    ModelObject.WritePoint(element, (Point)item);
                }
            }
        }
    }
}
