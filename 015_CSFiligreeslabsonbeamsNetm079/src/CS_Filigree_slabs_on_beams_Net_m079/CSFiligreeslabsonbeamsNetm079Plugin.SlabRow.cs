/*
 * Lays out one row of slabs by walking a section plane along global X from a start point, one slab
 * width per column, forwards or backwards. Each column is cut from up to six lists of support
 * objects: left and right main, plus outer and inner secondary lists for each side. Where a filler
 * object is set, ComputeSectionPoints replaces the plain clip. A look-ahead cut one width further
 * feeds SlabGeometry.CreateSlabPlane, which gives the plane that bounds the start, middle and end
 * lines. BuildFlatSlab then hands its plane and normal to BuildSlopedSlab for the side slabs, and
 * each column's parts go into partGroups as one list.
 */
namespace CS_Filigree_slabs_on_beams_Net_m079
{
    using Tekla.Structures.Plugins;

    public partial class CSFiligreeslabsonbeamsNetm079Plugin : PluginBase
    {
        /// <summary>
        /// sectionPlane is passed by ref and its Origin follows the walk, so after the call it
        /// holds the last position set here. A non-null limitPoint is the X where the row ends with
        /// a rest slab, and stopPoint becomes that limit in some forward rows. forwardCount and
        /// reverseCount matter only in the end-of-column check. restSlabRow lets a rest slab be
        /// built instead of ending the row before it.
        /// </summary>
        private void BuildSlabRow(
          Tekla.Structures.Geometry3d.Point origin,
          bool reverse,
          ref Tekla.Structures.Geometry3d.GeometricPlane sectionPlane,
          Tekla.Structures.Geometry3d.Point limitPoint,
          int forwardCount,
          int reverseCount,
          bool restSlabRow,
          bool forceClip = false,
          Tekla.Structures.Geometry3d.Point stopPoint = null)
        {
            // Set when the current column is the last one, either a rest slab from
            // SelectSlabDefinition or the slab cut at the limit point; the end-of-column check
            // always breaks on it.
            bool finished = false;
            // Takes effect only on the first column's start cut, because it is reset to false
            // right after that cut. It is on outside the default procedure when walking backwards,
            // when there is no limit point, or when forceClip is set.
            bool clipEnds = !this.useDefaultProcedure && (reverse || limitPoint == (Tekla.Structures.Geometry3d.Point)null || forceClip);
            // The segment search runs backwards only for reversed rows outside the default
            // procedure; a reversed row in the default procedure still searches forwards.
            bool searchReverse = !this.useDefaultProcedure & reverse;
            // Each index is the walk position in its list and is passed by ref to every cut of
            // that list. The loop checks treat a value below 0 (backwards) or at Count (forwards)
            // as a list with nothing left.
            int leftMainIndex = SlabGeometry.FindSegmentIndex(origin, this.LeftMainObjList, searchReverse);
            int rightMainIndex = SlabGeometry.FindSegmentIndex(origin, this.RightMainObjList, searchReverse);
            int leftSecIndex = SlabGeometry.FindSegmentIndex(origin, this.LeftSecObjList, searchReverse);
            int rightSecIndex = SlabGeometry.FindSegmentIndex(origin, this.RightSecObjList, searchReverse);
            // The inner secondary lists are searched only when the side slab on that side is on;
            // otherwise their index stays -1.
            int leftSecInIndex = -1;
            int rightSecInIndex = -1;
            if (this.settings.MainLeftSlab == 1)
                leftSecInIndex = SlabGeometry.FindSegmentIndex(origin, this.LeftSecInObjList, searchReverse);
            if (this.settings.MainRightSlab == 1)
                rightSecInIndex = SlabGeometry.FindSegmentIndex(origin, this.RightSecInObjList, searchReverse);
            // Per-column outlines for the main slab and each side slab, plus the edge points the
            // cuts report; all are cleared at the top of every column.
            System.Collections.Generic.List<Tekla.Structures.Geometry3d.Point> mainPoints = new System.Collections.Generic.List<Tekla.Structures.Geometry3d.Point>();
            System.Collections.Generic.List<Tekla.Structures.Geometry3d.Point> leftSecPoints = new System.Collections.Generic.List<Tekla.Structures.Geometry3d.Point>();
            System.Collections.Generic.List<Tekla.Structures.Geometry3d.Point> rightSecPoints = new System.Collections.Generic.List<Tekla.Structures.Geometry3d.Point>();
            System.Collections.Generic.List<Tekla.Structures.Geometry3d.Point> leftMainEdge = new System.Collections.Generic.List<Tekla.Structures.Geometry3d.Point>();
            System.Collections.Generic.List<Tekla.Structures.Geometry3d.Point> rightMainEdge = new System.Collections.Generic.List<Tekla.Structures.Geometry3d.Point>();
            System.Collections.Generic.List<Tekla.Structures.Geometry3d.Point> leftSecEdge = new System.Collections.Generic.List<Tekla.Structures.Geometry3d.Point>();
            System.Collections.Generic.List<Tekla.Structures.Geometry3d.Point> rightSecEdge = new System.Collections.Generic.List<Tekla.Structures.Geometry3d.Point>();
            // Scratch edge list for cuts whose edge points are not kept; it is cleared before each
            // cut whose result is copied into a kept edge list.
            System.Collections.Generic.List<Tekla.Structures.Geometry3d.Point> tempEdge = new System.Collections.Generic.List<Tekla.Structures.Geometry3d.Point>();
            int column = 0;
            // The row starts only if a main list has a segment left in the walk direction: index
            // >= 0 backwards, index < Count forwards. The column < 200 term is always true here
            // because column is still 0.
            bool continueLoop = (reverse && (leftMainIndex >= 0 || rightMainIndex >= 0) || !reverse && (leftMainIndex < this.LeftMainObjList.Count || rightMainIndex < this.RightMainObjList.Count)) && column < 200;
            // Sign of the X step used for the look-ahead cut. The real advance later follows
            // slabDirection instead.
            int direction = 1;
            if (reverse)
                direction = -1;
            while (continueLoop)
            {
                // Columns are numbered from 1, and this number is what SelectSlabDefinition, the
                // layout slab's column list and the count checks see.
                ++column;
                mainPoints.Clear();
                leftSecPoints.Clear();
                rightSecPoints.Clear();
                leftMainEdge.Clear();
                rightMainEdge.Clear();
                leftSecEdge.Clear();
                rightSecEdge.Clear();
                tempEdge.Clear();
                // The row is assumed to stop after this column unless both filler objects are
                // null; ComputeSectionPoints takes the flag by ref and can clear it.
                bool stopAtFiller = true;
                Constants.CutWithPlane mainCut = Constants.CutWithPlane.NoCut;
                Constants.CutWithPlane leftSecCut = Constants.CutWithPlane.NoCut;
                Constants.CutWithPlane rightSecCut = Constants.CutWithPlane.NoCut;
                if (this.LeftMainFillerObject == null && this.RightMainFillerObject == null)
                    stopAtFiller = false;
                // Start cut of the main slab, left list first and then right, each through its
                // filler when one is set. The last bool is false for the first call and true for
                // the second, and both calls share mainCut.
                if (this.LeftMainFillerObject == null)
                    mainPoints.AddRange(this.ClipPointsToPlane(this.LeftMainObjList, sectionPlane, reverse, this.RightMainObjList, ref leftMainIndex, ref leftMainEdge, clipEnds, ref mainCut, false));
                else
                    mainPoints.AddRange(this.ComputeSectionPoints(this.LeftMainFillerObject, this.LeftMainObjList, this.RightMainObjList, this.LeftMainFillerContour, sectionPlane, reverse, this.settings.MainLeftDist, ref leftMainEdge, false, ref stopAtFiller, ref leftMainIndex, clipEnds, ref mainCut, false));
                if (this.RightMainFillerObject == null)
                    mainPoints.AddRange(this.ClipPointsToPlane(this.RightMainObjList, sectionPlane, reverse, this.LeftMainObjList, ref rightMainIndex, ref rightMainEdge, clipEnds, ref mainCut, true));
                else
                    mainPoints.AddRange(this.ComputeSectionPoints(this.RightMainFillerObject, this.RightMainObjList, this.LeftMainObjList, this.RightMainFillerContour, sectionPlane, reverse, this.settings.MainRightDist, ref rightMainEdge, true, ref stopAtFiller, ref rightMainIndex, clipEnds, ref mainCut, true));
                // Side slab start cuts take the outer list, then the inner one. Only the outer
                // list's edge points are kept; the inner list's go into tempEdge.
                if (this.settings.MainLeftSlab == 1)
                {
                    if (this.LeftMainFillerObject == null)
                    {
                        leftSecPoints.AddRange(this.ClipPointsToPlane(this.LeftSecObjList, sectionPlane, reverse, this.LeftSecInObjList, ref leftSecIndex, ref leftSecEdge, clipEnds, ref leftSecCut, false));
                        leftSecPoints.AddRange(this.ClipPointsToPlane(this.LeftSecInObjList, sectionPlane, reverse, this.LeftSecObjList, ref leftSecInIndex, ref tempEdge, clipEnds, ref leftSecCut, true));
                    }
                    else
                    {
                        // With a filler, the inner list is cut before the outer list is clipped,
                        // but its points are appended after them, so the outer list's points still
                        // come first.
                        System.Collections.Generic.List<Tekla.Structures.Geometry3d.Point> collection = this.ComputeSectionPoints(this.LeftMainFillerObject, this.LeftSecInObjList, this.LeftSecObjList, this.LeftMainFillerContour, sectionPlane, reverse, this.settings.LeftRightDist, ref tempEdge, true, ref stopAtFiller, ref leftSecInIndex, clipEnds, ref leftSecCut, true);
                        leftSecPoints.AddRange(this.ClipPointsToPlane(this.LeftSecObjList, sectionPlane, reverse, this.LeftSecInObjList, ref leftSecIndex, ref leftSecEdge, clipEnds, ref leftSecCut, false));
                        leftSecPoints.AddRange((System.Collections.Generic.IEnumerable<Tekla.Structures.Geometry3d.Point>)collection);
                    }
                }
                if (this.settings.MainRightSlab == 1)
                {
                    if (this.RightMainFillerObject == null)
                    {
                        rightSecPoints.AddRange(this.ClipPointsToPlane(this.RightSecObjList, sectionPlane, reverse, this.RightSecInObjList, ref rightSecIndex, ref rightSecEdge, clipEnds, ref rightSecCut, false));
                        rightSecPoints.AddRange(this.ClipPointsToPlane(this.RightSecInObjList, sectionPlane, reverse, this.RightSecObjList, ref rightSecInIndex, ref tempEdge, clipEnds, ref rightSecCut, true));
                    }
                    else
                    {
                        System.Collections.Generic.List<Tekla.Structures.Geometry3d.Point> collection = this.ComputeSectionPoints(this.RightMainFillerObject, this.RightSecInObjList, this.RightSecObjList, this.RightMainFillerContour, sectionPlane, reverse, this.settings.RightLeftDist, ref tempEdge, false, ref stopAtFiller, ref rightSecInIndex, clipEnds, ref rightSecCut, true);
                        rightSecPoints.AddRange(this.ClipPointsToPlane(this.RightSecObjList, sectionPlane, reverse, this.RightSecInObjList, ref rightSecIndex, ref rightSecEdge, clipEnds, ref rightSecCut, false));
                        rightSecPoints.AddRange((System.Collections.Generic.IEnumerable<Tekla.Structures.Geometry3d.Point>)collection);
                    }
                }
                // Keeps whether this column's start was clipped; this later decides whether the
                // side slabs get an end line.
                bool clippedAtStart = clipEnds;
                clipEnds = false;
                Constants.SlabDefinition slabDefinition;
                // Forward rows with a limit point use the default slab unless SelectSlabDefinition
                // returns one of the three rest slab types. In the default procedure they always
                // use the default slab.
                if (limitPoint != (Tekla.Structures.Geometry3d.Point)null && !reverse)
                {
                    if (this.useDefaultProcedure)
                    {
                        slabDefinition = this.defaultSlab;
                    }
                    else
                    {
                        slabDefinition = this.SelectSlabDefinition(column, !reverse);
                        if (slabDefinition.slabAdjustmentType != Constants.SlabAdjustmentType.RestSlabCutBothSides && slabDefinition.slabAdjustmentType != Constants.SlabAdjustmentType.RestSlabCutLeftSide && slabDefinition.slabAdjustmentType != Constants.SlabAdjustmentType.RestSlabCutRightSide)
                            slabDefinition = this.defaultSlab;
                    }
                }
                else
                {
                    // Without a limit point, or when walking backwards, a rest slab type ends the
                    // row. If restSlabRow is false it breaks at once and nothing is built for this
                    // column; otherwise this column is built and marked as the last.
                    slabDefinition = this.SelectSlabDefinition(column, !reverse);
                    if (slabDefinition.slabAdjustmentType == Constants.SlabAdjustmentType.RestSlabCutBothSides || slabDefinition.slabAdjustmentType == Constants.SlabAdjustmentType.RestSlabCutLeftSide || slabDefinition.slabAdjustmentType == Constants.SlabAdjustmentType.RestSlabCutRightSide)
                    {
                        if (!restSlabRow)
                            break;
                        finished = true;
                    }
                }
                // Look-ahead: the plane moves one slab width along X (negative in reverse) and the
                // lists are cut again, so CreateSlabPlane sees points from the start cut and from
                // one width further. Indices and the cut flag are copies, so the real walk
                // positions stay put; stopAtFiller is still the shared flag.
                System.Collections.Generic.List<Tekla.Structures.Geometry3d.Point> sectionPoints = new System.Collections.Generic.List<Tekla.Structures.Geometry3d.Point>((System.Collections.Generic.IEnumerable<Tekla.Structures.Geometry3d.Point>)mainPoints);
                Tekla.Structures.Geometry3d.Vector step = new Tekla.Structures.Geometry3d.Vector((double)direction * slabDefinition.slabProfileWidth, 0.0, 0.0);
                origin += (Tekla.Structures.Geometry3d.Point)step;
                sectionPlane.Origin = origin;
                int nextLeftIndex = leftMainIndex;
                int nextRightIndex = rightMainIndex;
                Constants.CutWithPlane nextCut = Constants.CutWithPlane.NoCut;
                // The look-ahead cuts the main lists while either still has a segment, or when
                // MainLeftSlab and MainRightSlab are both 0. Otherwise it falls back to the left
                // side lists, then the right, and starts from that side's start points instead of
                // the main ones.
                if (nextLeftIndex >= 0 && nextLeftIndex < this.LeftMainObjList.Count || nextRightIndex >= 0 && nextRightIndex < this.RightMainObjList.Count || this.settings.MainLeftSlab == 0 && this.settings.MainRightSlab == 0)
                {
                    if (this.RightMainFillerObject == null)
                        sectionPoints.AddRange(this.ClipPointsToPlane(this.RightMainObjList, sectionPlane, reverse, this.LeftMainObjList, ref nextRightIndex, ref tempEdge, clipEnds, ref nextCut, false));
                    else
                        sectionPoints.AddRange(this.ComputeSectionPoints(this.RightMainFillerObject, this.RightMainObjList, this.LeftMainObjList, this.RightMainFillerContour, sectionPlane, reverse, this.settings.MainRightDist, ref tempEdge, true, ref stopAtFiller, ref nextRightIndex, clipEnds, ref nextCut, false));
                    if (this.LeftMainFillerObject == null)
                        sectionPoints.AddRange(this.ClipPointsToPlane(this.LeftMainObjList, sectionPlane, reverse, this.RightMainObjList, ref nextLeftIndex, ref tempEdge, clipEnds, ref nextCut, true));
                    else
                        sectionPoints.AddRange(this.ComputeSectionPoints(this.LeftMainFillerObject, this.LeftMainObjList, this.RightMainObjList, this.LeftMainFillerContour, sectionPlane, reverse, this.settings.MainLeftDist, ref tempEdge, false, ref stopAtFiller, ref nextLeftIndex, clipEnds, ref nextCut, true));
                }
                else if (this.settings.MainLeftSlab == 1 && (leftSecIndex >= 0 && leftSecIndex < this.LeftSecObjList.Count || leftSecInIndex >= 0 && leftSecInIndex < this.LeftSecInObjList.Count))
                {
                    // The outer list's index goes in nextLeftIndex and the inner list's in
                    // nextRightIndex; both are copies, so leftSecIndex and leftSecInIndex keep
                    // their values.
                    nextLeftIndex = leftSecIndex;
                    nextRightIndex = leftSecInIndex;
                    sectionPoints = new System.Collections.Generic.List<Tekla.Structures.Geometry3d.Point>((System.Collections.Generic.IEnumerable<Tekla.Structures.Geometry3d.Point>)leftSecPoints);
                    if (this.LeftMainFillerObject == null)
                    {
                        sectionPoints.AddRange(this.ClipPointsToPlane(this.LeftSecInObjList, sectionPlane, reverse, this.LeftSecObjList, ref nextRightIndex, ref tempEdge, clipEnds, ref nextCut, false));
                        sectionPoints.AddRange(this.ClipPointsToPlane(this.LeftSecObjList, sectionPlane, reverse, this.LeftSecInObjList, ref nextLeftIndex, ref tempEdge, clipEnds, ref nextCut, true));
                    }
                    else
                    {
                        System.Collections.Generic.List<Tekla.Structures.Geometry3d.Point> collection = this.ComputeSectionPoints(this.LeftMainFillerObject, this.LeftSecInObjList, this.LeftSecObjList, this.LeftMainFillerContour, sectionPlane, reverse, this.settings.LeftRightDist, ref tempEdge, true, ref stopAtFiller, ref nextRightIndex, clipEnds, ref nextCut, false);
                        sectionPoints.AddRange((System.Collections.Generic.IEnumerable<Tekla.Structures.Geometry3d.Point>)collection);
                        sectionPoints.AddRange(this.ClipPointsToPlane(this.LeftSecObjList, sectionPlane, reverse, this.LeftSecInObjList, ref nextLeftIndex, ref tempEdge, clipEnds, ref nextCut, true));
                    }
                }
                else if (this.settings.MainRightSlab == 1)
                {
                    // Same fallback for the right side, with its outer and inner indices copied
                    // the same way.
                    nextLeftIndex = rightSecIndex;
                    nextRightIndex = rightSecInIndex;
                    sectionPoints = new System.Collections.Generic.List<Tekla.Structures.Geometry3d.Point>((System.Collections.Generic.IEnumerable<Tekla.Structures.Geometry3d.Point>)rightSecPoints);
                    if (this.RightMainFillerObject == null)
                    {
                        sectionPoints.AddRange(this.ClipPointsToPlane(this.RightSecInObjList, sectionPlane, reverse, this.RightSecObjList, ref nextRightIndex, ref tempEdge, clipEnds, ref nextCut, false));
                        sectionPoints.AddRange(this.ClipPointsToPlane(this.RightSecObjList, sectionPlane, reverse, this.RightSecInObjList, ref nextLeftIndex, ref tempEdge, clipEnds, ref nextCut, true));
                    }
                    else
                    {
                        System.Collections.Generic.List<Tekla.Structures.Geometry3d.Point> collection = this.ComputeSectionPoints(this.RightMainFillerObject, this.RightSecInObjList, this.RightSecObjList, this.RightMainFillerContour, sectionPlane, reverse, this.settings.RightLeftDist, ref tempEdge, false, ref stopAtFiller, ref nextRightIndex, clipEnds, ref nextCut, false);
                        sectionPoints.AddRange((System.Collections.Generic.IEnumerable<Tekla.Structures.Geometry3d.Point>)collection);
                        sectionPoints.AddRange(this.ClipPointsToPlane(this.RightSecObjList, sectionPlane, reverse, this.RightSecInObjList, ref nextLeftIndex, ref tempEdge, clipEnds, ref nextCut, true));
                    }
                }
                // Undoes the look-ahead step so the slab plane and lines are built from the column
                // start.
                origin -= (Tekla.Structures.Geometry3d.Point)step;
                sectionPlane.Origin = origin;
                Tekla.Structures.Geometry3d.CoordinateSystem slabSystem;
                Tekla.Structures.Geometry3d.Vector slabDirection;
                // CreateSlabPlane gets a plane through origin spanned by global X and Z, the
                // section plane and the gathered points. It returns the plane that all three lines
                // are cut from, together with the slab's coordinate system and direction.
                Tekla.Structures.Geometry3d.GeometricPlane bottomPlane = SlabGeometry.CreateSlabPlane(new Tekla.Structures.Geometry3d.GeometricPlane(new Tekla.Structures.Geometry3d.Point(origin), new Tekla.Structures.Geometry3d.Vector(1.0, 0.0, 0.0), new Tekla.Structures.Geometry3d.Vector(0.0, 0.0, 1.0)), sectionPlane, sectionPoints, out slabSystem, out slabDirection, this.RightMainFillerObject, this.LeftMainFillerObject, this.model, reverse);
                slabDirection.Normalize();
                // slabDirection and the system's X axis are turned to point along the walk:
                // positive X forwards, negative X backwards. Example: in a forward row, a
                // direction of (-0.99, 0, 0.1) becomes (0.99, 0, -0.1).
                if (pelnovel.Compare.GT(slabDirection.X, 0.0) & reverse || pelnovel.Compare.LT(slabDirection.X, 0.0) && !reverse)
                    slabDirection *= -1.0;
                if (pelnovel.Compare.GT(slabSystem.AxisX.X, 0.0) & reverse || pelnovel.Compare.LT(slabSystem.AxisX.X, 0.0) && !reverse)
                    slabSystem.AxisX *= -1.0;
                // startLine is where the slab plane meets the section plane at the column start.
                Tekla.Structures.Geometry3d.Line startLine = Tekla.Structures.Geometry3d.Intersection.PlaneToPlane(bottomPlane, sectionPlane);
                if (startLine == (Tekla.Structures.Geometry3d.Line)null)
                    startLine = Tekla.Structures.Geometry3d.Intersection.PlaneToPlane(bottomPlane, sectionPlane);
                // From here on, step is the unit slab direction. The column end, the middle and
                // the play gap are therefore measured along the slab, not along X.
                step = slabDirection;
                step.Normalize();
                double halfWidth = slabDefinition.slabProfileWidth / 2.0;
                // nextOrigin is the column end, one full profile width along the slab. origin is
                // moved to the middle plane below and then set to nextOrigin.
                Tekla.Structures.Geometry3d.Point nextOrigin = new Tekla.Structures.Geometry3d.Point(origin + (Tekla.Structures.Geometry3d.Point)(step * slabDefinition.slabProfileWidth));
                // The middle plane is offset from the column start by the kind of cut. With width
                // 2500 and 2400 from SlabGeometry.MeasureProfileDepth: CutLeftSide puts it at 2500 - 1200 = 1300,
                // CutRightSide at 1200, and the others at 1250.
                if (slabDefinition.slabAdjustmentType != Constants.SlabAdjustmentType.StandardWidthOnly && slabDefinition.slabAdjustmentType != Constants.SlabAdjustmentType.Slab)
                {
                    double value = SlabGeometry.MeasureProfileDepth(slabDefinition.slabProfile, slabDefinition.slabProfileWidth);
                    if (slabDefinition.slabAdjustmentType == Constants.SlabAdjustmentType.CutLeftSide)
                    {
                        halfWidth = value / 2.0;
                        origin += (Tekla.Structures.Geometry3d.Point)(step * (slabDefinition.slabProfileWidth - halfWidth));
                    }
                    else if (slabDefinition.slabAdjustmentType == Constants.SlabAdjustmentType.CutRightSide)
                    {
                        origin += (Tekla.Structures.Geometry3d.Point)(step * (value / 2.0));
                        halfWidth = slabDefinition.slabProfileWidth - value / 2.0;
                    }
                    else
                        origin += (Tekla.Structures.Geometry3d.Point)(step * (slabDefinition.slabProfileWidth / 2.0));
                }
                else
                    origin += (Tekla.Structures.Geometry3d.Point)(step * (slabDefinition.slabProfileWidth / 2.0));
                sectionPlane.Origin = origin;
                Tekla.Structures.Geometry3d.Line middleLine = Tekla.Structures.Geometry3d.Intersection.PlaneToPlane(bottomPlane, sectionPlane);
                // The column end becomes the new origin and the next column's start, unless the
                // limit point or the play gap changes it below.
                origin = nextOrigin;
                // Outside the default procedure, a forward row with no limit point takes stopPoint
                // as its limit once a column end passes stopPoint's X. The check below then ends
                // that column at stopPoint.
                if (!this.useDefaultProcedure && limitPoint == (Tekla.Structures.Geometry3d.Point)null && !reverse && stopPoint != (Tekla.Structures.Geometry3d.Point)null && pelnovel.Compare.GT(origin.X, stopPoint.X))
                    limitPoint = stopPoint;
                if (limitPoint != (Tekla.Structures.Geometry3d.Point)null)
                {
                    // A reversed row that may not build rest slabs stops before building the
                    // column that passes the limit. The section plane is moved half a slab width
                    // back against step from the middle plane it was last set to.
                    if (reverse && pelnovel.Compare.LT(origin.X, limitPoint.X) && !restSlabRow)
                    {
                        sectionPlane.Origin -= (Tekla.Structures.Geometry3d.Point)(step * (slabDefinition.slabProfileWidth / 2.0));
                        break;
                    }
                    // A column whose end passes limitPoint in the walk direction becomes the last
                    // one, built as the layout slab when allowed. Otherwise a row without rest
                    // slabs ends before building it.
                    if (!reverse && pelnovel.Compare.GT(origin.X, limitPoint.X) || reverse && pelnovel.Compare.LT(origin.X, limitPoint.X))
                    {
                        // The layout slab is used unless it is standard width only; in rest slab
                        // rows its column list must also be empty or contain this column. A rest
                        // slab row that fails this test builds the column at the full width
                        // selected above.
                        if (this.layoutSlab.slabAdjustmentType != Constants.SlabAdjustmentType.StandardWidthOnly && (!restSlabRow || restSlabRow && (this.layoutSlab.slabColumnNumberList.Count == 0 || this.layoutSlab.slabColumnNumberList.Contains(column))))
                        {
                            // Steps back to the column start; the rest slab spans from there
                            // towards limitPoint.
                            origin -= (Tekla.Structures.Geometry3d.Point)(step * slabDefinition.slabProfileWidth);
                            slabDefinition = this.layoutSlab;
                            // restWidth is the X distance only, because both points are flattened
                            // to Y = 0 and Z = 0. Example: start X 10000 and limit X 11800 give
                            // 1800, so with a layout width of 2500 restEnd stays at limitPoint.
                            double restWidth = Tekla.Structures.Geometry3d.Distance.PointToPoint(new Tekla.Structures.Geometry3d.Point(limitPoint.X, 0.0), new Tekla.Structures.Geometry3d.Point(origin.X, 0.0));
                            // cutWidth is measured on the layout profile at the default slab's
                            // width, not at the layout width.
                            double cutWidth = SlabGeometry.MeasureProfileDepth(slabDefinition.slabProfile, this.defaultSlab.slabProfileWidth);
                            Tekla.Structures.Geometry3d.Point restEnd = new Tekla.Structures.Geometry3d.Point(limitPoint);
                            // If the gap to the limit is wider than the layout slab, the rest slab
                            // is capped at the layout width. It then ends one layout width along
                            // the slab from its start, short of the limit point.
                            if (pelnovel.Compare.GT(restWidth, slabDefinition.slabProfileWidth))
                            {
                                restWidth = slabDefinition.slabProfileWidth;
                                restEnd = new Tekla.Structures.Geometry3d.Point(origin + (Tekla.Structures.Geometry3d.Point)(step * restWidth));
                            }
                            // The rest slab's middle plane is half of restWidth from the start for
                            // cut-both-sides, restWidth - cutWidth / 2 for cut-left-side, and
                            // cutWidth / 2 for any other type. Example: restWidth 1800 and
                            // cutWidth 1200 give 900, 1200 and 600.
                            if (this.layoutSlab.slabAdjustmentType == Constants.SlabAdjustmentType.RestSlabCutBothSides)
                            {
                                restWidth /= 2.0;
                                origin += (Tekla.Structures.Geometry3d.Point)(step * restWidth);
                            }
                            else if (this.layoutSlab.slabAdjustmentType == Constants.SlabAdjustmentType.RestSlabCutLeftSide)
                                origin += (Tekla.Structures.Geometry3d.Point)(step * (restWidth - cutWidth / 2.0));
                            else
                                origin += (Tekla.Structures.Geometry3d.Point)(step * (cutWidth / 2.0));
                            sectionPlane.Origin = origin;
                            middleLine = Tekla.Structures.Geometry3d.Intersection.PlaneToPlane(bottomPlane, sectionPlane);
                            // The row resumes at the rest slab's end, and finished makes this the
                            // last column.
                            origin = restEnd;
                            finished = true;
                        }
                        else if (!restSlabRow)
                            break;
                    }
                }
                // End cut at the column end or rest slab end, right list first and then left: the
                // reverse of the start order. Each call's edge points move from tempEdge into the
                // kept edge list. clipEnds is already false here, so end cuts are never clipped.
                sectionPlane.Origin = origin;
                tempEdge.Clear();
                if (this.RightMainFillerObject == null)
                    mainPoints.AddRange(this.ClipPointsToPlane(this.RightMainObjList, sectionPlane, reverse, this.LeftMainObjList, ref rightMainIndex, ref tempEdge, clipEnds, ref mainCut, false));
                else
                    mainPoints.AddRange(this.ComputeSectionPoints(this.RightMainFillerObject, this.RightMainObjList, this.LeftMainObjList, this.RightMainFillerContour, sectionPlane, reverse, this.settings.MainRightDist, ref tempEdge, true, ref stopAtFiller, ref rightMainIndex, clipEnds, ref mainCut, false));
                rightMainEdge.AddRange((System.Collections.Generic.IEnumerable<Tekla.Structures.Geometry3d.Point>)tempEdge);
                tempEdge.Clear();
                if (this.LeftMainFillerObject == null)
                    mainPoints.AddRange(this.ClipPointsToPlane(this.LeftMainObjList, sectionPlane, reverse, this.RightMainObjList, ref leftMainIndex, ref tempEdge, clipEnds, ref mainCut, true));
                else
                    mainPoints.AddRange(this.ComputeSectionPoints(this.LeftMainFillerObject, this.LeftMainObjList, this.RightMainObjList, this.LeftMainFillerContour, sectionPlane, reverse, this.settings.MainLeftDist, ref tempEdge, false, ref stopAtFiller, ref leftMainIndex, clipEnds, ref mainCut, true));
                leftMainEdge.AddRange((System.Collections.Generic.IEnumerable<Tekla.Structures.Geometry3d.Point>)tempEdge);
                if (this.settings.MainLeftSlab == 1)
                {
                    if (this.LeftMainFillerObject == null)
                    {
                        // The inner list's edge points are added to tempEdge, which still holds
                        // the left main edge points copied above. They are cleared before the
                        // outer list's cut, so only the outer edge is kept.
                        leftSecPoints.AddRange(this.ClipPointsToPlane(this.LeftSecInObjList, sectionPlane, reverse, this.LeftSecObjList, ref leftSecInIndex, ref tempEdge, clipEnds, ref leftSecCut, false));
                        tempEdge.Clear();
                        leftSecPoints.AddRange(this.ClipPointsToPlane(this.LeftSecObjList, sectionPlane, reverse, this.LeftSecInObjList, ref leftSecIndex, ref tempEdge, clipEnds, ref leftSecCut, true));
                        leftSecEdge.AddRange((System.Collections.Generic.IEnumerable<Tekla.Structures.Geometry3d.Point>)tempEdge);
                    }
                    else
                    {
                        // The end cut runs inner then outer, so the filler cut of the inner list
                        // is both computed and appended first here.
                        System.Collections.Generic.List<Tekla.Structures.Geometry3d.Point> collection = this.ComputeSectionPoints(this.LeftMainFillerObject, this.LeftSecInObjList, this.LeftSecObjList, this.LeftMainFillerContour, sectionPlane, reverse, this.settings.LeftRightDist, ref tempEdge, true, ref stopAtFiller, ref leftSecInIndex, clipEnds, ref leftSecCut, false);
                        tempEdge.Clear();
                        leftSecPoints.AddRange((System.Collections.Generic.IEnumerable<Tekla.Structures.Geometry3d.Point>)collection);
                        leftSecPoints.AddRange(this.ClipPointsToPlane(this.LeftSecObjList, sectionPlane, reverse, this.LeftSecInObjList, ref leftSecIndex, ref tempEdge, clipEnds, ref leftSecCut, true));
                        leftSecEdge.AddRange((System.Collections.Generic.IEnumerable<Tekla.Structures.Geometry3d.Point>)tempEdge);
                    }
                }
                if (this.settings.MainRightSlab == 1)
                {
                    if (this.RightMainFillerObject == null)
                    {
                        rightSecPoints.AddRange(this.ClipPointsToPlane(this.RightSecInObjList, sectionPlane, reverse, this.RightSecObjList, ref rightSecInIndex, ref tempEdge, clipEnds, ref rightSecCut, false));
                        tempEdge.Clear();
                        rightSecPoints.AddRange(this.ClipPointsToPlane(this.RightSecObjList, sectionPlane, reverse, this.RightSecInObjList, ref rightSecIndex, ref tempEdge, clipEnds, ref rightSecCut, true));
                        rightSecEdge.AddRange((System.Collections.Generic.IEnumerable<Tekla.Structures.Geometry3d.Point>)tempEdge);
                    }
                    else
                    {
                        System.Collections.Generic.List<Tekla.Structures.Geometry3d.Point> collection = this.ComputeSectionPoints(this.RightMainFillerObject, this.RightSecInObjList, this.RightSecObjList, this.RightMainFillerContour, sectionPlane, reverse, this.settings.RightLeftDist, ref tempEdge, false, ref stopAtFiller, ref rightSecInIndex, clipEnds, ref rightSecCut, false);
                        tempEdge.Clear();
                        rightSecPoints.AddRange((System.Collections.Generic.IEnumerable<Tekla.Structures.Geometry3d.Point>)collection);
                        rightSecPoints.AddRange(this.ClipPointsToPlane(this.RightSecObjList, sectionPlane, reverse, this.RightSecInObjList, ref rightSecIndex, ref tempEdge, clipEnds, ref rightSecCut, true));
                        rightSecEdge.AddRange((System.Collections.Generic.IEnumerable<Tekla.Structures.Geometry3d.Point>)tempEdge);
                    }
                }
                // endLine is where the slab plane meets the section plane at the column end, or at
                // restEnd for a rest slab.
                Tekla.Structures.Geometry3d.Line endLine = Tekla.Structures.Geometry3d.Intersection.PlaneToPlane(bottomPlane, sectionPlane);
                // Holds the parts built for this column; the whole list is added to partGroups as
                // one group.
                System.Collections.Generic.List<Tekla.Structures.Model.Part> partList = new System.Collections.Generic.List<Tekla.Structures.Model.Part>();
                // Point lists are reordered only in forward rows. RemoveConsecutiveDuplicates runs
                // before the count check, so a side list that has four points after it also goes
                // through ReverseOrder.
                if (!reverse)
                {
                    if (mainPoints.Count == 4)
                        PointUtils.ReverseOrder(ref mainPoints);
                    if (leftSecPoints.Count > 4)
                        PointUtils.RemoveConsecutiveDuplicates(ref leftSecPoints);
                    if (leftSecPoints.Count == 4)
                        PointUtils.ReverseOrder(ref leftSecPoints);
                    if (rightSecPoints.Count > 4)
                        PointUtils.RemoveConsecutiveDuplicates(ref rightSecPoints);
                    if (rightSecPoints.Count == 4)
                        PointUtils.ReverseOrder(ref rightSecPoints);
                }
                // PointsUpToX runs only on lists whose sectioning set a cut flag. It gets the X of the
                // column end.
                if (mainCut != Constants.CutWithPlane.NoCut)
                    mainPoints = PointUtils.PointsUpToX(mainPoints, origin.X, reverse);
                if (leftSecCut != Constants.CutWithPlane.NoCut)
                    leftSecPoints = PointUtils.PointsUpToX(leftSecPoints, origin.X, reverse);
                if (rightSecCut != Constants.CutWithPlane.NoCut)
                    rightSecPoints = PointUtils.PointsUpToX(rightSecPoints, origin.X, reverse);
                Tekla.Structures.Geometry3d.GeometricPlane slabPlane;
                Tekla.Structures.Geometry3d.Vector slabNormal;
                // BuildFlatSlab has to run before the side slabs: it outputs slabPlane and
                // slabNormal and takes slabSystem by ref, and BuildSlopedSlab uses all three.
                this.BuildFlatSlab(mainPoints, out slabPlane, startLine, endLine, middleLine, ref partList, bottomPlane, ref slabSystem, out slabNormal, reverse, leftMainEdge, rightMainEdge, slabDefinition);
                if (this.settings.MainLeftSlab == 1)
                {
                    // A side slab gets the end line only when this column's start was not clipped
                    // and both of that side's indices are still in range; otherwise null is passed
                    // for the end line.
                    if (!clippedAtStart && leftSecInIndex >= 0 && leftSecInIndex < this.LeftSecInObjList.Count && leftSecIndex >= 0 && leftSecIndex < this.LeftSecObjList.Count)
                        this.BuildSlopedSlab(leftSecPoints, slabPlane, startLine, endLine, middleLine, ref partList, slabSystem, slabNormal, true, reverse, leftSecEdge, slabDefinition);
                    else
                        this.BuildSlopedSlab(leftSecPoints, slabPlane, startLine, (Tekla.Structures.Geometry3d.Line)null, middleLine, ref partList, slabSystem, slabNormal, true, reverse, leftSecEdge, slabDefinition);
                }
                if (this.settings.MainRightSlab == 1)
                {
                    if (!clippedAtStart && rightSecInIndex >= 0 && rightSecInIndex < this.RightSecInObjList.Count && rightSecIndex >= 0 && rightSecIndex < this.RightSecObjList.Count)
                        this.BuildSlopedSlab(rightSecPoints, slabPlane, startLine, endLine, middleLine, ref partList, slabSystem, slabNormal, false, reverse, rightSecEdge, slabDefinition);
                    else
                        this.BuildSlopedSlab(rightSecPoints, slabPlane, startLine, (Tekla.Structures.Geometry3d.Line)null, middleLine, ref partList, slabSystem, slabNormal, false, reverse, rightSecEdge, slabDefinition);
                }
                // One entry per built column; columns that end the row by a break before this
                // point add nothing.
                this.partGroups.Add(partList);
                // A positive PlayBetweenSlabs leaves a gap of that length along the slab direction
                // before the next column starts.
                if (this.settings.PlayBetweenSlabs > 0.0)
                {
                    step.Normalize(this.settings.PlayBetweenSlabs);
                    origin += (Tekla.Structures.Geometry3d.Point)step;
                    sectionPlane.Origin = origin;
                }
                // The count check applies to a finished column, or to a non-standard definition
                // outside rest slab rows. Forwards, the row stops once column reaches
                // forwardCount; backwards, once it reaches reverseCount with an empty layout
                // column list. Example: forwardCount 3 ends such a forward row after column 3.
                if (finished || slabDefinition.slabAdjustmentType != Constants.SlabAdjustmentType.StandardWidthOnly && !restSlabRow)
                {
                    if ((!reverse && column >= forwardCount || reverse && column >= reverseCount && this.layoutSlab.slabColumnNumberList.Count == 0) | finished)
                        break;
                }
                // If a filler cut left stopAtFiller set, the row ends after this column.
                if (stopAtFiller)
                    break;
                // The row goes on while any list in use has a segment left in the walk direction;
                // the side lists count only when their side slab is on.
                continueLoop = reverse
                    ? leftMainIndex >= 0 || rightMainIndex >= 0 || this.settings.MainLeftSlab == 1 && (leftSecIndex >= 0 || leftSecInIndex >= 0) || this.settings.MainRightSlab == 1 && (rightSecIndex >= 0 || rightSecInIndex >= 0)
                    : leftMainIndex < this.LeftMainObjList.Count || rightMainIndex < this.RightMainObjList.Count || this.settings.MainLeftSlab == 1 && (leftSecIndex < this.LeftSecObjList.Count || leftSecInIndex < this.LeftSecInObjList.Count) || this.settings.MainRightSlab == 1 && (rightSecIndex < this.RightSecObjList.Count || rightSecInIndex < this.RightSecInObjList.Count);
                // Caps a row at 200 columns.
                continueLoop = continueLoop && column < 200;
            }
        }
    }
}
