// Stand-in for the Tekla Structures API: a part along a polyline.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public class PolyBeam : Part
    {
        public enum PolyBeamTypeEnum
        {
            BEAM,
        }

        public PolyBeam()
        {
            Contour = new Contour();
        }

        public PolyBeam(PolyBeamTypeEnum type)
            : this()
        {
            Type = type;
        }

        public Contour Contour { get; set; }

        public PolyBeamTypeEnum Type { get; set; }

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

        public override CoordinateSystem GetCoordinateSystem()
        {
            var points = Contour.ContourPoints.Cast<Point>().ToList();
            var axisX = new Vector(points[1] - points[0]).GetNormal();
            var up = ToLocal.TransformVector(Beam.ProfileUp(ToGlobal.Transform(points[0]), ToGlobal.Transform(points[1]), Position));
            return new CoordinateSystem(new Point(points[0]), axisX, up);
        }

        /// <summary>One prism a segment of the polyline.</summary>
        internal override List<List<List<Point>>> CreateGlobalFaces()
        {
            var points = Contour.ContourPoints.Cast<Point>().Select(p => ToGlobal.Transform(p)).ToList();
            var faces = new List<List<List<Point>>>();
            // Each pair of consecutive contour points becomes a straight prism, so chamfers on the
            // contour points (arcs included) are not applied here, unlike Tekla, which rounds or
            // chamfers the polybeam at them.
            for (int i = 0; i + 1 < points.Count; i++)
            {
                faces.AddRange(Beam.Body(Profile.ProfileString, points[i], points[i + 1], Position));
            }
            return faces;
        }
    }
}
