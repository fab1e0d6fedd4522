/*
 * Lays out overlapping rectangular sheet polygons over a wall face for one steel layer and builds
 * them into a plate assembly. CreateSteelPlates takes the vertical range from the given plate
 * polygons and the horizontal limits from the neighbouring plate start/end values. It then walks
 * rows upward; each row takes a seam X from verticalBeams and fills sheets rightward to the end
 * limit (cutPolygonsLeft) and leftward to the start limit (cutPolygonsRigth). The seam index moves
 * up and down on alternate rows, so joints in neighbouring rows are staggered. The collected
 * polygons go to the chosen Plates entry to build the layer, and the assembly is numbered, named
 * and added to the caller's assembly.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Tekla.Structures;
using Tekla.Structures.Plugins;
using Tekla.Structures.Geometry3d;
using T3D = Tekla.Structures.Geometry3d;

using Tekla.Structures.Catalogs;
using pelnovel;
using Tekla.Structures.Model;

namespace CyreNex
{
    public class SteelPlates 
    {
         /// <summary>
         /// Per-layer selector: 0 means this layer gets no steel; any other value is a 1-based
         /// index into the plates list.
         /// </summary>
         private int[] plateType;
         private double[] offsetStart;
         private double[] offsetEnd;
         private double overlapHorizontal;
         private double overlapVertical;
         /// <summary>
         /// Per-layer code 0–3 that decides whether the start and end limits take the wider or the
         /// narrower of the previous/next plate values.
         /// </summary>
         private int[] sizeType;
         /// <summary>
         /// Per-layer starting index into verticalBeams for the first row's seam.
         /// </summary>
         private int[] verticalProfileOverlapOdd;
         /// <summary>
         /// Per-layer step added to or subtracted from the seam index on alternate rows.
         /// </summary>
         private int[] verticalProfileOverlapEven;
         /// <summary>
         /// X positions of neighbouring plates' starts and ends, compared to derive the horizontal
         /// limits.
         /// </summary>
         private double previusPlateStart;
         private double nextPlateStart;
         private double previusPlateEnd;
         private double nextPlateEnd;
        
         /// <summary>
         /// The arrays are kept by reference and indexed by steel layer index;
         /// verticalProfileOverlapEven comes last in the parameter list, not beside its Odd
         /// partner.
         /// </summary>
         public SteelPlates(int[] plateType, double[] offsetStart, double[] offsetEnd, double overlapHorizontal, double overlapVertical, int[] sizeType, int[] verticalProfileOverlapOdd, double previusPlateStart, double nextPlateStart, double previusPlateEnd, double nextPlateEnd, int[] verticalProfileOverlapEven)
        {
             this.plateType = plateType;
             this.offsetStart = offsetStart;
             this.offsetEnd = offsetEnd;
             this.overlapHorizontal = overlapHorizontal;
             this.overlapVertical = overlapVertical;
             this.sizeType = sizeType;
             this.verticalProfileOverlapOdd = verticalProfileOverlapOdd;
             this.verticalProfileOverlapEven = verticalProfileOverlapEven;
             this.previusPlateStart = previusPlateStart;
             this.nextPlateStart = nextPlateStart;
             this.previusPlateEnd = previusPlateEnd;
             this.nextPlateEnd = nextPlateEnd;

        }

        /// <summary>
        /// wallThickness is both the Z of the new sheets and an output, raised for the next layer.
        /// verticalBeams can be changed in place, and nothing happens when the layer's plateType is
        /// 0.
        /// </summary>
        public void CreateSteelPlates(ref double wallThickness, ref Assembly plateAssembly, List<Polygon> platePolygonList, List<Plates> plates, int steelLayerIndex,
            Polygon wallContour, List<Polygon> openingPolygons, int[] assStartNo, string[] assPrefix, string[] assemblyName, List<double> verticalBeams) 
        {
            if (plateType[steelLayerIndex] != 0) 
            {
                int i = plateType[steelLayerIndex] - 1;
                double yMin = 0.0;
                double yMax = 0.0;
                Assembly plateAss = new Assembly();

                getPlatePolygonsMinMax(platePolygonList, ref yMin, ref yMax);
                List<Polygon> polList = new List<Polygon>();
                double xMinOffsetStart = getXMinOffsetStart(steelLayerIndex);
                double xMaxOffsetEnd = getxMaxOffsetEnd(steelLayerIndex);
                // yOffset is used as an index into verticalBeams, not as a distance, and
                // nextColumn is the amount it moves each row.
                int nextColumn = verticalProfileOverlapEven[steelLayerIndex];
                int yOffset = verticalProfileOverlapOdd[steelLayerIndex];
                // With two entries, two seams are inserted in front, so the original values move
                // to indices 2 and 3. Rows then alternate between index 0 and 1. Seam X becomes
                // xMin and xMin + widthMax/2, a half-sheet stagger.
                if (verticalBeams.Count == 2) {
                    yOffset = 0;
                    nextColumn = 1;
                    verticalBeams.Insert(0, xMinOffsetStart + overlapVertical / 2);
                    verticalBeams.Insert(1, verticalBeams[0] + plates[i].widthMax / 2);
                }
                if (verticalBeams.Count <= 0)
                    return;
                var j = 0;
                // Rows run bottom to top. Example: yMin 0, yMax 5000, heightMax 2000,
                // overlapHorizontal 100 gives rows starting at 0, 1900 and 3800, the last clipped
                // to 5000.
                while (Compare.LE(yMin, yMax))
                {
                    var xValue = verticalBeams[yOffset] - overlapVertical / 2;
                    Point getPoint1 = new Point(xValue, yMin, wallThickness);
                    Point getPoint2 = new Point(xValue, yMin + plates[i].heightMax, wallThickness);
                    if (Compare.GT(getPoint2.Y, yMax))
                        getPoint2.Y = yMax;
                    // A leftover strip no taller than the overlap would lie inside the previous
                    // row, so the loop stops.
                    if (Compare.LE(Math.Abs(getPoint2.Y - getPoint1.Y), overlapHorizontal))
                        break;
                    polList = cutPolygonsLeft(getPoint1, getPoint2, xMaxOffsetEnd, plates[i].widthMax, polList);
                    // cutPolygonsLeft moves the X of the points it receives and keeps them in its
                    // last polygon, so fresh points at the seam are needed for the leftward pass.
                    getPoint1 = new Point(xValue, getPoint1.Y, wallThickness);
                    getPoint2 = new Point(xValue, getPoint2.Y, wallThickness);
                    polList = cutPolygonsRigth(getPoint1, getPoint2, xMinOffsetStart, plates[i].widthMax, polList);
                    yMin += plates[i].heightMax - overlapHorizontal;
                    // Even rows step the index up and odd rows step it back, so seams swap between
                    // two columns.
                    if (j % 2 == 0) yOffset += nextColumn;
                    else yOffset -= nextColumn;
                    j++;
                }
                plates[i].CreatePlateLayer(polList, openingPolygons, false, null, wallContour, 0, 0, null, ref plateAss, true);
                // The next layer's Z is raised by twice this plate thickness.
                wallThickness += (plates[i].thickness * 2);
                plateAss.AssemblyNumber.StartNumber = assStartNo[steelLayerIndex];
                plateAss.AssemblyNumber.Prefix = assPrefix[steelLayerIndex];
                plateAss.Name = assemblyName[steelLayerIndex];
                plateAss.Modify();
                plateAssembly.Add(plateAss);
            }
        }

        /// <summary>
        /// Fills sheets leftward from the seam down to xMin. It starts overlapVertical right of the
        /// seam so it overlaps the first sheet of the rightward pass. Each later sheet begins
        /// overlapVertical inside the previous one.
        /// </summary>
        private List<Polygon> cutPolygonsRigth(Point getPoint1, Point getPoint2, double xMin, double width, List<Polygon> polList)
        {
            var xTmp = getPoint1.X + overlapVertical;
            getPoint1.X = xTmp;
            getPoint2.X += overlapVertical;
            // Example: start 150, width 1000, overlap 50, xMin -2000 gives sheets 150..-850 and
            // -800..-1800, then a remainder -1750..-2000.
            while (Compare.GE(getPoint1.X - width, xMin))
            {
                double getPolMinX = getPoint1.X - width;
                Polygon getNewPol = new Polygon();
                getNewPol.Points.Add(new Point(getPoint1));
                getNewPol.Points.Add(new Point(getPoint2));
                getNewPol.Points.Add(new Point(getPolMinX, getPoint2.Y, getPoint2.Z));
                getNewPol.Points.Add(new Point(getPolMinX, getPoint1.Y, getPoint1.Z));
                getPoint1.X = getPolMinX + overlapVertical;
                getPoint2.X = getPolMinX + overlapVertical;
                polList.Add(getNewPol);
            }
            // A remainder is added only if it reaches past the overlap already covered, which
            // avoids a sliver sheet.
            if (Compare.GT(getPoint1.X - overlapVertical, xMin))
            {
                Polygon getLastPol = new Polygon();
                getLastPol.Points.Add(getPoint1);
                getLastPol.Points.Add(getPoint2);
                getLastPol.Points.Add(new Point(xMin, getPoint2.Y, getPoint2.Z));
                getLastPol.Points.Add(new Point(xMin, getPoint1.Y, getPoint1.Z));
                polList.Add(getLastPol);
            }
            return polList;
        }

        /// <summary>
        /// Fills full-width sheets rightward from the seam toward xMax, each next sheet starting
        /// overlapVertical back. Example: start 100, width 1000, overlap 50, xMax 2500 gives
        /// 100..1100 and 1050..2050, then a remainder 2000..2500.
        /// </summary>
        private List<Polygon> cutPolygonsLeft(Point getPoint1, Point getPoint2, double xMax, double width, List<Polygon> polList)
        {
            while (Compare.LE(getPoint1.X + width, xMax))
            {
                double getPolMinX = getPoint1.X + width;
                Polygon getNewPol = new Polygon();
                getNewPol.Points.Add(new Point(getPoint1));
                getNewPol.Points.Add(new Point(getPoint2));
                getNewPol.Points.Add(new Point(getPolMinX, getPoint2.Y, getPoint2.Z));
                getNewPol.Points.Add(new Point(getPolMinX, getPoint1.Y, getPoint1.Z));
                getPoint1.X = getPolMinX - overlapVertical;
                getPoint2.X = getPolMinX - overlapVertical;
                polList.Add(getNewPol);
            }
            if (Compare.LT(getPoint1.X + overlapVertical, xMax))
            {
                Polygon getLastPol = new Polygon();
                getLastPol.Points.Add(getPoint1);
                getLastPol.Points.Add(getPoint2);
                getLastPol.Points.Add(new Point(xMax, getPoint2.Y, getPoint2.Z));
                getLastPol.Points.Add(new Point(xMax, getPoint1.Y, getPoint1.Z));
                polList.Add(getLastPol);
            }
            return polList;
        }

        /// <summary>
        /// Codes 0 and 1 take the smaller of the two starts, and codes 2 and 3 the larger. Any
        /// other code uses 0, and offsetStart is then added. Example: starts 200 and 300, code 2,
        /// offset 50 gives 350.
        /// </summary>
        private double getXMinOffsetStart(int index)
        {
            double getXMin = 0.0;
            switch (sizeType[index])
            {
                case 0:
                case 1:
                    if (Compare.LT(previusPlateStart, nextPlateStart))
                        getXMin = previusPlateStart;
                    else getXMin = nextPlateStart;
                    break;
                case 2:
                case 3:
                    if (Compare.LT(previusPlateStart, nextPlateStart))
                        getXMin = nextPlateStart;
                    else getXMin = previusPlateStart;
                    break;
            }
            return getXMin + offsetStart[index];
        }

        /// <summary>
        /// Codes 0 and 3 take the larger of the two ends, and codes 1 and 2 the smaller. Any other
        /// code uses 0, and offsetEnd is then subtracted.
        /// </summary>
        private double getxMaxOffsetEnd(int index)
        {
            double getEnd = 0.0;
            switch (sizeType[index])
            {
                case 0:
                case 3:
                    if (Compare.GT(previusPlateEnd, nextPlateEnd))
                        getEnd = previusPlateEnd;
                    else getEnd = nextPlateEnd;
                    break;
                case 1:
                case 2:
                    if (Compare.GT(previusPlateEnd, nextPlateEnd))
                        getEnd = nextPlateEnd;
                    else getEnd = previusPlateEnd;
                    break;
            }
            return getEnd - offsetEnd[index];
        }

        /// <summary>
        /// Scans every point of every polygon for the lowest and highest Y.
        /// </summary>
        private void getPlatePolygonsMinMax(List<Polygon> platePolygonLst, ref double yMin, ref double yMax)
        {
            // On an empty list these extremes stay inverted, so the row loop in CreateSteelPlates
            // never runs.
            yMin = double.MaxValue;
            yMax = double.MinValue;
            foreach (var contour in platePolygonLst)
            {
                Polygon pol = contour;
                foreach (Point point in pol.Points)
                {
                    if (Compare.GT(point.Y, yMax))
                        yMax = point.Y;
                    if (Compare.GT(point.Y, yMax))
                        yMax = point.Y;
                    if (Compare.LT(point.Y, yMin))
                        yMin = point.Y;
                    if (Compare.LT(point.Y, yMin))
                        yMin = point.Y;
                }
            }
        }
    }
}
