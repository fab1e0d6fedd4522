// Stand-in for the Tekla Structures API: a vector in 3D (real math).
using System;

namespace Tekla.Structures.Geometry3d
{
    public class Vector : Point
    {
        public Vector()
        {
        }

        public Vector(double x, double y, double z)
            : base(x, y, z)
        {
        }

        public Vector(Point point)
            : base(point)
        {
        }

        public double GetLength()
        {
            return Math.Sqrt(X * X + Y * Y + Z * Z);
        }

        /// <summary>Scales the vector to unit length in place and returns the new length.</summary>
        public double Normalize()
        {
            return Normalize(1.0);
        }

        public double Normalize(double newLength)
        {
            double length = GetLength();
            if (length > 0.0)
            {
                X *= newLength / length;
                Y *= newLength / length;
                Z *= newLength / length;
                return newLength;
            }
            return 0.0;
        }

        public Vector GetNormal()
        {
            var normal = new Vector(this);
            normal.Normalize();
            return normal;
        }

        public double Dot(Vector other)
        {
            return Dot(this, other);
        }

        public static double Dot(Vector a, Vector b)
        {
            return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        }

        public Vector Cross(Vector other)
        {
            return Cross(this, other);
        }

        public static Vector Cross(Vector a, Vector b)
        {
            return new Vector(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        /// <summary>Angle in radians, 0 to pi.</summary>
        public double GetAngleBetween(Vector other)
        {
            double lengths = GetLength() * other.GetLength();
            if (lengths == 0.0)
            {
                return 0.0;
            }
            double cos = Dot(this, other) / lengths;
            return Math.Acos(Math.Max(-1.0, Math.Min(1.0, cos)));
        }

        public static Vector operator +(Vector a, Vector b)
        {
            return new Vector(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Vector operator -(Vector a, Vector b)
        {
            return new Vector(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static Vector operator *(Vector a, double factor)
        {
            return new Vector(a.X * factor, a.Y * factor, a.Z * factor);
        }

        public static Vector operator *(double factor, Vector a)
        {
            return a * factor;
        }

        public static Vector operator /(Vector a, double divisor)
        {
            return new Vector(a.X / divisor, a.Y / divisor, a.Z / divisor);
        }
    }
}
