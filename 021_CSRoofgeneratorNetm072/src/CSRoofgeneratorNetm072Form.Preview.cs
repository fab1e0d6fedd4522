using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using pelnovel;

namespace CS_Roof_generator_Net_m072
{
    /// <summary>
    /// The preview half of the dialog: places the fields on the four pictures and keeps the
    /// preview's geometry in the position fields. DrawContour calls it while the plug-in runs,
    /// UpdatePictures when the dialog redraws from the saved fields.
    /// </summary>
    public partial class CSRoofgeneratorNetm072Form
    {
        public CSRoofgeneratorNetm072Form()
        {
            InitializeComponent();
            InitializeForm();
            FillLists(false);
            // The plug-in reaches the open dialog through DrawContour.
            new DrawContour(this);
        }

        /// <summary>
        /// Rebuilds the lists of the peak rows and layout rows. With clearPositions the stored
        /// preview geometry is emptied as well, because a new outline is about to be written.
        /// </summary>
        public void FillLists(bool clearPositions)
        {
            peakLabels = peakRows.Select(row => row[0]).ToList();
            peakNames = peakRows.Select(row => row[1]).ToList();
            peakTextBoxes = peakRows.Select(row => row[2]).ToList();
            peakControls1 = peakRows.Select(row => row[3]).ToList();
            peakControls2 = peakRows.Select(row => row[4]).ToList();
            peakControls3 = peakRows.Select(row => row[5]).ToList();
            peakControls4 = peakRows.Select(row => row[6]).ToList();
            peakControls5 = peakRows.Select(row => row[7]).ToList();
            peakControls6 = peakRows.Select(row => row[8]).ToList();
            peakControls7 = peakRows.Select(row => row[9]).ToList();
            layoutRows = layoutRowBoxes;
            if (clearPositions)
            {
                foreach (TextBox position in roofPositions.Concat(upsPositions).Concat(peakPositions))
                {
                    SetAttributeValue(position, string.Empty);
                }
            }
        }

        /// <summary>
        /// Puts InnerCornerType 1, 2, ... at the inner corners of the outline, in its order, as the
        /// plug-in reads them; an inner corner is one whose centroid with its neighbours lies outside.
        /// </summary>
        public void SetCornerTypePositions(Point[] corners)
        {
            List<Tekla.Structures.Geometry3d.Point> outline = Outline(corners);
            int next = 0;
            foreach (ComboBox cornerType in cornerTypeBoxes)
            {
                cornerType.Visible = false;
            }
            for (int i = 0; i < corners.Length && next < cornerTypeBoxes.Length; i++)
            {
                int before = (i + corners.Length - 1) % corners.Length;
                int after = (i + 1) % corners.Length;
                var middle = Tools.GetMiddlePoint(new List<Tekla.Structures.Geometry3d.Point> { outline[before], outline[i], outline[after] });
                if (!Geo.IsPointInsidePolygon2D(outline, middle))
                {
                    PlaceField(cornerTypeBoxes[next++], corners[i], corners[before], corners[after], false, outline);
                }
            }
        }

        /// <summary>
        /// Puts the overhang of the start of side N (Overlap N) beyond its first corner and that
        /// of its end (Overlap N + 20) beyond its second corner.
        /// </summary>
        public void SetRoofOverlapPositions(Point[] corners)
        {
            List<Tekla.Structures.Geometry3d.Point> outline = Outline(corners);
            foreach (TextBox overlap in overlapBoxes)
            {
                overlap.Visible = false;
            }
            for (int i = 0; i < corners.Length && i < Tools.MAXIMUMSIDE; i++)
            {
                Point start = corners[i];
                Point end = corners[(i + 1) % corners.Length];
                PlaceField(overlapBoxes[i], start, corners[(i + corners.Length - 1) % corners.Length], end, true, outline);
                PlaceField(overlapBoxes[i + Tools.MAXIMUMSIDE], end, start, corners[(i + 2) % corners.Length], false, outline);
            }
        }

        /// <summary>Keeps the sides and the picture position of a peak; the dialog has rows for seven.</summary>
        public void PlacePeakMark(int x, int y, int peakIndex, string sides)
        {
            if (peakIndex >= peakNames.Count)
            {
                return;
            }
            SetAttributeValue(peakNames[peakIndex], sides);
            SetAttributeValue(peakPositions[peakIndex], x + ";" + y);
        }

        public void ClearSides()
        {
            foreach (Control sides in peakNames)
            {
                SetAttributeValue(sides, string.Empty);
            }
            foreach (TextBox position in peakPositions)
            {
                SetAttributeValue(position, string.Empty);
            }
        }

        /// <summary>
        /// Places the side fields at the side middles, given without the picture margins: the
        /// first layer up to the 999 entry, after it the second-layer sides listed in indexes.
        /// Returns the points of the angle symbols per layer. With save the middles ("x;y") and
        /// the marked sides are kept in the fields.
        /// </summary>
        public List<List<Point>> SetFields(List<int> xs, List<int> ys, bool save, string indexes)
        {
            List<int> marked = new List<int>();
            foreach (string index in indexes.Split(';'))
            {
                int side;
                if (int.TryParse(index, out side))
                {
                    marked.Add(side);
                }
            }
            foreach (FlowLayoutPanel panel in sideFields.SelectMany(layer => layer))
            {
                panel.Visible = false;
            }
            List<List<Point>> result = new List<List<Point>> { new List<Point>() };
            int start = 0;
            for (int i = 0; i < xs.Count; i++)
            {
                if (xs[i] == Tools.LAST)
                {
                    result.Add(new List<Point>());
                    start = i + 1;
                    continue;
                }
                int layer = result.Count - 1;
                int k = i - start;
                int side = layer == 0 ? k : k < marked.Count ? marked[k] : -1;
                if (layer > 1 || side < 0 || side >= Tools.MAXIMUMSIDE)
                {
                    continue;
                }
                int end = xs.IndexOf(Tools.LAST, start);
                int count = (end < 0 ? xs.Count : end) - start;
                Point middle = new Point(xs[i] + Tools.XOFFSET, ys[i] + Tools.YOFFSET);
                Point second = new Point(xs[start + (k + 1) % count] + Tools.XOFFSET, ys[start + (k + 1) % count] + Tools.YOFFSET);
                Point third = new Point(xs[start + (k + 2) % count] + Tools.XOFFSET, ys[start + (k + 2) % count] + Tools.YOFFSET);

                Point centre = new Point((int)xs.Skip(start).Take(count).Average() + Tools.XOFFSET, (int)ys.Skip(start).Take(count).Average() + Tools.YOFFSET);

                // The slope symbol follows the direction of the side; angles over 90 degrees slope
                // down and take the negative set. The fields go off the side towards the centre.
                FlowLayoutPanel fields = sideFields[layer][side];
                int sx = 0, sy = 0;
                double angle;
                ImageList symbol = double.TryParse(fields.Controls[1].Text, out angle) && angle > 90
                    ? GetNEGimage(middle, second, third, ref sx, ref sy)
                    : GetPOSimage(middle, second, third, ref sx, ref sy);
                ((Label)fields.Controls[0]).Image = symbol == null ? null : symbol.Images[0];
                fields.Location = new Point(centre.X < middle.X ? middle.X - sx - fields.PreferredSize.Width : middle.X + sx,
                    centre.Y < middle.Y ? middle.Y - sy - fields.PreferredSize.Height : middle.Y + sy);
                fields.Visible = true;
                result[layer].Add(new Point(fields.Left - 18, fields.Top + 3));
            }
            if (save)
            {
                for (int i = 0; i < upsPositions.Length; i++)
                {
                    SetAttributeValue(upsPositions[i], i < xs.Count ? xs[i] + ";" + ys[i] : string.Empty);
                }
                SetAttributeValue(peakNumberTextBox, indexes);
            }
            return result;
        }

        /// <summary>
        /// Keeps the contours, split by 999 entries, in the roofPosition fields as "x;y;...;999":
        /// a field holds at most COORDMAXLENGTH characters and every contour starts a new field.
        /// </summary>
        public void SetCoords(List<int> xs, List<int> ys)
        {
            int field = 0;
            string text = string.Empty;
            for (int i = 0; i < xs.Count && field < roofPositions.Length; i++)
            {
                string entry = xs[i] == Tools.LAST ? Tools.LAST.ToString() : xs[i] + ";" + ys[i] + ";";
                if (text.Length + entry.Length > Tools.COORDMAXLENGTH)
                {
                    SetAttributeValue(roofPositions[field++], text);
                    text = string.Empty;
                }
                text += entry;
                if (xs[i] == Tools.LAST && field < roofPositions.Length)
                {
                    SetAttributeValue(roofPositions[field++], text);
                    text = string.Empty;
                }
            }
            while (field < roofPositions.Length)
            {
                SetAttributeValue(roofPositions[field++], string.Empty);
            }
        }

        public void DrawAlfa(ref Graphics graphics, Point point)
        {
            graphics.DrawString("α", Font, Brushes.Black, point);
        }

        public void Draw(Image image1, Image image2, Image image3, Image image4)
        {
            pictures[0].Image = image1;
            pictures[1].Image = image2;
            pictures[2].Image = image3;
            pictures[3].Image = image4;
        }

        private void PlaceField(Control field, Point at, Point second, Point third, bool corner, List<Tekla.Structures.Geometry3d.Point> outline)
        {
            int sx = 0, sy = 0;
            GetMiddleIntersection(at, second, third, ref sx, ref sy, corner, outline);
            field.Location = new Point(at.X + sx, at.Y + sy);
            field.Visible = true;
        }

        private static List<Tekla.Structures.Geometry3d.Point> Outline(Point[] corners)
        {
            return corners.Select(corner => new Tekla.Structures.Geometry3d.Point(corner.X, corner.Y)).ToList();
        }
    }
}
