using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using CS_Filigree_slabs_on_beams_Net_m079;

/// <summary>
/// Point and shape operations of the slab outlines (FiligreeObject, SlabGeometry). A four-point
/// outline has its long edges 0 to 1 and 3 to 2 and its short edges 0 to 3 and 1 to 2.
/// </summary>
internal static class GeometryUtils
{
	/// <summary>Drops each point that coincides with the point before it.</summary>
	public static void RemoveConsecutiveDuplicates(ref List<Point> points)
	{
		for (int i = points.Count - 1; i > 0; i--)
		{
			if (pelnovel.Geo.CompareTwoPoints3D(points[i], points[i - 1]))
			{
				points.RemoveAt(i);
			}
		}
	}

	/// <summary>True when the two values are at most the tolerance apart.</summary>
	public static bool IsWithinTolerance(double value1, double value2, double tolerance)
	{
		return pelnovel.Compare.LE(Math.Abs(value1 - value2), tolerance);
	}

	/// <summary>By X.</summary>
	public static int CompareByX(Point a, Point b)
	{
		return PointUtils.ComparePointsTertiary(a, b);
	}

	/// <summary>From the highest Z down, so the lowest point comes last.</summary>
	public static int CompareByZDescending(Point a, Point b)
	{
		return b.Z.CompareTo(a.Z);
	}

	/// <summary>Copies of the points moved by the vector. The flag is false at every caller and changes nothing.</summary>
	public static List<Point> MovePointByVector(List<Point> points, Vector vector, bool notUsed)
	{
		return points.Select(p => new Point(p + vector)).ToList();
	}

	public static List<Point> TranslatePoints(List<Point> points, Vector vector)
	{
		return MovePointByVector(points, vector, false);
	}

	/// <summary>The mean of the points, as a vector from the origin.</summary>
	public static Vector CalcAverageVectorCS(List<Point> points)
	{
		var sum = new Vector();
		points.ForEach(p => sum += new Vector(p));
		return points.Count == 0 ? sum : sum * (1.0 / points.Count);
	}

	/// <summary>
	/// The standard shape of a four-point outline whose corners all lie within angle (degrees) of
	/// a right angle: the rectangle along the longest edge that holds the outline, each point moved
	/// to its nearest corner. Any other outline is copied. orientation is the longest edge's unit
	/// direction.
	/// </summary>
	public static List<Point> GetStandardShape(double angle, List<Point> shape, out Vector orientation)
	{
		orientation = new Vector();
		var result = shape.Select(p => new Point(p)).ToList();
		if (shape.Count != 4)
		{
			return result;
		}
		int longest = Enumerable.Range(0, 4).OrderByDescending(i => Distance.PointToPoint(shape[i], shape[(i + 1) % 4])).First();
		var along = new Vector(shape[(longest + 1) % 4] - shape[longest]).GetNormal();
		orientation = along;
		for (int i = 0; i < 4; i++)
		{
			var edge1 = new Vector(shape[(i + 1) % 4] - shape[i]);
			var edge2 = new Vector(shape[(i + 3) % 4] - shape[i]);
			if (Math.Abs(edge1.GetAngleBetween(edge2) * 180.0 / Math.PI - 90.0) > angle)
			{
				return result;
			}
		}
		var across = Vector.Cross(new Vector(0, 0, 1), along).GetNormal();
		double minU = shape.Min(p => Vector.Dot(new Vector(p), along)), maxU = shape.Max(p => Vector.Dot(new Vector(p), along));
		double minV = shape.Min(p => Vector.Dot(new Vector(p), across)), maxV = shape.Max(p => Vector.Dot(new Vector(p), across));
		for (int i = 0; i < 4; i++)
		{
			double u = Vector.Dot(new Vector(shape[i]), along), v = Vector.Dot(new Vector(shape[i]), across);
			u = u - minU < maxU - u ? minU : maxU;
			v = v - minV < maxV - v ? minV : maxV;
			result[i] = new Point(along * u + across * v + new Vector(0, 0, shape[i].Z));
		}
		return result;
	}

	/// <summary>
	/// The group's shape fitted to an outline: Move03 takes points 0 and 3 from the shape and 1 and
	/// 2 from the outline, Move12 the other way round; Nothing and Both take the whole shape.
	/// </summary>
	public static List<Point> MovePointsInPolygonPlane(List<Point> outline, List<Point> shape, Constants.MoveSide moveSide, bool showDebug)
	{
		var result = shape.Select(p => new Point(p)).ToList();
		for (int i = 0; i < result.Count && i < outline.Count; i++)
		{
			bool edge03 = i == 0 || i == 3;
			if (moveSide == Constants.MoveSide.Move03 && !edge03 || moveSide == Constants.MoveSide.Move12 && edge03)
			{
				result[i] = new Point(outline[i]);
			}
		}
		return result;
	}

	/// <summary>
	/// Squares the short edges of a four-point outline that lie within edgeAngle (radians) of the
	/// perpendicular to the long edge 0 to 1. Default keeps the corner on the long edge 0 to 1 and
	/// moves the other; PerpendicularHalfPosition moves both to the middle of the edge's span,
	/// only for the edges whose corners are all listed in halfOnlyPointIndex when it has any.
	/// </summary>
	public static void ModifiedShape(ref List<Point> points, Constants.SlabRightAnglesShape shapeType, double edgeAngle, List<int> halfOnlyPointIndex)
	{
		if (points.Count != 4)
		{
			return;
		}
		var along = new Vector(points[1] - points[0]).GetNormal();
		foreach (var edge in new[] { new[] { 0, 3 }, new[] { 1, 2 } })
		{
			double shift = Vector.Dot(new Vector(points[edge[1]] - points[edge[0]]), along);
			double length = Distance.PointToPoint(points[edge[0]], points[edge[1]]);
			if (pelnovel.Compare.ZR(shift) || Math.Asin(Math.Min(1.0, Math.Abs(shift) / length)) > edgeAngle)
			{
				continue;
			}
			if (shapeType != Constants.SlabRightAnglesShape.PerpendicularHalfPosition)
			{
				points[edge[1]] = new Point(points[edge[1]] - along * shift);
			}
			else if (halfOnlyPointIndex == null || halfOnlyPointIndex.Count == 0 || edge.All(halfOnlyPointIndex.Contains))
			{
				points[edge[0]] = new Point(points[edge[0]] + along * (shift / 2));
				points[edge[1]] = new Point(points[edge[1]] - along * (shift / 2));
			}
		}
	}

	/// <summary>
	/// Lengthens the line start-end along itself to the farthest projections of the points; a
	/// line is never shortened. Move03 leaves the start alone, Move12 the end, Both both. True
	/// when an end moved.
	/// </summary>
	public static bool MovePointInDirectionBigger(ref Point start, ref Point end, List<Point> points, Constants.MoveSide ignoreSide)
	{
		var direction = new Vector(end - start);
		double length = direction.GetLength();
		if (pelnovel.Compare.ZR(length) || points.Count == 0)
		{
			return false;
		}
		direction.Normalize();
		var oldStart = new Point(start);
		double min = Math.Min(0.0, points.Min(p => Vector.Dot(new Vector(p - oldStart), direction)));
		double max = Math.Max(length, points.Max(p => Vector.Dot(new Vector(p - oldStart), direction)));
		bool moveStart = pelnovel.Compare.LT(min, 0.0) && ignoreSide != Constants.MoveSide.Move03 && ignoreSide != Constants.MoveSide.Both;
		bool moveEnd = pelnovel.Compare.GT(max, length) && ignoreSide != Constants.MoveSide.Move12 && ignoreSide != Constants.MoveSide.Both;
		if (moveStart)
		{
			start = new Point(oldStart + direction * min);
		}
		if (moveEnd)
		{
			end = new Point(oldStart + direction * max);
		}
		return moveStart || moveEnd;
	}

	/// <summary>
	/// Moves each contour point onto the outline point of the same index (the contour keeps its
	/// chamfers); true when a point moved. A contour of another count is left as it is.
	/// </summary>
	public static bool MovePointsOppositeToDirection(ref ArrayList contourPoints, List<Point> points)
	{
		bool moved = false;
		if (contourPoints.Count != points.Count)
		{
			return false;
		}
		for (int i = 0; i < points.Count; i++)
		{
			var contourPoint = contourPoints[i] as Point;
			if (!pelnovel.Geo.CompareTwoPoints3D(contourPoint, points[i]))
			{
				contourPoint.X = points[i].X;
				contourPoint.Y = points[i].Y;
				contourPoint.Z = points[i].Z;
				moved = true;
			}
		}
		return moved;
	}

	/// <summary>True when all points coincide with the first, in plan (X, Y) or, with inPlan false, in Y alone.</summary>
	public static bool PointListEqualInPlane(List<Point> points, bool inPlan)
	{
		return points.All(p => pelnovel.Compare.EQ(p.Y, points[0].Y) && (!inPlan || pelnovel.Compare.EQ(p.X, points[0].X)));
	}

	/// <summary>The point lies inside the outline in plan; on the outline counts as inside with onOutline.</summary>
	public static bool DoesContain(Point point, List<Point> outline, bool onOutline)
	{
		return pelnovel.Geo.IsPointInsidePolygon2D(outline, point, onOutline);
	}

	/// <summary>
	/// True when both outlines have the same number of points and each point of the second lies
	/// within its corner's tolerance of the first: the smaller tolerance where it lies nearer to
	/// the centre (a smaller shape), else the bigger tolerance, at most the corner's offset.
	/// </summary>
	public static bool ComparePolygonInCertainTolerance(List<Point> shape, List<Point> points, List<Constants.PointTolerance> tolerances, List<double> offsets)
	{
		if (shape == null || shape.Count != points.Count || tolerances.Count < points.Count)
		{
			return false;
		}
		var centre = new Point(CalcAverageVectorCS(shape));
		for (int i = 0; i < points.Count; i++)
		{
			bool smaller = pelnovel.Geo.GetDistanceBeetveenTwoPoints2D(points[i], centre) < pelnovel.Geo.GetDistanceBeetveenTwoPoints2D(shape[i], centre);
			double tolerance = smaller ? tolerances[i].maxSmallerTolerance : Math.Min(tolerances[i].maxBiggerTolerance, i < offsets.Count ? offsets[i] : double.MaxValue);
			if (pelnovel.Compare.GT(pelnovel.Geo.GetDistanceBeetveenTwoPoints2D(points[i], shape[i]), tolerance))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>The outline becomes the group's main shape when its area is larger, its min shape when smaller.</summary>
	public static void UpdateShapeStruct(ref Constants.ShapeStruct shapeStruct, List<Point> points)
	{
		if (Area(points) > Area(shapeStruct.mainShape))
		{
			shapeStruct.mainShape = new List<Point>(points);
		}
		if (Area(points) < Area(shapeStruct.minShape))
		{
			shapeStruct.minShape = new List<Point>(points);
		}
	}

	private static double Area(List<Point> points)
	{
		double area = 0.0;
		for (int i = 0; i < points.Count; i++)
		{
			var next = points[(i + 1) % points.Count];
			area += points[i].X * next.Y - next.X * points[i].Y;
		}
		return Math.Abs(area / 2.0);
	}
}
