/*
 * Projects a point onto a plane, keeps the input point, and orders instances by how far the
 * projected point lies from the coordinate origin.
 */
using System;
using Tekla.Structures;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using Tekla.Structures.Plugins;
using pelnovel;

internal class ProjectedPoint : Point, IComparable<ProjectedPoint>
{
    public Point OriginalPoint
    {
        get;
        private set;
    }

    public ProjectedPoint(Point a, GeometricPlane c) : base(Projection.PointToPlane(a, c))
    {
        OriginalPoint = a;
    }

    /// <summary>
    /// Distance is measured from the global origin, not from any point of the plane, so ascending
    /// sorts put projections nearest the origin first.
    /// </summary>
    public int CompareTo(ProjectedPoint other) { return Geo.GetDistanceBeetveenTwoPoints3D(this, new Point()).CompareTo(Geo.GetDistanceBeetveenTwoPoints3D(other, new Point())); }
}
