using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using CS_Filigree_slabs_on_beams_Net_m079;
using Tekla.Structures;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;
using Xunit;

namespace Scientific.Tests.FiligreeSlabs
{
    /// <summary>
    /// Two support beams along X (y 4000 left, y 0 right, x 0..6000, top at z 0), boundary control
    /// lines at x 0 and x 6000 and the seam at x 3000; the picks: left main, right main, left
    /// secondary, right secondary, start and end boundary, seam.
    /// </summary>
    [Collection("Model")]
    public class FiligreeSlabsTests
    {
        private const string Supports =
            "<Beam id='1' name='BEAM' profile='HEA300' class='3'><Point x='0' y='4000' z='0'/><Point x='6000' y='4000' z='0'/><Position depth='BEHIND'/></Beam>"
            + "<Beam id='2' name='BEAM' profile='HEA300' class='3'><Point x='0' y='0' z='0'/><Point x='6000' y='0' z='0'/><Position depth='BEHIND'/></Beam>"
            + "<ControlLine id='3'><Point x='0' y='0' z='0'/><Point x='0' y='4000' z='0'/></ControlLine>"
            + "<ControlLine id='4'><Point x='6000' y='0' z='0'/><Point x='6000' y='4000' z='0'/></ControlLine>"
            + "<ControlLine id='5'><Point x='3000' y='0' z='0'/><Point x='3000' y='4000' z='0'/></ControlLine>"
            + "<ControlPoint id='6'><Point x='0' y='2000' z='0'/></ControlPoint>"
            + "<Beam id='7' name='BEAM' profile='HEA300' class='3'><Point x='0' y='6000' z='0'/><Point x='6000' y='6000' z='0'/><Position depth='BEHIND'/></Beam>";

        private static string Picks(string leftMain = "1", string leftSecondary = "1", string start = "3")
        {
            Func<string, string> objects = ids => "<Objects>" + string.Concat(ids.Split(' ').Select(id => "<Object id='" + id + "'/>")) + "</Objects>";
            return objects(leftMain) + objects("2") + objects(leftSecondary) + objects("2") + "<Object id='" + start + "'/><Object id='4'/><Object id='5'/>";
        }

        private static void OpenModel(string picks, string objects = Supports, string filters = "")
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "model.xml"), "<Model><Objects>" + objects + "</Objects><Picks>" + picks + "</Picks>" + filters + "</Model>");
            Environment.SetEnvironmentVariable("TEKLA_MODEL", folder);
            ModelStore.Reset();
        }

        private static CSFiligreeslabsonbeamsNetm079Plugin Plugin(Dictionary<string, object> values)
        {
            var data = new StructuresData();
            foreach (var field in typeof(StructuresData).GetFields())
            {
                string name = field.GetCustomAttribute<StructuresFieldAttribute>().AttributeName;
                field.SetValue(data, values.ContainsKey(name) ? values[name]
                    : field.FieldType == typeof(int) ? int.MinValue : field.FieldType == typeof(double) ? -2147483648.0 : (object)string.Empty);
            }
            return new CSFiligreeslabsonbeamsNetm079Plugin(data);
        }

        private static object Private(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>DefineInput; the captions of the message boxes it shows, which are closed.</summary>
        private static List<PluginBase.InputDefinition> DefineInput(CSFiligreeslabsonbeamsNetm079Plugin plugin, List<string> captions)
        {
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        captions.Add(box.Text);
                        box.Close();
                    }
                };
                timer.Start();
                return plugin.DefineInput();
            }
        }

        /// <summary>DefineInput, then what the licence check guards in Run; the parts left inserted.</summary>
        private static List<Part> Build(Dictionary<string, object> values, string picks = null, string objects = Supports)
        {
            OpenModel(picks ?? Picks(), objects);
            var plugin = Plugin(values);
            Assert.NotNull(DefineInput(plugin, new List<string>()));
            var flags = BindingFlags.NonPublic | BindingFlags.Instance;
            typeof(CSFiligreeslabsonbeamsNetm079Plugin).GetMethod("LoadLayoutObjects", flags).Invoke(plugin, null);
            typeof(CSFiligreeslabsonbeamsNetm079Plugin).GetMethod("BuildSlabFiligree", flags).Invoke(plugin, null);
            var model = new Model();
            return ModelStore.Inserted.Except(ModelStore.Deleted).Select(id => model.SelectModelObject(new Identifier(id))).OfType<Part>().ToList();
        }

        private static List<Beam> Slabs(List<Part> parts, string name = "ZBL")
        {
            return parts.OfType<Beam>().Where(b => b.Name == name).OrderBy(b => b.StartPoint.X).ToList();
        }

        [Fact]
        public void DefineInputTakesTheSevenPicksInOrder()
        {
            OpenModel(Picks());
            var plugin = Plugin(new Dictionary<string, object>());
            var captions = new List<string>();

            var input = DefineInput(plugin, captions);

            Assert.Equal(new[] { 1, 2, 1, 2 }, input.Take(4).Select(i => ((Identifier)((ArrayList)i.GetInput())[0]).ID));
            Assert.All(input.Take(4), i => Assert.Single((ArrayList)i.GetInput()));
            Assert.Equal(new[] { 3, 4, 5 }, input.Skip(4).Select(i => ((Identifier)i.GetInput()).ID));
            Assert.Empty(captions);
            Assert.True((bool)Private(plugin, "settings").GetType().GetProperty("IsValid").GetValue(Private(plugin, "settings")));
        }

        [Theory]
        [InlineData(0, "1", "6", "[25914][26608]")]
        [InlineData(2, "3", "3", "[26404][26608]")]
        public void WrongObjectIsRefusedWithItsMessageAndNoInput(int leftMainMode, string leftMain, string start, string message)
        {
            // A control point as start boundary; a control line where mode 2 wants beams.
            OpenModel(Picks(leftMain, "1", start));
            var plugin = Plugin(new Dictionary<string, object> { { "LeftMainObjects", leftMainMode } });
            var captions = new List<string>();

            Assert.Null(DefineInput(plugin, captions));

            Assert.Equal(message, Private(plugin, "errorMessage"));
            Assert.Equal(new[] { "[26066]" }, captions);
            Assert.False((bool)Private(plugin, "settings").GetType().GetProperty("IsValid").GetValue(Private(plugin, "settings")));
        }

        [Theory]
        [InlineData(0, new[] { 3, 1, 6, 2 })]
        [InlineData(1, new[] { 6 })]
        [InlineData(2, new[] { 1, 2 })]
        [InlineData(3, new[] { 3 })]
        [InlineData(6, new[] { 1, 2 })]
        public void EachSelectionModeKeepsItsTypes(int mode, int[] kept)
        {
            // Picked: control line 3, beam 1, control point 6, beam 2.
            OpenModel(Picks("3 1 6 2"));
            var input = DefineInput(Plugin(new Dictionary<string, object> { { "LeftMainObjects", mode } }), new List<string>());

            Assert.Equal(kept, ((ArrayList)input[0].GetInput()).Cast<Identifier>().Select(i => i.ID));
        }

        [Theory]
        [InlineData("BEAM", "3", new[] { 1, 7 })]
        [InlineData("BEAM", "", new[] { 1, 2, 7 })]
        [InlineData("OTHER BEAM", "4", new[] { 2 })]
        public void NameAndClassModeQueriesTheModel(string names, string classes, int[] kept)
        {
            // Mode 4 ignores the picks; with both names and classes a beam must be in both results
            // (beam 2 has class 4, the others 3).
            OpenModel(Picks("3"), Supports.Replace("<Beam id='2' name='BEAM' profile='HEA300' class='3'>", "<Beam id='2' name='BEAM' profile='HEA300' class='4'>"));
            var input = DefineInput(Plugin(new Dictionary<string, object> { { "LeftMainObjects", 4 }, { "LeftMainNames", names }, { "LeftMainClasses", classes } }), new List<string>());

            Assert.Equal(kept, ((ArrayList)input[0].GetInput()).Cast<Identifier>().Select(i => i.ID));
        }

        [Fact]
        public void FilterModeKeepsTheBeamsOfTheNamedFilter()
        {
            // Mode 5 ignores the picks: the model's filter "supports" selects beam 7 and plate 8.
            OpenModel(Picks("3"), Supports.Replace("<Beam id='7' name='BEAM' profile='HEA300' class='3'>", "<Beam id='7' name='BEAM' profile='HEA300' class='4'>")
                + "<ContourPlate id='8' class='4' profile='200'><Point x='0' y='0' z='0'/><Point x='100' y='0' z='0'/><Point x='100' y='100' z='0'/></ContourPlate>",
                "<Filters><Filter name='supports' names='X' classes='4'/></Filters>");
            var input = DefineInput(Plugin(new Dictionary<string, object> { { "LeftMainObjects", 5 }, { "LeftMainFilter", "supports" } }), new List<string>());

            Assert.Equal(new[] { 7 }, ((ArrayList)input[0].GetInput()).Cast<Identifier>().Select(i => i.ID));
        }

        [Fact]
        public void DefaultDataLayRowsOfSlabsBothWaysFromTheSeam()
        {
            var parts = Build(new Dictionary<string, object>());

            // One slab per 1200 column, from the seam at x 3000 to the boundaries; each spans the
            // supports on its middle line. The profile joins thickness and width with string 26485.
            var slabs = Slabs(parts);
            Assert.Equal(parts.Count, slabs.Count);
            Assert.Equal(new double[] { 0, 1200, 2400, 3600, 4800, 6000 }, slabs.Select(b => b.StartPoint.X));
            Assert.All(slabs, b => Assert.Equal(new[] { 0.0, 4000.0 }, new[] { b.StartPoint.Y, b.EndPoint.Y }.OrderBy(y => y)));
            Assert.All(slabs, b => Assert.Equal(new object[] { "200[26485]1200", "10", "C45/55", Position.DepthEnum.FRONT, Position.RotationEnum.FRONT },
                new object[] { b.Profile.ProfileString, b.Class, b.Material.MaterialString, b.Position.Depth, b.Position.Rotation }));
            // The temporary beam that measures the profile is deleted for every column.
            Assert.Equal(6, ModelStore.Deleted.Count);
        }

        [Fact]
        public void BordersAndSlabJoinMakeOneCastUnitPerColumn()
        {
            var parts = Build(new Dictionary<string, object> { { "LeftBorder", 1 }, { "RightBorder", 1 }, { "SlabJoin", 1 }, { "SlabName", "FIL" }, { "SlabClass", "7" }, { "SlabMaterial", "C30/37" } });

            var slabs = Slabs(parts, "FIL");
            var borders = parts.OfType<Beam>().Where(b => b.Name == "Krawędź").ToList();
            Assert.Equal(6, slabs.Count);
            Assert.All(slabs, b => Assert.Equal(new[] { "7", "C30/37" }, new[] { b.Class, b.Material.MaterialString }));
            // Each column gets a border on both supports, a slab thickness above them.
            Assert.Equal(12, borders.Count);
            Assert.All(borders, b => Assert.Equal(new object[] { "H - 100", "10", 200.0, 200.0 }, new object[] { b.Profile.ProfileString, b.Class, b.StartPoint.Z, b.EndPoint.Z }));
            Assert.Equal(6, borders.Count(b => b.StartPoint.Y == 0 && b.EndPoint.Y == 0));
            // The slab is the main part of its column's cast unit, with the column's two borders.
            new Model().CommitChanges();
            var castUnits = XDocument.Load(Path.Combine(ModelStore.Folder, "model.xml")).Descendants("Beam").Where(e => e.Attribute("assembly") != null)
                .GroupBy(e => (int)e.Attribute("assembly")).ToList();
            Assert.Equal(6, castUnits.Count);
            foreach (var slab in slabs)
            {
                var assembly = slab.GetAssembly();
                var members = castUnits.Single(g => g.Key == assembly.Identifier.ID).Select(e => (int)e.Attribute("id")).ToList();
                Assert.Equal(slab.Identifier.ID, assembly.GetMainPart().Identifier.ID);
                Assert.Equal(3, members.Count);
                Assert.All(borders.Where(b => members.Contains(b.Identifier.ID)), b => Assert.InRange(Math.Abs(b.StartPoint.X - slab.StartPoint.X), 0, 600));
            }
        }

        [Fact]
        public void MainLeftSlabLaysSideSlabsToTheSecondarySupport()
        {
            var parts = Build(new Dictionary<string, object> { { "MainLeftSlab", 1 }, { "LeftBorder", 1 } }, Picks("1", "7"));

            var slabs = Slabs(parts);
            Assert.Equal(12, slabs.Count);
            Assert.Equal(6, slabs.Count(b => Math.Max(b.StartPoint.Y, b.EndPoint.Y) == 6000 && Math.Min(b.StartPoint.Y, b.EndPoint.Y) == 4000));
            // The border goes to the outer edge of the side slabs.
            Assert.All(parts.OfType<Beam>().Where(b => b.Name == "Krawędź"), b => Assert.Equal(6000, b.StartPoint.Y));
            Assert.Equal(6, parts.Count(b => b.Name == "Krawędź"));
        }

        [Theory]
        [InlineData(0, 99.875)]
        [InlineData(1, 174.311)]
        public void LeftSlabAngleTiltsTheSideSlabs(int angleType, double rise)
        {
            // 5 as a percentage (type 0) or in degrees (type 1), over the 2000 wide side span.
            var parts = Build(new Dictionary<string, object> { { "MainLeftSlab", 1 }, { "LeftSlabAngle", 5.0 }, { "LeftSlabAngleType", angleType } }, Picks("1", "7"));

            var sideSlabs = Slabs(parts).Where(b => b.StartPoint.Y + b.EndPoint.Y > 8000).ToList();
            Assert.Equal(6, sideSlabs.Count);
            Assert.All(sideSlabs, b => Assert.Equal(rise, Math.Round(Math.Max(b.StartPoint.Z, b.EndPoint.Z), 3)));
        }

        [Fact]
        public void ColumnListedInALayoutTakesItsProfileClassAndWidth()
        {
            // Layout 1 (forward, width from its profile) on column 2: the rows start at the start
            // boundary, and the following columns shift by the narrower panel.
            var parts = Build(new Dictionary<string, object> { { "SlabColumnNumberList1", "2" }, { "SlabAdjustmentType1", 1 }, { "SlabProfile1", "200*900" }, { "SlabClass1", "5" }, { "SlabDirection1", 0 } });

            var slabs = Slabs(parts);
            Assert.Equal(new double[] { 600, 1650, 2700, 3900, 5100, 6300 }, slabs.Select(b => b.StartPoint.X));
            Assert.Equal(new[] { "200*900", "5" }, new[] { slabs[1].Profile.ProfileString, slabs[1].Class });
            Assert.All(slabs.Where(b => b != slabs[1]), b => Assert.Equal("10", b.Class));
            // The last column runs past the end boundary; its slab is cut back by cut planes.
            Assert.Contains(ModelStore.Inserted, id => ModelStore.Types[id] == "CutPlane");
        }

        [Fact]
        public void CutoutClassPartsCutTheSlabsTheyCross()
        {
            // A 300 square column of class 9 through the slab at x 1500, y 2000.
            var parts = Build(new Dictionary<string, object> { { "cutoutClass1", "9" }, { "cutoutOffset1", "20" } }, null,
                Supports + "<Beam id='8' name='COLUMN' profile='300*300' class='9'><Point x='1500' y='2000' z='-1000'/><Point x='1500' y='2000' z='1000'/></Beam>");

            var model = new Model();
            var cuts = ModelStore.Inserted.Where(id => ModelStore.Types[id] == "BooleanPart").Select(id => (BooleanPart)model.SelectModelObject(new Identifier(id))).ToList();
            // Each cut's operative part is the column's outline shrunk by the offset; the cutter
            // plates themselves are deleted. Which slabs a cutter's box meets depends on the
            // placeholder profiles (string tables 26485, 25170); the crossed slab is among them.
            Assert.NotEmpty(cuts);
            Assert.All(cuts, c => Assert.Equal(new[] { "1370,1870", "1630,1870", "1630,2130", "1370,2130" },
                ((ContourPlate)c.OperativePart).Contour.ContourPoints.Cast<Point>().Select(p => Math.Round(p.X) + "," + Math.Round(p.Y))));
            Assert.Contains(Slabs(parts).Single(b => b.StartPoint.X == 1200).Identifier.ID, cuts.Select(c => c.Father.Identifier.ID));
            Assert.DoesNotContain(parts, p => p is ContourPlate);
        }

        [Fact]
        public void ABayTheColumnsFillExactlyGetsAllItsSlabsAndBorders()
        {
            // Supports along Y at x 0 and x 4500, boundaries at y 0 and y 7200, the seam at y 3600:
            // three 1200 columns on each side end exactly on the supports' ends.
            string objects = "<Beam id='1' name='BEAM' profile='HEA300' class='3'><Point x='0' y='0' z='0'/><Point x='0' y='7200' z='0'/><Position depth='BEHIND'/></Beam>"
                + "<Beam id='2' name='BEAM' profile='HEA300' class='3'><Point x='4500' y='0' z='0'/><Point x='4500' y='7200' z='0'/><Position depth='BEHIND'/></Beam>"
                + "<ControlLine id='3'><Point x='0' y='0' z='0'/><Point x='4500' y='0' z='0'/></ControlLine>"
                + "<ControlLine id='4'><Point x='0' y='7200' z='0'/><Point x='4500' y='7200' z='0'/></ControlLine>"
                + "<ControlLine id='5'><Point x='0' y='3600' z='0'/><Point x='4500' y='3600' z='0'/></ControlLine>";
            var parts = Build(new Dictionary<string, object> { { "LeftBorder", 1 }, { "RightBorder", 1 } }, null, objects);

            Assert.Equal(new double[] { 600, 1800, 3000, 4200, 5400, 6600 }, Slabs(parts).Select(b => b.StartPoint.Y).OrderBy(y => y));
            Assert.Equal(12, parts.Count(b => b.Name == "Krawędź"));
        }

        [Fact]
        public void TheLeftPlateOutlineStartsAtTheCornerOfSmallestXWhenItIsTheFirst()
        {
            OpenModel(Picks());
            var plate = new ContourPlate();
            plate.Profile.ProfileString = "200";
            plate.Position.Depth = Position.DepthEnum.BEHIND;
            foreach (var corner in new[] { new Point(0, 0, 0), new Point(3000, 100, 0), new Point(3000, 4000, 0), new Point(100, 4000, 0) })
            {
                plate.AddContourPoint(new ContourPoint(corner, null));
            }
            var panelPlane = new GeometricPlane(new Point(0, 0, -1000), new Vector(0, 0, 1));

            var points = (List<Point>)typeof(CSFiligreeslabsonbeamsNetm079Plugin).GetMethod("BuildSlabOutline", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Plugin(new Dictionary<string, object>()), new object[] { plate, true, panelPlane });

            // The sorted pair of corner 0 and its edge, then the pair of the side's other edge.
            Assert.Equal("0,0|3000,100|100,4000|3000,4000", string.Join("|", points.Select(p => Math.Round(p.X) + "," + Math.Round(p.Y))));
        }

        [Fact]
        public void ARowStopsAfterTwoHundredColumns()
        {
            // 3000 on each side of the seam in 10 wide columns would be 300 columns per row.
            var parts = Build(new Dictionary<string, object> { { "SlabProfileWidth", 10 } });

            Assert.Equal(400, Slabs(parts).Count);
        }
    }
}
