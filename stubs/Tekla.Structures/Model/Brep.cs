// Stand-in for the Tekla Structures API: an item, a part whose body is a shape from the host's
// shape catalog, placed along a line. The stand-in has no shape catalog: the body is the prism of
// the shape name read as a profile (a name without numbers gives a 1 x 1 section).
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public class Brep : Part
    {
        public Brep()
        {
            StartPoint = new Point();
            EndPoint = new Point();
        }

        public Point StartPoint { get; set; }

        public Point EndPoint { get; set; }

        internal override void Read(XElement element)
        {
            base.Read(element);
            var points = element.Elements("Point").ToList();
            StartPoint = ReadPoint(points[0]);
            EndPoint = ReadPoint(points[1]);
        }

        internal override void Write(XElement element)
        {
            base.Write(element);
            WritePoint(element, StartPoint);
            WritePoint(element, EndPoint);
        }

        internal override List<List<List<Point>>> CreateGlobalFaces()
        {
            return Beam.Body(Profile.ProfileString, ToGlobal.Transform(StartPoint), ToGlobal.Transform(EndPoint), Position);
        }
    }
}
