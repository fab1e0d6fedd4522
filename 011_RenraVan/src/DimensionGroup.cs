/*
 * Collects DimensionSegment objects into one group that is seeded by the segment passed to the
 * constructor. That first segment supplies the group's lengths, offsets, direction and both
 * reference lines. The maximum line length is raised as more segments arrive through AddPart or
 * SetParts. SortParts orders the segments by the origin of their main line, and queries such as
 * GetView, GetPart, GetFirstOffset and TryGetEndPoints read the first or last segment, so their
 * results depend on that order. GetMainModelPart goes from the first segment's drawing part to the
 * main part of its model assembly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenraVan;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Drawing;
using Line = Tekla.Structures.Geometry3d.Line;

class DimensionGroup {

	private List<double> values;
	private List<double> dimensions;
	private Vector normal;
	private Constants.dimensionType type;
	private List<DimensionSegment> sdhList;
	private Line dimensionLine;
	private Line dimensionLineCheck;
	private double pointMaxDistance;

	public DimensionGroup(DimensionSegment sdh, Constants.dimensionType type) {
		// Lengths and offsets are the same list objects the seed segment returns at construction,
		// not copies, and they are not updated when more segments are added.
		this.values = sdh.GetLengths();
		this.dimensions = sdh.GetOffsets();
		this.normal = sdh.GetDirection();
		this.sdhList = new System.Collections.Generic.List<DimensionSegment>();
		this.sdhList.Add(sdh);
		this.type = type;
		this.dimensionLine = sdh.GetLine();
		this.dimensionLineCheck = sdh.GetSecondLine();
		// The maximum starts as the length of the seed's main line; for example, a line from (0,0)
		// to (300,0) gives 300.
		this.pointMaxDistance = getLineLength(sdh.GetLine());
		}

	public Vector GetDirection() {
		return this.normal;
		}

	public Constants.dimensionType GetDimensionType() {
		return this.type;
		}

	public List<DimensionSegment> GetParts() {
		return this.sdhList;
		}

	public Line GetMainLine() {
		return this.dimensionLine;
		}

	public Line GetSecondLine() {
		return this.dimensionLineCheck;
		}

	public double GetMaxLength() {
		return this.pointMaxDistance;
		}

	public List<double> GetLengths() {
		return this.values;
		}

	public List<double> GetOffsets() {
		return this.dimensions;
		}

	public View GetView() {
		View view = null;

		if(this.sdhList.Count > 0)
			view = this.sdhList[0].GetView2();
			
		return view;
		}

	/// <summary>
	/// The maximum is only ever raised: adding a segment whose main line measures 250 to a group
	/// already at 300 leaves 300.
	/// </summary>
	public void AddPart(DimensionSegment sdh) {
		this.sdhList.Add(sdh);

		//	Updates the maximum distance
		if( pelnovel.Compare.GT(this.getLineLength( sdh.GetLine()), this.pointMaxDistance) )
			this.pointMaxDistance = this.getLineLength( sdh.GetLine() );
		}

	public void SetParts(List<DimensionSegment> sdhList) {
		// A fresh list is filled through AddPart, so the caller's list is not kept and each
		// segment can raise the maximum; pointMaxDistance itself is not reset first.
		this.sdhList = new List<DimensionSegment>();
		foreach(DimensionSegment sdh in sdhList)
			this.AddPart(sdh);
		}

	// sorting function
	public void SortParts() {
		this.sdhList.Sort(this.sorting);
		}		// SortParts

	/// <summary>
	/// Comparison for SortParts, ascending by X of the main line origin and then by Y when Compare
	/// finds the X values neither greater nor less. For example, origins (10,5) and (10,2) give 1,
	/// so the second one sorts first; otherwise 0 is returned.
	/// </summary>
	private int sorting(DimensionSegment A, DimensionSegment B) {
		int returnValue = 0;
		Point POA = A.GetLine().Origin;
		Point POB = B.GetLine().Origin;

		if(		pelnovel.Compare.GT(POA.X, POB.X) ) {
			returnValue = 1;
		} else if(	pelnovel.Compare.LT(POA.X, POB.X) ) {
			returnValue = -1;
		} else {
			if(	pelnovel.Compare.GT(POA.Y, POB.Y) ) {
				returnValue = 1;
			} else if(	pelnovel.Compare.LT(POA.Y, POB.Y) ) {
				returnValue = -1;
				}
			}

		return returnValue;
		}		// sorting

	/// <summary>
	/// Measures from Origin to Origin plus Direction, which is the length of the line's Direction
	/// vector.
	/// </summary>
	private double getLineLength(Line l) {
		return Tekla.Structures.Geometry3d.Distance.PointToPoint(l.Origin, l.Origin + (Point)l.Direction);
		}

	public void CollectPointLists(ref List<PointList> pointsList) {

		//	Iterates trought all handlers and collects the points
		for(int i = 0; i < this.sdhList.Count; ++i) {
			pointsList.Add( this.sdhList[i].GetPointList() );
			}
		}

	public void CollectOffsets(ref List<List<double>> pointsValueList) {

		//	Iterates trought all handlers and collects the offsets
		for(int i = 0; i < this.sdhList.Count; ++i) {
			pointsValueList.Add( this.sdhList[i].GetOffsets() );
			}
		}

	/// <summary>
	/// Needs at least two segments and takes the first segment's polygon minimum and the last
	/// segment's polygon maximum, so the result depends on the current order, such as after
	/// SortParts. With one segment or none, the list stays empty and false is returned.
	/// </summary>
	public bool TryGetEndPoints(out PointList points) {
		bool returnValue = false;

		points = new PointList();
		if(this.sdhList.Count > 1) {
			points.Add( this.sdhList[0].GetFirstPoint() );
			points.Add( this.sdhList[this.sdhList.Count - 1].GetLastPoint() );
			returnValue = true;
			}

		return returnValue;
		}		// TryGetEndPoints

	/// <summary>
	/// Distance between the first two points of the first segment's point list, or 0 for an empty
	/// group.
	/// </summary>
	public double GetFirstSegmentLength() {
		double length = 0.0;

		if(this.sdhList.Count > 0) {
			PointList points = this.sdhList[0].GetPointList();

			length = Distance.PointToPoint( points[0], points[1] );
			}

		return length;
		}		// GetFirstSegmentLength

	public double GetFirstOffset() {
		double offSet = 0.0;

		if(this.sdhList.Count > 0)
			offSet = this.sdhList[0].GetFirstOffset();

		return offSet;
		}		// GetFirstOffset

	/// <summary>
	/// GetPart, GetMainModelPart and IsCopied index the first segment directly, so they require a
	/// non-empty group.
	/// </summary>
	public Part GetPart() {
		return this.sdhList[0].GetPart();
		}		// GetPart

	/// <summary>
	/// Looks up the model object by the drawing part's ModelIdentifier and selects it before asking
	/// its assembly for the main part.
	/// </summary>
	public Tekla.Structures.Model.Part GetMainModelPart() {
		Part p = this.sdhList[0].GetPart();
		Tekla.Structures.Model.Model m = new  Tekla.Structures.Model.Model();
		Tekla.Structures.Model.Part MP = m.SelectModelObject(p.ModelIdentifier) as Tekla.Structures.Model.Part;
		MP.Select();

		return MP.GetAssembly().GetMainPart() as Tekla.Structures.Model.Part;
		}		// GetMainModelPart

	public bool IsCopied() {
		return this.sdhList[0].IsCopied();
		}
	}
