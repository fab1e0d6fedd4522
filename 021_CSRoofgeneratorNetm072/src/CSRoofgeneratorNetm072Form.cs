/*
 * Builds the roof preview in the plugin dialog and keeps dialog controls in step with what the
 * user picks. UpdatePictures reads contour, peak and marker coordinates from the form's attribute
 * controls and parses them into polygons. It falls back to a built-in eight-face layout when
 * parsing throws or yields nothing, then paints four same-sized bitmaps that are handed to Draw
 * together. The first contour also drives corner and overlap placement, and the collected points
 * go to SetCoords and SetFields. The remaining members pick image sets and pixel offsets from
 * three points, or handle events that redraw, toggle rows or move a material pick between text box
 * and catalog.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Dialog;
using Tekla.Structures.Dialog.UIControls;
using pelnovel;
using Path = System.IO.Path;

namespace CS_Roof_generator_Net_m072
{
    public partial class CSRoofgeneratorNetm072Form : PluginFormBase
    {
        /// <summary>
        /// Rebuilds all four preview bitmaps from the current attribute values. Any exception while
        /// reading or parsing contours switches the whole preview to the built-in defaults and sets
        /// wrongparams, which stops SetCoords from running and is passed on to SetFields.
        /// </summary>
        private void UpdatePictures()
        {
            // One inner list per closed contour, in the order the contour strings are read.
            var points = new List<List<Point>>();
            // Points of the contour being parsed. It is reset only after a 999 terminator, so a
            // string without 999 carries its points on into the next string's contour.
            var list = new List<Point>();
            var roofpositions = new List<string>();
            var peakpositions = new List<string>();
            var Upspostopoint = new List<string>();

            bool wrongparams = false;
            string getpeaknumber = string.Empty;

            Image img1;
            Image img2;
            Image img3;
            Image img4;
            Graphics graph1;
            Graphics graph2;
            Graphics graph3;
            Graphics graph4;
            Pen pen;
            Pen pen1;
            Pen pen2;
            List<int> pointsx;
            List<int> pointsy;
            List<int> points1x;
            List<int> points1y;
            Font fnt;
            bool firstpass;
            string[] pointdefinitions;
            bool is999;
            int i;
            int x;
            int y;
            try
            {
                // Array order sets parse order: contours follow roofPosition1..60, and peak labels
                // and peakNames lookups use the index into the seven peak controls.
                var roofPositionControls = new Control[]
                    {
                        roofPosition1, roofPosition2, roofPosition3, roofPosition4, roofPosition5,
                        roofPosition6, roofPosition7, roofPosition8, roofPosition9, roofPosition10,
                        roofPosition11, roofPosition12, roofPosition13, roofPosition14, roofPosition15,
                        roofPosition16, roofPosition17, roofPosition18, roofPosition19, roofPosition20,
                        roofPosition21, roofPosition22, roofPosition23, roofPosition24, roofPosition25,
                        roofPosition26, roofPosition27, roofPosition28, roofPosition29, roofPosition30,
                        roofPosition31, roofPosition32, roofPosition33, roofPosition34, roofPosition35,
                        roofPosition36, roofPosition37, roofPosition38, roofPosition39, roofPosition40,
                        roofPosition41, roofPosition42, roofPosition43, roofPosition44, roofPosition45,
                        roofPosition46, roofPosition47, roofPosition48, roofPosition49, roofPosition50,
                        roofPosition51, roofPosition52, roofPosition53, roofPosition54, roofPosition55,
                        roofPosition56, roofPosition57, roofPosition58, roofPosition59, roofPosition60
                    };
                var peakPositionControls = new Control[]
                    {
                        peakPosition1, peakPosition2, peakPosition3, peakPosition4,
                        peakPosition5, peakPosition6, peakPosition7
                    };
                var upsPositionControls = new Control[]
                    {
                        upsPosition1, upsPosition2, upsPosition3, upsPosition4, upsPosition5,
                        upsPosition6, upsPosition7, upsPosition8, upsPosition9, upsPosition10,
                        upsPosition11, upsPosition12, upsPosition13, upsPosition14, upsPosition15,
                        upsPosition16, upsPosition17, upsPosition18, upsPosition19, upsPosition20,
                        upsPosition21, upsPosition22, upsPosition23, upsPosition24, upsPosition25,
                        upsPosition26, upsPosition27, upsPosition28, upsPosition29, upsPosition30,
                        upsPosition31, upsPosition32, upsPosition33, upsPosition34, upsPosition35,
                        upsPosition36, upsPosition37, upsPosition38, upsPosition39, upsPosition40,
                        upsPosition41
                    };

                // Reading happens inside the try, so a failing read also sends the preview to the
                // defaults.
                foreach (var s in roofPositionControls) roofpositions.Add(GetAttributeValue<string>(s));
                foreach (var s in peakPositionControls) peakpositions.Add(GetAttributeValue<string>(s));
                foreach (var s in upsPositionControls) Upspostopoint.Add(GetAttributeValue<string>(s));
                // Holds the peak number for SetFields; after a fallback it is replaced by a fixed
                // text.
                getpeaknumber = GetAttributeValue<string>(peakNumberTextBox);

                foreach (var s in roofpositions)
                {
                    if (s != string.Empty)
                    {
                        // A contour string is a flat list "x;y;x;y;...;999". For example
                        // "62;45;762;45;999" gives (62,45) and (762,45) and then closes the
                        // contour.
                        pointdefinitions = s.Split(';');
                        is999 = false;
                        for (i = 0; i < pointdefinitions.Length; i++)
                        {
                            // Empty tokens, such as one left by a trailing ';', are skipped. An
                            // empty token in a y slot still reaches int.Parse and throws, which
                            // triggers the fallback.
                            if (pointdefinitions[i] != string.Empty)
                            {
                                // Only a token that has a partner after it and is not 999 starts a
                                // point. As a result, no parsed point ever has X equal to 999.
                                if (i < pointdefinitions.Length - 1 && int.Parse(pointdefinitions[i]) != 999)
                                {
                                    x = int.Parse(pointdefinitions[i]);
                                    y = int.Parse(pointdefinitions[i + 1]);
                                    list.Add(new Point(x, y));
                                    // Skips the y token that was just consumed.
                                    i++;
                                }
                                else if (int.Parse(pointdefinitions[i]) == 999)
                                {
                                    // 999 ends the contour; any tokens after it in the same string
                                    // are ignored.
                                    is999 = true;
                                    break;
                                }
                            }
                        }
                        // Points from a string without a 999 are not stored here but stay in list.
                        if (is999)
                        {
                            points.Add(list);
                            list = new List<Point>();
                        }
                    }
                }
            }
            catch
            {
                // The fallback replaces contours, markers and peak number together, so the preview
                // stays internally consistent. Peak positions read before the failure are kept.
                points = GetDefaultPoint();
                Upspostopoint = GetDefaultUpsosPoin();
                wrongparams = true;
                getpeaknumber = AdjTekst.Unicode(18520);
            }

            // Input that parses cleanly but closes no contour, for example all fields empty, gets
            // the same fallback as a parse error.
            if (points.Count == 0)
            {
                points = GetDefaultPoint();
                Upspostopoint = GetDefaultUpsosPoin();
                wrongparams = true;
                getpeaknumber = AdjTekst.Unicode(18520);
            }

            // The four images share the 795x525 size, and every drawing call below uses
            // coordinates in that pixel space.
            img1 = new Bitmap(795, 525);
            img2 = new Bitmap(795, 525);
            img3 = new Bitmap(795, 525);
            img4 = new Bitmap(795, 525);
            graph1 = Graphics.FromImage(img1);
            graph2 = Graphics.FromImage(img2);
            graph3 = Graphics.FromImage(img3);
            graph4 = Graphics.FromImage(img4);
            pen = new Pen(Color.Blue, 3);
            pen1 = new Pen(Color.White, 5);
            pen2 = new Pen(Color.Black, 3);
            // Clears each image to white using the white pen's brush; the pen width has no effect
            // on a fill.
            graph1.FillRectangle(pen1.Brush, 0, 0, img1.Width, img1.Height);
            graph2.FillRectangle(pen1.Brush, 0, 0, img1.Width, img1.Height);
            graph3.FillRectangle(pen1.Brush, 0, 0, img1.Width, img1.Height);
            graph4.FillRectangle(pen1.Brush, 0, 0, img1.Width, img1.Height);
            pointsx = new List<int>();
            pointsy = new List<int>();
            points1x = new List<int>();
            points1y = new List<int>();
            // The font family name comes from the same coded text lookup as the other fixed
            // strings.
            fnt = new Font(AdjTekst.Unicode(18583), 16);
            // Marks the first contour, which is filled but not outlined and also supplies
            // positions for corners and overlaps.
            firstpass = true;
            foreach (var s in points)
            {
                // Stays 0, so a wrap-around that lands on a 999 marker points back to the
                // contour's first vertex.
                int i1 = 0;
                var point = new Point[s.Count];

                for (i = 0; i < s.Count; i++)
                {
                    // The next vertex wraps to 0 at the end, so the last edge closes the polygon.
                    // With 4 points, i = 3 gives i2 = 0.
                    var i2 = (i + 1) % s.Count;
                    if (s[i2].X == 999)
                    {
                        i2 = i1;
                    }
                    else
                    {
                        point[i] = s[i];
                    }

                    // Every contour after the first gets the same blue edges on all four images.
                    if (s[i].X != 999 && !firstpass)
                    {
                        graph1.DrawLine(pen, s[i], s[i2]);
                        graph2.DrawLine(pen, s[i], s[i2]);
                        graph3.DrawLine(pen, s[i], s[i2]);
                        graph4.DrawLine(pen, s[i], s[i2]);
                    }
                    // Collects vertices of all contours; the 999 pushed after each contour
                    // separates them for SetCoords.
                    pointsx.Add(s[i].X);
                    pointsy.Add(s[i].Y);
                }

                if (firstpass)
                {
                    // Only the first contour's vertex array is used here. In the defaults that is
                    // the strip from (62,45) to (762,45).
                    SetCornerTypePositions(point);
                    SetRoofOverlapPositions(point);
                }

                // The fill brush depends on the contour's own points. It is painted after the
                // edges, on the same images.
                graph1.FillPolygon(DrawContour.GetBrushColor(point), point);
                graph2.FillPolygon(DrawContour.GetBrushColor(point), point);
                graph3.FillPolygon(DrawContour.GetBrushColor(point), point);
                graph4.FillPolygon(DrawContour.GetBrushColor(point), point);
                pointsx.Add(999);
                pointsy.Add(999);
                firstpass = false;
            }

            // Each marker entry is "x;y". Entries that do not parse as integers are skipped, not
            // treated as errors. An entry with no ';' is skipped as well.
            foreach (var s in Upspostopoint)
            {
                if (s != string.Empty)
                {
                    pointdefinitions = s.Split(';');
                    x = 0;
                    y = 0;
                    if (pointdefinitions.Length > 1 && int.TryParse(pointdefinitions[0], out x) && int.TryParse(pointdefinitions[1], out y))
                    {
                        points1x.Add(x);
                        points1y.Add(y);
                    }
                }
            }

            // Walks all seven peak entries. An entry without two integer parts is skipped, but its
            // index still counts, so labels keep their slot number.
            for (i = 0; i < peakpositions.Count; i++)
            {
                pointdefinitions = peakpositions[i].Split(';');
                x = 0;
                y = 0;
                if (pointdefinitions.Length > 1 && int.TryParse(pointdefinitions[0], out x) && int.TryParse(pointdefinitions[1], out y))
                {
                    // peakNames is indexed in parallel with the peak position controls.
                    var identifier = GetAttributeValue<string>(peakNames[i]);
                    // The numbered label goes only onto the first image, 20 pixels to the right of
                    // the peak point. The third entry, for example, reads as the fixed prefix
                    // followed by 3.
                    graph1.DrawString(AdjTekst.Unicode(18592) + (i + 1), fnt, pen2.Brush, new PointF(x + 20, y + 0));
                    PlacePeakMark(x, y, i, identifier);
                }
            }
            // Coordinates are pushed only from user data, never from the defaults.
            if (!wrongparams) SetCoords(pointsx, pointsy);
            // The returned groups are used by index: group 0 is marked on the first image and
            // every later group on the second.
            var peakpoints = SetFields(points1x, points1y, !wrongparams, getpeaknumber);

            for (int j = 0; j < peakpoints.Count; j++)
            {
                foreach (Point p in peakpoints[j])
                {
                    if (j == 0)
                    {
                        DrawAlfa(ref graph1, p);
                    }
                    else
                    {
                        DrawAlfa(ref graph2, p);
                    }
                }
            }

            // Draw takes all four finished images; the third and fourth carry only contours, with
            // no labels or marks.
            Draw(img1, img2, img3, img4);
        }

        /// <summary>
        /// Picks an image set and an Sx/Sy offset from the signs of p21 - p11 and p31 - p11. The
        /// cases are tested in order and the first match wins; with no match the result is null, Sx
        /// = 0 and Sy = 35.
        /// </summary>
        private ImageList GetPOSimage(Point p11, Point p21, Point p31, ref int Sx, ref int Sy)
        {
            ImageList image = null;
            Sx = 0;
            Sy = 35;
            // Example: p11 = (0,0), p21 = (10,0), p31 = (0,10) gives dY = 10 > 0 and dX = 10 > 0,
            // so posupitems with Sx = 30 and Sy = 25. All tests are strict, so a zero difference
            // never matches.
            if (p31.Y - p11.Y > 0 && p21.X - p11.X > 0)
            {
                Sx = 30;
                Sy = 25;
                image = posupitems;
            }
            else if (p31.Y - p11.Y < 0 && p21.X - p11.X < 0)
            {
                Sx = 25;
                Sy = 25;
                image = posuplitems;
            }
            else if (p31.X - p11.X < 0 && p21.Y - p11.Y > 0)
            {
                Sx = 25;
                Sy = 25;
                image = posdowritems;
            }
            else if (p31.X - p11.X > 0 && p21.Y - p11.Y < 0)
            {
                Sx = 30;
                Sy = 25;
                image = posdowlitems;
            }

            return image;
        }

        /// <summary>
        /// Counterpart of GetPOSimage for the other orientation. It uses the same defaults (null,
        /// 0, 35) when no case matches, and the first matching case wins.
        /// </summary>
        private ImageList GetNEGimage(Point p11, Point p21, Point p31, ref int Sx, ref int Sy)
        {
            ImageList image = null;
            Sx = 0;
            Sy = 35;
            // Example: p11 = (0,0), p21 = (0,10), p31 = (10,0) gives dX = 10 > 0 and dY = 10 > 0,
            // so negdowritems with Sx = 25 and Sy = 25.
            if (p31.X - p11.X > 0 && p21.Y - p11.Y > 0)
            {
                Sx = 25;
                Sy = 25;
                image = negdowritems;
            }
            else if (p31.X - p11.X < 0 && p21.Y - p11.Y < 0)
            {
                Sx = 30;
                Sy = 25;
                image = negdowlitems;
            }
            else if (p31.Y - p11.Y < 0 && p21.X - p11.X > 0)
            {
                Sx = 25;
                Sy = 25;
                image = negupritems;
            }
            else if (p31.Y - p11.Y > 0 && p21.X - p11.X < 0)
            {
                Sx = 30;
                Sy = 25;
                image = neguplitems;
            }

            return image;
        }

        /// <summary>
        /// Computes a pixel offset by taking the direction from p2, or from p3 for a corner, toward
        /// p1, scaling it to a fixed length and adding a small nudge. The length depends on the
        /// dominant axis, the sign of that axis, and whether the middle of the three points falls
        /// outside tpol.
        /// </summary>
        private void GetMiddleIntersection(Point p1, Point p2, Point p3, ref int sx, ref int sy, bool corner,
                                           List<Tekla.Structures.Geometry3d.Point> tpol)
        {
            var middle = new Tekla.Structures.Geometry3d.Point(p1.X, p1.Y);
            var p11 = new Tekla.Structures.Geometry3d.Point(p2.X, p2.Y);
            var p21 = new Tekla.Structures.Geometry3d.Point(p3.X, p3.Y);
            // The inside/outside test is made on this combined middle point, not on p1 itself.
            var mid = Tools.GetMiddlePoint(new List<Tekla.Structures.Geometry3d.Point> { middle, p11, p21 });
            var v = new Tekla.Structures.Geometry3d.Vector(middle - p11);
            bool isoutside = !Geo.IsPointInsidePolygon2D(tpol, mid, true);

            if (corner)
            {
                v = new Tekla.Structures.Geometry3d.Vector(middle - p21);
            }

            // Outside the polygon, the X-dominant lengths are 75 and 55. Inside they are 70 and
            // 50, while the Y-dominant lengths of 50 and 35 are the same in both cases. When |X|
            // equals |Y| the Y branch is taken.
            if (isoutside)
            {
                if (Compare.GT(Math.Abs(v.X), Math.Abs(v.Y)))
                {
                    if (Compare.GT(v.X, 0))
                    {
                        v.Normalize(75);
                    }
                    else
                    {
                        v.Normalize(55);
                    }
                }
                else if (Compare.GT(v.Y, 0))
                {
                    v.Normalize(50);
                }
                else
                {
                    v.Normalize(35);
                }
            }
            else
            {
                if (Compare.GT(Math.Abs(v.X), Math.Abs(v.Y)))
                {
                    if (Compare.GT(v.X, 0))
                    {
                        v.Normalize(70);
                    }
                    else
                    {
                        v.Normalize(50);
                    }
                }
                else if (Compare.GT(v.Y, 0))
                {
                    v.Normalize(50);
                }
                else
                {
                    v.Normalize(35);
                }
            }

            // The casts truncate toward zero. Example, inside with v = (30,-10): length 70 gives
            // about (66.4,-22.1), so sx = 66 and sy = -22.
            sx = (int)v.X;
            sy = (int)v.Y;
            // The nudge goes across the dominant axis. Continuing the example, X dominates, so sy
            // becomes -22 + 13 = -9 and sx stays 66.
            if (Compare.GT(Math.Abs(v.X), Math.Abs(v.Y)))
            {
                sy = sy + 13;
            }
            else
            {
                sx = sx + 18;
            }
        }

        /// <summary>
        /// Nine fixed marker entries, fetched by code number, that replace the user's marker
        /// positions whenever the contour fallback is used.
        /// </summary>
        private List<string> GetDefaultUpsosPoin()
        {
            return new List<string>
                       {
                           AdjTekst.Unicode(18513),
                           AdjTekst.Unicode(18536),
                           AdjTekst.Unicode(18531),
                           AdjTekst.Unicode(18555),
                           AdjTekst.Unicode(18547),
                           AdjTekst.Unicode(18443),
                           AdjTekst.Unicode(18434),
                           AdjTekst.Unicode(18461),
                           AdjTekst.Unicode(18453)
                       };
        }

        /// <summary>
        /// Built-in layout of eight faces in bitmap pixels. An outer rectangle (62,45)-(762,525)
        /// and an inner one (102,86)-(722,486) form four edge strips. Inside them, two trapezoids
        /// and two triangles meet along the line from (262,286) to (562,286).
        /// </summary>
        private List<List<Point>> GetDefaultPoint()
        {
            var defpoints = new List<List<Point>>();
            // This strip comes first, so it becomes the first contour, the one fed to corner and
            // overlap placement.
            var contra = new List<Point>();
            contra.Add(new Point(62, 45));
            contra.Add(new Point(762, 45));
            contra.Add(new Point(722, 86));
            contra.Add(new Point(102, 86));

            var contrb = new List<Point>();
            contrb.Add(new Point(762, 45));
            contrb.Add(new Point(762, 525));
            contrb.Add(new Point(722, 486));
            contrb.Add(new Point(722, 86));

            var contrc = new List<Point>();
            contrc.Add(new Point(762, 525));
            contrc.Add(new Point(62, 525));
            contrc.Add(new Point(102, 486));
            contrc.Add(new Point(722, 486));

            var contrd = new List<Point>();
            contrd.Add(new Point(62, 525));
            contrd.Add(new Point(62, 45));
            contrd.Add(new Point(102, 86));
            contrd.Add(new Point(102, 486));

            // Inner faces share vertices with the strips, so adjacent fills meet without gaps.
            var contre = new List<Point>();
            contre.Add(new Point(102, 86));
            contre.Add(new Point(722, 86));
            contre.Add(new Point(562, 286));
            contre.Add(new Point(262, 286));

            var contrf = new List<Point>();
            contrf.Add(new Point(722, 86));
            contrf.Add(new Point(722, 486));
            contrf.Add(new Point(562, 286));

            var contrg = new List<Point>();
            contrg.Add(new Point(722, 486));
            contrg.Add(new Point(102, 486));
            contrg.Add(new Point(262, 286));
            contrg.Add(new Point(562, 286));

            var contrh = new List<Point>();
            contrh.Add(new Point(102, 86));
            contrh.Add(new Point(102, 486));
            contrh.Add(new Point(262, 286));

            defpoints.Add(contra);
            defpoints.Add(contrb);
            defpoints.Add(contrc);
            defpoints.Add(contrd);
            defpoints.Add(contre);
            defpoints.Add(contrf);
            defpoints.Add(contrg);
            defpoints.Add(contrh);
            return defpoints;
        }

        /// <summary>
        /// Lists are refilled before the redraw, which then reads the position controls from
        /// scratch.
        /// </summary>
        private void roofdimensionchanged(object sender, EventArgs e)
        {
            FillLists(false);
            UpdatePictures();
        }

        /// <summary>
        /// Selection index 1 hides every peak row except row 0. Any other index, including -1,
        /// shows rows from 1 onward.
        /// </summary>
        private void uPanelLayoutChanged(object sender, System.EventArgs e)
        {
            int i11 = rdDown.SelectedIndex;
            if (i11 == 1)
            {
                // The loop bound comes from peakControls1, and the same index is used on all nine
                // parallel control lists.
                for (int i = 1; i < peakControls1.Count; i++)
                {
                    peakLabels[i].Visible = false;
                    peakTextBoxes[i].Visible = false;
                    peakControls1[i].Visible = false;
                    peakControls2[i].Visible = false;
                    peakControls3[i].Visible = false;
                    peakControls4[i].Visible = false;
                    peakControls5[i].Visible = false;
                    peakControls6[i].Visible = false;
                    peakControls7[i].Visible = false;
                }
            }
            else
            {
                for (int i = 1; i < peakNames.Count; i++)
                {
                    // Showing stops at the first empty peak name. Rows after it keep whatever
                    // visibility they had.
                    if (GetAttributeValue<string>(peakNames[i]) == string.Empty)
                    {
                        break;
                    }

                    peakLabels[i].Visible = true;
                    peakTextBoxes[i].Visible = true;
                    peakControls1[i].Visible = true;
                    peakControls2[i].Visible = true;
                    peakControls3[i].Visible = true;
                    peakControls4[i].Visible = true;
                    peakControls5[i].Visible = true;
                    peakControls6[i].Visible = true;
                    peakControls7[i].Visible = true;
                }
            }
        }

        /// <summary>
        /// Preselects the typed material in the catalog before it opens.
        /// </summary>
        private void materialCatalog_SelectClicked(object sender, System.EventArgs e)
        {
            materialCatalog.SelectedMaterial = materialTextBox.Text;
        }

        private void materialCatalog_SelectionDone(object sender, System.EventArgs e)
        {
            // Writes the pick through SetAttributeValue rather than only setting Text, so the
            // attribute binding receives the new value.
            SetAttributeValue(materialTextBox, materialCatalog.SelectedMaterial);
        }

        private void peakNameChanged(object sender, EventArgs e)
        {
            FillLists(false);
            UpdatePictures();
        }

        /// <summary>
        /// Index 0 enables the single layout text box and check box and disables every row. Any
        /// other index, including -1 with no selection, does the reverse.
        /// </summary>
        private void pnLayoutChanged(object sender, System.EventArgs e)
        {
            int i11 = rdPanelLayout.SelectedIndex;
            switch (i11)
            {
                case 0:
                    pnLayoutChangedFirstIndex();
                    break;
                default:
                    pnLayoutChangedSecondIndex();
                    break;
            }
        }

        private void pnLayoutChangedSecondIndex()
        {
            layoutTextBox.Enabled = false;
            layoutCheckBox.Enabled = false;
            foreach (var row in layoutRows)
            {
                row.Enabled = true;
            }
        }

        private void pnLayoutChangedFirstIndex()
        {
            layoutTextBox.Enabled = true;
            layoutCheckBox.Enabled = true;
            foreach (var row in layoutRows)
            {
                row.Enabled = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container only on an explicit dispose, not from a
            // finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
