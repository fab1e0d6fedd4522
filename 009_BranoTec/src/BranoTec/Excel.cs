using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

using Model = Tekla.Structures.Model.Model;
using TSPoint = Tekla.Structures.Geometry3d.Point;
using XlApplication = Microsoft.Office.Interop.Excel.Application;
using Workbook = Microsoft.Office.Interop.Excel.Workbook;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace BranoTec
{
    /// <summary>
    /// The report writer. The kept parts (ReportEngine.SelectedBeams), sorted by the sort
    /// criteria, give one row each with the selected columns, under a header of the column names.
    /// Grouped by the first criterion, an empty row parts the groups, with a subtotal row after
    /// each group where chosen; a total row may end the list. Amounts and the sum columns are
    /// added up there. The image columns name pictures of the parts written to the images folder.
    /// The rows go into the first sheet of a workbook opened from the template, or into an HTML
    /// page.
    /// </summary>
    public class Excel
    {
        /// <summary>The workbook template in the program's resources.</summary>
        private const string TemplateFile = "ExcelMakroOrange4.xls";

        #region Settings of the dialog, set before each export
        public static int ViewHeight;
        public static int ViewFontSize;
        public static int ViewShowImagesOf;
        public static string ExportPathFile;
        public static string ExportPathImages;
        public static int nrAllObjects;
        public static int decLength;
        public static int decSurface;
        public static int decWeight;
        public static int decAngle;
        public static int angleCut;
        public static ArrayList selectedItems;
        public static string defaultMaterial;
        public static bool RunML069Tool;
        public static bool showAngleShapes;
        public static bool exceptRectangle;
        public static bool groupByFirst;
        public static bool considerAssemblies;
        public static bool showSubTotals;
        public static bool showTotals;
        public static bool exportBeamsAndCols;
        public static bool exportPlates;
        public static string TemplateName;
        #endregion

        public XlApplication xlApp;
        public Workbook xlWorkBook;
        public Worksheet xlWorkSheet;
        public CultureInfo Oldci;
        public bool finishExport;

        private Form1 form;
        private List<ListItem> columns;

        /// <summary>
        /// The cut width is already in the gross lengths of the parts.
        /// </summary>
        public Excel(Model model, Form1 form, double cutWidth)
        {
            this.form = form;
            Oldci = Thread.CurrentThread.CurrentCulture;
        }

        /// <summary>
        /// Writes the pictures, then the report into the first sheet of the template; the caller
        /// saves the sheet.
        /// </summary>
        public void Export(bool hasUserDefinedItem)
        {
            ExportImagesOnly(hasUserDefinedItem);

            xlApp = new XlApplication();
            xlWorkBook = xlApp.Workbooks.Open(Path.Combine(form.GetResourcesPath(), TemplateFile));
            xlWorkBook.Author = ReportEngine.ProjectName;
            xlWorkBook.Subject = ReportEngine.ReportTitle;
            xlWorkSheet = (Worksheet)xlWorkBook.Worksheets[1];

            List<object[]> rows = BuildRows();
            for (int row = 0; row < rows.Count; row++)
                for (int column = 0; column < columns.Count; column++)
                    ((Range)xlWorkSheet.Cells[row + 1, column + 1]).Value2 = rows[row][column];
        }

        /// <summary>
        /// Fixes the columns: the selected items, without those that have no name when
        /// hasUserDefinedItem is set. Writes the picture of each part for each image column.
        /// </summary>
        public void ExportImagesOnly(bool hasUserDefinedItem)
        {
            columns = selectedItems.Cast<ListItem>().Where(item => !hasUserDefinedItem || !string.IsNullOrEmpty(item.name)).ToList();

            foreach (BeamParameters beam in ReportEngine.SelectedBeams)
                foreach (ListItem item in columns)
                {
                    string image = CellValue(beam, item) as string;
                    if (IsImage(item.type) && image != "")
                        DrawView(beam, item.type, Path.Combine(ImagesFolder, image));
                }
        }

        /// <summary>
        /// Writes the report as an HTML table to the export file; the pictures are shown from the
        /// images folder.
        /// </summary>
        public void ExportHtmlReport()
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(ExportPathFile));
            StringBuilder html = new StringBuilder();
            html.AppendLine("<!DOCTYPE html>");
            html.AppendLine("<html><head><meta charset=\"utf-8\"><meta name=\"author\" content=\"" + WebUtility.HtmlEncode(ReportEngine.ProjectName) + "\">");
            html.AppendLine("<title>" + WebUtility.HtmlEncode(ReportEngine.ReportTitle) + "</title></head><body>");
            html.AppendLine("<table border=\"1\">");

            List<object[]> rows = BuildRows();
            for (int row = 0; row < rows.Count; row++)
            {
                html.Append("<tr>");
                for (int column = 0; column < columns.Count; column++)
                {
                    string text = Convert.ToString(rows[row][column], CultureInfo.CurrentCulture);
                    if (row == 0)
                        html.Append("<th>" + WebUtility.HtmlEncode(text) + "</th>");
                    else if (IsImage(columns[column].type) && text != "")
                        html.Append("<td><img src=\"" + new Uri(folder + Path.DirectorySeparatorChar).MakeRelativeUri(new Uri(Path.Combine(ImagesFolder, text))) + "\"></td>");
                    else
                        html.Append("<td>" + WebUtility.HtmlEncode(text) + "</td>");
                }
                html.AppendLine("</tr>");
            }
            html.AppendLine("</table></body></html>");
            File.WriteAllText(ExportPathFile, html.ToString(), Encoding.UTF8);
        }

        /// <summary>
        /// The header, then the parts in sort order, with the group, subtotal and total rows.
        /// </summary>
        private List<object[]> BuildRows()
        {
            List<object[]> rows = new List<object[]> { columns.Select(item => (object)item.translatedName).ToArray() };
            List<BeamParameters> beams = ReportEngine.SelectedBeams.OrderBy(beam => beam, new PropertyComparer()).ToList();
            bool grouped = groupByFirst && PropertyComparer.criteriumOrder.Count > 0;
            List<BeamParameters> group = new List<BeamParameters>();

            for (int i = 0; i < beams.Count; i++)
            {
                group.Add(beams[i]);
                rows.Add(columns.Select(item => CellValue(beams[i], item)).ToArray());
                if (grouped && (i == beams.Count - 1 || GroupKey(beams[i + 1]) != GroupKey(beams[i])))
                {
                    if (showSubTotals)
                        rows.Add(SumRow(group, form.CSLocalization.GetText("Subtotal") + " " + GroupKey(beams[i])));
                    if (i < beams.Count - 1)
                        rows.Add(columns.Select(item => (object)"").ToArray());
                    group.Clear();
                }
            }
            if (showTotals)
                rows.Add(SumRow(beams, form.CSLocalization.GetText("Total")));
            return rows;
        }

        private string GroupKey(BeamParameters beam)
        {
            string key = Convert.ToString(CellValue(beam, PropertyComparer.criteriumOrder[0]), CultureInfo.CurrentCulture);
            return considerAssemblies ? beam.properties.assemblyPos + " " + key : key;
        }

        /// <summary>
        /// The sums of the amount and sum columns over the parts; the label goes into the first
        /// column where that is no sum.
        /// </summary>
        private object[] SumRow(List<BeamParameters> beams, string label)
        {
            object[] row = columns.Select(item => IsSum(item.type) ? (object)beams.Sum(beam => (double)CellValue(beam, item)) : "").ToArray();
            if (columns.Count > 0 && !IsSum(columns[0].type))
                row[0] = label;
            return row;
        }

        private static bool IsSum(ListItem.ItemType type)
        {
            return type == ListItem.ItemType.AMOUNT || type.ToString().EndsWith("_SUM");
        }

        private static bool IsImage(ListItem.ItemType type)
        {
            return type == ListItem.ItemType.CROSS_SECTION_IMAGES || type.ToString().StartsWith("VIEW_");
        }

        private static string ImagesFolder
        {
            get { return ExportPathImages ?? Path.GetDirectoryName(Path.GetFullPath(ExportPathFile)); }
        }

        /// <summary>
        /// The value of one column for a part: numbers rounded to the chosen decimals (areas in
        /// m2, volumes in m3), texts as read, the material of a part without one the default
        /// material, user-defined columns the part's report property of that name, image columns
        /// the picture's file name ("" where no picture is shown).
        /// </summary>
        public static object CellValue(BeamParameters beam, ListItem item)
        {
            PartProperties p = beam.properties;
            switch (item.type)
            {
                case ListItem.ItemType.PROFILE: return p.profile;
                case ListItem.ItemType.PART_POS: return p.partPos;
                case ListItem.ItemType.ASS_POS: return p.assemblyPos;
                case ListItem.ItemType.AMOUNT: return 1.0;
                case ListItem.ItemType.LENGTH_NETTO:
                case ListItem.ItemType.LENGTH_NETTO_SUM: return Math.Round(p.lengthNetto, decLength);
                case ListItem.ItemType.LENGTH_GROSS:
                case ListItem.ItemType.LENGTH_GROSS_SUM: return Math.Round(p.lengthGross, decLength);
                case ListItem.ItemType.SURFACE:
                case ListItem.ItemType.SURFACE_SUM: return Math.Round(p.surface / 1e6, decSurface);
                case ListItem.ItemType.WEIGHT:
                case ListItem.ItemType.WEIGHT_SUM: return Math.Round(p.weight, decWeight);
                case ListItem.ItemType.MATERIAL: return p.material != "" ? p.material : defaultMaterial ?? "";
                case ListItem.ItemType.FINISH: return p.finish;
                case ListItem.ItemType.HAS_HOLES: return (double)p.hasHoles;
                case ListItem.ItemType.HAS_CUTS: return (double)p.hasCuts;
                case ListItem.ItemType.FACE_AREA_NETTO:
                case ListItem.ItemType.FACE_AREA_NETTO_SUM: return Math.Round(p.faceAreaNetto / 1e6, decSurface);
                case ListItem.ItemType.FACE_AREA_GROSS:
                case ListItem.ItemType.FACE_AREA_GROSS_SUM: return Math.Round(p.faceAreaGross / 1e6, decSurface);
                case ListItem.ItemType.VOLUME:
                case ListItem.ItemType.VOLUME_SUM: return Math.Round(p.volume / 1e9, decSurface);
                case ListItem.ItemType.NAME: return p.name;
                case ListItem.ItemType.CLASS_ATTR: return p.classAttr;
                case ListItem.ItemType.PART_PHASE: return p.phase;
                case ListItem.ItemType.ANGLES: return Angle(p.startAngle) + " / " + Angle(p.endAngle);
                case ListItem.ItemType.USER_DEFINED:
                    string value = "";
                    beam.part.GetReportProperty(item.name, ref value);
                    return value;
                case ListItem.ItemType.DEFAULT_SORT_ITEM: return "";
                default:
                    // The image columns
                    bool skip = ViewShowImagesOf == 1 || (item.type == ListItem.ItemType.CROSS_SECTION_IMAGES && exceptRectangle && IsRectangle(beam));
                    return skip ? "" : beam.part.Identifier.ID + "_" + item.type + ".png";
            }
        }

        /// <summary>
        /// An end angle against a square cut, or against the part's axis when so chosen.
        /// </summary>
        private static string Angle(double angle)
        {
            return Math.Round(angleCut == 1 ? 90 - angle : angle, decAngle).ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// True when the section (the body seen along the part) has four corners.
        /// </summary>
        private static bool IsRectangle(BeamParameters beam)
        {
            return beam.loops.SelectMany(loop => loop).Select(p => Math.Round(p.Y, 3) + ";" + Math.Round(p.Z, 3)).Distinct().Count() == 4;
        }

        /// <summary>
        /// Draws the edges of the part's faces as seen in one view, in the part's coordinate system
        /// (X along the part, Y up): the section along X, the top, front, bottom and back views
        /// of the part's start or end over twice its section size. The picture is ViewHeight * 20
        /// pixels high.
        /// </summary>
        private static void DrawView(BeamParameters beam, ListItem.ItemType type, string file)
        {
            List<TSPoint> all = beam.loops.SelectMany(loop => loop).ToList();
            double minX = all.Min(p => p.X), maxX = all.Max(p => p.X);
            double window = 2 * Math.Max(all.Max(p => p.Y) - all.Min(p => p.Y), all.Max(p => p.Z) - all.Min(p => p.Z));
            string name = type.ToString();
            double from = name.EndsWith("_END") ? maxX - window : minX;
            double to = name.EndsWith("_START") ? minX + window : maxX;
            Func<TSPoint, PointF> view =
                type == ListItem.ItemType.CROSS_SECTION_IMAGES ? (Func<TSPoint, PointF>)(p => new PointF((float)p.Z, (float)-p.Y))
                : name.StartsWith("VIEW_TOP") ? (p => new PointF((float)p.X, (float)p.Z))
                : name.StartsWith("VIEW_BOTTOM") ? (p => new PointF((float)p.X, (float)-p.Z))
                : name.StartsWith("VIEW_BACK") ? (p => new PointF((float)-p.X, (float)-p.Y))
                : (Func<TSPoint, PointF>)(p => new PointF((float)p.X, (float)-p.Y));

            // The edges, cut to the part of the length shown
            List<PointF[]> lines = new List<PointF[]>();
            foreach (List<TSPoint> loop in beam.loops)
                for (int i = 0; i < loop.Count; i++)
                {
                    TSPoint a = loop[i], b = loop[(i + 1) % loop.Count];
                    double ta = 0, tb = 1, dx = b.X - a.X;
                    if (Math.Abs(dx) > 1e-9)
                    {
                        double t1 = (from - a.X) / dx, t2 = (to - a.X) / dx;
                        ta = Math.Max(0, Math.Min(t1, t2));
                        tb = Math.Min(1, Math.Max(t1, t2));
                    }
                    else if (a.X < from - 1e-6 || a.X > to + 1e-6)
                        continue;
                    if (ta <= tb)
                        lines.Add(new PointF[] { view(a + (b - a) * ta), view(a + (b - a) * tb) });
                }

            int height = Math.Max(1, ViewHeight) * 20, margin = 4;
            float left = lines.Min(l => Math.Min(l[0].X, l[1].X)), right = lines.Max(l => Math.Max(l[0].X, l[1].X));
            float top = lines.Min(l => Math.Min(l[0].Y, l[1].Y)), bottom = lines.Max(l => Math.Max(l[0].Y, l[1].Y));
            float scale = (height - 2 * margin) / Math.Max(bottom - top, 1e-3f);
            int width = (int)Math.Min(4 * height, Math.Max(height / 4, (right - left) * scale + 2 * margin));
            scale = Math.Min(scale, (width - 2 * margin) / Math.Max(right - left, 1e-3f));

            using (Bitmap bitmap = new Bitmap(width, height))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                foreach (PointF[] line in lines)
                    graphics.DrawLine(Pens.Black, margin + (line[0].X - left) * scale, margin + (line[0].Y - top) * scale,
                        margin + (line[1].X - left) * scale, margin + (line[1].Y - top) * scale);
                bitmap.Save(file, ImageFormat.Png);
            }
        }
    }
}
