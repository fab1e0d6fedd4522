/*
 * Static helpers and constants for the roof generator; the class keeps no state of its own. The
 * enums and integer constants give names to modes, limits and layout values. The geometry methods
 * compare points within the tolerance of Compare and build coordinate systems and planes from the
 * first three points of a polygon. Other methods test polygon orientation, remove collinear points
 * and average points, and check for a side index in a semicolon-separated list.
 * RemovePointsOnLine, RemoveAllPointsOnLine and JoinLists change the list they are given instead
 * of returning a copy.
 */
using System;
using System.Linq;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Plugins;
using System.Collections.Generic;
using pelnovel;

namespace CS_Roof_generator_Net_m072
{
	public class Tools
	{
		public enum RoofType
		{
			HipRoof = 0,
			FlatRoof = 1
		}

		/// <summary>
		/// Members have no explicit values, so they number from 0 (SplitOuterCorners) to 4 (None).
		/// </summary>
		public enum CornerType
		{
			SplitOuterCorners,
			JoinOuterCorners,
			SplitInnerCorners,
			JoinInnerCorners,
			None,
		}

		/// <summary>
		/// Takes its value, 0, from the enum so the two stay in step.
		/// </summary>
		public const int HipRoof = (int)(RoofType.HipRoof);
		public const int WIDTH = 740;
        public const int HEIGHT = 500;
        public const int XOFFSET = 50;
        public const int YOFFSET = 20;
        public const int LAST = 999;
        public const int COORDMAXLENGTH = 50;
        public const int MAXIMUMSIDE = 20;
        public const int AllHeightsSame = 1;

        public const int DepthTypeMiddle = 0;
        public const int DepthTypeFront  = 1;
        public const int DepthTypeBehind = 2;

        /// <summary>
        /// Integer codes for what the generator creates, from 0 to 4.
        /// </summary>
        public const int CreatePlate             = 0;         // 0
        public const int CreateConstrLines        = 1;        // 1
        public const int CreatePlatesAndConstrLines   = 2;    // 2
        public const int CreateLines              = 3;        // 3
        public const int CreatePlatesAndLines         = 4;    // 4             

        public const int STRING           = 0;
        public const int INTEGER          = 1;
        public const int DOUBLE           = 2;

        public const int NoLimits         = 0;
        public const int ExactLimit       = 1;
        public const int MaxHeightLimit   = 2;

        /// <summary>
        /// Take their values from CornerType, which gives 0 for splitting and 1 for joining outer
        /// corners.
        /// </summary>
        public const int SplitCorners = (int)(CornerType.SplitOuterCorners);
        public const int JoinCorners = (int)(CornerType.JoinOuterCorners);

        /// <summary>
        /// Plain integers that do not follow CornerType: the enum members with the same names have
        /// the values 2 and 3, while these are 1 and 0.
        /// </summary>
        public const int SplitInnerCorners = 1;
        public const int JoinInnerCorners = 0;

        public const double MaximumHeight = 20000;
        
        // Function gets two points in 3D and return true if they are same
        // else return false
        public static bool PointsAreSame(Point point1, Point point2)
        {
            // Checks Z, then Y, then X, each within Compare's tolerance, and returns false as soon
            // as one axis differs.
            if(Compare.EQ(point1.Z, point2.Z))
            {
                if(Compare.EQ(point1.Y, point2.Y))
                {
                    return Compare.EQ(point1.X, point2.X);
                }
            }
            return false;
        }
        
        /// <summary>
        /// The origin is points[0] and the X axis points toward points[1]. The Y axis comes from
        /// Geo.GetNormalVectorInPlane applied to that axis and the vector to points[2]. With fewer
        /// than three points the default CoordinateSystem is returned.
        /// </summary>
        public static CoordinateSystem GetCoordinateSystemFromPolygon(List<Point> points)
        {
            CoordinateSystem retValue = new CoordinateSystem();

            if (points.Count > 2)
            {
                Vector xaxis = new Vector(points[1] - points[0]);
                Vector yaxis = Geo.GetNormalVectorInPlane(xaxis, new Vector(points[2] - points[0]));
                retValue = new CoordinateSystem(points[0], xaxis, yaxis);
            }
            return retValue;
        }

        // Returns a coordinate system from the point list whose z-axis points up (z > 0)
        public static CoordinateSystem GetCoordFromPointListPlus(List<Point> points)
        {
            // The plane's normal shows which way the first three points turn and so decides which
            // branch builds the system.
            GeometricPlane planeXY = GetPlaneFromPointList(points);

            CoordinateSystem cs3 = new CoordinateSystem();

            if (Compare.GT(planeXY.Normal.Z, 0))
            {
                cs3 = GetCoordinateSystemFromPolygon(points);
            }
            else  // Coordinate changed in order point z-axe was up
            {
                // Moves the origin to points[1] and reverses the X axis, building the system from
                // the same three points in the opposite order. This branch indexes points[2], so
                // the list must hold at least three points.
                Vector xaxis = new Vector(points[0] - points[1]);  // x-axe = destination - home

                Vector yaxis = Geo.GetNormalVectorInPlane(xaxis, new Vector(points[2] - points[1]));

                cs3 = new CoordinateSystem(points[1], xaxis, yaxis);
            }
            return cs3;
        }

        public static GeometricPlane GetPlaneFromPointList(List<Point> points)
        {
            GeometricPlane planeXY = new GeometricPlane();

            // With fewer than three points the default GeometricPlane is returned.
            if (points.Count > 2)
            {
                // x-axe = destination - home
                Vector xaxis = new Vector(points[1] - points[0]);  

                Vector yaxis = Geo.GetNormalVectorInPlane(xaxis, new Vector(points[2] - points[0]));

                planeXY = new GeometricPlane(points[0], xaxis, yaxis);
            }
            return planeXY;
        }

        /// <summary>
        /// Takes the minimum X, Y and Z separately, so the origin is a bounding-box corner that
        /// need not be one of the points. For example, (5,1,0) and (2,4,3) give (2,1,0). The axes
        /// are parallel to global X and Y. An empty list leaves the origin at Double.MaxValue.
        /// </summary>
        public static CoordinateSystem GetCoordFromPointListMinimum(List<Point> points)
        {
            double minX = Double.MaxValue;

            double minY = Double.MaxValue;

            double minZ = Double.MaxValue;

            foreach (Point point in points)
            {
                if (Compare.LT(point.X, minX))
                {
                    minX = point.X;
                }
                if (Compare.LT(point.Y, minY))
                {
                    minY = point.Y;
                }
                if (Compare.LT(point.Z, minZ))
                {
                    minZ = point.Z;
                }
            }
            Point tmpPoint = new Point(minX, minY, minZ);

            return new CoordinateSystem(tmpPoint, new Vector(100, 0, 0), new Vector(0, 100, 0));
        }

        public static Boolean ContainsDoubleValue(List<double> list, double value)
        {
            bool retValue = false;

            foreach (double allreadyInList in list)
            {
                // Counts values as equal when they differ by less than 1. For a list holding 10.0,
                // the value 10.6 matches (difference 0.6) but 11.2 does not (difference 1.2).
                if (Compare.LT(Math.Abs(allreadyInList - value), 1))
                {
                    retValue = true;
                    break;
                }
            }
            return retValue;
        }

        /// <summary>
        /// Returns true when x lies between a and b, inclusive, whichever bound is larger. For
        /// example, x=3 is true for (1,5) and also for (5,1).
        /// </summary>
        public static Boolean IsBetween(double x, double a, double b)
        {
            if (Compare.GE(x,a))
            {
                if (Compare.LE(x,b))
                {
                    return true;
                }
            }
            if (Compare.LE(x,a))
            {
                return Compare.GE(x,b);
            }
            return false;
        }

        public static Boolean ListPointContains(Point point, List<Point> list)
        {
            bool retValue = false;

            // Matches by PointsAreSame, so points that differ only within tolerance count as
            // contained.
            foreach (Point tmpPoint in list)
            {
                if (PointsAreSame(point, tmpPoint))
                {
                    retValue = true;
                    break;
                }
            }
            return retValue;
        }

        public static List<Point> ArrayListToList(System.Collections.ArrayList input)
        {
            List<Point> retValue = new List<Point>();

            // The foreach casts each element to Point, so an element of any other type throws
            // InvalidCastException.
            foreach (Point temp in input)
            {
                retValue.Add(temp);
            }
            return retValue;
        }

        // Function to tell if points are clockwise or anticlockwise direction
        public static Boolean IsClockwise(List<Point> hullList)
        {
            bool retValue = true;

            // Lists of two or fewer points return true unchanged.
            if (hullList.Count > 2)
            {
                double Yheight = hullList[0].Y;

                Point highPoint = hullList[0];

                // Finds the point with the largest Y. Only a strictly greater Y replaces the
                // current choice, so on ties the first one is kept.
                foreach (Point temp in hullList)
                {
                    if (Compare.GT(temp.Y, Yheight))
                    {
                        Yheight = temp.Y;

                        highPoint = temp;
                    }
                }
                // IndexOf uses the point's equality, so a duplicate of the highest point earlier
                // in the list is the one picked.
                int index = hullList.IndexOf(highPoint);

                // Neighbours wrap around both ends of the list.
                int nextIndex = index + 1 == hullList.Count ? 0 : index + 1;

                int prevIndex = index - 1 < 0 ? hullList.Count - 1 : index - 1;

                Point nextPoint = hullList[nextIndex];

                Point prevPoint = hullList[prevIndex];

                // Returns false when the next point lies to the right of the top point. For
                // (0,0),(1,2),(2,0) the top point is (1,2), the next point is (2,0), and 2 > 1
                // gives false. When the next point is directly below, the previous point decides
                // the result instead.
                if (Compare.GT(nextPoint.X, highPoint.X))
                {
                    retValue = false;
                }
                else if (Compare.EQ(nextPoint.X, highPoint.X) && Compare.GT(highPoint.X, prevPoint.X))
                {
                    retValue = false;
                }
            }
            return retValue;

        }

        // this get two list and append everything from second list to the first
        public static List<Point> JoinLists(List<Point> list1, List<Point> list2)
        {
            // Modifies list1 and returns it. Points from list2 already present in list1 are
            // skipped, and so are later repeats within list2, because each added point is then
            // found in list1.
            foreach (Point temp in list2)
            {
                if (!ListPointContains(temp, list1))
                {
                    list1.Add(temp);
                }
            }
            return list1;
        }

        // Function removes points that lie on the line between their
        // neighbouring points
        public static void RemovePointsOnLine(List<Point> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                // Indices wrap, so the closing edges of the polygon are tested too.
                int destination = (i + 2) % list.Count;
                int middle = (i + 1) % list.Count;

                LineSegment tmpLine = new LineSegment(list[i], list[destination]);

                if (Compare.ZR(Distance.PointToLineSegment(list[middle], tmpLine)))
                {
                    // Removes the middle point and steps i back, so the same start point is tested
                    // against its new neighbour. For (0,0),(1,0),(2,0),(2,2), the point (1,0) lies
                    // on the segment from (0,0) to (2,0) and is removed, and i=0 is then checked
                    // again.
                    list.RemoveAt(middle);

                    i--;
                }
            }
        }

        // Function removes all points on line no matter wheter points are near end or 
        // start
        public static void RemoveAllPointsOnLine(List<Point> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                int home_index = (i + 1) % list.Count;

                LineSegment tmpLine = new LineSegment(list[i], list[home_index]);

                // For each edge i to i+1, the earlier points j < i that lie on that edge are
                // removed. The loop goes downward so that each removal does not shift the indices
                // still to be visited.
                for (int j = i - 1; j >= 0; j--)  
                {
                    if (j != home_index && Compare.ZR(Distance.PointToLineSegment(list[j], tmpLine)))
                    {
                        list.RemoveAt(j);
                    }
                }
            }
        }

        // Return Middle point from list of points
        public static Point GetMiddlePoint(List<Point> list)
        {
            Point middle = new Point();

            // Sums the coordinates and divides each axis by the count. An empty list divides 0 by
            // 0 and gives NaN coordinates.
            foreach (Point temp in list)
            {
                middle += temp;
            }
            middle.X = middle.X / list.Count;
            middle.Y = middle.Y / list.Count;
            middle.Z = middle.Z / list.Count;

            return middle;
        }

        public static Point GetMiddlePoint(LineSegment line)
        {
            return GetMiddlePoint(new List<Point>{line.Point1, line.Point2});
        }

        // peak line is not allways overlaping with line_2
        // This function check all the doublePoints peak lines and return index
        // of same peak lines
        public static int ListPointContains2(Point point, Point point_2, List<PeakLines> doublePoints)
        {
            int retValue = -1;

            // Builds the segment in both directions, so a peak line stored either way round
            // matches. Returns the index of the first match, or -1 if there is none.
            LineSegment tmpLine = new LineSegment(point, point_2);

            LineSegment tmpLine2 = new LineSegment(point_2, point);

            int index = 0;

            foreach (PeakLines temp in doublePoints)
            {
                if (temp.topLine == tmpLine || temp.topLine == tmpLine2)
                {
                    retValue = index;
                    break;
                }
                ++index;
            }
            return retValue;
        }
        
        public static Boolean SidesContains(string sides, int sideIndex)
        {
            bool retValue = false;

            // Compares whole tokens with exact string equality. For "1;3;5" and sideIndex 3 the
            // result is true, but a token with spaces such as " 3" does not match.
            string[] sidesList = sides.Split(';');

            for (int i = 0; i < sidesList.Length; i++)
            {
                if (sidesList[i] == sideIndex.ToString())
                {
                    retValue = true;
                    break;
                }
            }
            return retValue;
        }



	}
}
