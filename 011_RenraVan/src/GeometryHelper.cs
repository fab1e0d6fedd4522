using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using pelnovel;
using Model = Tekla.Structures.Model.Model;
using View = Tekla.Structures.Drawing.View;

/// <summary>
/// Outlines of parts and tests on directions and points for the dimensioning. Outlines are read
/// from the part's body in the current work plane.
/// </summary>
internal static class GeometryHelper
{
    /// <summary>
    /// The outline of the part seen along the Y axis of the current plane, in that plane, at the
    /// middle of the part's extent along Y. It starts at the corner of least X (then least Z) and
    /// runs counter-clockwise in X and Z, so that its first edge runs along X, as the side rectangle
    /// of the dimensioning does. Empty when the body gives no area.
    /// </summary>
    public static Polygon SideOutline(Part part, Model model)
    {
        return Outline(part, new Vector(0, 1, 0)) ?? new Polygon();
    }

    /// <summary>
    /// The outline of the part seen along the view's Z axis (as the view shows it), in the current
    /// plane; null when the part shows no area in the view.
    /// </summary>
    public static Polygon ViewOutline(Part part, Model model, View view)
    {
        Matrix toLocal = model.GetWorkPlaneHandler().GetCurrentTransformationPlane().TransformationMatrixToLocal;
        CoordinateSystem system = view.DisplayCoordinateSystem;
        Vector viewZ = Vector.Cross(system.AxisX, system.AxisY);
        return Outline(part, new Vector(toLocal.Transform(system.Origin + viewZ) - toLocal.Transform(system.Origin)));
    }

    /// <summary>True when the lines of the two vectors make an angle below 45 degrees.</summary>
    public static bool IsWithin45Degrees(Vector vector1, Vector vector2)
    {
        return Compare.GT(Math.Abs(vector1.Dot(vector2)), vector1.Cross(vector2).GetLength());
    }

    /// <summary>True when the lines of the two vectors are parallel, in either orientation.</summary>
    public static bool IsParallelEitherWay(Vector vector1, Vector vector2)
    {
        return IsParallel(vector1, vector2) || IsParallel(vector1 * -1.0, vector2);
    }

    /// <summary>True when the vectors point the same way within the line angle tolerance.</summary>
    public static bool IsParallel(Vector vector1, Vector vector2)
    {
        return Compare.LE(vector1.GetAngleBetween(vector2) * pelnovel.Constants.RAD_TO_DEG, RenraVan.Constants.lineAngleTollerance);
    }

    /// <summary>True when the unit vectors of the two are equal within Compare's tolerance.</summary>
    public static bool IsSameDirection(Vector vector1, Vector vector2)
    {
        return ArePointsEqual(vector1.GetNormal(), vector2.GetNormal());
    }

    public static bool ArePointsEqual(Point point1, Point point2)
    {
        return Geo.CompareTwoPoints3D(point1, point2);
    }

    /// <summary>The point of least X, then least Y; index gets its position.</summary>
    public static Point FindMin(Polygon polygon, ref int index)
    {
        for (int i = 1; i < polygon.Points.Count; i++)
        {
            if (IsBefore(polygon.Points[i] as Point, polygon.Points[index] as Point))
            {
                index = i;
            }
        }
        return polygon.Points[index] as Point;
    }

    /// <summary>The point of greatest X, then greatest Y.</summary>
    public static Point FindMax(Polygon polygon)
    {
        return polygon.Points.Cast<Point>().Aggregate((max, point) => IsBefore(max, point) ? point : max);
    }

    private static bool IsBefore(Point point1, Point point2)
    {
        return Compare.LT(point1.X, point2.X) || (Compare.EQ(point1.X, point2.X) && Compare.LT(point1.Y, point2.Y));
    }

    /// <summary>
    /// The section of the body across the direction at the middle of its extent along it, its
    /// concave corners kept: the outline only, without points on a straight edge, from the corner
    /// of least U (then least W) counter-clockwise; null when it has less than three corners.
    /// </summary>
    private static Polygon Outline(Part part, Vector direction)
    {
        direction.Normalize();
        Vector axisU = Compare.ZR(direction.Cross(new Vector(1, 0, 0)).GetLength()) ? new Vector(0, 0, -direction.X) : new Vector(1, 0, 0) - direction * direction.X;
        axisU.Normalize();
        Vector axisW = axisU.Cross(direction);

        Solid solid = part.GetSolid();
        List<Point> vertices = new List<Point>();
        Tekla.Structures.Solid.FaceEnumerator faces = solid.GetFaceEnumerator();
        while (faces.MoveNext())
        {
            Tekla.Structures.Solid.LoopEnumerator loops = faces.Current.GetLoopEnumerator();
            while (loops.MoveNext())
            {
                Tekla.Structures.Solid.VertexEnumerator corners = loops.Current.GetVertexEnumerator();
                while (corners.MoveNext())
                {
                    vertices.Add(corners.Current);
                }
            }
        }
        if (vertices.Count == 0)
        {
            return null;
        }
        double middle = (vertices.Max(p => direction.Dot(new Vector(p))) + vertices.Min(p => direction.Dot(new Vector(p)))) / 2;
        Point center = new Point(direction * middle);
        ArrayList sections = Intersect.IntersectAllFaces(solid, center, center + axisU, center + axisW);
        if (sections.Count == 0)
        {
            return null;
        }

        List<Point> section = ((ArrayList)sections[0]).Cast<Point>().ToList();
        List<Point> outline = section.Where((point, i) => !Compare.ZR(Turn(section[(i + section.Count - 1) % section.Count], point, section[(i + 1) % section.Count], axisU, axisW))).ToList();
        if (outline.Count < 3)
        {
            return null;
        }
        if (outline.Select((point, i) => Turn(center, point, outline[(i + 1) % outline.Count], axisU, axisW)).Sum() < 0)
        {
            outline.Reverse();
        }
        Point first = outline.OrderBy(p => Math.Round(axisU.Dot(new Vector(p)), 3)).ThenBy(p => Math.Round(axisW.Dot(new Vector(p)), 3)).First();
        int firstIndex = outline.IndexOf(first);

        Polygon polygon = new Polygon();
        for (int i = 0; i < outline.Count; i++)
        {
            polygon.Points.Add(new Point(outline[(firstIndex + i) % outline.Count]));
        }
        return polygon;
    }

    /// <summary>Positive when a, b, c turn counter-clockwise in the U, W coordinates.</summary>
    private static double Turn(Point a, Point b, Point c, Vector axisU, Vector axisW)
    {
        Vector ab = new Vector(b - a), ac = new Vector(c - a);
        return axisU.Dot(ab) * axisW.Dot(ac) - axisW.Dot(ab) * axisU.Dot(ac);
    }
}
