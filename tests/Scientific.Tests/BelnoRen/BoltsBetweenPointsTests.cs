/*
 * Tests the bolts-between-points plug-in end to end on a model store. RunPlugin writes a fresh
 * model of three plates and the picks, and fills PluginData by reflection. It then calls
 * DefineInput, the private SelectIssue and the private Run(Part, Point, Point), and loads the one
 * inserted bolt array back. Positions and OtherParts read that array's bolt points and, after a
 * commit, the part ids saved with it in model.xml.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using BelnoRen;
using Tekla.Structures;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;
using Xunit;

namespace Scientific.Tests.BelnoRen
{
    /// <summary>
    /// A vertical plate PL20 in the XZ plane (x 0..2000, z 0..300, y -10..10), a plate beside it
    /// (y 20..40) and one farther (y 70..90, inside the search box, beyond half the cut length);
    /// the picks are the plate and two points 1000 apart on its face y = 10.
    /// </summary>
    [Collection("Model")]
    public class BoltsBetweenPointsTests
    {
        private static string Plate(int id, double y)
        {
            // The guid is built from the id, so each plate's guid is distinct and the same on
            // every run; PL20 gives the thickness that puts plate 1 at y -10..10.
            return $"<ContourPlate id='{id}' guid='{new Guid(id, 0, 0, new byte[8])}' name='P{id}' profile='PL20'>"
                + $"<Point x='0' y='{y}' z='0'/><Point x='2000' y='{y}' z='0'/><Point x='2000' y='{y}' z='300'/><Point x='0' y='{y}' z='300'/></ContourPlate>";
        }

        /// <summary>Runs DefineInput, then what the licence check guards in Run, on the data given.</summary>
        private static BoltArray RunPlugin(Dictionary<string, object> values, double pickZ = 150)
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "model.xml"), "<Model><Objects>" + Plate(1, 0) + Plate(2, 30) + Plate(3, 80) + "</Objects><Picks><Object id='1'/>"
                + $"<Points><Point x='500' y='10' z='{pickZ}'/><Point x='1500' y='10' z='{pickZ}'/></Points></Picks></Model>");
            Environment.SetEnvironmentVariable("TEKLA_MODEL", folder);
            ModelStore.Reset();

            var data = new PluginData();
            // Each public field of PluginData must carry StructuresFieldAttribute, or
            // AttributeName throws a NullReferenceException. A given value is set as it is, so its
            // type must match the field, for example the string "2*50". Any other field gets the
            // empty value int.MinValue, -2147483648.0 or "", as TeklaHost's CreateData does.
            foreach (var field in typeof(PluginData).GetFields())
            {
                string name = field.GetCustomAttribute<StructuresFieldAttribute>().AttributeName;
                field.SetValue(data, values.ContainsKey(name) ? values[name]
                    : field.FieldType == typeof(int) ? int.MinValue : field.FieldType == typeof(double) ? -2147483648.0 : (object)string.Empty);
            }
            var plugin = new BoltsBetweenPoints(data);
            var input = plugin.DefineInput();

            // Both methods are non-public instance members, so these flags are needed to find
            // them. Any exception they throw reaches the test wrapped in a
            // TargetInvocationException.
            var flags = BindingFlags.NonPublic | BindingFlags.Instance;
            typeof(BoltsBetweenPoints).GetMethod("SelectIssue", flags).Invoke(plugin, null);
            var part = plugin.Model.SelectModelObject((Identifier)input[0].GetInput()) as Part;
            var points = (System.Collections.ArrayList)input[1].GetInput();
            typeof(BoltsBetweenPoints).GetMethod("Run", flags, null, new[] { typeof(Part), typeof(Point), typeof(Point) }, null)
                .Invoke(plugin, new object[] { part, points[0], points[1] });

            // Exactly one object, a bolt array, may be inserted. The new BoltArray only has the
            // inserted id until Select loads its stored values.
            Assert.Equal(new[] { "BoltArray" }, ModelStore.Inserted.Select(id => ModelStore.Types[id]));
            var bolts = new BoltArray { Identifier = new Identifier(ModelStore.Inserted[0]) };
            bolts.Select();
            return bolts;
        }

        private static List<Point> Positions(BoltArray bolts)
        {
            return bolts.BoltPositions.Cast<Point>().ToList();
        }

        private static int[] OtherParts(BoltArray bolts)
        {
            // The commit writes the bolt array to model.xml; Single throws unless exactly one
            // BoltArray is stored.
            new Model().CommitChanges();
            var element = XDocument.Load(Path.Combine(ModelStore.Folder, "model.xml")).Descendants("BoltArray").Single();
            return element.Elements("OtherPart").Select(e => (int)e.Attribute("id")).ToArray();
        }

        [Fact]
        public void DefaultDataGiveOneBoltArrayAtTheComputedSpacingThroughTheCrossedPart()
        {
            var bolts = RunPlugin(new Dictionary<string, object>());

            // 1000 less the offsets 25 + 25 is 950; ceil(950 / 250) = 4 intervals of 237.5.
            Assert.Equal(new[] { 525, 762.5, 1000, 1237.5, 1475 }, Positions(bolts).Select(p => p.X));
            Assert.All(Positions(bolts), p => Assert.Equal(new Point(p.X, 10, 150), p));
            Assert.Equal(110, bolts.CutLength);
            Assert.Equal(16, bolts.BoltSize);
            Assert.Equal("M", bolts.BoltStandard);
            Assert.Equal(Position.RotationEnum.TOP, bolts.Position.Rotation);
            // Plate 3 starts at y = 70, 60 beyond the picked face at y = 10. That is more than
            // half the cut length of 110 (55), so only plate 2 counts as crossed.
            Assert.Equal(new[] { 2 }, OtherParts(bolts));
        }

        // With offsets 0 the end moves still take their direction from the picked points.
        [Theory]
        [InlineData(25, 250, new[] { 762.5, 1000, 1237.5 })]
        [InlineData(0, 250, new[] { 750.0, 1000, 1250 })]
        public void CreateFirstAndLastDropTheEndBoltsAndKeepTheSpacing(double offset, double maxSpacing, double[] expected)
        {
            // With offset 0 the distance is a full 1000, and 1000 / 250 gives 4 intervals of 250:
            // 500, 750, 1000, 1250, 1500. Dropping the first and last leaves 750, 1000, 1250. With
            // offset 25 the same drop removes 525 and 1475 from the default row.
            var bolts = RunPlugin(new Dictionary<string, object>
                { { "CreateFirst", 1 }, { "CreateLast", 1 }, { "StartOffset", offset }, { "EndOffset", offset }, { "MaxHOH", maxSpacing } });

            Assert.Equal(expected, Positions(bolts).Select(p => p.X));
        }

        [Fact]
        public void AutoDetectOffAddsNoOtherPart()
        {
            var bolts = RunPlugin(new Dictionary<string, object> { { "CbAutoDetect", 1 } });

            Assert.Empty(OtherParts(bolts));
        }

        [Theory]
        [InlineData(1)]
        [InlineData(0)]
        public void YRowsAreCentredOnThePickedLine(int rotation)
        {
            var bolts = RunPlugin(new Dictionary<string, object> { { "BoltDistanceY", "2*50" }, { "BoltRotation", rotation }, { "CbAutoDetect", 1 } });
            // The first column lies at x = 525. "2*50" asks for two spaces of 50, so three rows
            // across; 5 bolts along the line times 3 rows gives 15.
            var firstBolts = Positions(bolts).Where(p => p.X == 525);

            // TOP (1) lays the rows along Z through DepthOffset, FRONT (0) along Y through PlaneOffset.
            var across = firstBolts.Select(p => rotation == 1 ? p.Z - 150 : p.Y - 10).OrderBy(d => d);
            // Rounding to six places keeps tiny floating errors in the row offsets from failing
            // the exact comparison.
            Assert.Equal(new double[] { -50, 0, 50 }, across.Select(d => Math.Round(d, 6)));
            Assert.Equal(15, bolts.BoltPositions.Count);
        }

        [Theory]
        [InlineData(50, 20, 70)]
        [InlineData(50, 150, 100)]
        [InlineData(-50, 150, 100)]
        [InlineData(-50, 280, 330)]
        public void OffsetRowGoesToTheSideTheSignAsksFor(double offsetY, double pickZ, double rowZ)
        {
            // From z = 20 a +50 offset goes up to 70, and from z = 280 a -50 offset goes up to
            // 330, above the plate. From mid-height 150, both signs give 100.
            var bolts = RunPlugin(new Dictionary<string, object> { { "OffsetY", offsetY }, { "CbAutoDetect", 1 } }, pickZ);

            // A positive offset wants the row inside the plate (z 0..300), a negative one outside.
            Assert.All(Positions(bolts), p => Assert.Equal(rowZ, p.Z, 6));
        }
    }
}
