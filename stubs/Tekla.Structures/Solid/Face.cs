// Stand-in for the Tekla Structures API: faces, loops and vertices of a solid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Solid
{
    public class Face
    {
        internal readonly List<Loop> Loops;

        internal Face(List<List<Point>> loops)
        {
            Loops = loops.Select(l => new Loop(l)).ToList();
            Normal = Loops[0].Normal();
        }

        public Vector Normal { get; private set; }

        public LoopEnumerator GetLoopEnumerator()
        {
            return new LoopEnumerator(Loops);
        }

        /// <summary>True when a point of the face's plane lies inside the outer loop and in no hole.</summary>
        internal bool Contains(Point point)
        {
            if (!Loops[0].Contains(point, Normal))
            {
                return false;
            }
            return !Loops.Skip(1).Any(l => l.Contains(point, Normal) && !l.OnEdge(point));
        }
    }

    public class Loop
    {
        internal readonly List<Point> Vertices;

        internal Loop(List<Point> vertices)
        {
            Vertices = vertices;
        }

        public VertexEnumerator GetVertexEnumerator()
        {
            return new VertexEnumerator(Vertices);
        }

        internal Vector Normal()
        {
            return Normal(Vertices);
        }

        /// <summary>Newell's normal of a closed outline (right-hand rule), unit length.</summary>
        internal static Vector Normal(List<Point> points)
        {
            var normal = new Vector();
            for (int i = 0; i < points.Count; i++)
            {
                var a = points[i];
                var b = points[(i + 1) % points.Count];
                normal.X += (a.Y - b.Y) * (a.Z + b.Z);
                normal.Y += (a.Z - b.Z) * (a.X + b.X);
                normal.Z += (a.X - b.X) * (a.Y + b.Y);
            }
            return normal.GetNormal();
        }

        internal bool OnEdge(Point point)
        {
            for (int i = 0; i < Vertices.Count; i++)
            {
                if (Distance.PointToLineSegment(point, new LineSegment(Vertices[i], Vertices[(i + 1) % Vertices.Count])) < 1e-6)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Winding test in the loop's plane; a point on an edge counts as inside.</summary>
        internal bool Contains(Point point, Vector normal)
        {
            if (OnEdge(point))
            {
                return true;
            }
            var axisX = new Vector(Vertices[1] - Vertices[0]).GetNormal();
            var axisY = Vector.Cross(normal, axisX).GetNormal();
            Func<Point, double> u = p => Vector.Dot(new Vector(p - point), axisX);
            Func<Point, double> v = p => Vector.Dot(new Vector(p - point), axisY);
            bool inside = false;
            for (int i = 0, j = Vertices.Count - 1; i < Vertices.Count; j = i++)
            {
                double ui = u(Vertices[i]), vi = v(Vertices[i]), uj = u(Vertices[j]), vj = v(Vertices[j]);
                if ((vi > 0) != (vj > 0) && ui + (0 - vi) * (uj - ui) / (vj - vi) > 0)
                {
                    inside = !inside;
                }
            }
            return inside;
        }
    }

    public class FaceEnumerator : ItemEnumerator<Face>
    {
        internal FaceEnumerator(List<Face> items)
            : base(items)
        {
        }
    }

    public class LoopEnumerator : ItemEnumerator<Loop>
    {
        internal LoopEnumerator(List<Loop> items)
            : base(items)
        {
        }
    }

    public class VertexEnumerator : ItemEnumerator<Point>
    {
        internal VertexEnumerator(List<Point> items)
            : base(items)
        {
        }
    }

    public abstract class ItemEnumerator<T> : IEnumerator
    {
        private readonly List<T> items;
        private int index = -1;

        internal ItemEnumerator(List<T> items)
        {
            this.items = items;
        }

        public T Current
        {
            get { return items[index]; }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        public bool MoveNext()
        {
            return ++index < items.Count;
        }

        public void Reset()
        {
            index = -1;
        }
    }
}
