/*
 * Holds a point projected onto a plane, keeps the unprojected input, and orders such points by
 * their projected position's distance to a default Point.
 */
using System;
using Tekla.Structures.Geometry3d;
using pelnovel;

internal class ProjectedPoint : Point, IComparable<ProjectedPoint>
{
    public ProjectedPoint(Tekla.Structures.Geometry3d.Point point, GeometricPlane Local_geometric_plane)
        : base(Projection.PointToPlane(point, Local_geometric_plane))
    {
        this.OriginalPoint = point;
    }

    public Point OriginalPoint { get; private set; }

    #region IComparable<ProjectedPoint> Members

    public int CompareTo(ProjectedPoint other)
    {
        // Equal distances compare as zero, whatever the points' direction.
        return (Geo.GetDistanceBeetveenTwoPoints3D(this, new Tekla.Structures.Geometry3d.Point()).CompareTo(
        Geo.GetDistanceBeetveenTwoPoints3D(other, new Tekla.Structures.Geometry3d.Point())));
    }

    #endregion
}
