// Stand-in for the Tekla Structures API: a work plane, given in global coordinates.
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public class TransformationPlane
    {
        public TransformationPlane()
            : this(new CoordinateSystem())
        {
        }

        public TransformationPlane(CoordinateSystem coordinateSystem)
        {
            var system = new CoordinateSystem(new Point(coordinateSystem.Origin), new Vector(coordinateSystem.AxisX), new Vector(coordinateSystem.AxisY));
            TransformationMatrixToLocal = MatrixFactory.ToCoordinateSystem(system);
            TransformationMatrixToGlobal = MatrixFactory.FromCoordinateSystem(system);
        }

        public TransformationPlane(Point origin, Vector axisX, Vector axisY)
            : this(new CoordinateSystem(origin, axisX, axisY))
        {
        }

        public Matrix TransformationMatrixToGlobal { get; private set; }

        public Matrix TransformationMatrixToLocal { get; private set; }
    }
}
