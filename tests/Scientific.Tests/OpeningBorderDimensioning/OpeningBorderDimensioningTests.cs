using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using CS_Opening_and_border_dimensioning_Net_m061;
using Tekla.Structures.Drawing.Tools;
using Xunit;
using DrawingPart = Tekla.Structures.Drawing.Part;
using Model = Tekla.Structures.Model.Model;
using ModelStore = Tekla.Structures.Model.ModelStore;

namespace Scientific.Tests.OpeningBorderDimensioning
{
    /// <summary>
    /// A plate PL20 3000*2000 in the XY plane, shown in view 101 (scale 20, with a text 102) of
    /// drawing 100, with rectangular openings cut by plates (class 7, name OPENING) and a round
    /// hole cut by a rod D100 (class 8, name HOLE) at (2200, 1000).
    /// </summary>
    [Collection("Model")]
    public class OpeningBorderDimensioningTests
    {
        private const string Plate =
            "<ContourPlate id='1' name='WALL' profile='PL20' class='1'><Point x='0' y='0' z='0'/><Point x='3000' y='0' z='0'/><Point x='3000' y='2000' z='0'/><Point x='0' y='2000' z='0'/></ContourPlate>";

        private const string Hole =
            "<BooleanPart id='4' father='1' type='BOOLEAN_CUT'><Beam id='5' name='HOLE' profile='D100' class='8'><Point x='2200' y='1000' z='-100'/><Point x='2200' y='1000' z='100'/></Beam></BooleanPart>";

        private static string Opening(int id, double x1, double y1, double x2, double y2)
        {
            return $"<BooleanPart id='{id}' father='1' type='BOOLEAN_CUT'><ContourPlate id='{id + 1}' name='OPENING' profile='PL100' class='7'><Point x='{x1}' y='{y1}' z='0'/><Point x='{x2}' y='{y1}' z='0'/><Point x='{x2}' y='{y2}' z='0'/><Point x='{x1}' y='{y2}' z='0'/></ContourPlate></BooleanPart>";
        }

        private static string Open(string objects, bool active = true, string pick = "<Object id='1'/>", bool system = true)
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(folder, system ? "System" : "attributes"));
            File.WriteAllText(Path.Combine(folder, "model.xml"), "<Model><Objects>" + objects + "</Objects><Picks>" + pick + "</Picks><Drawings><Drawing id='100' active='" + active.ToString().ToLower()
                + "'><View id='101' scale='20' origin='0 0 0' axisX='1 0 0' axisY='0 1 0'><Object id='1'/><Text id='102' point='0 0 0' text='NOTE'/></View></Drawing></Drawings></Model>");
            Environment.SetEnvironmentVariable("TEKLA_MODEL", folder);
            ModelStore.Reset();
            return folder;
        }

        private static StructuresData Data()
        {
            return new StructuresData
            {
                Enabled = 1, DimensionOpenings = 1, OpeningHorizontal = 1, OpeningVertical = 1, DimensionHoles = 1, HoleHorizontal = 1, HoleVertical = 1,
                ExcludedClasses = "", ExcludedNames = "", DimensionBorder = 1, DimInside = 1, DistDimInside = 100, UserDimInside = "",
                DimOutside = 1, DistDimOutside = 100, UserDimOutside = "", DistDashDimension = 2,
            };
        }

        /// <summary>DefineInput, then what the licence check guards in Run (DoActions); the saved view.</summary>
        private static XElement Dimension(string folder, StructuresData data)
        {
            var plugin = new CSOpeningandborderdimensioningNetm061Plugin(data);
            var input = plugin.DefineInput()[0];
            var part = (DrawingPart)InputDefinitionFactory.GetDrawingObject(input);
            typeof(CSOpeningandborderdimensioningNetm061Plugin).GetMethod("DoActions", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(plugin, new object[] { InputDefinitionFactory.GetView(input), new Model().SelectModelObject(part.ModelIdentifier), part });
            new Model().CommitChanges();
            return XDocument.Load(Path.Combine(folder, "model.xml")).Descendants("View").Single();
        }

        /// <summary>Each dimension set: "up: start-end start-end ..." (x,y).</summary>
        private static List<string> Sets(XElement view)
        {
            return view.Elements("StraightDimensionSet").Select(set => (string)set.Attribute("up") + ":" + string.Concat(view.Elements("StraightDimension")
                .Where(d => (string)d.Attribute("set") == (string)set.Attribute("id")).Select(d => " " + Xy(d, "start") + "-" + Xy(d, "end")))).ToList();
        }

        private static string Xy(XElement element, string name)
        {
            return string.Join(",", ((string)element.Attribute(name)).Split(' ').Take(2));
        }

        /// <summary>Each added text: "text@x,y/height".</summary>
        private static List<string> Texts(XElement view)
        {
            return view.Elements("Text").Skip(1).Select(t => (string)t.Attribute("text") + "@" + Xy(t, "point") + "/" + (string)t.Attribute("height")).ToList();
        }

        [Theory]
        [InlineData(true, "<Object id='1'/>", 1)]
        [InlineData(true, "<Object id='102'/>", 0)]
        [InlineData(true, "", 0)]
        [InlineData(false, "<Object id='1'/>", -1)]
        public void PickTakesADrawingPartOfTheOpenDrawing(bool active, string pick, int inputs)
        {
            Open(Plate, active, pick);

            var input = new CSOpeningandborderdimensioningNetm061Plugin(Data()).DefineInput();

            Assert.Equal(inputs, input?.Count ?? -1);
            if (inputs == 1)
            {
                Assert.Equal(20, ((Tekla.Structures.Drawing.View)InputDefinitionFactory.GetView(input[0])).Attributes.Scale);
                Assert.Equal(1, ((DrawingPart)InputDefinitionFactory.GetDrawingObject(input[0])).ModelIdentifier.ID);
            }
        }

        /// <summary>
        /// Chains from the plate's left and lower side to the opening's sides and the hole's centre;
        /// the border lengths inside the outline (text file "border": height 5, so 2*20 + 5*20/2 = 90
        /// from the edge) and the opening's lengths outside it (default height 2: 60 from the edge).
        /// </summary>
        [Fact]
        public void OpeningAndHoleGetDimensionsAndTheBorderItsLengths()
        {
            string folder = Open(Plate + Opening(2, 500, 600, 1100, 1000) + Hole);
            Directory.CreateDirectory(Path.Combine(folder, "attributes"));
            File.WriteAllText(Path.Combine(folder, "attributes", "border.tex"), "font_height=5");
            var data = Data();
            data.UserDimInside = "border";

            var view = Dimension(folder, data);

            Assert.Equal(new[]
            {
                "0 1 0: 0,1000-500,1000 500,1000-1100,1000", "-1 0 0: 500,0-500,600 500,600-500,1000",
                "0 1 0: 0,1000-2200,1000", "-1 0 0: 2200,0-2200,1000",
            }, Sets(view));
            Assert.Equal(new[]
            {
                "2000@90,1000/5", "3000@1500,1910/5", "2000@2910,1000/5", "3000@1500,90/5",
                "600@800,540/2", "400@440,800/2", "600@800,1060/2", "400@1160,800/2",
            }, Texts(view));
            Assert.False(File.Exists(Path.Combine(folder, "System", "standard.sbl")));
        }
        /// <summary>Cutters whose class or (upper-cased) name is listed make no opening; the others do.</summary>
        [Theory]
        [InlineData("", "hole", "0 1 0: 0,1000-500,1000 500,1000-1100,1000")]
        [InlineData("7", "", "0 1 0: 0,1000-2200,1000")]
        [InlineData("8", "opening", null)]
        public void ExcludedClassesAndNamesMakeNoOpening(string classes, string names, string firstSet)
        {
            string folder = Open(Plate + Opening(2, 500, 600, 1100, 1000) + Hole);
            var data = Data();
            data.ExcludedClasses = classes;
            data.ExcludedNames = names;

            var sets = Sets(Dimension(folder, data));

            Assert.Equal(firstSet == null ? 0 : 2, sets.Count);
            Assert.Equal(firstSet, sets.FirstOrDefault());
        }

        /// <summary>
        /// Two openings one above the other, 400 apart, share the horizontal chain (one set, the
        /// middle of the run); a cut into the top right corner makes no opening, and with the
        /// inside texts off only its two edges get their lengths, inside the outline.
        /// </summary>
        [Fact]
        public void AlignedOpeningsShareAChainAndBorderCutsGetTheirLengths()
        {
            string folder = Open(Plate + Opening(2, 500, 200, 1100, 600) + Opening(6, 500, 1000, 1100, 1400) + Opening(8, 2600, 1500, 3100, 2100));
            var data = Data();
            data.DimInside = 0;

            var view = Dimension(folder, data);

            Assert.Equal(new[]
            {
                "0 1 0: 0,1400-500,1400 500,1400-1100,1400", "-1 0 0: 500,0-500,200 500,200-500,600", "-1 0 0: 500,0-500,1000 500,1000-500,1400",
            }, Sets(view));
            Assert.Equal(10, Texts(view).Count);
            Assert.Equal(new[] { "500@2540,1750/2", "400@2800,1440/2" }, Texts(view).Skip(8));
        }

        /// <summary>
        /// The symbol file the texts are drawn under is put back as it was; where the System
        /// folder is missing it cannot be written and no text is drawn.
        /// </summary>
        [Theory]
        [InlineData(true, 8)]
        [InlineData(false, 0)]
        public void SymbolFileIsPutBackOrNothingIsDrawn(bool system, int texts)
        {
            string folder = Open(Plate + Opening(2, 500, 600, 1100, 1000), system: system);
            string file = Path.Combine(folder, "System", "standard.sbl");
            if (system)
            {
                File.WriteAllText(file, "mine");
            }

            var view = Dimension(folder, Data());

            Assert.Equal(texts, Texts(view).Count);
            Assert.Equal(2, Sets(view).Count);
            Assert.Equal(system ? "mine" : null, File.Exists(file) ? File.ReadAllText(file) : null);
            Assert.False(File.Exists(file + "_csdr006backup"));
        }
    }
}
