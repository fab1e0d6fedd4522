/*
 * Writes a model folder with two numbered parts, phases, project info and drawings, runs
 * ExportManager with dialog data and compares the exported text line by line. OpenModel builds the
 * folder and resets the model store. Drawing wraps objects in a drawing flagged active, selected
 * or listed. Export reads the written file back as UTF-16. The last test drives MainDialog itself
 * and answers its save-file dialog from a timer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CS_Export_Drawing_Part_Dimensions_ML097;
using Tekla.Structures.Model;
using Xunit;

namespace Scientific.Tests.ExportDrawingPartDimensions
{
    /// <summary>
    /// A column (part P12 of assembly C3) and a beam (P7 of B4) in a drawing view with a text;
    /// phase 2 "Steel frame" is current.
    /// </summary>
    [Collection("Tekla model")]
    public class ExportDrawingPartDimensionsTests
    {
        /// <summary>
        /// Drawings refer to these beams by id, and the export prints their part marks, such as P12
        /// for id 1.
        /// </summary>
        private const string Parts = "<Objects>"
            + "<Beam id='1' profile='HEA200' partPrefix='P' partNumber='12' assemblyPrefix='C' assemblyNumber='3'><Point x='0' y='0' z='0'/><Point x='0' y='0' z='3000'/></Beam>"
            + "<Beam id='2' profile='IPE300' partPrefix='P' partNumber='7' assemblyPrefix='B' assemblyNumber='4'><Point x='0' y='0' z='3000'/><Point x='6000' y='0' z='3000'/></Beam>"
            + "</Objects><Phases><Phase number='1' name='Foundations'/><Phase number='2' name='Steel frame' current='true'/></Phases>"
            + "<ProjectInfo number='2024-117'/>";

        // The height of the column (postfix " mm"), the length of the beam, and the whole frame width without a prefix.
        private const string Dimensions = "<Object id='1'/><Object id='2'/><Text id='20' point='0 0 0' text='note'/>"
            + "<StraightDimension id='110' start='0 0 0' end='0 3000 0' up='-1 0 0' prefix='H=' postfix=' mm' related='1'/>"
            + "<StraightDimension id='111' start='0 3000 0' end='6000 3150 0' up='0 1 0' prefix='L=' related='2'/>"
            + "<StraightDimension id='112' start='0 0 0' end='6000 0 0' up='0 -1 0' related='1 2'/>";

        private static string Drawing(int id, string mark, string flag, string objects)
        {
            // The flag attribute marks a drawing as active, selected or only listed; the view id
            // is the drawing id plus one.
            return $"<Drawing id='{id}' mark='{mark}' {flag}='true'><View id='{id + 1}' origin='0 0 0' axisX='1 0 0' axisY='0 0 1'>{objects}</View></Drawing>";
        }

        /// <summary>Opens a model folder (with its commacdm folder) holding the parts and the drawings.</summary>
        private static string OpenModel(params string[] drawings)
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // Creating commacdm up front gives the emptiness checks a folder to list.
            Directory.CreateDirectory(Path.Combine(folder, "commacdm"));
            File.WriteAllText(Path.Combine(folder, "model.xml"), "<Model>" + Parts + "<Drawings>" + string.Concat(drawings) + "</Drawings></Model>");
            Environment.SetEnvironmentVariable("TEKLA_MODEL", folder);
            ModelStore.Reset();
            return folder;
        }

        /// <summary>Exports as the dialog's worker does and gives the lines of the file, without trailing blanks.</summary>
        private static string[] Export(string prefixes, string file, ExportManager.ExportItemRepresentationType type, string written)
        {
            var localization = new pelnovel.CSLocalization("Export_Drawing_Part_Dimensions.Localization.Resource");
            new ExportManager(new DialogData(prefixes, file), localization).Export(type);
            // The file is read as UTF-16 (Encoding.Unicode). The path written to can differ from
            // the name given when a bare name is redirected.
            return File.ReadAllLines(written, Encoding.Unicode).Select(line => line.TrimEnd()).ToArray();
        }

        [Fact]
        public void CompleteExportListsTheDimensionsWithChosenPrefixesOfTheActiveDrawing()
        {
            string file = Path.Combine(OpenModel(Drawing(100, "[A.1]", "active", Dimensions)), "dims.txt");

            // Prefixes are separated by slashes; the trailing slash adds nothing to the output.
            string[] lines = Export("H=/L=/", file, ExportManager.ExportItemRepresentationType.Complete, file);

            Assert.Equal(new[] { "Project_Number : :  2024-117", "Phase_Number : :  2", "Phase : :  Steel frame" }, lines.Take(3));
            // The date changes from run to run, so only its start is checked.
            Assert.StartsWith("Date : :  ", lines[3]);
            // The prefix is padded to 20 columns, followed by the part mark and a right-aligned
            // length. Dimension 112 is absent because it has no chosen prefix.
            Assert.Equal(new[]
            {
                "", "",
                "Prefix              Part_number           LengthWarnings",
                new string('-', 108),
                "",
                "[A.1]",
                "",
                "H=                  P12                     3000InfoCodeDescriptionSheduledForExport",
                "L=                  P7                      6000InfoCodeDescriptionSheduledForExport",
                "",
            }, lines.Skip(4));
        }

        [Fact]
        public void ShortExportToANameWithoutFolderGoesToTheCommacdmFolderAsText()
        {
            string folder = OpenModel(Drawing(100, "[A.1]", "active", Dimensions));
            // The folder is made when it is missing.
            Directory.Delete(Path.Combine(folder, "commacdm"));

            // Given "L=/H=", the rows still come H= then L=, following the dimensions rather than
            // the prefix order. A bare name lands in commacdm with ".txt" added.
            string[] lines = Export("L=/H=", "dims", ExportManager.ExportItemRepresentationType.Short, Path.Combine(folder, "commacdm", "dims.txt"));

            // The short format keeps only the prefix and the length, with a 33-dash rule and no
            // info codes.
            Assert.Equal(new[]
            {
                "", "",
                "Prefix              |  Length   |",
                new string('-', 33),
                "",
                "[A.1]                :",
                "H=                  |    3000   |",
                "L=                  |    6000   |",
            }, lines.Skip(4));
        }

        // A dimension on a part and a text is marked as related to a non-part; one on two
        // different parts lists both marks and no warning.
        [Fact]
        public void DimensionsOnANonPartOrOnSeveralPartsGetTheirInfoCodes()
        {
            string file = Path.Combine(OpenModel(Drawing(100, "[A.1]", "active", "<Object id='1'/><Object id='2'/><Text id='20' point='0 0 0' text='note'/>"
                + "<StraightDimension id='110' start='0 0 0' end='0 3000 0' prefix='H=' related='1 20'/>"
                + "<StraightDimension id='111' start='0 0 0' end='6000 0 0' prefix='W=' related='1 2'/>")), "dims.txt");

            string[] lines = Export("H=/W=", file, ExportManager.ExportItemRepresentationType.Complete, file);

            // The text object's type name appears in parentheses after the info code.
            Assert.Equal("H=                  P12                     3000InfoCodeDescriptionObjectNotPart (Text, )", lines[11]);
            // Both parts' marks are joined by a comma, and no info code follows.
            Assert.Equal("W=                  P12, P7                 6000", lines[12]);
        }

        // Without an active drawing the selected ones are exported, ordered by mark.
        [Fact]
        public void SelectedDrawingsAreExportedByMarkWhenNoneIsActive()
        {
            // C.3 is only listed, so it is left out. A.1 comes before B.2 although B.2 is written
            // first.
            string file = Path.Combine(OpenModel(Drawing(200, "[B.2]", "selected", Dimensions), Drawing(100, "[A.1]", "selected", Dimensions), Drawing(300, "[C.3]", "listed", Dimensions)), "dims.txt");

            string[] lines = Export("L=", file, ExportManager.ExportItemRepresentationType.Short, file);

            // Skip(9) passes the four header lines plus two blanks, the column headings, the rule
            // and one more blank.
            Assert.Equal(new[] { "[A.1]                :", "L=                  |    6000   |", "[B.2]                :", "L=                  |    6000   |" }, lines.Skip(9));
        }

        [Fact]
        public void NothingIsWrittenWithoutPrefixesOrWithoutDrawings()
        {
            var localization = new pelnovel.CSLocalization("Export_Drawing_Part_Dimensions.Localization.Resource");
            string folder = OpenModel(Drawing(100, "[A.1]", "active", Dimensions));
            // With no prefixes nothing is written, and commacdm stays empty.
            new ExportManager(new DialogData("", "empty"), localization).Export(ExportManager.ExportItemRepresentationType.Complete);
            Assert.Empty(Directory.GetFiles(Path.Combine(folder, "commacdm")));

            folder = OpenModel(Drawing(100, "[A.1]", "listed", Dimensions));
            // Only a listed drawing and an empty file name: again nothing is written.
            new ExportManager(new DialogData("H=", ""), localization).Export(ExportManager.ExportItemRepresentationType.Complete);
            Assert.Empty(Directory.GetFiles(Path.Combine(folder, "commacdm")));
        }

        // J2 and J3 on the dialog as Main starts it: "..." opens the save dialog whose file goes
        // into the box; Close closes the dialog.
        [Fact]
        public void PickedFileFillsTheBoxAndCloseClosesTheDialog()
        {
            string folder = OpenModel();
            string picked = Path.Combine(folder, "picked.txt");
            using (var dialog = new MainDialog())
            using (var timer = new Timer { Interval = 200 })
            {
                dialog.Show();
                // The default file name points to export/partdims.xls under the model folder.
                Assert.Equal(Path.Combine(folder, "export", "partdims.xls"), dialog.Controls.Find("tb_ExportFilename", true)[0].Text);

                timer.Tick += (sender, e) =>
                {
                    // Searches the other visible forms for a combo box holding the default name,
                    // which is the open save dialog's file-name box.
                    ComboBox name = Application.OpenForms.Cast<Form>().ToArray().Where(form => form != dialog && form.Visible)
                        .SelectMany(Controls).OfType<ComboBox>().FirstOrDefault(box => box.Text.EndsWith("partdims.xls"));
                    if (name != null)
                    {
                        // Stopping first keeps the tick from running again while the dialog
                        // closes.
                        timer.Stop();
                        name.Text = picked;
                        name.FindForm().AcceptButton.PerformClick();
                    }
                };
                timer.Start();
                ((Button)dialog.Controls.Find("btn_xlsFilename", true)[0]).PerformClick();
                Assert.Equal(picked, dialog.Controls.Find("tb_ExportFilename", true)[0].Text);

                ((Button)dialog.Controls.Find("btn_Close", true)[0]).PerformClick();
                Assert.True(dialog.IsDisposed || !dialog.Visible);
            }
        }

        private static IEnumerable<Control> Controls(Control parent)
        {
            // Walks depth-first and yields each control before its children.
            return parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(Controls(child)));
        }
    }
}
