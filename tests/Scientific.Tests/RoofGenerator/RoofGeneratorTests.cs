/*
 * Drives the roof generator plug-in end to end against a model written to a new temporary folder.
 * OpenModel writes the picked outline and the dialog's attribute file, ShowDialog opens the form,
 * and Plugin builds a StructuresData the way the host leaves unset fields before constructing the
 * plug-in. Prepare and Generate then repeat the steps Run takes after its licence check, using
 * reflection where members are private. Results are read back either by committing and loading
 * model.xml, or by applying the form and reading its attribute file. In these tests OpenModel
 * comes first and the dialog is shown before Generate, because Prepare returns null unless the
 * form exists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using CS_Roof_generator_Net_m072;
using pelnovel;
using Tekla.Structures.Dialog;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;
using Xunit;
using Point = Tekla.Structures.Geometry3d.Point;

namespace Scientific.Tests.RoofGenerator
{
    /// <summary>
    /// The roof generator on a picked rectangle 10000 x 6000 (or the outline given), with the
    /// dialog open; the preview is 740 x 500 pixels within margins of 50 and 20.
    /// </summary>
    [Collection("Model")]
    public class RoofGeneratorTests
    {
        /// <summary>
        /// Corners as "x,y" pairs separated by spaces. OpenModel turns each pair into a pick point
        /// at z = 0, so this is a 10000 by 6000 rectangle.
        /// </summary>
        private const string Rectangle = "0,0 10000,0 10000,6000 0,6000";
        /// <summary>
        /// Binding flags used to reach the plug-in's private fields and methods through reflection.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        private static void OpenModel(string outline, params string[] attributeLines)
        {
            // A folder named by a new Guid gives each test its own model, so files left by an
            // earlier test are never read.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(folder, "attributes"));
            // "0,0 10000,0" becomes two Point elements with x and y taken from the pair and z
            // fixed at 0, concatenated in outline order.
            string points = string.Concat(outline.Split(' ').Select(p => p.Split(',')).Select(p => $"<Point x='{p[0]}' y='{p[1]}' z='0'/>"));
            File.WriteAllText(Path.Combine(folder, "model.xml"), "<Model><Objects/><Picks><Points>" + points + "</Points></Picks></Model>");
            // Each given line is written unchanged as one line of the dialog's .inp file, for
            // example "Angle1=30", so a test can preload saved dialog fields.
            File.WriteAllLines(Path.Combine(folder, "attributes", "CSRoofgeneratorNetm072Form.inp"), attributeLines);
            // The model folder is passed through the TEKLA_MODEL environment variable, and
            // ModelStore is reset after it is set.
            Environment.SetEnvironmentVariable("TEKLA_MODEL", folder);
            ModelStore.Reset();
        }

        private static CSRoofgeneratorNetm072Form ShowDialog()
        {
            var form = new CSRoofgeneratorNetm072Form();
            // DoEvents after Show processes pending window messages, so the form has loaded and
            // drawn before the test inspects it.
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>The data as the host fills it (empty values) with the values given.</summary>
        private static CSRoofgeneratorNetm072Plugin Plugin(Dictionary<string, object> values)
        {
            var data = new StructuresData();
            // Every public field of StructuresData is filled, keyed by the name in its
            // StructuresField attribute, not by the C# field name.
            foreach (var field in typeof(StructuresData).GetFields())
            {
                string name = field.GetCustomAttribute<StructuresFieldAttribute>().AttributeName;
                // A supplied value must already have the field's type (20.0 for a double, 1 for an
                // int), because FieldInfo.SetValue throws on a mismatch. Unset fields get
                // int.MinValue, its double equivalent, or an empty string.
                field.SetValue(data, values.ContainsKey(name) ? values[name]
                    : field.FieldType == typeof(int) ? int.MinValue : field.FieldType == typeof(double) ? -2147483648.0 : (object)string.Empty);
            }
            return new CSRoofgeneratorNetm072Plugin(data);
        }

        private static CSRoofgeneratorNetm072Utils Utils(CSRoofgeneratorNetm072Plugin plugin)
        {
            // Reads the plug-in's private utility object, which DefineInput fills with the points,
            // corner lists and formExists flag that the following steps read.
            return (CSRoofgeneratorNetm072Utils)typeof(CSRoofgeneratorNetm072Plugin).GetField("cs_roofgeneratornetm072Utils", Private).GetValue(plugin);
        }

        /// <summary>Runs DefineInput, then what the licence check guards in Run up to CreateRoof.</summary>
        private static CSRoofgeneratorNetm072Utils Prepare(CSRoofgeneratorNetm072Plugin plugin)
        {
            plugin.DefineInput();
            var utils = Utils(plugin);
            // Returns null, and builds nothing, when the form is not open or fewer than three
            // points were picked.
            if (!(utils.formExists && utils.points.Count > 2))
            {
                return null;
            }
            var setPlane = new SetPlane(new Tekla.Structures.Model.Model());
            setPlane.AddList(utils.points);
            // The work plane is set from the coordinate system derived from the picked points
            // before any drawing or geometry uses them.
            setPlane.Begin(Tools.GetCoordFromPointListPlus(utils.points));
            // When Tools.IsClockwise reports true, the point list is reversed in place, so every
            // later step sees the same orientation either way the outline was picked.
            if (Tools.IsClockwise(utils.points))
                utils.points.Reverse();
            DrawContour.DrawImage(utils.points, false);
            DrawContour.PlaceFields(utils.points);
            return utils;
        }

        private static void Generate(CSRoofgeneratorNetm072Plugin plugin)
        {
            if (Prepare(plugin) != null)
            {
                // CreateRoof is private, so it is invoked by reflection, and only after Prepare
                // has set the plane and placed the fields.
                typeof(CSRoofgeneratorNetm072Plugin).GetMethod("CreateRoof", Private).Invoke(plugin, null);
            }
        }

        private static List<XElement> Stored(string type)
        {
            // The commit comes before the load, because the assertions read the inserted objects
            // from model.xml in ModelStore.Folder.
            new Tekla.Structures.Model.Model().CommitChanges();
            return XDocument.Load(Path.Combine(ModelStore.Folder, "model.xml")).Descendants(type).ToList();
        }

        private static List<Point> Points(XElement element)
        {
            // Each Point child becomes a Geometry3d Point in document order, so index 0 is the
            // element's first stored vertex.
            return element.Elements("Point").Select(p => new Point((double)p.Attribute("x"), (double)p.Attribute("y"), (double)p.Attribute("z"))).ToList();
        }

        private static Dictionary<string, string> Applied(CSRoofgeneratorNetm072Form form)
        {
            form.Apply();
            // Apply writes the dialog's fields to the .inp file, which is read back as a
            // name-to-value dictionary.
            return FormBase.ReadAttributeFile(Path.Combine(ModelStore.Folder, "attributes", "CSRoofgeneratorNetm072Form.inp"));
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Controls.Find searches nested containers too; Single throws if the name matches no
            // control or more than one.
            return (T)parent.Controls.Find(name, true).Single();
        }

        private static PictureBox[] Pictures(Form form)
        {
            return Enumerable.Range(1, 4).Select(i => Find<PictureBox>(form, "picture" + i)).ToArray();
        }

        [Fact]
        public void DefaultDataBuildAHipRoofOfOnePlatePerFaceAndWriteThePreviewBack()
        {
            OpenModel(Rectangle);
            using (var form = ShowDialog())
            {
                Generate(Plugin(new Dictionary<string, object> { { "PlateThickness", 20.0 }, { "Class", "3" }, { "Name", "ROOF" } }));

                var plates = Stored("ContourPlate");
                Assert.Equal(4, plates.Count);
                // Each plate's profile is the thickness as text ("20" from 20.0), with class and
                // name copied from the data.
                Assert.All(plates, p => Assert.Equal(new[] { "20", "3", "ROOF" }, new[] { (string)p.Attribute("profile"), (string)p.Attribute("class"), (string)p.Attribute("name") }));
                // Two triangles at the ends, two trapezoids along the long sides, all at 45 degrees
                // up to the ridge at 3000 (less half the thickness taken off the hips and ridge).
                Assert.Equal(new[] { 3, 3, 4, 4 }, plates.Select(p => Points(p).Count).OrderBy(n => n));
                foreach (var points in plates.Select(Points))
                {
                    var normal = Vector.Cross(new Vector(points[1] - points[0]), new Vector(points[2] - points[0]));
                    // The slope is the angle between the face normal and vertical, acos(|nz|) in
                    // degrees. Taking the absolute value makes it independent of the order the
                    // face's points are stored in.
                    Assert.Equal(45, Math.Round(Math.Acos(Math.Abs(normal.GetNormal().Z)) * 180 / Math.PI, 6));
                    // Every face, triangle or trapezoid, has exactly two points on the eaves at z
                    // = 0.
                    Assert.Equal(2, points.Count(p => Math.Abs(p.Z) < 1e-6));
                    // The highest point is at most the 3000 ridge (half the 6000 width at 45
                    // degrees) and no more than 20 below it.
                    Assert.InRange(points.Max(p => p.Z), 2980, 3000);
                }

                var fields = Applied(form);
                // The rectangle is drawn in the 740 by 500 preview offset by 50 and 20, so its
                // corners run from 50 to 790 across and 20 to 520 down.
                Assert.Equal("50;20;790;20;790;520;50;520;999", fields["roofPosition1"]);
                Assert.Equal(new[] { 0, 1, 2, 3 }, fields["Sides1"].Split(';').Select(int.Parse).OrderBy(n => n));
                // One entry per side at its midpoint, relative to the preview origin: 370;0 is
                // half of 740 along the top, and 740;250 is half of 500 down the right side.
                Assert.Equal(new[] { "370;0", "740;250", "370;500", "0;250", "999;999" }, Enumerable.Range(1, 5).Select(i => fields["upsPosition" + i]));
            }
        }

        [Theory]
        [InlineData(1, 0)]
        [InlineData(2, 4)]
        public void DrawRoofAsksForControlLinesOnTheFaceEdges(int drawRoof, int plates)
        {
            OpenModel(Rectangle);
            using (ShowDialog())
            {
                // The data sets CreatePlate to the theory's drawRoof; with 1 no plate is built,
                // with 2 the four faces are.
                Generate(Plugin(new Dictionary<string, object> { { "PlateThickness", 20.0 }, { "FitPlates", 1 }, { "CreatePlate", drawRoof } }));

                Assert.Equal(plates, Stored("ContourPlate").Count);
                var lines = Stored("ControlLine").Select(Points).ToList();
                // Every edge of every face: 4 + 3 + 4 + 3, the ridge once for each trapezoid.
                Assert.Equal(14, lines.Count);
                // Lines lying on y = 3000 at height 3000 are the ridge; it is found twice, once
                // for each trapezoid.
                Assert.Equal(2, lines.Count(l => l.All(p => Math.Abs(p.Y - 3000) < 1e-6 && Math.Abs(p.Z - 3000) < 1e-6)));
            }
        }

        [Fact]
        public void ADecimalUserPropertyKeepsItsPointWhereTheCultureGroupsWithIt()
        {
            OpenModel(Rectangle);
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // de-DE writes 2,5 for two and a half and uses the point for grouping, so a
            // culture-dependent parse of "2.5" would not give 2.5.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                using (ShowDialog())
                {
                    Generate(Plugin(new Dictionary<string, object> { { "PlateThickness", 20.0 }, { "udaNameOne", "SLOPE" }, { "UdaType1", 2 }, { "UdaValue1", "2.5" } }));
                }
            }
            finally
            {
                // Restored in finally so a failing assertion cannot leave the German culture on
                // the thread for later tests.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }

            Assert.All(Stored("ContourPlate"), p => Assert.Equal("2.5", (string)p.Elements("Uda").Single(u => (string)u.Attribute("name") == "SLOPE").Attribute("value")));
        }

        [Fact]
        public void WithTheDialogClosedNothingIsBuilt()
        {
            OpenModel(Rectangle);
            // The form is shown and closed again before the data is built, so formExists is false
            // when DefineInput runs.
            ShowDialog().Close();

            Generate(Plugin(new Dictionary<string, object> { { "PlateThickness", 20.0 } }));

            Assert.Empty(ModelStore.Inserted);
        }

        [Fact]
        public void APeakWithAnExactHeightLimitLowersItsRidgeToTheRoofHeight()
        {
            OpenModel(Rectangle);
            using (ShowDialog())
            {
                Generate(Plugin(new Dictionary<string, object>
                {
                    { "PlateThickness", 20.0 }, { "FitPlates", 1 }, { "Sides1", "0;1;2;3" }, { "HeightLimit1", 1 }, { "RoofHeight1", 2000.0 }
                }));

                // The tower pass reads the peak's sides back from the ';'-separated list.
                var tops = Stored("ContourPlate").SelectMany(Points).Where(p => p.Z > 1).Select(p => (Math.Round(p.X), Math.Round(p.Y), Math.Round(p.Z))).Distinct();
                // With RoofHeight1 of 2000 the two ridge ends stay at x 3000 and 7000, y 3000, but
                // drop to z 2000. Ordering the tuples makes the comparison independent of plate
                // order.
                Assert.Equal(new[] { (3000.0, 3000.0, 2000.0), (7000.0, 3000.0, 2000.0) }, tops.OrderBy(p => p));
            }
        }

        [Fact]
        public void FacesSkippedForTooFewPointsDoNotShiftWhichCuttingPlateIsDeleted()
        {
            OpenModel(Rectangle);
            using (ShowDialog())
            {
                // The second side (x = 10000) is not created: with cut type 0 its plate is inserted to cut
                // its neighbours and deleted afterwards.
                var plugin = Plugin(new Dictionary<string, object> { { "PlateThickness", 20.0 }, { "CreateRoof2", 1 } });
                // Prepare runs the steps up to CreateRoof; the roof faces are then built by hand
                // here so an extra face can be slipped in.
                var utils = Prepare(plugin);
                var valueOverAngles = typeof(CSRoofgeneratorNetm072Plugin).GetMethod("GetValueOverAngles", Private)
                    .Invoke(plugin, new object[] { utils.inner_corners, utils.points, utils.outer_corners });
                var roofPlates = new Roof().CreateRoof(utils.points, 0.0, utils.angle1, utils.angle2, utils.spaceAngle1, utils.spaceAngle2,
                    utils.roofThickness, false, utils.width, (Dictionary<Point, Tools.CornerType>)valueOverAngles, utils.reverse);
                // A two-point face at index 0 is too short to become a plate. It shifts every real
                // face one place on, which is what the test exercises.
                roofPlates.Insert(0, new RoofPlates(new List<Point> { new Point(0, 0, 0), new Point(1, 0, 0) }));

                // createContourPlates is private, so it is invoked by reflection on the modified
                // list.
                typeof(CSRoofgeneratorNetm072Plugin).GetMethod("createContourPlates", Private).Invoke(plugin, new object[] { roofPlates });

                var plates = Stored("ContourPlate").Select(Points).ToList();
                Assert.Equal(3, plates.Count);
                // A plate with two points at x = 10000 would be the right-hand face, which must be
                // removed again after cutting its neighbours.
                Assert.DoesNotContain(plates, p => p.Count(q => Math.Abs(q.X - 10000) < 1e-6) == 2);
            }
        }

        [Fact]
        public void OuterCornersTakeTheOverlapTypeAndInnerCornersTheirInnerCornerType()
        {
            // The outline is an L shape whose one inner corner is (4000, 4000); the other five
            // corners are outer.
            OpenModel("0,0 10000,0 10000,4000 4000,4000 4000,10000 0,10000");
            var plugin = Plugin(new Dictionary<string, object> { { "OverlapType", 1 }, { "InnerCornerType1", 1 } });
            plugin.DefineInput();
            var utils = Utils(plugin);

            var corners = (Dictionary<Point, Tools.CornerType>)typeof(CSRoofgeneratorNetm072Plugin).GetMethod("GetValueOverAngles", Private)
                .Invoke(plugin, new object[] { utils.inner_corners, utils.points, utils.outer_corners });

            // The inner corner gets the type chosen by InnerCornerType1 = 1, while OverlapType = 1
            // gives every outer corner JoinOuterCorners.
            Assert.Equal(Tools.CornerType.SplitInnerCorners, corners[new Point(4000, 4000, 0)]);
            Assert.All(corners.Where(c => !c.Key.Equals(new Point(4000, 4000, 0))), c => Assert.Equal(Tools.CornerType.JoinOuterCorners, c.Value));
        }

        [Fact]
        public void TheDialogDrawsTheFourPicturesFromTheSavedFields()
        {
            // An L-shaped outline (inner corner at 470,270), carried over into a second field, and
            // one face of it; a marker and a peak field holding one number only are passed over.
            OpenModel(Rectangle, "roofPosition1=50;20;790;20;790;270;470;270;470;520;", "roofPosition2=50;520;999", "roofPosition3=50;20;790;20;470;270;999",
                "upsPosition1=370;0", "upsPosition2=740;125", "upsPosition3=580;250", "upsPosition4=420;375", "upsPosition5=210;500", "upsPosition6=0;250",
                "upsPosition7=999;999", "upsPosition8=5", "peakPosition1=300;200", "peakPosition2=300", "Sides1=0;1;2;3;4;5", "Angle1=30");
            using (var form = ShowDialog())
            {
                var pictures = Pictures(form);
                // All four previews share the same bitmap size, whatever outline they show.
                Assert.All(pictures, p => Assert.Equal(new Size(795, 525), p.Image.Size));
                var roof = (Bitmap)pictures[0].Image;
                // (200, 400) lies inside the L and is filled; (650, 420) lies in the cut-away
                // quarter right of x 470 and below y 270, so it stays white. (420, 19) is one
                // pixel above the top edge at y 20.
                Assert.Equal(Color.LightSkyBlue.ToArgb(), roof.GetPixel(200, 400).ToArgb());
                Assert.Equal(Color.White.ToArgb(), roof.GetPixel(650, 420).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), roof.GetPixel(420, 19).ToArgb());

                // Six side fields on the first picture, none of the second layer; the one inner
                // corner gets the first corner type.
                var tabs = Find<TabControl>(form, "previewTabs");
                // Only the side fields whose container is visible are counted. The L has six
                // sides, so Angle1 to Angle6 are shown.
                Assert.Equal(6, Enumerable.Range(1, 20).Count(i => Find<Control>(form, "Angle" + i).Parent.Visible));
                tabs.SelectedIndex = 1;
                // The second tab holds Angle21 to Angle40, none of which is shown because no
                // second-layer contour was saved.
                Assert.DoesNotContain(Enumerable.Range(21, 20), i => Find<Control>(form, "Angle" + i).Parent.Visible);
                tabs.SelectedIndex = 2;
                Assert.Equal(new[] { true, false }, new[] { Find<Control>(form, "InnerCornerType1").Visible, Find<Control>(form, "InnerCornerType2").Visible });
                // The field for the single inner corner is placed near that corner's preview x of
                // 470.
                Assert.InRange(Math.Abs(Find<Control>(form, "InnerCornerType1").Left - 470), 0, 100);
                // The saved Angle1 value is loaded into its text box unchanged.
                Assert.Equal("30", Find<TextBox>(form, "Angle1").Text);

                // The contours are written back, each from a new field of at most 50 characters.
                var fields = Applied(form);
                // The L contour, saved across roofPosition1 and roofPosition2, comes back whole in
                // roofPosition1 (47 characters). The face contour goes to roofPosition2, and
                // roofPosition3 is written empty.
                Assert.Equal(new[] { "50;20;790;20;790;270;470;270;470;520;50;520;999", "50;20;790;20;470;270;999", "" },
                    Enumerable.Range(1, 3).Select(i => fields["roofPosition" + i]));
            }
        }

        [Fact]
        public void WithoutSavedFieldsTheDialogDrawsTheDefaultLayoutAndKeepsTheFieldsEmpty()
        {
            OpenModel(Rectangle);
            using (var form = ShowDialog())
            {
                // Even with no saved contour, the first preview shows a filled default roof, for
                // example at (400, 60).
                Assert.Equal(Color.LightSkyBlue.ToArgb(), ((Bitmap)Pictures(form)[0].Image).GetPixel(400, 60).ToArgb());
                Assert.DoesNotContain(Enumerable.Range(1, 20), i => Find<Control>(form, "Angle" + i).Parent.Visible);
                // Fields left empty when the dialog opened stay empty when it is applied.
                Assert.Equal("", Applied(form)["roofPosition1"]);
            }
        }
    }
}
