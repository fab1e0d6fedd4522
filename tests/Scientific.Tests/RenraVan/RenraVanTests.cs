/*
 * Drives MainDialog through its private controls, reached by reflection, against a model written
 * as XML into a fresh temp folder that TEKLA_MODEL points at. Each test calls OpenModel before it
 * constructs the dialog, and Create and Click act on that dialog. After a run, Stored reads
 * model.xml back and returns the single view's dimensions, lines or texts as strings for the
 * assertions. Create presses runButton and pumps Windows messages until partTranLabel reads
 * "Finished", so the run's UI updates happen on the test thread.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using RenraVan;
using Tekla.Structures.Model;
using Xunit;

namespace Scientific.Tests.RenraVan
{
    /// <summary>
    /// Slabs (plates 200 thick, name SLAB) selected in the plan view (scale 50) of the open drawing,
    /// with grid lines A (x=-1000), B (x=7000) and 1 (y=-500); the selection filter "standard" takes
    /// the slabs.
    /// </summary>
    [Collection("Tekla model")]
    public class RenraVanTests
    {
        /// <summary>
        /// Grid ids 50 to 52 stay clear of the part ids 1 to 5 used here. The grids sit in the view
        /// beside the selected objects but get no Object entry.
        /// </summary>
        private const string Grids = "<GridLine id='50' start='-1000 -2000 0' end='-1000 10000 0' label='A'/>"
            + "<GridLine id='51' start='7000 -2000 0' end='7000 10000 0' label='B'/>"
            + "<GridLine id='52' start='-3000 -500 0' end='9000 -500 0' label='1'/>";

        /// <summary>
        /// Corners go counter-clockwise from (x, y), so Slab(4, 0, 6000, 5000, 2400) gives
        /// (0,6000), (5000,6000), (5000,8400), (0,8400).
        /// </summary>
        private static string Slab(int id, double x, double y, double length, double width)
        {
            return $"<ContourPlate id='{id}' name='SLAB' profile='PL200'><Point x='{x}' y='{y}' z='0'/><Point x='{x + length}' y='{y}' z='0'/>"
                + $"<Point x='{x + length}' y='{y + width}' z='0'/><Point x='{x}' y='{y + width}' z='0'/></ContourPlate>";
        }

        /// <summary>Opens a model folder with the parts, shown selected in a drawing of the type.</summary>
        private static string OpenModel(string type, params string[] parts)
        {
            // A new GUID folder per call keeps each test's model.xml and saved attribute files
            // apart.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            // Marks ids 1 to parts.Length as selected, which matches only because every caller
            // numbers its parts 1, 2, 3… in order; with no parts the view holds just the grids.
            string objects = string.Concat(Enumerable.Range(1, parts.Length).Select(id => $"<Object id='{id}' selected='true'/>"));
            // The filter keeps parts named SLAB in class 8, so test 1's beam, named BEAM in class
            // 3, passes neither.
            File.WriteAllText(Path.Combine(folder, "model.xml"), "<Model><Objects>" + string.Concat(parts) + "</Objects>"
                + "<Filters><Filter name='standard' names='SLAB' classes='8'/></Filters><Drawings>"
                + $"<Drawing id='100' mark='[G.1]' type='{type}' active='true'><View id='101' scale='50' origin='0 0 0' axisX='1 0 0' axisY='0 1 0'>"
                + objects + Grids + "</View></Drawing></Drawings></Model>");
            // The store is reset after TEKLA_MODEL is switched, and every test creates its dialog
            // only after this returns.
            Environment.SetEnvironmentVariable("TEKLA_MODEL", folder);
            ModelStore.Reset();
            return folder;
        }

        private static T Get<T>(MainDialog dialog, string field)
        {
            // GetField returns null for a misspelt name, so GetValue then throws
            // NullReferenceException; a wrong T throws InvalidCastException.
            return (T)typeof(MainDialog).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
        }

        private static void Select(MainDialog dialog, params (string control, int index)[] choices)
        {
            // Each SelectedIndex set raises SelectedIndexChanged at once, so the choices apply in
            // the order given and later handlers see the earlier selections.
            foreach (var choice in choices)
            {
                ((ListControl)Get<Control>(dialog, choice.control)).SelectedIndex = choice.index;
            }
        }

        /// <summary>Opens the button's tab, as the user does, and presses the button.</summary>
        private static void Click(MainDialog dialog, string name)
        {
            // When the button is not on a tab page, the `as` gives null and the ?. skips the whole
            // call, including the TabPage cast.
            Button button = Get<Button>(dialog, name);
            (button.Parent.Parent as TabControl)?.SelectTab((TabPage)button.Parent);
            // PerformClick only raises Click when the button can be selected, and controls on a
            // hidden tab page cannot; that is why the tab is selected first.
            button.PerformClick();
        }

        private static void PumpWhile(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            // The condition is checked before each pump. After 60 seconds the loop returns
            // quietly, and the caller's next assertion reports the failure.
            while (condition() && watch.Elapsed.TotalSeconds < 60)
            {
                // DoEvents runs queued messages, such as form timer ticks and posted UI updates,
                // on this thread.
                Application.DoEvents();
            }
        }

        /// <summary>Presses Create and lets the dialog work until it reports the end.</summary>
        private static void Create(MainDialog dialog, params (string control, int index)[] choices)
        {
            Select(dialog, choices);
            Click(dialog, "runButton");
            // Ends on the exact label text "Finished"; any other final text keeps pumping until
            // the 60-second limit.
            PumpWhile(() => Get<Label>(dialog, "partTranLabel").Text != "Finished");
        }

        /// <summary>The dimensions ("start > end") and the texts stored in the view.</summary>
        private static string[] Stored(string folder, string kind)
        {
            // Single throws unless the model has exactly one View. Texts give their text attribute
            // and every other kind gives "start > end".
            return XDocument.Load(Path.Combine(folder, "model.xml")).Descendants("View").Single().Elements(kind)
                .Select(e => kind == "Text" ? (string)e.Attribute("text") : (string)e.Attribute("start") + " > " + (string)e.Attribute("end")).ToArray();
        }

        // J1 with the prefix and suffix of the labels set in the editor: the profile and the length.
        [Fact]
        public void CreateDimensionsTheSlabsAgainstTheGridsAndLabelsTheIdenticalOnes()
        {
            // Slabs 1 to 3 are 6000 by 2000 and stacked at y 0, 2000 and 4000; slab 4 is 5000 by
            // 2400 at y 6000.
            string folder = OpenModel("GADrawing", Slab(1, 0, 0, 6000, 2000), Slab(2, 0, 2000, 6000, 2000), Slab(3, 0, 4000, 6000, 2000), Slab(4, 0, 6000, 5000, 2400),
                "<Beam id='5' name='BEAM' class='3' profile='HEA200'><Point x='-500' y='9000' z='0'/><Point x='6000' y='9000' z='0'/></Beam>");
            using (var dialog = new MainDialog())
            {
                dialog.Show();
                // As in the J2 test, partItemsBox item 1 goes to the prefix list and
                // transversalItemsBox item 0 to the suffix list.
                Select(dialog, ("partItemsBox", 1), ("transversalItemsBox", 0));
                Click(dialog, "moveTranDownButton");
                Click(dialog, "removeTranButton");
                // Slab 4's right edge at x 5000 lies 2000 from grid B at 7000. That equals this
                // limit, and the dimension "5000 7200 0 > 7000 7200 0" is still expected below.
                Get<TextBox>(dialog, "gridMaxDistanceBox").Text = "2000";
                // The duplicate-selection test sets this same field to 1.
                Get<TextBox>(dialog, "partLongGroupNumField").Text = "2";

                Create(dialog, ("partDimensionCheck", 1), ("partLongitudinalCheck", 1), ("partTranCheck", 1), ("gridDimensionCheck", 1), ("gridLongitudinalCheck", 1),
                    ("gridTranCheck", 1), ("drawingLengthCheck", 1), ("prefixNumCombo", 1), ("prefixLengthCombo", 1), ("prefixCheck", 0), ("suffixCheck", 0), ("settingCombo", 0));

                // Widths of slabs 1-3, the 4th slab's length and width; the grid distances left
                // after the identical ones are dropped; the beam is not in the filter.
                Assert.Equal(new[]
                {
                    "3000 2000 0 > 3000 0 0", "6000 1000 0 > 7000 1000 0", "0 1000 0 > -1000 1000 0", "3000 0 0 > 3000 -500 0",
                    "3000 4000 0 > 3000 2000 0", "3000 6000 0 > 3000 4000 0", "0 7200 0 > 5000 7200 0", "2500 8400 0 > 2500 6000 0", "5000 7200 0 > 7000 7200 0",
                }, Stored(folder, "StraightDimension"));
                // The set count equals the nine dimensions listed above.
                Assert.Equal(9, Stored(folder, "StraightDimensionSet").Length);
                // The three identical slabs share one label across them: count and length, prefix, suffix.
                Assert.Equal(new[] { "0 0 0 > 6000 6000 0" }, Stored(folder, "Line"));
                Assert.Equal(new[] { "3 6000", "PL200", "6000" }, Stored(folder, "Text"));

                // Pressing activateButton leaves the dialog hidden.
                Click(dialog, "activateButton");
                Assert.False(dialog.Visible);
            }
        }

        // An L-shaped slab: its notch edges (x=3000 up to y=1000, y=1000 from x=3000) get their
        // distances to the grid lines beside them, besides the outer edges'.
        [Fact]
        public void TheNotchEdgesOfASlabGetTheirGridDistances()
        {
            // The notch is cut from the top right: the outline steps in at (3000,0) to (3000,1000)
            // and out to (5000,1000).
            string folder = OpenModel("GADrawing", "<ContourPlate id='1' name='SLAB' profile='PL200'><Point x='0' y='0' z='0'/><Point x='3000' y='0' z='0'/>"
                + "<Point x='3000' y='1000' z='0'/><Point x='5000' y='1000' z='0'/><Point x='5000' y='2000' z='0'/><Point x='0' y='2000' z='0'/></ContourPlate>");
            using (var dialog = new MainDialog())
            {
                dialog.Show();
                // Set to 5000 so the 4000 gap from the notch edge to grid B is within reach.
                Get<TextBox>(dialog, "gridMaxDistanceBox").Text = "5000";
                Create(dialog, ("gridDimensionCheck", 1), ("gridLongitudinalCheck", 1), ("gridTranCheck", 1), ("settingCombo", 0));

                string[] dimensions = Stored(folder, "StraightDimension");
                // Notch edge x 3000, spanning y 0 to 1000, is measured at its middle y 500 to grid
                // B: 7000 − 3000 = 4000.
                Assert.Contains("3000 500 0 > 7000 500 0", dimensions);
                // Notch edge y 1000, spanning x 3000 to 5000, is measured at its middle x 4000 to
                // grid 1 at y −500: 1500.
                Assert.Contains("4000 1000 0 > 4000 -500 0", dimensions);
                // Outer edge x 5000, spanning y 1000 to 2000, is measured at y 1500 to grid B:
                // 2000.
                Assert.Contains("5000 1500 0 > 7000 1500 0", dimensions);
            }
        }

        // Align "combine" joins the lengths of touching slabs into one chain; without the drawing
        // length each span is a line with its own length text.
        [Fact]
        public void CombinedLengthsOfTouchingSlabsGetOneTextPerSpan()
        {
            // The slabs touch at x 4000, so their lengths 4000 and 3000 form one chain from 0 to
            // 7000.
            string folder = OpenModel("CastUnitDrawing", Slab(1, 0, 0, 4000, 2000), Slab(2, 4000, 0, 3000, 2000));
            using (var dialog = new MainDialog())
            {
                dialog.Show();
                Create(dialog, ("partDimensionCheck", 1), ("partLongitudinalCheck", 1), ("gridLineCombo", 1), ("drawingLengthCheck", 0), ("settingCombo", 0));

                // Each span is drawn at y 1000, the middle of the 2000 width.
                Assert.Equal(new[] { "0 1000 0 > 4000 1000 0", "4000 1000 0 > 7000 1000 0" }, Stored(folder, "Line"));
                Assert.Equal(new[] { "4000", "3000" }, Stored(folder, "Text"));
                // No dimension set is stored, only the lines and their texts.
                Assert.Empty(Stored(folder, "StraightDimensionSet"));
            }
        }

        // Twice selected, the slab would make a group of two identical parts and get a label.
        [Fact]
        public void APartSelectedTwiceIsDimensionedOnce()
        {
            string folder = OpenModel("GADrawing", Slab(1, 0, 0, 6000, 2000));
            string file = Path.Combine(folder, "model.xml");
            // The Object entry is doubled by rewriting model.xml before the dialog exists.
            File.WriteAllText(file, File.ReadAllText(file).Replace("<Object id='1' selected='true'/>", "<Object id='1' selected='true'/><Object id='1' selected='true'/>"));
            using (var dialog = new MainDialog())
            {
                dialog.Show();
                // A threshold of 1 means the doubled entry would count as a group if the part were
                // not deduplicated.
                Get<TextBox>(dialog, "partLongGroupNumField").Text = "1";
                Create(dialog, ("partDimensionCheck", 1), ("partLongitudinalCheck", 1), ("drawingLengthCheck", 1), ("settingCombo", 0));

                // One length dimension at y 1000 shows that the slab was taken once.
                Assert.Equal(new[] { "0 1000 0 > 6000 1000 0" }, Stored(folder, "StraightDimension"));
                Assert.Empty(Stored(folder, "Line"));
            }
        }

        /// <summary>
        /// Two cases: a plain "Drawing" type, and an AssemblyDrawing where neither the longitudinal
        /// nor the transversal check is set.
        /// </summary>
        [Fact]
        public void NothingIsDimensionedInAnotherDrawingOrWithoutADirection()
        {
            var output = new StringWriter();
            TextWriter console = Console.Out;
            // Console output is captured to look for "NoGaDrawing" and is restored in finally,
            // even when an assertion fails.
            Console.SetOut(output);
            try
            {
                string folder = OpenModel("Drawing", Slab(1, 0, 0, 6000, 2000));
                using (var dialog = new MainDialog())
                {
                    dialog.Show();
                    Create(dialog, ("partDimensionCheck", 1), ("partLongitudinalCheck", 1), ("settingCombo", 0));
                    Assert.Empty(Stored(folder, "StraightDimension"));
                    Assert.Contains("NoGaDrawing", output.ToString());
                }

                folder = OpenModel("AssemblyDrawing", Slab(1, 0, 0, 6000, 2000));
                using (var dialog = new MainDialog())
                {
                    dialog.Show();
                    Create(dialog, ("partDimensionCheck", 1), ("gridDimensionCheck", 1), ("settingCombo", 0));
                    Assert.Empty(Stored(folder, "StraightDimension"));
                    Assert.Empty(Stored(folder, "Line"));
                }
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        // J2: type 1 (prefix) from partItemsBox, with a text asked for in its dialog, moved and
        // removed; type 2 (suffix) from transversalItemsBox.
        [Fact]
        public void PrefixAndSuffixItemsAreEditedAsCodeTexts()
        {
            OpenModel("GADrawing");
            using (var dialog = new MainDialog())
            using (var timer = new Timer { Interval = 100 })
            {
                dialog.Show();
                TextBox prefix = Get<TextBox>(dialog, "partTranGroupNumBox");
                ListBox prefixList = Get<ListBox>(dialog, "longItemsBox");
                Select(dialog, ("partItemsBox", 1));
                // Item 1 is moved without asking for text.
                Click(dialog, "moveTranDownButton");
                timer.Tick += (sender, e) =>
                {
                    UserDefinedDialog ask = Application.OpenForms.OfType<UserDefinedDialog>().FirstOrDefault();
                    if (ask != null)
                    {
                        timer.Stop();
                        ask.SetText("HC");
                        ask.AcceptButton.PerformClick();
                    }
                };
                timer.Start();
                Select(dialog, ("partItemsBox", 4));
                Click(dialog, "moveTranDownButton");
                Assert.Equal("1[124312];4[33076]HC", prefix.Text);
                Assert.Equal(new object[] { "Size", "HC" }, prefixList.Items.Cast<object>());

                // Moving the list's second item reorders the prefix text's entries along with the
                // list: "HC" comes first.
                Select(dialog, ("longItemsBox", 1));
                Click(dialog, "moveLongDownButton");
                Assert.Equal("4[33076]HC;1[124312]", prefix.Text);
                Assert.Equal(new object[] { "HC", "Size" }, prefixList.Items.Cast<object>());
                // moveTranUpButton takes the HC entry out of both the list and the text, leaving
                // only Size.
                Click(dialog, "moveTranUpButton");
                Assert.Equal("1[124312]", prefix.Text);
                Assert.Equal(new object[] { "Size" }, prefixList.Items.Cast<object>());

                Select(dialog, ("transversalItemsBox", 0));
                Click(dialog, "removeTranButton");
                Assert.Equal("0[124312]", Get<TextBox>(dialog, "partLongGroupNumBox").Text);
                Assert.Equal(new object[] { "Length" }, Get<ListBox>(dialog, "gridItemsBox").Items.Cast<object>());
                // prefixItems and suffixItems are read through the type, so they are static and
                // follow the last edits made in any dialog.
                Assert.Equal(new[] { "1[124312]", "0[124312]" }, new[] { MainDialog.prefixItems, MainDialog.suffixItems });
            }
        }

        [Fact]
        public void AnItemThatWouldMakeTheTextLongerThan79IsRefused()
        {
            OpenModel("GADrawing");
            using (var dialog = new MainDialog())
            {
                dialog.Show();
                Select(dialog, ("transversalItemsBox", 0));
                // Nine removes are tried but only eight land. Eight 9-character entries plus seven
                // semicolons make 79 characters, and a ninth would make 89.
                for (int i = 0; i < 9; i++)
                {
                    Click(dialog, "removeTranButton");
                }
                Assert.Equal(string.Join(";", Enumerable.Repeat("0[124312]", 8)), Get<TextBox>(dialog, "partLongGroupNumBox").Text);
                Assert.Equal(8, Get<ListBox>(dialog, "gridItemsBox").Items.Count);
            }
        }

        // J3: a saved set brings back the bound settings and both item lists.
        [Fact]
        public void LoadingASavedSetRebuildsTheItemLists()
        {
            string folder = OpenModel("GADrawing");
            using (var dialog = new MainDialog())
            {
                dialog.Show();
                var saveLoad = Get<Control>(dialog, "saveLoad");
                Get<TextBox>(dialog, "partTranGroupNumBox").Text = "1[124312];4[33076]HC";
                Get<TextBox>(dialog, "partLongGroupNumBox").Text = "0[124312]";
                Get<TextBox>(dialog, "gridMaxDistanceBox").Text = "1500";
                Select(dialog, ("partDimensionCheck", 1));
                // SaveAsText is set by reflection on the saveLoad control; its value "slabs"
                // becomes the file extension checked at 293.
                saveLoad.GetType().GetProperty("SaveAsText").SetValue(saveLoad, "slabs");
                saveLoad.Controls.OfType<Button>().Single(b => b.Text == "Save as").PerformClick();
                Assert.Contains("part_tran_group_num=1[124312];4[33076]HC", File.ReadAllLines(Path.Combine(folder, "attributes", "MainDialog.slabs")));

                // These fields are cleared so that the Load can be seen restoring them.
                Get<TextBox>(dialog, "partTranGroupNumBox").Text = "";
                Get<TextBox>(dialog, "gridMaxDistanceBox").Text = "";
                Select(dialog, ("partDimensionCheck", 0));
                saveLoad.Controls.OfType<Button>().Single(b => b.Text == "Load").PerformClick();
                // Waits for refreshTimer to stop, or for 60 seconds to pass, before the lists are
                // checked.
                PumpWhile(() => Get<Timer>(dialog, "refreshTimer").Enabled);

                // longItemsBox is rebuilt from partTranGroupNumBox's saved text, and gridItemsBox
                // from partLongGroupNumBox's.
                Assert.Equal(new object[] { "Size", "HC" }, Get<ListBox>(dialog, "longItemsBox").Items.Cast<object>());
                Assert.Equal(new object[] { "Length" }, Get<ListBox>(dialog, "gridItemsBox").Items.Cast<object>());
                Assert.Equal("1500", Get<TextBox>(dialog, "gridMaxDistanceBox").Text);
                Assert.Equal(1, Get<ComboBox>(dialog, "partDimensionCheck").SelectedIndex);
                Assert.False(Get<ComboBox>(dialog, "partGroupSixthCombo").Visible);
            }
        }

        // J4: each value box is open only for the modes that read it.
        [Fact]
        public void ValueBoxesAreEnabledByTheirModes()
        {
            OpenModel("GADrawing");
            using (var dialog = new MainDialog())
            {
                // Each tuple holds a mode combo, its value box, and whether the box is enabled for
                // each combo index.
                var pairs = new[]
                {
                    ("partLineModeCombo", "partLineBox", new[] { false, true, true }),
                    ("partOffsetCombo", "partOffsetBox", new[] { false, false, true, true }),
                    ("gridLineCombo", "gridLineBox", new[] { false, false, true, true }),
                    ("gridDimensionCombo", "gridDimensionBox", new[] { false, true, true }),
                    ("gridOffsetModeCombo", "gridOffsetBox", new[] { false, true }),
                };
                foreach (var (combo, box, enabled) in pairs)
                {
                    // Walking down from the highest index makes every selection after the first a
                    // real change of index; setting the same index again would raise no
                    // SelectedIndexChanged.
                    for (int index = enabled.Length - 1; index >= 0; index--)
                    {
                        Select(dialog, (combo, index));
                        Assert.Equal(enabled[index], Get<TextBox>(dialog, box).Enabled);
                    }
                }
            }
        }
    }
}
