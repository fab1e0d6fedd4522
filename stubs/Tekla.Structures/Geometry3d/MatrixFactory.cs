// Stand-in for the Tekla Structures API: matrices between the current and a local system.
namespace Tekla.Structures.Geometry3d
{
    public static class MatrixFactory
    {
        /// <summary>Converts points of the current system into the given one.</summary>
        public static Matrix ToCoordinateSystem(CoordinateSystem coordinateSystem)
        {
            Vector x, y, z;
            Axes(coordinateSystem, out x, out y, out z);
            var matrix = new Matrix();
            Vector[] axes = { x, y, z };
            for (int column = 0; column < 3; column++)
            {
                matrix[0, column] = axes[column].X;
                matrix[1, column] = axes[column].Y;
                matrix[2, column] = axes[column].Z;
                matrix[3, column] = -Vector.Dot(new Vector(coordinateSystem.Origin), axes[column]);
            }
            return matrix;
        }

        /// <summary>Converts points of the given system into the current one.</summary>
        public static Matrix FromCoordinateSystem(CoordinateSystem coordinateSystem)
        {
            Vector x, y, z;
            Axes(coordinateSystem, out x, out y, out z);
            var matrix = new Matrix();
            Vector[] axes = { x, y, z };
            for (int row = 0; row < 3; row++)
            {
                matrix[row, 0] = axes[row].X;
                matrix[row, 1] = axes[row].Y;
                matrix[row, 2] = axes[row].Z;
            }
            matrix[3, 0] = coordinateSystem.Origin.X;
            matrix[3, 1] = coordinateSystem.Origin.Y;
            matrix[3, 2] = coordinateSystem.Origin.Z;
            return matrix;
        }

        /// <summary>Orthonormal axes: X as given, Y made perpendicular to X in the XY plane.</summary>
        internal static void Axes(CoordinateSystem coordinateSystem, out Vector x, out Vector y, out Vector z)
        {
            x = coordinateSystem.AxisX.GetNormal();
            z = Vector.Cross(coordinateSystem.AxisX, coordinateSystem.AxisY).GetNormal();
            y = Vector.Cross(z, x).GetNormal();
        }
    }
}
