/*
 * Computes the geometry for placing slabs on beams. It reads the defining points of model objects
 * and clips point chains to bounding planes. It builds slab planes and coordinate systems from
 * polygon edges, moves polygon corners in Z to where neighbouring part solids are met, and cuts
 * beams along a contour. Many methods change the Point objects in the lists they receive, so
 * callers see Y shifts and Z changes in place. Solid hits come from pelnovel PlaneSolidIntersect
 * and LineSolidIntersect, and pelnovel SetPlane objects are begun with a CoordinateSystem before
 * coordinates are tested and ended afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

internal static class SlabGeometry
{
	/// <summary>
	/// Returns the defining points of the object: start and end for a Beam, every contour point for
	/// a PolyBeam or ContourPlate, both line points for a ControlLine, and the single point for a
	/// ControlPoint. Any other type gives an empty list, never null.
	/// </summary>
	public static List<Point> GetModelObjectPoints(ModelObject _modelObject)
	{
		List<Point> list = new List<Point>();
		if (_modelObject is Beam)
		{
			Beam beam = _modelObject as Beam;
			list.Add(beam.StartPoint);
			list.Add(beam.EndPoint);
		}
		else if (_modelObject is PolyBeam)
		{
			PolyBeam polyBeam = _modelObject as PolyBeam;
			for (int i = 0; i < polyBeam.Contour.ContourPoints.Count; i++)
			{
				// If an entry is not a Point, the as cast yields null and a null entry is added.
				list.Add(polyBeam.Contour.ContourPoints[i] as Point);
			}
		}
		else if (_modelObject is ContourPlate)
		{
			ContourPlate contourPlate = _modelObject as ContourPlate;
			for (int i = 0; i < contourPlate.Contour.ContourPoints.Count; i++)
			{
				list.Add(contourPlate.Contour.ContourPoints[i] as Point);
			}
		}
		else if (_modelObject is ControlLine)
		{
			ControlLine controlLine = _modelObject as ControlLine;
			list.Add(controlLine.Line.Point1);
			list.Add(controlLine.Line.Point2);
		}
		else if (_modelObject is ControlPoint)
		{
			list.Add((_modelObject as ControlPoint).Point);
		}
		return list;
	}

	/// <summary>
	/// Shifts every point's Y by _shiftY, then trims the chain so it starts where the first segment
	/// meets _planeUp and ends where the last segment meets _planeDown. The removal loops walk from
	/// the front while X is below the start intersection and from the back while X is above the end
	/// intersection.
	/// </summary>
	public static List<Point> ClipPointsToPlanes(List<Point> _pointList, double _shiftY, GeometricPlane _planeUp, GeometricPlane _planeDown, bool _isPlateFlange)
	{
		YOffsetApplier yOffsetApplier = new YOffsetApplier();
		yOffsetApplier.YOffset = _shiftY;
		Point point = null;
		Point point2 = null;
		// YOffsetApplier moves the caller's Point objects themselves before any intersection is
		// taken; NZ skips the pass for a zero shift.
		if (_pointList.Count > 0 && pelnovel.Compare.NZ(yOffsetApplier.YOffset))
		{
			_pointList.ForEach(new Action<Point>(yOffsetApplier.OffsetY));
		}
		if (_pointList.Count > 1)
		{
			// The intersection is with the infinite Line through the first two points, so it can
			// lie outside that segment. In flange mode with more than seven points, points 2 and 3
			// form a second edge that is trimmed to the same plane.
			point = Intersection.LineToPlane(new Line(_pointList[0], _pointList[1]), _planeUp);
			if (_isPlateFlange && _pointList.Count > 7)
			{
				point2 = Intersection.LineToPlane(new Line(_pointList[2], _pointList[3]), _planeUp);
			}
		}
		else if (_pointList.Count == 1)
		{
			// A single point gets a helper line running 100 along global X through it, so the
			// plane is met at the same Y and Z.
			point = Intersection.LineToPlane(new Line(_pointList[0], new Point(_pointList[0].X + 100.0, _pointList[0].Y, _pointList[0].Z)), _planeUp);
		}
		// Count must still exceed one here, so with a single point the start intersection is
		// computed but not used, and only the end-side block below can change the list.
		if (point != null && _pointList.Count > 1)
		{
			if (!_isPlateFlange)
			{
				// Example: X values 0, 100, 200 with an intersection at X 50 drop the point at 0
				// and insert the intersection, giving 50, 100, 200. If every X lies below the
				// intersection, the list empties and then holds only the intersection.
				while (_pointList.Count > 0 && pelnovel.Compare.LT(_pointList[0].X, point.X))
				{
					_pointList.RemoveAt(0);
				}
				_pointList.Insert(0, point);
			}
			else
			{
				// Flange chains keep their point count: the first point is moved onto the plane
				// instead of points being removed, and only when it lies before the intersection.
				if (pelnovel.Compare.LT(_pointList[0].X, point.X))
				{
					// If Equals reports the next point as the intersection itself, that point is
					// pushed one more segment length forward along the edge, so moving point 0
					// onto the plane cannot give the edge zero length.
					if (object.Equals(_pointList[1], point))
					{
						Vector vector = new Vector(_pointList[1] - _pointList[0]);
						_pointList[1] = _pointList[1] + vector;
					}
					_pointList[0] = new Point(point);
				}
				// Same treatment for the second edge, points 2 and 3, against its own intersection
				// point2.
				if (_pointList.Count > 7 && point2 != null && pelnovel.Compare.LT(_pointList[2].X, point2.X))
				{
					if (object.Equals(_pointList[3], point2))
					{
						Vector vector2 = new Vector(_pointList[3] - _pointList[2]);
						_pointList[3] = _pointList[3] + vector2;
					}
					_pointList[2] = new Point(point2);
				}
			}
		}
		// Reset so that, with an empty list, no start-side intersection reaches the end-side
		// block.
		point = null;
		point2 = null;
		if (_pointList.Count > 1)
		{
			// The end side mirrors the start side, using the last two points and _planeDown; the
			// second flange edge here runs from point Count-3 to Count-4.
			point = Intersection.LineToPlane(new Line(_pointList[_pointList.Count - 2], _pointList[_pointList.Count - 1]), _planeDown);
			if (_isPlateFlange && _pointList.Count > 7)
			{
				point2 = Intersection.LineToPlane(new Line(_pointList[_pointList.Count - 3], _pointList[_pointList.Count - 4]), _planeDown);
			}
		}
		else if (_pointList.Count == 1)
		{
			point = Intersection.LineToPlane(new Line(_pointList[0], new Point(_pointList[0].X + 100.0, _pointList[0].Y, _pointList[0].Z)), _planeDown);
		}
		if (point != null)
		{
			if (!_isPlateFlange)
			{
				// Example: X values 0, 100, 200 with the end intersection at X 150 drop 200 and
				// append the intersection, giving 0, 100, 150.
				while (_pointList.Count > 0 && pelnovel.Compare.GT(_pointList[_pointList.Count - 1].X, point.X))
				{
					_pointList.RemoveAt(_pointList.Count - 1);
				}
				_pointList.Add(point);
			}
			else
			{
				// For flange chains the last point is replaced by the intersection when it lies
				// past it. A penultimate point equal to the intersection is first pushed one
				// segment length away from the end.
				if (pelnovel.Compare.GT(_pointList[_pointList.Count - 1].X, point.X))
				{
					if (object.Equals(_pointList[_pointList.Count - 2], point))
					{
						Vector vector3 = new Vector(_pointList[_pointList.Count - 2] - _pointList[_pointList.Count - 1]);
						_pointList[_pointList.Count - 2] = _pointList[_pointList.Count - 2] + vector3;
					}
					_pointList[_pointList.Count - 1] = new Point(point);
				}
				if (_pointList.Count > 7 && point2 != null && pelnovel.Compare.GT(_pointList[_pointList.Count - 3].X, point2.X))
				{
					if (object.Equals(_pointList[_pointList.Count - 4], point2))
					{
						Vector vector4 = new Vector(_pointList[_pointList.Count - 4] - _pointList[_pointList.Count - 3]);
						_pointList[_pointList.Count - 4] = _pointList[_pointList.Count - 4] + vector4;
					}
					_pointList[_pointList.Count - 3] = new Point(point2);
				}
			}
		}
		// GeometryUtils.RemoveConsecutiveDuplicates post-processes the list by reference before it is returned.
		GeometryUtils.RemoveConsecutiveDuplicates(ref _pointList);
		// Returns the list that was passed in, or the one RemoveConsecutiveDuplicates set through
		// ref, with its points shifted and trimmed.
		return _pointList;
	}

	/// <summary>
	/// Intersects the infinite line through the two points with _planeUp. The point is returned
	/// only when pelnovel.Geo.IsPointInLineSegment2D accepts it as lying on the segment; otherwise,
	/// including when there is no intersection, the result is null.
	/// </summary>
	public static Point GetSegmentPlaneIntersection(Point _startPoint, Point _endPoint, GeometricPlane _planeUp, bool _isPlateFlange)
	{
		Point point = null;
		Point point2 = Intersection.LineToPlane(new Line(_startPoint, _endPoint), _planeUp);
		Point result;
		if (point2 != null && pelnovel.Geo.IsPointInLineSegment2D(_startPoint, _endPoint, point2))
		{
			result = point2;
		}
		else
		{
			result = point;
		}
		return result;
	}

	/// <summary>
	/// Finds the first point from index 1 on whose X is at or beyond _iPoint.X and returns the
	/// index before it. Example: X values 0, 100, 200 and _iPoint.X 150 give 1; _iPoint.X 250
	/// matches nothing and gives 0. An empty list gives -1.
	/// </summary>
	public static int FindSegmentIndex(Point _iPoint, List<Point> _pointList, bool _isRecalculate = false)
	{
		if (_pointList.Count <= 0)
		{
			return -1;
		}
		int num = 0;
		for (int j = 1; j < _pointList.Count; j++)
		{
			if (pelnovel.Compare.GE(_pointList[j].X, _iPoint.X))
			{
				num = j - 1;
				break;
			}
		}
		// With _isRecalculate, a result of 0 becomes the last index, Count - 1, whether it came
		// from a match at index 1 or from no match.
		if (_isRecalculate && num == 0)
		{
			num = _pointList.Count - 1;
		}
		return num;
	}

	/// <summary>
	/// Builds the slab plane and its coordinate system from the contour _pointList1 and may change
	/// that contour in place: MaxMovedPoints cuts it to four points, and CheckTheExactTwoBeams may
	/// rewrite corner Z values. _vector returns the direction where the slab plane meets _gPlane.
	/// </summary>
	public static GeometricPlane CreateSlabPlane(GeometricPlane _gPlane, GeometricPlane _gPlaneExtraPart, List<Point> _pointList1, out CoordinateSystem _csOut, out Vector _vector, Part _beamLeft, Part _beamRight, Model _MyModel, bool _isSlabOnly)
	{
		GeometricPlane result = new GeometricPlane();
		_csOut = new CoordinateSystem();
		_vector = new Vector(1.0, 0.0, 0.0);
		// vector keeps the initial (1, 0, 0) so the final fallback can restore it. result2 and cs
		// are a horizontal plane and a global-axis system at the extra part's origin, or at the
		// first contour point when there is one.
		Vector vector = _vector;
		GeometricPlane result2 = new GeometricPlane(_gPlaneExtraPart.Origin, new Vector(0.0, 0.0, 1.0));
		CoordinateSystem cs = new CoordinateSystem(_gPlaneExtraPart.Origin, _vector, new Vector(0.0, 1.0, 0.0));
		if (_pointList1.Count > 0)
		{
			result2 = new GeometricPlane(_pointList1[0], new Vector(0.0, 0.0, 1.0));
			cs = new CoordinateSystem(_pointList1[0], _vector, new Vector(0.0, 1.0, 0.0));
		}
		if (_pointList1.Count > 3)
		{
			// Picks the lowest point. LE lets a later point with equal Z win, so among ties the
			// last one is used.
			int num = 0;
			for (int k = 1; k < _pointList1.Count; k++)
			{
				if (pelnovel.Compare.LE(_pointList1[k].Z, _pointList1[num].Z))
				{
					num = k;
				}
			}
			CoordinateSystem csOut;
			Vector vector3;
			GeometricPlane geometricPlane = CreatePlaneFromEdge(_gPlane, _gPlaneExtraPart, _pointList1, num, out csOut, out vector3);
			if (geometricPlane != null && csOut != null)
			{
				// LongestPartIsLeft returns the first point below the new system's XY plane; if
				// that differs from the lowest point, the plane is rebuilt from that index.
				int num2 = LongestPartIsLeft(_pointList1, csOut, _MyModel);
				if (num2 != num && num2 >= 0)
				{
					geometricPlane = CreatePlaneFromEdge(_gPlane, _gPlaneExtraPart, _pointList1, num2, out csOut, out vector3);
					num = num2;
				}
				// Forces the sign of AxisX along global X: for slab-only it ends up not pointing
				// toward positive X, otherwise not toward negative X. The non-short-circuit &
				// gives the same result as && for these bools.
				if ((pelnovel.Compare.GT(csOut.AxisX.X, 0.0) & _isSlabOnly) || (pelnovel.Compare.LT(csOut.AxisX.X, 0.0) && !_isSlabOnly))
				{
					csOut.AxisX *= -1.0;
				}
				result = geometricPlane;
				_csOut = csOut;
				_vector = vector3;
			}
			// Contours with more than four points are reduced to four before the two-beam check,
			// which runs only on exactly four corners.
			if (_pointList1.Count > 4)
			{
				MaxMovedPoints(ref _pointList1, csOut, _MyModel);
			}
			// When CheckTheExactTwoBeams moves corner Z values, the plane is rebuilt from the
			// adjusted corners using the same index choice and axis sign rule.
			if (_pointList1.Count == 4 && CheckTheExactTwoBeams(ref _pointList1, _beamLeft, _beamRight, _MyModel, _isSlabOnly, result, csOut))
			{
				int num2 = LongestPartIsLeft(_pointList1, csOut, _MyModel);
				if (num2 != num && num2 >= 0)
				{
					num = num2;
				}
				geometricPlane = CreatePlaneFromEdge(_gPlane, _gPlaneExtraPart, _pointList1, num, out csOut, out vector3);
				if ((pelnovel.Compare.GT(csOut.AxisX.X, 0.0) & _isSlabOnly) || (pelnovel.Compare.LT(csOut.AxisX.X, 0.0) && !_isSlabOnly))
				{
					csOut.AxisX *= -1.0;
				}
				result = geometricPlane;
				_csOut = csOut;
				_vector = vector3;
			}
		}
		else if (_pointList1.Count == 3)
		{
			// For a triangle, point 1 is the corner. The edge whose direction has the larger X
			// share picks which outer point, 0 or 2, sets the local X axis.
			Vector vector4 = new Vector(_pointList1[0] - _pointList1[1]);
			Vector vector5 = new Vector(_pointList1[2] - _pointList1[1]);
			vector4.Normalize();
			vector5.Normalize();
			int num3;
			if (pelnovel.Compare.GT(Math.Abs(vector4.X * 100.0), Math.Abs(vector5.X * 100.0)))
			{
				num3 = 0;
			}
			else
			{
				num3 = 2;
			}
			result = new GeometricPlane(new Point(_pointList1[1]), vector4, vector5);
			vector4 = new Vector(Intersection.PlaneToPlane(result, _gPlane).Direction);
			_vector = new Vector(vector4);
			Line line = Intersection.PlaneToPlane(result, _gPlaneExtraPart);
			vector5 = new Vector(line.Direction);
			// Projects the chosen outer point onto the line where the slab plane meets the extra
			// part's plane. The local X axis runs from that foot to the point, and the line's
			// direction becomes the Y axis.
			double value = vector5.Dot(new Vector(_pointList1[num3] - line.Origin));
			Point point = new Point(line.Origin + value * vector5);
			vector4 = new Vector(_pointList1[num3] - point);
			vector4.Normalize();
			vector5.Normalize();
			// A zero axis, or one parallel to the Y direction, cannot span a system, so the
			// direction along _gPlane is used instead.
			if (vector4.Equals(new Vector()) || vector4.Equals(vector5) || vector4.Equals(vector5 * -1.0))
			{
				vector4 = _vector;
			}
			vector4.Normalize();
			_csOut = new CoordinateSystem(new Point(_pointList1[1]), vector4, vector5);
			result = new GeometricPlane(new Point(_pointList1[1]), vector4, vector5);
		}
		// The horizontal defaults result2 and cs are used only when _vector ends up as the zero
		// vector. With fewer than three points no branch runs and _vector stays (1, 0, 0), so a
		// default-constructed GeometricPlane and CoordinateSystem are returned.
		if (_vector == new Vector())
		{
			_vector = vector;
			result = result2;
			_csOut = cs;
		}
		return result;
	}

	/// <summary>
	/// Builds a plane at the corner after _solveIndex, spanned by the edges to its two neighbours,
	/// with indices wrapping. Example: four points and _solveIndex 3 give neighbour 0, corner 1 and
	/// neighbour 2. If the plane has no intersection line with _gPlane or _gPlaneExtraPart, the
	/// plane is returned early and _csOut stays null, which CreateSlabPlane checks.
	/// </summary>
	public static GeometricPlane CreatePlaneFromEdge(GeometricPlane _gPlane, GeometricPlane _gPlaneExtraPart, List<Point> _pointList1, int _solveIndex, out CoordinateSystem _csOut, out Vector _vector)
	{
		_csOut = null;
		_vector = new Vector(1.0, 0.0, 0.0);
		int num = (_solveIndex + 1) % _pointList1.Count;
		int num2 = (_solveIndex + 2) % _pointList1.Count;
		int num3 = (_solveIndex + 3) % _pointList1.Count;
		Vector normal = new Vector(_pointList1[num] - _pointList1[num2]);
		Vector vector = new Vector(_pointList1[num3] - _pointList1[num2]);
		normal.Normalize();
		vector.Normalize();
		int num4;
		// The neighbour whose edge has the larger absolute X component sets the local X axis; when
		// GT fails, including on a tie, the third point is used.
		if (pelnovel.Compare.GT(Math.Abs(normal.X * 100.0), Math.Abs(vector.X * 100.0)))
		{
			num4 = num;
		}
		else
		{
			num4 = num3;
		}
		GeometricPlane geometricPlane = new GeometricPlane(new Point(_pointList1[num2]), normal, vector);
		Line line = Intersection.PlaneToPlane(geometricPlane, _gPlane);
		if (line == null)
		{
			return geometricPlane;
		}
		normal = new Vector(line.Direction);
		_vector = new Vector(normal);
		Line line2 = Intersection.PlaneToPlane(geometricPlane, _gPlaneExtraPart);
		if (line2 == null)
		{
			return geometricPlane;
		}
		vector = new Vector(line2.Direction);
		// Same construction as the triangle case of CreateSlabPlane: the foot of the chosen
		// neighbour on the extra-part line starts the X axis, and the line direction is Y.
		double value = vector.Dot(new Vector(_pointList1[num4] - line2.Origin));
		Point point = new Point(line2.Origin + value * vector);
		normal = new Vector(_pointList1[num4] - point);
		normal.Normalize();
		vector.Normalize();
		if (normal.Equals(new Vector()) || normal.Equals(vector) || normal.Equals(vector * -1.0))
		{
			normal = _vector;
		}
		normal.Normalize();
		_csOut = new CoordinateSystem(new Point(_pointList1[num2]), normal, vector);
		geometricPlane = new GeometricPlane(new Point(_pointList1[num2]), normal, vector);
		return geometricPlane;
	}

	/// <summary>
	/// Inserts a Fitting or a CutPlane into the model for edges of the closed polygon _pointList1.
	/// Each plane stands at a vertex and runs toward the previous vertex, with index 0 wrapping to
	/// the last. Nothing is returned; the beam gets new child objects through Insert.
	/// </summary>
	public static void CutBeamWithContour(ref Beam _beam, List<Point> _pointList1, Point _startPoint, Point _endPoint)
	{
		// The beam direction is scaled to length 100 so it can be compared with plane AxisX, which
		// is also scaled to 100.
		Vector vector = new Vector(_endPoint - _startPoint);
		vector.Normalize(100.0);
		int num2 = -1;
		// The sign of the vertical AxisY follows the beam's Position.Plane for fittings, and the
		// orientation reported by GetPolygonOrientation for cut planes.
		if (_beam.Position.Plane == Position.PlaneEnum.RIGHT)
		{
			num2 = 1;
		}
		int num3 = -1;
		if (pelnovel.PolygonOperation.GetPolygonOrientation(_pointList1))
		{
			num3 = 1;
		}
		for (int i = 0; i < _pointList1.Count; i++)
		{
			int num4 = i - 1;
			if (i == 0)
			{
				num4 = _pointList1.Count - 1;
			}
			Tekla.Structures.Model.Plane plane2 = new Tekla.Structures.Model.Plane();
			Fitting fitting = new Fitting();
			CutPlane cutPlane = new CutPlane();
			plane2.Origin = _pointList1[i];
			plane2.AxisX = new Vector(_pointList1[num4] - _pointList1[i]);
			plane2.AxisY = new Vector(0.0, 0.0, (double)(num2 * 100));
			plane2.AxisX.Normalize(100.0);
			// An edge where exactly one end coincides in XY with a beam end gets a Fitting. In a
			// three-point polygon it falls through to the cut-plane test instead.
			if ((IsAlignedWithSegment(_pointList1[i], _beam.StartPoint, _beam.EndPoint) && !IsAlignedWithSegment(_pointList1[num4], _beam.StartPoint, _beam.EndPoint)) || (!IsAlignedWithSegment(_pointList1[i], _beam.StartPoint, _beam.EndPoint) && IsAlignedWithSegment(_pointList1[num4], _beam.StartPoint, _beam.EndPoint)))
			{
				if (_pointList1.Count != 3)
				{
					fitting.Plane = plane2;
					fitting.Father = _beam;
					fitting.Insert();
					continue;
				}
			}
			// A CutPlane is inserted unless both ends coincide with beam ends, or the edge is an
			// ordinary side edge: not parallel to the beam, not in a triangle, and not steep.
			// Steep means |Y| above 1.5 |X|. Example: AxisX (30, 100) is cut since 100 > 45, while
			// (100, 30) in a four-point polygon is not.
			if (!((IsAlignedWithSegment(_pointList1[i], _beam.StartPoint, _beam.EndPoint) && IsAlignedWithSegment(_pointList1[num4], _beam.StartPoint, _beam.EndPoint)) || (!plane2.AxisX.Equals(vector) && !plane2.AxisX.Equals(vector * -1.0) && _pointList1.Count != 3 && !pelnovel.Compare.GT(Math.Abs(plane2.AxisX.Y), Math.Abs(plane2.AxisX.X) * 1.5))))
			{
				plane2.AxisY = new Vector(0.0, 0.0, (double)(num3 * 100));
				cutPlane.Plane = plane2;
				cutPlane.Father = _beam;
				cutPlane.Insert();
			}
		}
	}

	/// <summary>
	/// Maps 0 to 3 onto FRONT, TOP, BACK and BELOW; any other value, negative ones included, gives
	/// FRONT.
	/// </summary>
	public static Position.RotationEnum ToRotationEnum(int _rotationValue)
	{
		Position.RotationEnum result;
		switch (_rotationValue)
		{
		case 0:
			result = Position.RotationEnum.FRONT;
			break;
		case 1:
			result = Position.RotationEnum.TOP;
			break;
		case 2:
			result = Position.RotationEnum.BACK;
			break;
		case 3:
			result = Position.RotationEnum.BELOW;
			break;
		default:
			result = Position.RotationEnum.FRONT;
			break;
		}
		return result;
	}

	/// <summary>
	/// True when _point1 matches _point3 or _point2 in X and Y, with Z ignored. It checks the two
	/// end points only, not positions between them.
	/// </summary>
	public static bool IsAlignedWithSegment(Point _point1, Point _point2, Point _point3)
	{
		if (pelnovel.Compare.EQ(_point1.X, _point3.X) && pelnovel.Compare.EQ(_point1.Y, _point3.Y))
		{
			return true;
		}
		if (pelnovel.Compare.EQ(_point1.X, _point2.X))
		{
			return pelnovel.Compare.EQ(_point1.Y, _point2.Y);
		}
		return false;
	}

	/// <summary>
	/// True when _point lies within 2.5 of any vertex in the XY plane, the limit included. Edges
	/// between vertices are not measured, and an empty list gives false.
	/// </summary>
	public static bool IsNearContour(List<Point> _pointList1, Point _point)
	{
		bool result = false;
		double num = 2.5;
		bool result2;
		for (int i = 0; i < _pointList1.Count; i++)
		{
			if (pelnovel.Compare.LE(Distance.PointToPoint(new Point(_point.X, _point.Y), new Point(_pointList1[i].X, _pointList1[i].Y)), num))
			{
				result2 = true;
				return result2;
			}
		}
		result2 = result;
		return result2;
	}

	/// <summary>
	/// Finds how far the corners of the four-point slab contour _pointArray must move in Z to sit
	/// on the left and right beams. It writes the new Z into the corners in place and reports which
	/// pairs moved; points 0 and 3 form one pair, 1 and 2 the other. Hits come from
	/// GetSetLinePoints and GetCutPlanePoints, probing 1000 along _planeUp's normal.
	/// </summary>
	public static CS_Filigree_slabs_on_beams_Net_m079.Constants.MoveSide GetMoveSide(ref List<Point> _pointArray, Part _beamLeft, Part _beamRight, Model _MyModel, bool _isMain, GeometricPlane _planeUp, CS_Filigree_slabs_on_beams_Net_m079.FiligreeObject.ListType _listType, bool _isSplitBoth)
	{
		pelnovel.Intersect.PlaneSolidIntersect planeSolidIntersect = new pelnovel.Intersect.PlaneSolidIntersect(_MyModel);
		pelnovel.Intersect.LineSolidIntersect lineSolidIntersect = new pelnovel.Intersect.LineSolidIntersect(_MyModel);
		List<Point> list = new List<Point>();
		List<Point> list2 = new List<Point>();
		Vector vector = 1000.0 * _planeUp.Normal;
		// isCrossSide is set for a main slab on the Right list or a non-main slab on the Left
		// list; the cut-plane probe then uses edge 0-3 for both beams.
		bool isCrossSide = _isMain ? _listType == CS_Filigree_slabs_on_beams_Net_m079.FiligreeObject.ListType.Right : _listType == CS_Filigree_slabs_on_beams_Net_m079.FiligreeObject.ListType.Left;
		CS_Filigree_slabs_on_beams_Net_m079.Constants.MoveSide result = CS_Filigree_slabs_on_beams_Net_m079.Constants.MoveSide.Nothing;
		if (_listType != CS_Filigree_slabs_on_beams_Net_m079.FiligreeObject.ListType.Right && _beamLeft != null)
		{
			list.AddRange(GetSetLinePoints(planeSolidIntersect, vector, _pointArray, _beamLeft));
			if ((_isMain && _listType == CS_Filigree_slabs_on_beams_Net_m079.FiligreeObject.ListType.Main) || isCrossSide)
			{
				list.AddRange(GetCutPlanePoints(lineSolidIntersect, planeSolidIntersect, vector, _pointArray[0], _pointArray[3], _beamLeft));
			}
			else
			{
				list.AddRange(GetCutPlanePoints(lineSolidIntersect, planeSolidIntersect, vector, _pointArray[1], _pointArray[2], _beamLeft));
			}
		}
		if (_listType != CS_Filigree_slabs_on_beams_Net_m079.FiligreeObject.ListType.Left && _beamRight != null)
		{
			list2.AddRange(GetSetLinePoints(planeSolidIntersect, vector, _pointArray, _beamRight));
			if ((!_isMain && _listType == CS_Filigree_slabs_on_beams_Net_m079.FiligreeObject.ListType.Main) || isCrossSide)
			{
				list2.AddRange(GetCutPlanePoints(lineSolidIntersect, planeSolidIntersect, vector, _pointArray[0], _pointArray[3], _beamRight));
			}
			else
			{
				list2.AddRange(GetCutPlanePoints(lineSolidIntersect, planeSolidIntersect, vector, _pointArray[1], _pointArray[2], _beamRight));
			}
		}
		if (list.Count >= 2 || list2.Count >= 2)
		{
			CS_Filigree_slabs_on_beams_Net_m079.Constants.PolygonProperties polygonProperties = CS_Filigree_slabs_on_beams_Net_m079.PointUtils.CreateComplexPolygon(_pointArray);
			double num = 0.0;
			double num2 = 0.0;
			double num3 = double.MaxValue;
			double num4 = double.MaxValue;
			bool flag = false;
			bool flag2 = false;
			// Only hits whose Y lies between the contour's minY and maxY, or within 20 of either,
			// count. The lowest negative Z is kept in num, the lowest positive Z in num3, and a
			// zero Z sets flag.
			for (int i = 0; i < list.Count; i++)
			{
				bool flag3 = pelnovel.Compare.IE(list[i].Y, polygonProperties.minY, polygonProperties.maxY);
				bool flag4 = false;
				if (!flag3)
				{
					flag4 = GeometryUtils.IsWithinTolerance(list[i].Y, polygonProperties.minY, 20.0);
					flag4 |= GeometryUtils.IsWithinTolerance(list[i].Y, polygonProperties.maxY, 20.0);
				}
				if (flag3 || flag4)
				{
					if (pelnovel.Compare.LT(list[i].Z, num))
					{
						num = list[i].Z;
					}
					else if (pelnovel.Compare.GT(list[i].Z, 0.0) && pelnovel.Compare.LT(list[i].Z, num3))
					{
						num3 = list[i].Z;
					}
					else if (pelnovel.Compare.ZR(list[i].Z))
					{
						flag = true;
					}
				}
			}
			// A positive height is used only when no negative and no zero hit was seen. Example:
			// hits at Z -40, -15 and 25 give -40; hits at 25 and 60 give 25; hits at 0 and 25
			// leave 0, so nothing moves.
			if (pelnovel.Compare.ZR(num) && !flag && pelnovel.Compare.NE(num3, double.MaxValue))
			{
				num = num3;
			}
			// The left height moves all four corners for a Left list, corners 0 and 3 for a main
			// slab, and corners 1 and 2 otherwise.
			if (pelnovel.Compare.NZ(num) && _listType != CS_Filigree_slabs_on_beams_Net_m079.FiligreeObject.ListType.Right)
			{
				if (_listType == CS_Filigree_slabs_on_beams_Net_m079.FiligreeObject.ListType.Left)
				{
					_pointArray[0].Z = num;
					_pointArray[3].Z = num;
					_pointArray[1].Z = num;
					_pointArray[2].Z = num;
					result = CS_Filigree_slabs_on_beams_Net_m079.Constants.MoveSide.Both;
				}
				else if (_isMain)
				{
					_pointArray[0].Z = num;
					_pointArray[3].Z = num;
					result = CS_Filigree_slabs_on_beams_Net_m079.Constants.MoveSide.Move03;
				}
				else
				{
					_pointArray[1].Z = num;
					_pointArray[2].Z = num;
					result = CS_Filigree_slabs_on_beams_Net_m079.Constants.MoveSide.Move12;
				}
			}
			// The right beam repeats the same search, using num2, num4 and flag2.
			for (int j = 0; j < list2.Count; j++)
			{
				bool flag5 = pelnovel.Compare.IE(list2[j].Y, polygonProperties.minY, polygonProperties.maxY);
				bool flag6 = false;
				if (!flag5)
				{
					flag6 = GeometryUtils.IsWithinTolerance(list2[j].Y, polygonProperties.minY, 20.0);
					flag6 |= GeometryUtils.IsWithinTolerance(list2[j].Y, polygonProperties.maxY, 20.0);
				}
				if (flag5 || flag6)
				{
					if (pelnovel.Compare.LT(list2[j].Z, num2))
					{
						num2 = list2[j].Z;
					}
					else if (pelnovel.Compare.GT(list2[j].Z, 0.0) && pelnovel.Compare.LT(list2[j].Z, num4))
					{
						num4 = list2[j].Z;
					}
					else if (pelnovel.Compare.ZR(list2[j].Z))
					{
						flag2 = true;
					}
				}
			}
			if (pelnovel.Compare.ZR(num2) && !flag2 && pelnovel.Compare.NE(num4, double.MaxValue))
			{
				num2 = num4;
			}
			// The right height moves the pair opposite to the one the left height moves. If the
			// left already moved the other pair, the result becomes Both; a Right list moves all
			// four corners.
			if (pelnovel.Compare.NZ(num2) && _listType != CS_Filigree_slabs_on_beams_Net_m079.FiligreeObject.ListType.Left)
			{
				if (_listType == CS_Filigree_slabs_on_beams_Net_m079.FiligreeObject.ListType.Right)
				{
					_pointArray[0].Z = num2;
					_pointArray[3].Z = num2;
					_pointArray[1].Z = num2;
					_pointArray[2].Z = num2;
					result = CS_Filigree_slabs_on_beams_Net_m079.Constants.MoveSide.Both;
				}
				else if (_isMain)
				{
					_pointArray[1].Z = num2;
					_pointArray[2].Z = num2;
					if (result == CS_Filigree_slabs_on_beams_Net_m079.Constants.MoveSide.Move03)
					{
						result = CS_Filigree_slabs_on_beams_Net_m079.Constants.MoveSide.Both;
					}
					else
					{
						result = CS_Filigree_slabs_on_beams_Net_m079.Constants.MoveSide.Move12;
					}
				}
				else
				{
					_pointArray[0].Z = num2;
					_pointArray[3].Z = num2;
					if (result == CS_Filigree_slabs_on_beams_Net_m079.Constants.MoveSide.Move12)
					{
						result = CS_Filigree_slabs_on_beams_Net_m079.Constants.MoveSide.Both;
					}
					else
					{
						result = CS_Filigree_slabs_on_beams_Net_m079.Constants.MoveSide.Move03;
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Collects hits of the part's fitted solid with two planes: one through corners 0 and 1, one
	/// through 2 and 3, each also holding a point offset by _vector. A result is taken only when
	/// its first list has at least two points, and then all its lists are appended.
	/// </summary>
	private static List<Point> GetSetLinePoints(pelnovel.Intersect.PlaneSolidIntersect _psInt, Vector _vector, List<Point> _pointArray, Part _beamPart)
	{
		PointCollector pointCollector = new PointCollector();
		pointCollector.Points = new List<Point>();
		List<List<Point>> list = _psInt.PlaneIntersectList(_beamPart, _pointArray[0], _pointArray[1], _pointArray[0] + _vector, Solid.SolidCreationTypeEnum.FITTED);
		if (list != null && list.Count > 0 && list[0].Count >= 2)
		{
			list.ForEach(new Action<List<Point>>(pointCollector.AddStartPoints));
		}
		list = _psInt.PlaneIntersectList(_beamPart, _pointArray[2], _pointArray[3], _pointArray[2] + _vector, Solid.SolidCreationTypeEnum.FITTED);
		if (list != null && list.Count > 0 && list[0].Count >= 2)
		{
			list.ForEach(new Action<List<Point>>(pointCollector.AddEndPoints));
		}
		return pointCollector.Points;
	}

	/// <summary>
	/// Probes the part with lines from each edge end along _vector, and if both ends hit, those
	/// hits are the answer. Otherwise a plane through the edge is also intersected, and its points
	/// with non-zero Z and X within the edge's X range are added to any line hits already found.
	/// Example: ends at X 500 and 100 give the range 100 to 500.
	/// </summary>
	private static List<Point> GetCutPlanePoints(pelnovel.Intersect.LineSolidIntersect _lsInt, pelnovel.Intersect.PlaneSolidIntersect _psInt, Vector _vector, Point _startPoint, Point _endPoint, Part _beamPart)
	{
		List<Point> list = new List<Point>();
		List<Point> list2 = new List<Point>();
		list2.AddRange(_lsInt.LineIntersect(_beamPart, new Line(_startPoint, _startPoint + _vector), Solid.SolidCreationTypeEnum.FITTED));
		bool flag = list2.Count == 0;
		list.AddRange(list2);
		list2.Clear();
		list2.AddRange(_lsInt.LineIntersect(_beamPart, new Line(_endPoint, _endPoint + _vector), Solid.SolidCreationTypeEnum.FITTED));
		list.AddRange(list2);
		if (!flag && list2.Count != 0)
		{
			return list;
		}
		list2.Clear();
		List<List<Point>> list3 = _psInt.PlaneIntersectList(_beamPart, _startPoint, _endPoint, _startPoint + _vector, Solid.SolidCreationTypeEnum.FITTED);
		if (list3.Count == 0)
		{
			return list;
		}
		double num = _startPoint.X;
		double num2 = _endPoint.X;
		if (pelnovel.Compare.GT(num, num2))
		{
			double num3 = num;
			num = num2;
			num2 = num3;
		}
		for (int num4 = 0; num4 < list3.Count; num4++)
		{
			list2 = list3[num4];
			for (int i = 0; i < list2.Count; i++)
			{
				if (pelnovel.Compare.NZ(list2[i].Z) && pelnovel.Compare.IE(list2[i].X, num, num2))
				{
					list.Add(list2[i]);
				}
			}
		}
		list2.Clear();
		return list;
	}

	/// <summary>
	/// Sets the Z of corners 0 and 3 from the right beam and of corners 1 and 2 from the left beam,
	/// where the beams meet the contour's side planes. Returns true if either pair changed. Hits
	/// are read and the corner Z values written between SetPlane Begin with _cSys and End.
	/// </summary>
	private static bool CheckTheExactTwoBeams(ref List<Point> _pointArray, Part _beamLeft, Part _beamRight, Model _MyModel, bool _isMain, GeometricPlane _planeTop, CoordinateSystem _cSys)
	{
		SideIntersections sideIntersections = new SideIntersections();
		pelnovel.Intersect.PlaneSolidIntersect planeSolidIntersect = new pelnovel.Intersect.PlaneSolidIntersect(_MyModel);
		sideIntersections.UpperPoints = new List<Point>();
		sideIntersections.LowerPoints = new List<Point>();
		bool result = false;
		if (_beamRight != null)
		{
			List<List<Point>> list = planeSolidIntersect.PlaneIntersectList(_beamRight, _pointArray[0], _pointArray[1], _pointArray[0] + 100.0 * _planeTop.Normal, Solid.SolidCreationTypeEnum.FITTED);
			if (list != null && list.Count > 0 && list[0].Count >= 2)
			{
				list.ForEach(new Action<List<Point>>(sideIntersections.AddFirstUpperList));
			}
			list = planeSolidIntersect.PlaneIntersectList(_beamRight, _pointArray[2], _pointArray[3], _pointArray[2] + _planeTop.Normal * 100.0, Solid.SolidCreationTypeEnum.FITTED);
			if (list != null && list.Count > 0 && list[0].Count >= 2)
			{
				list.ForEach(new Action<List<Point>>(sideIntersections.AddSecondUpperList));
			}
		}
		if (_beamLeft != null)
		{
			List<List<Point>> list = planeSolidIntersect.PlaneIntersectList(_beamLeft, _pointArray[2], _pointArray[3], _pointArray[2] + _planeTop.Normal * 100.0, Solid.SolidCreationTypeEnum.FITTED);
			if (list != null && list.Count > 0 && list[0].Count >= 2)
			{
				list.ForEach(new Action<List<Point>>(sideIntersections.AddFirstLowerList));
			}
			list = planeSolidIntersect.PlaneIntersectList(_beamLeft, _pointArray[0], _pointArray[1], _pointArray[0] + 100.0 * _planeTop.Normal, Solid.SolidCreationTypeEnum.FITTED);
			if (list != null && list.Count > 0 && list[0].Count >= 2)
			{
				list.ForEach(new Action<List<Point>>(sideIntersections.AddSecondLowerList));
			}
		}
		if (sideIntersections.UpperPoints.Count >= 2 || sideIntersections.LowerPoints.Count >= 2)
		{
			pelnovel.SetPlane setPlane = new pelnovel.SetPlane(_MyModel);
			setPlane.AddList(sideIntersections.UpperPoints);
			setPlane.AddList(sideIntersections.LowerPoints);
			setPlane.AddList(_pointArray);
			setPlane.Begin(_cSys);
			CS_Filigree_slabs_on_beams_Net_m079.Constants.PolygonProperties polygonProperties = CS_Filigree_slabs_on_beams_Net_m079.PointUtils.CreateComplexPolygon(_pointArray);
			double num = 0.0;
			double num2 = 0.0;
			// Keeps the highest positive Z among upper hits. For _isMain a hit counts only with Y
			// above minY, otherwise only with Y below maxY; lower hits use the opposite Y tests. A
			// zero result leaves that pair unchanged.
			for (int i = 0; i < sideIntersections.UpperPoints.Count; i++)
			{
				if (pelnovel.Compare.GT(sideIntersections.UpperPoints[i].Z, num))
				{
					if (_isMain)
					{
						if (pelnovel.Compare.GT(sideIntersections.UpperPoints[i].Y, polygonProperties.minY))
						{
							num = sideIntersections.UpperPoints[i].Z;
						}
					}
					else if (pelnovel.Compare.LT(sideIntersections.UpperPoints[i].Y, polygonProperties.maxY))
					{
						num = sideIntersections.UpperPoints[i].Z;
					}
				}
			}
			for (int j = 0; j < sideIntersections.LowerPoints.Count; j++)
			{
				if (pelnovel.Compare.GT(sideIntersections.LowerPoints[j].Z, num2))
				{
					if (_isMain)
					{
						if (pelnovel.Compare.LT(sideIntersections.LowerPoints[j].Y, polygonProperties.maxY))
						{
							num2 = sideIntersections.LowerPoints[j].Z;
						}
					}
					else if (pelnovel.Compare.GT(sideIntersections.LowerPoints[j].Y, polygonProperties.minY))
					{
						num2 = sideIntersections.LowerPoints[j].Z;
					}
				}
			}
			if (pelnovel.Compare.NZ(num))
			{
				result = true;
				_pointArray[0].Z = num;
				_pointArray[3].Z = num;
			}
			if (pelnovel.Compare.NZ(num2))
			{
				result = true;
				_pointArray[1].Z = num2;
				_pointArray[2].Z = num2;
			}
			setPlane.End();
		}
		return result;
	}

	/// <summary>
	/// Moves the slab plane and coordinate system in Z to the lowest hit of _beamExtraContour on
	/// the contour's side planes. Returns true and sets _zDiff when a shift is applied; otherwise
	/// _zDiff is 0 and nothing changes. The plane origin is added to SetPlane with the contour so
	/// it sits inside the same Begin and End.
	/// </summary>
	public static bool TryAdjustPlaneToParts(ref List<Point> _pointArray, Part _beamExtraContour, Model _MyModel, bool _isMain, ref GeometricPlane _gPlane, ref CoordinateSystem _csVector, bool _isSplitBoth, out double _zDiff)
	{
		BottomIntersections bottomIntersections = new BottomIntersections();
		pelnovel.Intersect.PlaneSolidIntersect planeSolidIntersect = new pelnovel.Intersect.PlaneSolidIntersect(_MyModel);
		bottomIntersections.Points = new List<Point>();
		bool result = false;
		_zDiff = 0.0;
		if (_beamExtraContour != null)
		{
			// Edge 2-3 is probed only when the contour has more than three points, and edge 0-1
			// always, so _pointArray needs at least two points.
			int num = 3;
			if (_pointArray.Count > 3)
			{
				List<List<Point>> list = planeSolidIntersect.PlaneIntersectList(_beamExtraContour, _pointArray[2], _pointArray[num], _pointArray[2] + _gPlane.Normal * 100.0, Solid.SolidCreationTypeEnum.FITTED);
				if (list != null && list.Count > 0 && list[0].Count >= 2)
				{
					list.ForEach(new Action<List<Point>>(bottomIntersections.AddFirstList));
				}
			}
			List<List<Point>> list2 = planeSolidIntersect.PlaneIntersectList(_beamExtraContour, _pointArray[0], _pointArray[1], _pointArray[0] + 100.0 * _gPlane.Normal, Solid.SolidCreationTypeEnum.FITTED);
			if (list2 != null && list2.Count > 0 && list2[0].Count >= 2)
			{
				list2.ForEach(new Action<List<Point>>(bottomIntersections.AddSecondList));
			}
		}
		if (bottomIntersections.Points.Count >= 2)
		{
			pelnovel.SetPlane setPlane = new pelnovel.SetPlane(_MyModel);
			setPlane.AddList(bottomIntersections.Points);
			setPlane.AddList(_pointArray);
			setPlane.AddPoints(new Point[]
			{
				_gPlane.Origin
			});
			setPlane.Begin(_csVector);
			// flag is true when exactly one of _isMain and _isSplitBoth is set; it chooses whether
			// the lowest hit must lie below maxY or above minY.
			bool flag = (_isMain && !_isSplitBoth) || (!_isMain && _isSplitBoth);
			CS_Filigree_slabs_on_beams_Net_m079.Constants.PolygonProperties polygonProperties = CS_Filigree_slabs_on_beams_Net_m079.PointUtils.CreateComplexPolygon(_pointArray);
			double num2 = polygonProperties.minZ;
			// After sorting with GeometryUtils.CompareByZDescending, the last point is the one tested. The offset
			// is applied only when its Z is below the contour's minZ.
			bottomIntersections.Points.Sort(new Comparison<Point>(GeometryUtils.CompareByZDescending));
			int num3 = bottomIntersections.Points.Count - 1;
			if (pelnovel.Compare.LT(bottomIntersections.Points[num3].Z, num2))
			{
				if (flag)
				{
					if (pelnovel.Compare.LT(bottomIntersections.Points[num3].Y, polygonProperties.maxY))
					{
						num2 = bottomIntersections.Points[num3].Z;
					}
				}
				else if (pelnovel.Compare.GT(bottomIntersections.Points[num3].Y, polygonProperties.minY))
				{
					num2 = bottomIntersections.Points[num3].Z;
				}
			}
			// The shift added to both origins and returned in _zDiff is the value num2 itself, the
			// lowest accepted hit Z. Example: minZ 0 and an accepted hit at -60 shift both origins
			// by -60.
			if (pelnovel.Compare.NE(num2, polygonProperties.minZ))
			{
				result = true;
				// The Origin objects of _csVector and _gPlane are changed in place, so anything
				// else holding those objects sees the move too.
				_csVector.Origin.Z += num2;
				_gPlane.Origin.Z += num2;
				_zDiff = num2;
			}
			setPlane.End();
		}
		return result;
	}

	/// <summary>
	/// Returns the index of the first point whose Z is below zero, read between SetPlane Begin with
	/// cs and End, or -1 if there is none.
	/// </summary>
	private static int LongestPartIsLeft(List<Point> plankenPolygon, CoordinateSystem cs, Model myModel)
	{
		pelnovel.SetPlane cutBeamPlane = new pelnovel.SetPlane(myModel);
		cutBeamPlane.AddList(plankenPolygon);
		cutBeamPlane.Begin(cs);
		int index = -1;
		for (int i = 0; i < plankenPolygon.Count; i++)
		{
			if (!(pelnovel.Compare.LT(plankenPolygon[i].Z, 0.0))) continue;
			index = i;
			break;
		}
		cutBeamPlane.End();
		return index;
	}

	/// <summary>
	/// Reduces the polygon to four points by removing entries of an X-sorted copy from its third
	/// entry on. Example: six points keep the two with the smallest X and the two with the largest
	/// X. List.Remove drops the first entry matched by Equals.
	/// </summary>
	private static void MaxMovedPoints(ref List<Point> plankenPolygon, CoordinateSystem cs, Model myModel)
	{
		pelnovel.SetPlane cutBeamPlane = new pelnovel.SetPlane(myModel);
		cutBeamPlane.AddList(plankenPolygon);
		cutBeamPlane.Begin(cs);
		List<Point> tmpPolygon = new List<Point>(plankenPolygon);
		tmpPolygon.Sort(new Comparison<Point>(GeometryUtils.CompareByX));
		int i = 2;
		while (plankenPolygon.Count > 4)
		{
			plankenPolygon.Remove(tmpPolygon[i]);
			i++;
		}
		cutBeamPlane.End();
	}

	/// <summary>
	/// Returns the plate's contour points raised by its thickness, parsed with int.Parse from the
	/// profile string, so a non-integer profile throws. Full thickness is added by default, half
	/// for MIDDLE depth and none for BEHIND, plus each point's chamfer DZ1. Example: profile 60 at
	/// MIDDLE with DZ1 5 raises a point by 35. planke must be a ContourPlate.
	/// </summary>
	public static List<Point> GetContourPlatePoints(Part planke)
	{
		ContourPlate drawPlate = planke as ContourPlate;
		List<Point> pointList = new List<Point>();
		double num2 = (double)int.Parse(planke.Profile.ProfileString);
		if (planke.Position.Depth == Position.DepthEnum.BEHIND)
		{
			num2 = 0.0;
		}
		else if (planke.Position.Depth == Position.DepthEnum.MIDDLE)
		{
			num2 /= 2.0;
		}
		for (int i = 0; i < drawPlate.Contour.ContourPoints.Count; i++)
		{
			ContourPoint cp = drawPlate.Contour.ContourPoints[i] as ContourPoint;
			// point and cp are the same object, so the Z shift changes the ContourPoint taken from
			// the contour list.
			Point point = cp;
			point.Z += num2 + cp.Chamfer.DZ1;
			pointList.Add(point);
		}
		return pointList;
	}

	/// <summary>
	/// Walks the closed polygon edge by edge, starting with the edge from the last point to the
	/// first, and collects where each segment crosses gPlaneNew. An intersection already in the
	/// list by Equals is skipped, and the input list must not be empty.
	/// </summary>
	public static List<Point> ClipPolygonToPlane(List<Point> pointList, GeometricPlane gPlaneNew)
	{
		List<Point> list = new List<Point>();
		Point point = pointList[pointList.Count - 1];
		for (int i = 0; i < pointList.Count; i++)
		{
			Point point2 = Intersection.LineSegmentToPlane(new LineSegment(point, pointList[i]), gPlaneNew);
			if (point2 != null)
			{
				if (!list.Contains(point2))
					list.Add(point2);
			}
			point = pointList[i];
		}
		return list;
	}

	/// <summary>
	/// Splitting on single spaces leaves empty entries for runs of spaces. Those, and entries
	/// int.TryParse rejects, are skipped. Example: "3 x  7" gives 3 and 7.
	/// </summary>
	public static List<int> ParseIntegers(string input)
	{
		List<int> list = new List<int>();
		string[] array = input.Split(' ');
		foreach (string text in array)
		{
			if (text != string.Empty)
			{
				int item;
				if (int.TryParse(text, out item))
				{
					list.Add(item);
				}
			}
		}
		return list;
	}

	public static List<string> ToStringList(string input)
	{
		// Entries are separated by spaces; runs of spaces give no empty entries.
		return input.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
	}

	public static List<double> ToDoubleList(string input)
	{
		// As ParseIntegers: entries that are not numbers are dropped.
		List<double> list = new List<double>();
		// double.TryParse here uses the current culture's number format.
		foreach (string text in ToStringList(input))
		{
			double item;
			if (double.TryParse(text, out item))
			{
				list.Add(item);
			}
		}
		return list;
	}

	public static void AddPolygon(List<Point> _pointList, ref CS_Filigree_slabs_on_beams_Net_m079.Constants.PolygonProperties _properties, bool _withZ)
	{
		// Widens the extent by the points; the Z range only when _withZ is set.
		foreach (Point point in _pointList)
		{
			_properties.minX = Math.Min(_properties.minX, point.X);
			_properties.maxX = Math.Max(_properties.maxX, point.X);
			_properties.minY = Math.Min(_properties.minY, point.Y);
			_properties.maxY = Math.Max(_properties.maxY, point.Y);
			if (_withZ)
			{
				_properties.minZ = Math.Min(_properties.minZ, point.Z);
				_properties.maxZ = Math.Max(_properties.maxZ, point.Z);
			}
		}
	}

	public static CS_Filigree_slabs_on_beams_Net_m079.Constants.CutWithPlane testHPpointForXcut(Point _point, List<Point> _pointList, bool _isOneToLeft)
	{
		// A point before the list's first X is cut by the start plane (reported as OneToLeft when
		// _isOneToLeft is set), one past its last X by the end plane.
		if (pelnovel.Compare.LT(_point.X, _pointList[0].X))
		{
			return _isOneToLeft ? CS_Filigree_slabs_on_beams_Net_m079.Constants.CutWithPlane.OneToLeft : CS_Filigree_slabs_on_beams_Net_m079.Constants.CutWithPlane.CutStartPlane;
		}
		if (pelnovel.Compare.GT(_point.X, _pointList[_pointList.Count - 1].X))
		{
			return CS_Filigree_slabs_on_beams_Net_m079.Constants.CutWithPlane.CutEndPlane;
		}
		// An X equal to the first or last X is neither LT nor GT, so it gives NoCut; the list must
		// not be empty.
		return CS_Filigree_slabs_on_beams_Net_m079.Constants.CutWithPlane.NoCut;
	}

	public static List<Point> TestInCoincedentPointsInHalfPipeXList(List<Point> _points, List<Point> _profile, List<Point> _otherPoints)
	{
		// Keeps each point once: a point coinciding with one kept before it is dropped.
		List<Point> list = new List<Point>();
		foreach (Point point in _points)
		{
			if (!list.Exists(p => pelnovel.Geo.CompareTwoPoints3D(p, point)))
			{
				list.Add(point);
			}
		}
		return list;
	}

	/// <summary>
	/// Returns true only when IsWithoutAdjustment holds for all five definitions, and false as soon
	/// as one of them carries an adjustment.
	/// </summary>
	public static bool AnySlabHasAdjustment(CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDefinition _a, CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDefinition _b, CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDefinition _c, CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDefinition _d, CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDefinition _e)
	{
		bool result = true;
		if (IsWithoutAdjustment(_a) && IsWithoutAdjustment(_b) && IsWithoutAdjustment(_c) && IsWithoutAdjustment(_d) && IsWithoutAdjustment(_e))
		{
			return result;
		}
		return false;
	}

	/// <summary>
	/// Returns the largest column number over the adjusted definitions _a to _e that have
	/// slabDirection set, and in _colPremitiv the largest over those that do not; each is -1 when
	/// none qualifies. An adjusted _f then caps one of the two at its first column number. Example:
	/// _a set with columns 2 and 5, _b unset with 3, and _f set with first column 4 give 4 and 3.
	/// </summary>
	public static int GetColumnNumberLimit(CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDefinition _a, CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDefinition _b, CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDefinition _c, CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDefinition _d, CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDefinition _e, CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDefinition _f, out int _colPremitiv)
	{
		int num = -1;
		int colPremitivOut = -1;
		UpdateColumnNumberLimits(_a, ref num, ref colPremitivOut);
		UpdateColumnNumberLimits(_b, ref num, ref colPremitivOut);
		UpdateColumnNumberLimits(_c, ref num, ref colPremitivOut);
		UpdateColumnNumberLimits(_d, ref num, ref colPremitivOut);
		UpdateColumnNumberLimits(_e, ref num, ref colPremitivOut);
		if (_f.slabAdjustmentType != CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabAdjustmentType.RestSlabOnlySlabLength && _f.slabColumnNumberList.Count > 0)
		{
			if (_f.slabDirection)
			{
				if (num > _f.slabColumnNumberList[0])
				{
					num = _f.slabColumnNumberList[0];
				}
			}
			else if (colPremitivOut > _f.slabColumnNumberList[0])
			{
				colPremitivOut = _f.slabColumnNumberList[0];
			}
		}
		_colPremitiv = colPremitivOut;
		return num;
	}

	public static CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDefinition PickSlabDefinition(CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDefinition _a, CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDefinition _b, CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDefinition _c, CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDefinition _d, CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDefinition _e, CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDefinition _f)
	{
		// _f is the default. The first of _a to _e, in that order, whose adjustment is a rest-slab
		// cut is chosen instead.
		CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDefinition slabDefinition = _f;
		if (IsRestSlabCut(_a))
		{
			slabDefinition = _a;
		}
		else if (IsRestSlabCut(_b))
		{
			slabDefinition = _b;
		}
		else if (IsRestSlabCut(_c))
		{
			slabDefinition = _c;
		}
		else if (IsRestSlabCut(_d))
		{
			slabDefinition = _d;
		}
		else if (IsRestSlabCut(_e))
		{
			slabDefinition = _e;
		}
		return slabDefinition;
	}

	/// <summary>
	/// Folds the directions of _a to _e into one SlabDirection and stops once BothDirections is
	/// reached, since &amp;&amp; stops at the first false return. _startSideCutting starts true and
	/// is cleared by any definition with slabDirection set that is not a rest-slab cut. Example: _a
	/// set gives EndDirection, then _b unset gives BothDirections, and _c to _e are not read.
	/// </summary>
	public static CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDirection GetSlabDirection(CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDefinition _a, CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDefinition _b, CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDefinition _c, CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDefinition _d, CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDefinition _e, ref bool _startSideCutting)
	{
		CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDirection slabDirection = CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDirection.NoDirection;
		_startSideCutting = true;
		if (UpdateSlabDirection(_a, ref slabDirection, ref _startSideCutting) && UpdateSlabDirection(_b, ref slabDirection, ref _startSideCutting) && UpdateSlabDirection(_c, ref slabDirection, ref _startSideCutting) && UpdateSlabDirection(_d, ref slabDirection, ref _startSideCutting))
		{
			UpdateSlabDirection(_e, ref slabDirection, ref _startSideCutting);
		}
		return slabDirection;
	}

	/// <summary>
	/// Measures a value for a profile by inserting a temporary beam, 100 long, with that profile
	/// into the model. It reads the report property named by resource string 28650 and then deletes
	/// the beam. A zero reading returns _zDefault.
	/// </summary>
	public static double MeasureProfileDepth(string _profileString, double _zDefault)
	{
		double zMax = 0.0;
		Beam beam = new Beam(new Point(0.0, 0.0, 0.0), new Point(100.0, 0.0, 0.0));
		beam.Profile.ProfileString = _profileString;
		beam.Position.Depth = Position.DepthEnum.MIDDLE;
		beam.Position.Plane = Position.PlaneEnum.RIGHT;
		beam.Insert();
		beam.GetReportProperty(ResourceStrings.GetString(28650), ref zMax);
		beam.Delete();
		if (pelnovel.Compare.ZR(zMax))
		{
			zMax = _zDefault;
		}
		return zMax;
	}

	/// <summary>
	/// A definition has no adjustment when its type is RestSlabOnlySlabLength or its column list is
	/// empty.
	/// </summary>
	private static bool IsWithoutAdjustment(CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDefinition _sd)
	{
		return _sd.slabAdjustmentType == CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabAdjustmentType.RestSlabOnlySlabLength || _sd.slabColumnNumberList.Count <= 0;
	}

	private static void UpdateColumnNumberLimits(CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDefinition _ssSd, ref int _aColPremitiv, ref int _cColPremitiv)
	{
		if (!IsWithoutAdjustment(_ssSd))
		{
			// The list is non-empty here because IsWithoutAdjustment returned false, so Max has a
			// value to return.
			int num = _ssSd.slabColumnNumberList.Max();
			if (_ssSd.slabDirection)
			{
				if (num > _aColPremitiv)
				{
					_aColPremitiv = num;
				}
			}
			else if (num > _cColPremitiv)
			{
				_cColPremitiv = num;
			}
		}
	}

	private static bool IsRestSlabCut(CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDefinition _sd)
	{
		switch (_sd.slabAdjustmentType)
		{
			case CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabAdjustmentType.RestSlabCutRightSide:
			case CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabAdjustmentType.RestSlabCutLeftSide:
			case CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabAdjustmentType.RestSlabCutBothSides:
				return true;
			default:
				return false;
		}
	}

	/// <summary>
	/// Skips RestSlabOnlySlabLength definitions. One with slabDirection set turns StartDirection
	/// into BothDirections and any other state into EndDirection; one without it turns EndDirection
	/// into BothDirections and any other state into StartDirection. Returns false only when
	/// BothDirections is reached.
	/// </summary>
	private static bool UpdateSlabDirection(CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDefinition _ssSd, ref CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDirection _slabDirection, ref bool _startCutting)
	{
		bool result = true;
		if (_ssSd.slabAdjustmentType == CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabAdjustmentType.RestSlabOnlySlabLength)
		{
			return result;
		}
		if (_ssSd.slabDirection)
		{
			if (!IsRestSlabCut(_ssSd))
			{
				_startCutting = false;
			}
			if (_slabDirection == CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDirection.StartDirection)
			{
				_slabDirection = CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDirection.BothDirections;
				result = false;
			}
			else
			{
				_slabDirection = CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDirection.EndDirection;
			}
		}
		else if (_slabDirection == CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDirection.EndDirection)
		{
			_slabDirection = CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDirection.BothDirections;
			result = false;
		}
		else
		{
			_slabDirection = CS_Filigree_slabs_on_beams_Net_m079.Constants.SlabDirection.StartDirection;
		}
		return result;
	}

	/// <summary>
	/// Holds the Y shift for ClipPointsToPlanes; OffsetY adds it to a point's Y in place.
	/// </summary>
	private sealed class YOffsetApplier
	{
		public double YOffset;

		internal void OffsetY(Point _point)
		{
			_point.Y += YOffset;
		}
	}

	/// <summary>
	/// Gathers intersection points for GetSetLinePoints. Points must be assigned before use, and
	/// both add methods append in the same way.
	/// </summary>
	private sealed class PointCollector
	{
		public List<Point> Points;

		internal void AddStartPoints(List<Point> _points)
		{
			Points.AddRange(_points);
		}

		internal void AddEndPoints(List<Point> _points)
		{
			Points.AddRange(_points);
		}
	}

	/// <summary>
	/// Gathers right-beam hits in UpperPoints and left-beam hits in LowerPoints for
	/// CheckTheExactTwoBeams; both lists must be assigned before adding.
	/// </summary>
	private sealed class SideIntersections
	{
		public List<Point> UpperPoints;

		public List<Point> LowerPoints;

		internal void AddFirstUpperList(List<Point> _points)
		{
			UpperPoints.AddRange(_points);
		}

		internal void AddSecondUpperList(List<Point> _points)
		{
			UpperPoints.AddRange(_points);
		}

		internal void AddFirstLowerList(List<Point> _points)
		{
			LowerPoints.AddRange(_points);
		}

		internal void AddSecondLowerList(List<Point> _points)
		{
			LowerPoints.AddRange(_points);
		}
	}

	/// <summary>
	/// Gathers the extra part's hits on both contour edges into one list for TryAdjustPlaneToParts;
	/// Points must be assigned first.
	/// </summary>
	private sealed class BottomIntersections
	{
		public List<Point> Points;

		internal void AddFirstList(List<Point> _points)
		{
			Points.AddRange(_points);
		}

		internal void AddSecondList(List<Point> _points)
		{
			Points.AddRange(_points);
		}
	}
}
