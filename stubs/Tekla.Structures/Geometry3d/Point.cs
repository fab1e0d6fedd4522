// Stand-in for the Tekla Structures API: a point in 3D (real math, compares by value).
using System;
using System.Globalization;

namespace Tekla.Structures.Geometry3d
{
    public class Point
    {
        public const double EPSILON_SQUARED = 1e-6;

        public double X;
        public double Y;
        public double Z;

        public Point()
        {
        }

        public Point(double x, double y)
            : this(x, y, 0.0)
        {
        }

        public Point(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Point(Point point)
            : this(point.X, point.Y, point.Z)
        {
        }

        public void Translate(double x, double y, double z)
        {
            X += x;
            Y += y;
            Z += z;
        }

        public static bool AreEqual(Point a, Point b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (a is null || b is null)
            {
                return false;
            }
            return (a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y) + (a.Z - b.Z) * (a.Z - b.Z) < EPSILON_SQUARED;
        }

        /// <summary>Points closer than the tolerance of AreEqual are equal.</summary>
        public override bool Equals(object obj)
        {
            return AreEqual(this, obj as Point);
        }

        /// <summary>The same for all points, as equal points need not have equal coordinates.</summary>
        public override int GetHashCode()
        {
            return 0;
        }

        public static bool operator ==(Point a, Point b)
        {
            return a is null ? b is null : a.Equals(b);
        }

        public static bool operator !=(Point a, Point b)
        {
            return !(a == b);
        }

        public static Point operator +(Point a, Point b)
        {
            return new Point(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Point operator -(Point a, Point b)
        {
            return new Point(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static Point operator *(Point a, double factor)
        {
            return new Point(a.X * factor, a.Y * factor, a.Z * factor);
        }

        public static Point operator *(double factor, Point a)
        {
            return a * factor;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.000}, {1:0.000}, {2:0.000})", X, Y, Z);
        }
    }
}
