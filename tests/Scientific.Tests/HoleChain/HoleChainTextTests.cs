/*
 * Each test writes a model file with a beam, its bolt groups, a cut and a drawing into its own
 * temporary folder, points TEKLA_MODEL there and resets the store. The picks are queued in that
 * file, so DefineInput reads them as though a user had clicked. Worker then builds the
 * dimensioning object the way Run does and calls DoIt. Results are checked by committing the model
 * and reloading the XML, so Committed must come after DoIt. OpenModel must run before
 * Plugin().DefineInput, because both depend on the folder that OpenModel sets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using PeldaRia;
using Tekla.Structures.Drawing;
using Tekla.Structures.Drawing.Tools;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;
using Xunit;
using Part = Tekla.Structures.Drawing.Part;

namespace Scientific.Tests.HoleChain
{
    /// <summary>
    /// A HEA300 beam from X 0 to 6000 with three bolt groups through its web (holes at 500, 600;
    /// 2000, 2100, 2200; 5400, 5500) and a D30 rod cutting the web at 3000, shown in view 101 of
    /// a GA drawing that looks at the web. The dimension settings Line1 give a 3.5 font.
    /// </summary>
    public class HoleChainTextTests
    {
        private const string Beam = "<Beam id='1' name='BEAM' profile='HEA300'><Point x='0' y='0' z='0'/><Point x='6000' y='0' z='0'/><Position/></Beam>";
        /// <summary>
        /// The rod crosses the beam at X 3000 from Y -300 to 300, so the cut adds a point at 3000
        /// to the chain.
        /// </summary>
        private const string Cut = "<BooleanPart id='6' father='1' type='BOOLEAN_CUT'><Beam id='7' profile='D30'><Point x='3000' y='-300' z='0'/><Point x='3000' y='300' z='0'/><Position/></Beam></BooleanPart>";
        /// <summary>
        /// Each DistX adds a hole 100 further along from the first point. Array 3 has one DistX,
        /// which gives holes at 500 and 600. Array 4 has two, which give 2000, 2100 and 2200.
        /// </summary>
        private const string WebBolts = "<BoltArray id='3' " + BoltData + "><Point x='500' y='0' z='0'/><Point x='600' y='0' z='0'/><Normal x='0' y='1' z='0'/><Position/><DistX value='100'/></BoltArray>"
            + "<BoltArray id='4' " + BoltData + "><Point x='2000' y='0' z='0'/><Point x='2100' y='0' z='0'/><Normal x='0' y='1' z='0'/><Position/><DistX value='100'/><DistX value='100'/></BoltArray>"
            + "<BoltArray id='5' " + BoltData + "><Point x='5400' y='0' z='0'/><Point x='5500' y='0' z='0'/><Normal x='0' y='-1' z='0'/><Position/><DistX value='100'/></BoltArray>";
        /// <summary>
        /// These shared bolt attributes are spliced into every BoltArray. A const may refer to one
        /// declared below it, so the order of these declarations does not matter.
        /// </summary>
        private const string BoltData = "partToBeBolted='1' partToBoltTo='1' size='16' tolerance='2' standard='M' type='BOLT_TYPE_SITE' cutLength='110' length='110' extraLength='0' thread='THREAD_IN_MATERIAL_YES' flags='11111111111'";
        // Through the top flange, seen from the side in view 101.
        private const string FlangeBolts = "<BoltArray id='8' " + BoltData + "><Point x='4000' y='0' z='145'/><Point x='4100' y='0' z='145'/><Normal x='0' y='0' z='1'/><Position/></BoltArray>";

        /// <summary>
        /// The points 0, 500, 600, 2000, 2100, 2200, 3000, 5400, 5500 and 6000 give the gaps 500,
        /// 100, 1400, 100, 100, 800, 2400, 100 and 500. The two adjacent 100 gaps collapse into (2
        /// x 100). The lone 100 stays single because 1400 separates it from the others. The gaps
        /// sum to 6000.
        /// </summary>
        private const string Chain = "500 + 100 + 1400 + (2 x 100) + 800 + 2400 + 100 + 500";

        /// <summary>
        /// Set by OpenModel and read by Committed, so that each test reloads its own model file.
        /// </summary>
        private string folder;

        /// <summary>Opens a model with the beam in a drawing of the type and the picks queued.</summary>
        private void OpenModel(string drawingType, string axisX, string picks, string extra = "")
        {
            folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(folder, "attributes"));
            // The font_height of 3.5 in Line1 is the text height that the tests expect on the
            // written text.
            File.WriteAllText(Path.Combine(folder, "attributes", "Line1.dim"), "font_name=Arial\nfont_height=3.5\n");
            // View 101 holds the beam with its Y axis up (0 0 1), so it shows the web. View 102
            // does not hold the beam; it is used to test a point picked in the wrong view.
            File.WriteAllText(Path.Combine(folder, "model.xml"), "<Model><Objects>" + Beam + WebBolts + Cut + extra + "</Objects>"
                + "<Drawings><Drawing id='100' mark='[G.1]' type='" + drawingType + "' active='true'>"
                + "<View id='101' origin='0 0 0' axisX='" + axisX + "' axisY='0 0 1'><Object id='1'/></View>"
                + "<View id='102' origin='0 0 0' axisX='1 0 0' axisY='0 1 0'/></Drawing></Drawings>"
                + "<Picks>" + picks + "</Picks></Model>");
            Environment.SetEnvironmentVariable("TEKLA_MODEL", folder);
            ModelStore.Reset();
        }

        private static DimensionHolesAlongProfileNetm046Plugin Plugin()
        {
            // The settings strings are left empty because only DefineInput is called on this
            // instance.
            return new DimensionHolesAlongProfileNetm046Plugin(new StructuresData { dimLineSetting = "", fontSize = "", UDA_LengthPropertyName = "" });
        }

        /// <summary>The worker as Run fills it from the picked input, with the options' converted codes.</summary>
        private static DimensionHolesAlongProfile Worker(List<DrawingPluginBase.InputDefinition> input, int orientation = 2, int textFormat = 1, int combine = 1, int total = 1)
        {
            // input[0] carries both the view and the picked part, and input[1] carries the point
            // where the text goes. The defaults leave the flange bolts out, group equal gaps and
            // append the total.
            return new DimensionHolesAlongProfile
            {
                View = InputDefinitionFactory.GetView(input[0]) as View,
                ProfilePart = InputDefinitionFactory.GetDrawingObject(input[0]) as Part,
                TextPositionPoint = InputDefinitionFactory.GetPoint(input[1]),
                HoleOrientationType = orientation,
                HoleUniqueDistanceType = 1,
                DimensionSettingName = "Line1",
                FontSize = "",
                TextFormat = textFormat,
                DimensionRelatedType = 1,
                CombineEqualDimensionsType = combine,
                TotalDimensionConstructAs = total,
                WriteLengthPropertyToUDA = 1,
                UDAPropertyLengthPropertyName = "",
                UDAPropertyLengthPropertyType = 3,
            };
        }

        private List<DrawingPluginBase.InputDefinition> Pick(string axisX = "1 0 0", string extra = "")
        {
            // Queues the beam, then a point at (3000, 400) in view 101, which is where the text is
            // expected to land.
            OpenModel("GADrawing", axisX, "<Object id='1'/><Point view='101' x='3000' y='400' z='0'/>", extra);
            return Plugin().DefineInput();
        }

        /// <summary>The model file as committed.</summary>
        private XElement Committed()
        {
            // Committing writes the worker's output to model.xml before the file is read.
            new Model().CommitChanges();
            return XElement.Load(Path.Combine(folder, "model.xml"));
        }

        private List<XElement> Texts()
        {
            return Committed().Descendants("Text").ToList();
        }

        [Fact]
        public void PickingAPartAndAPointInAGeneralArrangementViewGivesBothInputs()
        {
            var input = Pick();

            Assert.Equal(2, input.Count);
            Assert.Equal(1, ((Part)InputDefinitionFactory.GetDrawingObject(input[0])).ModelIdentifier.ID);
            Assert.True(InputDefinitionFactory.GetView(input[1]).IsSameDatabaseObject(InputDefinitionFactory.GetView(input[0])));
            // AxisY.Z of 1 shows that the view's coordinate system came from view 101, whose Y
            // axis points up.
            Assert.Equal(1, ((View)InputDefinitionFactory.GetView(input[0])).DisplayCoordinateSystem.AxisY.Z);
            Assert.Equal(3000, InputDefinitionFactory.GetPoint(input[1]).X);
        }

        [Theory]
        [InlineData("GADrawing", "<Object id='1'/><Point view='102' x='0' y='0' z='0'/>", 0)]  // point in another view
        [InlineData("GADrawing", "<Object id='1'/>", 0)]                                       // point pick interrupted
        [InlineData("AssemblyDrawing", "<Object id='1'/><Point view='101' x='0' y='0' z='0'/>", -1)]
        public void PicksThatDoNotFitGiveNoInput(string drawingType, string picks, int count)
        {
            OpenModel(drawingType, "1 0 0", picks);

            var input = Plugin().DefineInput();

            // A null input maps to -1, so the assembly-drawing case can be told apart from the
            // empty lists returned for a missing or wrong-view point.
            Assert.Equal(count, input == null ? -1 : input.Count);
        }

        [Fact]
        public void HolesAndCutOfTheBeamGiveOneTextWhoseChainAddsUpToTheTotal()
        {
            var input = Pick();

            Worker(input).DoIt();

            // Exactly one text is expected: at the picked point, laid along the beam axis from 0
            // to 6000, 3.5 high, and with no straight dimension drawn.
            var text = Assert.Single(Texts());
            Assert.Equal(Chain + " = 6000", (string)text.Attribute("text"));
            Assert.Equal("3000 400 0", (string)text.Attribute("point"));
            Assert.Equal("0 0 0 6000 0 0", (string)text.Attribute("along"));
            Assert.Equal("3.5", (string)text.Attribute("height"));
            Assert.Empty(Committed().Descendants("StraightDimension"));
        }

        /// <summary>
        /// FlangeBolts has no DistX, so it makes one hole at 4000, which splits 2400 into 1000 +
        /// 1400 when all holes count. Format 3 drops every space. The 4, 2 row neither groups equal
        /// gaps nor appends the total. With axisX -1 the chain reads from the other end.
        /// </summary>
        [Theory]
        [InlineData(2, 1, 1, "1 0 0", Chain + " = 6000")]  // SEENABLE leaves the flange bolts out
        [InlineData(1, 1, 1, "1 0 0", "500 + 100 + 1400 + (2 x 100) + 800 + 1000 + 1400 + 100 + 500 = 6000")]  // ALL takes the flange bolts too
        [InlineData(2, 3, 1, "1 0 0", "500+100+1400+(2x100)+800+2400+100+500=6000")]
        [InlineData(2, 4, 2, "1 0 0", "500 + 100 + 1400 + 100 + 100 + 800 + 2400 + 100 + 500")]
        [InlineData(2, 2, 1, "-1 0 0", "500+100+2400+800+(2x100)+1400+100+500 = 6000")]  // drawn right to left
        public void OptionsShapeTheChain(int orientation, int textFormat, int combine, string axisX, string expected)
        {
            var input = Pick(axisX, FlangeBolts);

            Worker(input, orientation, textFormat, combine).DoIt();

            Assert.Equal(expected, (string)Assert.Single(Texts()).Attribute("text"));
        }

        /// <summary>
        /// Write code 0 writes and 1 does not. Type 1 gives the measured value and total 2 the
        /// chain sum; both give 6000 here.
        /// </summary>
        [Theory]
        [InlineData(0, 1, 1, "6000")]  // measured, as a double
        [InlineData(0, 2, 2, "6000")]  // sum of the chain, as an integer
        [InlineData(1, 3, 1, null)]    // writing switched off
        public void TheTotalIsWrittenToThePartAttributeWhenSet(int write, int type, int total, string expected)
        {
            var input = Pick();
            var worker = Worker(input, total: total);
            worker.WriteLengthPropertyToUDA = write;
            worker.UDAPropertyLengthPropertyName = "HOLE_CHAIN";
            worker.UDAPropertyLengthPropertyType = type;

            worker.DoIt();

            // Yields null when the beam has no HOLE_CHAIN attribute, which is the expected result
            // when writing is switched off.
            Assert.Equal(expected, (string)Committed().Descendants("Beam").First().Elements("Uda").SingleOrDefault(u => (string)u.Attribute("name") == "HOLE_CHAIN")?.Attribute("value"));
        }

        [Fact]
        public void ALengthIsFormattedAsTheDrawingFormatsIt()
        {
            var view = (View)InputDefinitionFactory.GetView(Pick()[0]);
            var dimension = new PeldaRia.Dimension { View = view, DimensionName = "Line1" };

            // 1234.6 and -1234.6 round to 1235 and -1235, each away from zero.
            Assert.Equal(new[] { "1235", "-1235", "0" }, new[] { 1234.6, -1234.6, 0.0 }.Select(dimension.GetDistanceString));
            Assert.Equal(1235, dimension.GetDistanceValue(1234.6));
            // Formatting only: asking for strings and values must not add any dimension to the
            // drawing.
            Assert.Empty(Committed().Descendants("StraightDimension"));
        }
    }
}
