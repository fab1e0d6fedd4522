// Stand-in for the Tekla Structures API: an endless plane through a point.
namespace Tekla.Structures.Geometry3d
{
    public class GeometricPlane
    {
        public Point Origin;
        public Vector Normal;

        public GeometricPlane()
        {
            Origin = new Point();
            Normal = new Vector(0, 0, 1);
        }

        public GeometricPlane(Point origin, Vector normal)
        {
            Origin = origin;
            Normal = normal;
        }

        public GeometricPlane(Point origin, Vector axisX, Vector axisY)
            : this(origin, Vector.Cross(axisX, axisY))
        {
        }

        public GeometricPlane(CoordinateSystem coordinateSystem)
            : this(coordinateSystem.Origin, coordinateSystem.AxisX, coordinateSystem.AxisY)
        {
        }

        public Vector GetNormal()
        {
            return Normal.GetNormal();
        }
    }
}
