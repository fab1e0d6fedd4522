// Stand-in for the Tekla Structures API: a straight part between two points.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public class Beam : Part
    {
        public enum BeamTypeEnum
        {
            BEAM,
            PANEL,
            STRIP_FOOTING,
            PAD_FOOTING,
            COLUMN,
        }

        public Beam()
        {
            StartPoint = new Point();
            EndPoint = new Point();
        }

        public Beam(Point startPoint, Point endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        public Beam(BeamTypeEnum type)
            : this()
        {
            Type = type;
        }

        public Point StartPoint { get; set; }

        public Point EndPoint { get; set; }

        public BeamTypeEnum Type { get; set; }

        internal override void Read(XElement element)
        {
            base.Read(element);
            Type = (BeamTypeEnum)Enum.Parse(typeof(BeamTypeEnum), (string)element.Attribute("type") ?? "BEAM");
            var points = element.Elements("Point").ToList();
            StartPoint = ReadPoint(points[0]);
            EndPoint = ReadPoint(points[1]);
        }

        internal override void Write(XElement element)
        {
            base.Write(element);
            element.SetAttributeValue("type", Type);
            WritePoint(element, StartPoint);
            WritePoint(element, EndPoint);
        }

        /// <summary>
        /// Origin at the start point, X along the part, Y the up direction of the profile after
        /// its rotation; in the current plane (an inserted beam is read again, as the host asks
        /// the model).
        /// </summary>
        public override CoordinateSystem GetCoordinateSystem()
        {
            var beam = Stored<Beam>();
            var axisX = new Vector(beam.EndPoint - beam.StartPoint).GetNormal();
            var up = ToLocal.TransformVector(ProfileUp(ToGlobal.Transform(beam.StartPoint), ToGlobal.Transform(beam.EndPoint), beam.Position));
            return new CoordinateSystem(new Point(beam.StartPoint), axisX, up);
        }

        internal override List<List<List<Point>>> CreateGlobalFaces()
        {
            var start = ToGlobal.Transform(StartPoint);
            var end = ToGlobal.Transform(EndPoint);
            return Body(Profile.ProfileString, start, end, Position);
        }

        /// <summary>
        /// The depth direction of a part line: global Z made perpendicular to the line (global X
        /// for a vertical line). The plane direction is across the line, to its left.
        /// </summary>
        internal static void Axes(Point start, Point end, out Vector depth, out Vector plane)
        {
            var axisX = new Vector(end - start).GetNormal();
            var reference = Math.Abs(axisX.Z) > 0.999999 ? new Vector(1, 0, 0) : new Vector(0, 0, 1);
            depth = (reference - axisX * Vector.Dot(reference, axisX)).GetNormal();
            plane = Vector.Cross(depth, axisX).GetNormal();
        }

        /// <summary>Up direction of the profile: the depth direction turned by the rotation.</summary>
        internal static Vector ProfileUp(Point start, Point end, Position position)
        {
            Vector depth, plane;
            Axes(start, end, out depth, out plane);
            double angle = (int)position.Rotation * Math.PI / 2 + position.RotationOffset * Math.PI / 180;
            return (depth * Math.Cos(angle) + plane * Math.Sin(angle)).GetNormal();
        }

        /// <summary>The prism of a profile along a part line, placed by the position.</summary>
        internal static List<List<List<Point>>> Body(string profile, Point start, Point end, Position position)
        {
            Vector depth, plane;
            Axes(start, end, out depth, out plane);
            var up = ProfileUp(start, end, position);
            var section = ProfileShape.Section(profile);
            var side = Vector.Cross(up, new Vector(end - start)).GetNormal();
            var outline = section[0].Select(p => side * p.X + up * p.Y).ToList();
            double minPlane = outline.Min(v => Vector.Dot(v, plane)), maxPlane = outline.Max(v => Vector.Dot(v, plane));
            double minDepth = outline.Min(v => Vector.Dot(v, depth)), maxDepth = outline.Max(v => Vector.Dot(v, depth));
            double shiftPlane = position.Plane == Position.PlaneEnum.LEFT ? -minPlane : position.Plane == Position.PlaneEnum.RIGHT ? -maxPlane : 0;
            double shiftDepth = position.Depth == Position.DepthEnum.FRONT ? -minDepth : position.Depth == Position.DepthEnum.BEHIND ? -maxDepth : 0;
            var shift = plane * (shiftPlane + position.PlaneOffset) + depth * (shiftDepth + position.DepthOffset);
            return ProfileShape.Prism(section, start + shift, end + shift, up);
        }
    }
}
