using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BranoTec;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Tekla.Structures.Dialog.UIControls;
using Tekla.Structures.Model;
using Xunit;

namespace Scientific.Tests.BranoTec
{
    /// <summary>
    /// The saw report dialog behind the licence check of Program.Main, on a model of a beam along X
    /// with a hole (class "[15133]", the saw cut class of the string table placeholders), a beam
    /// along Y with its end mitred at 45 degrees ("[15126]", hole cuts), a short beam, a beam of
    /// another class and a plate ("[15126]"). The column states come from the dialog's settings
    /// file.
    /// </summary>
    [Collection("Tekla model")]
    public class SawReportTests
    {
        private const string Parts = "<Model><Objects>"
            + "<Beam id='1' profile='HEA200' class='[15133]' partPrefix='B' partStart='1'><Point x='0' y='0' z='0'/><Point x='6000' y='0' z='0'/></Beam>"
            + "<BooleanPart id='2' father='1' type='BOOLEAN_CUT'><Beam id='20' profile='D30'><Point x='3000' y='0' z='-200'/><Point x='3000' y='0' z='200'/></Beam></BooleanPart>"
            + "<Beam id='3' profile='IPE200' class='[15126]' partPrefix='B' partStart='2'><Point x='1000' y='0' z='0'/><Point x='1000' y='4000' z='0'/></Beam>"
            + "<BooleanPart id='7' father='3' type='BOOLEAN_CUT'><ContourPlate id='21' profile='PL400'><Point x='900' y='3850' z='0'/><Point x='1100' y='4050' z='0'/><Point x='900' y='4050' z='0'/></ContourPlate></BooleanPart>"
            + "<Beam id='4' profile='HEA200' class='[15133]' partPrefix='B' partStart='3'><Point x='0' y='2000' z='0'/><Point x='500' y='2000' z='0'/></Beam>"
            + "<Beam id='5' profile='HEA200' class='3' partPrefix='B' partStart='4'><Point x='0' y='3000' z='0'/><Point x='8000' y='3000' z='0'/></Beam>"
            + "<ContourPlate id='6' profile='PL20' class='[15126]' partPrefix='P' partStart='1'><Point x='0' y='5000' z='0'/><Point x='1200' y='5000' z='0'/><Point x='1200' y='5400' z='0'/><Point x='0' y='5400' z='0'/></ContourPlate>"
            + "</Objects></Model>";

        /// <summary>The column boxes in the order of the dialog's lists.</summary>
        private static readonly string[] ColumnBoxes =
        {
            "amountBox", "assemblyPosBox", "crossSectionImagesBox", "hasCutsBox", "hasHolesBox", "lengthFormatBox",
            "lengthNettoSumBox", "lengthGrossBox", "lengthGrossSumBox", "dateBox", "finishBox", "angleFormatBox",
            "countFormatBox", "faceAreaNettoBox", "faceAreaNettoSumBox", "countTextBox", "areaTextBox", "projectBox",
            "heightTextBox", "notesTextBox", "volumeSumBox", "revisionBox", "lengthTextBox", "nameBox",
            "classAttributeBox", "anglesBox", "authorBox", "lengthTotalBox", "quantityBox", "viewFrontStartBox",
            "lengthBox", "profileBox", "nameBox2", "positionBox", "ordinalBox", "filterTextBox",
        };

        /// <summary>
        /// Opens the model with the dialog's settings: every column available, those named
        /// selected in that order, and the further settings given.
        /// </summary>
        private static string OpenModel(string[] selected, params string[] settings)
        {
            string folder = Path.Combine(Path.GetTempPath(), "branotec-" + Guid.NewGuid());
            Directory.CreateDirectory(Path.Combine(folder, "attributes"));
            File.WriteAllText(Path.Combine(folder, "model.xml"), Parts);
            var lines = ColumnBoxes.Select((box, i) => Array.IndexOf(selected, box) < 0
                ? box + "=F;F;" + i.ToString("D2") + ";00;"
                : box + "=T;F;" + i.ToString("D2") + ";" + Array.IndexOf(selected, box).ToString("D2") + ";");
            File.WriteAllLines(Path.Combine(folder, "attributes", "Form1.dat"), lines.Concat(settings));
            Environment.SetEnvironmentVariable("TEKLA_MODEL", folder);
            ModelStore.Reset();
            return folder;
        }

        private static Form1 ShowDialog()
        {
            var form = new Form1();
            form.Show();
            Application.DoEvents();
            return form;
        }

        private static T Get<T>(Form1 form, string field)
        {
            return (T)typeof(Form1).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static object Call(object target, string method, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        private static string[] Names(ListBox box)
        {
            return box.Items.Cast<ListItem>().Select(item => item.translatedName).ToArray();
        }

        /// <summary>
        /// Clicks Export and lets the export thread run to its end; one that waits on a message
        /// after a minute is stopped.
        /// </summary>
        private static void Export(Form1 form)
        {
            Get<Button>(form, "exportButton").PerformClick();
            var thread = Get<Thread>(form, "exportThread");
            var end = DateTime.Now.AddMinutes(1);
            while (thread.IsAlive && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            if (thread.IsAlive)
            {
                thread.Abort();
                Assert.Fail("The export did not end: " + Get<Label>(form, "progressLabel").Text);
            }
            Application.DoEvents();
        }

        private static void SortBy(Form1 form, ListItem.ItemType type, bool descending)
        {
            // The basic row for beams, the criterium row when plates are exported.
            var combo = form.FirstCriterium;
            combo.SelectedIndex = combo.Items.Cast<ListItem>().ToList().FindIndex(item => item.type == type);
            Get<ComboBox>(form, "boltCombo").SelectedIndex = descending ? 1 : 0;
        }

        [Fact]
        public void DialogListsTheColumnsMovesOneAndBackAndTakesASortCriterion()
        {
            OpenModel(new[] { "angleFormatBox", "countFormatBox", "lengthFormatBox" });
            using (var form = ShowDialog())
            {
                var available = Get<ListBox>(form, "availableListBox");
                var selected = Get<ListBox>(form, "selectedListBox");
                Assert.Equal(new[] { "PART_POS", "PROFILE", "LENGTH_NETTO" }, Names(selected));
                // Every other column, named by its own key, and the user-defined entry.
                Assert.Equal(33, available.Items.Count);
                Assert.All(available.Items.Cast<ListItem>().Where(item => !item.userDefined), item => Assert.Equal(item.type.ToString(), item.translatedName));

                available.SelectedIndex = Names(available).ToList().IndexOf("NAME");
                Get<Button>(form, "addButton").PerformClick();
                Assert.Equal(new[] { "PART_POS", "PROFILE", "LENGTH_NETTO", "NAME" }, Names(selected));
                Assert.Equal("T;F;23;03;", Get<TextBox>(form, "nameBox").Text);
                Assert.DoesNotContain("NAME", Names(available));

                selected.SelectedIndex = 1;
                Get<Button>(form, "removeButton").PerformClick();
                Assert.Equal(new[] { "PART_POS", "LENGTH_NETTO", "NAME" }, Names(selected));
                Assert.Contains("PROFILE", Names(available));
                // The positions close up behind the removed column.
                Assert.Equal("T;F;23;02;", Get<TextBox>(form, "nameBox").Text);

                SortBy(form, ListItem.ItemType.WEIGHT, true);
                var order = (List<ListItem>)Call(form, "GetSelectedItems");
                Assert.Equal(ListItem.ItemType.WEIGHT, order.Single().type);
                Assert.False(order.Single().ascending);
            }
        }

        /// <summary>
        /// The reset runs until its first default from the string table, which as a placeholder is
        /// no number for the decimals box.
        /// </summary>
        [Fact]
        public void ResetSetsTheChoicesBackUntilThePlaceholderDecimals()
        {
            string folder = OpenModel(new string[0], "groupingCombo=2", "fontSizeNumeric=12", "outputPathBox=/elsewhere/out.xls");
            using (var form = ShowDialog())
            {
                Assert.Equal(2, Get<ComboBox>(form, "groupingCombo").SelectedIndex);

                Assert.Throws<FormatException>(() => Call(form, "OnReset", null, EventArgs.Empty));

                Assert.Equal(0, Get<ComboBox>(form, "groupingCombo").SelectedIndex);
                Assert.Equal(30, Get<NumericUpDown>(form, "fontSizeNumeric").Value);
                Assert.Equal(Path.Combine(folder, "[4218]", "ExcelMakroOrange4.xls"), Get<TextBox>(form, "outputPathBox").Text);

                // The first pick of the page format makes that format's path.
                Get<ComboBox>(form, "formatCombo").SelectedIndex = 1;
                Call(form, "OnExportTypeChanged", null, EventArgs.Empty);
                Assert.Equal(Path.Combine(folder, "[4218]", "ExcelMakroOrangeWithLogo.xls"), Get<TextBox>(form, "outputPathBox").Text);
            }
        }

        [Fact]
        public void WorkbookHoldsOneRowPerKeptPartInTheChosenColumnsAndOrder()
        {
            string folder = OpenModel(new[] { "angleFormatBox", "countFormatBox", "lengthFormatBox", "lengthTextBox", "hasHolesBox" },
                "includeWeightCheck=True", "scaleFactorBox=1000", "weightNumeric=1", "showTotalsCheck=True", "customPrefixBox=Anna");
            string file = Path.Combine(folder, "saw.xls");
            using (var form = ShowDialog())
            {
                Get<TextBox>(form, "outputPathBox").Text = file;
                SortBy(form, ListItem.ItemType.LENGTH_NETTO, false);
                Export(form);
            }

            IWorkbook book;
            using (var stream = File.OpenRead(file))
            {
                book = new HSSFWorkbook(stream);
            }
            var sheet = book.GetSheetAt(0);
            Func<int, object[]> row = r => Enumerable.Range(0, 5).Select(c => sheet.GetRow(r).GetCell(c)).Select(cell => cell.CellType == CellType.Numeric ? (object)cell.NumericCellValue : cell.StringCellValue).ToArray();
            Assert.Equal(new object[] { "PART_POS", "PROFILE", "LENGTH_NETTO", "WEIGHT_SUM", "HAS_HOLES" }, row(0));
            // The beam along Y first (4000 mm), then the beam with the hole; the short beam, the
            // beam of another class and the plate are left out. The weights are those of the
            // bodies less the mitre and the hole.
            Assert.Equal(new object[] { "B2", "IPE200", 4000.0, 84.5, 0.0 }, row(1));
            Assert.Equal(new object[] { "B1", "HEA200", 6000.0, 240.1, 1.0 }, row(2));
            Assert.Equal(new object[] { "Total", "", "", 324.6, "" }, row(3));
            Assert.Null(sheet.GetRow(4));
            Assert.Equal("Anna", ((HSSFWorkbook)book).SummaryInformation.Author);
        }

        /// <summary>
        /// Sort criteria saved with a set come back when the set is loaded after a restart, and
        /// the export is sorted by them: by profile, then by length (the short HEA200 beam first).
        /// </summary>
        [Fact]
        public void SavedSetKeepsTheSortCriteria()
        {
            string folder = OpenModel(new[] { "angleFormatBox", "countFormatBox", "lengthFormatBox" });
            string file = Path.Combine(folder, "saw.xls");
            Func<Form1, SaveLoad> bar = form => Get<SaveLoad>(form, "saveLoadControl");
            using (var form = ShowDialog())
            {
                SortBy(form, ListItem.ItemType.PROFILE, false);
                form.SecondCriterium.SelectedIndex = form.SecondCriterium.Items.Cast<ListItem>().ToList().FindIndex(item => item.type == ListItem.ItemType.LENGTH_NETTO);
                bar(form).SaveAsText = "cut";
                bar(form).Controls.OfType<Button>().Single(b => b.Text == "Save as").PerformClick();
            }
            using (var form = ShowDialog())
            {
                Assert.Equal(0, form.FirstCriteriumIndex);
                bar(form).Controls.OfType<ComboBox>().Single().Text = "cut";
                bar(form).Controls.OfType<Button>().Single(b => b.Text == "Load").PerformClick();
                Assert.Equal(ListItem.ItemType.PROFILE, form.FirstCriteriumItem.type);
                Assert.Equal(ListItem.ItemType.LENGTH_NETTO, form.SecondCriteriumItem.type);
                Get<TextBox>(form, "outputPathBox").Text = file;
                Export(form);
            }
            using (var stream = File.OpenRead(file))
            {
                var sheet = new HSSFWorkbook(stream).GetSheetAt(0);
                Assert.Equal(new[] { "B3", "B1", "B2" }, new[] { 1, 2, 3 }.Select(r => sheet.GetRow(r).GetCell(0).StringCellValue));
            }
        }

        [Fact]
        public void HtmlPageListsBeamsAndPlatesWithTheirSectionPictures()
        {
            string folder = OpenModel(new[] { "angleFormatBox", "crossSectionImagesBox", "anglesBox" },
                "formatCombo=1", "exportPlatesCheck=True", "groupingCombo=2");
            string page;
            using (var form = ShowDialog())
            {
                SortBy(form, ListItem.ItemType.PART_POS, true);
                Export(form);
                page = File.ReadAllText(Get<TextBox>(form, "outputPathBox").Text);
            }

            // Parts without holes only, by position descending: the plate, the beams B3, B2; the
            // end angles against a square cut.
            string pictures = Path.Combine(folder, "[4218]");
            Assert.Contains("<tr><th>PART_POS</th><th>CROSS_SECTION_IMAGES</th><th>ANGLES</th></tr>", page);
            int plate = page.IndexOf("<td>P1</td><td><img src=\"6_CROSS_SECTION_IMAGES.png\"></td><td>0 / 0</td>");
            int shortBeam = page.IndexOf("<td>B3</td><td><img src=\"4_CROSS_SECTION_IMAGES.png\"></td><td>0 / 0</td>");
            int beamAlongY = page.IndexOf("<td>B2</td><td><img src=\"3_CROSS_SECTION_IMAGES.png\"></td><td>0 / 45</td>");
            Assert.True(plate > 0 && shortBeam > plate && beamAlongY > shortBeam, page);
            Assert.DoesNotContain("<td>B1</td>", page);
            Assert.Equal(3, page.Split(new[] { "<img" }, StringSplitOptions.None).Length - 1);
            Assert.All(new[] { 3, 4, 6 }, id => Assert.True(new FileInfo(Path.Combine(pictures, id + "_CROSS_SECTION_IMAGES.png")).Length > 0));
        }

        /// <summary>
        /// ReportEngine as the export thread runs it: the class flags, the hole filter modes and
        /// the minimum length along the part (the beam along Y is 4000 mm long, not its width).
        /// </summary>
        [Fact]
        public void EngineKeepsPartsByClassFlagHoleModeAndLength()
        {
            OpenModel(new string[0]);
            Type engineType = typeof(Form1).Assembly.GetType("ReportEngine");
            Action<string, object> set = (name, value) => engineType.GetProperty(name).SetValue(null, value);
            Func<bool, string[]> kept = plates =>
            {
                object engine = Activator.CreateInstance(engineType, new object[] { null });
                Call(engine, "Execute", "", "", plates, true, true);
                return ((IEnumerable)engineType.GetProperty("SelectedBeams").GetValue(null)).Cast<BeamParameters>().Select(b => b.properties.partPos).ToArray();
            };
            foreach (var flag in new[] { "IncludeSawCuts", "IncludeHoleCuts", "IncludeMiterCuts", "IncludeNotchCuts" })
                set(flag, true);
            set("HoleFilterMode", 0);
            set("CheckMinimumLength", true);
            set("MinimumLength", 1000.0);

            Assert.Equal(new[] { "B1", "B2" }, kept(false));
            Assert.Equal(new[] { "B1", "B2", "P1" }, kept(true));
            set("HoleFilterMode", 1);
            Assert.Equal(new[] { "B1" }, kept(true));
            set("HoleFilterMode", 2);
            Assert.Equal(new[] { "B2", "P1" }, kept(true));
            set("HoleFilterMode", 3);
            Assert.Empty(kept(true));

            set("HoleFilterMode", 0);
            set("IncludeHoleCuts", false);
            Assert.Equal(new[] { "B1" }, kept(true));
            set("CheckMinimumLength", false);
            Assert.Equal(new[] { "B1", "B3" }, kept(true));
        }
    }
}
