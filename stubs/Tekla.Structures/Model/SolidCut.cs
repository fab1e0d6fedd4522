// Stand-in for the Tekla Structures host: a cut (BooleanPart BOOLEAN_CUT) taken out of a part's
// body. Each face of the body loses the part of it that lies inside the cutter, and each face of
// the cutter keeps the part of it that lies inside the body, as a face of the body turned the
// other way. The 2D work in a face's plane is done by the Clipper2 package. A cutter face lying
// in a face of the body counts as outside, so cutters reach past the faces they open.
using System;
using System.Collections.Generic;
using System.Linq;
using Clipper2Lib;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    internal static class SolidCut
    {
        private const double Tolerance = 1e-6;

        /// <summary>The faces (loops of points, outer loop first) of the body without the cutter's body.</summary>
        internal static List<List<List<Point>>> Cut(List<List<List<Point>>> body, List<List<List<Point>>> cutter)
        {
            var faces = body.SelectMany(face => Clip(face, cutter, ClipType.Difference, false)).ToList();
            faces.AddRange(cutter.SelectMany(face => Clip(face, body, ClipType.Intersection, true)));
            return faces;
        }

        /// <summary>The face combined with the section of the other body in the face's plane.</summary>
        private static List<List<List<Point>>> Clip(List<List<Point>> face, List<List<List<Point>>> other, ClipType type, bool turned)
        {
            var origin = face[0][0];
            var normal = new Tekla.Structures.Solid.Loop(face[0]).Normal() * (turned ? -1 : 1);
            var u = new Vector(face[0].First(p => Distance.PointToPoint(p, origin) > Tolerance) - origin).GetNormal();
            var v = Vector.Cross(normal, u).GetNormal();
            Func<Point, PointD> flat = p => new PointD(Vector.Dot(new Vector(p - origin), u), Vector.Dot(new Vector(p - origin), v));
            var section = Section(other, origin, normal, flat);
            if (section.Count == 0)
            {
                return type == ClipType.Difference ? new List<List<List<Point>>> { face } : new List<List<List<Point>>>();
            }
            var clipper = new ClipperD(6);
            clipper.AddSubject(new PathsD(face.Select(loop => new PathD(loop.Select(flat)))));
            clipper.AddClip(section);
            var tree = new PolyTreeD();
            clipper.Execute(type, FillRule.EvenOdd, tree);
            var faces = new List<List<List<Point>>>();
            Func<PathD, bool, List<Point>> to3d = (path, outer) =>
            {
                // Kept to the decimals of the 2D work, so that corners read as the model gives them.
                var points = path.Select(p => origin + u * p.x + v * p.y).Select(p => new Point(Math.Round(p.X, 6), Math.Round(p.Y, 6), Math.Round(p.Z, 6))).ToList();
                return Clipper.IsPositive(path) == outer ? points : Enumerable.Reverse(points).ToList();
            };
            var outers = new Queue<PolyPathD>(Enumerable.Range(0, tree.Count).Select(i => tree[i]));
            while (outers.Count > 0)
            {
                var outer = outers.Dequeue();
                var loops = new List<List<Point>> { to3d(outer.Polygon, true) };
                for (int i = 0; i < outer.Count; i++)
                {
                    var hole = outer[i];
                    loops.Add(to3d(hole.Polygon, false));
                    for (int j = 0; j < hole.Count; j++)
                    {
                        outers.Enqueue(hole[j]);
                    }
                }
                faces.Add(loops);
            }
            return faces;
        }

        /// <summary>
        /// The loops where the plane cuts the body, flat in the plane. Each edge from
        /// a vertex on or below the plane to one above it crosses the plane; along the line where a
        /// face meets the plane the crossings pair up into pieces, which join into loops.
        /// </summary>
        private static PathsD Section(List<List<List<Point>>> body, Point origin, Vector normal, Func<Point, PointD> flat)
        {
            Func<Point, double> side = p => Vector.Dot(new Vector(p - origin), normal);
            var pieces = new List<PointD[]>();
            foreach (var face in body)
            {
                var along = Vector.Cross(normal, new Tekla.Structures.Solid.Loop(face[0]).Normal());
                if (along.GetLength() < Tolerance)
                {
                    continue;
                }
                var crossings = new List<Point>();
                foreach (var loop in face)
                {
                    for (int i = 0; i < loop.Count; i++)
                    {
                        var a = loop[i];
                        var b = loop[(i + 1) % loop.Count];
                        if (side(a) > Tolerance != side(b) > Tolerance)
                        {
                            crossings.Add(a + (b - a) * (side(a) / (side(a) - side(b))));
                        }
                    }
                }
                crossings = crossings.OrderBy(p => Vector.Dot(new Vector(p - origin), along)).ToList();
                for (int i = 0; i + 1 < crossings.Count; i += 2)
                {
                    if (Distance.PointToPoint(crossings[i], crossings[i + 1]) > Tolerance)
                    {
                        pieces.Add(new[] { flat(crossings[i]), flat(crossings[i + 1]) });
                    }
                }
            }
            Func<PointD, PointD, bool> same = (a, b) => Math.Abs(a.x - b.x) < Tolerance && Math.Abs(a.y - b.y) < Tolerance;
            var loops = new PathsD();
            while (pieces.Count > 0)
            {
                var loop = new PathD(pieces[0]);
                pieces.RemoveAt(0);
                int next;
                while ((next = pieces.FindIndex(p => same(p[0], loop.Last()) || same(p[1], loop.Last()))) >= 0)
                {
                    loop.Add(same(pieces[next][0], loop.Last()) ? pieces[next][1] : pieces[next][0]);
                    pieces.RemoveAt(next);
                }
                if (same(loop[0], loop.Last()))
                {
                    loop.RemoveAt(loop.Count - 1);
                }
                if (loop.Count > 2)
                {
                    loops.Add(loop);
                }
            }
            return loops;
        }
    }
}
