/*
 * Checks the RaltaVia support bracket plug-in on a model of three beams. Plugin sets
 * StructuresData fields by name, and Settings and Call reach private members by reflection.
 * RunGuarded replays the steps Run takes once its licence check passes: select the picked parts,
 * move into the middle part's plane, cut, then build the main member, two arms and welds in nested
 * SetPlane levels before unwinding them. Results are found through ModelStore.Inserted by type and
 * reloaded by id with Read. The Model collection keeps these tests from running in parallel, since
 * they share TEKLA_MODEL and the store.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using pelnovel;
using RaltaVia;
using Tekla.Structures;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;
using Xunit;
using InputDefinition = Tekla.Structures.Plugins.PluginBase.InputDefinition;

namespace Scientific.Tests.RaltaVia
{
    /// <summary>
    /// Three HEA200 beams along X (0..6000) at y = 0, 1000 and 2000, centred on z = 0 (z -95..95,
    /// y +-100); the picks are the given objects, then a point on the middle beam.
    /// </summary>
    [Collection("Model")]
    public class SupportBracketTests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        private static void OpenModel(string pickedIds, double pickX = 1000)
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            // Beam n runs at y = (n - 1) * 1000, so the middle beam is id 2 at y 1000. Object 4 is
            // a control point that no test here picks.
            string beams = string.Concat(new[] { 1, 2, 3 }.Select(id => $"<Beam id='{id}' name='BEAM' profile='HEA200' material='S235JR'>"
                + $"<Point x='0' y='{(id - 1) * 1000}' z='0'/><Point x='6000' y='{(id - 1) * 1000}' z='0'/><Position plane='MIDDLE' rotation='FRONT' depth='MIDDLE'/></Beam>"));
            // Ids are split on single spaces, and each becomes one picked object ahead of the
            // picked point.
            string picks = string.Concat(pickedIds.Split(' ').Select(id => $"<Object id='{id}'/>"));
            File.WriteAllText(Path.Combine(folder, "model.xml"), $"<Model><Objects>{beams}<ControlPoint id='4'><Point x='0' y='0' z='0'/></ControlPoint></Objects>"
                + $"<Picks><Objects>{picks}</Objects><Point x='{pickX}' y='1000' z='0'/></Picks></Model>");
            Environment.SetEnvironmentVariable("TEKLA_MODEL", folder);
            ModelStore.Reset();
        }

        /// <summary>The plug-in with its data as the host fills it (empty values) and the values given.</summary>
        private static RaltaViaPlugin Plugin(Dictionary<string, object> values)
        {
            var data = new StructuresData();
            foreach (var field in typeof(StructuresData).GetFields())
            {
                // Values are stored as given, with no conversion, so each must already have the
                // field's type. FieldInfo.SetValue rejects an int for a double field, hence 6.0
                // rather than 6.
                field.SetValue(data, values.ContainsKey(field.Name) ? values[field.Name]
                    : field.FieldType == typeof(int) ? int.MinValue : field.FieldType == typeof(double) ? -2147483648.0 : (object)string.Empty);
            }
            return new RaltaViaPlugin(data);
        }

        private static BeamSettings Settings(RaltaViaPlugin plugin)
        {
            return (BeamSettings)typeof(RaltaViaPlugin).GetField("_Parameters", Private).GetValue(plugin);
        }

        private static T Call<T>(RaltaViaPlugin plugin, string method, params object[] arguments)
        {
            return (T)typeof(RaltaViaPlugin).GetMethod(method, Private).Invoke(plugin, arguments);
        }

        private static T Read<T>(int id) where T : ModelObject, new()
        {
            // A fresh object with only the id set, filled from the model by Select.
            var modelObject = new T { Identifier = new Identifier(id) };
            modelObject.Select();
            return modelObject;
        }

        private static List<int> Inserted(string type)
        {
            // The ids the store records as inserted, kept where the recorded type name matches, in
            // the store's order.
            return ModelStore.Inserted.Where(id => ModelStore.Types[id] == type).ToList();
        }

        /// <summary>
        /// What the licence check guards in Run (RaltaViaPlugin.cs:126-397), step by step, with the
        /// plug-in's own methods.
        /// </summary>
        private static void RunGuarded(RaltaViaPlugin plugin, List<InputDefinition> input)
        {
            var settings = Settings(plugin);
            // Loads the settings from the data; the rest of the run relies on them taking the
            // plane from the input.
            settings.GetParametersFromDynamicPanel();
            Assert.True(settings._UsePlaneFromInput);
            var parts = new List<Part>();
            typeof(RaltaViaPlugin).GetField("_Parts", Private).SetValue(plugin, parts);
            var setPlane = new SetPlane(settings._Model);
            // Every input but the last is a part identifier. A part picked twice is added once,
            // and each added part is registered so that it moves with the planes below.
            foreach (var definition in input.Take(input.Count - 1))
            {
                var part = (Part)settings._Model.SelectModelObject((Identifier)definition.GetInput());
                if (!parts.Exists(p => p.Identifier.ID == part.Identifier.ID))
                {
                    parts.Add(part);
                    setPlane.AddModelObjects(part);
                }
            }
            // The last input is the picked point, registered the same way.
            var pickedPoint = (Point)input.Last().GetInput();
            setPlane.AddPoints(pickedPoint);
            var system = parts[1].GetCoordinateSystem();
            var axisY = system.AxisX.GetNormal();
            // Origin and X axis are the middle part's. The Y axis is the X axis turned a quarter
            // about global Z, so for beams along global X it is (0, 1, 0).
            setPlane.Begin(system.Origin, system.AxisX, -1 * new Vector(axisY.Y, -axisY.X, 0.0));
            parts.Sort((a, b) => Call<int>(plugin, "SortPartsByMinimumPointAndZ", a, b));

            // The main member's thickness comes from its profile text, or from the class default
            // when ProfileSL is empty. A result of 0 or less also falls back to that default, and
            // the arm thickness uses the same default.
            double thicknessMB = settings._ProfileSL != "" ? plugin.GetProperty(ref settings._ProfileSL, ResourceStrings.Lookup(3838), ResourceStrings.Lookup(6592)) : RaltaViaPlugin.thicknessMB;
            thicknessMB = Compare.LE(thicknessMB, 0.0) ? RaltaViaPlugin.thicknessMB : thicknessMB;
            double thicknessSH = plugin.GetProperty(ref settings._ProfileSH, ResourceStrings.Lookup(3838), ResourceStrings.Lookup(6592));
            thicknessSH = Compare.LE(thicknessSH, 0.0) ? RaltaViaPlugin.thicknessMB : thicknessSH;
            var solid = parts[1].GetSolid();
            // True when the pick lies in the first half of the middle part's length. With a length
            // of 6000 the limit is 3000, so x 1000 gives true and x 5000 gives false.
            bool flag = Compare.LE(pickedPoint.X, Math.Abs(solid.MaximumPoint.X - solid.MinimumPoint.X) / 2.0);
            // The cut sits _OffsetMb plus the member thickness past the pick, towards the beam's
            // middle. That is 15 + 10 = 25, so a pick at 1000 cuts at 1025 and one at 5000 cuts at
            // 4975.
            var cutPoint = new Point(pickedPoint.X + (flag ? 1 : -1) * (settings._OffsetMb + thicknessMB), pickedPoint.Y, pickedPoint.Z);
            setPlane.AddPoints(cutPoint);
            var cuttingPlane = new Tekla.Structures.Model.Plane { Origin = cutPoint };
            // The two axes swap between the cases, which reverses the cutting plane's normal.
            cuttingPlane.AxisX = flag ? new Vector(0.0, 0.0, -100) : new Vector(0.0, -100, 0.0);
            cuttingPlane.AxisY = flag ? new Vector(0.0, -100, 0.0) : new Vector(0.0, 0.0, -100);
            // The test later expects a single CutPlane, on beam 2 only.
            plugin.CutAllParts(cuttingPlane, setPlane);

            var last = parts.Last();
            setPlane.AddModelObjects(last);
            // The member runs thicknessMB below the part that SortCollectionByZ returns: -95 - 10
            // = -105 with these beams.
            double pointZ = Call<Part>(plugin, "SortCollectionByZ", parts).GetSolid().MinimumPoint.Z - thicknessMB;
            var topPoint = new Point(pickedPoint.X, parts[0].GetSolid().MaximumPoint.Y + settings._OffsetSlTop + thicknessSH, pointZ);
            var bottomPoint = new Point(pickedPoint.X, last.GetSolid().MinimumPoint.Y - (settings._OffsetSlDown + thicknessSH), pointZ);
            setPlane.AddPoints(topPoint, bottomPoint);
            // Orders the two points by the side of the pick. On the first half, top ends up with
            // the smaller local Y and on the second half with the larger, so the member runs from
            // beam 1 to 3 or from 3 to 1.
            if (flag && Compare.GE(topPoint.Y, bottomPoint.Y) || !flag && Compare.LE(topPoint.Y, bottomPoint.Y))
            {
                var swap = topPoint;
                topPoint = bottomPoint;
                bottomPoint = swap;
            }
            double sign = flag ? 1 : -1;
            // A second level on the same instance, with its origin at topPoint. On the second half
            // both axes are negated, which turns the local system half a turn about Z.
            setPlane.Begin(topPoint, new Vector(100 * sign, 0, 0), new Vector(0, 100 * sign, 0));
            if (!flag)
            {
                parts.Sort((a, b) => Call<int>(plugin, "SortPartsByMinimumPointAndZ", a, b));
            }
            // The arm level is the top of the first or last part plus thicknessSH, now measured in
            // the plane at topPoint; the member gets the higher of the two.
            pointZ = parts[0].GetSolid().MaximumPoint.Z + thicknessSH;
            double maxZ = parts.Last().GetSolid().MaximumPoint.Z + thicknessSH;
            var beam = plugin.CreateMainBeam(topPoint, bottomPoint, Compare.GT(pointZ, maxZ) ? pointZ : maxZ);
            setPlane.AddModelObjects(beam);
            // Each arm gets half of _BoltOffset. The right arm is built in a third level at
            // bottomPoint, with X and Y reversed.
            var left = Call<Beam>(plugin, "CreateHet", settings._BoltOffset / 2.0, thicknessMB, thicknessSH, topPoint, pointZ, setPlane, true);
            setPlane.Begin(bottomPoint, new Vector(-100, 0, 0), new Vector(0, -100, 0));
            var right = Call<Beam>(plugin, "CreateHet", settings._BoltOffset / 2.0, thicknessMB, thicknessSH, bottomPoint, maxZ, setPlane, false);
            setPlane.AddModelObjects(left, right);
            // Ends the third level before the welds. The two Ends after them unwind the second and
            // first levels, leaving the global plane as it was found.
            setPlane.End();
            // Each weld joins the main member to one arm.
            setPlane.AddModelObjects(Call<Weld>(plugin, "CreateWeld", beam, left), Call<Weld>(plugin, "CreateWeld", beam, right));
            setPlane.End();
            setPlane.End();
        }

        [Fact]
        public void DefineInputTakesThePartsThenThePoint()
        {
            OpenModel("1 2 3");

            var input = Plugin(new Dictionary<string, object>()).DefineInput();

            // The three picked ids come back in pick order, followed by the point.
            Assert.Equal(new[] { 1, 2, 3 }, input.Take(3).Select(i => ((Identifier)i.GetInput()).ID));
            Assert.Equal(new Point(1000, 1000, 0), input[3].GetInput());
        }

        [Theory]
        [InlineData("1 2", "[3754]", 0)]
        public void DefineInputWithoutThreePartsOnlyPrompts(string picks, string prompt, int inputs)
        {
            OpenModel(picks);
            var output = new StringWriter();
            var console = Console.Out;
            // Console output is captured to read the prompt, and it is restored in finally even if
            // DefineInput throws.
            Console.SetOut(output);
            List<InputDefinition> input;
            try
            {
                input = Plugin(new Dictionary<string, object>()).DefineInput();
            }
            finally
            {
                Console.SetOut(console);
            }

            // No point is picked: it stays in the queue; the prompt is the string table id.
            Assert.Equal(inputs, input.Count);
            Assert.All(input, i => Assert.IsType<Identifier>(i.GetInput()));
            Assert.EndsWith(prompt, output.ToString().Trim());
            Assert.Equal(new Point(1000, 1000, 0), new Tekla.Structures.Model.UI.Picker().PickPoint(string.Empty));
        }
    
        private static string Text(Point point)
        {
            // Rounds to three decimals and writes in the current culture. The expected strings
            // hold whole numbers, which print without a decimal separator.
            return $"{Math.Round(point.X, 3)},{Math.Round(point.Y, 3)},{Math.Round(point.Z, 3)}";
        }

        /// <summary>
        /// Keys are StructuresData field names, and the values already have the fields' types,
        /// because Plugin stores them unconverted.
        /// </summary>
        private static readonly Dictionary<string, object> BracketData = new Dictionary<string, object>
        {
            { "ProfileSL", "PL240*10" }, { "MaterialSL", "S355JR" }, { "PartNameSL", "SUPPORT" },
            { "ProfileSH", "L100*10" }, { "MaterialSH", "S235JR" }, { "PartNameSH", "ARM" },
            { "TypeStrokaUp", 1 }, { "ThicknessWeld", 6.0 },
        };

        /// <summary>
        /// Main member thickness 10 (last field of PL240*10), arm thickness 10 (L100*10), offset 15
        /// and arm length 120 by default. On the left half of the middle beam (x 1000 &lt; 3000) the
        /// cut is at x + 25 and the member runs from beam 1 to beam 3; on the right half at x - 25,
        /// from beam 3 to beam 1. The member lies 10 below the beams (z -105), the arms 10 above
        /// them (z 105), 10 inside the outer beams (y 110, 1890).
        /// </summary>
        [Theory]
        [InlineData(1000, 0, "1025,1000,0", "1000,110,-105 1000,1890,-105", "1065,110,105 945,110,105|945,1890,105 1065,1890,105", "1005,60,95|1005,1940,95")]
        [InlineData(5000, 1, "4975,1000,0", "5000,1890,-105 5000,110,-105", "4935,1890,105 5055,1890,105|5055,110,105 4935,110,105", "")]
        public void GuardedRunCutsTheInnerBeamAndBuildsTheBracket(double pickX, int koeffBonding, string cut, string main, string arms, string loads)
        {
            OpenModel("1 2 3", pickX);
            // A copy of BracketData gets KoeffBonding, so the shared static dictionary stays the
            // same for every case.
            var plugin = Plugin(new Dictionary<string, object>(BracketData) { { "KoeffBonding", koeffBonding } });

            RunGuarded(plugin, plugin.DefineInput());

            // Exactly one cut plane is expected, on beam 2, the middle one.
            var cutPlane = Read<CutPlane>(Inserted("CutPlane").Single());
            Assert.Equal(2, cutPlane.Father.Identifier.ID);
            Assert.Equal(cut, Text(cutPlane.Plane.Origin));
            var beams = Inserted("Beam").Select(Read<Beam>).ToList();
            // Inserted beams come in build order: the main member first, then the two arms.
            Assert.Equal(new[] { "PL240*10 S355JR SUPPORT", "L100*10 S235JR ARM", "L100*10 S235JR ARM" },
                beams.Select(b => $"{b.Profile.ProfileString} {b.Material.MaterialString} {b.Name}"));
            Assert.Equal(main, Text(beams[0].StartPoint) + " " + Text(beams[0].EndPoint));
            Assert.Equal(arms, string.Join("|", beams.Skip(1).Select(b => Text(b.StartPoint) + " " + Text(b.EndPoint))));
            var welds = Inserted("Weld").Select(Read<Weld>).ToList();
            // Welds follow the arms' order, each with its arm as the secondary object and the main
            // member as the main object.
            Assert.Equal(beams.Skip(1).Select(b => b.Identifier.ID), welds.Select(w => w.SecondaryObject.Identifier.ID));
            Assert.All(welds, w => Assert.Equal(beams[0].Identifier.ID, w.MainObject.Identifier.ID));
            Assert.All(welds, w => Assert.Equal(BaseWeld.WeldTypeEnum.WELD_TYPE_FILLET, w.TypeAbove));
            Assert.All(welds, w => Assert.Equal(6.0, w.SizeAbove));
            // A load per arm only while KoeffBonding is 0.
            var pointLoads = Inserted("LoadPoint").Select(Read<LoadPoint>).ToList();
            // With KoeffBonding 1 no loads are made, and the expected text is empty.
            Assert.Equal(loads, string.Join("|", pointLoads.Select(l => Text(l.Position))));
            // Each load belongs to an arm, in the arms' order.
            Assert.Equal(beams.Skip(1).Take(pointLoads.Count).Select(b => b.Identifier.ID), pointLoads.Select(l => l.FatherId.ID));
        }
    
        /// <summary>
        /// A thickness symbol (ids 3838, 6592, placeholders) takes the last number of the profile
        /// text, another symbol the digits of its first field; a symbol the catalog holds gives its
        /// value; text that gives no number gives 0, which Run replaces by 10.
        /// </summary>
        [Theory]
        [InlineData("L100*10", "[3838]", 10)]
        [InlineData("L100*10", "h", 100)]
        [InlineData("PL240*10", "[6646]", 240)]
        [InlineData("HEA200", "[3838]", 0)]
        public void GetPropertyReadsTheCatalogElseTheProfileText(string profile, string symbol, double value)
        {
            OpenModel("1 2 3");

            // GetProperty takes the profile text by ref.
            Assert.Equal(value, Plugin(new Dictionary<string, object>()).GetProperty(ref profile, symbol, "[6592]"));
        }

        /// <summary>
        /// Without a main member profile one is made from ids 3824, 3826 (placeholders), the height
        /// less half the arm's first number (L100*10: 50) rounded up to a multiple of 10, and the
        /// thickness 10; the splice coefficient goes to the UDA named by id 3784.
        /// </summary>
        [Theory]
        [InlineData(234, "[3824]190[3826]10")]
        [InlineData(230, "[3824]180[3826]10")]
        public void EmptyMainProfileIsBuiltFromTheHeight(double height, string profile)
        {
            OpenModel("1 2 3");
            // ProfileSL is left out, so it gets the empty string and CreateMainBeam builds the
            // profile from the height.
            var plugin = Plugin(new Dictionary<string, object> { { "ProfileSH", "L100*10" }, { "KoeffSpliceSL", 0.8 } });
            Settings(plugin).GetParametersFromDynamicPanel();

            // The beam is reloaded by id to check what the model stored: 234 - 50 = 184 rounds up
            // to 190, while 230 - 50 = 180 stays 180.
            var beam = Read<Beam>(plugin.CreateMainBeam(new Point(0, 0, 0), new Point(0, 1000, 0), height).Identifier.ID);

            Assert.Equal(profile, beam.Profile.ProfileString);
            double splice = 0;
            Assert.True(beam.GetUserProperty("[3784]", ref splice));
            Assert.Equal(0.8, splice);
        }

        /// <summary>
        /// Intermittent: pitch above and below makes a staggered weld, one pitch a chain, none a
        /// continuous one; otherwise any pitch makes a chain. Around is 0, shop and connect are 1.
        /// </summary>
        [Theory]
        [InlineData(1, 50, 50, 0, 1, BaseWeld.WeldIntermittentTypeEnum.STAGGERED_INTERMITTENT, true)]
        [InlineData(1, 0, 50, 1, 0, BaseWeld.WeldIntermittentTypeEnum.CHAIN_INTERMITTENT, false)]
        [InlineData(1, 0, 0, 1, 0, BaseWeld.WeldIntermittentTypeEnum.CONTINOUS, false)]
        [InlineData(0, 50, 50, 0, 1, BaseWeld.WeldIntermittentTypeEnum.CHAIN_INTERMITTENT, true)]
        [InlineData(0, 0, 0, 0, 1, BaseWeld.WeldIntermittentTypeEnum.CONTINOUS, true)]
        public void WeldTakesItsSettingsFromTheData(int intermittent, double pitchUp, double pitchDw, int around, int shop, BaseWeld.WeldIntermittentTypeEnum type, bool flags)
        {
            OpenModel("1 2 3");
            // Every weld setting is given, and ShopOrSite and ConnectAssemblies take the same
            // value.
            var plugin = Plugin(new Dictionary<string, object>
            {
                { "IsIntermittentType", intermittent }, { "PitchUp", pitchUp }, { "PitchDw", pitchDw }, { "Around", around },
                { "ShopOrSite", shop }, { "ConnectAssemblies", shop }, { "TypeStrokaUp", 21 }, { "TypeStrokaDw", 27 },
                { "GrooveAbove", 2.0 }, { "EffectiveThroat", 4.0 }, { "RootOpening", 3.0 }, { "TextWeld", "W1" },
            });
            var settings = Settings(plugin);
            settings.GetParametersFromDynamicPanel();

            // A weld between beams 1 and 2, reloaded by id.
            var weld = Read<Weld>(Call<Weld>(plugin, "CreateWeld", settings._Model.SelectModelObject(new Identifier(1)), settings._Model.SelectModelObject(new Identifier(2))).Identifier.ID);

            Assert.Equal(type, weld.IntermittentType);
            Assert.Equal(new[] { flags, flags, flags }, new[] { weld.AroundWeld, weld.ShopWeld, weld.ConnectAssemblies });
            Assert.Equal(BaseWeld.WeldTypeEnum.STEEP_FLANKED_BEVEL_GROOVE_SINGLE_V_BUTT, weld.TypeAbove);
            Assert.Equal(BaseWeld.WeldTypeEnum.WELD_TYPE_NONE, weld.TypeBelow);
            // Each single value fills both the above and the below field.
            Assert.Equal(new[] { 2.0, 2.0, 4.0, 4.0, 3.0, 3.0 }, new[] { weld.RootFaceAbove, weld.RootFaceBelow, weld.EffectiveThroatAbove, weld.EffectiveThroatBelow, weld.RootOpeningAbove, weld.RootOpeningBelow });
            Assert.Equal("W1", weld.ReferenceText);
        }
    }
}
