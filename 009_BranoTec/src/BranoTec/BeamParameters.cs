using System;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Solid;

using Model = Tekla.Structures.Model.Model;
using Solid = Tekla.Structures.Model.Solid;

namespace BranoTec
{
    /// <summary>
    /// The report values of one part, kept as they are read (lengths in mm, areas in mm2, volume in
    /// mm3, weight in kg, angles in degrees).
    /// </summary>
    public class PartProperties
    {
        public string profile = "";
        public string material = "";
        public string finish = "";
        public string name = "";
        public string classAttr = "";
        public string phase = "";
        public string partPos = "";
        public string assemblyPos = "";
        public double lengthNetto;
        public double lengthGross;
        public double surface;
        public double volume;
        public double weight;
        public double faceAreaNetto;
        public double faceAreaGross;
        public double startAngle;
        public double endAngle;
        public int hasHoles;
        public int hasCuts;
    }

    /// <summary>
    /// One part of the report. Its body is measured in the part's own coordinate system, X along
    /// the part: the net length is the X extent, the gross length adds the cut width of the saw,
    /// the end angles are those of the end faces against a square cut. A cut by another part that
    /// stays within the length is a hole, one reaching an end is a cut.
    /// </summary>
    public class BeamParameters
    {
        /// <summary>Steel, in kg/mm3.</summary>
        private const double Density = 7.85e-6;

        public Part part;
        public PartProperties properties = new PartProperties();

        /// <summary>The loops of the body's faces in the part's coordinate system, for its views.</summary>
        public List<List<Point>> loops = new List<List<Point>>();

        public BeamParameters(Part part, Model model, int cutWidth, bool sawCut, bool byDetailTop, bool byDetailBottom)
        {
            this.part = part;
            properties.profile = part.Profile.ProfileString;
            properties.material = part.Material.MaterialString;
            properties.finish = part.Finish;
            properties.name = part.Name;
            part.GetReportProperty("CLASS_ATTR", ref properties.classAttr);
            part.GetReportProperty("PHASE", ref properties.phase);
            part.GetReportProperty("PART.PART_POS", ref properties.partPos);
            part.GetReportProperty("ASSEMBLY.ASSEMBLY_POS", ref properties.assemblyPos);

            pelnovel.SetPlane plane = new pelnovel.SetPlane(model);
            plane.Begin(part.GetCoordinateSystem());

            Solid solid = part.GetSolid();
            Measure(solid);
            properties.lengthNetto = solid.MaximumPoint.X - solid.MinimumPoint.X;
            properties.lengthGross = properties.lengthNetto + cutWidth;
            properties.weight = properties.volume * Density;

            foreach (BooleanPart boolean in part.GetBooleans())
            {
                if (boolean.Type != BooleanPart.BooleanTypeEnum.BOOLEAN_CUT || boolean.OperativePart == null)
                    continue;
                Solid cut = boolean.OperativePart.GetSolid();
                if (pelnovel.Compare.GT(cut.MinimumPoint.X, solid.MinimumPoint.X) && pelnovel.Compare.LT(cut.MaximumPoint.X, solid.MaximumPoint.X))
                    properties.hasHoles = 1;
                else
                    properties.hasCuts = 1;
            }
            plane.End();
        }

        /// <summary>
        /// Surface, volume, the largest face (net and as its bounding rectangle in its plane) and
        /// the end angles, from the faces of the body.
        /// </summary>
        private void Measure(Solid solid)
        {
            double startX = 0, endX = 0;
            FaceEnumerator faces = solid.GetFaceEnumerator();
            while (faces.MoveNext())
            {
                Face face = faces.Current;
                Vector newellSum = new Vector();
                List<Point> outer = null;
                LoopEnumerator faceLoops = face.GetLoopEnumerator();
                while (faceLoops.MoveNext())
                {
                    List<Point> points = new List<Point>();
                    VertexEnumerator vertices = faceLoops.Current.GetVertexEnumerator();
                    while (vertices.MoveNext())
                        points.Add(vertices.Current);
                    // Twice the loop's area along its normal (Newell); holes run the other way.
                    Vector newell = new Vector();
                    for (int i = 0; i < points.Count; i++)
                        newell += Vector.Cross(new Vector(points[i]), new Vector(points[(i + 1) % points.Count]));
                    properties.volume += Vector.Dot(newell, new Vector(points[0])) / 6;
                    newellSum += newell;
                    outer = outer ?? points;
                    loops.Add(points);
                }
                double area = newellSum.GetLength() / 2;
                properties.surface += area;
                Vector normal = face.Normal;
                if (area > properties.faceAreaNetto)
                {
                    properties.faceAreaNetto = area;
                    Vector u = Math.Abs(normal.X) < 0.999 ? new Vector(1, 0, 0) - normal * normal.X : new Vector(0, 1, 0);
                    Vector w = Vector.Cross(normal, u.GetNormal());
                    properties.faceAreaGross = Extent(outer, u.GetNormal()) * Extent(outer, w);
                }
                // The end faces: of the faces reaching the start or the end, those turned most
                // towards X.
                double towardsX = Math.Min(1, Math.Abs(normal.X));
                if (outer.Any(p => p.X < solid.MinimumPoint.X + 0.001) && towardsX > startX)
                {
                    startX = towardsX;
                    properties.startAngle = Math.Acos(towardsX) * 180 / Math.PI;
                }
                if (outer.Any(p => p.X > solid.MaximumPoint.X - 0.001) && towardsX > endX)
                {
                    endX = towardsX;
                    properties.endAngle = Math.Acos(towardsX) * 180 / Math.PI;
                }
            }
            properties.volume = Math.Abs(properties.volume);
        }

        private static double Extent(List<Point> points, Vector axis)
        {
            return points.Max(p => Vector.Dot(new Vector(p), axis)) - points.Min(p => Vector.Dot(new Vector(p), axis));
        }
    }
}
