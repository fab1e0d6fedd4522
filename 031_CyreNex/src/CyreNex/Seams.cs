/*
 * Places filler seams at the joints between adjacent wall plates and turns them into model parts.
 * PlaceTypeOne and PlaceTypeTwo each take one contour plate and look for its edges that lie on the
 * plate's left or right side. They cut a chamfer or a boolean body into those edges and return a
 * Fill for at most one new seam. That seam's midpoint is kept in gluedSeams, so a later call that
 * lands on the same X and Y creates none. InsertFill then takes the collected Fill objects, splits
 * a line through each seam by the wall polygons, and inserts one beam per wall stretch below a
 * side-specific height cap, shaping it through ChamfersAdd, DetectFrameBeamInPoint and CutBeam.
 * All settings are copied once from StructuresDataPlugin in the constructor, and one test on back
 * and platesOrder picks the frame, depth and orientation throughout.
 */
namespace CyreNex
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    using Tekla.Structures.Geometry3d;
    using Tekla.Structures.Model;
    using Tekla.Structures.Plugins;

    using pelnovel;
    using static pelnovel.Intersect;
    using Model = Tekla.Structures.Model.Model;

    /// <summary>
    ///  An object of this type  houses data for a seam of plaster board walls.
    /// </summary>
    public class Seams
    {
        /// <summary>
        /// seaming facade from both sides
        /// </summary>
        private int fillEdge;

        /// <summary>
        /// Created seams prefix
        /// </summary>
        private string fillPrefix;

        /// <summary>
        /// Created seams starting number
        /// </summary>
        private int fillStNumber;

        /// <summary>
        /// Created seams material
        /// </summary>
        private string fillMaterial;

        /// <summary>
        /// Created seams name
        /// </summary>
        private string fillName;

        /// <summary>
        /// Created seams class
        /// </summary>
        private string fillClass;

        /// <summary>
        /// Created seams user comment
        /// </summary>
        private string fillComment;

        /// <summary>
        /// front side distance from top of wall
        /// </summary>
        private double fillTopDistanceFront;
        
        /// <summary>
        /// front side filling height
        /// </summary>
        private double minFillHeightFront;

        /// <summary>
        /// back side distance from top of wall
        /// </summary>
        private double fillTopDistanceBack;

        /// <summary>
        /// back side filling height
        /// </summary>
        private double minFillHeightBack;

        /// <summary>
        /// order of creation of type 2 seam plates
        /// </summary>
        private int platesOrder;

        /// <summary>
        /// vertical distance between two plates type 2
        /// </summary>
        private double plateDisVer;

        /// <summary>
        /// Flags telling whether the front side's top distance and minimum height were set;
        /// GetYPointOfSeams lets a set height win over a set top distance.
        /// </summary>
        private bool fillTopDistanceSetFront;
        private bool minFillHeightSetFront;

        /// <summary>
        /// Same pair of flags for the back side, used by InsertFill when back is true.
        /// </summary>
        private bool fillTopDistanceSetBack;
        private bool minFillHeightSetBack;

        /// <summary>
        /// Zero turns on shortening of chamfers in both SendChamfersToWall overloads for plates
        /// narrower than plateWidthMax; any other value leaves them at full size.
        /// </summary>
        private int shortingChamfers;

        /// <summary>
        /// Offsets used in InsertFill before fitting a seam beam end to a frame beam: topEdge moves
        /// the upper end down, bottomEdge moves the lower end up, and a nonzero value forces the
        /// fitting even on a frame beam with no Y extent.
        /// </summary>
        private double topEdge;
        private double bottomEdge;

        /// <summary>
        /// Midpoints of seams already created by PlaceTypeOne or PlaceTypeTwo on this instance,
        /// matched on X and Y only; plates handled through one instance share this duplicate check,
        /// and the points are added to each visualisation plane.
        /// </summary>
        private List<Point> gluedSeams;


        /// <summary>
        /// Copies each setting out of the plugin data once, so later changes to data's fields are
        /// not seen; gluedSeams starts empty.
        /// </summary>
        public Seams(StructuresDataPlugin data)
        {
            fillEdge = data.fillEdge;
            fillPrefix = data.fillPrefix;
            fillStNumber = data.fillStNumber;
            fillMaterial = data.fillMaterial;
            fillName = data.fillName;
            fillClass = data.fillClass;
            fillComment = data.fillComment;
            fillTopDistanceFront = data.fillTopDistanceFront;
            minFillHeightFront = data.minFillHeightFront;
            fillTopDistanceBack = data.fillTopDistanceBack;
            minFillHeightBack = data.minFillHeightBack;
            platesOrder = data.platesOrder;
            plateDisVer = data.plateDisVer;

            fillTopDistanceSetFront = data.fillTopDistanceSetFront;
            minFillHeightSetFront = data.minFillHeightSetFront;
            fillTopDistanceSetBack = data.fillTopDistanceSetBack;
            minFillHeightSetBack = data.minFillHeightSetBack;
            shortingChamfers = data.shortingChamfers;
            topEdge = data.topEdge;
            bottomEdge = data.bottomEdge;

            gluedSeams = new List<Point>();
        }

        /// <summary>
        /// Crates one type of fill
        /// </summary>
        /// <param name="height">height of fill</param>
        /// <param name="length">length of fill</param>
        /// <param name="plate">contour plate to make fill from</param>
        /// <param name="back">if wall is on back than true</param>
        /// <param name="wallContour">contour of wall</param>
        public Fill PlaceTypeOne(double height, double length, ContourPlate plate, bool back, Polygon wallContour, double startPlateOffset, double wallLength, double plateWidthMax, double endPlateOffset, double plateWidth)
        {
            // Builds a single-chamfer seam for one plate: the X extent comes from the solid's
            // bounding box, corrected to plateWidth when needed, each side edge gets an
            // EdgeChamfer, and the left side edge may yield a Fill; a Fill from the default
            // constructor is returned when no new seam is made.
            Fill fill = new Fill();
            Point maxPoint = plate.GetSolid().MaximumPoint;
            Point minPoint = plate.GetSolid().MinimumPoint;
            // When the solid's X span differs from plateWidth, one corner is moved so the span
            // becomes exactly plateWidth; which one depends on where the wall continues, as
            // decided in the ref overload of ViewPoint.
            if (Compare.NE(Math.Abs(maxPoint.X - minPoint.X), plateWidth))
                ViewPoint(ref minPoint, ref maxPoint, plateWidth, wallContour, wallLength);

            //for visualisation
            SetPlane _sp = new SetPlane(new Model());
            CoordinateSystem cs;
            // The plate and every earlier seam point are registered with the visualisation plane
            // before Begin.
            _sp.AddModelObjects(new ModelObject[] { plate });
            _sp.AddPoints(gluedSeams.ToArray());

            // Both frames share the origin and the X direction and differ only in whether the
            // second axis points along +Z or -Z, so the X values read before Begin are reused
            // below for the points read after it.
            cs = new CoordinateSystem();
            // Records which frame is active; each edge's Z direction is tested against it below to
            // decide whether the seam polygon runs toward smaller or larger X.
            bool visSeamFlip = false;
            if ((back == false && platesOrder == 0) || (back == true && platesOrder == 1))
            {
                cs = new CoordinateSystem(
                    new Point(),
                    new Vector(100, 0, 0),
                    new Vector(0, 0, 100));
                _sp.Begin(cs);
                visSeamFlip = true;
            }   
            else 
            {

                cs = new CoordinateSystem(
                    new Point(),
                    new Vector(100, 0, 0),
                    new Vector(0, 0, -100));
                _sp.Begin(cs);

                visSeamFlip = false;
            }
          
            // Bounding-box corners read inside the chosen frame; their Y and Z are kept while X is
            // replaced by the corrected corners, so p2.X and p1.X are the plate's left and right
            // sides.
            Point p1 = plate.GetSolid().MaximumPoint;
            Point p2 = plate.GetSolid().MinimumPoint;

            p1.X = maxPoint.X;
            p2.X = minPoint.X;

            // Walks each contour edge from point i to the next, wrapping the last point back to
            // the first.
            for (int i = 0; i < plate.Contour.ContourPoints.Count; i++)
            {
                int next = (i + 1) % plate.Contour.ContourPoints.Count;
                bool createdSeam = false;
                Point upperPoint = plate.Contour.ContourPoints[i] as Point;
                Point bottomPoint = plate.Contour.ContourPoints[next] as Point;

                Vector direction = new Vector(bottomPoint - upperPoint);

                // Only edges with no X extent that lie exactly on the left (p2.X) or right (p1.X)
                // side are handled; sloped or inner edges are skipped.
                if (Compare.ZR(Math.Abs(direction.X)))
                {
                    if (Compare.EQ(upperPoint.X,p2.X) || Compare.EQ(upperPoint.X, p1.X))
                    {
                        // SendChamfersToWall may shrink height and length through ref, so the
                        // originals are kept for the seam polygon and restored at the end of this
                        // edge; without the restore the next edge would start from already
                        // shortened values.
                        double saveHeight = height;
                        double saveLenght = length;

                        // The chamfer runs along the whole edge, lifted to the top Y of the
                        // plate's bounding box.
                        EdgeChamfer conturReduction = new EdgeChamfer(
                            new Point(
                                upperPoint.X,
                                p1.Y,
                                upperPoint.Z),
                            new Point(
                                bottomPoint.X,
                                p1.Y,
                                bottomPoint.Z)
                            );

                        // False means shortening left nothing, and then the chamfer is not
                        // inserted at all.
                        bool seamIsInChamfers = SendChamfersToWall(ref conturReduction, p2.X, p1.X, plateWidthMax, ref height, ref length, wallLength, endPlateOffset, back, upperPoint, bottomPoint,plateWidth);

                        if (seamIsInChamfers)
                        {
                            conturReduction.Father = plate;
                            conturReduction.Insert();
                        }

                        Polygon seamPlate = new Polygon();
                        // Seam anchor on the left side, at the top Y and halfway along the edge in
                        // Z.
                        Point seamMiddle = new Point(
                            p2.X,
                            p1.Y,
                            (upperPoint.Z + bottomPoint.Z) / 2
                            );

                        // Only the left side edge produces a seam, so a plate whose left side lies
                        // at or before startPlateOffset gets chamfers but no seam.
                        if (Compare.GT(p2.X, startPlateOffset) && Compare.EQ(upperPoint.X, p2.X))
                        {
                            // The edge's direction relative to the active frame picks the side: a
                            // rising edge (direction.Z > 0) with visSeamFlip true builds toward
                            // smaller X; both points use the saved, unshortened height and length.
                            if ((Compare.GT(direction.Z, 0) && visSeamFlip) ||
                                (Compare.LT(direction.Z, 0) && !visSeamFlip))
                            {
                                seamPlate.Points.Add(new Point(seamMiddle.X - plateDisVer, p1.Y - saveHeight, seamMiddle.Z));
                                seamPlate.Points.Add(new Point(seamMiddle.X - plateDisVer - saveLenght, p1.Y, seamMiddle.Z));
                            }
                            else
                            {
                                seamPlate.Points.Add(new Point(seamMiddle.X + plateDisVer, p1.Y - saveHeight, seamMiddle.Z));
                                seamPlate.Points.Add(new Point(seamMiddle.X + plateDisVer + saveLenght, p1.Y, seamMiddle.Z));
                            }

                            // electedPoint sits halfway across the plateDisVer gap left of the
                            // side and is both the key in gluedSeams and the Fill's position.
                            Point electedPoint = new Point(
                                seamMiddle.X - plateDisVer / 2,
                                seamMiddle.Y,
                                seamMiddle.Z);
                            // The label is height by total width: height 3, length 50 and
                            // plateDisVer 2 give "3x102"; the width is truncated to an int while
                            // the height keeps its default ToString formatting.
                            int visStringLenght = (int)(plateDisVer + saveLenght * 2);
                            string visString = saveHeight.ToString() + "x" + visStringLenght.ToString();

                            // Every candidate in one call has the same X and Y, so at most one
                            // Fill is created per call, and none if an earlier call already stored
                            // that X and Y.
                            if (!IsSeamAdded(gluedSeams, electedPoint))
                            {
                                _sp.AddPoints(new Point[] { electedPoint });
                                _sp.AddPolygons(new Polygon[] { seamPlate });

                                gluedSeams.Add(electedPoint);
                                fill = new Fill(electedPoint, visString, seamPlate);
                                createdSeam = true;
                            }
                        }

                        if (createdSeam)
                        {
                            //beam cut
                            double visCut = (upperPoint.Z + bottomPoint.Z) / 2;
                            PlaneSolidIntersect _psi = new PlaneSolidIntersect(new Model());
                            ArrayList list = _psi.PlaneIntersect(
                                plate,
                                new Point(0, 0, visCut),
                                new Point(100, 0, visCut),
                                new Point(0, 100, visCut),
                                 Solid.SolidCreationTypeEnum.HIGH_ACCURACY
                                );
                            Polygon visP = new Polygon();
                            visP.Points = list[0] as ArrayList;
                            _sp.AddPolygons(new Polygon[] { visP });
                            fill.AddBooleanPart(visP);
                            
                        }

                        // Restores the sizes changed through ref so each edge starts from the
                        // caller's values.
                        length = saveLenght;
                        height = saveHeight;
                    }

                }
            }

            // Closes the frame opened by Begin once all edges are handled.
            _sp.End();
            return fill;
        }

        /// <summary>
        /// Sizes the EdgeChamfer for one side edge and reports whether anything is left to cut;
        /// shortMin and shortMax are the plate's left and right X, and shortening applies only to
        /// the right edge of a plate ending at wallLength - endPlateOffset or to the left edge of
        /// any other plate.
        /// </summary>
        private bool SendChamfersToWall(ref EdgeChamfer conturReduction, double shortMin, double shortMax, double plateWidthMax, ref double height, ref double length,double wallLength, double endPlateOffset, bool back, Point topPoint, Point bottomPoint, double plateWidth)
        {
            bool seamIsInChamfers = true;
         
            bool isMin = Compare.EQ(shortMax + endPlateOffset, wallLength);
            bool isMax = Compare.EQ(topPoint.X, shortMax);
            bool back90 = Compare.EQ(plateWidth, plateWidthMax);
            // Shortening is active only when shortingChamfers is 0 and the plate is narrower than
            // plateWidthMax.
            if (shortingChamfers == 0 && !back90)
            {
                // The missing width comes off the length and the height scales with it: width 1180
                // of 1200, length 50 and height 3 give length 30 and height 1.8; a negative length
                // zeroes both and returns false, while exactly zero keeps true with height 0.
                double heightDiff = plateWidthMax - (shortMax - shortMin);
                if ((isMin && isMax) || (!isMin && !isMax))
                {
                    double saveLength = length;
                    length = length - heightDiff;
                    if (Compare.LT(length, 0))
                    {
                        height = 0;
                        length = 0;
                        seamIsInChamfers = false;
                    }
                    else
                        height = height * (length / saveLength);
                }
            }

            // Which size goes to Chamfer.X follows the same side/order test that chooses the frame
            // in the callers.
            if ((back == false && platesOrder == 0) || (back == true && platesOrder == 1))
            {
                conturReduction.Chamfer.X = height;
                conturReduction.Chamfer.Y = length;
            }
            else
            {
                conturReduction.Chamfer.X = length;
                conturReduction.Chamfer.Y = height;
            }

            return seamIsInChamfers;
        }

        /// <summary>
        /// Returns a reference point for the segment from tpPoint to bpPoint: by default it has
        /// tpPoint.X, the mean of top and bot as Y, and Z 0; if the segment clipped to the plate
        /// contour in 2D leaves any pieces, the midpoint between the first piece's start and the
        /// last piece's end is used instead.
        /// </summary>
        private Point ViewPoint(ContourPlate plate, Point tpPoint, Point bpPoint,double top, double bot)
        {
            Point vp = new Point (tpPoint.X, (bot + top)/2, 0);
            List<Point> gabarit = PointsToList(plate.Contour.ContourPoints);

            List<LineSegment> contours = Geo.CutLineByPolygon2D(new LineSegment(tpPoint, bpPoint), gabarit, true, false);

            if (contours.Count > 0)
            {
                vp = new Point(contours[0].Point1 + contours[contours.Count - 1].Point2);
                vp.X /=2;
                vp.Y /=2;
                vp.Z /=2;
            }

            return vp;
        }

        /// <summary>
        /// Copies the untyped contour list into a typed one, casting each element to Point.
        /// </summary>
        private List<Point> PointsToList(ArrayList ar)
        {
            List<Point> list = new List<Point>();

            Point p;
            foreach (object o in ar)
            {
                p = (Point)o;
                list.Add(p);
            }

            return list;
        }

        /// <summary>
        /// Tells whether a seam with the same X and Y, as judged by Compare.EQ, is already in the
        /// given list; Z is ignored, so seams at different heights on one vertical count as one.
        /// </summary>
        private bool IsSeamAdded(List<Point> gluedSeams,Point electedPoint)
        {
            bool added = false;

            foreach (Point p in gluedSeams)
            {
                if (Compare.EQ(electedPoint.X, p.X) && Compare.EQ(electedPoint.Y, p.Y))
                {
                    added = true;
                    break;
                }
            }

            return added;
        }

        public Fill PlaceTypeTwo(double firstHeight, double firstLength, double secondHeight, double secondLength, ContourPlate plate, bool back, Polygon wallContour, double startPlateOffset, double endPlateOffset, double wallLength, double plateWidthMax, double plateWidth)
        {
            // Same flow as PlaceTypeOne, but the seam has two steps (first and second height and
            // length) and each side edge is cut by a boolean contour body instead of an
            // EdgeChamfer; the wall contour is also added to the visualisation plane.
            Fill fill = new Fill();
            //for visualisation
            SetPlane _sp = new SetPlane(new Model());

            Point maxPoint = plate.GetSolid().MaximumPoint;
            Point minPoint = plate.GetSolid().MinimumPoint;
            if (Compare.NE(Math.Abs(maxPoint.X - minPoint.X), plateWidth))
                ViewPoint(ref minPoint, ref maxPoint, plateWidth, wallContour, wallLength);

            _sp.AddModelObjects(new ModelObject[] { plate });
            _sp.AddPoints(gluedSeams.ToArray());

            _sp.AddPolygons(new Polygon[] { wallContour });

            CoordinateSystem cs = new CoordinateSystem();
            bool visSeamFlip = false;
            if ((back == false && platesOrder == 0) || (back == true && platesOrder == 1))
            {
                cs = new CoordinateSystem(
                    new Point(),
                    new Vector(100, 0, 0),
                    new Vector(0, 0, 100));
                _sp.Begin(cs);
                visSeamFlip = true;
            }
            else
            {

                cs = new CoordinateSystem(
                    new Point(),
                    new Vector(100, 0, 0),
                    new Vector(0, 0, -100));
                _sp.Begin(cs);

                visSeamFlip = false;
            }

            Point p1 = plate.GetSolid().MaximumPoint;
            Point p2 = plate.GetSolid().MinimumPoint;

            p1.X = maxPoint.X;
            p2.X = minPoint.X;

            for (int i = 0; i < plate.Contour.ContourPoints.Count; i++)
            {
                // Neighbour indices wrap at both ends: with four points and i = 3, previous is 2,
                // next is 0 and nextnext is 1; at i = 0 previous is 3.
                int previous = (i - 1 < 0) ? plate.Contour.ContourPoints.Count - 1 : i - 1;
                int next = (i + 1) % plate.Contour.ContourPoints.Count;
                int nextnext = (i + 2) % plate.Contour.ContourPoints.Count;
                bool createdSeam = false;

                Point previousPoint = plate.Contour.ContourPoints[previous] as Point;
                Point upperPoint = plate.Contour.ContourPoints[i] as Point;
                Point bottomPoint = plate.Contour.ContourPoints[next] as Point;
                Point nextPoint = plate.Contour.ContourPoints[nextnext] as Point;

                Vector direction = new Vector(bottomPoint - upperPoint);

                if (Compare.ZR(Math.Abs(direction.X)))
                {
                    if (Compare.EQ(upperPoint.X, p2.X) || Compare.EQ(upperPoint.X, p1.X))
                    {
                        // All four sizes are saved before the ref call and restored after the
                        // edge, as in PlaceTypeOne.
                        double saveFirstLength = firstLength;
                        double saveSecondLegth = secondLength;
                        double saveFirstHeight = firstHeight;
                        double saveSecondHeight = secondHeight;

                        // Gets visSeamFlip in its back parameter and returns the inserted cutting
                        // plate, or null when shortening left nothing; the neighbouring points let
                        // the cut reach along the adjacent edges.
                        ContourPlate conturReduction = SendChamfersToWall(
                            upperPoint, bottomPoint, direction,
                            p1, p2,
                            ref firstLength, ref secondLength,
                            ref firstHeight, ref secondHeight,
                            visSeamFlip,
                            endPlateOffset, wallLength, plateWidthMax, plateWidth,
                            previousPoint, nextPoint);

                        Polygon seamPlate = new Polygon();
                        Point seamMiddle = new Point(
                            p2.X,
                            p1.Y,
                            (upperPoint.Z + bottomPoint.Z) / 2
                            );

                        if (Compare.GT(p2.X, startPlateOffset) && Compare.EQ(upperPoint.X, p2.X))
                        {
                            if ((Compare.GT(direction.Z, 0) && visSeamFlip) ||
                                (Compare.LT(direction.Z, 0) && !visSeamFlip))
                            {
                                // Three points step down from the top: 2 plateDisVer, lengths 20
                                // and 30 and heights 1 and 2 on the smaller-X side give X offsets
                                // -2, -22 and -52 with Y drops 3, 2 and 0.
                                seamPlate.Points.Add(new Point(seamMiddle.X - plateDisVer, p1.Y - saveSecondHeight - saveFirstHeight, seamMiddle.Z));
                                seamPlate.Points.Add(new Point(seamMiddle.X - plateDisVer - saveFirstLength, p1.Y - saveSecondHeight, seamMiddle.Z));
                                seamPlate.Points.Add(new Point(seamMiddle.X - plateDisVer - saveFirstLength - saveSecondLegth, p1.Y, seamMiddle.Z));
                            }
                            else
                            {
                                seamPlate.Points.Add(new Point(seamMiddle.X + plateDisVer, p1.Y - saveSecondHeight - saveFirstHeight, seamMiddle.Z));
                                seamPlate.Points.Add(new Point(seamMiddle.X + plateDisVer + saveFirstLength, p1.Y - saveSecondHeight, seamMiddle.Z));
                                seamPlate.Points.Add(new Point(seamMiddle.X + plateDisVer + saveFirstLength + saveSecondLegth, p1.Y, seamMiddle.Z));
                            }

                            Point electedPoint = new Point(
                                seamMiddle.X - plateDisVer / 2,
                                seamMiddle.Y,
                                seamMiddle.Z);
                            // The label sums the heights and doubles the combined length: the
                            // example above gives "3x102".
                            int visStringLenght = (int)(plateDisVer + (saveFirstLength + saveSecondLegth) * 2);
                            string visString = (saveFirstHeight + saveSecondHeight).ToString() + "x" + visStringLenght.ToString();

                            if (!IsSeamAdded(gluedSeams, electedPoint))
                            {
                                _sp.AddPoints(new Point[] { electedPoint });
                                _sp.AddPolygons(new Polygon[] { seamPlate });

                                gluedSeams.Add(electedPoint);
                                fill = new Fill(electedPoint, visString, seamPlate);
                                createdSeam = true;
                            }
                        }

                        // The cutting plate serves only as the operative part: it is wrapped in a
                        // BooleanPart attached to this plate and then deleted from the model.
                        if (conturReduction != null)
                        {
                            BooleanPart weldBool = new BooleanPart();
                            weldBool.SetOperativePart(conturReduction);
                            weldBool.Father = plate;
                            weldBool.Insert();

                            conturReduction.Delete();
                        }
                        if (createdSeam)
                        {
                            //beam cut
                            double visCut = (upperPoint.Z + bottomPoint.Z) / 2;
                            PlaneSolidIntersect _psi = new PlaneSolidIntersect(new Model());
                            ArrayList list = _psi.PlaneIntersect(
                                plate,
                                new Point(0, 0, visCut),
                                new Point(100, 0, visCut),
                                new Point(0, 100, visCut),
                                 Solid.SolidCreationTypeEnum.HIGH_ACCURACY
                                );
                            Polygon visP = new Polygon();
                            visP.Points = list[0] as ArrayList;
                            _sp.AddPolygons(new Polygon[] { visP });
                            fill.AddBooleanPart(visP);
                        }

                        firstLength = saveFirstLength;
                        secondLength = saveSecondLegth;
                        firstHeight = saveFirstHeight;
                        secondHeight = saveSecondHeight;
                    }
                }
            }
            _sp.End();
            return fill;
        }

        /// <summary>
        /// Makes the X span between vp (minimum corner) and ch (maximum corner) equal width: if the
        /// wall polygon contains a point 1 unit left of vp, or vp is at X 0, ch.X becomes vp.X +
        /// width (vp.X 0 and width 1200 give 1200); otherwise, if the wall continues 1 unit right
        /// of ch or ch is at wallLength, vp.X becomes ch.X - width; if neither holds nothing
        /// changes.
        /// </summary>
        private void ViewPoint(ref Point vp, ref Point ch, double width, Polygon plate, double wallLength)
        {
            bool left = Geo.IsPointInsidePolygon2D(plate, new Point(vp.X - 1, vp.Y, 0), true);
            if (left || Compare.EQ(vp.X, 0))
            {
                ch.X = vp.X + width;
                return;
            }

            if (Geo.IsPointInsidePolygon2D(plate, new Point(ch.X + 1, ch.Y, 0), true) || Compare.EQ(ch.X, wallLength))
            {
                vp.X = ch.X - width;
            }
        }

        /// <summary>
        /// Builds the boolean cutting body for a two-step seam on one side edge; shortening follows
        /// the EdgeChamfer overload's rule, with isMax true for a plate ending at wallLength -
        /// endPlateOffset and isMin true for the right side edge.
        /// </summary>
        private ContourPlate SendChamfersToWall(Point upperPoint, Point bottomPoint, Vector direction,
                                              Point p1, Point p2,
                                              ref double firstLength, ref double secondLength,
                                              ref double firstHeight, ref double secondHeight,
                                              bool back,
                                              double endPlateOffset, double wallLength, double plateWidthMax, double plateWidth,
                                              Point previousPoint, Point nextPoint)
        {
            bool isMax = Compare.EQ(p1.X + endPlateOffset, wallLength);
            bool isMin = Compare.EQ(upperPoint.X, p1.X);
            bool back90 = Compare.EQ(plateWidth, plateWidthMax);
            bool seamIsInChamfers = true;

            if (shortingChamfers == 0 && !back90)
            {
                // The missing width is taken from the first step, and any remainder from the
                // second: heightDiff 30 with lengths 20 and 40 drops the first to -10, zeroes it
                // and its height, and leaves the second at 30 with secondHeight scaled by 30/40;
                // if the second also reaches 0 or less, null is returned.
                double heightDiff = plateWidthMax - (p1.X - p2.X);
                if ((isMax && isMin) || (!isMax && !isMin))
                {
                    double saveFirstLength = firstLength;
                    double saveSecondLength = secondLength;
                    firstLength = firstLength - heightDiff;
                    if (Compare.LE(firstLength, 0))
                    {
                        secondLength = secondLength + firstLength;
                        firstHeight = 0;
                        firstLength = 0;
                        if (Compare.LE(secondLength, 0))
                        {
                            secondLength = 0;
                            secondHeight = 0;
                            seamIsInChamfers = false;
                        }
                        else
                        {
                            secondHeight = secondHeight * (secondLength / saveSecondLength);
                        }

                    }
                    else
                    {
                        firstHeight = firstHeight * (firstLength / saveFirstLength);
                    }

                }
            }
            ContourPlate seams = null;
            if (seamIsInChamfers)
            {
                string lenghts = string.Empty;

                Point detachPoint;
                double averageMax = 0;
                // detachPoint lies the full seam length away from upperPoint on the seam side,
                // chosen by the same direction/back test as the contour below; seamTop runs
                // through it parallel to the edge.
                if ((Compare.GT(direction.Z, 0) && back) || (Compare.LT(direction.Z, 0) && !back))
                    detachPoint = new Point(upperPoint.X + secondLength + firstLength, upperPoint.Y, upperPoint.Z);
                else
                    detachPoint = new Point(upperPoint.X - secondLength - firstLength, upperPoint.Y, upperPoint.Z);
                Line seamTop = new Line(detachPoint, new Vector(bottomPoint - upperPoint));
                // Lines along the neighbouring edges; where seamTop meets them gives the Z range
                // the cut must reach at the seam's outer end, and the edge's own endpoint is used
                // when a pair does not intersect.
                Line previousSupportLine = new Line(previousPoint, upperPoint);
                Line nextSupportLine = new Line(bottomPoint, nextPoint);

                LineSegment lsp = Intersection.LineToLine(seamTop, previousSupportLine);
                LineSegment lsn = Intersection.LineToLine(seamTop, nextSupportLine);
                if (lsp == null)
                    lsp = new LineSegment(upperPoint, upperPoint);
                if (lsn == null)
                    lsn = new LineSegment(bottomPoint, bottomPoint);

                // The profile string, which for a contour plate is its thickness, is the larger of
                // that reach and the edge's own Z span plus 2.0, written with a dot separator; an
                // edge from Z 0 to 2500 with no wider reach gives "2502", centred at 1250.
                if (Compare.GT(Math.Abs(lsp.Point1.Z - lsn.Point1.Z), Math.Abs(upperPoint.Z - bottomPoint.Z)))
                {
                    double maxHeight = Math.Abs(lsp.Point1.Z - lsn.Point1.Z) + 2.0;
                    lenghts = maxHeight.ToString().Replace(',', '.');
                    averageMax = (lsp.Point1.Z + lsn.Point1.Z) / 2;
                }
                else
                {
                    double maxHeight = Math.Abs(upperPoint.Z - bottomPoint.Z) + 2.0;
                    lenghts = maxHeight.ToString().Replace(',', '.');
                    averageMax = (upperPoint.Z + bottomPoint.Z) / 2; ;
                }
                Point seamMiddle = new Point(
                    upperPoint.X,
                    p1.Y,
                    averageMax
                    );

                // Four points at Z averageMax: the side at top Y, the outer end at top Y, a step
                // at firstLength and secondHeight below top, and the side again with both heights
                // below top.
                List<Point> polyPoints = new List<Point>();
                polyPoints.Add(seamMiddle);

                if ((Compare.GT(direction.Z, 0) && back) || (Compare.LT(direction.Z, 0) && !back))
                {
                    polyPoints.Add(new Point(seamMiddle.X + secondLength + firstLength, p1.Y, seamMiddle.Z));
                    polyPoints.Add(new Point(seamMiddle.X + firstLength, p1.Y - secondHeight, seamMiddle.Z));
                }
                else
                {
                    polyPoints.Add(new Point(seamMiddle.X - secondLength - firstLength, p1.Y, seamMiddle.Z));
                    polyPoints.Add(new Point(seamMiddle.X - firstLength, p1.Y - secondHeight, seamMiddle.Z));
                }
                polyPoints.Add(new Point(seamMiddle.X, p1.Y - secondHeight - firstHeight, seamMiddle.Z));

                seams = new ContourPlate();
                ContourPoint curPt;
                foreach (Point p in polyPoints)
                {
                    curPt = new ContourPoint(p, null);
                    seams.Contour.AddContourPoint(curPt);
                }

                seams.Profile.ProfileString = lenghts;
                // The operative class marks the plate as a cutting body; the caller wraps it in a
                // BooleanPart and deletes it.
                seams.Class = BooleanPart.BooleanOperativeClassName;
                seams.Insert();
            }
            return seams;
        }

        /// <summary>
        /// Turns each Fill with a non-empty profile into seam beams: a vertical line at the seam's
        /// X from Y -50000 to 50000 is clipped by every wall polygon, and the clip ends are read in
        /// pairs (top, bottom), each pair below the height cap giving one beam.
        /// </summary>
        public void InsertFill(double yMin, double yMax, List<Polygon> wallPolygons, List<Fill> seamsFills, bool back, int edgeType, List<FrameBeam> frameBeams, ref Assembly plateAssembly)
        {
            for (int i = 0; i < seamsFills.Count; i++)
            {
                if (seamsFills[i].profile != string.Empty)
                {
                    double yPointOfSeams = yMax;
                    Point pS1 = new Point(seamsFills[i].startPoint.X, -50000, 0);
                    Point pS2 = new Point(seamsFills[i].startPoint.X, 50000, 0);
                    List<LineSegment> linePoints = new List<LineSegment>();
                    List<Point> points = new List<Point>();
                    foreach (Polygon p in wallPolygons)
                    {
                        linePoints.AddRange(Geo.CutLineByPolygon2D(new LineSegment(pS1, pS2), p, true, false));
                    }

                    // Ends are deduplicated and ordered by falling Y, so each pair spans one wall
                    // stretch from top to bottom.
                    points = CreatePointsForFill(linePoints);

                    // The cap comes from the side's own settings through GetYPointOfSeams.
                    if (back)
                        yPointOfSeams = GetYPointOfSeams(yPointOfSeams, yMin, fillTopDistanceSetBack, minFillHeightSetBack, minFillHeightBack, fillTopDistanceBack);
                    else
                        yPointOfSeams = GetYPointOfSeams(yPointOfSeams, yMin, fillTopDistanceSetFront, minFillHeightSetFront, minFillHeightFront, fillTopDistanceFront);

                    // Pairs are read as 0-1, 2-3 and so on; with an odd count the last point is
                    // left out.
                    for (int j = 0; j < points.Count - 1; j += 2)
                    {
                        bool upperPointIsTopPoint = Compare.GE(points[j].Y, yPointOfSeams);
                        bool bottomPointIsTopPoint = Compare.GE(points[j + 1].Y, yPointOfSeams);

                        // A pair lying wholly at or above the cap is skipped; otherwise only the
                        // upper point is pulled down to the cap, so cap 1200 and a stretch from
                        // 2500 to 0 becomes 1200 to 0.
                        if (!upperPointIsTopPoint || !bottomPointIsTopPoint)
                        {
                            if (Compare.GT(points[j].Y, yPointOfSeams))
                            {
                                points[j].Y = yPointOfSeams;
                            }
                            {
                                // Both ends take the seam's Z, so the beam runs straight along Y.
                                points[j].Z = seamsFills[i].startPoint.Z;
                                points[j + 1].Z = seamsFills[i].startPoint.Z;

                                //plate
                                Beam seamPlate = new Beam(points[j], points[j + 1]);
                                // The middle Y, taken after clamping, is where ChamfersAdd places
                                // the cutting body's outline.
                                double seamPlateMiddle = (points[j].Y + points[j + 1].Y) / 2;

                                seamPlate.Profile.ProfileString = seamsFills[i].profile;
                                seamPlate.Class = fillClass;
                                seamPlate.Material.MaterialString = fillMaterial;
                                seamPlate.Name = fillName;
                                seamPlate.PartNumber.StartNumber = fillStNumber;
                                seamPlate.PartNumber.Prefix = fillPrefix;
                                // Depth BEHIND or FRONT follows the same side/order test used for
                                // the visualisation frames.
                                if ((back == false && platesOrder == 0) || (back == true && platesOrder == 1))
                                {
                                    seamPlate.Position.Depth = Position.DepthEnum.BEHIND;
                                }
                                else
                                {
                                    seamPlate.Position.Depth = Position.DepthEnum.FRONT;

                                }
                                seamPlate.Insert();
                                // The user property is set after Insert, since the beam has to
                                // exist in the model first.
                                seamPlate.SetUserProperty("SEAM_COMMENT", fillComment);

                                ChamfersAdd(seamsFills[i], seamPlate, points[j], points[j + 1], seamPlateMiddle, back, edgeType);

                                //beam cut
                                LineSegment startLs = DetectFrameBeamInPoint(frameBeams, points[j]);
                                LineSegment endLs = DetectFrameBeamInPoint(frameBeams, points[j + 1]);

                                if (startLs != new LineSegment())
                                {
                                    // The upper end is moved down by topEdge before fitting, and
                                    // the fitting follows the frame beam's direction, so a sloped
                                    // top profile gives a sloped end.
                                    if (Compare.NZ(topEdge) || Compare.NZ((startLs.Point2 - startLs.Point1).Y))
                                    {
                                        points[j].Y -= topEdge;
                                        Vector baseVector = new Vector(startLs.Point2 - startLs.Point1);
                                        CutBeam(seamPlate, baseVector, points[j]);
                                    }
                                }
                                if (endLs != new LineSegment())
                                {
                                    if (Compare.NZ(bottomEdge) || Compare.NZ((endLs.Point2 - endLs.Point1).Y))
                                    {
                                        // The lower end is moved up by bottomEdge and fitted along
                                        // its frame beam the same way.
                                        points[j + 1].Y += bottomEdge;
                                        Vector baseVector = new Vector(endLs.Point2 - endLs.Point1);
                                        CutBeam(seamPlate, baseVector, points[j + 1]);
                                    }
                                }
                                // Beams join the assembly only if it already has a main part.
                                if (plateAssembly.GetMainPart() != null)
                                    plateAssembly.Add(seamPlate);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shapes one seam beam with one or two cut planes from the last points of
        /// seamFill.cutPlanes and a boolean body from seamFill.booleanPart; cutPlanes needs at
        /// least two points, or three when edgeType is 2.
        /// </summary>
        private void ChamfersAdd(Fill seamFill, Beam seamPlate, Point lp, Point rp, double y, bool back, int edgeType)
        {
            Vector rotation = new Vector();
            double plateBold = 1.5;

            // The planes' second axis runs along +Y or -Y by the same side/order test.
            if ((back == false && platesOrder == 0) || (back == true && platesOrder == 1))
            {
                rotation = new Vector(0, 1, 0);
            }
            else
            {
                rotation = new Vector(0, -1, 0);
            }
            //cut for plates type 2
            Point p2 = seamFill.cutPlanes.Points[seamFill.cutPlanes.Points.Count - 2] as Point;
            Point p3 = seamFill.cutPlanes.Points[seamFill.cutPlanes.Points.Count - 1] as Point;
            CutPlane cuttingPlane1 = new CutPlane();
            cuttingPlane1.Plane.AxisX = new Vector(p3 - p2);
            cuttingPlane1.Plane.AxisY = rotation;
            cuttingPlane1.Plane.Origin = p3;
            cuttingPlane1.Father = seamPlate;
            cuttingPlane1.Insert();
            if (edgeType == 2)
            {
                Point p1 = seamFill.cutPlanes.Points[seamFill.cutPlanes.Points.Count - 3] as Point;

                CutPlane cuttingPlane2 = new CutPlane();
                cuttingPlane2.Plane.AxisX = new Vector(p2 - p1);
                cuttingPlane2.Plane.AxisY = rotation;
                cuttingPlane2.Plane.Origin = p2;
                cuttingPlane2.Father = seamPlate;
                cuttingPlane2.Insert();
            }

            //chamfers
            ContourPlate shapeContourPlate = new ContourPlate();
            ContourPoint contourPoint;

            // The outline is the plate section in booleanPart moved to the beam's middle Y; its
            // profile is 1.5 times the beam length, so a 2000 long seam gives "3000", written with
            // a dot separator.
            foreach (Point booleanPoint in seamFill.booleanPart.Points)
            {
                contourPoint = new ContourPoint(new Point(booleanPoint.X, y, booleanPoint.Z), null);
                shapeContourPlate.Contour.AddContourPoint(contourPoint);
            }

            shapeContourPlate.Profile.ProfileString = (Distance.PointToPoint(lp, rp) * plateBold).ToString().Replace(',', '.');
            shapeContourPlate.Class = BooleanPart.BooleanOperativeClassName;
            shapeContourPlate.Insert();

            BooleanPart insideChamfers = new BooleanPart();
            insideChamfers.SetOperativePart(shapeContourPlate);

            // Every branch here sets Father to seamPlate: when the outer test fails, back with
            // platesOrder other than 1 or front with platesOrder other than 0 always holds.
            if ((back == false && platesOrder == 0) || (back == true && platesOrder == 1))
            {
                insideChamfers.Father = seamPlate;
            }
            else
            {
                if (back && platesOrder != 1)
                {
                    insideChamfers.Father = seamPlate;
                }
                if (!back && platesOrder != 0)
                {
                    insideChamfers.Father = seamPlate;
                }
            }

            // Once the BooleanPart is inserted, the operative plate is deleted from the model.
            insideChamfers.Insert();
            shapeContourPlate.Delete();
        }

        /// <summary>
        /// Finds the first frame beam whose segment passes through dp, checking only beams at an
        /// angle other than 0 or 90 degrees to the +Y axis (a beam toward -Y, at 180 degrees, is
        /// checked too) or typed as top or bottom profile; returns an empty LineSegment when none
        /// matches.
        /// </summary>
        private LineSegment DetectFrameBeamInPoint(List<FrameBeam> fb, Point dp)
        {
            LineSegment detectedLs = null;

            Point detectPoint = dp;
            detectPoint.Z = 0;

            for (int i = 0; i < fb.Count; i++)
            {
                Point lower = fb[i].startPoint;
                Point upper = fb[i].endPoint;
                Vector X = new Vector(0, 100, 0);

                double fbAngle = X.GetAngleBetween(new Vector(upper - lower));

                if ((Compare.NE(fbAngle, Math.PI / 2) && Compare.NZ(fbAngle)) ||
                  ((fb[i].beamType == Constants.BeamType.bottomProfile) || (fb[i].beamType == Constants.BeamType.topProfile)))
                {
                    LineSegment ls = new LineSegment(lower, upper);
                    if (Compare.ZR(Distance.PointToLineSegment(dp, ls)))
                    {
                        detectedLs = ls;
                        break;
                    }
                }
            }
            if (detectedLs == (LineSegment)null)
                detectedLs = new LineSegment();

            return detectedLs;
        }

        /// <summary>
        /// Fits the beam at point p: with a frame at p whose X runs along rv and whose Y is global
        /// Z, a Fitting on that frame's XY plane is attached to sp, so the end is trimmed along a
        /// plane through p containing rv and the vertical.
        /// </summary>
        private void CutBeam(Beam sp, Vector rv, Point p)
        {
            SetPlane _sp = new SetPlane(new Model());

            _sp.AddModelObjects(new ModelObject[] { sp });
            _sp.Begin(new CoordinateSystem(p, rv, new Vector(0, 0, 1000)));

            Fitting f = new Fitting();
            f.Plane = new Plane();
            f.Plane.Origin = new Point();
            f.Plane.AxisY = new Vector(0, 1, 0);
            f.Plane.AxisX = new Vector(1, 0, 0);
            f.Father = sp;
            f.Insert();
            _sp.End();
        }

        /// <summary>
        /// Collects the segment ends, skipping points already in the list by List.Contains, and
        /// orders them by falling Y.
        /// </summary>
        private static List<Point> CreatePointsForFill(List<LineSegment> linePoints)
        {
            List<Point> points = new List<Point>();

            foreach (LineSegment ls in linePoints)
            {
                bool Point1Notused = points.Contains(ls.Point1);
                if (!Point1Notused)
                {
                    points.Add(ls.Point1);
                }
                if (!points.Contains(ls.Point2))
                {
                    points.Add(ls.Point2);
                }
            }

            // Swaps whenever points[i] is above points[j], comparing every pair both ways; Y
            // values 1, 2, 3 end as 3, 2, 1, and swapped entries are new Point copies.
            for (int i = 0; i < points.Count; i++)
            {
                for (int j = 0; j < points.Count; j++)
                {
                    if (j != i)
                    {
                        if (Compare.GT(points[i].Y, points[j].Y))
                        {
                            Point temp = new Point(points[i]);
                            points[i] = new Point(points[j]);
                            points[j] = new Point(temp);
                        }
                    }
                }
            }

            return points;
        }

        /// <summary>
        /// Returns the Y above which no seam beam is placed: unless fillEdge is 2 and a side
        /// setting is on, pY is doubled (yMax 2500 gives 5000); a set height gives yMin + minHeight
        /// (0 + 1200 = 1200) and wins over the top distance; otherwise the result is pY -
        /// topDistance (2500 - 300 = 2200).
        /// </summary>
        private double GetYPointOfSeams(double pY, double yMin, bool setDistanceToTop, bool setHeight, double minHeight, double topDistance)
        {
            int bothEdges = 2;

            if (fillEdge != bothEdges || (!setDistanceToTop && !setHeight))
            {
                pY *= 2;
            }
            else if (setHeight)
            {
                pY = minHeight + yMin;
            }
            else
            {
                pY -= topDistance;
            }

            return pY;
        }
    }
}
