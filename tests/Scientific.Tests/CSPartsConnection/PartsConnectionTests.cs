/*
 * Builds a temporary model from XML, runs the parts-connection plug-in's input step and its
 * creation steps against it, and checks the objects that get saved. Open writes the model and the
 * picks, points the model store at that folder and fills StructuresData from "name=value" strings.
 * Connect then drives PartsConnection through a fixed sequence of steps and reloads the saved
 * model from disk. Point and StationsX read coordinates back out of that XML. Open changes
 * process-wide state (the TEKLA_MODEL variable and the model store), and the class's xUnit
 * collection runs its tests one at a time.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using CS_Parts_connection_Net_m071;
using Tekla.Structures;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;
using Xunit;
using CSlib = pelnovel;

namespace Scientific.Tests.CSPartsConnection
{
    /// <summary>
    /// A wall PL200 in the XZ plane (x 0..6000, z 0..3000, y -100..100) under a slab PL200
    /// (x 0..6000, y -100..4000, z 3000..3200), a beam and a column beside them; the edge picked is
    /// the top of the wall, (0, 0, 3000) to (6000, 0, 3000). In the plug-in's frame the stations lie
    /// on that edge: one extra detail gives the stations x = 0, 3000 and 6000.
    /// </summary>
    [Collection("Model")]
    public class PartsConnectionTests
    {
        /// <summary>
        /// The object ids matter: the picks name 1 and 2 as wall and slab, the tests expect only
        /// ids 3 and 4 as beams after a run, and father='2' means the slab.
        /// </summary>
        private const string Parts =
            "<ContourPlate id='1' name='WALL' profile='PL200'><Point x='0' y='0' z='0'/><Point x='6000' y='0' z='0'/><Point x='6000' y='0' z='3000'/><Point x='0' y='0' z='3000'/></ContourPlate>"
            + "<ContourPlate id='2' name='SLAB' profile='PL200'><Point x='0' y='-100' z='3100'/><Point x='6000' y='-100' z='3100'/><Point x='6000' y='4000' z='3100'/><Point x='0' y='4000' z='3100'/></ContourPlate>"
            + "<Beam id='3' profile='HEA200'><Point x='0' y='5000' z='3000'/><Point x='6000' y='5000' z='3000'/></Beam>"
            + "<Beam id='4' profile='HEA200' type='COLUMN'><Point x='0' y='5000' z='0'/><Point x='0' y='5000' z='3000'/></Beam>";

        /// <summary>
        /// One pick of wall and slab, followed by the two edge points, in the order DefineInput
        /// reads them.
        /// </summary>
        private const string EdgePicks = "<Objects><Object id='1'/><Object id='2'/></Objects><Point x='0' y='0' z='3000'/><Point x='6000' y='0' z='3000'/>";

        /// <summary>The plug-in on a new model with these picks and "name=value" data, the rest unset.</summary>
        private static CSPartsconnectionNetm071Plugin Open(string picks, string[] values)
        {
            // Each call gets a new GUID folder, so saved models never mix between tests; this
            // class does not delete the folders.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "model.xml"), "<Model><Objects>" + Parts + "</Objects><Picks>" + picks + "</Picks></Model>");
            Environment.SetEnvironmentVariable("TEKLA_MODEL", folder);
            // The store is reset only after the variable names the new folder; Connect later reads
            // the saved file back through ModelStore.Folder.
            ModelStore.Reset();

            // Splitting with a limit of 2 keeps any later '=' inside the value. A repeated name
            // makes ToDictionary throw.
            var given = values.Select(v => v.Split(new[] { '=' }, 2)).ToDictionary(v => v[0], v => v[1]);
            var data = new StructuresData();
            foreach (var field in typeof(StructuresData).GetFields())
            {
                // Keys are matched against the attribute name, not the C# field name. A public
                // field without StructuresFieldAttribute would throw here.
                string name = field.GetCustomAttribute<StructuresFieldAttribute>().AttributeName;
                // Given values are converted with the invariant culture, so "0.5" parses the same
                // on every machine. An absent int gets int.MinValue, an absent double gets
                // -2147483648.0 (the same number), and other fields get an empty string.
                field.SetValue(data, given.ContainsKey(name) ? Convert.ChangeType(given[name], field.FieldType, CultureInfo.InvariantCulture)
                    : field.FieldType == typeof(int) ? int.MinValue : field.FieldType == typeof(double) ? -2147483648.0 : (object)string.Empty);
            }
            return new CSPartsconnectionNetm071Plugin(data);
        }

        private static StructuresDataPlugin Data(CSPartsconnectionNetm071Plugin plugin)
        {
            // The plug-in keeps its parsed input in the private field mData. Reflection reads it
            // so tests can check what DefineInput stored and pass it on to PartsConnection.
            return (StructuresDataPlugin)typeof(CSPartsconnectionNetm071Plugin).GetField("mData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(plugin);
        }

        /// <summary>
        /// Picks wall, slab and edge, runs what the licence check guards in Run (Plugin.cs:116-213,
        /// in that order) and gives the model as saved.
        /// </summary>
        private static XElement Connect(params string[] values)
        {
            var plugin = Open(EdgePicks, values);
            // DefineInput must run first, because it fills wall, slab, thirdPart and firstPoint in
            // mData, and every later step reads them.
            plugin.DefineInput();
            var mData = Data(plugin);
            var model = new Model();
            var workPlaneHandler = model.GetWorkPlaneHandler();
            // The SetPlane calls below change the current plane. It is saved here and restored in
            // finally, so the next test does not start in a shifted frame.
            var original = workPlaneHandler.GetCurrentTransformationPlane();
            var pc = new PartsConnection(ref mData, ref model, LayoutConstants.bx);
            try
            {
                CoordinateSystem cs;
                Point gPoint;
                // Produces the connection frame cs and the helper point gPoint; both feed the
                // plane set-up that follows.
                pc.ComputeHelpPoints(mData.wall, mData.slab, out cs, out gPoint, mData.thirdPart);

                var planeWall2 = new CSlib.SetPlane(model);
                planeWall2.AddModelObjects(mData.wall, mData.slab);
                planeWall2.Begin(cs);
                // Evaluated while the wall-and-slab plane is active. dir is 1 when the slab lies
                // in minus Z and -1 otherwise, and it flips the X axis of the next plane.
                int dir = pc.IsSlabInMinusZ(mData.slab) ? 1 : -1;
                // The plane is ended before the same SetPlane begins again, this time also
                // carrying the temporary side-line beam and the two points.
                planeWall2.End();
                planeWall2.AddModelObjects(PartsConnection.slabSideLineBeam);
                planeWall2.AddPoints(cs.Origin, gPoint);
                planeWall2.Begin(cs.Origin, cs.AxisX * dir, cs.AxisY);
                Point vBase;
                pc.MoveCoordSystem(mData.wall, mData.slab, gPoint, out vBase);
                var planeSlabSideLine = new CSlib.SetPlane(model);
                planeSlabSideLine.AddModelObjects(PartsConnection.slabSideLineBeam, mData.wall, mData.slab);
                // A frame at vBase whose axes are parallel to the global axes, used for all
                // remaining steps.
                planeSlabSideLine.Begin(new CoordinateSystem(vBase, new Vector(1000, 0, 0), new Vector(0, 1000, 0)));

                pc.ComputeSlabSideBeamForCuts(mData.slab);
                // A fitting is built here only for a cut without a plane (cutsCB1 > 0, cutsCB2 ==
                // 0), which is why the test row 1,1,0... row 1,0,0 expects a Fitting.
                if (mData.cutsCB1 > 0 && mData.cutsCB2 == 0)
                {
                    pc.CreateFitting(mData.wall, mData.slab, cs);
                }
                pc.ComputeAnchorDistributionInX(mData.wall, mData.slab);
                pc.CreateCCPDetails(mData.wall, mData.slab, mData.thirdPart, cs);
                pc.CreateCCPParts(mData.wall, mData.slab, mData.thirdPart, cs);
                pc.CreateItems(mData.wall, mData.slab, mData.thirdPart, cs);
                pc.CreateCCPSeams(mData.wall, mData.slab, cs);
                pc.CreateCCPJoints(mData.wall, mData.slab);
                pc.CreateSlabCuts(mData.wall, mData.slab, cs);
                pc.CreateExtraCuts(mData.wall, mData.slab, cs);
                // CreateFastBoneObject is private, so it is invoked by reflection; an exception
                // inside it arrives wrapped in TargetInvocationException.
                typeof(CSPartsconnectionNetm071Plugin).GetMethod("CreateFastBoneObject", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(plugin, null);
            }
            finally
            {
                // Runs even when a step throws, removing the temporary side-line beam and
                // restoring the saved plane. CommitChanges below is then skipped.
                pc.deleteTempBeam();
                workPlaneHandler.SetCurrentTransformationPlane(original);
            }
            model.CommitChanges();
            // The XML is reloaded from disk, so the assertions see what was actually written.
            return XDocument.Load(Path.Combine(ModelStore.Folder, "model.xml")).Root.Element("Objects");
        }

        private static double[] Point(XElement element)
        {
            var point = element.Element("Point");
            // Only the first Point child is read; an element without one throws here.
            return new[] { (double)point.Attribute("x"), (double)point.Attribute("y"), (double)point.Attribute("z") };
        }

        private static double[] StationsX(XElement objects, string type)
        {
            // Types that nest their position in an Input child are read from there. The x value is
            // rounded to 3 decimals, so 1772.7272... becomes 1772.727.
            return objects.Elements(type).Select(e => Math.Round(Point(e.Element("Input") ?? e)[0], 3)).ToArray();
        }

        [Fact]
        public void DefineInputRepeatsThePickUntilTwoPartsAndKeepsThreeWithTheEdge()
        {
            // The first pick holds only the wall, so DefineInput asks again. The second pick holds
            // all four parts, of which only the first three are kept.
            var plugin = Open("<Objects><Object id='1'/></Objects><Objects><Object id='1'/><Object id='2'/><Object id='3'/><Object id='4'/></Objects>"
                + "<Point x='0' y='0' z='3000'/><Point x='6000' y='0' z='3000'/>", new string[0]);

            var input = plugin.DefineInput();

            Assert.Equal(new[] { 1, 2, 3 }, input.Take(3).Select(i => ((Identifier)i.GetInput()).ID));
            // The input holds three part identifiers and then the two edge points, so index 4 is
            // the second point.
            Assert.Equal(new Point(6000, 0, 3000), input[4].GetInput());
            var data = Data(plugin);
            Assert.True(data.isInputValid);
            Assert.Equal(new[] { 1, 2, 3 }, new[] { data.wall, data.slab, data.thirdPart }.Select(p => p.Identifier.ID));
            Assert.Equal(new Point(0, 0, 3000), data.firstPoint);
        }

        [Fact]
        public void CancelledEdgePickLeavesTheInputInvalid()
        {
            // Only one of the two edge points is picked.
            var plugin = Open("<Objects><Object id='1'/><Object id='2'/></Objects><Point x='0' y='0' z='3000'/>", new string[0]);

            // Only the two part inputs come back.
            Assert.Equal(2, plugin.DefineInput().Count);
            Assert.False(Data(plugin).isInputValid);
        }

        [Fact]
        public void ThreeStationsGetTheDetailComponentItemSeamAndJoints()
        {
            // One extra detail gives the stations 0, 3000 and 6000. Each row's options carry the
            // suffix 1.
            var objects = Connect("numberExtraDet=1", "ccpdName1=Slab support detail", "ccpdCreatePos1=1", "ccpdConTo1=1",
                "ccppName1=Wall slab anchor", "ccppCreatePos1=1", "ccppRotation1=1", "itemCreatePos1=1", "itemShape1=PL20*100", "itemName1=ANCHOR",
                "ccpsName1=Joint seam", "ccpsCreatePos1=1", "ccpjName=Wall slab joint", "ccpjAppNr=2", "ccpjNr=15");

            var stations = new[] { 0.0, 3000, 6000 };
            Assert.Equal(stations, StationsX(objects, "Detail"));
            // With ccpdConTo1=1, each detail's primary is object 2, the slab.
            Assert.All(objects.Elements("Detail"), d => Assert.Equal(new[] { "Slab support detail", "2" }, new[] { (string)d.Attribute("name"), (string)d.Attribute("primary") }));
            Assert.Equal(stations, StationsX(objects, "Component"));
            // ccppRotation1=1 appears as "90" in each component's last attribute.
            Assert.All(objects.Elements("Component"), c => Assert.Equal("90", (string)c.Elements("Attribute").Last().Attribute("value")));
            Assert.Equal(stations, StationsX(objects, "Brep"));
            Assert.Equal(stations, StationsX(objects, "Seam"));
            Assert.All(objects.Elements("Seam"), s => Assert.Equal(new[] { 1, 2 }, new[] { (int)s.Attribute("primary"), (int)s.Element("Secondary").Attribute("id") }));
            // Every created object sits on the picked edge, at y 0 and z 3000.
            Assert.All(new[] { "Detail", "Component", "Brep", "Seam" }, type => Assert.All(objects.Elements(type), e => Assert.Equal(new[] { 0.0, 3000 }, Point(e.Element("Input") ?? e).Skip(1))));
            // Two connections: the named joint with number -1, and an unnamed one whose number
            // 20000015 comes from ccpjAppNr=2 and ccpjNr=15.
            Assert.Equal(new[] { "Wall slab joint/-1", "/20000015" }, objects.Elements("Connection").Select(c => c.Attribute("name").Value + "/" + c.Attribute("number").Value));
            // Only the model's beam and column remain, because the temporary side-line beam was
            // deleted in finally.
            Assert.Equal(new[] { "3", "4" }, objects.Elements("Beam").Select(b => (string)b.Attribute("id")));
        }

        [Theory]
        [InlineData(0, 0, false)]
        [InlineData(1, 3, false)]
        [InlineData(2, 0, true)]
        public void ItemConnectionWeldsOrCastsTheItemToTheWall(int connection, int welds, bool inWallAssembly)
        {
            // Setting weldSizeAbove=6 lets the count below pick out the welds made for items.
            var objects = Connect("numberExtraDet=1", "itemCreatePos1=1", "itemShape1=PL20*100", "itemConnection1=" + connection, "weldSizeAbove=6");

            var items = objects.Elements("Brep").ToList();
            // A weld counts when the wall (id 1) is main, an item is secondary and its size above
            // is 6. Mode 1 gives three such welds, one per station.
            Assert.Equal(welds, objects.Elements("Weld").Count(w => (int)w.Attribute("main") == 1 && items.Any(i => i.Attribute("id").Value == w.Attribute("secondary").Value) && (double)w.Attribute("sizeAbove") == 6));
            var wallAssembly = (string)objects.Elements("ContourPlate").First().Attribute("assembly");
            // Mode 2 puts every item into the wall's assembly; the wall is the first ContourPlate.
            Assert.Equal(inWallAssembly, wallAssembly != null && items.All(i => (string)i.Attribute("assembly") == wallAssembly));
        }

        [Theory]
        [InlineData(0, new[] { 0.0, 3000, 6000 })]
        [InlineData(1, new[] { 0.0, 3000 })]
        [InlineData(2, new[] { 3000.0, 6000 })]
        public void LeftRightDropsTheEndOrTheStartStation(int leftRight, double[] stations)
        {
            var objects = Connect("numberExtraDet=1", "leftRight=" + leftRight, "itemCreatePos1=1", "itemShape1=PL20*100");

            Assert.Equal(stations, StationsX(objects, "Brep"));
        }

        [Fact]
        public void ExtrasBeyondTheLimitKeepTheLastStationAtTheRangeEnd()
        {
            // Twelve values are given for each end, while numberExtraDet is 10.
            string twelve = string.Join(" ", Enumerable.Repeat("100", 12));
            var objects = Connect("distStart=500", "distEnd=500", "numberExtraDet=10", "extraDistStart=" + twelve, "extraDistEnd=" + twelve,
                "itemCreatePos1=1", "itemShape1=PL20*100");

            // Ten extras of 100 at each end, then ten extra details in 3000 left over: 11 gaps of 272.7.
            var stations = StationsX(objects, "Brep");
            // Indices 0 to 10 run from 500 to 1500 in steps of 100, indices 11 to 20 are the ten
            // details from 1772.727 on, and indices 21 to 31 run from 4500 to 5500: 11 + 10 + 11 =
            // 32.
            Assert.Equal(32, stations.Length);
            Assert.Equal(new[] { 500.0, 600, 1500, 1772.727, 4500, 4600, 5500 }, new[] { 0, 1, 10, 11, 21, 22, 31 }.Select(i => stations[i]));
        }

        [Theory]
        [InlineData("Plate connection", 1, 1)]
        [InlineData("Slab support detail", 0, 1)]
        [InlineData("Slab support detail", 1, 3)]
        [InlineData("", 1, 1)]
        public void DetailRowsNeedACustomDetailTypeAPositionAndAPart(string name, int createPos, int connectTo)
        {
            // The rows fail in different ways: a name that is not the custom detail type, position
            // 0, connect-to 3, and an empty name. Each one alone yields no detail.
            var objects = Connect("numberExtraDet=1", "ccpdName1=" + name, "ccpdCreatePos1=" + createPos, "ccpdConTo1=" + connectTo);

            Assert.Empty(objects.Elements("Detail"));
        }

        [Theory]
        [InlineData(1, 1, 0, "CutPlane", 100)]
        [InlineData(1, 1, 2, "CutPlane", -100)]
        [InlineData(1, 0, 0, "Fitting", 100)]
        public void CutPlaneOrFittingLiesOnTheChosenWallFace(int cut, int plane, int face, string type, double y)
        {
            // cutsCB2 chooses CutPlane (1) or Fitting (0). cutsCB3 = 0 puts the object on the wall
            // face at y 100, and 2 puts it on the face at y -100.
            var objects = Connect("cutsCB1=" + cut, "cutsCB2=" + plane, "cutsCB3=" + face);

            var boolean = objects.Elements().Single(e => e.Name.LocalName == "CutPlane" || e.Name.LocalName == "Fitting");
            Assert.Equal(type, boolean.Name.LocalName);
            Assert.Equal("2", (string)boolean.Attribute("father"));
            Assert.Equal(new[] { 0.0, y, 3000 }, Point(boolean));
            // The origin lies on the edge at z 3000 and AxisY points straight up.
            Assert.Equal(new[] { "0", "0", "1000" }, boolean.Element("AxisY").Attributes().Select(a => a.Value));
        }

        [Fact]
        public void NotchReachesItsOpeningAndStopsAtThePlaceholderCulture()
        {
            // The opening's profile is formatted with a culture named by string table id 27768,
            // whose text is not in the project.
            var exception = Assert.Throws<CultureNotFoundException>(() => Connect("cutsCB4=1"));

            Assert.Contains("[27768]", exception.Message);
        }

        [Fact]
        public void NotchSamplesTheSlabBandWithSixRays()
        {
            // Seen with Y up and Z across the slab, the band of 100 below the slab's top face.
            Open(string.Empty, new string[0]);
            var model = new Model();
            // The plane's X is global X and its Y is global Z, so each hit's Y is a height.
            model.GetWorkPlaneHandler().SetCurrentTransformationPlane(new TransformationPlane(new Point(), new Vector(1, 0, 0), new Vector(0, 0, 1)));
            // The arguments are the list to fill, 3200 (the slab's top face), a band depth of 100,
            // and the slab's solid.
            var arguments = new object[] { new ArrayList(), 3200.0, 100.0, ((Part)model.SelectModelObject(new Identifier(2))).GetSolid() };
            typeof(PartsConnection).GetMethod("adAdvCenter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new PartsConnection(), arguments);
            // The points already in the list keep their local coordinates; restoring the plane
            // only protects later tests.
            model.GetWorkPlaneHandler().SetCurrentTransformationPlane(new TransformationPlane());

            var hits = ((ArrayList)arguments[0]).Cast<Point>().ToList();
            Assert.Equal(12, hits.Count);
            // Twelve hits over six distinct heights means two hits per ray. The rays run every 20
            // from 3200 down to 3100, with the two end rays set 0.26 inside the band.
            Assert.Equal(new[] { 3199.74, 3180, 3160, 3140, 3120, 3100.26 }, hits.Select(p => Math.Round(p.Y, 2)).Distinct());
        }

        [Theory]
        [InlineData(0, "Beam")]
        [InlineData(1, "ContourPlate")]
        [InlineData(2, "ContourPlate")]
        public void ExtraCutsCutTheSlabAtEveryStationInBothBands(int cutType, string cutter)
        {
            // cutsCB9 turns the extra cuts on and cutsCB7 chooses the cutter's type.
            var objects = Connect("numberExtraDet=1", "cutsCB9=1", "cutsCB7=" + cutType);

            var cuts = objects.Elements("BooleanPart").ToList();
            // Three stations times two bands gives six cuts.
            Assert.Equal(6, cuts.Count);
            Assert.All(cuts, c => Assert.Equal(new[] { "2", cutter }, new[] { (string)c.Attribute("father"), c.Elements().First().Name.LocalName }));
            // Each cut's centre is taken as the mean x of the cutter's points and the z of its
            // first point.
            var centres = cuts.Select(c => c.Elements().First().Elements("Point").ToList())
                .Select(points => new[] { Math.Round(points.Average(p => (double)p.Attribute("x")), 3), (double)points[0].Attribute("z") }).ToList();
            Assert.Equal(new[] { 0.0, 0, 3000, 3000, 6000, 6000 }, centres.Select(c => c[0]));
            // The two bands lie 50.13 above and below z 3100, the slab's mid-plane.
            Assert.Equal(new[] { 3150.13, 3049.87 }, centres.Select(c => c[1]).Distinct());
        }
    }
}
