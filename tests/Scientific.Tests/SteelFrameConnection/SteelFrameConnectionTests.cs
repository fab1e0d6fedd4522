using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using CS_Steel_frame_connection_Net_j092;
using Tekla.Structures;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Xunit;

namespace Scientific.Tests.SteelFrameConnection
{
    /// <summary>
    /// A wall frame lying flat: a bottom plate C89*41*0.95 along X (x 0..2000), its web at
    /// y -20.5..-19.55 and its edge folds at y 20.5, flanges at z = +-44.5; studs of the same
    /// section along +Y from the plate's outer web face. The licence check blocks Run, so the
    /// tests call the worker that Run hands the options and members to.
    /// </summary>
    [Collection("Model")]
    public class SteelFrameConnectionTests
    {
        private static string Member(int id, string profile, double x1, double y1, double x2, double y2, string rotation)
        {
            return $"<Beam id='{id}' profile='{profile}' material='G550' class='1'><Point x='{x1}' y='{y1}' z='0'/><Point x='{x2}' y='{y2}' z='0'/>"
                + $"<Position plane='MIDDLE' rotation='{rotation}' depth='MIDDLE'/></Beam>";
        }

        /// <summary>Opens a model of the plate and studs of the given section at the given x.</summary>
        private static void Open(string studProfile, params double[] studs)
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            string objects = Member(1, "C89*41*0.95", 0, 0, 2000, 0, "BACK");
            for (int i = 0; i < studs.Length; i++)
            {
                objects += Member(i + 2, studProfile, studs[i], -20.5, studs[i], 2400, "FRONT");
            }
            File.WriteAllText(Path.Combine(folder, "model.xml"), "<Model><Objects>" + objects + "</Objects></Model>");
            Environment.SetEnvironmentVariable("TEKLA_MODEL", folder);
            ModelStore.Reset();
        }

        private static bool Connect(SteelFrameConnections worker, int studs)
        {
            return worker.CreateStdConnection(new Identifier(1), Enumerable.Range(2, studs).Select(id => new Identifier(id)).ToList());
        }

        /// <summary>The committed objects of a type; for cuts of the given father.</summary>
        private static List<XElement> Saved(string type, int father = 0)
        {
            new Model().CommitChanges();
            var objects = XDocument.Load(Path.Combine(ModelStore.Folder, "model.xml")).Root.Element("Objects").Elements(type);
            return objects.Where(o => father == 0 || (int)o.Attribute("father") == father).ToList();
        }

        private static string Tag(XElement element)
        {
            return (string)element.Elements("Uda").SingleOrDefault(u => (string)u.Attribute("name") == "stan")?.Attribute("value");
        }

        /// <summary>The coordinate of the cutter's (or bolt group's) points, in order.</summary>
        private static double[] Coordinates(XElement element, string axis)
        {
            var holder = element.Name == "BooleanPart" ? element.Elements().First(e => e.Name != "Uda") : element;
            return holder.Elements("Point").Select(p => Math.Round(double.Parse((string)p.Attribute(axis), CultureInfo.InvariantCulture), 3)).ToArray();
        }

        /// <summary>Cuts of the father with the cutter type; each tagged "MI".</summary>
        private static List<XElement> Cuts(int father, string cutter)
        {
            var cuts = Saved("BooleanPart", father).Where(b => b.Element(cutter) != null).ToList();
            Assert.All(cuts, cut => Assert.Equal("MI", Tag(cut)));
            return cuts;
        }

        [Fact]
        public void StudMeetingThePlateAtRightAnglesIsCutBackWithItsHolesAndDimplesTagged()
        {
            Open("C89*41*0.95", 600);

            Assert.True(Connect(new SteelFrameConnections(), 1));

            // Cut back: the stud is fitted to the inner face of the plate's web.
            var fitting = Saved("Fitting").Single();
            Assert.Equal(2, (int)fitting.Attribute("father"));
            Assert.Equal(new[] { -19.55 }, Coordinates(fitting, "y"));
            // The stud (x 579.5..620.5) widened to 46 and by the edge fold 11: lip cut at the folds.
            var lipCut = Cuts(1, "ContourPlate").Single();
            Assert.Equal(new[] { 566.0, 634, 634, 566 }, Coordinates(lipCut, "x"));
            Assert.All(Coordinates(lipCut, "y"), y => Assert.Equal(20.5, y));
            var notch = Cuts(1, "Beam").Single();
            Assert.Equal(new[] { 577.0, 623 }, Coordinates(notch, "x"));
            Assert.Equal(new[] { -20.5, -20.5 }, Coordinates(notch, "y"));
            // The swage runs 46 from the stud's end, its flanges across the stud's.
            var swage = Cuts(2, "Beam").Single();
            Assert.StartsWith("U 89.95", (string)swage.Element("Beam").Attribute("profile"));
            Assert.Equal(new[] { -20.5, 25.5 }, Coordinates(swage, "y"));
            // One hole group through each flange pair, both tagged (the first was left untagged).
            var dimples = Saved("BoltArray");
            Assert.Equal(new[] { -44.5, 44.5 }, dimples.Select(d => Coordinates(d, "z")[0]).OrderBy(z => z));
            Assert.All(dimples, d => Assert.Equal(new[] { "DIMPLE", "1", "2", "600" },
                new[] { Tag(d), (string)d.Attribute("partToBeBolted"), (string)d.Attribute("partToBoltTo"), Coordinates(d, "x")[0].ToString(CultureInfo.InvariantCulture) }));
        }

        [Fact]
        public void DetailCutsTheMemberAtThePickedPoint()
        {
            Open("C89*41*0.95");
            var worker = new SteelFrameConnections();

            var method = typeof(SteelFrameConnections).GetMethod("CreateConnectionAtPoint", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.True((bool)method.Invoke(worker, new object[] { new Identifier(1), new Point(1000, 0, 0) }));

            Assert.Equal(new[] { 966.0, 1034, 1034, 966 }, Coordinates(Cuts(1, "ContourPlate").Single(), "x"));
            var cutters = Cuts(1, "Beam").ToDictionary(b => ((string)b.Element("Beam").Attribute("profile")).Substring(0, 2), b => b);
            Assert.Equal(new[] { 977.0, 1023 }, Coordinates(cutters["10"], "x"));
            Assert.Equal(new[] { 977.0, 1023 }, Coordinates(cutters["U "], "x"));
            var dimples = Saved("BoltArray");
            Assert.Equal(new[] { -44.5, 44.5 }, dimples.Select(d => Coordinates(d, "z")[0]).OrderBy(z => z));
            Assert.All(dimples, d => Assert.Equal(new[] { "DIMPLE", "1", "1" }, new[] { Tag(d), (string)d.Attribute("partToBeBolted"), (string)d.Attribute("partToBoltTo") }));
            Assert.Empty(Saved("Fitting"));
        }

        [Fact]
        public void StudsCloserThanTheMinimumCutShareOneLipCutAndNotch()
        {
            // 579.5..620.5 and 624.5..665.5 come within 46 of each other: merged to 579.5..665.5.
            Open("C89*41*0.95", 600, 645);

            Assert.True(Connect(new SteelFrameConnections(), 2));

            Assert.Equal(new[] { 568.5, 676.5, 676.5, 568.5 }, Coordinates(Cuts(1, "ContourPlate").Single(), "x"));
            Assert.Equal(new[] { 579.5, 665.5 }, Coordinates(Cuts(1, "Beam").Single(), "x"));
            Assert.Equal(2, Saved("Fitting").Count);
            Assert.Single(Cuts(2, "Beam"));
            Assert.Single(Cuts(3, "Beam"));
            Assert.Equal(4, Saved("BoltArray").Count);
        }

        [Fact]
        public void TrussToolCutsTheStudEnd()
        {
            Open("C89*41*0.95", 600);
            var worker = new SteelFrameConnections { TrussTool = true };

            Assert.True(Connect(worker, 1));

            var trussCut = Saved("BooleanPart", 2).Single(b => b.Element("ContourPlate") != null);
            Assert.Equal("MTC", Tag(trussCut));
            Assert.Equal("PL99.0000000000", (string)trussCut.Element("ContourPlate").Attribute("profile"));
        }

        [Fact]
        public void CutBackOffGivesNoFittingAndUnplacedDimplesNoHoles()
        {
            // The plug-in hands "Off" on; it matches neither string table entry (placeholders).
            Open("C89*41*0.95", 600);
            var worker = new SteelFrameConnections { CutBackType = "Off", PlaceDimples = false };

            Assert.True(Connect(worker, 1));

            Assert.Empty(Saved("Fitting"));
            Assert.Empty(Saved("BoltArray"));
            Assert.Single(Cuts(1, "ContourPlate"));
            Assert.Single(Cuts(2, "Beam"));
        }

        [Fact]
        public void ASecondaryThatIsNoBeamIsSkipped()
        {
            // A control line picked among the studs (id 3) is passed over; the stud is connected.
            Open("C89*41*0.95", 600);
            new ControlLine(new LineSegment(new Point(0, 0, 0), new Point(0, 2400, 0)), false).Insert();

            Assert.True(Connect(new SteelFrameConnections(), 2));

            Assert.Single(Cuts(2, "Beam"));
        }

        [Fact]
        public void StudOfAnotherHeightIsLeftOut()
        {
            Open("C150*41*0.95", 600);

            Assert.False(Connect(new SteelFrameConnections(), 1));

            Assert.Empty(ModelStore.Inserted);
        }
    }
}
