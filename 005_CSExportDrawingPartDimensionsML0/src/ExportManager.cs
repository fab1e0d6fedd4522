/*
 * Exports dimension data from Tekla drawings into a text file. Export runs the steps in order: it
 * gathers the open drawing or the selected drawings, parses the dialog's prefixes, and stops
 * unless the model and drawing handler are connected and both lists are non-empty. It then wraps
 * each Tekla drawing in the project's Drawing class, which collects its dimensions, and writes a
 * project/phase/date block, header rows and the per-drawing text. TeklaDrawings, Prefixes and
 * _drawings are filled by these steps, so the public string getters return nothing until Export
 * has collected drawings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Tekla.Structures.Datatype;
using Tekla.Structures.Drawing;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using Phase = Tekla.Structures.Model.Phase;

namespace CS_Export_Drawing_Part_Dimensions_ML097
{
    /// <summary>
    /// Holds the model and drawing connections, the drawings and prefixes of one export, and the
    /// column layout shared by the header rows.
    /// </summary>
    public class ExportManager : ExportBase
    {
        /// <summary>
        /// Complete writes prefix, part number, length and warning columns; Short writes only
        /// prefix and length.
        /// </summary>
        public enum ExportItemRepresentationType
        {
            Complete,
            Short
        }

        /// <summary>
        /// Keys into ExportItemsWidths; each value names one column of the exported table.
        /// </summary>
        public enum ExportItemType
        {
            Prefix,
            PartNumber,
            Length,
            Warning
        }

        /// <summary>
        /// ConstructAlignedString turns Left into a negative format width and Right into a positive
        /// one.
        /// </summary>
        public enum TextAlignType
        {
            Left,
            Right
        }

        /// <summary>
        /// Placed after the length column in the short header; its length is counted into the short
        /// dash row.
        /// </summary>
        public static string ColumnGap = @"   ";

        public static string ColumnSeparator = @"|";

        /// <summary>
        /// Column widths in characters, used in the format items and to size the dash rows; the
        /// complete header spans 20 + 20 + 8 + 60 = 108 characters.
        /// </summary>
        public static Dictionary<ExportItemType, int> ExportItemsWidths
            = new Dictionary<ExportItemType, int>
                {
                    { ExportItemType.Prefix, 20 },
                    { ExportItemType.PartNumber, 20 },
                    { ExportItemType.Length, 8 },
                    { ExportItemType.Warning, 60 }
                };

        /// <summary>
        /// Repeated to draw the underline row beneath each header.
        /// </summary>
        private const char ColumnsMinorSeparator = '-';

        private readonly pelnovel.CSLocalization _CSLocalization;

        private readonly DialogData _dialogData;

        private DrawingHandler _drawingHandler;

        private List<Drawing> _drawings;

        private string _exportFile;

        private Model _model;

        public ExportManager(DialogData dialogData, pelnovel.CSLocalization CSLocalization)
        {
            _dialogData = dialogData;
            _CSLocalization = CSLocalization;
            TeklaDrawings = new List<Tekla.Structures.Drawing.Drawing>();
            _drawings = new List<Drawing>();
            Prefixes = new List<string>();
            _exportFile = dialogData.ExportFile;
            Initialize();
        }

        /// <summary>
        /// Writable from outside but readable only inside this class; GetPrefixes appends to it.
        /// </summary>
        public List<string> Prefixes { private get; set; }

        public List<Tekla.Structures.Drawing.Drawing> TeklaDrawings { get; set; }

        /// <summary>
        /// Strips the last dot-separated part from the model name, e.g. "House.db1" gives lastPart
        /// "db1", num = 9 - 3 - 1 = 5 and "House". A name with no dot gives num = -1, which Remove
        /// rejects with an exception.
        /// </summary>
        private string _modelFolderPath
        {
            get
            {
                var modelFolder = string.Empty;

                if (_model != null)
                {
                    string folder = _model.GetInfo()
                        .ModelName;
                    string lastPart = folder.Split('.')
                        .Last();
                    int num = folder.Length - lastPart.Length - 1;

                    modelFolder = folder.Remove(num);
                }

                return modelFolder;
            }
        }

        /// <summary>
        /// Builds a composite format item for string.Format, e.g. (0, Left, 20) gives "{0,-20}" and
        /// (2, Right, 8) gives "{2,8}"; the minus sign pads on the right so the text sits left.
        /// </summary>
        public static string ConstructAlignedString(int columnNumber, TextAlignType align, int width)
        {
            string r = string.Empty;

            r += '{' + columnNumber.ToString() + ',';
            r += (int)align == (int)TextAlignType.Left ? ("-") : ("");
            r += width + "}";
            return r;
        }

        /// <summary>
        /// Nothing is written when either check fails, so a missing connection, no drawings or no
        /// prefixes end the export without a file.
        /// </summary>
        public void Export(ExportItemRepresentationType exportType)
        {
            FindModelAndDrawingHandler();
            GetPrefixes();

            if (CheckIfDrawingAndModelAreConnected() && CheckIfListOfDrawingsAndPrefixesAreNotEmpty())
            {
                CollectDrawingsInformation();
                ExportIntoFile(exportType);
            }
        }

        /// <summary>
        /// Builds from _drawings, so it is empty until Export has run CollectDrawingsInformation.
        /// </summary>
        public StringBuilder GetCompleteExportedString()
        {
            return GetStringBuilder(ExportItemRepresentationType.Complete);
        }

        public StringBuilder GetShortExportedString()
        {
            return GetStringBuilder(ExportItemRepresentationType.Short);
        }

        /// <summary>
        /// Both the model and the drawing handler must report a live connection; the null checks
        /// stop the calls on unset fields.
        /// </summary>
        private bool CheckIfDrawingAndModelAreConnected()
        {
            return _model != null && _model.GetConnectionStatus() && (_drawingHandler != null && _drawingHandler.GetConnectionStatus());
        }

        /// <summary>
        /// Joins the info block, a blank line, the header rows and the body. The StreamWriter
        /// overwrites any existing file (append is false) and writes UTF-16 via Encoding.Unicode.
        /// </summary>
        private void ExportIntoFile(ExportItemRepresentationType exportType)
        {
            var toWriteInFile = new StringBuilder();

            toWriteInFile.AppendLine(GetInfoAboutExport()
                .ToString());
            toWriteInFile.AppendLine();
            toWriteInFile.Append(GetHeaderRows(exportType));
            toWriteInFile.Append(GetExportedString(exportType));

            using (var writer = new StreamWriter(
                GetExportFilePath(_exportFile), false, Encoding.Unicode))
            {
                writer.Write(toWriteInFile);
            }
        }

        /// <summary>
        /// Completes a partial path: "C:\out\r.csv" is kept, "C:\out\r" becomes "C:\out\r.txt",
        /// "r.csv" goes into the default folder, "r" becomes "r.txt" there, and an empty string or
        /// a path with no file name gives the default file.
        /// </summary>
        private string GetExportFilePath(string filePath)
        {
            string r = string.Empty;
            int length = filePath.Length;
            string directory;
            string path;
            string extension;

            if (length == 0)
            {
                r = GetDefaultFilePath();
            }
            else
            {
                directory = Path.GetDirectoryName(filePath);
                path = Path.GetFileNameWithoutExtension(filePath);
                extension = Path.GetExtension(filePath);

                if (directory.Length > 0 && path.Length > 0 && extension.Length > 0)
                {
                    r = filePath;
                }
                else if (directory.Length > 0 && path.Length > 0)
                {
                    r = Path.Combine(directory, path + ".txt");
                }
                else if (path.Length > 0 && extension.Length > 0)
                {
                    r = Path.Combine(GetDefaultDirectoryPath(), path + extension);
                }
                else if (path.Length > 0)
                {
                    r = Path.Combine(GetDefaultDirectoryPath(), path + ".txt");
                }
                else
                r = GetDefaultFilePath();
            }

            return r;
        }

        /// <summary>
        /// Scans every phase and keeps the last one flagged current; without a model or a current
        /// phase it returns a new Phase with default values.
        /// </summary>
        private Phase GetPhase()
        {
            var phase = new Phase();
            if (_model != null)
            {
                foreach (Phase p in _model.GetPhases())
                {
                    if (p.IsCurrentPhase == 1)
                    {
                        phase = p;
                    }
                }
            }
            return phase;
        }

        /// <summary>
        /// Falls back to a fixed file name inside the default export folder.
        /// </summary>
        private string GetDefaultFilePath()
        {
            return Path.Combine(GetDefaultDirectoryPath(), "drawingsExport.txt");
        }

        /// <summary>
        /// Uses a "commacdm" folder under the model path; CreateDirectory does nothing when it
        /// already exists. It needs _model set, which Initialize ensures.
        /// </summary>
        private string GetDefaultDirectoryPath()
        {
            string directory = Path.Combine(_model.GetInfo().ModelPath, "commacdm");
            Directory.CreateDirectory(directory);
            return directory;
        }

        /// <summary>
        /// Orders drawings by their Tekla mark so the output order does not depend on selection
        /// order.
        /// </summary>
        private StringBuilder GetStringBuilder(ExportItemRepresentationType type)
        {
            var toExport = new StringBuilder();

            foreach (Drawing drawing in _drawings.OrderBy(r => r.TeklaDrawing.Mark)
                .ToList())
            {
                if (type == ExportItemRepresentationType.Complete)
                {
                    toExport.Append(drawing.GetCompleteExportedString());
                }
                else
                {
                    toExport.Append(drawing.GetShortExportedString());
                }
            }

            return toExport;
        }

        /// <summary>
        /// Each line is formatted from a header that already ends in " :", so the localized "Phase"
        /// text gives "Phase : :  " followed by the name. The date uses DateTime.Now in the current
        /// culture, followed by a period.
        /// </summary>
        private StringBuilder GetInfoAboutExport()
        {
            var r = new StringBuilder();

            Phase currentPhase = GetPhase();

            string projNumberHeader = _CSLocalization.GetText("Project_Number");
            string phaseNumberHeader = _CSLocalization.GetText("Phase_Number");
            string phaseHeader = _CSLocalization.GetText("Phase");
            string dateHeader = _CSLocalization.GetText("Date");

            string projNumber = string.Format("{0} :  {1}", projNumberHeader + " "
                                                            + ":",
                _model.GetProjectInfo()
                    .ProjectNumber);
            string phaseNumber = string.Format("{0} :  {1}", phaseNumberHeader + " "
                                                             + ":", currentPhase.PhaseNumber);
            string phase = string.Format("{0} :  {1}", phaseHeader + " "
                                                        + ":", currentPhase.PhaseName);
            string today = string.Format("{0}.", DateTime.Now);
            string date = string.Format("{0} :  {1}", dateHeader + " "
                                                      + ":", today);

            r.AppendLine(projNumber);
            r.AppendLine(phaseNumber);
            r.AppendLine(phase);
            r.AppendLine(date);

            return r;
        }

        /// <summary>
        /// An enum value outside both cases leaves r empty, so only the trailing blank line is
        /// returned.
        /// </summary>
        private StringBuilder GetHeaderRows(ExportItemRepresentationType type)
        {
            var r = new StringBuilder();

            switch (type)
            {
                case ExportItemRepresentationType.Complete:
                    r = GetCompleteHeaderRows();
                    break;

                case ExportItemRepresentationType.Short:
                    r = GetShortHeaderRows();
                    break;
            }
            return r.AppendLine();
        }

        /// <summary>
        /// Lays the four columns side by side with no separators; only the length column is
        /// right-aligned.
        /// </summary>
        private StringBuilder GetCompleteHeaderRows()
        {
            var header = new StringBuilder();

            int prefixWidth;
            int partNumberWidth;
            int lengthsWidth;
            int warningsWidth;

            ExportItemsWidths.TryGetValue(ExportItemType.Prefix, out prefixWidth);
            ExportItemsWidths.TryGetValue(ExportItemType.PartNumber, out partNumberWidth);
            ExportItemsWidths.TryGetValue(ExportItemType.Length, out lengthsWidth);
            ExportItemsWidths.TryGetValue(ExportItemType.Warning, out warningsWidth);

            string prefix = ConstructAlignedString(0, TextAlignType.Left, prefixWidth);
            string partNumber = ConstructAlignedString(1, TextAlignType.Left, partNumberWidth);
            string menberLength = ConstructAlignedString(2, TextAlignType.Right, lengthsWidth);
            string warnings = ConstructAlignedString(3, TextAlignType.Left, warningsWidth);

            string mainFormattingRow = prefix + partNumber + menberLength + warnings;

            string prefixHeader = _CSLocalization.GetText("Prefix");
            string mark = _CSLocalization.GetText("Part_number");
            string size = _CSLocalization.GetText("Length");
            string warning = _CSLocalization.GetText("Warnings");

            // The dash row matches the summed column widths, 108 characters with the default
            // widths.
            int lengthOfTheRows = prefixWidth + partNumberWidth + lengthsWidth + warningsWidth;

            // The localized column titles fill format items 0 to 3 in the same order as the data
            // columns.
            header.AppendLine(string.Format(mainFormattingRow, prefixHeader, mark, size, warning));
            header.AppendLine(new string(ColumnsMinorSeparator, lengthOfTheRows));

            return header;
        }

        /// <summary>
        /// Builds a prefix column and a right-aligned length column, framed by separators.
        /// </summary>
        private StringBuilder GetShortHeaderRows()
        {
            var header = new StringBuilder();

            int prefixWidth;
            int lengthsWidth;

            bool prefixWidthHasBeenFound = ExportItemsWidths.TryGetValue(ExportItemType.Prefix, out prefixWidth);
            ExportItemsWidths.TryGetValue(ExportItemType.Length, out lengthsWidth);

            string prefix = ConstructAlignedString(0, TextAlignType.Left, prefixWidth);
            string length = ConstructAlignedString(1, TextAlignType.Right, lengthsWidth);

            // With the default widths the row is "{0,-20}|{1,8}   |", so each title is padded to
            // its column.
            string mainFormattingRow = prefix + ColumnSeparator + length + ColumnGap + ColumnSeparator;

            string prefixHeader = _CSLocalization.GetText("Prefix");
            string size = _CSLocalization.GetText("Length");

            int lengthOfTheRows = prefixWidth + lengthsWidth;

            header.AppendLine(string.Format(mainFormattingRow, prefixHeader, size));
            // Counts the gap and both separators as well: 20 + 8 + 3 + 2 = 33 dashes with the
            // default values.
            header.AppendLine(new string(ColumnsMinorSeparator, lengthOfTheRows + ColumnGap.Length + 2 * ColumnSeparator.Length));

            return header;
        }

        /// <summary>
        /// Selects the body text in the same representation as the header so the columns line up.
        /// </summary>
        private StringBuilder GetExportedString(ExportItemRepresentationType type)
        {
            var toExport = new StringBuilder();

            switch (type)
            {
                case ExportItemRepresentationType.Complete:
                    toExport.Append(GetCompleteExportedString());
                    break;

                case ExportItemRepresentationType.Short:
                    toExport.Append(GetShortExportedString());
                    break;
            }

            return toExport;
        }

        /// <summary>
        /// Runs from the constructor, so the lists start empty and a Model and DrawingHandler exist
        /// before Export. TeklaDrawings has just been created there, so Prefixes is cleared as
        /// well.
        /// </summary>
        private void Initialize()
        {
            if (TeklaDrawings != null)
            {
                TeklaDrawings.Clear();
                Prefixes.Clear();
            }
            _drawings.Clear();

            _model = new Model();
            _drawingHandler = new DrawingHandler();
        }

        /// <summary>
        /// Each wrapper receives a copy of every parsed prefix in its dimensionPrefixes, so all
        /// drawings are filtered by the same set.
        /// </summary>
        private void CreateListOfDrawings()
        {
            foreach (Tekla.Structures.Drawing.Drawing drawingInProcess in TeklaDrawings)
            {
                var dr = new Drawing(_CSLocalization)
                {
                    TeklaDrawing = drawingInProcess
                };
                dr.dimensionPrefixes.AddRange(Prefixes);

                _drawings.Add(dr);
            }
        }

        /// <summary>
        /// An open drawing takes priority: when one is active, only it is exported and the
        /// selection in the drawing list is ignored. Otherwise every selected drawing is added in
        /// enumerator order.
        /// </summary>
        private void FindModelAndDrawingHandler()
        {
            DrawingHandler drawingHandler = _drawingHandler;
            if (drawingHandler != null)
            {
                Tekla.Structures.Drawing.Drawing activeDrawing = _drawingHandler.GetActiveDrawing();
                Tekla.Structures.Drawing.Drawing d = activeDrawing;
                if (d != null)
                {
                    TeklaDrawings.Add(d);

                    return;
                }
                DrawingEnumerator selected = _drawingHandler.GetDrawingSelector()
                    .GetSelected();
                while (selected.MoveNext())
                {
                    TeklaDrawings.Add(selected.Current);
                }
            }
        }

        /// <summary>
        /// Both lists must hold items, since dimensions are collected per drawing and matched
        /// against the prefixes.
        /// </summary>
        private bool CheckIfListOfDrawingsAndPrefixesAreNotEmpty()
        {
            return (TeklaDrawings != null && TeklaDrawings.Count > 0)
                   &&
                   (Prefixes != null && Prefixes.Count > 0);
        }

        /// <summary>
        /// Splits the prefixes from the dialog, separated by "/" (as the dialog joins its boxes) or
        /// ";", skipping empty entries and trimming spaces; e.g. "B/ C;;" gives "B" and "C".
        /// Whitespace-only entries still survive as empty strings after trimming.
        /// </summary>
        private void GetPrefixes()
        {
            // Without dialog data or prefix text Prefixes stays empty, and the emptiness check
            // then stops the export.
            if (_dialogData != null)
            {
                if (!string.IsNullOrEmpty(_dialogData.Prefixes))
                {
                    string[] prefixes = _dialogData.Prefixes.Split(new[] {';', '/'}, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string pref in prefixes)
                    {
                        Prefixes.Add(pref.Trim());
                    }
                }
            }
        }

        /// <summary>
        /// The wrappers have to be built first; each then gathers its own dimensions for the later
        /// string building.
        /// </summary>
        private void CollectDrawingsInformation()
        {
            CreateListOfDrawings();
            foreach (Drawing dr in _drawings)
            {
                dr.CollectDimensions();
            }
        }
    }
}
