// Stand-in for the Tekla Structures API: a plate from its outline and thickness.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public class ContourPlate : Part
    {
        public ContourPlate()
        {
            Contour = new Contour();
        }

        public Contour Contour { get; set; }

        public void AddContourPoint(ContourPoint point)
        {
            Contour.AddContourPoint(point);
        }

        internal override void Read(XElement element)
        {
            base.Read(element);
            Contour.Read(element);
        }

        internal override void Write(XElement element)
        {
            base.Write(element);
            Contour.Write(element);
        }

        /// <summary>
        /// Origin at the first outline point, X towards the second, Y in the outline's plane; in
        /// the current plane (an inserted plate is read again, as the host asks the model).
        /// </summary>
        public override CoordinateSystem GetCoordinateSystem()
        {
            var stored = Stored<ContourPlate>();
            var points = stored.Contour.ContourPoints.Cast<Point>().ToList();
            var normal = Tekla.Structures.Solid.Loop.Normal(points);
            var axisX = new Vector(points[1] - points[0]).GetNormal();
            return new CoordinateSystem(new Point(points[0]), axisX, Vector.Cross(normal, axisX).GetNormal());
        }

        /// <summary>The outline extruded by the thickness: MIDDLE centred, FRONT on the normal's side, BEHIND on the other.</summary>
        internal override List<List<List<Point>>> CreateGlobalFaces()
        {
            var outline = Contour.ContourPoints.Cast<Point>().Select(p => ToGlobal.Transform(p)).ToList();
            var normal = Tekla.Structures.Solid.Loop.Normal(outline);
            double thickness = ProfileShape.PlateThickness(Profile.ProfileString);
            double from = Position.Depth == Position.DepthEnum.FRONT ? 0 : Position.Depth == Position.DepthEnum.BEHIND ? -thickness : -thickness / 2;
            from += Position.DepthOffset;
            var bottom = outline.Select(p => p + normal * from).ToList();
            var top = outline.Select(p => p + normal * (from + thickness)).ToList();
            var faces = new List<List<List<Point>>>
            {
                new List<List<Point>> { Enumerable.Reverse(bottom).ToList() },
                new List<List<Point>> { top },
            };
            for (int i = 0; i < outline.Count; i++)
            {
                int j = (i + 1) % outline.Count;
                faces.Add(new List<List<Point>> { new List<Point> { bottom[i], bottom[j], top[j], top[i] } });
            }
            return faces;
        }
    }
}
