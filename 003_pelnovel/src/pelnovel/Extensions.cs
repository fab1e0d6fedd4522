using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Geometry3d;

namespace pelnovel.Extensions
{
    public static class Extensions
    {
        /// <summary>The global coordinate system seen from the current work plane, for SetPlane.Begin.</summary>
        public static CoordinateSystem GetGlobal(Tekla.Structures.Model.Model model)
        {
            // Mapping the global origin and axes through this matrix gives the global system in
            // current-plane coordinates.
            Matrix toLocal = model.GetWorkPlaneHandler().GetCurrentTransformationPlane().TransformationMatrixToLocal;
            return SetPlane.Transform(toLocal, new Point(), new Vector(1, 0, 0), new Vector(0, 1, 0));
        }

        public static List<Point> ToPointList(this ArrayList list)
        {
            // Throws InvalidCastException if any element is not a Point.
            return list.Cast<Point>().ToList();
        }
    }
}
