/*
 * Checks the CyreNex plaster-board wall plug-in on a model.xml written to a temp folder: a wall
 * plate with a boolean-cut window, picked as input. Plugin fills StructuresData as the host would.
 * Data, Build and Push reach private members and types through reflection, either to run the wall
 * creation inside its offset system or to push workbook rows into the data. Stored reads back what
 * the build committed, and Workbook writes a configuration xlsx with NPOI for the push tests.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using CyreNex;
using NPOI.XSSF.UserModel;
using pelnovel;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Plugins;
using Xunit;
using Model = Tekla.Structures.Model.Model;
using ModelStore = Tekla.Structures.Model.ModelStore;

namespace Scientific.Tests.PlasterBoardWall
{
    /// <summary>
    /// A wall plate PL100 in the XZ plane, 4000 long and 2700 high, with a window cut (x 1500..2500,
    /// z 900..2100), picked as the plug-in's input; the plug-in's dialog is open.
    /// </summary>
    public class PlasterWallTests
    {
        /// <summary>
        /// The wall, its cut and the cut's plate use ids 1 to 3, which is why Stored keeps only ids
        /// above 3.
        /// </summary>
        private const string Wall =
            "<ContourPlate id='1' name='WALL' profile='PL100' material='C25/30'><Point x='0' y='0' z='0'/><Point x='4000' y='0' z='0'/><Point x='4000' y='0' z='2700'/><Point x='0' y='0' z='2700'/></ContourPlate>"
            + "<BooleanPart id='2' father='1' type='BOOLEAN_CUT'><ContourPlate id='3' profile='PL300'><Point x='1500' y='0' z='900'/><Point x='2500' y='0' z='900'/><Point x='2500' y='0' z='2100'/><Point x='1500' y='0' z='2100'/></ContourPlate></BooleanPart>";

        private static string Open()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            // The single pick is the wall, so DefineInput yields one input.
            File.WriteAllText(Path.Combine(folder, "model.xml"), "<Model><Objects>" + Wall + "</Objects><Picks><Object id='1'/></Picks></Model>");
            Environment.SetEnvironmentVariable("TEKLA_MODEL", folder);
            ModelStore.Reset();
            return folder;
        }

        /// <summary>The plug-in as the host creates it: the given attributes, the host's empty values for the rest.</summary>
        private static CyreNexPlugin Plugin(params string[] attributes)
        {
            // Each argument is name=value. Text after a second '=' is dropped, and a name given
            // twice makes ToDictionary throw.
            var values = attributes.Select(a => a.Split('=')).ToDictionary(a => a[0], a => a[1]);
            var data = new StructuresData();
            foreach (var field in typeof(StructuresData).GetFields())
            {
                string text;
                // Every public field must carry StructuresFieldAttribute, whose AttributeName is
                // the key looked up. A given value is converted to the field's type with the
                // invariant culture. Other fields get int.MinValue, -2147483648.0 or an empty
                // string, by type.
                var name = field.GetCustomAttribute<StructuresFieldAttribute>().AttributeName;
                field.SetValue(data, values.TryGetValue(name, out text) ? Convert.ChangeType(text, field.FieldType, CultureInfo.InvariantCulture)
                    : field.FieldType == typeof(int) ? int.MinValue : field.FieldType == typeof(double) ? -2147483648.0 : (object)string.Empty);
            }
            return new CyreNexPlugin(data);
        }

        private static StructuresDataPlugin Data(CyreNexPlugin plugin)
        {
            return (StructuresDataPlugin)typeof(CyreNexPlugin).GetField("dataPlugin", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(plugin);
        }

        /// <summary>What the licence check guards in Run (group type 0): the wall built in its shifted system.</summary>
        private static void Build(CyreNexPlugin plugin)
        {
            var data = Data(plugin);
            // call invokes a private instance method by name; passing null passes no arguments.
            Func<string, object[], object> call = (name, args) => typeof(CyreNexPlugin).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(plugin, args);
            // The system that GetWallCoordinateSystem returns is passed through GetOffset, and the
            // wall is built with the result as the current plane.
            var system = (CoordinateSystem)call("GetOffset", new[] { call("GetWallCoordinateSystem", null) });
            var model = new Model();
            var plane = new SetPlane(model);
            plane.Begin(system);
            new PlasterWall(data, model, data.selectedWall).CreateWall();
            // CommitChanges comes last, after the plane has been ended.
            plane.End();
            model.CommitChanges();
        }

        private static List<XElement> Stored(string folder, string type)
        {
            // Reads model.xml back from disk and keeps the elements of the given tag whose id is
            // above 3, the ones the build added.
            return XDocument.Load(Path.Combine(folder, "model.xml")).Root.Element("Objects").Elements(type).Where(e => (int)e.Attribute("id") > 3).ToList();
        }

        private static double[] Coordinates(XElement element, string axis)
        {
            // Parses the given axis of each Point with the invariant culture, in point order.
            return element.Elements("Point").Select(p => double.Parse((string)p.Attribute(axis), CultureInfo.InvariantCulture)).ToArray();
        }

        [Fact]
        public void WallIsBuiltWithTheProfilesAndMaterialsOfTheData()
        {
            string folder = Open();
            var form = new CyreNexForm();
            // Flag 5 is set before the build so the test can see the build clear it.
            form.SetFlag(5, new List<CriticalFlag>());
            // PlateLayer1 and PlateLayer4 switch on the two board layers, whose flags are expected
            // at keys 0 and 3.
            var plugin = Plugin("BeamProfile1=C89*41*0.95", "PlateLayer1=1", "PlateLayer4=1");
            Assert.Single(plugin.DefineInput());

            Build(plugin);

            // The build clears the dialog's flags, then reports those of the two board layers.
            Assert.Equal(new[] { 0, 3 }, form.Flags.Keys.OrderBy(k => k));
            var beams = Stored(folder, "Beam");
            Assert.All(beams, b => Assert.Equal(new[] { "C89*41*0.95", "GYPSUM", "STUD" }, new[] { (string)b.Attribute("profile"), (string)b.Attribute("material"), (string)b.Attribute("name") }));
            // Studs at the wall ends and at every board joint (boards 1000 wide); beside the window
            // the studs at 1500 and 2500, and at 2000 only below and above it.
            var studs = beams.Where(b => Coordinates(b, "x").Distinct().Count() == 1).Select(b => Coordinates(b, "x")[0]).Distinct().OrderBy(x => x);
            Assert.Equal(new[] { 0.0, 1000, 1500, 2000, 2500, 3000, 4000 }, studs);
            // No stud piece at x 2000 may reach into the window's height of 900..2100.
            Assert.DoesNotContain(beams, b => Coordinates(b, "x").All(x => x == 2000) && Coordinates(b, "z").Any(z => z > 900 && z < 2100));
            // The window's head and sill.
            Assert.Contains(beams, b => Coordinates(b, "z").All(z => z == 2100) && Coordinates(b, "x").OrderBy(x => x).SequenceEqual(new[] { 1500.0, 2500 }));
            Assert.Contains(beams, b => Coordinates(b, "z").All(z => z == 900) && Coordinates(b, "x").OrderBy(x => x).SequenceEqual(new[] { 1500.0, 2500 }));

            Func<XElement, double> area = p =>
            {
                double[] x = Coordinates(p, "x"), z = Coordinates(p, "z");
                // Shoelace formula in the XZ plane, with the modulo closing the loop from the last
                // point to the first. The wall less the window gives 10800000 - 1200000 = 9600000.
                return Math.Abs(Enumerable.Range(0, x.Length).Sum(i => x[i] * z[(i + 1) % x.Length] - x[(i + 1) % x.Length] * z[i])) / 2;
            };
            var plates = Stored(folder, "ContourPlate");
            var insulation = plates.Where(p => (string)p.Attribute("material") == "MINERAL_WOOL").ToList();
            var boards = plates.Where(p => (string)p.Attribute("name") == "PLASTERBOARD").ToList();
            // Every created plate must be either insulation or a board.
            Assert.Equal(plates.Count, insulation.Count + boards.Count);
            Assert.All(insulation, p => Assert.Equal("20", (string)p.Attribute("profile")));
            // The insulation fills the frame but the window.
            Assert.Equal(4000 * 2700 - 1000 * 1200, insulation.Sum(area), 3);
            Assert.All(boards, p => Assert.Equal(new[] { "12.5", "GYPSUM" }, new[] { (string)p.Attribute("profile"), (string)p.Attribute("material") }));
            // One layer on each face, boards of at most 1000 x 1000 covering the wall but the window.
            Assert.Equal(2, boards.Select(p => Coordinates(p, "y")[0]).Distinct().Count());
            Assert.All(boards, p => Assert.True(Coordinates(p, "x").Max() - Coordinates(p, "x").Min() <= 1000 && Coordinates(p, "z").Max() - Coordinates(p, "z").Min() <= 1000));
            // Both faces are covered, so the board area is twice the net wall area.
            Assert.Equal(2 * (4000 * 2700 - 1000 * 1200), boards.Sum(area), 3);
        }

        private static void Sheet(XSSFWorkbook book, params string[][] rows)
        {
            var sheet = book.CreateSheet();
            for (int r = 0; r < rows.Length; r++)
            {
                var row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++)
                {
                    double number;
                    // Text that parses as a number in the current culture becomes a numeric cell,
                    // the rest a text cell. Row formats with the same culture, so the numbers
                    // written there come back as numbers.
                    if (double.TryParse(rows[r][c], NumberStyles.Float, CultureInfo.CurrentCulture, out number))
                    {
                        row.CreateCell(c).SetCellValue(number);
                    }
                    else
                    {
                        row.CreateCell(c).SetCellValue(rows[r][c]);
                    }
                }
            }
        }

        private static string[] Row(string group, string type, params object[] values)
        {
            // Each row starts with the group and the wall type, then the values.
            return new[] { group, type }.Concat(values.Select(v => Convert.ToString(v, CultureInfo.CurrentCulture))).ToArray();
        }

        /// <summary>A configuration workbook with the rows of wall types A and B (B with other values in every table).</summary>
        private static string Workbook()
        {
            var book = new XSSFWorkbook();
            string[] header = { "group", "type" };
            // Type A keeps one profile. Type B numbers them, from C90*45*0.7 for i = 0 up to
            // C99*45*0.7 for i = 9.
            Func<int, string, string> profile = (i, type) => type == "A" ? "C66*40*0.6" : "C" + (90 + i) + "*45*0.7";
            Sheet(book, header, Row("walls", "A", 1, 0, 0, 1, 0, 0, "WALL_A"), Row("walls", "B", 1, 2, 0, 1, 1, 0, "WALL_B"));
            // B's frame values are i % 10 + 1 for i = 1..15, so the first three are 2, 3 and 4.
            Sheet(book, header, Row("frame", "A", Enumerable.Repeat((object)1, 15).ToArray()), Row("frame", "B", Enumerable.Range(1, 15).Select(i => (object)(i % 10 + 1)).ToArray()));
            // The fifth frame2 value, 450 for B, is the one read back as maxVerDistance.
            Sheet(book, header, Row("frame2", "A", 1, 1, 1, 0, 600, 1, 0, 1, 200, 0, 1, 1000, 0), Row("frame2", "B", 2, 1, 2, 1, 450, 1, 0, 1, 200, 0, 1, 1000, 0));
            // Ten groups of profile, text, material and text make forty values, the count the
            // dialog is expected to receive.
            Sheet(book, header, Row("profiles", "A", Enumerable.Range(0, 10).SelectMany(i => new object[] { profile(i, "A"), "x", "S280GD", "x" }).ToArray()),
                Row("profiles", "B", Enumerable.Range(0, 10).SelectMany(i => new object[] { profile(i, "B"), "x", "S350GD", "x" }).ToArray()));
            // Six groups of thickness, width, height and material, matching the six plate layers.
            Sheet(book, header, Row("plates", "A", Enumerable.Range(0, 6).SelectMany(i => new object[] { 12.5, 1200, 2600, "GKB" }).ToArray()),
                Row("plates", "B", Enumerable.Range(0, 6).SelectMany(i => new object[] { 15, 900, 2400, "GKF" }).ToArray()));
            // Insulation rows hold flag, thickness, width, height and material; A's flag is 0 and
            // B's is 1.
            Sheet(book, header, Row("insulation", "A", 0, 50, 600, 1200, "GLASSWOOL"), Row("insulation", "B", 1, 75, 625, 1250, "ROCKWOOL"));
            Sheet(book, header, Row("resistances", "A", "EI30", "R1", "I1", "H1"), Row("resistances", "B", "EI60", "R2", "I2", "H2"));
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            using (var stream = File.Create(file))
            {
                book.Write(stream);
            }
            return file;
        }

        /// <summary>
        /// The names of WallDataBridge's public push methods, called in this order.
        /// </summary>
        private static readonly string[] AllPushes = { "PushBoardLayers", "PushFrameValues", "PushFrame2Values", "PushInsulationValues", "PushPlateValues", "PushProfileValues", "PushResistances" };

        /// <summary>The plug-in's bridge to the workbook (as Run makes it), pushing the rows of the wall type.</summary>
        private static void Push(CyreNexPlugin plugin, string file, string wallType, params string[] pushes)
        {
            // WallDataBridge is looked up by its bare name in the plug-in's assembly and built
            // from the plug-in and the workbook path. Each push gets the wall type as its only
            // argument.
            var bridge = Activator.CreateInstance(typeof(CyreNexPlugin).Assembly.GetType("WallDataBridge"), plugin, file);
            foreach (var push in pushes)
            {
                bridge.GetType().GetMethod(push).Invoke(bridge, new object[] { wallType });
            }
        }

        [Fact]
        public void WallTypeRowsPushIntoTheSettings()
        {
            Open();
            // The dialog is created before the pushes; the assertions on form read what the pushes
            // handed on.
            var form = new CyreNexForm();
            var plugin = Plugin("BeamProfile1=C89*41*0.95");

            Push(plugin, Workbook(), "B", AllPushes);

            var data = Data(plugin);
            Assert.Equal(new[] { 1, 2, 0, 1, 1, 0 }, data.plateLayers);
            Assert.Equal("WALL_B", data.wallAssembyName);
            // Frame codes are one-based in the workbook.
            Assert.Equal(new[] { 1, 2, 3 }, new[] { data.verticalProfile, data.bottomProfile, data.bottomProfile2 });
            Assert.Equal(new[] { 1, 0, 1 }, data.frontOrBack);
            Assert.Equal(450, data.maxVerDistance);
            Assert.Equal(new[] { "C90*45*0.7", "C99*45*0.7" }, new[] { data.beamProfile[0], data.beamProfile[9] });
            Assert.All(data.beamMaterial, m => Assert.Equal("S350GD", m));
            Assert.All(data.thickness, t => Assert.Equal(15, t));
            Assert.Equal(new[] { 900.0, 2400 }, new[] { data.maxWidth[5], data.maxHeight[5] });
            Assert.Equal("GKF", data.material[0]);
            // A stored insulation flag other than 0 turns insulation on with the row's values.
            Assert.Equal(new object[] { 0, 75.0, 625.0, 1250.0, "ROCKWOOL" }, new object[] { data.createInsulation, data.insulationThick, data.insulationWidth, data.insulationHeight, data.insulationMaterial });
            // The plug-in hands every row on to the open dialog.
            Assert.Equal(new[] { "EI60", "R2", "I2", "H2" }, form.Resistances);
            Assert.Equal("WALL_B", form.WallAssemblyName);
            Assert.Equal(40, form.ProfileValues.Count);
        }

        [Fact]
        public void RowsThatDoNotApplyLeaveTheSettings()
        {
            Open();
            new CyreNexForm();
            // Starting values the pushes below must leave alone: insulation thickness 30, first
            // plate layer on, first maximum width 1200.
            var plugin = Plugin("BeamProfile1=C89*41*0.95", "PlateLayer1=1", "InsulationThick=30", "MaxWidth1=1200");
            var data = Data(plugin);

            // One workbook serves the first two pushes.
            string file = Workbook();
            // A stored insulation flag 0 turns insulation off: the row's values are not taken.
            Push(plugin, file, "A", "PushInsulationValues");
            // A wall type without a row.
            Push(plugin, file, "C", "PushBoardLayers");
            // A missing workbook gives empty tables; the padded empty plate row does not parse.
            Push(plugin, Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx"), "A", "PushBoardLayers", "PushPlateValues");

            Assert.Equal(30, data.insulationThick);
            Assert.Equal(new[] { 1, 0, 0, 0, 0, 0 }, data.plateLayers);
            Assert.Equal(1200, data.maxWidth[0]);
        }
    }
}
