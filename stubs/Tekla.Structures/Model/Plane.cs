// Stand-in for the Tekla Structures API: the plane of a fitting or a cut plane, given by its
// origin and two axes in the current work plane.
using System.Xml.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public class Plane
    {
        public Plane()
        {
            Origin = new Point();
            AxisX = new Vector(1, 0, 0);
            AxisY = new Vector(0, 1, 0);
        }

        public Point Origin { get; set; }

        public Vector AxisX { get; set; }

        public Vector AxisY { get; set; }

        /// <summary>The origin as a point, the axes as &lt;AxisX&gt; and &lt;AxisY&gt;, in global coordinates.</summary>
        internal void Write(XElement element)
        {
            ModelObject.WritePoint(element, Origin);
            BaseComponent.WriteVector(element, "AxisX", AxisX);
            BaseComponent.WriteVector(element, "AxisY", AxisY);
        }

        internal static Plane Read(XElement element)
        {
            return new Plane { Origin = ModelObject.ReadPoint(element.Element("Point")), AxisX = BaseComponent.ReadVector(element, "AxisX"), AxisY = BaseComponent.ReadVector(element, "AxisY") };
        }
    }
}
