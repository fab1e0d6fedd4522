/*
 * Models one dimension run along a direction. It holds a start and end point, a point list whose
 * distances from the start give the lengths, a list of offsets, and two reference lines taken from
 * a polygon. The three constructors build a two-point segment with a given offset, a segment from
 * a point list whose lengths also seed the offsets, and an extension copied off the start or end
 * of another segment. MoveStartPoint and MoveEndPoint stretch the run along its unit direction,
 * recomputing lengths and shifting offsets together, while SetPoints only swaps the end points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Drawing;
using Line = Tekla.Structures.Geometry3d.Line;
using Polygon = Tekla.Structures.Model.Polygon;

class DimensionSegment {
	private Point start;
	private Point end;
	private Part reference;
	/// <summary>
	/// Unit vector from start to end, used to move points along the run.
	/// </summary>
	private Vector normal;
	private Line dimensionLine;
	private Line dimensionLineCheck;
	private PointList points;
	/// <summary>
	/// Distances from start to each later point, rounded to two decimals; entry i belongs to
	/// points[i+1].
	/// </summary>
	private List<double> dimension;
	/// <summary>
	/// Offsets; every move of the start or end point shifts each of them by the moved distance.
	/// </summary>
	private List<double> positions;
	private Polygon p;
	private bool isCopied;

	/// <summary>
	/// Only X and Y of the given points are copied into new Point objects. With longLine, the main
	/// line joins the polygon's first and last vertices; otherwise it joins the first two. With
	/// basePoint, the check line is the same object as the main line; otherwise it uses the
	/// vertices one step inward or, for a short line, the last two. The polygon needs at least two
	/// vertices.
	/// </summary>
	public DimensionSegment(Point start, Point end, Polygon p, Part reference, bool longLine, bool basePoint, double offsetValue) {

		// copy the points
		this.start = new Point(start.X, start.Y);
		this.end = new Point(end.X, end.Y);

		this.reference = reference;

		this.normal = new Vector(this.end - this.start);
		this.normal.Normalize();

		this.dimension = new List<double>();
		// A single length is stored; for example, start (0,0) and end (123.456,0) give 123.46.
		this.dimension.Add( System.Math.Round( Distance.PointToPoint( this.start, this.end ), 2 ) );
		this.positions = new List<double>();
		this.positions.Add( offsetValue );

		this.p = p;

		if(longLine) {
			this.dimensionLine = new Line( p.Points[0] as Point, p.Points[p.Points.Count - 1] as Point );
			if(basePoint) {
				this.dimensionLineCheck = this.dimensionLine;
			} else {
				this.dimensionLineCheck = new Line( p.Points[1] as Point, p.Points[p.Points.Count - 2] as Point );
				}
		} else {
			this.dimensionLine = new Line( p.Points[0] as Point, p.Points[1] as Point );
			if(basePoint) {
				this.dimensionLineCheck = this.dimensionLine;
			} else {
				this.dimensionLineCheck = new Line( p.Points[p.Points.Count - 1] as Point, p.Points[p.Points.Count - 2] as Point );
				}
			}

		this.points = new PointList();
		this.points.Add(this.start);
		this.points.Add(this.end);
		}		// DimensionSegment

	public DimensionSegment(	PointList points, 
										Polygon p, 
										Part reference, 
										bool longLine, 
										bool basePoint) {

		// The caller's PointList is kept as is, so later moves write into that same list.
		this.start = points[0];
		this.end = points[1];
		this.reference = reference;

		this.normal = new Vector(this.end - this.start);
		this.normal.Normalize();

		this.p = p;

		if(longLine) {
			this.dimensionLine = new Line( p.Points[0] as Point, p.Points[p.Points.Count - 1] as Point );

			if(basePoint)
				this.dimensionLineCheck = this.dimensionLine;
			else
				this.dimensionLineCheck = new Line( p.Points[1] as Point, p.Points[p.Points.Count - 2] as Point );
		} else {
			this.dimensionLine = new Line( p.Points[0] as Point, p.Points[1] as Point );

			if(basePoint)
				this.dimensionLineCheck = this.dimensionLine;
			else
				this.dimensionLineCheck = new Line( 
					p.Points[p.Points.Count - 1] as Point, 
					p.Points[p.Points.Count - 2] as Point );
			}

		this.points = points;
		// Lengths must be built before the offsets copy them. For example, points
		// (0,0),(100,0),(250,0) give both lengths and offsets of [100, 250].
		this.buildDimensions();
		this.positions = new List<double>();
		this.positions.AddRange(this.dimension);
		} // DimensionSegment

	/// <summary>
	/// Builds an extension of s of the given length. With start true, it ends at s.start and begins
	/// length units back along s.normal; otherwise it begins at s.end. For example, s from (0,0) to
	/// (100,0) with length 50 and start true yields (-50,0) to (0,0), with length and offset 50.
	/// The copy has no part, so GetView2 returns null, and an empty polygon, so GetFirstPoint and
	/// GetLastPoint return a default Point.
	/// </summary>
	public DimensionSegment(
								DimensionSegment s, 
								Line l1, 
								Line l2, 
								double length, 
								bool start) {

		// Copy the points
		if(start) {
			this.end = s.start;
			this.start = new Point(s.start - (Point)(s.normal * length));
		} else {
			this.start = s.end;
			this.end = new Point(s.end + (Point)(s.normal * length));
			}
		this.isCopied = true;
		this.reference = null;
		this.normal = s.normal;
		this.dimensionLine = l1;
		this.dimensionLineCheck = l2;

		this.dimension = new List<double>();
		this.dimension.Add( System.Math.Round( Distance.PointToPoint( this.start, this.end ), 2 ) );
		this.positions = new List<double>();
		this.positions.Add( this.dimension[0] );

		this.points = new PointList();
		this.points.Add(this.start);
		this.points.Add(this.end);
		this.p = new Polygon();
		}		// DimensionSegment

	public Vector GetDirection() {
		return this.normal;
		}		// GetDirection

	public Line GetLine() {
		return this.dimensionLine;
		}		// GetLine

	/// <summary>
	/// Far end of the main line, Origin plus Direction.
	/// </summary>
	public Point GetLineEnd() {
		return ( this.dimensionLine.Origin + (Point)this.dimensionLine.Direction );
		}		// GetLineEnd

	public double GetLineLength() {
		return Tekla.Structures.Geometry3d.Distance.PointToPoint(this.dimensionLine.Origin, this.dimensionLine.Origin + (Point)this.dimensionLine.Direction);
		}		// GetLineLength

	public Line GetSecondLine() {
		return this.dimensionLineCheck;
		}		// GetSecondLine

	public double GetSecondLineLength() {
		return Tekla.Structures.Geometry3d.Distance.PointToPoint(this.dimensionLineCheck.Origin, this.dimensionLineCheck.Origin + (Point)this.dimensionLineCheck.Direction);
		}		// GetSecondLineLength

	public Point GetStartPoint() {
		return this.start;
		}		// GetStartPoint

	public Point GetEndPoint() {
		return this.end;
		}		// GetEndPoint

	public PointList GetPointList() {
		return this.points;
		}		// GetPointList

	public Part GetPart() {
		return this.reference;
		}		// GetPart

	public View GetView2() {
		View view = null;

		if(this.reference != null)
			view = this.reference.GetView() as View;

		return view;
		}		// GetView2

	public bool IsCopied() {
		return this.isCopied;
		}		// IsCopied

	/// <summary>
	/// Rebuilds lengths as distances from start to points[1] onward, so points[0] gets no entry.
	/// </summary>
	private void buildDimensions() {
		this.dimension = new List<double>();
		for(int i = 1 ; i < this.points.Count ; ++i) {
			this.dimension.Add( System.Math.Round( Distance.PointToPoint(this.start, this.points[i]), 2 ) );
			}
		}		// buildDimensions

	/// <summary>
	/// Adds distance to every offset and rounds to two decimals; for example, [100, 250] shifted by
	/// 20 becomes [120, 270].
	/// </summary>
	private void buildDimensions(double distance) {
		List<double> list = new List<double>();
		for(int i = 0; i < this.positions.Count; i++) {
			list.Add( 
				System.Math.Round(	this.positions[i] + distance, 2 ) );
			}

		// Sets the new arrays
		this.positions = list;
		}		// build dimensions

	public List<double> GetLengths() {
		return this.dimension;
		}		// GetLengths

	public List<double> GetOffsets() {
		return this.positions;
		}		// GetOffsets

	public double GetFirstOffset() {
		return this.positions[0];
		}		// GetFirstOffset

	/// <summary>
	/// Returns point-list indices, hence i + 1: a match on dimension[0] refers to points[1]. No
	/// match gives an empty list.
	/// </summary>
	public List<int> FindLengthIndices(double value) {
		List<int> returnValue = new List<int>();

		for(int i = 0; i < this.dimension.Count; ++i) {
			if( pelnovel.Compare.EQ(	this.dimension[i], value ) ) {
				returnValue.Add( i + 1 );
				}
			}		// for each value

		return returnValue;
		}		// FindLengthIndices

	/// <summary>
	/// Replaces the point list and recomputes lengths from the current start; the start and end
	/// fields and the offsets stay unchanged.
	/// </summary>
	public void SetPointList(PointList points) {
		this.points = points;
		this.buildDimensions();
		}		// SetPointList

	public void AddOffsets(List<double> dim) {
		this.positions.AddRange(dim);
		}		// AddOffsets

	/// <summary>
	/// Lists of different sizes never match. Equal sizes are compared element by element after
	/// rounding both sides to one decimal with Math.Round's default to-even rule, stopping at the
	/// first pair Compare.NE reports. Two empty lists match.
	/// </summary>
	public bool HasSameLengths(List<double> dim) {
		bool returnValue = false;

		// the size must be the same...
		if(this.dimension.Count == dim.Count) {
			returnValue = true;
			for(int i = 0; i < this.dimension.Count; ++i) {
				if( pelnovel.Compare.NE(	System.Math.Round( this.dimension[i], 1 ), 
									System.Math.Round( dim[i], 1 ) ) ) {
					returnValue = false;
					break;
					}		// if not equal..
				}		// for i
			}		// if equal size

		return returnValue;
		}		// HasSameLengths

	/// <summary>
	/// Same rule as HasSameLengths, applied to the offsets.
	/// </summary>
	public bool HasSameOffsets(List<double> dim) {
		bool returnValue = false;

		// the size must be the same...
		if( this.positions.Count == dim.Count ) {
			returnValue = true;
			for(int i = 0; i < this.positions.Count; ++i) {
				if( pelnovel.Compare.NE(	System.Math.Round( this.positions[i], 1 ), 
									System.Math.Round( dim[i], 1 ) ) ) {
					returnValue = false;
					break;
					}		// if not equal..
				}		// for i
			}		// if equal size

		return returnValue;
		}		// HasSameOffsets

	/// <summary>
	/// A positive distance moves the start backward along normal and lengthens the run. For
	/// example, start (0,0) with points (0,0),(100,0) and distance 20 gives start (-20,0), lengths
	/// [120], and offsets each raised by 20. Lengths are rebuilt only after points[0] is written.
	/// </summary>
	public void MoveStartPoint(double distance) {
		this.start = this.start - (Point)(this.normal * distance);
		this.points[0] = this.start;
		this.buildDimensions();
		this.buildDimensions(distance);
		}		// MoveStartPoint

	/// <summary>
	/// Moves the end forward along normal and writes it into points[1]. Lengths are still measured
	/// from the unchanged start, and offsets grow by the same distance.
	/// </summary>
	public void MoveEndPoint(double distance) {
		this.end = this.end + (Point)(this.normal * distance);
		this.points[1] = this.end;
		this.buildDimensions();
		this.buildDimensions(distance);
		}		// MoveEndPoint

	/// <summary>
	/// Unlike the move methods, this leaves lengths and offsets as they were.
	/// </summary>
	public void SetPoints(Point start, Point end) {
		this.start = start;
		this.end = end;
		this.points[0] = this.start;
		this.points[1] = this.end;
		}		// SetPoints

	/// <summary>
	/// Returns the polygon point GeometryHelper.FindMin yields, or a default Point when the polygon
	/// has no vertices, as for copied segments.
	/// </summary>
	public Point GetFirstPoint() {
		Point min = new Point();
		if(this.p.Points.Count > 0) {
			int i = 0;
			min = GeometryHelper.FindMin(this.p, ref i);
			}
		return min;
		}		// GetFirstPoint

	public Point GetLastPoint() {
		Point max = new Point();
		if(this.p.Points.Count > 0)
			max = GeometryHelper.FindMax(this.p);
		return max;
		}		// GetLastPoint
	}
