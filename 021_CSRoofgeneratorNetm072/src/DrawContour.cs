/*
 * Renders a roof contour, given as a closed list of 3D points, into four identical 795×525 bitmaps
 * and collects the pixel positions the form uses to place its fields. A first DrawImage call with
 * secondLayer false fixes the shared frame in static fields: the minimum corner, the extents, the
 * scale and whether the axes are swapped. Later second-layer DrawImage calls, PlaceFields,
 * PlaceFieldsForSecondLayer and PlacePeakMark all reuse that frame, so the first-layer call must
 * come first. PlaceFields must run before PlaceFieldsForSecondLayer because it creates the
 * midpoint lists the latter appends to, and DrawContourToGUI finally hands the lists and images to
 * the form.
 */
using System;
using System.Collections.Generic;
using Tekla.Structures.Geometry3d;

namespace CS_Roof_generator_Net_m072
{
    public class DrawContour
    {
        /// <summary>
        /// Stores the form in a static field, so every static method uses the form of the most
        /// recently constructed instance; one instance must exist before any method that calls
        /// form.
        /// </summary>
        public DrawContour(CSRoofgeneratorNetm072Form mainForm)
        {
            form = mainForm;
        }

        private static CSRoofgeneratorNetm072Form form;
        private static System.Drawing.Image contourImage;
        private static System.Drawing.Image contourImage_2;
        private static System.Drawing.Image contourImage_3;
        private static System.Drawing.Image contourImage_4;
        private static System.Drawing.Graphics G;
        private static System.Drawing.Graphics G_2;
        private static System.Drawing.Graphics G_3;
        private static System.Drawing.Graphics G_4;
        /// <summary>
        /// Smallest X and Y of the first-layer contour, subtracted before scaling so the contour's
        /// lower corner maps to pixel 0 before the margin is added.
        /// </summary>
        private static double mx;
        private static double my;
        /// <summary>
        /// Contour extents; after DrawImage, cx is the extent mapped onto 740 pixels and cy the one
        /// mapped onto 500, so the X and Y sizes are swapped when isTransformed is set.
        /// </summary>
        private static double cx;
        private static double cy;
        /// <summary>
        /// True when the contour is taller than wide; world Y is then drawn horizontally so the
        /// longer side gets the 740-pixel width.
        /// </summary>
        private static bool isTransformed;
        /// <summary>
        /// Unmargined edge midpoints of the first layer, then a 999 entry, then any midpoints added
        /// by PlaceFieldsForSecondLayer.
        /// </summary>
        private static List<int> ColumnsPosX;
        private static List<int> ColumnsPosY;
        /// <summary>
        /// Margin-offset vertex pixels of every drawn contour, each contour ended by a 999 entry.
        /// </summary>
        private static List<int> PointsPosX;
        private static List<int> PointsPosY;
        private static string indexesString;

        public static void DrawImage(List<Point> roofContour, bool secondLayer)
        {
            if (!secondLayer)
            {
                // Seeding with MaxValue lets the size helpers lower the minima through ref; only
                // the first layer sets the frame, so second-layer contours are placed relative to
                // it.
                mx = double.MaxValue;
                my = double.MaxValue;
                cx = GetContourXsize(roofContour, ref mx);
                cy = GetContourYsize(roofContour, ref my);
                isTransformed = pelnovel.Compare.GT(cy, cx);
                PointsPosY = new List<int>();
                PointsPosX = new List<int>();
            }
            // Example: X from 0 to 10000 and Y from 0 to 5000 give scales 0.074 and 0.1, so the
            // contour spans 740 by 500 pixels and, with the 50/20 margin, fits the 795×525 bitmap.
            // A zero extent gives an infinite scale.
            double scalefactorX = 740 / cx;
            double scalefactorY = 500 / cy;
            if (isTransformed)
            {
                if (!secondLayer)
                {
                    // Rescanning the same points leaves the minima unchanged and only swaps the
                    // extents, so cx becomes the Y size.
                    cx = GetContourYsize(roofContour, ref my);
                    cy = GetContourXsize(roofContour, ref mx);
                }
                scalefactorY = 740 / cx;
                scalefactorX = 500 / cy;
            }
            //картинка и графикс
            if (!secondLayer)
            {
                // All four bitmaps receive the same outlines and fills; DrawContourToGUI adds
                // field marks only to the first two.
                contourImage = new System.Drawing.Bitmap(795, 525);
                contourImage_2 = new System.Drawing.Bitmap(795, 525);
                contourImage_3 = new System.Drawing.Bitmap(795, 525);
                contourImage_4 = new System.Drawing.Bitmap(795, 525);
                G = System.Drawing.Graphics.FromImage(contourImage);
                G_2 = System.Drawing.Graphics.FromImage(contourImage_2);
                G_3 = System.Drawing.Graphics.FromImage(contourImage_3);
                G_4 = System.Drawing.Graphics.FromImage(contourImage_4);
            }

            var p = new System.Drawing.Pen(System.Drawing.Color.Blue, 3);
            var drPoints = new System.Drawing.Point[roofContour.Count];
            for (var i = 0; i < roofContour.Count; i++)
            {
                // The modulo wraps the last edge back to the first vertex, closing the outline.
                var next = (i + 1) % roofContour.Count;

                var point11 = roofContour[i];
                var point22 = roofContour[next];

                var x1 = 0;
                var y1 = 0;
                var x2 = 0;
                var y2 = 0;

                PointsToCoords(point11, point22, scalefactorY, scalefactorX, out x1, out x2, out y1, out y2);
                if (!isTransformed)
                {
                    drPoints[i] = new System.Drawing.Point(x1 + 50, y1 + 20);
                    G.DrawLine(p, new System.Drawing.Point(x1 + 50, y1 + 20), new System.Drawing.Point(x2 + 50, y2 + 20));
                    G_2.DrawLine(p, new System.Drawing.Point(x1 + 50, y1 + 20), new System.Drawing.Point(x2 + 50, y2 + 20));
                    G_3.DrawLine(p, new System.Drawing.Point(x1 + 50, y1 + 20), new System.Drawing.Point(x2 + 50, y2 + 20));
                    G_4.DrawLine(p, new System.Drawing.Point(x1 + 50, y1 + 20), new System.Drawing.Point(x2 + 50, y2 + 20));
                    PointsPosX.Add(x1 + 50); PointsPosY.Add(y1 + 20);
                }
                else
                {
                    // With swapped axes, y1, scaled from world Y, becomes the horizontal pixel
                    // coordinate.
                    drPoints[i] = new System.Drawing.Point(y1 + 50, x1 + 20);
                    G.DrawLine(p, new System.Drawing.Point(y1 + 50, x1 + 20), new System.Drawing.Point(y2 + 50, x2 + 20));
                    G_2.DrawLine(p, new System.Drawing.Point(y1 + 50, x1 + 20), new System.Drawing.Point(y2 + 50, x2 + 20));
                    G_3.DrawLine(p, new System.Drawing.Point(y1 + 50, x1 + 20), new System.Drawing.Point(y2 + 50, x2 + 20));
                    G_4.DrawLine(p, new System.Drawing.Point(y1 + 50, x1 + 20), new System.Drawing.Point(y2 + 50, x2 + 20));
                    PointsPosX.Add(y1 + 50); PointsPosY.Add(x1 + 20);
                }
            }
            // Second-layer contours are filled after their outline is drawn; first-layer contours
            // are only outlined.
            if (secondLayer)
            {
                G.FillPolygon(GetBrushColor(drPoints), drPoints);
                G_2.FillPolygon(GetBrushColor(drPoints), drPoints);
                G_3.FillPolygon(GetBrushColor(drPoints), drPoints);
                G_4.FillPolygon(GetBrushColor(drPoints), drPoints);
            }
            // The 999 entry ends this contour in the vertex lists, so several contours can share
            // them.
            PointsPosX.Add(999);
            PointsPosY.Add(999);
        }


        /// <summary>
        /// Picks the fill from the first edge's direction in image space: DodgerBlue if it goes
        /// down by more than one pixel, or goes left without rising more than one pixel, otherwise
        /// LightSkyBlue. The loop runs once, with k equal to 1. At least two points are needed, or
        /// indexing throws. Example: (100,50) to (80,50) goes left with a Y change of 0, giving
        /// DodgerBlue.
        /// </summary>
        public static System.Drawing.Brush GetBrushColor(System.Drawing.Point[] polygon)
        {
            var p = new System.Drawing.Pen(System.Drawing.Color.LightSkyBlue, 2);
            for (int k = 1; k > 0; k--)
            {
                if (polygon[1].Y - polygon[0].Y > k)
                {
                    p = new System.Drawing.Pen(System.Drawing.Color.DodgerBlue, 2);
                    break;
                }
                if (polygon[1].X < polygon[0].X)
                {
                    if (polygon[1].Y - polygon[0].Y >= -k)
                    {
                        p = new System.Drawing.Pen(System.Drawing.Color.DodgerBlue, 2);
                        break;
                    }
                }
                p = new System.Drawing.Pen(System.Drawing.Color.LightSkyBlue, 2);
            }
            return p.Brush;
        }

        /// <summary>
        /// Recomputes edge midpoints and vertex pixels for the first-layer contour and passes the
        /// vertices to the form. It relies on cx, cy and isTransformed from DrawImage, and it
        /// recreates the midpoint lists, dropping earlier second-layer entries.
        /// </summary>
        public static void PlaceFields(List<Point> roofContour)
        {
            ColumnsPosX = new List<int>();
            ColumnsPosY = new List<int>();


            double scalefactorX = 740 / cx;
            double scalefactorY = 500 / cy;
            {
                var drP = new System.Drawing.Point[roofContour.Count];
                if (isTransformed)
                {
                    // cx and cy already hold the swapped extents from DrawImage; rescanning the
                    // same contour yields the same values and gives the swapped scales.
                    cx = GetContourYsize(roofContour, ref my);
                    cy = GetContourXsize(roofContour, ref mx);
                    scalefactorY = 740 / cx;
                    scalefactorX = 500 / cy;
                }
                form.FillLists(true);
                for (var i = 0; i < roofContour.Count; i++)
                {
                    var next = (i + 1) % roofContour.Count;

                    var point11 = roofContour[i];
                    var point22 = roofContour[next];

                    int x1 = 0, y1 = 0, x2 = 0, y2 = 0;

                    PointsToCoords(point11, point22, scalefactorY, scalefactorX, out x1, out x2, out y1, out y2);

                    // Midpoints stay without the 50/20 margin, unlike the vertices collected in
                    // drP.
                    var midX = (x1 + x2) / 2;
                    var midY = (y1 + y2) / 2;

                    if (!isTransformed)
                    {
                        ColumnsPosX.Add(midX);
                        ColumnsPosY.Add(midY);
                        drP[i] = new System.Drawing.Point(x1 + 50, y1 + 20);
                    }
                    else
                    {
                        ColumnsPosX.Add(midY);
                        ColumnsPosY.Add(midX);
                        drP[i] = new System.Drawing.Point(y1 + 50, x1 + 20);
                    }
                }
                // The 999 entry separates first-layer midpoints from those appended by
                // PlaceFieldsForSecondLayer.
                ColumnsPosX.Add(999);
                ColumnsPosY.Add(999);
                form.SetCornerTypePositions(drP);
                form.SetRoofOverlapPositions(drP);
            }
        }


        /// <summary>
        /// Appends the midpoint of one second-layer edge to the lists made by PlaceFields, and
        /// stores the index string later passed to SetFields; each call replaces the previous
        /// string.
        /// </summary>
        public static void PlaceFieldsForSecondLayer(Point first, Point second, string indexes)
        {
            indexesString = indexes;
            double scalefactorX = 740 / cx;
            double scalefactorY = 500 / cy;
            // cx and cy are already swapped, so these formulas give the same rotated scales as
            // DrawImage.
            if (isTransformed)
            {
                scalefactorY = 740 / cx;
                scalefactorX = 500 / cy;
            }
            int x1 = 0, y1 = 0, x2 = 0, y2 = 0;

            PointsToCoords(first, second, scalefactorY, scalefactorX, out x1, out x2, out y1, out y2);

            var midX = (x1 + x2) / 2;
            var midY = (y1 + y2) / 2;

            if (!isTransformed)
            {
                ColumnsPosX.Add(midX);
                ColumnsPosY.Add(midY);
            }
            else
            {
                ColumnsPosX.Add(midY);
                ColumnsPosY.Add(midX);
            }
        }

        /// <summary>
        /// Labels a peak on the first bitmap only as P plus its one-based index, so index 0 reads
        /// P1, and passes the peak's unmargined pixel position to the form.
        /// </summary>
        public static void PlacePeakMark(Point peak, int peakIndex, string sides)
        {
            double scalefactorX = 740 / cx;
            double scalefactorY = 500 / cy;
            var font = new System.Drawing.Font("ms sans serif", 16);
            var pen = new System.Drawing.Pen(System.Drawing.Color.Black, 3);
            if (isTransformed)
            {
                scalefactorY = 740 / cx;
                scalefactorX = 500 / cy;
            }
            // Only the peak's outputs are used; the default second point just fills the unused
            // ones.
            var fake = new Point();
            int x1 = 0, y1 = 0, x2 = 0, y2 = 0;
            PointsToCoords(peak, fake, scalefactorY, scalefactorX, out x1, out x2, out y1, out y2);
            if (isTransformed)
            {
                // The label is drawn 20 pixels right of the unmargined position, while the form
                // receives that position without the offset.
                G.DrawString("P" + (peakIndex + 1), font, pen.Brush, new System.Drawing.PointF(y1 + 20, x1));
                form.PlacePeakMark(y1, x1, peakIndex, sides);
            }
            else
            {
                G.DrawString("P" + (peakIndex + 1), font, pen.Brush, new System.Drawing.PointF(x1 + 20, y1));
                form.PlacePeakMark(x1, y1, peakIndex, sides);
            }
        }

        public static void ClearSides()
        {
            form.ClearSides();
        }

        /// <summary>
        /// Hands the collected positions to the form and draws what SetFields returns: marks of the
        /// first group go onto the first bitmap and those of every later group onto the second,
        /// then all four bitmaps go to form.Draw. DrawImage and PlaceFields must have run so that
        /// the graphics and lists exist.
        /// </summary>
        public static void DrawContourToGUI()
        {
            // When no second-layer edge was placed, the index string is null and becomes empty
            // before reaching SetFields.
            if (indexesString == null)
            {
                indexesString = string.Empty;
            }
            var all = form.SetFields(ColumnsPosX, ColumnsPosY, true, indexesString);
            form.SetCoords(PointsPosX, PointsPosY);
            for (var ind = 0; ind < all.Count; ind++)
            {
                foreach (var p in all[ind])
                {
                    if (ind == 0)
                    {
                        form.DrawAlfa(ref G, p);
                    }
                    else
                    {
                        form.DrawAlfa(ref G_2, p);
                    }
                }
            }
            form.Draw(contourImage,contourImage_2,contourImage_3,contourImage_4);
        }

        /// <summary>
        /// Maps two world points to unmargined pixels: x is (X - mx) times the X scale, and y is
        /// flipped as (cy - (Y - my)) times the Y scale, so larger Y appears higher. With the frame
        /// above, (10000, 0) gives x 740 and y 500. When transformed, y is not flipped, and the
        /// callers swap the axes.
        /// </summary>
        private static void PointsToCoords(Point a, Point b, double scaleFactorY, double scaleFactorX, out int x1, out int x2, out int y1, out int y2)
        {
            x1 = (int)Math.Round(a.X * scaleFactorX - mx * scaleFactorX);
            y1 = (int)Math.Round(cy * scaleFactorY - a.Y * scaleFactorY + my * scaleFactorY);
            x2 = (int)Math.Round(b.X * scaleFactorX - mx * scaleFactorX);
            y2 = (int)Math.Round(cy * scaleFactorY - b.Y * scaleFactorY + my * scaleFactorY);

            if (isTransformed)
            {
                y1 = (int)Math.Round(a.Y * scaleFactorY - my * scaleFactorY);
                y2 = (int)Math.Round(b.Y * scaleFactorY - my * scaleFactorY);
            }
        }

        /// <summary>
        /// Lowers minY through ref and returns the span up to the largest Y, so the caller must
        /// seed minY, here with MaxValue. An empty list keeps both seeds, and the difference
        /// overflows to negative infinity.
        /// </summary>
        private static double GetContourYsize(List<Point> roofContour, ref double minY)
        {
            double maxY = double.MinValue;

            foreach (Point p in roofContour)
            {
                if (pelnovel.Compare.LT(p.Y, minY))
                    minY = p.Y;
                if (pelnovel.Compare.GT(p.Y, maxY))
                    maxY = p.Y;
            }

            return maxY - minY;
        }

        /// <summary>
        /// Works like GetContourYsize on X, lowering minX through ref and returning the X span.
        /// </summary>
        private static double GetContourXsize(List<Point> roofContour, ref double minX)
        {
            double maxX = double.MinValue;
            foreach (Point p in roofContour)
            {
                if (pelnovel.Compare.LT(p.X, minX))
                    minX = p.X;
                if (pelnovel.Compare.GT(p.X, maxX))
                    maxX = p.X;
            }

            return maxX - minX;
        }
    }
}
