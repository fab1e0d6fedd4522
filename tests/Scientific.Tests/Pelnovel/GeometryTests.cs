/*
 * Checks the pelnovel geometry helpers: tolerance comparisons, 2D point-in-polygon tests and line
 * cutting, segment distance and intersection, sections and line hits on a part's solid, nested
 * planes through SetPlane, and polygon resizing and boolean operations. Tube resets the model
 * store and builds an RHS beam along X. OpenModel writes a one-beam model.xml into a fresh temp
 * folder and points TEKLA_MODEL at it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using pelnovel;
using pelnovel.Extensions;
using Tekla.Structures;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Xunit;
using Model = Tekla.Structures.Model.Model;

namespace Scientific.Tests.Pelnovel
{
    public class GeometryTests
    {
        private static readonly List<Point> Wall = new List<Point> { new Point(0, 0), new Point(1000, 0), new Point(1000, 2500), new Point(0, 2500) };

        /// <summary>
        /// Both sides are rounded to six decimals before they are compared, so smaller differences
        /// pass.
        /// </summary>
        private static void AssertPoint(double x, double y, double z, Point point)
        {
            Assert.Equal(x, point.X, 6);
            Assert.Equal(y, point.Y, 6);
            Assert.Equal(z, point.Z, 6);
        }

        /// <summary>
        /// xy holds x, y pairs in point order. The count is checked first, so a missing or extra
        /// point fails before any coordinate is compared, and every z must be 0.
        /// </summary>
        private static void AssertCorners(IEnumerable<Point> points, params double[] xy)
        {
            Assert.Equal(xy.Length / 2, points.Count());
            for (int i = 0; i < xy.Length / 2; i++)
            {
                AssertPoint(xy[2 * i], xy[2 * i + 1], 0, points.ElementAt(i));
            }
        }

        private static Polygon Rectangle(double minX, double minY, double maxX, double maxY)
        {
            return Geo.ConvertPolygon(new List<Point> { new Point(minX, minY), new Point(maxX, minY), new Point(maxX, maxY), new Point(minX, maxY) });
        }

        // A hollow section beam along global X, its section centred on the axis.
        private static Beam Tube()
        {
            // The outer faces of RHS100*100*5 sit 50 from the axis and the inner faces 45, the
            // numbers the section and line tests expect.
            ModelStore.Reset();
            return new Beam(new Point(0, 0, 0), new Point(6000, 0, 0)) { Profile = new Profile { ProfileString = "RHS100*100*5" } };
        }

        // The model holds the tube as object 1.
        private static Model OpenModel()
        {
            // A random folder per call keeps each test's model.xml apart. The file and TEKLA_MODEL
            // are in place before the store is reset and the Model is made.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "model.xml"), "<Model><Objects><Beam id=\"1\" profile=\"RHS100*100*5\">"
                + "<Point x=\"0\" y=\"0\" z=\"0\"/><Point x=\"6000\" y=\"0\" z=\"0\"/><Position/></Beam></Objects></Model>");
            Environment.SetEnvironmentVariable("TEKLA_MODEL", folder);
            ModelStore.Reset();
            return new Model();
        }

        [Fact]
        public void ComparisonsTolerateDifferencesBelowTheTolerance()
        {
            // The tolerance lies between 0.0005 and 0.002: 100.0005 counts as equal to 100, so it
            // is neither greater nor less, while 100.002 is greater.
            Assert.True(Compare.EQ(100.0, 100.0005));
            Assert.False(Compare.GT(100.0005, 100.0));
            Assert.True(Compare.GT(100.002, 100.0));
            Assert.True(Compare.GE(99.9995, 100.0));
            Assert.False(Compare.LT(99.9995, 100.0));
            Assert.True(Compare.LE(100.0005, 100.0));
            Assert.True(Compare.NE(100.0, 100.002));
            // ZR and NZ test against zero with the same tolerance, and IE checks a closed range
            // widened by it: 5.0005 lies in 0..5, but 5.01 does not.
            Assert.True(Compare.ZR(-0.0005));
            Assert.True(0.002.NZ());
            Assert.True(Compare.IE(5.0005, 0.0, 5.0));
            Assert.False(Compare.IE(5.01, 0.0, 5.0));
        }

        [Fact]
        public void PointInPolygonIsSeenFromAboveAndCountsTheOutlineOnlyWhenAsked()
        {
            // The L is the 1000 square less its top-right 600 square (400..1000 on both axes), so
            // (800, 800) falls in the notch.
            var lShape = new List<Point> { new Point(0, 0), new Point(1000, 0), new Point(1000, 400), new Point(400, 400), new Point(400, 1000), new Point(0, 1000) };
            Assert.True(Geo.IsPointInsidePolygon2D(lShape, new Point(200, 800, 750)));
            Assert.False(Geo.IsPointInsidePolygon2D(lShape, new Point(800, 800), true));
            // (700, 400) lies on the inner edge from (1000, 400) to (400, 400). The last argument
            // decides whether the outline counts as inside: true here, false on the next line.
            Assert.True(Geo.IsPointInsidePolygon2D(Geo.ConvertPolygon(lShape), new Point(700, 400), true));
            Assert.False(Geo.IsPointInsidePolygon2D(lShape, new Point(700, 400), false));
            Assert.True(PolygonOperation.GetPolygonOrientation(Enumerable.Reverse(lShape).ToList()));
            Assert.False(PolygonOperation.GetPolygonOrientation(lShape));
        }

        [Fact]
        public void LineIsCutIntoThePiecesInsideOrOutsideThePolygon()
        {
            // The U is the 1000 square with a 300..700 slot cut down to y = 300, so the line at y
            // = 500 crosses the slot.
            var uShape = new List<Point> { new Point(0, 0), new Point(1000, 0), new Point(1000, 1000), new Point(700, 1000), new Point(700, 300), new Point(300, 300), new Point(300, 1000), new Point(0, 1000) };
            var line = new LineSegment(new Point(-100, 500, 20), new Point(1100, 500, 20));

            // The third argument true keeps the inside pieces, x 0..300 and x 700..1000, both at
            // the line's z of 20.
            List<LineSegment> inside = Geo.CutLineByPolygon2D(line, uShape, true, false);
            Assert.Equal(2, inside.Count);
            AssertPoint(0, 500, 20, inside[0].Point1);
            AssertPoint(300, 500, 20, inside[0].Point2);
            AssertPoint(700, 500, 20, inside[1].Point1);
            // With false the outside pieces come back: -100..0, 300..700 and 1000..1100, three in
            // all.
            Assert.Equal(3, Geo.CutLineByPolygon2D(line, Geo.ConvertPolygon(uShape), false, false).Count);
        }

        [Fact]
        public void PlaneHelpersGiveTheInPlaneNormalAndTheDistanceOfSegments()
        {
            // The result is the unit vector perpendicular to the first vector, in the plane of
            // both, on the second vector's side. Here that is +Y, and -Z in the next case.
            AssertPoint(0, 1, 0, Geo.GetNormalVectorInPlane(new Vector(200, 0, 0), new Vector(50, 30, 0)));
            AssertPoint(0, 0, -1, Geo.GetNormalVectorInPlane(new Vector(0, 10, 0), new Vector(0, 10, -5)));
            // Skew segments meet nearest between their ends; otherwise at an end.
            Assert.Equal(300, Geo.GetDistanceBetweenTwoLineSegments3D(new Point(-100, 0, 0), new Point(100, 0, 0), new Point(0, -100, 300), new Point(0, 100, 300), false), 6);
            Assert.Equal(500, Geo.GetDistanceBetweenTwoLineSegments3D(new Point(-100, 0, 0), new Point(100, 0, 0), new Point(0, 500, 0), new Point(0, 900, 0), false), 6);
        }

        [Fact]
        public void SegmentsGiveTheirCrossingOrTheEndsOfTheStretchTheyShare()
        {
            var segment = new LineSegment(new Point(0, 0, 0), new Point(1000, 0, 0));
            List<Point> points = null;

            Assert.True(Intersect.IntersectLineSegmentToLineSegment3D(segment, new LineSegment(new Point(400, -50, 0), new Point(400, 50, 0)), ref points));
            AssertPoint(400, 0, 0, points.Single());
            // For a collinear overlap the ends of the shared stretch 600..1000 come back, with the
            // first segment's end first.
            Assert.True(Intersect.IntersectLineSegmentToLineSegment3D(segment, new LineSegment(new Point(600, 0, 0), new Point(1500, 0, 0)), ref points));
            Assert.Equal(new[] { new Point(1000, 0, 0), new Point(600, 0, 0) }, points);
            // An end 0.0004 away from the first segment's end is within tolerance, and the result
            // is that end itself.
            Assert.True(Intersect.IntersectLineSegmentToLineSegment3D(segment, new LineSegment(new Point(1000.0004, 0, 0), new Point(1000, 300, 0)), ref points));
            Assert.Equal(segment.Point2, points.Single());
            Assert.False(Intersect.IntersectLineSegmentToLineSegment3D(segment, new LineSegment(new Point(400, -50, 10), new Point(400, 50, 10)), ref points));
            Assert.True(Intersect.IntersectLineSegmentToLineSegment2D(segment, new LineSegment(new Point(400, -50, 10), new Point(400, 50, 10)), ref points, false));
            Assert.False(Intersect.IntersectLineToLineSegment3D(new Line(new Point(0, 100, 0), new Vector(1, 0, 0)), segment, ref points));
            Assert.True(Intersect.IntersectLineToLineSegment2D(new Line(new Point(5000, 5000, 0), new Vector(0, 1, 0)), new LineSegment(new Point(4000, 0, 0), new Point(6000, 0, 0)), ref points));
            AssertPoint(5000, 0, 0, points.Single());
        }

        [Fact]
        public void SolidIsCutByAPlaneIntoItsOutlineAndHoles()
        {
            Solid solid = Tube().GetSolid();

            // The three points span the plane x = 3000 across Y and Z, so the section is the
            // tube's cross-section: the outer loop comes first, then the inner one.
            ArrayList loops = Intersect.IntersectAllFaces(solid, new Point(3000, 0, 0), new Point(3000, 100, 0), new Point(3000, 0, 100));
            Assert.Equal(2, loops.Count);
            List<Point> outline = ((ArrayList)loops[0]).ToPointList();
            Assert.Equal(4, outline.Count);
            Assert.Equal(new[] { -50.0, 50.0 }, outline.Select(p => Math.Round(p.Z, 6)).Distinct().OrderBy(z => z));
            Assert.All(((ArrayList)loops[1]).ToPointList(), p => Assert.Equal(45.0, Math.Abs(p.Z), 6));
            // In the plane of the top face the face itself is the section.
            outline = ((ArrayList)Intersect.IntersectAllFaces(solid, new Point(0, 0, 50), new Point(1, 0, 50), new Point(0, 1, 50))[0]).ToPointList();
            Assert.Equal(6000.0, outline.Max(p => p.X) - outline.Min(p => p.X), 6);
            // The first and third points coincide, so the three points fix no plane, and the test
            // expects an empty list.
            Assert.Empty(new Intersect.PlaneSolidIntersect(null).PlaneIntersectList(Intersect.GetPartFacesPoints(Tube(), Solid.SolidCreationTypeEnum.NORMAL), new Point(), new Point(0, 0, 100), new Point()));
        }

        [Fact]
        public void LineMeetsTheFacesOfAPartInOrderAlongIt()
        {
            Beam tube = Tube();
            var intersect = new Intersect.LineSolidIntersect(null);

            // The segment rises from z = -200 and stops at -47. That is past the outer bottom face
            // at -50 but short of the inner face at -45, so there is one hit.
            List<Point> hits = intersect.LineIntersect(Intersect.GetPartFacesPoints(tube, Solid.SolidCreationTypeEnum.NORMAL), new Point(3000, 0, -200), new Point(3000, 0, -47));
            Assert.Equal(-50.0, hits.Single().Z, 6);
            // The Line overload is unbounded. Going down at y = 20 from z = 500, it hits all four
            // horizontal faces, ordered along its direction.
            hits = intersect.LineIntersect(tube, new Line(new Point(1000, 20, 500), new Vector(0, 0, -1)), Solid.SolidCreationTypeEnum.NORMAL).ToList();
            Assert.Equal(new[] { 50.0, 45.0, -45.0, -50.0 }, hits.Select(p => Math.Round(p.Z, 6)));
        }

        [Fact]
        public void PlanesNestAndCarryRegisteredPointsAndObjectsThereAndBack()
        {
            Model model = OpenModel();
            var beam = (Beam)model.SelectModelObject(new Identifier(1));
            var point = new Point(1000, 0, 0);
            var outer = new SetPlane(model);
            outer.AddModelObjects(beam);
            outer.AddPoints(point);

            // Local X along global Y, local Y along global -X, the origin at the registered point.
            outer.Begin(point, new Vector(0, 100, 0), new Vector(-100, 0, 0));
            AssertPoint(0, 0, 0, point);
            // The beam start lies 1000 from the origin along global -X, which is local +Y, so it
            // reads (0, 1000, 0).
            AssertPoint(0, 1000, 0, beam.StartPoint);
            // A second instance nests inside the first; its point is given in the first's plane.
            var inner = new SetPlane(model);
            var local = new Point(0, 500, 0);
            inner.AddPoints(local);
            // Inside the global system the local point reads globally: origin (1000, 0, 0) plus
            // 500 along local Y (global -X) gives (500, 0, 0).
            inner.Begin(Extensions.GetGlobal(model));
            AssertPoint(500, 0, 0, local);
            inner.End();
            AssertPoint(0, 500, 0, local);
            outer.End();

            AssertPoint(1000, 0, 0, point);
            AssertPoint(6000, 0, 0, beam.EndPoint);
            // After every End the current plane is global again, so its to-local matrix leaves a
            // point unchanged.
            AssertPoint(5, 6, 7, model.GetWorkPlaneHandler().GetCurrentTransformationPlane().TransformationMatrixToLocal.Transform(new Point(5, 6, 7)));
        }

        [Fact]
        public void PointsAddedInAPlaneLeaveItAtEndUnlessRemoved()
        {
            Model model = OpenModel();
            var plane = new SetPlane(model);
            plane.Begin(new Point(0, 0, 500), new Vector(1, 0, 0), new Vector(0, 1, 0));
            var added = new Point(10, 0, 0);
            // The point is registered while the shifted plane is current, so its coordinates are
            // taken in that plane; globally it is (10, 0, 500).
            plane.AddPoints(added);

            plane.Begin(added, new Vector(0, 100, 0), new Vector(-100, 0, 0));
            AssertPoint(0, 0, 0, added);
            plane.End();
            plane.End();
            AssertPoint(10, 0, 500, added);

            plane.Begin(new Point(0, 0, 500), new Vector(1, 0, 0), new Vector(0, 1, 0));
            // Removed points are no longer carried back by End. The point keeps its coordinates in
            // the shifted plane, (10, 0, 0).
            plane.RemoveAllPoints();
            plane.End();
            AssertPoint(10, 0, 0, added);
        }

        [Fact]
        public void ResizeMovesEachEdgeInwardsByItsOffsetAndFailsWhenNothingIsLeft()
        {
            // Reversed, the outline runs clockwise from (0, 2500). The offsets go edge by edge,
            // top 30, right 20, bottom 10 and left 0, giving y 2470, x 980, y 10 and x 0.
            List<Point> resized = PolygonOperation.ResizePolygon(Enumerable.Reverse(Wall).ToList(), new List<double> { 30, 20, 10, 0 });
            AssertCorners(resized, 0, 2470, 980, 2470, 980, 10, 0, 10);
            // The short chamfer vanishes: the corner it cut off comes back.
            var chamfered = new List<Point> { new Point(0, 0), new Point(990, 0), new Point(1000, 10), new Point(1000, 2500), new Point(0, 2500) };
            // With 100 all round, the 10 by 10 chamfer is gone and a single 800 by 2300 rectangle
            // is left.
            AssertCorners(PolygonOperation.ReduseSizePolygon(chamfered, 100).Single().Points.Cast<Point>(), 100, 100, 900, 100, 900, 2400, 100, 2400);
            Assert.Empty(PolygonOperation.ResizePolygon(Wall, new List<double> { 600 }));
        }

        [Fact]
        public void OpeningsAreCutFromAndIntersectedWithAnOutline()
        {
            var operation = new PolygonOperation();
            Polygon wall = Geo.ConvertPolygon(Wall);

            // A door on the bottom edge leaves a U; a window inside leaves the outline.
            List<PolygonOperation.PolygonWithHoles> rest = operation.PolygonOperations(wall, Rectangle(200, 0, 800, 2000), PolygonOperation.PolygonOperationsEnum.DIFFERENCE);
            // The contour steps around the door: (200, 0), (200, 2000), (800, 2000) and (800, 0)
            // join the four wall corners, eight in all.
            Assert.Equal(8, rest.Single().contourPolygon.Points.Count);
            rest = operation.PolygonOperations(wall, Rectangle(200, 500, 800, 2000), PolygonOperation.PolygonOperationsEnum.DIFFERENCE);
            Assert.Equal(PolygonOperation.CompareResultEnum.EQUAL, operation.CsCmpTwoPolygons(wall, rest.Single().contourPolygon));
            Assert.Equal(2, operation.PolygonOperations(wall, Rectangle(400, -100, 600, 2600), PolygonOperation.PolygonOperationsEnum.DIFFERENCE).Count);

            List<PolygonOperation.PolygonWithHoles> overlap = operation.PolygonOperations(wall, Rectangle(800, 1000, 1200, 3000), PolygonOperation.PolygonOperationsEnum.INTERSECT);
            Assert.Equal(PolygonOperation.CompareResultEnum.EQUAL, operation.CsCmpTwoPolygons(Rectangle(800, 1000, 1000, 2500), overlap.Single().contourPolygon));
            Assert.Empty(operation.PolygonOperations(wall, Rectangle(1000, 0, 1500, 2500), PolygonOperation.PolygonOperationsEnum.INTERSECT));
        }
    }
}
