// Stand-in for the Tekla Structures API: an affine transformation, rows 0-2 the axes, row 3 the
// translation (a point is a row vector: p' = p * R + t).
namespace Tekla.Structures.Geometry3d
{
    public class Matrix
    {
        private readonly double[,] values = new double[4, 3];

        public Matrix()
        {
            values[0, 0] = values[1, 1] = values[2, 2] = 1.0;
        }

        public double this[int row, int column]
        {
            get { return values[row, column]; }
            set { values[row, column] = value; }
        }

        public Point Transform(Point point)
        {
            var result = new Point();
            result.X = point.X * values[0, 0] + point.Y * values[1, 0] + point.Z * values[2, 0] + values[3, 0];
            result.Y = point.X * values[0, 1] + point.Y * values[1, 1] + point.Z * values[2, 1] + values[3, 1];
            result.Z = point.X * values[0, 2] + point.Y * values[1, 2] + point.Z * values[2, 2] + values[3, 2];
            return result;
        }

        /// <summary>Rotates a direction: the translation is left out.</summary>
        internal Vector TransformVector(Vector vector)
        {
            var moved = Transform(vector);
            var origin = Transform(new Point());
            return new Vector(moved - origin);
        }

        /// <summary>The first transformation, then the second.</summary>
        public static Matrix operator *(Matrix first, Matrix second)
        {
            var result = new Matrix();
            for (int row = 0; row < 4; row++)
            {
                for (int column = 0; column < 3; column++)
                {
                    double sum = row == 3 ? second[3, column] : 0.0;
                    for (int k = 0; k < 3; k++)
                    {
                        sum += first[row, k] * second[k, column];
                    }
                    result[row, column] = sum;
                }
            }
            return result;
        }
    }
}
