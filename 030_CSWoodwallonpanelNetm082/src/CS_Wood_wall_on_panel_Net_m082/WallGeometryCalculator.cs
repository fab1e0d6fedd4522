/*
 * Reads the panel outline of a Tekla wall part and classifies it. The section at mid-thickness
 * gives the outline, and its first three points define an inside coordinate system with its origin
 * at the wall-start bottom corner and X along the bottom. WallExamine runs the steps in a fixed
 * order, because later steps read the insideCoor and shapePoints set by earlier ones. The first
 * face of that section is classified into a Shape by the points along its top, the notches it
 * leaves along the bottom become doors, and the other faces become windows. Openings are sorted by
 * X and published with the shape through the public properties, and the outline is then moved onto
 * the part face chosen by position and returned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using pelnovel;
using Model = Tekla.Structures.Model.Model;

namespace CS_Wood_wall_on_panel_Net_m082
{
	public partial class WallGeometryCalculator
	{
		/// <summary>
		/// Only stores its inputs; nothing is computed until WallExamine runs, so shape stays null
		/// until then.
		/// </summary>
		public WallGeometryCalculator(Part inputPart, Model model, Constants.Position position, Constants.OriginPosition originPosition)
		{
			this.model = model;
			this.inputPart = inputPart;
			this.position = position;
			this.originPosition = originPosition;
			this.openings = new List<Opening>();
			this.shapePoints = new List<Point>();
		}
		public WallGeometryCalculator.Shape shape { get; private set; }
		public List<WallGeometryCalculator.Opening> openings { get; private set; }

		/// <summary>
		/// Must run before shape or openings are read.
		/// </summary>
		public List<Point> WallExamine()
	{
	ArrayList negativeFaces = new ArrayList();
	// The outline holds at least three points: the first three build the coordinate system and
	// give the plane of the section.
	List<Point> list = this.FindPolygonAreas();
	this.insideCoor = this.CreateInsideCoordinateSystem(list);
	// The other faces, the holes through the section, come back through negativeFaces and are read
	// as windows after the doors.
	ArrayList arrayList = this.FindPositiveFaces(list, ref negativeFaces);
	List<Point> points = new List<Point>();
	WallGeometryCalculator.Shape shape = this.FindShape(arrayList, ref points);
	this.shape = shape;
	// points is the outline without the top corners found by FindFilledPolygon, which also filled
	// shapePoints, so FindShape must run first.
	List<WallGeometryCalculator.Opening> openings = this.FindOpening(points);
	// Windows are appended to the doors, and the combined list is re-sorted by X.
	this.FindOpeningsFace(negativeFaces, ref openings, Constants.OpeningType.WINDOW);
	this.openings = openings;
	this.SetPointsToPartPlane(list);
	return list;
	}


		/// <summary>
		/// Cuts the solid with the plane through the first three outline points; the first polygon
		/// returned is kept and the rest are handed back through negativeFaces.
		/// </summary>
		private ArrayList FindPositiveFaces(List<Point> points, ref ArrayList negativeFaces)
	{
	ArrayList arrayList = new ArrayList();
	Point point = points[0];
	ArrayList allFaces = Intersect.IntersectAllFaces(this.inputPart.GetSolid(), point, points[1], points[2]);
	arrayList = (ArrayList)allFaces[0];
	allFaces.Remove(arrayList);
	negativeFaces = allFaces;
	return arrayList;
	}

		/// <summary>
		/// Works on the caller's Point objects in place: while the part's system is set, Z runs
		/// across the thickness, so setting Z moves each point onto the chosen face.
		/// </summary>
		private void SetPointsToPartPlane(List<Point> points)
	{
	SetPlane setPlane = new SetPlane(this.model);
	setPlane.AddList(points);
	setPlane.Begin(this.inputPart.GetCoordinateSystem());
	double z = this.CalculatePartZ(this.inputPart.GetSolid(), this.position);
	foreach (Point point in points)
	{
		point.Z = z;
	}
	setPlane.End();
	}

		/// <summary>
		/// Example: MinimumPoint.Z 0 and MaximumPoint.Z 120 give 60 for MIDDLE, 120 for FRONT and 0
		/// for BEHIND; any other position leaves 0.0.
		/// </summary>
		private double CalculatePartZ(Solid inputSolid, Constants.Position position)
	{
	double result = 0.0;
	switch (position)
	{
	case Constants.Position.MIDDLE:
		result = inputSolid.MinimumPoint.Z + (inputSolid.MaximumPoint.Z - inputSolid.MinimumPoint.Z) / 2.0;
		break;
	case Constants.Position.FRONT:
		result = inputSolid.MaximumPoint.Z;
		break;
	case Constants.Position.BEHIND:
		result = inputSolid.MinimumPoint.Z;
		break;
	}
	return result;
	}

		/// <summary>
		/// The origin is the first outline point and X points to the second, so the wall-start
		/// bottom corner is (0,0) and the bottom edge lies on Y = 0, which the later Y = 0 tests
		/// rely on.
		/// </summary>
		private CoordinateSystem CreateInsideCoordinateSystem(List<Point> points)
	{
	Point point = new Point(points[0]);
	Point point2 = new Point(points[1]);
	Point point3 = new Point(points[2]);
	Vector xaxis = new Vector(point2 - point);
	Vector yaxis = new Vector(point3 - point);
	return new CoordinateSystem(point, xaxis, yaxis);
	}

		/// <summary>
		/// list holds the same Point objects as parts, so FindFilledPolygon reads the points
		/// registered with the plane while insideCoor is set.
		/// </summary>
		private WallGeometryCalculator.Shape FindShape(ArrayList parts, ref List<Point> shapePointsOnArea)
	{
	List<Point> list = new List<Point>();
	foreach (Point item in parts)
	{
		list.Add(item);
	}
	SetPlane setPlane = new SetPlane(this.model);
	setPlane.AddList(parts);
	setPlane.Begin(this.insideCoor);
	WallGeometryCalculator.Shape result = this.FindFilledPolygon(list, ref shapePointsOnArea);
	setPlane.End();
	return result;
	}

		/// <summary>
		/// Classifies the top by the points lying between topPoint and firstPoint when walking
		/// clockwise, and returns the outline without those points through checkedPoints.
		/// </summary>
		private WallGeometryCalculator.Shape FindFilledPolygon(List<Point> positivePoints, ref List<Point> checkedPoints)
	{
	WallGeometryCalculator.Shape result = new WallGeometryCalculator.Shape();
	List<Point> remainingPoints = new List<Point>();
	// topPoint is the highest point on the start edge X = 0; firstPoint is the highest point on
	// the far edge, the one with the largest X.
	Point topPoint = positivePoints.Find((Point p) => Compare.EQ(p.Y, positivePoints.FindAll((Point a) => Compare.ZR(a.X)).Max((Point ax) => ax.Y)) && Compare.ZR(p.X));
	Point firstPoint = positivePoints.Find((Point p) => Compare.EQ(p.Y, positivePoints.FindAll((Point a) => Compare.EQ(a.X, positivePoints.Max((Point ax) => ax.X))).Max((Point ax) => ax.Y)) && Compare.EQ(p.X, positivePoints.Max((Point ax) => ax.X)));
	this.shapePoints.Add(topPoint);
	this.shapePoints.Add(firstPoint);
	if (!PolygonOperation.GetPolygonOrientation(positivePoints))
	{
		positivePoints.Reverse();
	}
	// Indices are read after the reversal, so they refer to the clockwise order walked below.
	int firstIndex = positivePoints.FindIndex((Point a) => a.Equals(firstPoint));
	int topIndex = positivePoints.FindIndex((Point a) => a.Equals(topPoint));
	// Example: a 4000 by 2700 gable with its ridge at (2000,3500) runs clockwise (0,0), (0,2700),
	// (2000,3500), (4000,2700), (4000,0), and topIndex 1 with firstIndex 3 leaves only the ridge.
	// When topIndex is larger, the walk wraps past the end of the list back to index 0.
	if (topIndex > firstIndex)
	{
		for (int i = topIndex + 1; i < positivePoints.Count; i++)
		{
			remainingPoints.Add(positivePoints[i]);
		}
		for (int j = 0; j < firstIndex; j++)
		{
			remainingPoints.Add(positivePoints[j]);
		}
	}
	else
	{
		// A plain rectangle has adjacent indices, such as 1 and 2, so this loop adds nothing.
		for (int k = topIndex + 1; k < firstIndex; k++)
		{
			remainingPoints.Add(positivePoints[k]);
		}
	}
	checkedPoints = new List<Point>(positivePoints);
	foreach (Point item in remainingPoints)
	{
		checkedPoints.Remove(item);
	}
	switch (remainingPoints.Count)
	{
	// A straight top: height is the start-edge height and height2 the far-edge height.
	case 0:
		result.shapeNumber = 0;
		result.height = topPoint.Y;
		result.height2 = firstPoint.Y;
		break;
	// For the gable above, topHeight is 3500 - 2700 = 800 and topLength is 2000 - 0 = 2000.
	case 1:
		result.shapeNumber = 5;
		result.topHeight = remainingPoints[0].Y - topPoint.Y;
		result.topLength = remainingPoints[0].X - topPoint.X;
		result.height = topPoint.Y;
		result.height2 = firstPoint.Y;
		break;
	// topHeight and topLength come from the leftmost top corner; angle2 is measured from the -X
	// direction to the line from firstPoint to the rightmost top corner.
	case 2:
		result.shapeNumber = 6;
		result.height = topPoint.Y;
		result.height2 = firstPoint.Y;
		result.topHeight = remainingPoints.Find((Point a) => Compare.EQ(a.X, remainingPoints.Min((Point ax) => ax.X))).Y - topPoint.Y;
		result.topLength = remainingPoints.Find((Point a) => Compare.EQ(a.X, remainingPoints.Min((Point ax) => ax.X))).X - topPoint.X;
		result.angle2 = this.GetAngleFromVector(new Vector(-1.0, 0.0, 0.0), new Vector(remainingPoints.Find((Point a) => Compare.EQ(a.X, remainingPoints.Max((Point ax) => ax.X))) - firstPoint));
		break;
	default:
		// Three or more top corners; none of the sizes are filled.
		result.shapeNumber = -1;
		break;
	}
	return result;
	}

		private double GetAngleFromVector(Vector vector1, Vector vector)
	{
	double result = vector1.GetAngleBetween(vector);
	result = this.angle(result);
	// Angles measured turning the other way in the wall's XY plane come out above 180. For
	// example, a raw 30 degrees becomes 330.
	if (Compare.GT(vector1.GetNormal().Cross(vector.GetNormal()).GetNormal().Z, 0.0))
	{
		result = 360.0 - result;
	}
	return result;
	}

		private double angle(double radian)
	{
	return radian * (180.0 / Math.PI);
	}

		/// <summary>
		/// Finds doors as the notches the outline leaves along the bottom. Example: the 4000 by
		/// 2700 wall with a door from X 2000 to 3000 and 2100 high reads clockwise (0,0), (0,2700),
		/// (4000,2700), (4000,0), (3000,0), (3000,2100), (2000,2100), (2000,0); dropping the four
		/// corners leaves the last four points as one door.
		/// </summary>
		private List<WallGeometryCalculator.Opening> FindOpening(List<Point> openingPoints)
	{
	List<WallGeometryCalculator.Opening> result = new List<WallGeometryCalculator.Opening>();
	SetPlane setPlane = new SetPlane(this.model);
	List<Point> list = new List<Point>();
	setPlane.AddList(openingPoints);
	setPlane.Begin(this.insideCoor);
	if (!PolygonOperation.GetPolygonOrientation(openingPoints))
	{
		openingPoints.Reverse();
	}
	Point bottomLeftPoint = openingPoints.Find((Point p) => Compare.ZR(p.Y) && Compare.EQ(p.X, openingPoints.Min((Point ax) => ax.X)));
	Point bottomRightPoint = openingPoints.Find((Point p) => Compare.ZR(p.Y) && Compare.EQ(p.X, openingPoints.Max((Point ax) => ax.X)));
	int num = openingPoints.FindIndex((Point p) => p.Equals(bottomLeftPoint));
	// Rotates the list to start at the bottom-left corner; num is -1 when no such point exists,
	// and the order is then left as is.
	if (num > 0)
	{
		list.AddRange(openingPoints.GetRange(num, openingPoints.Count - num));
		list.AddRange(openingPoints.GetRange(0, num));
		openingPoints = list;
	}
	// The bottom corners and the two top points recorded by FindFilledPolygon are removed, leaving
	// only the points of the bottom notches.
	if (bottomLeftPoint != null && !bottomLeftPoint.Equals(this.shapePoints[0]))
	{
		openingPoints.Remove(bottomLeftPoint);
	}
	openingPoints.Remove(this.shapePoints[0]);
	if (bottomRightPoint != null && !bottomRightPoint.Equals(this.shapePoints[1]))
	{
		openingPoints.Remove(bottomRightPoint);
	}
	openingPoints.Remove(this.shapePoints[1]);
	// Split while the inside system is still set, so the Y = 0 tests see wall coordinates.
	ArrayList polygonAreas = this.FindPolygonAreas(openingPoints);
	setPlane.End();
	this.FindOpeningsFace(polygonAreas, ref result, Constants.OpeningType.DOOR);
	return result;
	}

		/// <summary>
		/// The panel outline: the section through the middle of the part's thickness, read in the
		/// part's coordinate system (Y up). It starts at the bottom corner at the wall start (the
		/// part's end for OriginPosition.END) and runs along the bottom first; the points are given
		/// in the current plane.
		/// </summary>
		private List<Point> FindPolygonAreas()
	{
	SetPlane setPlane = new SetPlane(this.model);
	setPlane.Begin(this.inputPart.GetCoordinateSystem());
	Solid solid = this.inputPart.GetSolid();
	double z = this.CalculatePartZ(solid, Constants.Position.MIDDLE);
	// Cuts the solid with the part's XY plane at mid-thickness; only the first polygon of the
	// result is used.
	ArrayList outline = (ArrayList)Intersect.IntersectAllFaces(solid, new Point(0.0, 0.0, z), new Point(1.0, 0.0, z), new Point(0.0, 1.0, z))[0];
	List<Point> list = outline.Cast<Point>().ToList();
	bool fromEnd = this.originPosition == Constants.OriginPosition.END;
	// Counter-clockwise the outline runs along the bottom towards +X, clockwise towards -X.
	if (PolygonOperation.GetPolygonOrientation(list) != fromEnd)
	{
		list.Reverse();
	}
	double bottom = list.Min((Point p) => p.Y);
	List<Point> bottomPoints = list.FindAll((Point p) => Compare.EQ(p.Y, bottom));
	// Example: bottom points at X 0 and 4000 give a start X of 0, or 4000 for END.
	double startX = fromEnd ? bottomPoints.Max((Point p) => p.X) : bottomPoints.Min((Point p) => p.X);
	int start = list.FindIndex((Point p) => Compare.EQ(p.Y, bottom) && Compare.EQ(p.X, startX));
	// The order is kept, so after the rotation the second point follows the start corner along the
	// bottom edge.
	list = list.Skip(start).Concat(list.Take(start)).ToList();
	setPlane.AddList(list);
	setPlane.End();
	return list;
	}

		private ArrayList FindPolygonAreas(List<Point> pointsOnWall)
	{
	ArrayList arrayList = new ArrayList();
	int num = -1;
	int num2 = -1;
	// Each pass cuts the slice between the first two Y = 0 points as one door polygon. The loop
	// stops below 4 points, or when fewer than two zero-Y points remain and num2 stays -1.
	while (pointsOnWall.Count >= 4)
	{
		num = -1;
		num2 = -1;
		ArrayList arrayList2 = new ArrayList();
		for (int i = 0; i < pointsOnWall.Count; i++)
		{
			if (Compare.ZR(pointsOnWall[i].Y))
			{
				if (num == -1)
				{
					num = i;
				}
				else if (num2 == -1)
				{
					num2 = i;
				}
			}
		}
		if (num2 == -1)
		{
			break;
		}
		// Example: for the door points above, the zero-Y indices are 0 and 3, so all four points
		// form one door and the list is emptied; a second door would be taken in the next pass.
		for (int j = num; j <= num2; j++)
		{
			arrayList2.Add(pointsOnWall[j]);
		}
		pointsOnWall.RemoveRange(num, arrayList2.Count);
		arrayList.Add(arrayList2);
	}
	return arrayList;
	}

		/// <summary>
		/// Turns each polygon into an Opening in inside coordinates, then sorts the whole list by
		/// positionOnX, including openings already in it. The list is reassigned, so the caller
		/// sees the sorted list through ref.
		/// </summary>
		private void FindOpeningsFace(ArrayList openingPointsPolygon, ref List<WallGeometryCalculator.Opening> openingList, Constants.OpeningType openingType)
	{
	SetPlane setPlane = new SetPlane(this.model);
	foreach (object obj in openingPointsPolygon)
	{
		ArrayList arrayList = (ArrayList)obj;
		List<Point> list = new List<Point>();
		foreach (Point item in arrayList)
		{
			list.Add(item);
		}
		setPlane.AddList(list);
		setPlane.Begin(this.insideCoor);
		List<Point> panelPoints = new List<Point>(list);
		List<Point> list2 = new List<Point>();
		// The two lowest points by exact Y form the bottom edge; if several share that Y, the
		// first two in list order are taken.
		Point point = panelPoints.Find((Point a) => a.Y == panelPoints.Min((Point b) => b.Y));
		list2.Add(point);
		panelPoints.Remove(point);
		point = panelPoints.Find((Point a) => a.Y == panelPoints.Min((Point b) => b.Y));
		list2.Add(point);
		panelPoints.Remove(point);
		list2 = (from p in list2
		orderby p.X
		select p).ToList<Point>();
		panelPoints = (from p in panelPoints
		orderby p.X
		select p).ToList<Point>();
		// At least four points are needed. Only the two leftmost remaining points are used as the
		// top, giving the order bottom-left, bottom-right, top-right, top-left.
		if (list2.Count + panelPoints.Count > 3)
		{
			WallGeometryCalculator.Opening item2 = new WallGeometryCalculator.Opening(openingType);
			item2.polygon.Add(list2[0]);
			item2.polygon.Add(list2[1]);
			item2.polygon.Add(panelPoints[1]);
			item2.polygon.Add(panelPoints[0]);
			// Example: the door (2000,0), (3000,0), (3000,2100), (2000,2100) gives positionOnX
			// 2000, width 1000, bottonPositionOnY 0 and upperPositionOnY 2100.
			item2.positionOnX = item2.polygon[0].X;
			item2.width = item2.polygon[1].X - item2.polygon[0].X;
			item2.upperPositionOnY = item2.polygon[3].Y;
			item2.bottonPositionOnY = item2.polygon[0].Y;
			openingList.Add(item2);
		}
		setPlane.End();
	}
	setPlane.Begin(this.insideCoor);
	openingList = (from a in openingList
	orderby a.positionOnX
	select a).ToList<WallGeometryCalculator.Opening>();
	setPlane.End();
	}

		private Model model;

		private Part inputPart;

		private Constants.Position position;

		private Constants.OriginPosition originPosition;

		/// <summary>
		/// Set by WallExamine from the first three outline points; FindShape, FindOpening and
		/// FindOpeningsFace all work in it, so it must be set before they run.
		/// </summary>
		private CoordinateSystem insideCoor;

		/// <summary>
		/// FindFilledPolygon appends the top of the start edge and the top of the far edge;
		/// FindOpening reads indices 0 and 1.
		/// </summary>
		private List<Point> shapePoints;

		/// <summary>
		/// shapeNumber is 0, 5, 6 or -1 by the number of top corners; lengths are in inside
		/// coordinates.
		/// </summary>
		public class Shape
		{
			public int shapeNumber { get; set; }

			public double topHeight { get; set; }

			public double topLength { get; set; }
			public double angle2 { get; set; }
			public double height { get; set; }
			public double height2 { get; set; }
		}

		/// <summary>
		/// A door or window, with its X position, width, and bottom and top Y in inside
		/// coordinates.
		/// </summary>
		public class Opening
		{

			public List<Point> polygon { get; set; }

			public double positionOnX { get; set; }

			public double width { get; set; }

			public double upperPositionOnY { get; set; }

			public double bottonPositionOnY { get; set; }

			public Constants.OpeningType openingType { get; private set; }

			public Opening(Constants.OpeningType openingType)
			{
				this.openingType = openingType;
				this.polygon = new List<Point>();
			}
		}
	}
}
