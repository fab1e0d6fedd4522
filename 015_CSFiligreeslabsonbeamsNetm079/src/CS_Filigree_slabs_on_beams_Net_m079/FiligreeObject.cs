/*
 * Tracks one filigree's intersection points with a beam or contour plate, reduces them to a shape
 * centred by an average vector, and reshapes the part so it follows the shape of the group the
 * filigree belongs to. The constructor derives the beginning and standard shapes; SetShapeGroup
 * must then assign a group index and side, because ModifyBeam, ModifySlab and RefreshShapes read
 * the shape list at that index. Each of those three methods fits the group shape to the side with
 * GetCalculatedPoints, moves it back by the average vector and stores it as the new intersection
 * points. ModifyBeam and ModifySlab also extend the part, tilt it for a nonzero angle and adjust
 * it to neighbouring fillers, while RefreshShapes regroups the shape through FindSimilarShape as
 * long as it touches the start or end border shapes. All three finish by snapping the border
 * points onto the new outline in CalculateNewCoordinateSystem when anything changed.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Dialog;
using pelnovel;
using Distance = Tekla.Structures.Geometry3d.Distance;
using Model = Tekla.Structures.Model.Model;

namespace CS_Filigree_slabs_on_beams_Net_m079
{

    /// <summary>
    /// Holds data of created shapes and handles the refresh of slabe and new creation of shapes
    /// </summary>
    public class FiligreeObject
    {
        /// <summary>
        /// Side of the filigree in the slab
        /// </summary>
        public enum ListType
        {
            /// <summary>
            /// Main is the zero value, so listType reads Main until SetShapeGroup or SetListType
            /// changes it.
            /// </summary>
            Main = 0,
            Left = 1,
            Right = 2
        }

        /* Variables for the shapes
        */

        // Indices of the shape groups the filigree has been assigned to
        private List<int> shapeGroupIndexList;

        // Side of the filigree
        private ListType listType;

        // Average vector between the intersection points and the beginning shape
        private Vector averageVector;

        // Orientation vector of the standard shape
        private Vector cLongOrientationVector;

        // Width of the shape
        private double filigreeWidth;

        // Intersection Points
        public List<Point> intersectionPoints
        {
            // ModifyBeam, ModifySlab and RefreshShapes replace this with a new list holding the
            // fitted outline.
            get;
            protected set;
        }

        // CoordinateSystem of the filigree
        public CoordinateSystem filigreeCoordinate
        {
            get;
            protected set;
        }

        // Beam of the filigree
        public Part beam
        {
            get;
            protected set;
        }

        // Points of the beam of the solid for shape intersection
        public List<Point> beamPoints
        {
            // ModifyBeamPointsForFiligree refills this same list object in place, and ModifySlab
            // overwrites its first two entries.
            get;
            protected set;
        }

        // Line in the shape for comparison with the border lines
        public Line intersectLine
        {
            get;
            protected set;
        }

        // Line in the shape for comparison with the border lines
        public Line middleLine
        {
            get;
            protected set;
        }

        // Borderpoints for the left side
        public List<Point> leftBorderPoints
        {
            get;
            protected set;
        }

        // Borderpoints for the right side
        public List<Point> rightBorderPoints
        {
            get;
            protected set;
        }

        // Direction of the shape in the plate
        public bool startDir
        {
            get;
            protected set;
        }

        // Origin points of the shape after a rotation
        public List<Point> originShape
        {
            get;
            protected set;
        }

        //Original points of the shape before recalculation.
        public List<Point> beginningShape
        {
            get;
            protected set;
        }

        // Group where the shape belongs to
        public int shapeGroupIndex
        {
            // -1 after construction; GetMainShapeFilig indexes the group list with it, so it must
            // be set before any shape is read.
            get;
            protected set;
        }

        // Coordinate system for sloped shapes
        public CoordinateSystem slopedCoordination
        {
            // Rewritten by the rotation branches of ModifyBeam and ModifySlab and handed to
            // GetMoveSide as a plane.
            get;
            protected set;
        }

        /// <summary>
        /// Constructor for the FiligreeObject Element
        /// </summary>
        public FiligreeObject(List<Point> intersectPoints,
            CoordinateSystem coord,
            Part beamOrigin,
            List<Point> beamShapePoints,
            Line intersectLine,
            Line middleLine,
            List<Point> leftBorderPt,
            List<Point> rightBorderPt,
            bool startDir,
            double angleTolerance,
            double width)
        {
            // Set Variables
            intersectionPoints = intersectPoints;
            filigreeCoordinate = coord;
            beam = beamOrigin;
            beamPoints = beamShapePoints;
            this.intersectLine = intersectLine;
            this.middleLine = middleLine;
            leftBorderPoints = leftBorderPt;
            rightBorderPoints = rightBorderPt;
            this.startDir = startDir;

            // Calculate a modified shape with corners for placement
            Adjust2Shape(angleTolerance);

            // Set standart shape group
            shapeGroupIndex = -1;

            // Holds every group index assigned through SetShapeGroup or FindSimilarShape;
            // FindSimilarShapeInList skips these indexes when it searches for a match.
            shapeGroupIndexList = new List<int>();

            // Duplicate CoordinateSystem for sloped plates
            slopedCoordination = new CoordinateSystem(coord.Origin, coord.AxisX, coord.AxisY);

            // Set width of the shape
            filigreeWidth = width;
        }


        /// <summary>
        /// Calculates the new shape in the beam depending on the direction and type of the shape
        /// </summary>
        private List<Point> GetCalculatedPoints(List<Point> shapePt, bool showDebug = false)
        {
            // divides the filigree in two groups
            if (shapePt.Count == 4)
            {
                // For Main the move side stays at the enum's default value; only Left and Right
                // choose a side explicitly.
                var moveSide = default(Constants.MoveSide);

                // differentiates between left and right with different sides to move
                if (listType != ListType.Main)
                {
                    // Move03 when the filigree runs with startDir on the right or against it on
                    // the left, otherwise Move12; for example startDir false with Left gives
                    // Move03.
                    moveSide = ((startDir && (listType == ListType.Right)) || (!startDir && (listType == ListType.Left))) ? Constants.MoveSide.Move03 : Constants.MoveSide.Move12;
                }

                // The group shape is fitted against beginningShape, the intersection points
                // shifted by -averageVector, so the result stays in that shifted frame and callers
                // add averageVector back.
                return GeometryUtils.MovePointsInPolygonPlane(beginningShape, shapePt, moveSide, showDebug);
            }

            // Shapes with other than four points come back as the same list object, unchanged.
            return shapePt;
        }

        /// <summary>
        /// Calculates the shape of an edge filler from the standard shape
        /// </summary>
        private List<Point> GetCalculatedEdgeFillerPoints(List<Point> shapePt)
        {
            List<Point> startPoints;
            List<Point> beginning;
            double distance;
            double distance2;

            // differentiates between left and right with different starting/ending points of the filigree
            if ((listType == ListType.Right) || (listType == ListType.Left))
            {
                // Both the given shape and originShape are shifted by cLongOrientationVector
                // before their corners are compared, so the distances measure how far the group
                // shape lies from this filigree's own standard shape.
                startPoints = GeometryUtils.MovePointByVector(shapePt, cLongOrientationVector, false);
                beginning = GeometryUtils.MovePointByVector(originShape, cLongOrientationVector, false);
                Vector v;

                // Same side test as in GetCalculatedPoints: on this side corners 0 and 3 are
                // compared, on the other corners 1 and 2.
                if ((startDir && (listType == ListType.Right)) || (!startDir && (listType == ListType.Left)))
                // Start shape later
                {
                    distance = Geo.GetDistanceBeetveenTwoPoints2D(startPoints[0], beginning[0]);
                    distance2 = Geo.GetDistanceBeetveenTwoPoints2D(startPoints[3], beginning[3]);
                    // Starting offset along the edge from corner 1 to corner 0; the comparison
                    // below replaces it with the offset of one of the compared corners.
                    v = new Vector(beginning[0] - beginning[1]);
                    // If corner 3 moved more than corner 0, corner 0's offset is taken, otherwise
                    // corner 3's; for example distances 5 and 8 give v = startPoints[0] -
                    // beginning[0].
                    if (Compare.GT(distance2, distance))
                    {
                        v = new Vector(startPoints[0] - beginning[0]);
                    }
                    else if (Compare.GE(distance, distance2))
                    {
                        v = new Vector(startPoints[3] - beginning[3]);
                    }
                }
                else
                {
                    distance = Geo.GetDistanceBeetveenTwoPoints2D(startPoints[1], beginning[1]);
                    distance2 = Geo.GetDistanceBeetveenTwoPoints2D(startPoints[2], beginning[2]);
                    v = new Vector(beginning[1] - beginning[0]);
                    if (Compare.GT(distance2, distance))
                    {
                        v = new Vector(startPoints[1] - beginning[1]);
                    }
                    else if (Compare.GE(distance, distance2))
                    {
                        v = new Vector(startPoints[2] - beginning[2]);
                    }
                }

                // Move Shape to the inter
                beginning = new List<Point>();
                // The result is a fresh copy of the shifted shape, so the move below leaves
                // startPoints untouched.
                startPoints.ForEach(p => beginning.Add(new Point(p)));

                // When either compared corner already coincides with the standard shape, the
                // shifted copy is returned without a further move.
                if (Compare.ZR(distance) || Compare.ZR(distance2))
                    return beginning;

                if (beginning.Count == 4)
                {
                    // Moving by -v pulls the shape back by the chosen corner offset; only
                    // four-point shapes are moved.
                    beginning = GeometryUtils.MovePointByVector(beginning, -1 * v, false);
                }

                return beginning;
            }

            // catches the inside of complex shapes
            startPoints = GeometryUtils.MovePointByVector(shapePt, cLongOrientationVector, false);
            // For Main all four corners are measured; distance4 stays 0 when the shape has only
            // three points.
            beginning = GeometryUtils.MovePointByVector(originShape, cLongOrientationVector, false);
            distance = Geo.GetDistanceBeetveenTwoPoints2D(startPoints[1], beginning[1]);
            distance2 = Geo.GetDistanceBeetveenTwoPoints2D(startPoints[2], beginning[2]);
            var distance3 = Geo.GetDistanceBeetveenTwoPoints2D(startPoints[0], beginning[0]);
            var distance4 = 0.0;
            var directionVerctor = 1;

            if (beginning.Count > 3)
            {
                distance4 = Geo.GetDistanceBeetveenTwoPoints2D(startPoints[3], beginning[3]);
            }

            // Move Shape to the inter
            beginning = new List<Point>();
            startPoints.ForEach(p => beginning.Add(new Point(p)));

            // Because && binds tighter than ||, this returns when the shape lacks exactly four
            // points, or when one of corners 1 and 2 and one of corners 0 and 3 already coincide.
            if (beginning.Count != 4 || (Compare.ZR(distance) || Compare.ZR(distance2)) &&
                (Compare.ZR(distance3) || Compare.ZR(distance4)))
            {
                return beginning;
            }

            // distance becomes the smaller of the corner 1 and 2 offsets, and distance3 the
            // smaller of the corner 0 and 3 offsets.
            if (Compare.LT(distance2, distance))
            {
                distance = distance2;
            }

            if (Compare.LT(distance4, distance3))
            {
                distance3 = distance4;
            }

            // The larger of the two minima is used; picking the corner 0 and 3 pair reverses the
            // move direction.
            if (Compare.GT(distance3, distance))
            {
                distance = distance3;
                directionVerctor = -1;
            }

            if (beginning.Count == 4)
            {
                // The shape moves half the chosen distance along local Y; for example offsets 4,
                // 6, 10 and 8 give minima 4 and 8, so distance 8, direction -1 and a move of (0,
                // 4, 0).
                var v = distance / 2.0;
                if (Compare.GT(v, 0))
                {
                    beginning = GeometryUtils.MovePointByVector(beginning,
                        new Vector(0, -v * directionVerctor, 0), false);
                }
            }

            return beginning;
        }


        /// <summary>
        /// Modifies the corresponding beam to the shape
        /// </summary>
        public void ModifyBeam(Model model, List<Constants.ShapeStruct> shapeStructList,
            Constants.SlabRightAnglesShape shapeType, double edgeAngle, List<int> halfOnlyPointIndex,
            Part rightFiller, Part leftFiller, bool useDefaultProcedure, double angle = 0.0)
        {
            // newPoints starts as the current intersection points, so without a group shape the
            // cut planes below are built from the existing outline.
            List<Point> newPoints = intersectionPoints;
            List<Point> shapePts = null;

            // Get builded shape
            bool modified = false;

            // GetMainShapeFilig indexes the list with shapeGroupIndex, so SetShapeGroup has to
            // have run before this call.
            if (shapeStructList != null)
            {
                shapePts = GetMainShapeFilig(shapeStructList);
            }

            // The beam and the current intersection points are registered with the working plane
            // helper before Begin switches it to the filigree coordinate system.
            SetPlane setParts = new SetPlane(model);
            setParts.AddModelObjects(beam);
            setParts.AddList(intersectionPoints);
            setParts.Begin(filigreeCoordinate);

            // Modify filigree
            if (shapePts != null)
            {
                // Fits the group shape to this side; if a corner shape type alters the outline,
                // the result is fitted again with debug output enabled.
                newPoints = GetCalculatedPoints(shapePts);

                if (shapeType != Constants.SlabRightAnglesShape.NoChange)
                {
                    GeometryUtils.ModifiedShape(ref newPoints, shapeType, edgeAngle, halfOnlyPointIndex);
                    newPoints = GetCalculatedPoints(newPoints, true);
                }

                // Update Shape for Startpoint at built object
                newPoints = GeometryUtils.MovePointByVector(newPoints, averageVector, false);
                // At this point the shape has been moved back by averageVector, undoing the shift
                // from Adjust2Shape; no side is excluded when the beam ends are extended here.
                var setCutPlane = Constants.MoveSide.Nothing;

                if (beam is Beam)
                {
                    // Calculate Beam
                    Point beamStart = (beam as Beam).StartPoint;
                    Point beamEnd = (beam as Beam).EndPoint;
                    // When the shape reaches past the beam, MovePointInDirectionBigger moves the
                    // ends outward and returns true; the beam is then modified and beamPoints
                    // rebuilt from its new solid.
                    if (GeometryUtils.MovePointInDirectionBigger(ref beamStart, ref beamEnd, newPoints,
                            setCutPlane))
                    {
                        (beam as Beam).StartPoint = new Point(beamStart);
                        (beam as Beam).EndPoint = new Point(beamEnd);
                        beam.Modify();

                        // Modify beam modified some points so reaquire filigree points
                        ModifyBeamPointsForFiligree();
                    }
                }

                // newPoints is registered before setParts.End, in the same way the beam and
                // intersection points were registered before Begin.
                setParts.AddList(newPoints);

                // Update Points for intern state and cutParts
                intersectionPoints = new List<Point>(newPoints);
                beam.Modify();

                modified = true;
            }

            // Disable working plane
            setParts.End();

            // Modify for a diagonal!
            bool diagonal = false;
            // The rotation branch runs only for Left or Right filigrees with a nonzero angle, and
            // it casts beam to Beam throughout, so the part is expected to be a Beam here.
            if (Compare.NZ(angle) && listType != ListType.Main)
            {

                SetPlane rotateBeamContour = new SetPlane(model);
                // Vector from the beam end to its start, used as the local Y axis of the outer
                // rotation plane.
                Vector beamUpVector = new Vector((beam as Beam).StartPoint - (beam as Beam).EndPoint);

                // Mirrored cases: on this side the beam pivots at its start point and its end
                // point is rotated, on the other side it pivots at the end and the start is
                // rotated.
                if (((((listType == ListType.Left) && (!startDir)) || ((listType == ListType.Right) && startDir)))
                    )
                {
                    Point endPoint = new Point((beam as Beam).EndPoint);
                    rotateBeamContour.AddPoints(endPoint);

                    // First dimension along beam
                    rotateBeamContour.AddModelObjects(beam);

                    // Rotation in Plane
                    rotateBeamContour.AddList(newPoints);
                    rotateBeamContour.AddList(beamPoints);
                    rotateBeamContour.Begin((beam as Beam).StartPoint, filigreeCoordinate.AxisX,
                        -1.0 * beamUpVector);

                    // Direction of the tilted Y axis; for an angle of 0.5236 rad it is (0, 0.866,
                    // -0.5).
                    Vector newAxis = new Vector(0.0, System.Math.Cos(angle),
                        -1.0 * System.Math.Sin(angle));
                    SetPlane rotatePlane = new SetPlane(model);
                    // A second plane tilted by the angle about local X is opened inside the first,
                    // and the shape, beamPoints and the end point are registered with it.
                    rotatePlane.Begin(new Point(), new Vector(1.0, 0.0, 0.0),
                        new Vector(0.0, System.Math.Cos(angle), -1.0 * System.Math.Sin(angle)));

                    rotatePlane.AddList(newPoints);
                    rotatePlane.AddList(beamPoints);
                    rotatePlane.AddPoints(endPoint);


                    (beam as Beam).EndPoint = endPoint;

                    // Modify beam to modify the points of solid
                    beam.Modify();
                    // After the new end point is written and the beam modified, beamPoints is
                    // rebuilt and cut planes are inserted for newPoints before the tilted plane is
                    // closed.
                    ModifyBeamPointsForFiligree();

                    ResetFiligreeShapes(newPoints, beamPoints);
                    intersectionPoints = new List<Point>(newPoints);

                    rotatePlane.End();

                    // The tip of the tilted axis is registered with the outer plane so that its
                    // position after End gives the sloped Y direction.
                    Point positionShift = new Point(0, newAxis.Y, newAxis.Z);

                    rotateBeamContour.AddPoints(positionShift);
                    rotateBeamContour.End();

                    // slopedCoordination keeps its X axis; its origin moves to the pivot and its Y
                    // axis runs from the rotated beam end to the axis tip, normalised.
                    slopedCoordination.Origin = new Point((beam as Beam).StartPoint);
                    slopedCoordination.AxisY = new Vector(positionShift - (beam as Beam).EndPoint);
                    slopedCoordination.AxisY.Normalize();
                }
                else
                {
                    Point startPoint = new Point((beam as Beam).StartPoint);
                    rotateBeamContour.AddPoints(startPoint);

                    // First dimension along beam
                    rotateBeamContour.AddModelObjects(beam);

                    // Rotation in Plane
                    rotateBeamContour.AddList(newPoints);
                    rotateBeamContour.AddList(beamPoints);
                    rotateBeamContour.Begin((beam as Beam).EndPoint, filigreeCoordinate.AxisX, beamUpVector);

                    // Mirror of the other branch: the tilt uses +sin(angle), the pivot is the end
                    // point and the plane's Y axis is not reversed.
                    Vector ortVector = new Vector(0.0, System.Math.Cos(angle), System.Math.Sin(angle));

                    SetPlane rotatePlane = new SetPlane(model);
                    rotatePlane.Begin(new Point(), new Vector(1.0, 0.0, 0.0), ortVector);

                    rotatePlane.AddList(newPoints);
                    rotatePlane.AddList(beamPoints);
                    rotatePlane.AddPoints(startPoint);


                    (beam as Beam).StartPoint = startPoint;

                    // Modify beam to modify the points of solid
                    beam.Modify();
                    ModifyBeamPointsForFiligree();

                    ResetFiligreeShapes(newPoints, beamPoints);
                    intersectionPoints = new List<Point>(newPoints);

                    rotatePlane.End();

                    // Calculate new CoordinateDirection
                    Point positionShift = new Point(0, ortVector.Y, ortVector.Z);

                    rotateBeamContour.AddPoints(positionShift);
                    rotateBeamContour.End();

                    slopedCoordination.Origin = new Point((beam as Beam).EndPoint);
                    slopedCoordination.AxisY = new Vector(positionShift - (beam as Beam).StartPoint);
                    slopedCoordination.AxisY.Normalize();
                }


                // diagonal makes the filler step below work in slopedCoordination instead of
                // filigreeCoordinate.
                modified = true;
                diagonal = true;
            }
            else
            {
                // Without rotation the cut planes are inserted in the filigree coordinate system,
                // reusing the same helper with its registered objects.
                setParts.Begin(filigreeCoordinate);
                ResetFiligreeShapes(newPoints, beamPoints);
                setParts.End();
            }


            // Calculate Touching Point for rectangular shapes
            if (intersectionPoints.Count == 4)
            {
                // The filler step needs a four-point outline and at least one neighbouring filler
                // part.
                if ((rightFiller != null) || (leftFiller != null))
                {
                    var ignoreSide = Constants.MoveSide.Nothing;



                    // coordSystem refers to the same object as filigreeCoordinate or
                    // slopedCoordination, so the Origin.Z change below alters that stored system
                    // as well.
                    CoordinateSystem coordSystem = filigreeCoordinate;
                    Vector longAxis = new Vector(filigreeCoordinate.AxisX);
                    if (diagonal)
                    {
                        coordSystem = slopedCoordination;
                        longAxis = new Vector(slopedCoordination.AxisX);
                        if ((((listType == ListType.Left) && !startDir) ||
                             ((listType == ListType.Right) && startDir)))
                        {
                            // On the mirrored side the long axis is reversed, matching the
                            // opposite pivot used in the rotation.
                            longAxis *= -1.0;
                        }
                    }

                    setParts.AddPoints(coordSystem.Origin);
                    setParts.Begin(coordSystem.Origin, longAxis, coordSystem.AxisY);

                    // Check values 
                    if (Compare.NZ(intersectionPoints[0].Z))
                    {
                        // When the outline is not at local Z 0, the plane is reopened at the
                        // height of its first point.
                        coordSystem.Origin.Z = intersectionPoints[0].Z;

                        setParts.End();
                        setParts.Begin(coordSystem.Origin, longAxis, coordSystem.AxisY);
                    }


                    List<Point> intersectionP = intersectionPoints;
                    // intersectionP starts as the same list object as intersectionPoints;
                    // GetMoveSide may replace it through ref and returns the side that
                    // MovePointInDirectionBigger must leave in place.
                    ignoreSide = SlabGeometry.GetMoveSide(ref intersectionP, rightFiller,
                        leftFiller, model, startDir, new GeometricPlane(slopedCoordination), listType,
                        useDefaultProcedure);


                    // First dimension along beam
                    if ((beam as Beam) != null)
                    {
                        Point startPoint= (beam as Beam).StartPoint;
                        Point endPoint= (beam as Beam).EndPoint;
                        if (GeometryUtils.MovePointInDirectionBigger(ref startPoint, ref endPoint,
                                intersectionP, ignoreSide))
                        {
                            (beam as Beam).StartPoint = new Point(startPoint);
                            (beam as Beam).EndPoint = new Point(endPoint);
                            beam.Modify();

                            // Modify beam to modify the points of solid
                            ModifyBeamPointsForFiligree();
                        }
                    }

                    // Update Points for intern state and cutParts
                    intersectionPoints = new List<Point>(intersectionP);
                    beam.Modify();

                    modified = true;
                    setParts.End();
                }
            }

            // Recalculate standart shape when a change has been made
            if (modified)
            {
                // Snaps the border points onto the updated outline whenever any step above changed
                // it.
                CalculateNewCoordinateSystem();
            }

            // Change Part back
            beam.Position.Depth = Position.DepthEnum.FRONT;

            // The depth is set back to FRONT and written to the model on every call, even when
            // nothing else changed.
            beam.Modify();
        }


        /// <summary>
        /// Modifies the corresponding plate of the filigree shape
        /// </summary>
        public void ModifySlab(Model model, List<Constants.ShapeStruct> shapeStructList,
            Constants.SlabRightAnglesShape shapeType, double edgeAngle, List<int> halfOnlyPointIndex,
            Part rightFiller, Part leftFiller, bool useDefaultProcedure, double angle = 0.0)
        {
            List<Point> newPoints = intersectionPoints;
            List<Point> shapePts = null;

            // Get builded shape
            bool modified = false;

            // Check if shape is valid
            if (shapeStructList != null && shapeStructList.Count > 0)
            {
                // Here an empty group list is skipped as well as a null one.
                shapePts = GetMainShapeFilig(shapeStructList);
            }

            SetPlane setParts = new SetPlane(model);
            setParts.AddModelObjects(beam);
            setParts.AddList(intersectionPoints);
            // beamPoints is registered too, because for plates it is moved together with the
            // shape.
            setParts.AddList(beamPoints);
            setParts.Begin(filigreeCoordinate);

            if (shapePts != null)
            {
                // Create for shape adjustments
                newPoints = GetCalculatedPoints(shapePts);

                // Get Shape depending on type
                if (shapeType != Constants.SlabRightAnglesShape.NoChange)
                {
                    GeometryUtils.ModifiedShape(ref newPoints, shapeType, edgeAngle, halfOnlyPointIndex);
                    newPoints = GetCalculatedPoints(newPoints, true);
                }

                newPoints = GeometryUtils.MovePointByVector(newPoints, averageVector, false);

                // Modify contour if a contour is valid
                var setCutPlane = Constants.MoveSide.Nothing;

                // ModifyPart
                if (beam is ContourPlate)
                {
                    ArrayList contourPoints = (beam as ContourPlate).Contour.ContourPoints;
                    // Contour points are moved opposite to the direction of the new outline; the
                    // contour is written back and the plate modified only when the helper reports
                    // a change.
                    if (GeometryUtils.MovePointsOppositeToDirection(ref contourPoints, newPoints))
                    {
                        (beam as ContourPlate).Contour.ContourPoints = contourPoints;
                        beam.Modify();
                    }



                    // Direction must be different from main for diagonal
                    if (listType != ListType.Main && beamPoints.Count >= 2)
                    {
                        // First dimension along beam
                        var beamStart = beamPoints[0];
                        // For Left and Right the first two beamPoints act as a line along the span
                        // and are extended to cover the new outline; only the list entries change,
                        // not the plate.
                        var beamEnd = beamPoints[1];

                        if (GeometryUtils.MovePointInDirectionBigger(ref beamStart, ref beamEnd, newPoints,
                                setCutPlane))
                        {
                            beamPoints[0] = beamStart;
                            beamPoints[1] = beamEnd;
                        }
                    }
                }

                setParts.AddList(newPoints);
                
                // Update Points for intern state and cutParts
                intersectionPoints = new List<Point>(newPoints);
                modified = true;
                beam.Modify();
            }

            // Disable working plane
            setParts.End();

            // Modify for a diagonal!
            bool diagonal = false;
            // Rotation here pivots on beamPoints instead of beam ends and needs at least two of
            // them; beam is cast to ContourPlate, so the part is expected to be one.
            if (Compare.NZ(angle) && listType != ListType.Main && beamPoints.Count>=2)
            {
                SetPlane rotateBeamContour = new SetPlane(model);
                // A copy of the contour is registered with the outer plane so it goes through the
                // same plane changes before it is written back to the plate.
                ArrayList contourArrayList = new ArrayList((beam as ContourPlate).Contour.ContourPoints);
                if (((((listType == ListType.Left) && (!startDir)) || ((listType == ListType.Right) && startDir))))
                {
                    rotateBeamContour.AddModelObjects(beam);
                    rotateBeamContour.AddList(beamPoints);
                    rotateBeamContour.AddArrayList(contourArrayList);
                    rotateBeamContour.AddList(newPoints);
                    // Pivot at beamPoints[0] with the local Y axis reversed; the other branch
                    // pivots at beamPoints[1] with the axis as it is.
                    rotateBeamContour.Begin(beamPoints[0], filigreeCoordinate.AxisX, -1.0 * filigreeCoordinate.AxisY);

                    // Rotation in Plane
                    Vector newAxis = new Vector(0.0, System.Math.Cos(angle),
                        -1.0 * System.Math.Sin(angle));
                    SetPlane rotatePlane = new SetPlane(model);
                    rotatePlane.Begin(new Point(), new Vector(1.0, 0.0, 0.0), newAxis);


                    // Update Startpoint for rotation
                    if (listType != ListType.Main && beamPoints.Count >=2)
                    {
                        // Only the far point beamPoints[1] is extended before it is rotated;
                        // beamPoints[0] stays where it is as the pivot.
                        var beamStart = beamPoints[0];
                        var beamEnd = beamPoints[1];
                        if (GeometryUtils.MovePointInDirectionBigger(ref beamStart, ref beamEnd, newPoints,
                                Constants.MoveSide.Nothing))
                        {
                            beamPoints[1] = beamEnd;
                        }
                    }

                    rotatePlane.AddPoints(beamPoints[1]);

                    intersectionPoints = new List<Point>(newPoints);
                    rotatePlane.AddList(intersectionPoints);

                    (beam as ContourPlate).Contour.ContourPoints = contourArrayList;
                    beam.Modify();
                    // The contour read back after Modify is registered with the tilted plane
                    // before that plane is closed.
                    rotatePlane.AddArrayList((beam as ContourPlate).Contour.ContourPoints);
                    rotatePlane.End();

                    Point positionShift = new Point(0, newAxis.Y, newAxis.Z);
                    rotateBeamContour.AddPoints(positionShift);
                    rotateBeamContour.End();

                    // As in ModifyBeam, the sloped origin is the pivot and the Y axis runs from
                    // the rotated point to the axis tip.
                    slopedCoordination.Origin = new Point(beamPoints[0]);
                    slopedCoordination.AxisY = new Vector(positionShift - beamPoints[1]);
                    slopedCoordination.AxisY.Normalize();
                }
                else
                {
                    rotateBeamContour.AddModelObjects(beam);
                    rotateBeamContour.AddList(beamPoints);
                    rotateBeamContour.AddArrayList(contourArrayList);
                    rotateBeamContour.AddList(newPoints);
                    rotateBeamContour.Begin(beamPoints[1], filigreeCoordinate.AxisX, filigreeCoordinate.AxisY);

                    // Rotation in Plane
                    Vector newAxis = new Vector(0.0, System.Math.Cos(angle),
                        System.Math.Sin(angle));
                    SetPlane rotatePlane = new SetPlane(model);
                    rotatePlane.Begin(new Point(), new Vector(1.0, 0.0, 0.0), newAxis);


                    // Update Startpoint for rotation
                    if (listType != ListType.Main && beamPoints.Count >= 2)
                    {
                        var beamStart = beamPoints[0];
                        var beamEnd = beamPoints[1];
                        if (GeometryUtils.MovePointInDirectionBigger(ref beamStart, ref beamEnd, newPoints,
                                Constants.MoveSide.Nothing))
                        {
                            // In this mirrored case only beamPoints[0] is extended, since
                            // beamPoints[1] is the pivot.
                            beamPoints[0] = beamStart;
                        }
                    }

                    rotatePlane.AddPoints(beamPoints[0]);


                    intersectionPoints = new List<Point>(newPoints);
                    rotatePlane.AddList(intersectionPoints);
                    (beam as ContourPlate).Contour.ContourPoints = new ArrayList(contourArrayList);
                    beam.Modify();
                    rotatePlane.AddArrayList((beam as ContourPlate).Contour.ContourPoints);
                    rotatePlane.End();

                    Point positionShift = new Point(0, newAxis.Y, newAxis.Z);
                    rotateBeamContour.AddPoints(positionShift);
                    rotateBeamContour.End();

                    slopedCoordination.Origin = new Point(beamPoints[1]);
                    slopedCoordination.AxisY = new Vector(positionShift - beamPoints[0]);
                    slopedCoordination.AxisY.Normalize();
                }

                modified = true;
                diagonal = true;
            }

            // Calculate Touching Point for rectangular shapes
            if (intersectionPoints.Count == 4 && ((rightFiller != null) || (leftFiller != null)))
            {
                // Same filler step as in ModifyBeam, but it fits the plate contour and beamPoints
                // instead of beam ends.
                var ignoreSide = Constants.MoveSide.Nothing;

                CoordinateSystem coordSystem = filigreeCoordinate;
                Vector longAxis = new Vector(filigreeCoordinate.AxisX);
                if (diagonal)
                {
                    coordSystem = slopedCoordination;
                    longAxis = new Vector(slopedCoordination.AxisX);
                    if ((((listType == ListType.Left) && !startDir) || ((listType == ListType.Right) && startDir)))
                    {
                        longAxis *= -1.0;
                    }
                }

                setParts.AddPoints(coordSystem.Origin);
                setParts.Begin(coordSystem.Origin, longAxis, coordSystem.AxisY);

                if (Compare.NZ(intersectionPoints[0].Z))
                {
                    coordSystem.Origin.Z = intersectionPoints[0].Z;

                    setParts.End();
                    setParts.Begin(coordSystem.Origin, longAxis, coordSystem.AxisY);
                }


                List<Point> intersectionP = intersectionPoints;

                ignoreSide = SlabGeometry.GetMoveSide(ref intersectionP, rightFiller,
                    leftFiller, model, startDir, new GeometricPlane(slopedCoordination), listType,
                    useDefaultProcedure);

                // Update plate points
                if ((beam as ContourPlate) != null)
                {
                    ArrayList contourPts = (beam as ContourPlate).Contour.ContourPoints;
                    // The contour follows the outline returned by GetMoveSide, while the side it
                    // returned is passed on only when beamPoints are extended.
                    if (GeometryUtils.MovePointsOppositeToDirection(ref contourPts, intersectionP))
                    {
                        (beam as ContourPlate).Contour.ContourPoints = contourPts;
                        beam.Modify();
                    }

                    // First dimension along beam
                    if (listType != ListType.Main && beamPoints.Count >= 2)
                    {
                        var beamStart = beamPoints[0];
                        var beamEnd = beamPoints[1];
                        if (GeometryUtils.MovePointInDirectionBigger(ref beamStart, ref beamEnd, intersectionP,
                                ignoreSide))
                        {
                            beamPoints[0] = beamStart;
                            beamPoints[1] = beamEnd;
                        }
                    }
                }

                // Update Points for intern state and cutParts
                intersectionPoints = new List<Point>(intersectionP);
                modified = true;


                beam.Modify();
                setParts.End();
            }


            // Recalculate standart shape when a change has been made
            if (modified)
            {
                CalculateNewCoordinateSystem();
            }
        }

        /// <summary>
        /// Updates the points in the filigree entity
        /// </summary>
        public void RefreshShapes(Model model, ref List<Constants.ShapeStruct> shapeStructList, List<Point> startShapePoints, List<Point> endShapePoints,
            Constants.PointTolerance originTolerances, List<double> originBigTolerances, bool useDefaultProcedure)
        {
            // Nothing happens without a group list; otherwise shapeGroupIndex must be a valid
            // index into it.
            if (shapeStructList == null)
                return;

            List<Point> shapePts;
            bool modified = false;

            SetPlane setParts = new SetPlane(model);
            setParts.AddModelObjects(beam);
            setParts.AddList(intersectionPoints);

            // The start and end border shapes are registered with the working plane only when
            // PointListEqualInPlane returns false for them.
            if (startShapePoints != null && !GeometryUtils.PointListEqualInPlane(startShapePoints, listType == ListType.Main))
            {
                setParts.AddList(startShapePoints);
            }

            if (endShapePoints != null && !GeometryUtils.PointListEqualInPlane(endShapePoints, listType == ListType.Main))
            {
                setParts.AddList(endShapePoints);
            }

            setParts.Begin(filigreeCoordinate);
            {
                // Get builded shape
                shapePts = GetMainShapeFilig(shapeStructList);

                // Modify filigree
                if (shapePts != null)
                {
                    // No corner shape type is applied during a refresh; the outline is only fitted
                    // to the side and moved back by averageVector.
                    var newPoints = GetCalculatedPoints(shapePts);



                    newPoints = GeometryUtils.MovePointByVector(newPoints, averageVector, false);


                    // Each pass that matches another group switches to it and rebuilds the
                    // outline; since FindSimilarShapeInList skips every index already in
                    // shapeGroupIndexList, each pass uses a different group, and the loop ends
                    // when no border contact exists or a new group is appended.
                    while (FindSimilarShape(ref shapeStructList, newPoints,
                        startShapePoints, endShapePoints, originTolerances, originBigTolerances))
                    {
                        shapePts = GetMainShapeFilig(shapeStructList);

                        // Create for shape adjustments
                        newPoints = GetCalculatedPoints(shapePts);

                        // Get Shape
                        newPoints = GeometryUtils.MovePointByVector(newPoints, averageVector, false);
                    }

                    setParts.AddList(newPoints);
                    // intersectionPoints is replaced and modified set whenever a group shape
                    // exists, even if the outline did not change.
                    intersectionPoints = new List<Point>(newPoints);

                    modified = true;
                }
            }

            // Disable working plane
            setParts.End();

            // Recalculate standart shape when a change has been made
            if (modified)
            {
                CalculateNewCoordinateSystem();
            }
        }

        /// <summary>
        /// Calculates if a list of points does intersect with a line of points
        /// </summary>
        private static bool LeftBorderLine(List<Point> shapePoints, double xReference, LineSegment borderLine1, LineSegment borderLine2,
            LineSegment lineW, LineSegment lineW2, ref List<double> n)
        {
            bool inter = false;

            // Both edges are reduced to their Y extent on the line X = 0, so only overlap along
            // local Y is tested.
            LineSegment line1 = new LineSegment(new Point(0.0, shapePoints[0].Y),
                            new Point(0.0, shapePoints[1].Y));
            // With three points the second edge uses point 2 at both ends and has zero length.
            LineSegment line2 = new LineSegment(new Point(0.0, shapePoints[2].Y),
                new Point(0.0, shapePoints[(shapePoints.Count >= 4) ? 3 : 2].Y));



            // The edges are swapped so that line1 is the edge whose first point lies nearer
            // xReference in X.
            if (Compare.GT(System.Math.Abs(xReference - shapePoints[0].X), System.Math.Abs(xReference - shapePoints[2].X)))
            {
                LineSegment temp = line1;
                line1 = line2;
                line2 = temp;
            }

            var intersectPoints = new List<Point>();
            // Only the first border line that meets its edge counts; the second is tried only when
            // the first misses.
            if (Intersect.IntersectLineSegmentToLineSegment2D(borderLine1, line1, ref intersectPoints, false))
            {
                inter = true;
                // More than one intersection point means the segments overlap; the distances from
                // the ends of lineW to the edge then lower entries 2 and 3 of n.
                if (intersectPoints.Count > 1)
                {
                    var nx = Distance.PointToLineSegment(lineW.Point1, line1);
                    var xx = Distance.PointToLineSegment(lineW.Point2, line1);
                    CheckAndChangeDouble(ref n, 2, nx);
                    CheckAndChangeDouble(ref n, 3, xx);
                }
            }
            else if (Intersect.IntersectLineSegmentToLineSegment2D(borderLine2, line2, ref intersectPoints, false))
            {
                inter = true;
                if (intersectPoints.Count > 1)
                {
                    var nx = Distance.PointToLineSegment(lineW2.Point1, line2);
                    var xx = Distance.PointToLineSegment(lineW2.Point2, line2);
                    // The second border line lowers entries 0 and 1 instead, so n must hold at
                    // least four values.
                    CheckAndChangeDouble(ref n, 0, nx);
                    CheckAndChangeDouble(ref n, 1, xx);
                }
            }

            return inter;
        }


        /// <summary>
        /// Changes value at index to smallest distance
        /// </summary>
        private static void CheckAndChangeDouble(ref List<double> currentList, int index, double distance)
        {
            // Keeps the running minimum; for example an entry of 50 becomes 20 for a distance of
            // 20 but stays 50 for 70.
            if (Compare.GT(currentList[index], distance))
                currentList[index] = distance;
        }


        /// <summary>
        /// Calculates a tolerance list for a point to point comparison
        /// </summary>
        private static List<Constants.PointTolerance> GetNewToleranceList(List<double> tolerances, double originTolerance,
            int listSize = 4)
        {
            List<Constants.PointTolerance> newTolerances = new List<Constants.PointTolerance>();
            // Each point gets its own larger tolerance from tolerances[i] and the same smaller
            // tolerance, so tolerances needs at least listSize entries.
            for (int i = 0; i < listSize; i++)
            {
                Constants.PointTolerance temp = new Constants.PointTolerance();
                temp.maxBiggerTolerance = tolerances[i];
                temp.maxSmallerTolerance = originTolerance;
                newTolerances.Add(temp);
            }
            return newTolerances;
        }

        /// <summary>
        /// Finds a shape that closesly looks like the created one
        /// </summary>
        private bool FindSimilarShape(ref List<Constants.ShapeStruct> originList, List<Point> shapePts,
            List<Point> startshapePts, List<Point> endShapePts,
            Constants.PointTolerance originTolerance, List<double> tolerances)
        {
            bool found = false;
            Constants.ShapeStruct similarShape;
            // n is the caller's list object, so the minima written by LeftBorderLine stay in that
            // list after this call.
            List<double> n = tolerances;

            // shapePts and intersectionPoints must each hold at least four points; their edges 0-1
            // and 2-3 are reduced to Y ranges on X = 0.
            LineSegment shapeLineFirst = new LineSegment(new Point(0.0, shapePts[0].Y), new Point(0.0, shapePts[1].Y));
            LineSegment shapeLineSecond = new LineSegment(new Point(0.0, shapePts[2].Y), new Point(0.0, shapePts[3].Y));
            LineSegment pointLineFirst = new LineSegment(new Point(0.0, intersectionPoints[0].Y), new Point(0.0, intersectionPoints[1].Y));
            LineSegment pointLineSecond = new LineSegment(new Point(0.0, intersectionPoints[2].Y), new Point(0.0, intersectionPoints[3].Y));

            // The intersection edges are swapped when shape corner 2 lies nearer intersection
            // corner 0 than corner 2 in X, so each shape edge is paired with the intersection edge
            // on its side.
            if (Compare.GT(System.Math.Abs(shapePts[2].X - intersectionPoints[2].X), System.Math.Abs(shapePts[2].X - intersectionPoints[0].X)))
            {
                LineSegment temp = pointLineSecond;
                pointLineSecond = pointLineFirst;
                pointLineFirst = temp;
            }

            // Search for intersections with the border lines
            if (startshapePts != null)
            {
                // The start and end border shapes are each tested against this shape's edges;
                // found becomes true when either one touches.
                found = LeftBorderLine(startshapePts, shapePts[2].X, shapeLineSecond, shapeLineFirst, pointLineSecond, pointLineFirst, ref n);
            }

            if (endShapePts != null)
            {
                found |= LeftBorderLine(endShapePts, shapePts[2].X, shapeLineSecond, shapeLineFirst, pointLineSecond, pointLineFirst, ref n);
            }

            // Without any contact the group stays as it is and the refresh loop stops.
            if (!found)
            {
                return found;
            }

            // Any group already in shapeGroupIndexList is excluded, so an earlier group is not
            // picked again.
            int index = FindSimilarShapeInList(originList, n, originTolerance, out similarShape, shapeGroupIndexList);

            // if none found add new one
            if (index < 0)
            {
                // A new group built from this filigree's standard shape is appended and recorded;
                // returning false ends the refresh loop.
                originList.Add(similarShape);
                shapeGroupIndex = originList.Count - 1;
                shapeGroupIndexList.Add(shapeGroupIndex);

                found = false;
                return found;
            }

            // The updated matching group is written back into the list and becomes the current
            // group; returning true makes RefreshShapes refit to it.
            originList[index] = similarShape;
            shapeGroupIndex = index;
            shapeGroupIndexList.Add(index);

            return found;
        }

        /// <summary>
        /// Removes the parts of the beam outside the shape with cut planes
        /// </summary>
        private void ResetFiligreeShapes(List<Point> shapePts, List<Point> beamPts)
        {
            // The polygon orientation sets the sign of the vertical plane axis, so the cut planes
            // face the same way for outlines of either winding.
            int direction = PolygonOperation.GetPolygonOrientation(shapePts) ? 1 : -1;

            for (var i = 0; i < shapePts.Count; i++)
            {
                // j is the previous point, wrapping to the last one for i = 0; for four points the
                // edges checked are 3-0, 0-1, 1-2 and 2-3.
                int j = i - 1;
                if (i == 0)
                {
                    j = shapePts.Count - 1;
                }

                // An edge is not cut when DoesContain finds one of its ends and its midpoint in
                // beamPts; triangles get a cut plane on every edge.
                if ((GeometryUtils.DoesContain(shapePts[i], beamPts, true) ||
                     GeometryUtils.DoesContain(shapePts[j], beamPts, true)) &&
                    GeometryUtils.DoesContain(Geo.GetCenterPoint2D(shapePts[i], shapePts[j]), beamPts, true) &&
                    shapePts.Count != 3)
                {
                    continue;
                }

                // The cut plane runs along the edge from shapePts[i] toward the previous point,
                // with a vertical Y axis of length 100, and is attached to the beam.
                Plane beamPlane = new Plane();
                beamPlane.Origin = shapePts[i];
                beamPlane.AxisX = new Vector(shapePts[j] - shapePts[i]);
                beamPlane.AxisY = new Vector(0.0, 0.0, 100 * direction);
                CutPlane cutPlane = new CutPlane();
                cutPlane.Plane = beamPlane;
                cutPlane.Father = beam;
                cutPlane.Insert();

                // form the other side
                j = i + 1;
                if (i == (shapePts.Count - 1))
                {
                    j = 0;
                }

                // A second, opposite-facing plane is added along the edge to the next point only
                // for shapes with more than three points whose edge ends and midpoint all pass
                // DoesContain with its last argument false.
                if (GeometryUtils.DoesContain(shapePts[j], beamPts, false) &&
                    GeometryUtils.DoesContain(shapePts[i], beamPts, false) &&
                    GeometryUtils.DoesContain(Geo.GetCenterPoint2D(shapePts[i], shapePts[j]), beamPts, false) &&
                    shapePts.Count > 3)
                {
                    beamPlane = new Plane();
                    beamPlane.Origin = shapePts[i];
                    beamPlane.AxisX = new Vector(shapePts[j] - shapePts[i]);
                    beamPlane.AxisY = new Vector(0.0, 0.0, -100 * direction);
                    cutPlane.Plane = beamPlane;
                    cutPlane.Father = beam;
                    cutPlane.Insert();
                }
            }
        }

        /// <summary>
        /// Searches the list for a shape group matching the standard shape
        /// </summary>
        public int FindSimilarShapeInList(List<Constants.ShapeStruct> originList, List<double> tolerances,
            Constants.PointTolerance originTolerances, out Constants.ShapeStruct shapeStruct, List<int> oldIndexes = null)
        {
            int foundIndex = -1;
            // The comparison uses this filigree's standard shape, not its current intersection
            // points.
            List<Point> shapePts = originShape;

            for (int i = 0; i < originList.Count && foundIndex < 0; i++)
            {
                // Groups with another width are skipped; the widths must be exactly equal as
                // doubles.
                if (filigreeWidth != originList[i].width)
                {
                    continue;
                }

                // A group matches when it is not excluded and both its main and minimum shapes lie
                // within the tolerances; the first such group is taken.
                if ((oldIndexes == null || !oldIndexes.Contains(i)) &&
                    GeometryUtils.ComparePolygonInCertainTolerance(originList[i].mainShape, shapePts, originList[i].pointTolerances, tolerances) &&
                    GeometryUtils.ComparePolygonInCertainTolerance(originList[i].minShape, shapePts, originList[i].pointTolerances, tolerances))
                {
                    foundIndex = i;
                }
            }

            // Without a match a new group is built from copies of the standard shape and four
            // point tolerances, and -1 is returned so the caller decides whether to add it.
            if (foundIndex < 0)
            {
                // Create new element
                shapeStruct = new Constants.ShapeStruct()
                {
                    mainShape = new List<Point>(shapePts),
                    minShape = new List<Point>(shapePts),
                    pointTolerances = GetNewToleranceList(tolerances, originTolerances.maxSmallerTolerance, 4),
                    width = filigreeWidth
                };
            }
            else
            {
                shapeStruct = originList[foundIndex];
                // The found group is updated with the standard shape through UpdateShapeStruct and
                // handed back in shapeStruct; the caller must store it.
                GeometryUtils.UpdateShapeStruct(ref shapeStruct, shapePts);
            }

            return foundIndex;
        }

        /// <summary>
        /// Moves the border points onto the closest intersection points
        /// </summary>
        private void CalculateNewCoordinateSystem()
        {
            // Find the intersection points closest to the border points
            double minDistLeftBottom = int.MaxValue;
            // int.MaxValue is the starting minimum, so any real distance below it replaces it.
            double minDistLeftTop = int.MaxValue;
            double minDistRightBottom = int.MaxValue;
            double minDistRightTop = int.MaxValue;
            int indexLeftBottom = -1;
            int indexLeftTop = -1;
            int indexRightBottom = -1;
            int indexRightTop = -1;


            for (int i = 0; i < intersectionPoints.Count; i++)
            {

                // Border lists that are null or hold fewer than two points are skipped and keep
                // their index at -1, so they are not changed below.
                if ((leftBorderPoints != null) && leftBorderPoints.Count >= 2)
                {
                    var dist = Distance.PointToPoint(intersectionPoints[i], leftBorderPoints[0]);
                    if (Compare.LT(dist, minDistLeftBottom))
                    {
                        minDistLeftBottom = dist;
                        indexLeftBottom = i;
                    }

                    dist = Distance.PointToPoint(intersectionPoints[i], leftBorderPoints[1]);
                    if (Compare.LT(dist, minDistLeftTop))
                    {
                        minDistLeftTop = dist;
                        indexLeftTop = i;
                    }
                }


                if ((rightBorderPoints != null) && rightBorderPoints.Count >= 2)
                {
                    var dist = Distance.PointToPoint(intersectionPoints[i], rightBorderPoints[0]);
                    if (Compare.LT(dist, minDistRightBottom))
                    {
                        minDistRightBottom = dist;
                        indexRightBottom = i;
                    }

                    dist = Distance.PointToPoint(intersectionPoints[i], rightBorderPoints[1]);
                    if (Compare.LT(dist, minDistRightTop))
                    {
                        minDistRightTop = dist;
                        indexRightTop = i;
                    }
                }
            }

            // A border point already within 0.00001 of its closest outline point is left as is;
            // otherwise it becomes a copy of that point, for example a border point 3 units from
            // intersection point 2 becomes a copy of point 2.
            var dis = 0.00001;
            if ((indexLeftBottom >= 0) && Compare.GT(minDistLeftBottom, dis))
            {
                leftBorderPoints[0] = new Point(intersectionPoints[indexLeftBottom]);
            }

            if ((indexLeftTop >= 0) && Compare.GT(minDistLeftTop, dis))
            {
                leftBorderPoints[1] = new Point(intersectionPoints[indexLeftTop]);
            }

            if ((indexRightBottom >= 0) && Compare.GT(minDistRightBottom, dis))
            {
                rightBorderPoints[0] = new Point(intersectionPoints[indexRightBottom]);
            }

            if ((indexRightTop >= 0) && Compare.GT(minDistRightTop, dis))
            {
                rightBorderPoints[1] = new Point(intersectionPoints[indexRightTop]);
            }
        }

        /// <summary>
        /// Calculates the beginning shape and the standard shape of the filigree
        /// </summary>
        private void Adjust2Shape(double originAngle)
        {
            // Calc average vector of the shape
            averageVector = GeometryUtils.CalcAverageVectorCS(intersectionPoints);

            // cLongOrientationVector stays a default-constructed vector unless a positive angle
            // lets GetStandardShape set it.
            cLongOrientationVector = new Vector();
            // beginningShape is the outline moved by -averageVector; ModifyBeam, ModifySlab and
            // RefreshShapes add averageVector back to return to the part's position.
            beginningShape = GeometryUtils.TranslatePoints(intersectionPoints, -1.0 * averageVector);

            // A zero or negative angle makes the standard shape a point-by-point copy of
            // beginningShape.
            if (Compare.GT(originAngle, 0.0))
            {
                originShape = GeometryUtils.GetStandardShape(originAngle, beginningShape,
                    out cLongOrientationVector);
            }
            else
            {
                originShape = new List<Point>();
                beginningShape.ForEach(p => originShape.Add(new Point(p)));
            }
        }

        /// <summary>
        /// Sets the shape group and the side of the filigree
        /// </summary>
        public void SetShapeGroup(int number, ListType type)
        {
            // The index is also recorded in shapeGroupIndexList, so FindSimilarShapeInList will
            // not pick this group again for this filigree.
            shapeGroupIndex = number;
            listType = type;
            shapeGroupIndexList.Add(number);
        }

        /// <summary>
        /// Sets the side of the filigree
        /// </summary>
        public void SetListType(ListType type)
        {
            // Only the side changes; the group index and its recorded history stay as they are.
            listType = type;
        }

        /// <summary>
        /// Gets a copy of the shape of the current group depending on the side
        /// </summary>
        private List<Point> GetMainShapeFilig(List<Constants.ShapeStruct> shapeStructList)
        {
            List<Point> shapePts;
            // Main filigrees take the group's main shape, side filigrees its minimum shape; the
            // list is new but its Point objects are the ones stored in the group.
            if (listType == ListType.Main)
            {
                shapePts = new List<Point>(shapeStructList[shapeGroupIndex].mainShape);
            }
            else
            {
                shapePts = new List<Point>(shapeStructList[shapeGroupIndex].minShape);
            }

            return shapePts;
        }

        /// <summary>
        /// Reacquires the points of the beam from its solid
        /// </summary>
        private void ModifyBeamPointsForFiligree()
        {
            // The solid's bounding box gives four corners at its lowest Z, in the order min,
            // (minX, maxY), (maxX, maxY), (maxX, minY).
            Point minPoint = beam.GetSolid().MinimumPoint;
            Point maxPoint = beam.GetSolid().MaximumPoint;

            // The list is cleared and refilled in place, so every holder of this beamPoints list
            // sees the new corners.
            beamPoints.Clear();
            beamPoints.Add(minPoint);
            beamPoints.Add(new Point(minPoint.X, maxPoint.Y, minPoint.Z));
            beamPoints.Add(new Point(maxPoint.X, maxPoint.Y, minPoint.Z));
            beamPoints.Add(new Point(maxPoint.X, minPoint.Y, minPoint.Z));
        }
    }
}
