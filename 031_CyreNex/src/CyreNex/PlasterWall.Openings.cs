/*
 * Builds the frame edge lines and opening data from the wall's cut polygons. The cutter first
 * subtracts the boolean parts to get the openings, builds door and window lines, and
 * updateFrameByOffset moves the outline edges. extractDoors then merges doors that cross the
 * outline into it, and the door and window lines are rebuilt on that updated outline. Finally the
 * window vertical and extra door lines are appended to the edge lines.
 */
using System.Collections.Generic;
using Tekla.Structures;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;
using pelnovel;

namespace CyreNex
{
    public partial class PlasterWall
    {
        /**
         * This method creates all edge lines which are not fittings 
         * */
        private List<LineSegment> createEdgesAndWindowDoorDetails(WallPanelCutter cutter, ref List<Polygon> plateBorderLines, ref List<LineSegment> doorPolyLines,
            ref List<Polygon> openings, ref List<List<LineSegment>> windowMatrixLines, ref List<LineSegment> doorExtraLines, ref List<LineSegment> windowVerticalLines)
        {
            List<LineSegment> edgeLines = new List<LineSegment>();
            // The parts subtracted from the outline become the openings list.
            List<Polygon> booleanParts = cutter.SubtractBooleanParts(plateBorderLines);
            openings = booleanParts;
            // A first pass of door and window lines runs on the unchanged outline, so
            // updateFrameByOffset can tell door lines apart while it moves the edges of
            // plateBorderLines[0] in place.
            doorPolyLines = cutter.BuildWallSegments(plateBorderLines[0], ref edgeLines, _data.doorFrame, _data.beamProfile[_data.doorVertProfile],
                out doorExtraLines);
            windowMatrixLines = cutter.CollectPolygonEdgesInside(plateBorderLines.GetRange(1, plateBorderLines.Count - 1), edgeLines,
                plateBorderLines[0], _data.windowFrame, _data.beamProfile[_data.winVerProfile], out windowVerticalLines);
            edgeLines = updateFrameByOffset(edgeLines, plateBorderLines[0], doorPolyLines);
            // After doors crossing the moved outline are merged into it, the door and window lines
            // are rebuilt from the new outline, replacing the first pass's results.
            plateBorderLines = extractDoors(openings, plateBorderLines);
            doorPolyLines = cutter.BuildWallSegments(plateBorderLines[0], ref edgeLines, _data.doorFrame, _data.beamProfile[_data.doorVertProfile],
                out doorExtraLines);
            windowMatrixLines = cutter.CollectPolygonEdgesInside(plateBorderLines.GetRange(1, plateBorderLines.Count - 1), edgeLines,
                plateBorderLines[0], _data.windowFrame, _data.beamProfile[_data.winVerProfile], out windowVerticalLines);
            // Window verticals and extra door lines that have a length are appended to the edge
            // lines.
            edgeLines = extraction(windowVerticalLines, edgeLines);
            edgeLines = extraction(doorExtraLines, edgeLines);
            return edgeLines;
        }

        private List<Polygon> extractDoors(List<Polygon> polyLines, List<Polygon> combinePoly)
        {
            // Returns the outline first, then the openings that lie wholly inside it. An opening
            // with any point outside the outline is subtracted from it, and the contour of the
            // first result replaces the outline.
            PolygonOperation PO = new PolygonOperation();
            List<Polygon> tmpList = new List<Polygon>();
            for (int windows = 0; windows < polyLines.Count; windows++)
            {
                bool allPoint = true;
                foreach (Point extractPoint in polyLines[windows].Points)
                {
                    if (!Geo.IsPointInsidePolygon2D(combinePoly[0], extractPoint, false))
                    {
                        allPoint = false;
                        break;
                    }
                }
                if (!allPoint)
                {
                    List<PolygonOperation.PolygonWithHoles> pwh = PO.PolygonOperations(combinePoly[0], polyLines[windows], PolygonOperation.PolygonOperationsEnum.DIFFERENCE);
                    combinePoly[0] = pwh[0].contourPolygon;
                }
                else
                {
                    tmpList.Add(polyLines[windows]);
                }
            }

            List<Polygon> data = new List<Polygon>();
            data.Add(combinePoly[0]);
            data.AddRange(tmpList);
            return data;
        }

        /// <summary>
        /// Adds all lines which have a length to the edge lines
        /// </summary>
        private List<LineSegment> extraction(List<LineSegment> source, List<LineSegment> edgeLines)
        {
            foreach (LineSegment line in source)
            {
                // Null and zero-length lines are skipped.
                if (line != null && line.Point1 != line.Point2)
                {
                    edgeLines.Add(line);
                }
            }
            return edgeLines;
        }
    }
}
