/*
 * Moves the wall outline edges by the frame offsets and prepares the middle-line lists.
 * updateFrameByOffset shifts the left and right vertical edges by the start and end offsets and
 * the top and bottom edges by their offsets. It uses extendFrameOffset to re-intersect each moved
 * edge with its neighbours so the corners stay joined, then writes the new points back into the
 * outline polygon. updateOffsetValue clamps plate offsets to the wall width, MergeMiddleLines adds
 * unmatched lines to a target list, and updateVerticalLineList joins short vertical pieces to the
 * piece before them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;
using pelnovel;

namespace CyreNex
{
    public partial class PlasterWall
    {
        /// <summary>
        /// Updates the frame lines
        /// </summary>
        /// <param name="edges">contains the edge seams</param>
        /// <param name="polyIn">polygon line to be updated</param>
        /// <param name="doorLines">door lines which are not moved</param>
        /// <returns>Modified list of line segments</returns>
        private List<LineSegment> updateFrameByOffset(List<LineSegment> edges, Polygon polyIn, List<LineSegment> doorLines)
        {
            // A vertical reference line, used only to test whether an edge is vertical.
            LineSegment tmpLine = new LineSegment(new Point(), new Point(0, 1000, 0));
            double tmp3 = 0d;
            double tmp4 = 0d;
            bool verticalLeftAvailable = false;
            bool verticalRightAvailable = false;
            double startOffsetTmp = 0d;
            double endOffsetTmp = 0d;
            List<LineSegment> windowLines = new List<LineSegment>();
            // tmp3 and tmp4 receive X values of polyIn from Constants.GetXValues. A vertical edge
            // at tmp3 is moved by +startOffsetFrame in X, and one at tmp4 by -endOffsetFrame.
            Constants.GetXValues(polyIn, ref tmp3, ref tmp4);
            for (int i = 0; i < edges.Count; i++)
            {
                // Neighbour indexes wrap around, so the first and last edges are each other's
                // neighbours.
                int plusOne = (i + 1) % edges.Count;
                int minus = (i - 1 < 0) ? edges.Count - 1 : i - 1;
                Vector edgeTmp = new Vector(edges[i].Point2 - edges[i].Point1);
                // The edge ends are located in polyIn by Point equality so the moved points can be
                // written back into the outline.
                int p1Ind = polyIn.Points.IndexOf(edges[i].Point1);
                int p2Ind = polyIn.Points.IndexOf(edges[i].Point2);
                if (Parallel.LineSegmentToLineSegment(edges[i], tmpLine))
                {
                    if (Compare.EQ(edges[i].Point1.X, tmp3) || Compare.EQ(edges[i].Point2.X, tmp3))
                    {
                        if (Compare.NZ(_data.startOffsetFrame))
                        {
                            Vector moveVec = new Vector(_data.startOffsetFrame, 0, 0);
                            LineSegment tmpLine2 = new LineSegment();
                            // The moved copy is intersected with both neighbouring edges.
                            // extendFrameOffset sets the shared ends on the neighbours and on the
                            // edge, and the new edge ends replace the outline points.
                            tmpLine2.Point1 = new Point(edges[i].Point1 + moveVec);                            tmpLine2.Point2 = new Point(edges[i].Point2 + moveVec);                            edges[i] = extendFrameOffset(edges[i], edges[minus], edges[plusOne], tmpLine2);                            polyIn.Points[p1Ind] = edges[i].Point1;
                            polyIn.Points[p2Ind] = edges[i].Point2;
                            verticalLeftAvailable = true;                        }
                    }
                    else if (Compare.EQ(edges[i].Point1.X, tmp4) || Compare.EQ(edges[i].Point1.X, tmp4))
                    {
                        if (Compare.NZ(_data.endOffsetFrame))
                        {
                            Vector moveVec2 = new Vector(_data.endOffsetFrame, 0, 0);
                            LineSegment tmpLine2 = new LineSegment();
                            tmpLine2.Point1 = new Point(edges[i].Point1 - moveVec2);                            tmpLine2.Point2 = new Point(edges[i].Point2 - moveVec2);                            edges[i] = extendFrameOffset(edges[i], edges[minus], edges[plusOne], tmpLine2);                            polyIn.Points[p1Ind] = edges[i].Point1;
                            polyIn.Points[p2Ind] = edges[i].Point2;
                            verticalRightAvailable = true;                        }
                    }
                }
                else if (!checkIfMemberInList(doorLines, edges[i], ref startOffsetTmp, ref endOffsetTmp, windowLines))
                {
                    if (Compare.GT(edgeTmp.X, 0) && Compare.GT(Math.Abs(edgeTmp.X), Math.Abs(edgeTmp.Y)))
                    {
                        Vector moveVec = new Vector(0, _data.topOffsetFrame, 0);
                        LineSegment tmpLine2 = new LineSegment();
                        tmpLine2.Point1 = new Point(edges[i].Point1 - moveVec);                        tmpLine2.Point2 = new Point(edges[i].Point2 - moveVec);                        edges[i] = extendFrameOffset(edges[i], edges[minus], edges[plusOne], tmpLine2);                        polyIn.Points[p1Ind] = edges[i].Point1;
                        polyIn.Points[p2Ind] = edges[i].Point2;                    }
                    else if (Compare.LT(edgeTmp.X, 0) && Compare.GT(Math.Abs(edgeTmp.X), Math.Abs(edgeTmp.Y)))
                    {
                        Vector moveVec = new Vector(0, _data.bottomOffsetFrame, 0);
                        LineSegment tmpLine2 = new LineSegment();
                        tmpLine2.Point1 = new Point(edges[i].Point1 + moveVec);                        tmpLine2.Point2 = new Point(edges[i].Point2 + moveVec);                        edges[i] = extendFrameOffset(edges[i], edges[minus], edges[plusOne], tmpLine2);                        polyIn.Points[p1Ind] = edges[i].Point1;
                        polyIn.Points[p2Ind] = edges[i].Point2;                    }
                }
            }
            // When no vertical edge was moved on a side, that side's offset is reset to 0 on _data
            // itself, so every later reader of startOffsetFrame or endOffsetFrame sees 0.
            if (!verticalLeftAvailable)
            {
                _data.startOffsetFrame = 0;            }
            if (!verticalRightAvailable)
            {
                _data.endOffsetFrame = 0;            }
            return edges;        }
        /**
         * This function creates new points for the seams 
         * */
        private LineSegment extendFrameOffset(LineSegment seam1, LineSegment seam2, LineSegment seam3, LineSegment newLine)
        {
            // Moves the ends of seam1 to the crossings of newLine with the lines of seam2 and
            // seam3, changes the matching ends of those neighbours in place, and returns seam1.
            // The end of seam1 to set is chosen from newLine's distances to the seam2 crossing. A
            // neighbour whose crossing is not a single point changes nothing, and seam3 is only
            // used when seam2 also had a crossing.
            LineSegment result4 = Intersection.LineToLine(new Line(newLine), new Line(seam2));
            LineSegment result5 = Intersection.LineToLine(new Line(newLine), new Line(seam3));
            if (result4 != null)
            {

                if (Constants.ArePointsSame(result4.Point2, result4.Point1))
                {
                    if (Compare.LT(Distance.PointToPoint(newLine.Point1, result4.Point1), Distance.PointToPoint(newLine.Point2, result4.Point1)))
                    {
                        if (Constants.ArePointsSame(seam1.Point1, seam2.Point1))
                        {
                            seam2.Point1 = result4.Point1;
                        }
                        else
                        {
                            seam2.Point2 = result4.Point1;
                        }
                        seam1.Point1 = result4.Point1;
                    }
                    else
                    {
                        if (Constants.ArePointsSame(seam1.Point2, seam2.Point1))
                        {
                            seam2.Point1 = result4.Point1;
                        }
                        else
                        {
                            seam2.Point2 = result4.Point1;
                        }
                        seam1.Point2 = result4.Point1;
                    }
                }
            }
            if (result5 != null && result4 != null)
            {
                if (Constants.ArePointsSame(result5.Point1, result5.Point2))
                {
                    if (Compare.LT(Distance.PointToPoint(newLine.Point1, result4.Point1), Distance.PointToPoint(newLine.Point2, result4.Point1)))
                    {
                        if (Constants.ArePointsSame(seam1.Point2, seam3.Point2))
                        {
                            seam3.Point2 = result5.Point2;
                        }
                        else
                        {
                            seam3.Point1 = result5.Point2;
                        }
                        seam1.Point2 = result5.Point2;                    }
                    else
                    {
                        if (Constants.ArePointsSame(seam1.Point1, seam3.Point2))
                        {
                            seam3.Point2 = result5.Point2;
                        }
                        else
                        {
                            seam3.Point1 = result5.Point2;
                        }
                        seam1.Point1 = result5.Point2;
                    }
                }
            }
            return seam1;        }

        /// <summary>
        /// Resets the start and end offsets which do not fit into the wall width
        /// </summary>
        private void updateOffsetValue(ref double startOffset, ref double endOffset, double plateDistance, double width)
        {
            // Example: width 3000 and plateDistance 10 give a limit of 2990, so a startOffset of
            // 3200 becomes 0 and endOffset is checked against 2990. A startOffset of 1000 is kept,
            // and an endOffset of 2000 is compared with 3000 - 1000 - 20 = 1980 and reset to 0.
            if (Compare.GT(startOffset, 0) && Compare.GT(startOffset, width - plateDistance))
            {
                startOffset = 0;
                if (Compare.GT(endOffset, 0) && Compare.GT(endOffset, width - plateDistance))
                {
                    endOffset = 0;
                }
            }
            else if (Compare.GT(endOffset, 0) && Compare.GT(endOffset, width - startOffset - (plateDistance * 2)))
            {
                endOffset = 0;
            }
        }

        /// <summary>
        /// Adds the lines of the first list which are missing in the second one and sorts all lists by X
        /// </summary>
        private List<List<LineSegment>> MergeMiddleLines(List<List<LineSegment>> source, List<List<LineSegment>> target)
        {
            List<List<LineSegment>> missingLines = new List<List<LineSegment>>();
            for (int i = 0; i < source.Count; i++)
            {
                List<LineSegment> tmpList = new List<LineSegment>();
                for (int j = 0; j < source[i].Count; j++)
                {
                    // A source line is added once, and only when no target list contains it.
                    bool found = false;
                    for (int k = 0; k < target.Count; k++)
                    {
                        if (target[k].Contains(source[i][j]))
                        {
                            found = true;
                        }
                    }
                    if (!found)
                    {
                        tmpList.Add(source[i][j]);
                    }
                }
                // One list is appended per source list, even an empty one, so target grows by
                // source.Count; target itself is changed and returned.
                missingLines.Add(tmpList);
            }
            target.AddRange(missingLines);
            for (int i = 0; i < target.Count; i++)
            {
                // Each list is then ordered by the X of its lines' first points.
                target[i].Sort(compareFun);
            }
            return target;
        }

        /// <summary>
        /// Joins short vertical line pieces to the previous line
        /// </summary>
        private List<List<LineSegment>> updateVerticalLineList(List<List<LineSegment>> lines, string profile, Polygon mainPolygon, List<Polygon> openings)
        {
            // Runs only for verticalFrame 1. Each piece after the first whose length is at most
            // index 1 of the profile data is joined to the previous piece by moving that piece's
            // Point2 by the length in +X. This happens only if a point length + 1 right of the
            // previous end lies inside the wall and in no opening. Example: a previous end at X
            // 1000, a piece from 1000 to 1040 and width 45 put the check point at 1041; if it is
            // inside, the previous piece ends at 1040.
            if (_data.verticalFrame == 1)
            {
                List<double> profileData = GetProfileData(profile);
                for (int i = 0; i < lines.Count; i++)
                {
                    for (int j = 1; j < lines[i].Count; j++)
                    {
                        double length = Distance.PointToPoint(lines[i][j].Point1, lines[i][j].Point2);
                        Vector moveVec = new Vector(length + 1, 0, 0);
                        Point checkPoint = new Point(lines[i][j - 1].Point2 + moveVec);
                        if (Compare.LE(length, profileData[1]) && isPointInsideWall(checkPoint, mainPolygon, openings))
                        {
                            moveVec = new Vector(length, 0, 0);
                            lines[i][j - 1].Point2 += moveVec;
                            lines[i].RemoveAt(j);
                            // j steps back so the piece that moved into index j is tested against
                            // the lengthened one.
                            j--;
                        }
                    }
                }
            }
            return lines;
        }

        private bool isPointInsideWall(Point point, Polygon mainPolygon, List<Polygon> openings)
        {
            // True only for a point inside the main outline and outside every opening.
            bool available = true;
            if (Geo.IsPointInsidePolygon2D(mainPolygon, point))
            {
                foreach (Polygon opening in openings)
                {
                    if (Geo.IsPointInsidePolygon2D(opening, point))
                    {
                        available = false;
                        break;
                    }
                }
            }
            else
            {
                available = false;
            }
            return available;
        }
    }
}
