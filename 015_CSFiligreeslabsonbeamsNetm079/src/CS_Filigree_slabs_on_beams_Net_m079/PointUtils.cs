using System;
using System.Collections.Generic;
using System.Linq;
using pelnovel;
using Tekla.Structures.Geometry3d;

namespace CS_Filigree_slabs_on_beams_Net_m079
{
    /// <summary>
    /// Orders, extents and reductions of the point lists of supports and slab outlines, in the
    /// current work plane (X along the supports, Y across them, Z up).
    /// </summary>
    public static class PointUtils
    {
        /// <summary>Compares the values in turn with Compare's tolerance; the first difference decides.</summary>
        private static int CompareValues(params double[] pairs)
        {
            for (int i = 0; i < pairs.Length; i += 2)
            {
                if (Compare.LT(pairs[i], pairs[i + 1]))
                    return -1;
                if (Compare.GT(pairs[i], pairs[i + 1]))
                    return 1;
            }
            return 0;
        }

        /// <summary>Along the supports: X, then Y, then Z.</summary>
        public static int SortC(Point a, Point b)
        {
            return CompareValues(a.X, b.X, a.Y, b.Y, a.Z, b.Z);
        }

        /// <summary>X, then Z.</summary>
        public static int SortByXXZ(Point a, Point b)
        {
            return CompareValues(a.X, b.X, a.Z, b.Z);
        }

        /// <summary>Section points from the top down (Z descending), then by Y.</summary>
        public static int ComparePointsPrimary(Point a, Point b)
        {
            return CompareValues(b.Z, a.Z, a.Y, b.Y);
        }

        /// <summary>By Y.</summary>
        public static int ComparePointsSecondary(Point a, Point b)
        {
            return CompareValues(a.Y, b.Y);
        }

        /// <summary>By X.</summary>
        public static int ComparePointsTertiary(Point a, Point b)
        {
            return CompareValues(a.X, b.X);
        }

        /// <summary>The extent of the points.</summary>
        public static Constants.PolygonProperties CreateComplexPolygon(List<Point> points)
        {
            var properties = new Constants.PolygonProperties
            {
                minX = double.MaxValue, minY = double.MaxValue, minZ = double.MaxValue,
                maxX = double.MinValue, maxY = double.MinValue, maxZ = double.MinValue
            };
            SlabGeometry.AddPolygon(points, ref properties, true);
            return properties;
        }

        /// <summary>
        /// Lowers minY and minZ to the smallest Y and Z of the points, raises maxZ to the largest Z
        /// and lowers zStart to the Z of the list's first point.
        /// </summary>
        public static void ProcessPointList(List<Point> points, ref double minY, ref double minZ, ref double maxZ, ref double zStart)
        {
            foreach (var point in points)
            {
                minY = Math.Min(minY, point.Y);
                minZ = Math.Min(minZ, point.Z);
                maxZ = Math.Max(maxZ, point.Z);
            }
            if (points.Count > 0)
                zStart = Math.Min(zStart, points[0].Z);
        }

        /// <summary>
        /// A section of more than four points reduced to four: the section point nearest to each
        /// corner of its extent in Y and Z, top left, top right, bottom right, bottom left.
        /// </summary>
        public static List<Point> FilletClosestPointToLine(List<Point> section)
        {
            double minY = section.Min(p => p.Y), maxY = section.Max(p => p.Y);
            double minZ = section.Min(p => p.Z), maxZ = section.Max(p => p.Z);
            var corners = new[] { new Point(0, minY, maxZ), new Point(0, maxY, maxZ), new Point(0, maxY, minZ), new Point(0, minY, minZ) };
            return corners.Select(c => section.OrderBy(p => Math.Pow(p.Y - c.Y, 2) + Math.Pow(p.Z - c.Z, 2)).First()).ToList();
        }

        /// <summary>True when every point has the Y of the first, so the list spans no area across Y.</summary>
        public static bool TestIfPointsAreInYPlane(List<Point> points)
        {
            return points.All(p => Compare.EQ(p.Y, points[0].Y));
        }

        /// <summary>Turns a four-point outline round, so that it runs the other way.</summary>
        public static void ReverseOrder(ref List<Point> points)
        {
            points.Reverse();
        }

        /// <summary>Drops points that coincide with the point before them.</summary>
        public static void RemoveConsecutiveDuplicates(ref List<Point> points)
        {
            GeometryUtils.RemoveConsecutiveDuplicates(ref points);
        }

        /// <summary>The points that do not lie past the column end x in the row direction.</summary>
        public static List<Point> PointsUpToX(List<Point> points, double x, bool reverse)
        {
            return points.Where(p => reverse ? Compare.GE(p.X, x) : Compare.LE(p.X, x)).ToList();
        }

        /// <summary>Starts the outline at its point of smallest X, of smallest Y among those.</summary>
        public static void RearrangeDesiredOrder(ref List<Point> points)
        {
            int start = 0;
            for (int i = 1; i < points.Count; i++)
            {
                if (CompareValues(points[i].X, points[start].X, points[i].Y, points[start].Y) < 0)
                    start = i;
            }
            points = points.Skip(start).Concat(points.Take(start)).ToList();
        }

        /// <summary>Makes the outline run clockwise, seen from +Z.</summary>
        public static void RearrangeDesiredOrderClockWise(ref List<Point> points)
        {
            if (!PolygonOperation.GetPolygonOrientation(points))
                points.Reverse();
        }
    }
}
