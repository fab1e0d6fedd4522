/*
 * Builds Tekla Structures contour-plate insulation for one wall element from a contour polygon and
 * a set of dividing line segments. The constructor cuts the contour into separate insulation
 * polygons along those lines. UpdateInsulationPolygons then pulls each polygon side back from
 * nearby parallel frame beams, drops narrow polygons bounded by two adjacent vertical beams, and
 * rebuilds the vertices. CreateInsulationPart turns each polygon that is not inside an opening
 * into plates of at most _mWidth by _mHeight, optionally gathered into one assembly. Both public
 * methods change _mInsulationPolygons in place, so each call starts from the shapes the previous
 * call left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections;
using Tekla.Structures.Model;
using Tekla.Structures.Geometry3d;
using pelnovel;

namespace CyreNex {
    /// <summary>
    /// Vastaa yksittäisen elementtiseinän eristeiden luonnista ja päivittämisestä
    /// </summary>
    public class Insulation {
        /// <summary>
        /// Filled once by CalculateInsulationPolygons in the constructor, then rewritten in place:
        /// UpdateInsulationPolygons removes entries and replaces their vertex lists, and
        /// CreateInsulationForSecondFrame shifts the vertices' Z.
        /// </summary>
        private List<Polygon> _mInsulationPolygons;
        /// <summary>
        /// Becomes the plate's profile string through ToString, so the thickness text is exactly
        /// the number's default string form.
        /// </summary>
        private double _mThickness;
        /// <summary>
        /// Plate width and height used by ExtendInsulationPolygon to step the cut lines along X and
        /// Y; if either is zero by Compare.NZ, CreateInsulationPart creates nothing.
        /// </summary>
        private double _mWidth;
        private double _mHeight;
        /// <summary>
        /// In UpdateInsulationPolygons, _mVerticall and _mHorizontalLeft are the extra gaps for
        /// sides next to a beam IsLowerBeam accepts, for mostly-Y and mostly-X beams; _mVerticalb
        /// and _mHorizontalRight are the gaps for the other beams.
        /// </summary>
        private double _mVerticall;
        private double _mVerticalb;
        private double _mHorizontalLeft;
        private double _mHorizontalRight;
        private string _mName;
        private string _mInsulationClass;
        private string _mZone;
        private string _mComment;
        private string _mMaterial;
        /// <summary>
        /// When false, inserted plates are left out of the caller's assembly, and the assembly each
        /// plate gets on insertion is still deleted.
        /// </summary>
        private bool _mCreateAssembly;
        private string _mInsulationPartPrefix;
        private int _mInsulationPartStartNumber;

        public Insulation(List<LineSegment> shape, double thickness, double width, double height, double verticalPlayIn, double verticalPlayOut, 
            double horizontalPlayIn, double horizontalPlayOut, string name, string insulationClass, string zone, string comment, string material, 
            bool createAss, Polygon contour, List<Polygon> openings, string partPrefix, int partStartNumber) {
            // The polygons are computed before any other field is assigned, which works only
            // because CalculateInsulationPolygons and its helpers read none of the fields set
            // below.
            _mInsulationPolygons = CalculateInsulationPolygons(shape, contour);
            _mThickness = thickness;
            _mWidth = width;
            _mHeight = height;
            _mVerticall = verticalPlayIn;
            _mVerticalb = verticalPlayOut;
            _mHorizontalLeft = horizontalPlayIn;
            _mHorizontalRight = horizontalPlayOut;
            _mName = name;
            _mInsulationClass = insulationClass;
            _mZone = zone;
            _mComment = comment;
            _mMaterial = material;
            _mCreateAssembly = createAss;
            _mInsulationPartPrefix = partPrefix;
            _mInsulationPartStartNumber = partStartNumber;
        }

        /// <summary>
        /// Luo eristeet eristyspolygoneista
        /// </summary>
        /// <param name="frame">Halutaan tietää etäisyyden</param>
        /// <param name="openings">Aukot</param>
        /// <param name="insulationAssembly">Eristeiden assembly</param>
        public Assembly UpdateInsulationPolygons(List<FrameBeam> frame, List<Polygon> openings, Assembly insulationAssembly) {
            // p is decremented after RemoveAt, so the entry that moves into slot p is processed
            // next and none is skipped.
            for (int p = 0; p < _mInsulationPolygons.Count; p++) {
                List<Line> newPolygon = new List<Line>();
                // The vertex average of the polygon; the vector from it to each side's midpoint
                // gives the direction a side is moved along.
                Point pbc = GetCenterPoint(_mInsulationPolygons[p]);
                List<FrameBeam> delCheckArray = new List<FrameBeam>();
                for (int i = 0; i < _mInsulationPolygons[p].Points.Count; i++) {
                    // index1 is the previous vertex and index2 the next, both wrapping at the
                    // ends; side runs from vertex i to vertex index2, and the previous vertex is
                    // what IsLowerBeam tests against the beam.
                    int index1 = (i == 0) ? _mInsulationPolygons[p].Points.Count - 1 : i - 1;
                    int index2 = (i + 1) > _mInsulationPolygons[p].Points.Count - 1 ? 0 : i + 1;
                    LineSegment side = new LineSegment(_mInsulationPolygons[p].Points[i] as Point, _mInsulationPolygons[p].Points[index2] as Point);
                    Point middlePoint = GetMiddlePoint(side);
                    Vector surfaceOffset = new Vector(middlePoint - pbc);
                    Point test = _mInsulationPolygons[p].Points[index1] as Point;
                    // Remembers how many lines exist before this side so the check after the beam
                    // loop can tell whether any beam produced an offset line.
                    int lineErrorCount = newPolygon.Count;
                    foreach (FrameBeam beam in frame) {
                        List<double> beamProfile = PlasterWall.GetProfileData(beam.profileData.beamProfile);
                        double offsetFromBottom = 0.0;
                        // Uses the larger of the two end offsets; when they are equal Compare.GT
                        // fails and endOffset is taken.
                        if (Compare.GT(beam.startOffset, beam.endOffset)) {
                            offsetFromBottom = beam.startOffset;
                        } else {
                            offsetFromBottom = beam.endOffset;
                        }
                        // The sum of profile element 2 and the larger offset is the distance
                        // within which a parallel beam counts as bordering this side.
                        double beamHeightOffset = beamProfile[2];
                        //Onko sivut rinnakkain
                        if (Parallel.LineSegmentToLineSegment(new LineSegment(beam.startPoint, beam.endPoint), side)) {
                            //Onko etäisyys määriteltyä tolerans +- etäisyydellä
                            if (Compare.LE(Distance.PointToLineSegment(side.Point1, new LineSegment(beam.startPoint, beam.endPoint)), beamHeightOffset+offsetFromBottom) || Compare.LE(Distance.PointToLineSegment(side.Point2, new LineSegment(beam.startPoint, beam.endPoint)), beamHeightOffset + offsetFromBottom)) {
                                // Stays zero unless the beam is an inner profile, so for other
                                // beams the offset lengths below use only the play values and
                                // profile elements 2 and 3.
                                double withsorting = 0;
                                Vector beamVector = new Vector(beam.endPoint - beam.startPoint);                                
                                //Jos kyseessä on sisäprofiili keskitetään sen sisään eristys
                                if (beam.beamType == Constants.BeamType.innerHorizontalProfile || beam.beamType == Constants.BeamType.innerVerticalProfile) {
                                    // For inner profiles the insulation is centred: half of
                                    // profile element 1 minus element 3 becomes withsorting, and
                                    // element 3 is cleared so it no longer enters the lengths
                                    // below.
                                    withsorting = beamProfile[1] / 2 - beamProfile[3];
                                    beamProfile[3] = 0;
                                }

                                //Helpottaa sisäisten eristeiden muodostusta
                                if (Compare.ZR(beamVector.X))                                    
                                    delCheckArray.Add(beam);

                                // IsLowerBeam decides which play values apply; in each branch only
                                // the component of surfaceOffset across the beam is kept, then
                                // Normalize scales it to the wanted length.
                                if (IsLowerBeam(beam, test)) {                                    
                                    if (Compare.GT(Math.Abs(beamVector.Y), Math.Abs(beamVector.X))) {
                                        surfaceOffset.Y = 0;
                                        // Example: verticalPlayIn 5, profile elements 2 and 3 of
                                        // 45 and 2, withsorting 0, gives a length of 52 along X,
                                        // so this side is moved 52 units back toward the centre
                                        // when subtracted below.
                                        surfaceOffset.Normalize(-withsorting + _mVerticall + beamProfile[2] + beamProfile[3]);
                                    } else {
                                        surfaceOffset.X = 0;
                                        surfaceOffset.Normalize(-withsorting + _mHorizontalLeft + beamProfile[2] + beamProfile[3]);
                                    }
                                } else {                                    
                                    if (Compare.GT(Math.Abs(beamVector.Y), Math.Abs(beamVector.X))) {
                                        surfaceOffset.Y = 0;
                                        // For beams IsLowerBeam rejects, only element 3 is taken
                                        // off the play value; profile element 2 is not added.
                                        surfaceOffset.Normalize(withsorting + _mVerticalb - beamProfile[3]);
                                    } else {
                                        surfaceOffset.X = 0;
                                        surfaceOffset.Normalize(withsorting + _mHorizontalRight - beamProfile[3]);
                                    }
                                }
                                // The offset vector points from the polygon centre toward the
                                // side, so subtracting it moves the side in toward the centre when
                                // the length is positive.
                                Point offsetStart = new Point((_mInsulationPolygons[p].Points[i] as Point) - surfaceOffset);
                                Point offsetEnd = new Point((_mInsulationPolygons[p].Points[index2] as Point) - surfaceOffset);
                                newPolygon.Add(new Line(offsetStart, offsetEnd));
                                // Only the first beam that is parallel and close enough shapes
                                // this side; later beams in frame are not checked for it.
                                break;
                            }
                        }
                        
                    }
                    // No beam matched, so the side is kept where it was as an unmoved line,
                    // keeping exactly one line per original side.
                    if(lineErrorCount == newPolygon.Count) {
                        newPolygon.Add(new Line(side.Point1, side.Point2));
                    }
                }
                // Vertical beams collected above decide whether the polygon is a narrow strip; if
                // so it is removed before any plate is made.
                if (IsFrameBeamCollectionWithoutBeams(delCheckArray)) {
                    _mInsulationPolygons.RemoveAt(p);
                    p--;
                    continue;
                }

                // Each new vertex is where a line meets the next one, with the last line wrapping
                // to the first, so N lines give at most N vertices.
                ArrayList intersectionPoints = new ArrayList();
                for (int j = 0; j < newPolygon.Count; j++) {
                    int next = (j + 1) % newPolygon.Count;
                    // Lines are unbounded, so moved sides still meet at the corner; consecutive
                    // parallel lines give null and add no vertex, leaving the polygon with fewer
                    // points.
                    var intersection = Intersection.LineToLine(newPolygon[j], newPolygon[next]);
                        if (intersection != null)
                            intersectionPoints.Add(intersection.Point1);
                }
                // Replaces the vertex list wholesale, so the polygon keeps the moved corners for
                // later calls such as CreateInsulationForSecondFrame.
                _mInsulationPolygons[p].Points = intersectionPoints;               
            }

            // Runs only after every polygon has been reshaped and filtered, so plates are made
            // from the final shapes.
            for(int k = 0; k < _mInsulationPolygons.Count; k++) {
                bool checkForOpenings = true;
                // A polygon is skipped when its vertex average lies in any opening; a polygon that
                // only overlaps an opening while its centre stays outside still gets plates.
                Point testPoint = GetCenterPoint(_mInsulationPolygons[k]);
                foreach(Polygon opening in openings) {
                    if(Geo.IsPointInsidePolygon2D(opening, testPoint)) {
                        checkForOpenings = false;
                    }
                }
                if(!checkForOpenings) { continue; }
                CreateInsulationPart(_mInsulationPolygons[k], ref insulationAssembly);
            }
            // The returned assembly can be a different object from the one passed in, because
            // CreateInsulationPart replaces it when it has no main part.
            return insulationAssembly;
        }

        /// <summary>
        /// Tarkistaa ovatko kaksi ensimmäistä profiilia samansuuntaiset ja profiilin leveyden etäisyydellä toisistaan
        /// </summary>
        /// <param name="frame">Profiilit</param>
        /// <returns>Ovatko profiilit rinnakkain profiilin leveyden etäisyydellä</returns>
        private bool IsFrameBeamCollectionWithoutBeams(List<FrameBeam> frame) {
            // Only the first two collected beams are compared; with fewer than two the result is
            // false and the polygon is kept.
            bool returnValue = false;
            if (frame.Count > 1) {
                //Vertailuvektori
                Vector compareVektor = new Vector(frame[0].endPoint - frame[0].startPoint).GetNormal();
                //Testattava vektori
                Vector testingVector = new Vector(frame[1].endPoint - frame[1].startPoint).GetNormal();
                //Ovatko vektorit samansuuntaiset
                if (Constants.ArePointsSame(compareVektor, testingVector)) {
                    // Compares the normalised directions, so two beams drawn in opposite
                    // directions do not match and give false.
                    List<double> beamProfile = PlasterWall.GetProfileData(frame[0].profileData.beamProfile);
                    // The perpendicular distance from the first beam's start to the unbounded line
                    // through the second beam is tested against profile element 1 of the first
                    // beam; at or below it, true is returned.
                    if (Compare.LE(Distance.PointToLine(frame[0].startPoint, new Line(frame[1].startPoint, frame[1].endPoint)), beamProfile[1])) {
                        return true;
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Luo eristeet toiselle kuorikerrokselle
        /// </summary>
        /// <param name="gapBetweenFrames">Etäisyys eristettävien elementtien väliltä</param>
        /// <param name="insulationAssembly">Eristeiden assembly</param>
        public void CreateInsulationForSecondFrame(double gapBetweenFrames, ref Assembly insulationAssembly, List<Polygon> openings) {
            // Works on whatever polygons are stored, including ones UpdateInsulationPolygons
            // already moved or removed.
            for (int p = 0; p < _mInsulationPolygons.Count; p++) {
                for (int i = 0; i < _mInsulationPolygons[p].Points.Count; i++) {
                    // Changes Z on the stored point objects themselves, so the stored polygons
                    // stay raised by gapBetweenFrames after this call and a second call raises
                    // them again.
                    Point change = _mInsulationPolygons[p].Points[i] as Point;
                    double oZ = change.Z;
                    change.Z = oZ + gapBetweenFrames;
                }
                               
                // Same opening test as in UpdateInsulationPolygons: a polygon whose vertex average
                // lies inside any opening gets no plates.
                bool checkForOpenings = true;
                Point testPoint = GetCenterPoint(_mInsulationPolygons[p]);
                foreach (Polygon opening in openings) {
                    if (Geo.IsPointInsidePolygon2D(opening, testPoint)) {
                        checkForOpenings = false;
                    }
                }
                if (!checkForOpenings) { continue; }
                CreateInsulationPart(_mInsulationPolygons[p], ref insulationAssembly);
            }
        }

        /// <summary>
        /// Tarkkistaa suhtautuuko piste kokonaisuuden pohjaan ja profiili on ylempänä kuin askarettu piste
        /// </summary>
        /// <param name="beam">Halutaan selvittää alhaisuus</param>
        /// <param name="point">Halutaan tietää pisteen vastaavuus</param>
        private bool IsLowerBeam(FrameBeam beam, Point point) {
            // Stays false unless one of the direction tests below matches.
            bool returnValue = false;
            // Top and bottom profiles always count as lower. For the other profiles the
            // answer depends on the beam direction and the side of its start point on which the
            // test point lies.
            switch (beam.beamType) {                                  
                case Constants.BeamType.topProfile:
                case Constants.BeamType.bottomProfile:
                    returnValue = true;
                    break;
                default:
                    // When the X and Y components have equal size, Compare.GT fails and the beam
                    // is treated as running along X.
                    Vector beamVector = new Vector(beam.endPoint - beam.startPoint);
                    //Y-akselin suunta
                    if (Compare.GT(Math.Abs(beamVector.Y), Math.Abs(beamVector.X))) {
                        //Y-akselilta positiiviseen
                        if (Compare.GT(beamVector.Y, 0)) {
                            // Example: a beam from (0,0) to (0,3000) runs in +Y, so a point at
                            // X=600 gives true and one at X=-600 gives false.
                            if (Compare.GT(point.X, beam.startPoint.X))
                                returnValue = true;
                        } else {
                            if (Compare.LT(point.X, beam.startPoint.X))
                                returnValue = true;
                        }
                    } else {
                        //X-akselin suunta                            
                        if (Compare.GT(beamVector.X, 0)) {
                            // A beam running in +X accepts points below its start; one running in
                            // -X accepts points above it.
                            if (Compare.LT(point.Y, beam.startPoint.Y))
                                returnValue = true;
                        } else {
                            if (Compare.GT(point.Y, beam.startPoint.Y))
                                returnValue = true;
                        }
                    }
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Luo eristekappaleet polygonien avulla
        /// </summary>
        /// <param name="shape">Eristeiden sijainnit</param>
        /// <param name="contour">Pohjapiste kontuuri, johon leikataan eristeet</param>
        private List<Polygon> CalculateInsulationPolygons(List<LineSegment> shape, Polygon contour) {
            // The first entry is a copy of the contour's point list, so cuts and later point-list
            // replacements leave the caller's contour list unchanged, although the point objects
            // are the same.
            List<Polygon> output = new List<Polygon>();
            Polygon contour2 = new Polygon();
            contour2.Points = new ArrayList(contour.Points);
            output.Add(contour2);//Tehdään slissikappaleen vuoksi kopia uudesta polygonista eri referenssin

            // Filled through ref by GetDirectedLineSegments with every segment whose X component
            // is not zero.
            List<LineSegment> otherLines = new List<LineSegment>();
            List<LineSegment> verticalLines = GetDirectedLineSegments(shape, ref otherLines);

            // Segments with zero X component are cut first, then the rest, each pass splitting
            // every polygon it crosses.
            output = CutPolygonToPolygons(verticalLines, output);
            output = CutPolygonToPolygons(otherLines, output);

            // Segments that cross each other are replaced by their halves, so the loop below sees
            // only pieces meeting at endpoints.
            List<LineSegment> newLineSegments = GetLinesWithoutIntersections(shape);
            // For each polygon, the first pair of pieces that share an endpoint and intersect cuts
            // the polygon along the chord between their far ends; on success the original is
            // removed and the same index is tried again.
            for (int a = 0; a < output.Count; a++) {
                int count = output.Count;
                foreach (LineSegment line in newLineSegments) {
                    Point otherEnd1 = new Point();
                    Point otherEnd2 = new Point();
                    Point intersectionPoint = new Point();
                    bool found = false;
                    foreach (LineSegment other in newLineSegments) {
                        if (line != other) {
                            List<Point> points = new List<Point>();
                            //Onko viivoilla yhteinen päätepiste
                            if (line.Point1 == other.Point1 || line.Point2 == other.Point2 || line.Point1 == other.Point2 || line.Point2 == other.Point1) {
                                // found is set only when the intersection call returns at least
                                // one point; points[0] is taken as the shared corner.
                                Intersect.IntersectLineSegmentToLineSegment3D(line, other, ref points);
                                if (points.Count > 0) {
                                    found = true;
                                    intersectionPoint = points[0];
                                    // otherEnd1 and otherEnd2 are the ends of the two pieces away
                                    // from the corner; they become the ends of the chord.
                                    if (line.Point1 == intersectionPoint) {
                                        otherEnd1 = line.Point2;
                                    } else {
                                        otherEnd1 = line.Point1;
                                    }
                                    if (other.Point1 == intersectionPoint) {
                                        otherEnd2 = other.Point2;
                                        break;
                                    }
                                    otherEnd2 = other.Point1;
                                    break;
                                }
                            }
                        }
                    }
                    if (found) {
                        // The pieces are appended first; the count check then tells whether the
                        // cut produced anything before the original is removed.
                        output.AddRange(CutPolygonToPolygons(output[a], otherEnd1, otherEnd2, intersectionPoint));
                        if (output.Count != count) {
                            output.Remove(output[a]);
                            a--;
                            break;
                        }
                    }
                }
            }

            return output;
        }

        /// <summary>
        /// Leikkaa polygonit annetuilla viivoilla
        /// </summary>
        /// <param name="shape">Leikkaavat viivat</param>
        /// <param name="polygons">Leikattavat polygonit</param>
        private List<Polygon> CutPolygonToPolygons(List<LineSegment> shape, List<Polygon> polygons) {
            // The list is changed in place and returned: cut pieces go to the end and are checked
            // in turn, and a-- after Remove makes the entry that moves into slot a the next one
            // checked.
            for (int a = 0; a < polygons.Count; a++) {
                int count = polygons.Count;
                foreach (LineSegment line in shape) {
                    Vector tester = new Vector(line.Point2 - line.Point1);
                    LineSegment creator = new LineSegment(line.Point1, line.Point2);
                    List<Polygon> testers = new List<Polygon>();
                    //Jakaako viiva kappaleen
                    int i = Geo.CutLineByPolygon2D(line, polygons[a], true, false).Count;
                    // c is never changed, so the test below holds whenever the line has at least
                    // one piece inside the polygon.
                    int c = 0;

                    if (c < i) {
                        // Extends the cutter 50000 units past each end along its own direction, so
                        // a line that stops short of the polygon edge can still cut the polygon
                        // from side to side.
                        tester.Normalize(50000);
                        creator.Point1 -= (Point)tester;
                        creator.Point2 += (Point)tester;

                        // Cuts with the extended copy; line itself is left unchanged for the next
                        // polygons.
                        testers = CutPolygonToPolygons(polygons[a], creator);
                        polygons.AddRange(testers);
                        // An unchanged count means the cut yielded no pair of polygons, so the
                        // original is kept and the next line is tried.
                        if (polygons.Count != count) {
                            //Leikkaus onnistui
                            polygons.Remove(polygons[a]);
                            a--;
                            break;
                        }
                    }
                }
            }

            return polygons;
        }

        /// <summary>
        /// Katkaisee polygonin, jolloin se jakautuu kahteen poylgoniin
        /// </summary>
        /// <param name="sPolygon">Kappale joka paloitellaan</param>
        /// <param name="line">Kappaleen katkaiseva viiva</param>
        private List<Polygon> CutPolygonToPolygons(Polygon sPolygon, LineSegment line) {
            // Returns an empty list when the cut is not usable, and two polygons for a single
            // clean cut.
            List<Polygon> polygons = new List<Polygon>();
            // Gives the parts of the cutting line that lie within the polygon; their count decides
            // between a single cut and a cut per part.
            List<LineSegment> lines = Geo.CutLineByPolygon2D(line, sPolygon, true, false);

            // A single part whose either end lies inside the polygon by IsPointInsidePolygon2D
            // does not reach across, so nothing is cut.
            if (lines.Count == 1) {
                //Pätkiminen ei onnistunut
                if (Geo.IsPointInsidePolygon2D(sPolygon, lines[0].Point1, false)) {
                    return polygons;
                }
                if (Geo.IsPointInsidePolygon2D(sPolygon, lines[0].Point2, false)) {
                    return polygons;
                }
                // Adjusts the part in place when it runs along an existing edge before the edge
                // walk uses its ends.
                LineNearerPointToStart(lines[0], sPolygon);
                Polygon polygon1 = new Polygon();
                Polygon polygon2 = new Polygon();
                bool pol1 = true;
                //Katkaisee polygonin yhdeksi viivaksi
                for (int a = 0; a < sPolygon.Points.Count; a++) {
                    // Walks edges from vertex a to the next, wrapping at the end; vertices go to
                    // polygon1 until a cut point is met, then to polygon2, and back at the next
                    // cut point.
                    int index1 = (a + 1) % sPolygon.Points.Count;
                    LineSegment aLine = new LineSegment(sPolygon.Points[a] as Point, sPolygon.Points[index1] as Point);
                    if (pol1) {
                        if (!(polygon1.Points.Contains(sPolygon.Points[a])))
                            polygon1.Points.Add(sPolygon.Points[a]);
                    } else { 
                        if (!(polygon2.Points.Contains(sPolygon.Points[a])))
                            polygon2.Points.Add(sPolygon.Points[a]);
                    }

                    // A cut end on the current edge goes into both polygons and flips the target;
                    // an end equal to the edge's far vertex is skipped here and handled on the
                    // next edge where it is the start.
                    if (Compare.ZR(Distance.PointToLineSegment(lines[0].Point1, aLine))) {
                        if (lines[0].Point1 != aLine.Point2) {
                            if (!(polygon1.Points.Contains(lines[0].Point1)))
                                polygon1.Points.Add(lines[0].Point1);
                            if (!(polygon2.Points.Contains(lines[0].Point1)))
                                polygon2.Points.Add(lines[0].Point1);
                            // Example: rectangle (0,0),(10,0),(10,5),(0,5) cut by (4,0)-(4,5)
                            // gives (0,0),(4,0),(4,5),(0,5) and (4,0),(10,0),(10,5),(4,5).
                            pol1 = !pol1;
                        }
                    }
                    if (Compare.ZR(Distance.PointToLineSegment(lines[0].Point2, aLine))) {                        
                        if (lines[0].Point2 != aLine.Point2) {
                            if (!(polygon1.Points.Contains(lines[0].Point2)))
                                polygon1.Points.Add(lines[0].Point2);
                            if (!(polygon2.Points.Contains(lines[0].Point2)))
                                polygon2.Points.Add(lines[0].Point2);
                            pol1 = !pol1;
                        }
                    }
                    //Onko katkaisivan viivan piste pohjan toisella seinällä     
                    if (Compare.ZR(Distance.PointToLineSegment(sPolygon.Points[a] as Point, lines[0]))) {
                        // A polygon vertex lying inside the cut line, not at either end, is also
                        // shared by both polygons and flips the target.
                        if (sPolygon.Points[a] as Point != lines[0].Point1) {
                            if (sPolygon.Points[a] as Point != lines[0].Point2) {
                                if (!(polygon1.Points.Contains(sPolygon.Points[a])))
                                    polygon1.Points.Add(sPolygon.Points[a]);
                                if (!(polygon2.Points.Contains(sPolygon.Points[a])))
                                    polygon2.Points.Add(sPolygon.Points[a]);
                                pol1 = !pol1;
                            }
                        }
                    }
                }
                
                // Removes collinear and doubled-back vertices left where the cut points were
                // inserted.
                CorrectPolygonPoints(polygon1);
                CorrectPolygonPoints(polygon2);
                // Both halves must keep more than two points; otherwise neither is returned and
                // the caller sees no change.
                if (polygon1.Points.Count > 2) {
                    if (polygon2.Points.Count > 2) {
                        polygons.Add(polygon1);
                        polygons.Add(polygon2);
                    }
                }
            } else if (lines.Count > 1) {
                // Each part is used to cut the original sPolygon, not the results of earlier
                // parts, and every result is collected.
                foreach (var item in lines) {
                    polygons.AddRange(CutPolygonToPolygons(sPolygon, item));
                }
            }
            return polygons;

        }

        /// <summary>
        /// Suodattaa pois linjat, jotka leikkaavat muita linjoja niiden keskialueella, ja lisää niiden osat
        /// </summary>
        /// <param name="shape">Kaikki linjat</param>
        private List<LineSegment> GetLinesWithoutIntersections(List<LineSegment> shape) {
            // Returns the segments with no interior crossing, plus the halves of every segment
            // that had one.
            List<LineSegment> lines = new List<LineSegment>();
            List<int> filteredLine = new List<int>();
            List<LineSegment> xLines = new List<LineSegment>(shape);
            // xLines grows while it is scanned, so halves appended here are themselves checked
            // against all segments and split further if something crosses them.
            for (int i = 0; i < xLines.Count; i++) {
                for (int p = 0; p < xLines.Count; p++) {
                    if (i != p) {
                        List<Point> testPoints = new List<Point>();
                        if (Intersect.IntersectLineSegmentToLineSegment3D(xLines[i], xLines[p], ref testPoints)) {
                            if (testPoints.Count == 1) {
                                // The crossing must be a single point and not one of line i's own
                                // ends; a segment that only touches another at its end stays
                                // whole.
                                if (testPoints[0] != xLines[i].Point1) {
                                    if (testPoints[0] != xLines[i].Point2) {
                                        LineSegment temp1 = new LineSegment(xLines[i].Point1, testPoints[0]);
                                        LineSegment temp2 = new LineSegment(xLines[i].Point2, testPoints[0]);

                                        // Example: (0,5)-(10,5) crossed by (5,0)-(5,10) gets
                                        // halves (0,5)-(5,5) and (10,5)-(5,5); those meet the
                                        // vertical segment only at an end, so they are not split
                                        // again.
                                        if(!xLines.Contains(temp1))
                                            xLines.Add(temp1);
                                        if(!xLines.Contains(temp2))
                                            xLines.Add(new LineSegment(xLines[i].Point2, testPoints[0]));
                                        // Indices are recorded rather than removed, since removing
                                        // items would shift the indices still being scanned.
                                        filteredLine.Add(i);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Only appends happen above, so each recorded index still points at the segment that
            // was split.
            for (int i = 0; i < xLines.Count; i++) {
                if (!(filteredLine.Contains(i))) {
                    lines.Add(xLines[i]);
                }
            }
            return lines;
        }

        /// <summary>
        /// Linjasta katkaiseva, jolloin se jakautuu kahteen linjaan
        /// </summary>
        /// <param name="sPolygon">Selvitettävä polygoni</param>
        /// <param name="border1">Katkaisevan viivan alkupiste</param>
        /// <param name="border2">Katkaisevan viivan loppupiste</param>
        /// <param name="intersectionPoint">Polygonin leikkauspiste viivasta</param>
        private List<Polygon> CutPolygonToPolygons(Polygon sPolygon, Point border1, Point border2, Point intersectionPoint) {
            // Cuts along border1-border2, then adds intersectionPoint into each result, so the
            // corner where the two pieces met becomes a vertex again.
            List<Polygon> output = new List<Polygon>();
            LineSegment borderLine = new LineSegment(border1, border2);
            // When the corner is not inside sPolygon by IsPointInsidePolygon2D, an empty list
            // comes back and the caller keeps the polygon uncut.
            bool pol1 = Geo.IsPointInsidePolygon2D(sPolygon, intersectionPoint, false);
            if (pol1) {
                output.AddRange(CutPolygonToPolygons(sPolygon, new LineSegment(border1, border2)));
                for (int i = 0; i < output.Count; i++) {
                    ArrayList ar1 = new ArrayList();
                    for (int a = 0; a < output[i].Points.Count; a++) {
                        Point tp1 = output[i].Points[a] as Point;
                        Point tp2 = output[i].Points[(a + 1) % output[i].Points.Count] as Point;
                        // An edge with both ends on the border line is the cut edge; the corner is
                        // inserted right after the edge's first vertex.
                        if (Compare.ZR(Distance.PointToLineSegment(tp1, borderLine)) && Compare.ZR(Distance.PointToLineSegment(tp2, borderLine))) {
                            ar1.Add(tp1);
                            ar1.Add(intersectionPoint);
                        } else {
                            ar1.Add(tp1);
                        }
                    }
                    // Replaces the point list with the rebuilt one; the original list is not
                    // changed while it is read.
                    output[i].Points = ar1;
                }
            }

            return output;
        }

        /// <summary>
        /// Optimoi laskettuune polygonin pisteistön
        /// </summary>
        /// <param name="polygon">Halutaan optimoida</param>
        private void CorrectPolygonPoints(Polygon polygon) {
            // Each step looks at vertex i, the next one (index1) and the one after (index2),
            // wrapping at the end of the list.
            for (int i = 0; i < polygon.Points.Count; i++) {
                int index1 = (i + 1) % polygon.Points.Count;
                int index2 = (index1 + 1) % polygon.Points.Count;
                LineSegment aLine = new LineSegment(polygon.Points[i] as Point, polygon.Points[index2] as Point);
                LineSegment bLine = new LineSegment(polygon.Points[i] as Point, polygon.Points[index1] as Point);
                // The middle vertex lies on the segment from i to index2, so it adds nothing and
                // is removed; i-- makes the same i be checked again. Example: (0,0),(5,0),(10,0)
                // drops (5,0).
                if (Compare.ZR(Distance.PointToLineSegment(polygon.Points[index1] as Point, aLine))) {
                    polygon.Points.RemoveAt(index1);
                    i--;
                } else {
                    // The vertex after next lies back on the edge i to index1, meaning the outline
                    // doubles back, so the middle vertex is removed.
                    if(Compare.ZR(Distance.PointToLineSegment(polygon.Points[index2] as Point, bLine))) {
                        polygon.Points.RemoveAt(index1);
                        i--;
                    } else {
                        // Otherwise any other vertex lying inside the edge from i to index1 is
                        // removed.
                        bool executeFlag = false;
                        for (int k = 0; k < polygon.Points.Count; k++) {
                            Point bPoint = polygon.Points[k] as Point;
                            if (bPoint != bLine.Point1) {
                                if (bPoint != bLine.Point2) {
                                    if (Compare.ZR(Distance.PointToLineSegment(polygon.Points[k] as Point, bLine))) {
                                        polygon.Points.RemoveAt(k);
                                        k--;
                                        executeFlag = true;
                                    }                                        
                                }
                            }                                
                        }
                        if (executeFlag) {
                            // After a removal i is set to 0, so after the loop increment the scan
                            // continues from index 1.
                            i = 0;
                        }
                    }
                }
            }            
        }


        /// <summary>
        /// Selvittää suorakulmaisen suunnnatun viivan pään ja punnitsee, että se on lähempänä polygonin pistettä kuin loppupäätä
        /// </summary>
        /// <param name="line">Viiva joka halutaan määrittää oike suuntaiseksi</param>
        /// <param name="polygon">Olemassa oleva polygoni, jonka pisteet määrittävät viivan loppupään sijaintia</param>
        private void LineNearerPointToStart(LineSegment line, Polygon polygon) {
            // Changes only the first matching end of line, in place, and then returns.
            for (int a = 0; a < polygon.Points.Count; a++) {
                int b = (a + 1) % polygon.Points.Count;
                LineSegment checkLine = new LineSegment(polygon.Points[a] as Point, polygon.Points[b] as Point);

                // Only edges parallel to the line count; sharing an end with a parallel edge means
                // the two overlap along one direction.
                if (Parallel.LineSegmentToLineSegment(checkLine, line)) {
                    // The shared end moves to the edge's other end. Example: line (0,0)-(5,0) and
                    // edge (0,0)-(3,0) give the line (3,0)-(5,0).
                    if (line.Point1 == checkLine.Point1) {
                        if (line.Point2 != checkLine.Point2) {
                            line.Point1 = new Point(checkLine.Point2);
                            return;
                        }
                    }
                    if (line.Point1 == checkLine.Point2) {
                        if (line.Point2 != checkLine.Point1) {
                            line.Point1 = new Point(checkLine.Point1);
                            return;
                        }
                    }
                    if (line.Point2 == checkLine.Point1) {
                        if (line.Point1 != checkLine.Point2) {
                            line.Point2 = new Point(checkLine.Point2);
                            return;
                        }
                    }
                    if (line.Point2 == checkLine.Point2) {
                        if (line.Point1 != checkLine.Point1) {
                            line.Point2 = new Point(checkLine.Point1);
                            return;
                        }
                    }
                }                
            }
        }

        /// <summary>
        /// Erottelee pystysuuntaiset suuntaviivat muista
        /// </summary>
        /// <param name="shape">Suuntaviivat</param>
        /// <param name="otherLines">Muut kuin pystysuuntaiset viivat</param>
        private List<LineSegment> GetDirectedLineSegments(List<LineSegment> shape, ref List<LineSegment> otherLines) {
            // Each segment goes to exactly one list as a new LineSegment, so later changes to a
            // copy's end fields leave the segments in shape as they were.
            List<LineSegment> returnList = new List<LineSegment>();
            for (int i = 0; i < shape.Count; i++) {
                LineSegment checker = shape[i];
                Vector vomka = new Vector(checker.Point2 - checker.Point1);

                // Compare.ZR on the X component sorts lines with no X change into the returned
                // list; every other segment, sloped ones included, goes to otherLines.
                if (Compare.ZR(vomka.X)) {
                    returnList.Add(new LineSegment(checker.Point1, checker.Point2));
                } else {
                    otherLines.Add(new LineSegment(checker.Point1, checker.Point2));
                }
            }
            return returnList;
        }

        /// <summary>
        /// Keskipiste viivan määritys
        /// </summary>
        /// <param name="line">Viiva josta keskiosa määritetään</param>
        private Point GetMiddlePoint(LineSegment line) {            
            Point temp = new Point((line.Point1.X + line.Point2.X) / 2d, (line.Point1.Y + line.Point2.Y) / 2d, (line.Point1.Z + line.Point2.Z) / 2d);
            return temp;
        }

        /// <summary>
        /// Määrittää parametrinä määritetyn polygonin keskipisteen
        /// </summary>
        /// <param name="polygon">Polygoni jonka keskipiste halutaan ulos</param>
        private Point GetCenterPoint(Polygon polygon) {
            // The plain average of the vertices, not the area centroid; vertices repeated in the
            // list count again, and an empty point list gives NaN coordinates from 0 divided by 0.
            Point centerPoint = new Point();
            Point tempPoint = new Point();
            foreach (Point point in polygon.Points) {
                tempPoint += point;
            }
            centerPoint = new Point(tempPoint.X / polygon.Points.Count, tempPoint.Y / polygon.Points.Count, tempPoint.Z / polygon.Points.Count);
            
            return centerPoint;
        }

        /// <summary>
        /// Luo parametrien mukaisen eristeen
        /// </summary>
        /// <param name="polygon">Polygon, jonka muotoinen eriste halutaan</param>
        /// <param name="insulationAssembly">Eriste assembly</param>
        private void CreateInsulationPart(Polygon polygon, ref Assembly insulationAssembly) {
            // With a zero plate width or height no panel grid could be made, so no plate is
            // created.
            if (Compare.NZ(_mHeight) && Compare.NZ(_mWidth)) {
                // Splits the polygon into pieces along a grid of _mWidth by _mHeight steps before
                // each piece becomes a plate.
                List<Polygon> polygons = ExtendInsulationPolygon(polygon);
                foreach (Polygon extendPolygon in polygons) {
                    ContourPlate temp = new ContourPlate();
                    foreach (Point point in extendPolygon.Points) {
                        ContourPoint cPoint = new ContourPoint(point, null);
                        temp.Contour.AddContourPoint(cPoint);
                    }
                    // Contour points are added before this count check, but a plate with two or
                    // fewer points is never inserted or added.
                    if (extendPolygon.Points.Count > 2) {
                        // The plate profile string is the thickness as text, and the part number
                        // prefix and start number come from the constructor.
                        temp.Profile.ProfileString = _mThickness.ToString();
                        temp.Class = _mInsulationClass;
                        temp.Material.MaterialString = _mMaterial;
                        temp.PartNumber.Prefix = _mInsulationPartPrefix;
                        temp.PartNumber.StartNumber = _mInsulationPartStartNumber;
                        temp.Name = _mName;
                        // The user properties below are set whether or not the insert succeeded.
                        bool inserted = temp.Insert();
                        temp.SetUserProperty(EmbeddedStringTable.GetString(23814), _mComment);
                        temp.SetUserProperty(EmbeddedStringTable.GetString(23838), _mZone);
                        // The plate's own assembly is deleted after a successful insert, before
                        // the plate is put into the caller's assembly.
                        if (inserted) {
                            temp.GetAssembly().Delete();
                        }
                        if (_mCreateAssembly) {
                            if (inserted) {
                                // With no main part yet, the caller's reference is replaced by the
                                // plate's assembly through ref; later plates are added to it, and
                                // Modify is called after each one.
                                if (insulationAssembly.GetMainPart() == null) {
                                    insulationAssembly = temp.GetAssembly();
                                } else {
                                    insulationAssembly.Add(temp);
                                }
                                insulationAssembly.Modify();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Jakaa eristepolygonin eristelevyjen kokoisiksi paloiksi
        /// </summary>
        /// <param name="polygon">Eristepolygoni</param>
        private List<Polygon> ExtendInsulationPolygon(Polygon polygon) {
            // Returns the grid pieces of polygon as computed by CalculateInsulationPolygons with
            // the collected cut segments.
            List<Polygon> returnPolygon = new List<Polygon>();
            List<LineSegment> shape = new List<LineSegment>();
            // xCut moves along Y by the plate height and yCut along X by the plate width.
            Vector xCut = new Vector(0, _mHeight, 0); //Kantakoordinaattiavaruuden pystyakseli
            Vector yCut = new Vector(_mWidth, 0, 0); //Kantakoordinaattiavaruuden vaakaakseli
            Point xCutPoint = new Point();
            Point yCutPoint = new Point();

            // Only a new reference, not a copy; the polygon itself is not changed below.
            Polygon newUseablePolygon = polygon;

            //Leikkauskohtien määrittäminen
            getLeftPointAndRightPoint(newUseablePolygon, out xCutPoint, out yCutPoint);

            // horizontal is a line along Y through the leftmost vertex, spanning 50000 units each
            // way; vertical is a line along X through the lowest vertex.
            LineSegment horizontal = new LineSegment((xCutPoint + (Point)new Vector(0d, 50000d, 0)), (xCutPoint - (Point)new Vector(0d, 50000d, 0)));
            LineSegment vertical = new LineSegment((yCutPoint + (Point)new Vector(50000, 0, 0)), (yCutPoint - (Point)new Vector(50000, 0, 0)));
            // Each pass shifts both lines and collects the parts inside the polygon; the first
            // pass shifts before cutting, so the first cuts lie one width and one height in from
            // the extreme vertices.
            while (true) {
                // horizontalZ and horizonalQz refer to the same object as horizontal, so these
                // assignments move horizontal itself one width along X; the same holds for
                // vertical moving one height along Y.
                LineSegment horizontalZ = horizontal;
                Point horzQ = horizontal.Point1 + yCut;
                horizontalZ.Point1 = horzQ;
                LineSegment horizonalQz = horizontal;
                Point horzQz = horizontal.Point2 + yCut;
                horizonalQz.Point2 = horzQz;
                LineSegment verticalZ = vertical;
                
                // Example: lowest vertex Y=0 and height 1200 put the cuts along X at Y=1200, 2400
                // and so on.
                verticalZ.Point1 += xCut;
                verticalZ.Point2 += xCut;

                int count = shape.Count;

                // Parts of both lines inside the polygon are collected as the cut segments for the
                // grid.
                shape.AddRange(Geo.CutLineByPolygon2D(horizontal, polygon, true, false));
                shape.AddRange(Geo.CutLineByPolygon2D(vertical, polygon, true, false));

                // Stops on the first pass where neither line has a part inside the polygon.
                if (count == shape.Count) {
                    break;
                }
            }
            // The original polygon is cut by the collected segments the same way the wall contour
            // was cut in the constructor.
            returnPolygon = CalculateInsulationPolygons(shape, polygon);

            return returnPolygon;
        }

        /// <summary>
        /// Määrittää Polygonin äärimmäiset pisteet
        /// </summary>
        /// <param name="polygon">Määritettävä polygon</param>
        /// <param name="pointLeft">Left Bottom piste</param>
        /// <param name="pointRight">Right Top piste</param>
        private void getLeftPointAndRightPoint(Polygon polygon, out Point pointLeft, out Point pointRight) {
            // The seeds make the first vertex win both tests unless a coordinate is beyond
            // double.MaxValue.
            pointLeft = new Point(double.MaxValue, 0, 0);
            pointRight = new Point(0, double.MaxValue, 0);
            // pointLeft becomes the vertex with the smallest X and pointRight the one with the
            // smallest Y; ties go to the later vertex because Compare.LE accepts equal values, and
            // both outputs refer to the polygon's own point objects.
            foreach (Point point in polygon.Points) {
                if (Compare.LE(point.X, pointLeft.X)) {
                    pointLeft = point;
                }
                if (Compare.LE(point.Y, pointRight.Y)) {
                    pointRight = point;
                }
            }
        }




    }
}
