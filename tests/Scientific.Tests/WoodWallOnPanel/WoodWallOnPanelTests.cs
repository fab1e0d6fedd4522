/*
 * Checks how the wood wall plug-in reads a wall. It covers which picked parts it accepts, which
 * opening and shape values it writes to the component it inserts, and how WallGeometryCalculator
 * turns a panel beam or plate outline into a shape number, heights and openings. Each test writes
 * a fresh model.xml with Open. It then either calls DefineInput, and the private Compute by
 * reflection, on the plug-in, or builds the calculator on part 1 directly and calls WallExamine.
 * Origin and position settings change where the outline lies and which end opening distances are
 * measured from.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using CS_Wood_wall_on_panel_Net_m082;
using CS_Wood_wall_on_panel_Net_m082.Constants;
using Tekla.Structures;
using Tekla.Structures.Model;
using Xunit;
using Position = CS_Wood_wall_on_panel_Net_m082.Constants.Position;

namespace Scientific.Tests.WoodWallOnPanel
{
    /// <summary>
    /// A PANEL beam 3000*200 from (0, 0, 0) to (6000, 0, 0), standing on its line (z 0..3000,
    /// y -100..100), with a door cut (x 1000..1900, up to z 2100) and a window cut (x 3000..4200,
    /// z 900..2100); or a plate PL200 with the outline given in the XZ plane.
    /// </summary>
    [Collection("Model")]
    public class WoodWallOnPanelTests
    {
        /// <summary>
        /// Two boolean cuts on part 1. The door runs from z -100, below the panel's bottom, up to
        /// 2100 at x 1000 to 1900. The window runs from z 900 to 2100 at x 3000 to 4200.
        /// </summary>
        private const string Cuts =
            "<BooleanPart id='2' father='1' type='BOOLEAN_CUT'><ContourPlate id='3' profile='PL300'><Point x='1000' y='0' z='-100'/><Point x='1900' y='0' z='-100'/><Point x='1900' y='0' z='2100'/><Point x='1000' y='0' z='2100'/></ContourPlate></BooleanPart>"
            + "<BooleanPart id='4' father='1' type='BOOLEAN_CUT'><ContourPlate id='5' profile='PL300'><Point x='3000' y='0' z='900'/><Point x='4200' y='0' z='900'/><Point x='4200' y='0' z='2100'/><Point x='3000' y='0' z='2100'/></ContourPlate></BooleanPart>";

        private static string Panel(string type)
        {
            // The type attribute is the only difference between cases, so a test can tell a PANEL
            // beam from a plain BEAM; the door and window cuts are always appended.
            return "<Beam id='1' type='" + type + "' profile='3000*200'><Point x='0' y='0' z='0'/><Point x='6000' y='0' z='0'/><Position depth='FRONT'/></Beam>" + Cuts;
        }

        /// <summary>"x,z x,z ..." in the plane y = 0.</summary>
        private static string Plate(string outline)
        {
            // Pairs are read as x and z, with y fixed at 0, so the plate stands in the XZ plane.
            return "<ContourPlate id='1' profile='PL200'>" + string.Concat(outline.Split(' ').Select(p => p.Split(',')).Select(p => $"<Point x='{p[0]}' y='0' z='{p[1]}'/>")) + "</ContourPlate>";
        }

        private static string Open(string objects, string picks)
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "model.xml"), "<Model><Objects>" + objects + "</Objects><Picks>" + picks + "</Picks></Model>");
            Environment.SetEnvironmentVariable("TEKLA_MODEL", folder);
            ModelStore.Reset();
            // The folder is returned so a test can load model.xml from it after committing.
            return folder;
        }

        private static WallGeometryCalculator Examine(Position position, OriginPosition origin)
        {
            var model = new Model();
            // The calculator works on part 1, which every model here uses for the wall.
            var calculator = new WallGeometryCalculator((Part)model.SelectModelObject(new Identifier(1)), model, position, origin);
            // WallExamine fills the calculator's shape and openings, which callers read from the
            // returned object.
            calculator.WallExamine();
            return calculator;
        }

        [Theory]
        [InlineData("PANEL", 1)]
        [InlineData("BEAM", 0)]
        [InlineData("PLATE", 1)]
        [InlineData(null, 0)]
        public void PickTakesPanelBeamsAndPlates(string type, int inputs)
        {
            // A null type gives an empty pick list; every other case picks part 1, so the input
            // count depends only on the part's kind.
            Open(type == "PLATE" ? Plate("0,0 6000,0 6000,3000 0,3000") : Panel(type ?? "PANEL"), type == null ? "" : "<Object id='1'/>");
            var plugin = new CSWoodwallonpanelNetm082Plugin(new StructuresData { attribute = "standard" });

            // A PANEL beam or a plate gives one input, while a BEAM type or no pick gives none.
            Assert.Equal(inputs, plugin.DefineInput().Count);
        }

        /// <summary>What the licence check guards in Run, after DefineInput on the same instance.</summary>
        [Fact]
        public void ComponentMatchesPanelWithDoorAndWindow()
        {
            string folder = Open(Panel("PANEL"), "<Object id='1'/>");
            var plugin = new CSWoodwallonpanelNetm082Plugin(new StructuresData { attribute = "standard" });
            // DefineInput must run first on the same instance, because Compute uses what it
            // stored.
            plugin.DefineInput();

            typeof(CSWoodwallonpanelNetm082Plugin).GetMethod("Compute", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(plugin, null);
            new Model().CommitChanges();

            // Exactly one Component is expected after the commit.
            var component = XDocument.Load(Path.Combine(folder, "model.xml")).Descendants("Component").Single();
            Assert.Equal("Wood wall", (string)component.Attribute("name"));
            Assert.Equal("90000057", (string)component.Attribute("number"));
            Assert.Equal("standard", (string)component.Attribute("attributeFile"));
            // Values are parsed with the invariant culture so the comparison does not depend on
            // the machine's decimal separator.
            var attributes = component.Elements("Attribute").ToDictionary(a => (string)a.Attribute("name"), a => double.Parse((string)a.Attribute("value"), CultureInfo.InvariantCulture));
            var expected = new[]
            {
                "top_edge_shape=0", "left_height=3000", "right_height=3000",
                "opening0_type=2", "opening0_upper_yh=2100", "opening0_lower_yl=0", "opening0_width_w=900", "opening_position0_difx=1000",
                "opening1_type=1", "opening1_upper_yh=2100", "opening1_lower_yl=900", "opening1_width_w=1200", "opening_position1_difx=1100",
                "opening2_type=0", "opening3_type=0", "opening4_type=0", "opening5_type=0",
            };
            // The key sets must match exactly, so any extra attribute fails the test as well as a
            // missing one.
            Assert.Equal(expected.Select(e => e.Split('=')[0]).OrderBy(n => n), attributes.Keys.OrderBy(n => n));
            foreach (var pair in expected.Select(e => e.Split('=')))
            {
                Assert.Equal(double.Parse(pair[1], CultureInfo.InvariantCulture), attributes[pair[0]], 6);
            }
            var input = component.Element("Input").Elements("Point").Select(p => string.Join(",", new[] { "x", "y", "z" }.Select(c => Math.Round((double)p.Attribute(c), 6)))).ToArray();
            // The component's input points are the wall start, the door's start on the bottom
            // edge, and the door's top at that x.
            Assert.Equal(new[] { "0,0,0", "1000,0,0", "1000,0,2100" }, input);
        }

        /// <summary>The points of the top edge between the two top corners give the shape.</summary>
        [Theory]
        [InlineData("0,0 6000,0 6000,3000 0,2500", OriginPosition.START, 0, 2500, 3000, 0, 0, 0)]
        [InlineData("0,0 6000,0 6000,2500 2000,3500 0,2500", OriginPosition.START, 5, 2500, 2500, 1000, 2000, 0)]
        [InlineData("0,0 6000,0 6000,2500 2000,3500 0,2500", OriginPosition.END, 5, 2500, 2500, 1000, 4000, 0)]
        [InlineData("0,0 6000,0 6000,2000 4000,3000 2000,3000 0,2000", OriginPosition.START, 6, 2000, 2000, 1000, 2000, 26.565051)]
        [InlineData("0,0 6000,0 6000,3000 4000,2000 2000,3000 0,2000", OriginPosition.START, 6, 2000, 3000, 1000, 2000, 333.434949)]
        [InlineData("0,0 6000,0 6000,2000 5000,3000 3000,2500 1000,3000 0,2000", OriginPosition.START, -1, 0, 0, 0, 0, 0)]
        public void TopEdgeGivesShape(string outline, OriginPosition origin, int shape, double left, double right, double topHeight, double topLength, double angle)
        {
            Open(Plate(outline), "");

            var found = Examine(Position.MIDDLE, origin).shape;

            // In the two-edge top (2000,3000 to 4000,3000 above sides of 2000), the rise is 1000
            // over 2000, and atan(0.5) gives 26.565051 degrees. The valley case gives 360 minus
            // that. With END the peak at x 2000 is measured as 6000 - 2000 = 4000. Three top
            // points give shape -1 and zeros.
            Assert.Equal(new[] { shape, left, right, topHeight, topLength, angle }, new[] { found.shapeNumber, found.height, found.height2, found.topHeight, found.topLength, found.angle2 }.Select(v => Math.Round(v, 6)));
        }

        [Fact]
        public void ANotchInTheSideIsNoDoor()
        {
            // The right side steps in to x 5500 between z 1000 and 2000, a notch open to the side.
            Open(Plate("0,0 6000,0 6000,1000 5500,1000 5500,2000 6000,2000 6000,3000 0,3000"), "");

            // That notch is not reported as an opening.
            Assert.Empty(Examine(Position.MIDDLE, OriginPosition.START).openings);
        }

        /// <summary>The origin picks the end the openings are measured from; the position the thickness the outline lies at.</summary>
        [Theory]
        [InlineData(OriginPosition.START, Position.MIDDLE, 0, "1000 3000", 0)]
        [InlineData(OriginPosition.END, Position.FRONT, 6000, "1800 4100", -100)]
        [InlineData(OriginPosition.START, Position.BEHIND, 0, "1000 3000", 100)]
        public void OriginAndPositionPlaceTheOutline(OriginPosition origin, Position position, double startX, string openingsX, double y)
        {
            Open(Panel("PANEL"), "");
            var model = new Model();
            var calculator = new WallGeometryCalculator((Part)model.SelectModelObject(new Identifier(1)), model, position, origin);

            // WallExamine also returns the outline, whose first two points lie on the bottom edge.
            var outline = calculator.WallExamine();

            Assert.Equal(new[] { startX, 0, 0 }, new[] { outline[0].X, outline[0].Z, outline[1].Z }.Select(v => Math.Round(v, 6)));
            // FRONT puts the outline at y -100 and BEHIND at y 100, the two faces of the 200-thick
            // panel; MIDDLE keeps it at 0.
            Assert.All(outline, p => Assert.Equal(y, p.Y, 6));
            // Measured from the END at 6000, the window starts at 6000 - 4200 = 1800 and the door
            // at 6000 - 1900 = 4100, so the window is listed first.
            Assert.Equal(openingsX, string.Join(" ", calculator.openings.Select(o => Math.Round(o.positionOnX, 6))));
        }
    }
}
