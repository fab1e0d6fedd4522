using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

namespace CS_Filigree_slabs_on_beams_Net_m079
{
    /// <summary>
    /// The outline of a part seen from above, in the current work plane.
    /// </summary>
    public static class BasePolygonCreator
    {
        public class BaseOutline
        {
            public List<Point> Contour;
        }

        /// <summary>
        /// One outline: the convex hull of the part's body in plan, counter-clockwise, at Z 0. No
        /// outline for a part without a body.
        /// </summary>
        public static List<BaseOutline> MakeBaseOutline(Part part)
        {
            var points = pelnovel.Intersect.GetPartFacesPoints(part, Solid.SolidCreationTypeEnum.NORMAL)
                .SelectMany(face => face).Select(p => new Point(p.X, p.Y)).OrderBy(p => p.X).ThenBy(p => p.Y).ToList();
            var hull = new List<Point>();
            // Monotone chain: the lower hull left to right, then the upper hull back.
            for (int pass = 0; pass < 2; pass++)
            {
                int start = hull.Count;
                foreach (var point in pass == 0 ? points : Enumerable.Reverse(points))
                {
                    while (hull.Count >= start + 2 && Vector.Cross(new Vector(hull[hull.Count - 1] - hull[hull.Count - 2]), new Vector(point - hull[hull.Count - 1])).Z <= 1e-9)
                        hull.RemoveAt(hull.Count - 1);
                    hull.Add(point);
                }
                hull.RemoveAt(hull.Count - 1);
            }
            var outlines = new List<BaseOutline>();
            if (hull.Count > 2)
                outlines.Add(new BaseOutline { Contour = hull });
            return outlines;
        }
    }
}
