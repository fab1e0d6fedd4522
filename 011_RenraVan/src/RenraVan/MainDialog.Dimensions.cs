/*
 * Turns a list of slab parts in one drawing view into drawing dimensions, reporting progress
 * through the background worker as it goes. For each part, sorted first, it builds a mid-thickness
 * rectangle from the part's solid, picks part-dimension points and grid-intersection points, and
 * adds them as DimensionSegment items to the shared dimensions list by type. The finished list is
 * then merged, filtered, grouped and realigned through SlabDimensionBuilder. Each remaining group
 * is drawn as plain or labelled dimensions, and groups extracted into groupedDimensions get
 * part-mark dimensions. CollectGridLines refills the grid line fields from the view. The work
 * plane is switched to the view's display system for the whole run and restored in the finally
 * block, which also commits the drawing.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Reflection;
using Tekla.Structures.Model;
using Tekla.Structures.Drawing;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Dialog;
using Tekla.Structures.Dialog.UIControls;
using pelnovel;
using Polygon = Tekla.Structures.Model.Polygon;
using Assembly = Tekla.Structures.Model.Assembly;
using Point = Tekla.Structures.Geometry3d.Point;
using Line = Tekla.Structures.Geometry3d.Line;
using View = Tekla.Structures.Drawing.View;
using static pelnovel.Drawings;

namespace RenraVan
{
    public partial class MainDialog : ApplicationFormBase
    {
        // Method calls by progress bar------------------------------------------------------------------------------
        private void CreateDimensions(List<PartTypes> parts, Drawing drawing)
        {
            // The display coordinate system is read before the work plane changes. An empty
            // TransformationPlane puts the model back in global coordinates before viewPlane is
            // applied, so the view plane is set from a known base rather than on top of whatever
            // plane was current.
            CoordinateSystem displaySystem = view.DisplayCoordinateSystem;
            WorkPlaneHandler workPlaneHandler = model.GetWorkPlaneHandler();
            // Kept so the finally block can put the caller's work plane back after every exit
            // path, including exceptions thrown while dimensions are built.
            TransformationPlane originalPlane = workPlaneHandler.GetCurrentTransformationPlane();
            workPlaneHandler.SetCurrentTransformationPlane(new TransformationPlane());
            TransformationPlane viewPlane = new TransformationPlane(displaySystem);
            workPlaneHandler.SetCurrentTransformationPlane(viewPlane);

            // The finally block runs on every exit from here, so drawing changes made so far are
            // committed and the original plane is restored even if one part fails.
            try
            {
                ShowMessageOnUiThread(localization.GetText("LongDimText"));
                // Select refreshes the view object from the drawing before its attributes, grid
                // lines and scale are read below.
                view.Select();

                // Create neccessary lists
                dimensions = new List<DimensionGroup>();  // List for original dimensions
                // Reset on every run; it stays empty unless ExtractItemsWithPoints fills it, and
                // the combined-part block at the end only runs when it holds items.
                groupedDimensions = new List<DimensionGroup>();  // List for combined dimensions
                // Both neighbour lists are filled once per part, and only when the matching
                // "consider plays" option is active with a positive value. MergeNeighbourGroups
                // reads them after the part loop.
                longNeighbours = new List<NeighbourItem>();
                tranNeighbours = new List<NeighbourItem>();

                // Initialise progress bar
                progressValue = 0;
                // The cast truncates, so fractional progress only shows once it crosses a whole
                // number.
                backgroundWorker.ReportProgress((int)progressValue);

                // Find grids of the drawing
                if (parts.Count > 0 && gridDimension)
                {
                    // Grid lines are only loaded when there is at least one part and a grid
                    // direction is switched on. CollectGridLines refills the gridLines, gridXLines
                    // and gridYLines fields; this method itself does not read them.
                    if ((gridLongitudnial) || (gridTransversal)) CollectGridLines();
                }

                // Calculate steps for progress bar
                double steps = parts.Count;

                // Set to point in plan
                parts.Sort(ComparePartPositions);

                // Holds the property name handed to the dimension-creating calls; it is reassigned
                // for each dimension group in the drawing loops below.
                string property;

                // Create relevant dimensions
                for (int partIndex = 0; partIndex < parts.Count; partIndex++)
                {
                    // Each entry pairs the model part, used for geometry, with its drawing part,
                    // used when dimensions and marks are created.
                    PartTypes partType = parts[partIndex];
                    Tekla.Structures.Model.Part modelPart = partType.modelPart;
                    Tekla.Structures.Drawing.Part drawingPart = partType.drawingPart;
                    modelPart.Select();
                    // A new SetPlane is made for every part. Begin is called only after the axes
                    // are final, and every point registered before End comes from this part: box
                    // corners, outline, dimension points and the grid outline.
                    SetPlane setPlane = new SetPlane(model);
                    setPlane.AddModelObjects(modelPart);
                    Vector axisX = modelPart.GetCoordinateSystem().AxisX;
                    axisX.Normalize(); 
                    Vector axisY = modelPart.GetCoordinateSystem().AxisY;
                    axisY.Normalize();
                    if (Compare.GT(Math.Abs(axisX.Z), Math.Abs(axisY.Z)))
                    {
                        Vector swap = axisX;
                        axisX = axisY;
                        axisY = swap;
                    }

                    double transversalSize = 0, longitudinalSize = 0;
                    // The axes passed to Begin are the ones MeasurePartBounds writes out. The two
                    // sizes are later stored in the PARTLONG and PARTTRAN segments.
                    MeasurePartBounds(modelPart, out transversalSize, out longitudinalSize, out axisX, out axisY);
                    setPlane.Begin(modelPart.GetCoordinateSystem().Origin, axisX, axisY);

                    // The corner points below are taken from the minimum and maximum points of
                    // this raw solid.
                    Solid solid = modelPart.GetSolid(Solid.SolidCreationTypeEnum.RAW);
                    
                    // X and Z span the rectangle and Y is cut at its middle. Example: min (0,0,0)
                    // and max (6000,200,2400) give halfHeight 100, bottomStart (0,100,0),
                    // bottomEnd (6000,100,0), topEnd (6000,100,2400) and topStart (0,100,2400).
                    double halfHeight = (solid.MaximumPoint.Y - solid.MinimumPoint.Y) / 2;
                    Point bottomStart = new Point(solid.MinimumPoint.X, solid.MinimumPoint.Y + halfHeight, solid.MinimumPoint.Z);
                    Point bottomEnd = new Point(solid.MaximumPoint.X, solid.MinimumPoint.Y + halfHeight, solid.MinimumPoint.Z);
                    Point topEnd = new Point(solid.MaximumPoint.X, solid.MinimumPoint.Y + halfHeight, solid.MaximumPoint.Z);
                    // topStart is bottomStart moved by the bottomEnd-to-topEnd offset, so it gets
                    // minimum X with maximum Z and closes the rectangle.
                    Point topStart = bottomStart + (topEnd - bottomEnd);
                    setPlane.AddPoints(bottomStart); setPlane.AddPoints(bottomEnd); setPlane.AddPoints(topEnd); setPlane.AddPoints(topStart);

                    // The side outline's points are registered with setPlane too; an outline with
                    // no points is swapped for the corner rectangle before it is used.
                    Polygon partPolygon = GeometryHelper.SideOutline(modelPart, model);
                    setPlane.AddArrayList(partPolygon.Points);

                    // A null pair means that direction is not dimensioned for this part; the null
                    // checks before creating PARTLONG and PARTTRAN segments rely on this.
                    Point longStart = null, longEnd = null, tranStart = null, tranEnd = null;

                    // Create longitudnial and transversal projections along part
                    if (partDimension)
                    {
                        if (partLongitudnial)
                        {
                            // The location setting maps to 0.25 for first quarter, 0.75 for last
                            // quarter and 0.5 otherwise. The factor is passed to PointAlongLine on
                            // both short sides.
                            double longFactor = 0.5;
                            if (partLongLocation == Constants.Location.FirstQuarter)
                                longFactor = 0.25;
                            else if (partLongLocation == Constants.Location.LastQuarter)
                                longFactor = 0.75;
                            // longStart lies on the bottomStart–topStart side and longEnd on the
                            // bottomEnd–topEnd side, so this pair spans the rectangle along its
                            // bottom edge direction.
                            longStart = SlabDimensionBuilder.PointAlongLine(bottomStart, topStart, longFactor); longEnd = SlabDimensionBuilder.PointAlongLine(bottomEnd, topEnd, longFactor);
                            setPlane.AddPoints(longStart); setPlane.AddPoints(longEnd);
                        }
                        if (partTransversal)
                        {
                            // Same quarter mapping as the longitudinal factor, set separately by
                            // partTranLocation.
                            double tranFactor = 0.5;
                            if (partTranLocation == Constants.Location.FirstQuarter)
                                tranFactor = 0.25;
                            else if (partTranLocation == Constants.Location.LastQuarter)
                                tranFactor = 0.75;
                            // tranStart lies on the bottom edge and tranEnd on the top edge, so
                            // this pair crosses the rectangle between those two edges.
                            tranStart = SlabDimensionBuilder.PointAlongLine(bottomStart, bottomEnd, tranFactor); tranEnd = SlabDimensionBuilder.PointAlongLine(topStart, topEnd, tranFactor);
                            setPlane.AddPoints(tranStart); setPlane.AddPoints(tranEnd);
                        }
                    }

                    // It stays null when grid dimensions are off or ViewOutline returns null; in
                    // that case no polygon edges are sorted and no grid points arise.
                    Polygon gridPolygon = null;

                    // Get part polygon for grid intersection
                    if (gridDimension)
                    {
                        if (gridLongitudnial || gridTransversal)
                        {
                            gridPolygon = GeometryHelper.ViewOutline(modelPart, model, view);
                            // Only a non-null outline is registered with setPlane.
                            if (!(gridPolygon == null)) setPlane.AddArrayList(gridPolygon.Points);
                        }
                    }

                    // End closes the point registration for this part. Everything after this
                    // point, including the Z flattening below, happens outside the Begin/End pair.
                    setPlane.End();

                    // Create lists for grid distances
                    List<PointList> longGridPoints = new List<PointList>(), tranGridPoints = new List<PointList>(),
                        diagLongGridPoints = new List<PointList>(), diagTranGridPoints = new List<PointList>();

                    // Create gridpoints
                    Point longGridPoint = null, tranGridPoint = null, diagGridPoint = null;
                    // Each grid pass below fills its own list of PointList objects; they are
                    // turned into GRIDLONG or GRIDTRAN segments after the side polygon exists.
                    if (gridDimension)
                    {
                        // Create list of grid lines
                        List<PointList> pointLists;

                        // Create object containing first intersecting lines of grid and part
                        List<LineSegment> longSegments = new List<LineSegment>();
                        // These three lists are filled by reference in SortPolygonEdges from the
                        // outline edges, using the part's side and length directions.
                        List<LineSegment> tranSegments = new List<LineSegment>();

                        // Create object containing second intersecting lines of grid and part, if neccessary
                        List<LineSegment> diagonalSegments = new List<LineSegment>();

                        // Not normalized: it carries the full bottom-edge length and is only used
                        // as the reference direction in IsWithin45Degrees.
                        Vector partDirection = new Vector(bottomEnd - bottomStart);

                        if (!(gridPolygon == null))
                        {
                           // The first direction passed runs from bottomStart to topStart and the
                           // second from bottomStart to bottomEnd.
                           SortPolygonEdges(gridPolygon, new Vector(topStart - bottomStart), new Vector(bottomEnd - bottomStart), ref longSegments, ref tranSegments, ref diagonalSegments);
                        }

                        // These defaults stay at 0.5 when a grid direction is off, and the
                        // diagonal-segment pass further down still reads them.
                        double longFactor = 0.5, tranFactor = 0.5;

                        // Longitudnial grid distances
                        if (gridLongitudnial)
                        {
                            // Same quarter mapping as the part factors, driven by
                            // gridLongLocation.
                            longFactor = 0.5;
                            if (gridLongLocation == Constants.Location.FirstQuarter)
                                longFactor = 0.25;
                            else if (gridLongLocation == Constants.Location.LastQuarter)
                                longFactor = 0.75;

                            // Combine every direction after each other (e.g. between wall 1 and wall 2, then between wall2 and wall3 etc
                            List<CombinedDimension> longCombined = new List<CombinedDimension>();
                            // One grid point is computed per longitudinal outline edge, at
                            // longFactor along that edge.
                            for (int segmentIndex = 0; segmentIndex < longSegments.Count; segmentIndex++)
                            {
                                longGridPoint = SlabDimensionBuilder.PointAlongLine(longSegments[segmentIndex].Point1, longSegments[segmentIndex].Point2, longFactor);
                                
                                // Print distances separately
                                if (!gridCombine)
                                {
                                    pointLists = new List<PointList>();
                                    // When TryCreateGridDimensions returns false, nothing is added
                                    // for this edge.
                                    if (TryCreateGridDimensions(longSegments[segmentIndex].Point1, longSegments[segmentIndex].Point2, longGridPoint, out pointLists))
                                    {
                                        longGridPoints.AddRange(pointLists);
                                    }
                                }
                                else
                                {
                                    // In combine mode nothing is emitted per edge. The edge is
                                    // offered to longCombined, which keeps building across all
                                    // edges.
                                    TryAddCombinedDimensions(longSegments[segmentIndex].Point1, longSegments[segmentIndex].Point2, longGridPoint, ref longCombined);
                                }
                            }

                            // Each combined entry contributes exactly one point list, added only
                            // after every edge has been offered.
                            if (gridCombine && longCombined.Count > 0)
                            {
                                for (int combinedIndex = 0; combinedIndex < longCombined.Count; combinedIndex++)
                                {
                                    longGridPoints.Add(longCombined[combinedIndex].pointList);
                                }
                            }
                        }

                        // Transversal grid distances
                        if (gridTransversal)
                        {
                            // Same quarter mapping, driven by gridTranLocation.
                            tranFactor = 0.5;
                            if (gridTranLocation == Constants.Location.FirstQuarter)
                                tranFactor = 0.25;
                            else if (gridTranLocation == Constants.Location.LastQuarter)
                                tranFactor = 0.75;

                            // Combine every direction after each other (e.g. between wall 1 and wall 2, then between wall2 and wall3 etc
                            List<CombinedDimension> tranCombined = new List<CombinedDimension>();
                            // One grid point per transversal outline edge, at tranFactor along
                            // that edge.
                            for (int segmentIndex = 0; segmentIndex < tranSegments.Count; segmentIndex++)
                            {
                                tranGridPoint = SlabDimensionBuilder.PointAlongLine(tranSegments[segmentIndex].Point1, tranSegments[segmentIndex].Point2, tranFactor);
                                
                                // Print distances separately
                                if (!gridCombine)
                                {
                                    pointLists = new List<PointList>();
                                    // When TryCreateGridDimensions returns false, nothing is added
                                    // for this edge.
                                    if (TryCreateGridDimensions(tranSegments[segmentIndex].Point1, tranSegments[segmentIndex].Point2, tranGridPoint, out pointLists))
                                    {
                                        tranGridPoints.AddRange(pointLists);
                                    }
                                }
                                else
                                {
                                    // In combine mode the edge goes into tranCombined, which
                                    // collects across all transversal edges before any list is
                                    // emitted.
                                    TryAddCombinedDimensions(tranSegments[segmentIndex].Point1, tranSegments[segmentIndex].Point2, tranGridPoint, ref tranCombined);
                                }
                            }

                            // Each combined transversal entry becomes one point list after the
                            // loop.
                            if (gridCombine && tranCombined.Count > 0)
                            {
                                for (int combinedIndex = 0; combinedIndex < tranCombined.Count; combinedIndex++)
                                {
                                    tranGridPoints.Add(tranCombined[combinedIndex].pointList);
                                }
                            }
                        }

                        // Gridpoints
                        double diagFactor = 0.5;
                        // Reassigned on every pass of the loop below; it decides whether a
                        // diagonal edge's lists count as longitudinal or transversal.
                        bool parallelGridAx = true;
                        for (int segmentIndex = 0; segmentIndex < diagonalSegments.Count; segmentIndex++)
                        {
                            // The direction is flattened to the plan by zeroing Z and then
                            // normalized before the angle test and before it goes to
                            // TryCreateDiagonalDimensions.
                            Vector segmentDirection = new Line(diagonalSegments[segmentIndex].Point1, diagonalSegments[segmentIndex].Point2).Direction;
                            segmentDirection.Z = 0; segmentDirection.Normalize();
                            // (Y, -X, 0) is the plan direction turned by 90 degrees. Scaling it by
                            // gridMaxDistance does not change its direction. Example: an edge
                            // along (0,1,0) gives (1,0,0)·gridMaxDistance; against partDirection
                            // (6000,0,0) that is within 45 degrees, so the edge is treated as
                            // longitudinal and uses longFactor.
                            if (GeometryHelper.IsWithin45Degrees(new Vector(segmentDirection.Y, -1 * segmentDirection.X, segmentDirection.Z) * gridMaxDistance, partDirection))
                            {
                                diagFactor = longFactor; 
                                parallelGridAx = true; 
                            } 
                            else { diagFactor = tranFactor; parallelGridAx = false; }

                            // The factor follows the longitudinal or transversal grid location
                            // chosen by the test above.
                            diagGridPoint = SlabDimensionBuilder.PointAlongLine(diagonalSegments[segmentIndex].Point1, diagonalSegments[segmentIndex].Point2, diagFactor);
                            pointLists = new List<PointList>();
                            if (TryCreateDiagonalDimensions(segmentDirection, diagGridPoint, out pointLists))
                            {
                                // Each result list goes to the longitudinal or transversal
                                // diagonal collection. Those collections only become segments if
                                // the matching grid direction is enabled.
                                if (parallelGridAx) diagLongGridPoints.AddRange(pointLists);
                                else diagTranGridPoints.AddRange(pointLists);
                            }
                        }
                    }

                    // Create calculation polygon that represents each side of part
                    bottomStart.Z = 0; bottomEnd.Z = 0; topEnd.Z = 0; topStart.Z = 0;
                    // The four corners, now with Z set to zero, form sidePolygon in the order
                    // bottomStart, bottomEnd, topEnd, topStart. Index 0–1 is therefore the bottom
                    // edge, 3–2 the top edge, and 0–3 and 1–2 the short sides.
                    Polygon sidePolygon = new Polygon(); sidePolygon.Points.Add(bottomStart); sidePolygon.Points.Add(bottomEnd); sidePolygon.Points.Add(topEnd); sidePolygon.Points.Add(topStart);

                    // It becomes true only in the diagonal branches, when the real outline is
                    // chosen over the rectangle.
                    bool alongPolygon = false;
                    Polygon dimensionPolygon;
                    // An empty outline is replaced by the rectangle. Otherwise its points are
                    // flattened to Z = 0 so the edge comparisons further down work in the plan
                    // only.
                    if (partPolygon.Points.Count == 0) partPolygon = sidePolygon;
                    else
                    {
                        for (int pointIndex = 0; pointIndex < partPolygon.Points.Count; pointIndex++)
                        {
                            (partPolygon.Points[pointIndex] as Point).Z = 0;
                        }
                    }

                    // Set Leadlines for longitudnial and transversal connected parts
                    if (partDimension == true)
                    {
                        // Only needed when plays are considered for longitudinal part dimensions
                        // with a positive value.
                        if ((partLongitudnial) && !(partLongConsiderPlays == Constants.ConsiderPlays.No) && (partLongConsiderValue > 0))
                        {
                            NeighbourItem neighbour = new NeighbourItem();
                            // The lead lines are the two short sides, points 0→3 and 1→2, which
                            // the longitudinal dimension runs between.
                            neighbour.leadLine = new Line(sidePolygon.Points[0] as Point, sidePolygon.Points[sidePolygon.Points.Count - 1] as Point);
                            neighbour.leadLine2 = new Line(sidePolygon.Points[1] as Point, sidePolygon.Points[sidePolygon.Points.Count - 2] as Point);
                            longNeighbours.Add(neighbour);
                        }

                        // Only needed when plays are considered for transversal part dimensions
                        // with a positive value.
                        if ((partTransversal) && !(partTranConsiderPlays == Constants.ConsiderPlays.No) && (partTranConsiderValue > 0))
                        {
                            NeighbourItem neighbour = new NeighbourItem();
                            // The lead lines are the bottom edge, points 0→1, and the top edge,
                            // points 3→2, which the transversal dimension runs between.
                            neighbour.leadLine = new Line(sidePolygon.Points[0] as Point, sidePolygon.Points[1] as Point);
                            neighbour.leadLine2 = new Line(sidePolygon.Points[sidePolygon.Points.Count - 1] as Point, sidePolygon.Points[sidePolygon.Points.Count - 2] as Point);
                            tranNeighbours.Add(neighbour);
                        }
                    }

                    // Create point and length dimension
                    if (longStart != null && longEnd != null)
                    {
                        dimensionPolygon = sidePolygon;
                        // The longitudinal segment uses the rectangle, the boolean true for the
                        // longitudinal direction, and the length from MeasurePartBounds.
                        // AddItemToGroups files it under PARTLONG.
                        SlabDimensionBuilder.AddItemToGroups(new DimensionSegment(longStart, longEnd, dimensionPolygon, drawingPart, true, alongPolygon, longitudinalSize), Constants.dimensionType.PARTLONG, ref dimensions);
                    }
                    if (tranStart != null && tranEnd != null)
                    {
                        alongPolygon = false;
                        // Only the transversal end points are flattened here. Both share the
                        // rectangle and pass false where the longitudinal segment passes true.
                        tranStart.Z = 0; tranEnd.Z = 0;
                        dimensionPolygon = sidePolygon;
                        SlabDimensionBuilder.AddItemToGroups(new DimensionSegment(tranStart, tranEnd, dimensionPolygon, drawingPart, false, alongPolygon, transversalSize), Constants.dimensionType.PARTTRAN, ref dimensions);
                    }

                    // Create gridpoint and -length dimension
                    if (longGridPoints.Count > 0)
                    {
                        // Every straight longitudinal grid point list becomes its own GRIDLONG
                        // segment, always measured against the rectangle.
                        for (int listIndex = 0; listIndex < longGridPoints.Count; listIndex++)
                        {
                            SlabDimensionBuilder.AddItemToGroups(new DimensionSegment(longGridPoints[listIndex], sidePolygon, drawingPart, true, false), Constants.dimensionType.GRIDLONG, ref dimensions);
                        }
                    }
                    if (tranGridPoints.Count > 0)
                    {
                        if (gridPolygon == null) gridPolygon = sidePolygon;
                        for (int listIndex = 0; listIndex < tranGridPoints.Count; listIndex++)
                        {
                            // Every straight transversal grid point list becomes its own GRIDTRAN
                            // segment on the rectangle.
                            SlabDimensionBuilder.AddItemToGroups(new DimensionSegment(tranGridPoints[listIndex], sidePolygon, drawingPart, false, false), Constants.dimensionType.GRIDTRAN, ref dimensions);
                        }
                    }
                    if (diagLongGridPoints.Count > 0 && gridLongitudnial)
                    {
                        alongPolygon = false;

                        // The side direction runs bottomStart→topStart. It is compared with the
                        // outline edges from the first to the last point and from the second to
                        // the second-to-last point.
                        Vector sideDirection = new Vector(topStart - bottomStart); sideDirection.Normalize();
                        Vector firstEdge = new Vector((partPolygon.Points[partPolygon.Points.Count - 1] as Point) - (partPolygon.Points[0] as Point));
                        firstEdge.Normalize();
                        Vector secondEdge = new Vector((partPolygon.Points[partPolygon.Points.Count - 2] as Point) - (partPolygon.Points[1] as Point));
                        secondEdge.Normalize();

                        // When neither outline edge is parallel to the side in either orientation,
                        // the outline itself is used. Example: a plain rectangular outline has
                        // parallel edges, so sidePolygon is kept.
                        if (!GeometryHelper.IsParallelEitherWay(sideDirection, firstEdge) && !GeometryHelper.IsParallelEitherWay(sideDirection, secondEdge))
                        {
                            alongPolygon = true; dimensionPolygon = partPolygon;
                        }
                        else dimensionPolygon = sidePolygon;

                        for (int listIndex = 0; listIndex < diagLongGridPoints.Count; listIndex++)
                        {
                            // Diagonal longitudinal grid lists go into GRIDLONG together with the
                            // straight ones, but may measure against the real outline.
                            SlabDimensionBuilder.AddItemToGroups(new DimensionSegment(diagLongGridPoints[listIndex], dimensionPolygon, drawingPart, true, false), Constants.dimensionType.GRIDLONG, ref dimensions);
                        }
                    }
                    if (diagTranGridPoints.Count > 0 && gridTransversal)
                    {
                        alongPolygon = false;
                        // Here the reference is the bottom edge direction, checked against outline
                        // edges point 0→1 and last→second-to-last.
                        Vector sideDirection = new Vector(bottomEnd - bottomStart); sideDirection.Normalize();
                        Vector firstEdge = new Vector((partPolygon.Points[1] as Point) - (partPolygon.Points[0] as Point)); firstEdge.Normalize();
                        Vector secondEdge = new Vector((partPolygon.Points[partPolygon.Points.Count - 2] as Point) - (partPolygon.Points[partPolygon.Points.Count - 1] as Point)); secondEdge.Normalize();
                        // When neither edge is parallel to the bottom edge, the outline replaces
                        // the rectangle for the transversal diagonal grid dimensions.
                        if (!GeometryHelper.IsParallelEitherWay(sideDirection, firstEdge) && !GeometryHelper.IsParallelEitherWay(sideDirection, secondEdge))
                        {
                            alongPolygon = true; dimensionPolygon = partPolygon;
                        }
                        else dimensionPolygon = sidePolygon;

                        for (int listIndex = 0; listIndex < diagTranGridPoints.Count; listIndex++)
                        {
                            // Diagonal transversal grid lists are filed under GRIDTRAN.
                            SlabDimensionBuilder.AddItemToGroups(new DimensionSegment(diagTranGridPoints[listIndex], dimensionPolygon, drawingPart, false, false), Constants.dimensionType.GRIDTRAN, ref dimensions);
                        }
                    }

                    // Update progress bar
                    progressValue = progressValue + ((dimensionSpacing * 0.5) / steps);
                    // The part loop adds half of dimensionSpacing in total. Example:
                    // dimensionSpacing 40 and 8 parts add 2.5 per part, 20 in all. The two drawing
                    // loops below share the other half.
                    backgroundWorker.ReportProgress((int)progressValue);
                }

                // This value is what property holds going into the drawing loop; the switch there
                // overwrites it for each of the four dimension types.
                property = "AnnotAddText033";
                steps = dimensions.Count;

                // Leadline calculation
                if (tranNeighbours.Count > 0)
                {
                    // Transversal part groups are merged with their neighbour lead lines before
                    // the longitudinal ones, each using its own plays setting and value.
                    SlabDimensionBuilder.MergeNeighbourGroups(ref dimensions, tranNeighbours, Constants.dimensionType.PARTTRAN, partTranConsiderPlays, partTranConsiderValue);
                }

                if (longNeighbours.Count > 0)
                {
                    SlabDimensionBuilder.MergeNeighbourGroups(ref dimensions, longNeighbours, Constants.dimensionType.PARTLONG, partLongConsiderPlays, partLongConsiderValue);
                }

                // Combine gridpoints with different markers
                if (gridDimension)
                {
                    // Only runs when grid dimensions are requested.
                    SlabDimensionBuilder.FilterDimensionGroups(ref dimensions);
                }

                // Build a list to look for combinations and identical parts
                if (partDimension)
                {
                    // Combine parts
                    if ((partLongitudnial &&  partLongGroupNum > 0) || (partTransversal && partTranGroupNum > 0))
                    {
                        // groupedDimensions is replaced by whatever ExtractItemsWithPoints
                        // returns. dimensions is passed by ref, so the list the later steps work
                        // on can change here.
                        groupedDimensions = SlabDimensionBuilder.ExtractItemsWithPoints(ref dimensions, partLongGroupNum, partTranGroupNum);
                    }

                    // Eliminate identical modelparts
                    if ((partLongitudnial &&  partLongEliminateIdent) || (partTransversal && partTranEliminateIdent))
                    {
                        // The transversal elimination value is passed here; no longitudinal value
                        // is passed.
                        SlabDimensionBuilder.TrimDimensionParts(ref dimensions, partLongEliminateIdent, partTranEliminateIdent, partTranEliminValue);
                    }
                }

                // Align modelparts - one time before and one time after combining dimensions
                if (partDimension)
                {
                    if (partLongitudnial)
                    {
                        // Proximity grouping runs only for the two "Yes" align modes, and only if
                        // the align distance passes the Compare.GT check against zero.
                        if ((partLongAlign == Constants.Align.YesIfDistanceIsLowerOrEqual) || (partLongAlign == Constants.Align.YesAndCombineIfDistanceIsLowerOrEqual))
                        {
                            if (Compare.GT(partLongAlignValue, 0))
                            {
                                SlabDimensionBuilder.GroupByProximity(ref dimensions, Constants.dimensionType.PARTLONG, partLongAlignValue);
                            }
                        }
                    }

                    if (partTransversal)
                    {
                        if ((partTranAlign == Constants.Align.YesIfDistanceIsLowerOrEqual) || (partTranAlign == Constants.Align.YesAndCombineIfDistanceIsLowerOrEqual))
                        {
                            if (Compare.GT(partTranAlignValue, 0))
                            {
                                SlabDimensionBuilder.GroupByProximity(ref dimensions, Constants.dimensionType.PARTTRAN, partTranAlignValue);
                            }
                        }
                    }

                    if (partLongitudnial)
                    {
                        // Regrouping runs for the two combine modes. With
                        // YesAndCombineIfDistanceIsLowerOrEqual, proximity grouping above runs
                        // first and this regrouping second.
                        if ((partLongAlign == Constants.Align.NoAndCombineIfPossible) || (partLongAlign == Constants.Align.YesAndCombineIfDistanceIsLowerOrEqual))
                        {
                            SlabDimensionBuilder.RegroupDimensionSets(ref dimensions, Constants.dimensionType.PARTLONG);
                        }
                    }

                    if (partTransversal)
                    {
                        if ((partTranAlign == Constants.Align.NoAndCombineIfPossible) || (partTranAlign == Constants.Align.YesAndCombineIfDistanceIsLowerOrEqual))
                        {
                            SlabDimensionBuilder.RegroupDimensionSets(ref dimensions, Constants.dimensionType.PARTTRAN);
                        }
                    }
                }

                // The step count for the last half of the progress covers both drawing loops. If
                // both lists are empty, neither loop runs and the value is never divided by.
                steps = dimensions.Count + groupedDimensions.Count;

                // Create dimensions in drawing
                for (int dimensionIndex = 0; dimensionIndex < dimensions.Count; dimensionIndex++)
                {
                    // Parts are sorted before point lists and offsets are collected, so both come
                    // out in the same order.
                    dimensions[dimensionIndex].SortParts();
                    bool isPartDimension = false;
                    // The type decides which property name drives the dimension's appearance. Only
                    // the two part types can get labelled output.
                    switch (dimensions[dimensionIndex].GetDimensionType())
                    {
                        case Constants.dimensionType.PARTLONG:
                            property = partLongProperty;
                            isPartDimension = true;
                            break;
                        case Constants.dimensionType.PARTTRAN:
                            property = partTranProperty;
                            isPartDimension = true;
                            break;
                        case Constants.dimensionType.GRIDLONG:
                            property = gridLongProperty;
                            break;
                        case Constants.dimensionType.GRIDTRAN:
                            property = gridTranProperty;
                            break;
                    }

                    List<PointList> pointLists = new List<PointList>();
                    dimensions[dimensionIndex].CollectPointLists(ref pointLists);
                    // Labelled output applies only to part dimensions that are not copied and when
                    // showDrawingLength is false. Grid, copied and drawing-length dimensions go
                    // through CreateStraightDimensions with no labels.
                    if (isPartDimension && showDrawingLength == false && !dimensions[dimensionIndex].IsCopied())
                    {
                        List<List<double>> offsets = new List<List<double>>();
                        // The offsets are read by the same index as pointLists, so the group must
                        // give at least as many offset lists as point lists.
                        dimensions[dimensionIndex].CollectOffsets(ref offsets);
                        Tekla.Structures.Drawing.Text.TextAttributes textAttributes = LoadTextAttributes(property, null); // creating text attributes

                        Tekla.Structures.Drawing.Part drawingPart = dimensions[dimensionIndex].GetPart();
                        Tekla.Structures.Model.Part mainPart = dimensions[dimensionIndex].GetMainModelPart();
                        View partView = dimensions[dimensionIndex].GetView();
                        // The scale comes from the view being processed, not from the view
                        // returned by the group.
                        double scale = view.Attributes.Scale;
                        for (int listIndex = 0; listIndex < pointLists.Count; listIndex++)
                        {
                            PointList pointList = pointLists[listIndex];
                            List<double> values = offsets[listIndex];
                            if (isPartDimension && !showDrawingLength)
                            {
                                // Each offset value is formatted into a text, and each text gets
                                // one DrawingPartMark with count 1 and no prefix, suffix or
                                // standard strings.
                                List<string> texts = FormatDimensionValues(drawingPart, property, values);
                                List<DrawingPartMark> marks = new List<DrawingPartMark>();
                                for (int textIndex = 0; textIndex < texts.Count; textIndex++)
                                {
                                    marks.Add(new DrawingPartMark(mainPart, partView, string.Empty,
                                                    string.Empty, string.Empty, 1, texts[textIndex], scale, textAttributes));
                                }
                                CreateLineDimensions(pointList, property, drawingPart, texts, marks);
                            }
                        }
                    }
                    else
                    {
                        for (int listIndex = 0; listIndex < pointLists.Count; listIndex++)
                        {
                            PointList pointList = pointLists[listIndex];
                            // Plain dimensions are created one per point list, with null as the
                            // last argument.
                            CreateStraightDimensions(pointList, property, null);
                        }
                    }

                    // Update progress bar
                    progressValue = progressValue + ((dimensionSpacing * 0.25) / steps);
                    // Each drawn group adds a quarter of dimensionSpacing divided by the combined
                    // count of dimension and grouped items.
                    backgroundWorker.ReportProgress((int)progressValue);
                }

                // Create dimensions for combined modelparts
                if (groupedDimensions.Count > 0)
                {
                    // The number marks are declared outside the group loop and only reassigned
                    // when their text is not empty. The prefix and suffix marks are rebuilt for
                    // every group.
                    DrawingPartMark numberBeforeMark = null, prefixMark;
                    DrawingPartMark numberAfterMark = null, suffixMark;
                    double scale = view.Attributes.Scale;
                    // Both attribute sets are loaded once, then picked per group according to its
                    // type.
                    Tekla.Structures.Drawing.Text.TextAttributes longAttributes = LoadTextAttributes(partLongProperty, null);
                    Tekla.Structures.Drawing.Text.TextAttributes tranAttributes = LoadTextAttributes(partTranProperty, null);

                    for (int groupIndex = 0; groupIndex < groupedDimensions.Count; groupIndex++)
                    {
                        // Longitudinal settings are the default; a PARTTRAN group switches to the
                        // transversal property, attributes and location.
                        Tekla.Structures.Drawing.Text.TextAttributes textAttributes = longAttributes; Constants.Location location = partLongGroupLocation;
                        groupedDimensions[groupIndex].SortParts();
                        switch (groupedDimensions[groupIndex].GetDimensionType())
                        {
                            case Constants.dimensionType.PARTLONG:
                                property = partLongGroupProperty;
                                textAttributes = longAttributes;
                                location = partLongGroupLocation;
                                break;
                            case Constants.dimensionType.PARTTRAN:
                                property = partTranGroupProperty;
                                textAttributes = tranAttributes;
                                location = partTranGroupLocation;
                                break;
                        }

                        DimensionGroup group = groupedDimensions[groupIndex];
                        PointList endPoints;
                        // Groups without end points get no marks or dimension, but still advance
                        // the progress bar below.
                        if (group.TryGetEndPoints(out endPoints))
                        {
                            Tekla.Structures.Model.Part mainPart = group.GetMainModelPart();
                            string textBefore = "", textAfter = "", separatorBefore = "", separatorAfter = "";
                            View groupView = group.GetView();
                            // prefixNumPos 1 puts the part count before the length and 2 puts it
                            // after. Any other value leaves the count out, and its separator stays
                            // empty.
                            if (prefixNumPos == 1) // Number before length
                            {
                                textBefore = group.GetParts().Count.ToString();
                                separatorBefore = "DeleteTextZAero9910";
                            }
                            else if (prefixNumPos == 2) // Number after length
                            {
                                textAfter = group.GetParts().Count.ToString();
                                separatorAfter = "DeleteTextZAero9910";
                            }

                            // The length text starts from the first segment length; with
                            // showDrawingLength false it is replaced by the first offset,
                            // formatted the same way.
                            string lengthText = FormatDimensionValue(group.GetPart(), property, group.GetFirstSegmentLength());
                            if (showDrawingLength == false)
                                lengthText = FormatDimensionValue(group.GetPart(), property, group.GetFirstOffset());

                            // Example: 3 parts, prefixNumPos 1, prefixLengthPos 1 and length text
                            // 2400 give textBefore = "3" + separator + "2400". With prefixNumPos 2
                            // instead, textBefore becomes "2400" with no separator and textAfter
                            // is "3".
                            if (prefixLengthPos == 1) // Length before number
                            {
                                textBefore = textBefore + separatorBefore + lengthText;
                            }
                            else if (prefixLengthPos == 2) // Length after number
                            {
                                textAfter = textAfter + separatorAfter + lengthText;
                            }

                            if (textBefore != string.Empty)
                            {
                                numberBeforeMark = new DrawingPartMark(mainPart, groupView, "", "", prefixStandard, 1, textBefore, scale, textAttributes);
                            }

                            // The prefix mark carries prefixItems with count 0 and no text; the
                            // suffix mark below does the same with suffixItems.
                            prefixMark = new DrawingPartMark(mainPart, groupView, prefixItems, "", prefixStandard, 0, "", scale, textAttributes);

                            if (textAfter != string.Empty)
                            {
                                numberAfterMark = new DrawingPartMark(mainPart, groupView, "", "", prefixStandard, 1, textAfter, scale, textAttributes);
                            }

                            suffixMark = new DrawingPartMark(mainPart, groupView, suffixItems, "", prefixStandard, 0, "", scale, textAttributes);

                            // All four marks and the location for this group's type are passed
                            // together with the group's end points.
                            CreatePartMarkDimensions(group.GetPart(), endPoints, property, prefixStandard, numberBeforeMark, prefixMark, numberAfterMark, suffixMark, location);
                        }

                        // Update progress bar
                        progressValue = progressValue + ((dimensionSpacing * 0.25) / steps);
                        backgroundWorker.ReportProgress((int)progressValue);
                    }
                }
            }
            finally
            {
                // Runs even after a failure, so dimensions created before an exception are still
                // committed.
                drawing.CommitChanges();
                // Restores the work plane saved at the start, which leaves the model in the
                // caller's coordinate system.
                workPlaneHandler.SetCurrentTransformationPlane(originalPlane);
            }
        }

        // Load grids and sort by direction of X or Y
        private void CollectGridLines()
        {
            // Only GridLine objects are asked from the view; the type check in the loop guards the
            // cast anyway.
            Type[] types = new Type[] { typeof(GridLine) };
            DrawingObjectEnumerator enumerator = view.GetAllObjects(types);
            // All three lists are replaced on every call, so grid lines from an earlier run are
            // never mixed in.
            gridLines = new List<Line>();
            gridXLines = new List<Line>();
            gridYLines = new List<Line>();

            while (enumerator.MoveNext())
            {
                if (enumerator.Current is GridLine == false) continue;

                GridLine gridLine = (enumerator.Current as GridLine);
                gridLine.Attributes.DrawTextAtStartOfGridLine = true;
                gridLine.Attributes.DrawTextAtEndOfGridLine = true;
                // The line is built from the X and Y of the start and end label grid points only,
                // so every line is flat in the plan whatever the labels' Z.
                Line line = new Line(new Point(gridLine.StartLabel.GridPoint.X, gridLine.StartLabel.GridPoint.Y),
                    new Point(gridLine.EndLabel.GridPoint.X, gridLine.EndLabel.GridPoint.Y));
                Vector direction = line.Direction;
                direction.Normalize();

                // Grids along X
                if (Compare.NZ(direction.X) && Compare.ZR(direction.Y))
                {
                    gridXLines.Add(line);
                    gridLines.Add(line);
                    continue;
                }

                // Grids along Y
                else if (Compare.ZR(direction.X))
                {
                    if (Compare.NZ(direction.Y))
                    {
                        gridYLines.Add(line);
                        gridLines.Add(line);
                    }
                    else
                    {
                        gridLines.Add(line);
                    }
                }

                // Diagonal grids
                else
                {
                    gridLines.Add(line);
                }
            }
        }

    }
}
