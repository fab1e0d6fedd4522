/*
 * Helpers for MainDialog that locate points near the dialog's grid lines and turn point lists into
 * drawing objects in the dialog's view. When the reference direction runs along X or Y, the grid
 * search checks gridXLines or gridYLines; other directions are checked against gridLines. It
 * returns pairs of a point and its grid intersection, or CombinedDimension groups that keep the
 * grid index and direction so later points can join them. The drawing methods load
 * straight-dimension attributes by name, then insert either a dimension set or plain lines
 * carrying DrawingPartMark labels. Placement uses the view scale, and the prefix and suffix marks
 * also depend on the createPrefix and createSuffix fields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Tekla.Structures.Dialog;
using Tekla.Structures.Drawing;
using Tekla.Structures.Geometry3d;
using static pelnovel.Drawings;
using pelnovel;
using System.Collections;

namespace RenraVan
{
    public partial class MainDialog : ApplicationFormBase
    {
        /// <summary>
        /// Searches grid lines near <paramref name="p1"/>. If the direction from <paramref name="basePoint1"/>
        /// to <paramref name="basePoint2"/> runs along global X, grid lines from <see cref="gridXLines"/> within
        /// <see cref="gridMaxDistance"/> are used; if it runs along global Y, grid lines from <see cref="gridYLines"/>.
        /// Other directions are handled by <see cref="TryCreateDiagonalDimensions"/>.
        /// </summary>
        /// <param name="basePoint1">Start point of the reference direction</param>
        /// <param name="basePoint2">End point of the reference direction</param>
        /// <param name="p1">Point to dimension</param>
        /// <param name="intersections">Found intersections</param>
        private bool TryCreateGridDimensions(Point basePoint1, Point basePoint2, Point p1, out List<PointList> intersections)
        {
            bool result = false;

            intersections = new List<PointList>();
            // Only the plan direction is classified, so Z is dropped before normalizing and a
            // sloped base line is judged by its X and Y parts alone.
            Vector v = new Tekla.Structures.Geometry3d.Line(basePoint1, basePoint2).Direction;
            v.Z = 0;

            v.Normalize();

            // Which branch runs depends on the Compare checks on v.X and v.Y; any other direction
            // falls through to the diagonal search.
            if (Compare.NZ(v.X) && Compare.ZR(v.Y))
            {
                for (int j = 0; j < gridXLines.Count; j++)
                {
                    // Each grid line's distance from p1 is checked against both gridMaxDistance
                    // and 3.0 before an intersection is attempted.
                    double d1 = Distance.PointToLine(p1, gridXLines[j]);
                    if (Compare.LE(d1, gridMaxDistance) && Compare.GE(d1, 3.0))
                    {
                        List<Point> pfi = new List<Point>();
                        // The probe segment runs through p1 along Y, from p1.Y - gridMaxDistance
                        // to p1.Y + gridMaxDistance; e.g. p1 (1000,500,0) with gridMaxDistance
                        // 2000 spans (1000,-1500)-(1000,2500), and it meets a grid line along X at
                        // y=0 at (1000,0,0).
                        if (Intersect.IntersectLineToLineSegment3D(gridXLines[j],
                            new LineSegment(p1 + new Point(0, gridMaxDistance * (-1), 0),
                            new Point(0, gridMaxDistance, 0) + p1), ref pfi))
                        {
                            if (pfi.Count > 0)
                            {
                                PointList pl = new PointList();
                                pl.Add(p1);
                                // Each entry is an ordered pair: the dimensioned point first, then
                                // its foot on the grid line.
                                pl.Add(pfi[0]);
                                intersections.Add(pl);
                            }
                        }
                    }
                }
            }
            else if (Compare.ZR(v.X) && Compare.NZ(v.Y))
            {
                for (int j = 0; j < gridYLines.Count; j++)
                {
                    double d2 = Distance.PointToLine(p1, gridYLines[j]);
                    if (Compare.LE(d2, gridMaxDistance) && Compare.GE(d2, 3.0))
                    {
                        List<Point> pfi2 = new List<Point>();
                        if (Intersect.IntersectLineToLineSegment3D(gridYLines[j],
                            new LineSegment(p1 + new Point(-1 * gridMaxDistance, 0, 0),
                            new Point(gridMaxDistance, 0, 0) + p1), ref pfi2))
                        {
                            if (pfi2.Count > 0)
                            {
                                PointList pl = new PointList();
                                pl.Add(p1);
                                pl.Add(pfi2[0]);
                                intersections.Add(pl);
                            }
                        }
                    }
                }
            }
            else
            {
                // The out parameter replaces the empty list created above, so the diagonal search
                // fully decides the result in this branch.
                TryCreateDiagonalDimensions(v, p1, out intersections);
            }

            // The result is true when at least one grid line produced an intersection.
            if (intersections.Count > 0)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Searches grid lines near <paramref name="nextPoint"/> and either adds the point to a matching
        /// existing dimension or creates a new combined dimension for it
        /// </summary>
        private bool TryAddCombinedDimensions(Point basePoint1, Point basePoint2, Point nextPoint, ref List<CombinedDimension> intersections)
        {
            bool result = false;

            // Here only the direction is used to choose the branch; unlike TryCreateGridDimensions
            // its Z part is not cleared.
            Vector v = new Tekla.Structures.Geometry3d.Line(basePoint1, basePoint2).Direction;
            double num = v.Normalize();
            // nextPoint is flattened before the distance test and before it is stored in any point
            // list.
            nextPoint.Z = 0;

            if (Compare.NZ(v.X) && Compare.ZR(v.Y))
            {
                for (var i = 0; i < gridXLines.Count; i++)
                {
                    double d = Distance.PointToLine(nextPoint, gridXLines[i]);
                    if (Compare.LE(d, gridMaxDistance) && Compare.GE(d, 3.0))
                    {
                        List<Point> gridPoints = new List<Point>();
                        // Same probe as in TryCreateGridDimensions: a segment through nextPoint
                        // along Y, gridMaxDistance to each side.
                        if (Intersect.IntersectLineToLineSegment3D(gridXLines[i],
                            new LineSegment(nextPoint + new Point(0, gridMaxDistance * (-1), 0), new Point(0, gridMaxDistance, 0) + nextPoint),
                            ref gridPoints) && gridPoints.Count > 0)
                        {
                            bool addNew = false;
                            // With no groups yet, the first grid hit always starts a new group.
                            if (intersections.Count == 0)
                            {
                                addNew = true;
                            }
                            else
                            {
                                int index;
                                // A merge needs an existing group for this grid line (same
                                // direction and index i) that still has fewer than three points,
                                // and nextPoint must project onto that group's line through its
                                // grid point and first point. For grid point (0,0), first point
                                // (0,100) and nextPoint (20,-50), nextPoint would become (0,-50).
                                if (FindMergeableDimension(intersections, i, Constants.gridDirectionType.HORIZONTAL, out index) &&
                                    TryProjectOntoSegment(intersections[index].pointList[0], intersections[index].pointList[1], ref nextPoint))
                                {
                                    // After projection the group holds grid point, first point,
                                    // and a third point collinear with them.
                                    intersections[index].pointList.Add(nextPoint);
                                }
                                else
                                {
                                    addNew = true;
                                }
                            }
                            // A new group is also created when a group exists but the projection
                            // step rejects nextPoint, so one grid line can own several groups.
                            if (addNew)
                            {
                                CombinedDimension item;
                                item = new CombinedDimension();
                                item.pointList = new PointList();
                                // New groups always start with the grid intersection at index 0;
                                // TryProjectOntoSegment relies on this order.
                                item.pointList.Add(gridPoints[0]);
                                item.pointList.Add(nextPoint);
                                item.gridType = Constants.gridDirectionType.HORIZONTAL;
                                // listIndex stores the loop index into gridXLines, which
                                // FindMergeableDimension later matches against.
                                item.listIndex = i;
                                intersections.Add(item);
                            }
                        }
                    }
                }
            }
            else if (Compare.ZR(v.X) && Compare.NZ(v.Y))
            {
                // Mirror of the X branch: gridYLines are probed with a segment along X through
                // nextPoint.
                for (var i = 0; i < gridYLines.Count; i++)
                {
                    double d = Distance.PointToLine(nextPoint, gridYLines[i]);
                    if (Compare.LE(d, gridMaxDistance) && Compare.GE(d, 3.0))
                    {
                        List<Point> gridPoints = new List<Point>();
                        if (Intersect.IntersectLineToLineSegment3D(gridYLines[i],
                            new LineSegment(nextPoint + new Point(-1 * gridMaxDistance, 0, 0), new Point(gridMaxDistance, 0, 0) + nextPoint),
                            ref gridPoints) && gridPoints.Count > 0)
                        {
                            bool addNew = false;
                            if (intersections.Count == 0)
                            {
                                addNew = true;
                            }
                            else
                            {
                                int index;
                                if (FindMergeableDimension(intersections, i, Constants.gridDirectionType.VERTICAL, out index) &&
                                    TryProjectOntoSegment(intersections[index].pointList[0], intersections[index].pointList[1], ref nextPoint))
                                {
                                    intersections[index].pointList.Add(nextPoint);
                                }
                                else
                                {
                                    addNew = true;
                                }
                            }
                            if (addNew)
                            {
                                CombinedDimension item;
                                item = new CombinedDimension();
                                item.pointList = new PointList();
                                item.pointList.Add(gridPoints[0]);
                                item.pointList.Add(nextPoint);
                                item.gridType = Constants.gridDirectionType.VERTICAL;
                                item.listIndex = i;
                                intersections.Add(item);
                            }
                        }
                    }
                }
            }

            // Other directions have no branch here, so the result then only reflects groups passed
            // in by the caller.
            if (intersections.Count > 0)
            {
                result = true;
            }

            return result;
        }

        // Summary:
        //     Search intersections between local grid lines parallel to the vector and a segment through p1 perpendicular to it
        private bool TryCreateDiagonalDimensions(Vector vector, Point p1, out List<PointList> intersections)
        {
            bool result = false;

            intersections = new List<PointList>();

            // Perpendicular to vector in plan, scaled to gridMaxDistance; with vector (0.6,0.8,0)
            // and gridMaxDistance 1000 this is (800,-600,0). The length equals gridMaxDistance
            // only because the caller passes a unit vector.
            Vector v = new Vector(vector.Y, -1.0 * vector.X, vector.Z) * gridMaxDistance;
            Point point = p1;
            point.Z = 0;
            // The probe segment is centered on p1 and crosses lines that run in the reference
            // direction.
            LineSegment segment = new LineSegment(p1 - (Point)v, p1 + (Point)v);

            for (int j1 = 0; j1 < gridLines.Count; j1++)
            {
                Vector direction2 = gridLines[j1].Direction;
                direction2.Normalize();

                // Grid lines are accepted in both orientations, so a line drawn opposite to vector
                // is still used.
                if (GeometryHelper.IsParallel(vector, direction2) ||
                        GeometryHelper.IsParallel(vector * -1.0, direction2))
                {
                    double d = Distance.PointToLine(p1, gridLines[j1]);
                    // The same distance window as the axis-aligned searches applies here.
                    if (Compare.LE(d, gridMaxDistance) && Compare.GE(d, 3.0))
                    {
                        List<Point> list4 = new List<Point>();
                        // Only the first intersection point is kept per grid line.
                        if (Intersect.IntersectLineToLineSegment3D(gridLines[j1],
                            segment, ref list4) && list4.Count > 0)
                        {
                            PointList pl = new PointList();
                            pl.Add(p1);
                            pl.Add(list4[0]);
                            intersections.Add(pl);
                        }
                    }
                }
            }

            result = intersections.Count > 0;

            return result;
        }

        /// <summary>
        /// Returns the first group whose grid direction and grid index match and that has fewer
        /// than three points, giving its position in out_Index; on no match out_Index stays -1 and
        /// the result is false.
        /// </summary>
        private bool FindMergeableDimension(List<CombinedDimension> _pointLists, int navValue, Constants.gridDirectionType _gridDirectionType, out int out_Index)
        {
            out_Index = -1;

            bool result = false;
            for (int i = 0; i < _pointLists.Count; i++)
            {
                if ((_gridDirectionType == _pointLists[i].gridType) &&
                        _pointLists[i].listIndex == navValue &&
                        (_pointLists[i].pointList.Count < 3))
                {
                    out_Index = i;
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Projects _refPoint onto the line through _base1 toward _base2 and replaces it with that
        /// projection, but only when the Compare.LT check on its signed distance from _base1
        /// passes.
        /// </summary>
        private bool TryProjectOntoSegment(Point _base1, Point _base2, ref Point _refPoint)
        {
            bool result = false;

            Vector vector = new Vector(_base2 - _base1);
            double num2 = vector.Normalize();
            // num is the signed distance of _refPoint along the unit direction from _base1; e.g.
            // base1 (0,0), base2 (0,100), refPoint (20,-50) gives num = -50 and a projection of
            // (0,-50).
            double num = vector.Dot(new Vector(_refPoint - _base1));
            if (Compare.LT(num, 0.0))
            {
                _refPoint = _base1 + (Point)(vector * num);
                result = true;
            }

            return result;
        }

        // Summary:
        //     Sorts polygon segments into those parallel to vector, those parallel to vector2 and all others
        private void SortPolygonEdges(Tekla.Structures.Model.Polygon polygon, Vector vector, Vector vector2,
            ref List<LineSegment> _lineSegments, ref List<LineSegment> _lineSegments1, ref List<LineSegment> _lineSegment2)
        {
            // Both reference vectors are normalized before the parallel tests.
            double num = vector.Normalize();
            double num2 = vector2.Normalize();
            for (int i = 0; i < polygon.Points.Count; i++)
            {
                // The index wraps to 0, so the last point is joined back to the first and the
                // polygon is treated as closed.
                int num3 = i + 1;
                if (num3 >= polygon.Points.Count)
                {
                    num3 = 0;
                }
                LineSegment line = new LineSegment(polygon.Points[i] as Point, polygon.Points[num3] as Point);
                // The direction is taken before Z is flattened, so an edge that changes height
                // keeps a Z component in the parallel tests.
                Vector directionVector = line.GetDirectionVector();
                directionVector.Normalize();
                line.Point1.Z = 0.0;
                line.Point2.Z = 0.0;
                // Edges parallel to vector go into _lineSegments as they are, and opposite edges
                // are reversed into the same list, so every segment there points along vector. For
                // the square (0,0),(100,0),(100,100),(0,100) with vector (1,0) and vector2 (0,1),
                // edge 2→3 is stored as (0,100)→(100,100).
                if (GeometryHelper.IsParallel(directionVector, vector))
                {
                    _lineSegments.Add(line);
                }
                else
                {
                    if (GeometryHelper.IsParallel(directionVector, vector * -1.0))
                    {
                        _lineSegments.Add(new LineSegment(line.Point2, line.Point1));
                    }
                    else
                    {
                        // The same rule fills _lineSegments1 for vector2; an edge matching both
                        // vectors stays in the first list because vector is tested first.
                        if (GeometryHelper.IsParallel(directionVector, vector2))
                        {
                            _lineSegments1.Add(line);
                        }
                        else
                        {
                            if (GeometryHelper.IsParallel(directionVector, vector2 * -1.0))
                            {
                                _lineSegments1.Add(new LineSegment(line.Point2, line.Point1));
                            }
                            else
                            {
                                // Edges that match neither direction are kept with their original
                                // orientation.
                                _lineSegment2.Add(line);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Comparison delegate that orders parts by coordinate-system origin, X first; Y is
        /// consulted only when neither X check fires, and 0 means neither X nor Y checks fired.
        /// </summary>
        private int ComparePartPositions(PartTypes _x, PartTypes _Y)
        {
            int result = 0;
            // Select reloads each model part from the model so that GetCoordinateSystem reads
            // current data.
            _x.modelPart.Select();
            _Y.modelPart.Select();
            Point origin = _x.modelPart.GetCoordinateSystem().Origin;
            Point origin2 = _Y.modelPart.GetCoordinateSystem().Origin;
            if (Compare.GT(origin.X, origin2.X))
            {
                result = 1;
            }
            else if (Compare.LT(origin.X, origin2.X))
            {
                result = -1;
            }
            else if (Compare.GT(origin.Y, origin2.Y))
            {
                result = 1;
            }
            else if (Compare.LT(origin.Y, origin2.Y))
            {
                result = -1;
            }

            return result;
        }

        /// <summary>
        /// Checks the point list for consecutive points that coincide in 2D.
        /// Returns true if such points were found.
        /// </summary>
        private bool RemoveDuplicatePoints(ref PointList _pointList)
        {
            // Expects at least one point, since the first point is read without a count check.
            bool flag= false;
            PointList pointList = new PointList();
            pointList.Add(_pointList[0]);
            for (int i = 1; i < ((CollectionBase)_pointList).Count; i++)
            {
                // Only neighbors are compared, so equal points that are not consecutive are not
                // reported.
                if (Geo.CompareTwoPoints2D(_pointList[i - 1], _pointList[i]))
                {
                    flag = true;
                }
                else
                {
                    pointList.Add(_pointList[i]);
                }
            }
            // Only the flag is returned; the argument list is not replaced, so callers still work
            // with the original points.
            return flag;
        }


        /// <summary>
        /// Creates dimension set along point list
        /// </summary>
        /// <param name="pointList"></param>
        /// <param name="dimSetName"></param>
        /// <param name="part"></param>
        private void CreateStraightDimensions(PointList pointList, string dimSetName, Part part)
        {
            // A list with any coincident consecutive pair yields no dimension set.
            if (!RemoveDuplicatePoints(ref pointList))
            {
                StraightDimensionSet.StraightDimensionSetAttributes dimensionSetAttributes =
                    new StraightDimensionSet.StraightDimensionSetAttributes(part);
                ((AttributesBase) dimensionSetAttributes).LoadAttributes(dimSetName);
                // The first two points set the dimension direction, so at least two points are
                // needed.
                Vector vector = new Vector(pointList[1] - pointList[0]);
                vector.Normalize();

                // normal for major direction
                vector = new Vector(vector.Y, vector.X * -1.0, 0.0);
                // The vector passed is the in-plane normal of the first segment, e.g. (0,-1,0) for
                // points (0,0)→(1000,0), and it is used with a distance of 0.
                new StraightDimensionSetHandler().CreateDimensionSet((ViewBase) view, pointList, vector, 0.0,
                    dimensionSetAttributes);
            }
        }

        /// <summary>
        /// Creates a line with a part mark label for each segment in pointList
        /// </summary>
        /// <param name="pointList"></param>
        /// <param name="dimSetName"></param>
        /// <param name="part"></param>
        /// <param name="Text"></param>
        /// <param name="partMarks"></param>
        private void CreateLineDimensions(PointList pointList, string dimSetName, Part part,
            List<string> Text, List<DrawingPartMark> partMarks)
        {
            // Each consecutive pair becomes one line with one mark, so partMarks needs at least
            // one entry per segment.
            if (!RemoveDuplicatePoints(ref pointList))
            {
                StraightDimensionSet.StraightDimensionSetAttributes dimensionSetAttributes =
                    new StraightDimensionSet.StraightDimensionSetAttributes(part);
                ((AttributesBase) dimensionSetAttributes).LoadAttributes(dimSetName);
                // The line takes its color from the loaded dimension-set attributes and is solid;
                // both arrowheads are set to NoArrow.
                Tekla.Structures.Drawing.Line.LineAttributes lineAttributes = new Tekla.Structures.Drawing.Line.LineAttributes();
                global::Tekla.Structures.Drawing.LineTypeAttributes Line = ((GraphicObject.GraphicObjectAttributes) lineAttributes).Line;
                global::Tekla.Structures.Drawing.DrawingColors Color = ((DimensionSetBaseAttributes) dimensionSetAttributes).Color;
                Line.Color = Color;
                Line.Type = LineTypes.SolidLine;
                ((OpenGraphicObject.OpenGraphicObjectAttributes) lineAttributes).Arrowhead.ArrowPosition = ArrowheadPositions.Both;
                ((OpenGraphicObject.OpenGraphicObjectAttributes) lineAttributes).Arrowhead.Head = ArrowheadTypes.NoArrow;
                // The view scale is used below as a spacing allowance around each mark.
                double scale = view.Attributes.Scale;

                for (int i = 1; i < ((CollectionBase) pointList).Count; i++)
                {
                    Point point = pointList[i - 1];
                    Point point2 = pointList[i];
                    Tekla.Structures.Drawing.Line line =
                        new Tekla.Structures.Drawing.Line((ViewBase) view, point, point2, lineAttributes);
                    ((DatabaseObject) line).Insert();
                    // num2 picks one of two orientations from the Compare tests between StartPoint
                    // and EndPoint; -num2 decides which side of the line the mark sits on.
                    int num2 = -1;
                    Vector vector = new Vector(line.StartPoint - line.EndPoint);
                    vector.Z = 0.0;
                    // vector2 is the unit normal of the StartPoint-to-EndPoint difference,
                    // computed before any swap, so the swap and -num2 act together.
                    Vector vector2 = new Vector(vector.Y, vector.X * -1.0, 0.0);
                    vector2.Normalize();
                    if ((Compare.GE(line.StartPoint.X, line.EndPoint.X) &&
                         Compare.GE(line.StartPoint.Y, line.EndPoint.Y)) || (Compare.GT(line.StartPoint.X, line.EndPoint.X) &&
                         Compare.LT(line.StartPoint.Y, line.EndPoint.Y)))
                    {
                        num2 = 1;
                    }
                    // The mark is offset from the line by its height plus one scale unit.
                    double num3 = partMarks[i - 1].TotalSize.Height + scale;
                    Tekla.Structures.Drawing.Line line2 =
                        new Tekla.Structures.Drawing.Line((ViewBase) view, line.StartPoint, line.EndPoint);
                    // For the second orientation, line2 and the placement points are reversed so
                    // the mark is laid out along the flipped direction.
                    if (num2 == 1)
                    {
                        line2.StartPoint = line.EndPoint;
                        line2.EndPoint = line.StartPoint;
                        point = pointList[i];
                        point2 = pointList[i - 1];
                    }
                    new AlongLinePlacing(point, point2);
                    // num4 is the mark width less half a scale unit; shifting the midpoint back by
                    // half of it centers the mark on the segment. For (0,0)→(1000,0), width 300
                    // and scale 20, num4 is 290 and the anchor moves from (500,0) to (355,0).
                    double num4 = partMarks[i - 1].TotalSize.Width - scale / 2.0;
                    Vector vector3 = new Vector(point2 - point);
                    vector3.Normalize();
                    Point point3 = Geo.GetCenterPoint2D(point, point2);
                    point3 -= (Point)(vector3 * (num4 / 2.0));
                    // With num2 at -1, height 50 and scale 20 in that example, vector2 is (0,1)
                    // and the anchor lands at (355,70).
                    partMarks[i - 1].Draw(line2, new Point(point3 + (Point)(vector2 * (double)(-num2) * num3)));
                }
            }
        }

        /// <summary>
        /// Creates a line along the first segment of pointList with part mark labels
        /// </summary>
        /// <param name="part"></param>
        /// <param name="pointList"></param>
        /// <param name="dimSetName"></param>
        private void CreatePartMarkDimensions(Part part, PointList pointList, string dimSetName, 
            string dimSetNameForPrefix, 
            DrawingPartMark _text, DrawingPartMark _Text1, DrawingPartMark _Text2, DrawingPartMark _text3,
            Constants.Location _location)
        {
            // Only pointList[0] and pointList[1] are used: one line is drawn and up to four marks
            // are placed along it.
            StraightDimensionSet.StraightDimensionSetAttributes dimensionSetAttributes =
                new StraightDimensionSet.StraightDimensionSetAttributes(part);
            ((AttributesBase)dimensionSetAttributes).LoadAttributes(dimSetName);

            Tekla.Structures.Drawing.Line.LineAttributes lineAttributes = new Tekla.Structures.Drawing.Line.LineAttributes();
            global::Tekla.Structures.Drawing.LineTypeAttributes Line = ((GraphicObject.GraphicObjectAttributes)lineAttributes).Line;
            DrawingColors Color = ((DimensionSetBaseAttributes)dimensionSetAttributes).Color;
            Line.Color = Color;
            Line.Type = LineTypes.SolidLine;

            double scale = view.Attributes.Scale;
            var point = pointList[0];
            var point2 = pointList[1];

            Tekla.Structures.Drawing.Line line = new Tekla.Structures.Drawing.Line(view, point, point2, lineAttributes);
            line.Insert();

            // Same orientation rule as in CreateLineDimensions: arrowDirection becomes 1 from the
            // Compare tests on start and end, and line2 and the side of the marks follow it.
            int arrowDirection = -1;
            Vector vector = new Vector(line.StartPoint - line.EndPoint);
            vector.Z = 0;

            Vector vector2;
            vector2 = new Vector(vector.Y, vector.X * -1.0, 0.0);
            vector2.Normalize();

            if ((Compare.GE(line.StartPoint.X, line.EndPoint.X) &&
                 Compare.GE(line.StartPoint.Y, line.EndPoint.Y)) ||
                (Compare.GT(line.StartPoint.X, line.EndPoint.X) &&
                 Compare.LT(line.StartPoint.Y, line.EndPoint.Y)))
            {
                arrowDirection = 1;
            }

            // SetSymbolAngle is called for _Text1 and _text3 before their TotalSize is read; _text
            // and _Text2 may be null and then contribute an offset of 0.
            _Text1.SetSymbolAngle(line);
            double num4 = _Text1.TotalSize.Height + scale;
            _text3.SetSymbolAngle(line);
            double num3 = _text3.TotalSize.Height + scale;
            double num2 = 0.0;
            double num = 0.0;
            if (_text != null)
            {
                num = _text.TotalSize.Height + scale;
            }
            if (_Text2 != null)
            {
                num2 = _Text2.TotalSize.Height + scale;
            }
            Tekla.Structures.Drawing.Line line2 = new Tekla.Structures.Drawing.Line(view, line.StartPoint, line.EndPoint);
            if (arrowDirection == 1)
            {
                line2.StartPoint = (Point)line.EndPoint;
                line2.EndPoint = (Point)line.StartPoint;
            }
            new AlongLinePlacing(pointList[0], pointList[1]);
            Point centerPointWithLowerCoordinates =
                Geo.GetCenterPoint2D(pointList[0], pointList[1]);
            point = pointList[0];
            point2 = pointList[1];

            // FirstQuarter narrows the placing span to the first half of the segment and
            // LastQuarter to the second half; any other location uses the whole segment.
            if (_location == Constants.Location.FirstQuarter)
            {
                point2 = (Point)centerPointWithLowerCoordinates;
            }
            else if (_location == Constants.Location.LastQuarter)
            {
                point = (Point)centerPointWithLowerCoordinates;
            }
            // num7 first sums the widths of all present marks, each less half a scale unit,
            // whether or not prefix or suffix drawing is enabled.
            double num7 = 0.0;
            if (_Text1.TotalSize.Width > 0.0)
            {
                num7 += _Text1.TotalSize.Width - scale / 2.0;
            }
            if (_text3.TotalSize.Width > 0.0)
            {
                num7 += _text3.TotalSize.Width - scale / 2.0;
            }
            if (_Text2 != null && _Text2.TotalSize.Width > 0.0)
            {
                num7 += _Text2.TotalSize.Width - scale / 2.0;
            }
            if (_text != null && _text.TotalSize.Width > 0.0)
            {
                num7 += _text.TotalSize.Width - scale / 2.0;
            }
            Vector refDirection = new Vector(point2 - point);
            refDirection.Normalize();

            // The row of marks is centered on the span; e.g. span (0,0)-(2000,0) with
            // FirstQuarter, _Text1 width 300, _text3 width 100, the others null and scale 20 gives
            // num7 380 and a start at (310,0).
            point = Geo.GetCenterPoint2D(point, point2);
            point -= (Point)(refDirection * (num7 / 2.0));
            // num7 is reused from here as a running cursor along refDirection, advanced by each
            // mark's width after it is drawn.
            num7 = 0.0;


            // Prefix marks are drawn in the order _text, _Text1, _Text2, each offset by its own
            // height; in the example above _Text1 sits at x 310 and the cursor moves to 290.
            if (createPrefix)
            {
                if (_text != null && _text.TotalSize.Width > 0.0)
                {
                    _text.Draw(line2,
                        new Point(point + (Point)(refDirection * num7) +
                                  (Point)(vector2 * (double)(-arrowDirection) * num)));
                    num7 += _text.TotalSize.Width - scale / 2.0;
                }
                if (_Text1.TotalSize.Width > 0.0)
                {
                    _Text1.Draw(line2,
                        new Point(point + (Point)(refDirection * num7) +
                                  (Point)(vector2 * (double)(-arrowDirection) * num4)));
                    num7 += _Text1.TotalSize.Width - scale / 2.0;
                }
                if (_Text2 != null && _Text2.TotalSize.Width > 0.0)
                {
                    _Text2.Draw(line2,
                        new Point(point + (Point)(refDirection * num7) +
                                  (Point)(vector2 * (double)(-arrowDirection) * num2)));
                    num7 += _Text2.TotalSize.Width - scale / 2.0;
                }
            }
            // The suffix follows wherever the cursor stands (x 600 in the example); without the
            // prefix it starts at the row's beginning, because the centering still counted the
            // prefix widths.
            if (createSuffix && _text3.TotalSize.Width > 0.0)
            {
                _text3.Draw(line2,
                    new Point(point + (Point)(refDirection * num7) +
                              (Point)(vector2 * (double)(-arrowDirection) * num3)));
            }
        }
    }
}
