/*
 * Lays out sheathing plates along a wall part and inserts them into the Tekla model.
 * GetPlatePolygonsFormShape walks each sorted row of middle-line segments. For each row it places
 * fixed-width plates from the wall's start and end using widths from data.plateDistances, covers
 * the remaining gap with plates of widthMax, and sizes each plate's height in CreatePlatePolygon
 * by casting rays in Y through the wall solid. UpdatePlatePolygonsByOpening splits or trims those
 * outlines against openings and records narrow covered strips as critical flags, and
 * CreatePlateLayer turns outlines into ContourPlate parts with boolean cuts, optional assembly
 * membership and seam fills. GetStartPoint must run before CreatePlateLayer and IsLayerFill,
 * because both read the midY offset it sets, and the per-layer start and end offsets in the shared
 * data object are rewritten while rows are built.
 */
namespace CyreNex
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Tekla.Structures.Model;
    using Tekla.Structures.Geometry3d;
    using pelnovel;
    using Model = Tekla.Structures.Model.Model;

    /// <summary>
    /// Holds one plate layer's settings (size limits, numbering, class, material, six delta values
    /// and the critical flag length) together with the wall part and shared plugin data; the
    /// constructor sets them all, and midY is the only field the public methods change.
    /// </summary>
    public class Plates
    {
        /// <summary>
        /// A data.plateLayers entry with this value gets no plates from GetPlatePolygonsFormShape,
        /// and CheckLayer tests for it when choosing which layer carries the fill.
        /// </summary>
        private const int LayerIsFrame = 0;
        /// <summary>
        /// With this data.restDirection value the gap between the fixed start and end plates is
        /// filled from the left with CreateRowFromStart; any other value fills it from the right.
        /// </summary>
        private const int PteRestDirectionLeft = 0;

        /// <summary>
        /// Wall part whose solid gives the wall length (its maximum X) and the profile that the
        /// rays are cast through to find plate tops.
        /// </summary>
        private Part wall;
        /// <summary>
        /// Shared plugin settings; GetPlatePolygonsFormShape writes its per-layer startOffsets and
        /// endOffsets back here, so later rows and later calls see the adjusted values.
        /// </summary>
        private StructuresDataPlugin data;
        /// <summary>
        /// Signed offset of the plate mid-plane from the wall centre, set by GetStartPoint;
        /// CreatePlateLayer uses it as the Z of every contour point and IsLayerFill tests its sign.
        /// </summary>
        private double midY = 0;
        private double heightMax_;
        private double widthMax_;
        private double heightMin_;
        private double widthMin_;
        private int startNumber_;
        private string prefix_;
        private string material_;
        private string comment_;
        private string zone_;
        private string name_;
        private string classNumber_;
        private double delta1_;
        private double delta2_;
        private double delta3_;
        private double delta4_;
        private double delta5_;
        private double delta6_;
        private double thickness_;
        private double criticalFlagLength_;
        /// <summary>
        /// Read-only views of the constructor arguments: heightMax caps plate height, widthMax
        /// sizes the gap-filling plates, and the numbering, class, material, name, comment and zone
        /// values are copied onto each inserted plate.
        /// </summary>
        public double heightMax
        {
            get
            {
                return this.heightMax_;
            }

            protected set
            {
                this.heightMax_ = value;
            }
        }
        public double widthMax
        {
            get
            {
                return this.widthMax_;
            }

            protected set
            {
                this.widthMax_ = value;
            }
        }
        public double heightMin
        {
            get
            {
                return this.heightMin_;
            }

            protected set
            {
                this.heightMin_ = value;
            }
        }
        public double widthMin
        {
            get
            {
                return this.widthMin_;
            }

            protected set
            {
                this.widthMin_ = value;
            }
        }
        public int startNumber
        {
            get
            {
                return this.startNumber_;
            }

            protected set
            {
                this.startNumber_ = value;
            }
        }
        public string prefix
        {
            get
            {
                return this.prefix_;
            }

            protected set
            {
                this.prefix_ = value;
            }
        }
        public string material
        {
            get
            {
                return this.material_;
            }

            protected set
            {
                this.material_ = value;
            }
        }
        public string comment
        {
            get
            {
                return this.comment_;
            }

            protected set
            {
                this.comment_ = value;
            }
        }
        public string zone
        {
            get
            {
                return this.zone_;
            }

            protected set
            {
                this.zone_ = value;
            }
        }
        public string name
        {
            get
            {
                return this.name_;
            }

            protected set
            {
                this.name_ = value;
            }
        }
        public string classNumber
        {
            get
            {
                return this.classNumber_;
            }

            protected set
            {
                this.classNumber_ = value;
            }
        }
        public double delta1
        {
            get
            {
                return this.delta1_;
            }

            protected set
            {
                this.delta1_ = value;
            }
        }
        public double delta2
        {
            get
            {
                return this.delta2_;
            }

            protected set
            {
                this.delta2_ = value;
            }
        }
        public double delta3
        {
            get
            {
                return this.delta3_;
            }

            protected set
            {
                this.delta3_ = value;
            }
        }
        public double delta4
        {
            get
            {
                return this.delta4_;
            }

            protected set
            {
                this.delta4_ = value;
            }
        }
        public double delta5
        {
            get
            {
                return this.delta5_;
            }

            protected set
            {
                this.delta5_ = value;
            }
        }
        public double delta6
        {
            get
            {
                return this.delta6_;
            }

            protected set
            {
                this.delta6_ = value;
            }
        }
        public double thickness
        {
            get
            {
                return this.thickness_;
            }

            protected set
            {
                this.thickness_ = value;
            }
        }
        /// <summary>
        /// Widest covered strip, measured in X, that UpdatePlatePolygonsByOpening still reports as
        /// a critical flag.
        /// </summary>
        public double criticalFlagLength
        {
            get
            {
                return this.criticalFlagLength_;
            }

            protected set
            {
                this.criticalFlagLength_ = value;
            }
        }

        /// <summary>
        /// Stores every argument as given without checks; flagLen becomes criticalFlagLength, and
        /// midY stays 0 until GetStartPoint is called.
        /// </summary>
        public Plates(double thickness, double heightMax, double widthMax,
            double heightMin, double widthMin, string prefix, int startNumber,
            string material, string comment, string zone, string name, string classNumber,
            double delta1, double delta2, double delta3, double delta4, double delta5, double delta6, double flagLen,
            Part wall, StructuresDataPlugin data
            )
        {
            this.thickness = thickness;
            this.heightMax = heightMax;
            this.widthMax = widthMax;
            this.heightMin = heightMin;
            this.widthMin = widthMin;
            this.prefix = prefix;
            this.startNumber = startNumber;
            this.material = material;
            this.comment = comment;
            this.zone = zone;
            this.name = name;
            this.classNumber = classNumber;
            this.delta1 = delta1;
            this.delta2 = delta2;
            this.delta3 = delta3;
            this.delta4 = delta4;
            this.delta5 = delta5;
            this.delta6 = delta6;
            criticalFlagLength = flagLen;
            this.wall = wall;
            this.data = data;
        }
        /// <summary>
        /// Places the plate mid-plane half the wall thickness plus half the plate thickness from
        /// the wall centre. With platesOrder 0, plate numbers below 3 go to the positive side and
        /// the rest to the negative side; any other order swaps the sides. Example: wall 200, plate
        /// 12, order 0: plate 1 gives midY = +106 and plate 4 gives -106.
        /// </summary>
        public void GetStartPoint(int platesOrder, int plateNumber, double wallThickness)
        {
            // Reset first so that repeated calls replace the offset instead of adding to it.
            midY = 0;
            int switchParameter = platesOrder;
            switch (switchParameter)
            {
                case 0:
                    if (plateNumber < 3)
                    { midY += (wallThickness / 2) + (thickness / 2); break; }
                    midY -= (wallThickness / 2) + (thickness / 2);
                    break;
                default:
                    if (plateNumber < 3)
                    { midY -= (wallThickness / 2) + (thickness / 2); break; }
                    midY += (wallThickness / 2) + (thickness / 2);
                    break;
            }
        }
        /// <summary>
        /// Builds the plate outlines for one layer, one row per entry of middleLines, and returns
        /// them in creation order while appending each plate's X width to realPlateWidth in the
        /// same order. Each row runs from X 0 to the wall's maximum X, shrunk by the layer's start
        /// and end offsets. Fixed-width plates are laid from both ends, then the gap between them
        /// is covered. The up flag makes plates grow towards positive Y from the row, and otherwise
        /// towards negative Y.
        /// </summary>
        public List<Polygon> GetPlatePolygonsFormShape(List<List<LineSegment>> middleLines,
                                                       bool up,
                                                       List<LineSegment> doorSegments,
                                                       int layerIndex,
                                                       Polygon contour,
                                                       List<LineSegment> shape,
                                                       ref List<double> realPlateWidth)
        {
            List<Polygon> lines = new List<Polygon>();

            // Ray length for CreatePlatePolygon: rays go 50000 units from a plate's base, in +Y
            // when up and in -Y otherwise.
            double lastLineX = up ? 50000 : -50000;
            // Edge clearance subtracted from a ray's hit; it is negative for downward rows, so
            // subtracting it still moves the top back towards the base.
            double lastTopY = up ? data.topEdge : -data.bottomEdge;
            // Signed height cap: a plate whose ray reaches further than heightMax is cut at base Y
            // plus this value.
            double heightOfDoor = up ? heightMax : -heightMax;

            bool framePassed = false;
            bool endFramePassed = false;

            for (int at = 0; at < middleLines.Count; at++)
            {
                // SortLines sorts the row in place by Point1.X, so middleLines itself is
                // reordered; afterwards the first segment is the leftmost and the last is the
                // rightmost.
                middleLines[at] = SortLines(middleLines[at]);

                // Y shift for the row's base, taken from the leftmost segment (see
                // GetOffsetFromMidLine).
                double offset = GetOffsetFromMidLine(middleLines[at][0], middleLines, up, 0, shape, doorSegments);

                // A downward row is built only when its first segment lies at or below the first
                // segment of every row; otherwise the row is skipped.
                if (!CheckTopY(middleLines[at][0], middleLines, 0) && !up)
                {
                    continue;
                }

                // Row corners: the left one sits at X 0 on the leftmost segment, and the right one
                // sits at the wall end on the rightmost segment's end Y, both with the same
                // offset. The StartCorner copies are the running corners that the row builders
                // advance.
                Point topLeftCorner = new Point(0, middleLines[at][0].Point1.Y + offset, middleLines[at][0].Point1.Z);

                Point topRightCorner = GetTopRightByMaxY(middleLines[at]);
                topRightCorner.Y += offset;

                Point topLeftStartCorner = new Point(topLeftCorner);
                Point topRightStartCorner = new Point(topRightCorner);

                // TestFrame may zero a negative offset when no upright contour edge is within
                // reach. The result is stored back into data before the frame-layer check, so
                // frame layers still update the shared offsets but produce no plates.
                double frameOffsetX = data.startOffsets[layerIndex];
                double endFrameOffsetX = data.endOffsets[layerIndex];
                framePassed = TestFrame(ref frameOffsetX, topLeftCorner, contour, data.startOffsetFrame, data.startOffsetFrameType);
                endFramePassed = TestFrame(ref endFrameOffsetX, topRightCorner, contour, data.endOffsetFrame, data.endOffsetFrameType);
                data.startOffsets[layerIndex] = frameOffsetX;
                data.endOffsets[layerIndex] = endFrameOffsetX;

                if (data.plateLayers[layerIndex] == LayerIsFrame)
                {
                    continue;
                }

                // Move the corners inward by the layer offsets; a negative stored offset instead
                // moves the start corner left of X 0 and the end corner past the wall end.
                topLeftCorner.X += data.startOffsets[layerIndex];
                topLeftStartCorner.X += data.startOffsets[layerIndex];

                topRightCorner.X -= data.endOffsets[layerIndex];
                topRightStartCorner.X -= data.endOffsets[layerIndex];

                // Fixed-width plates from the start, as many as the start groups hold for this
                // layer. CreateRowFromStart stops early, without placing the plate, when a plate
                // would pass the right running corner, and it leaves topLeftStartCorner at the
                // next free position.
                int platesCount = data.plateDistances.GetStartPlateCountsTotal(layerIndex);

                CreateRowFromStart(false, up, false,
                    platesCount,
                    layerIndex, at, data.startOffsets[layerIndex], lastLineX, 
                    heightOfDoor, 
                    lastTopY,
                    topLeftCorner,
                    contour,
                    middleLines, topRightStartCorner,
                    ref lines, ref framePassed, endFramePassed, ref topLeftStartCorner, shape, ref realPlateWidth, doorSegments);

                // CreateRowFromEnd counts down from the total plate count to the first end-group
                // index, so it places the end-group plates right to left and leaves
                // topRightStartCorner at the next free position on the left.
                platesCount = data.plateDistances.GetPlatesCountTotal(layerIndex);
                
                CreateRowFromEnd(false, up, false,
                    platesCount,
                    layerIndex, at, -data.endOffsets[layerIndex],
                    lastLineX, heightOfDoor, lastTopY,
                    topRightCorner, contour, middleLines, topLeftStartCorner,
                    ref lines, ref endFramePassed, framePassed, ref topRightStartCorner, shape, ref realPlateWidth, doorSegments);

                // These flags show whether each side is still at its original corner. They choose
                // the gap row's frame offset and are passed to the gap builder as its last-plate
                // frame switch.
                bool noStartFrame = (topLeftStartCorner == topLeftCorner);
                bool noEndFrame = (topRightStartCorner == topRightCorner);
                // If the two fixed rows crossed, the gap collapses to zero width so that the
                // single-plate branch below handles it.
                if (Compare.LT(topRightStartCorner.X, topLeftStartCorner.X))
                {
                    topLeftStartCorner.X = topRightStartCorner.X;
                }
                // A gap wider than widthMax is covered with plates of widthMax. Example: a gap of
                // 5300 with widthMax 2000 gives ceil(2.65) = 3 plates; the third is clamped to the
                // far corner, so it takes whatever width is left after the two full plates and the
                // plateDisVer gaps.
                if (Compare.GT(Distance.PointToPoint(topLeftStartCorner, topRightStartCorner), widthMax))
                {
                    double rowWidth = Distance.PointToPoint(topLeftStartCorner, topRightStartCorner);
                    int numOfRows = (int)Math.Ceiling(rowWidth / widthMax);

                    // The frame offset passed to the gap builder is the layer offset only when
                    // that side had no fixed plates, and 0 otherwise.
                    if (data.restDirection[layerIndex] == PteRestDirectionLeft)
                    {
                        double start = noStartFrame ? data.startOffsets[layerIndex] : 0;
                        CreateRowFromStart(noEndFrame, up, true,
                            numOfRows,
                            layerIndex, at, start, lastLineX,
                            heightOfDoor, lastTopY,
                            topLeftStartCorner, contour, middleLines, topRightStartCorner,
                            ref lines, ref framePassed, endFramePassed, ref topLeftStartCorner, shape, ref realPlateWidth, doorSegments);
                    }
                    else
                    {
                        double start = noEndFrame ? -data.endOffsets[layerIndex] : 0;
                        CreateRowFromEnd(noStartFrame, up, true,
                            numOfRows,
                            layerIndex, at, start, lastLineX,
                            heightOfDoor, lastTopY,
                            topRightStartCorner, contour, middleLines, topLeftStartCorner,
                            ref lines, ref endFramePassed, framePassed, ref topRightStartCorner, shape, ref realPlateWidth, doorSegments);
                    }
                }
                else
                {
                    // A gap no wider than widthMax gets one plate spanning it, with both running
                    // corners set to the base Y that GetY finds for this span.
                    double lastLineX1 = GetY(middleLines[at], topLeftStartCorner.X, topRightStartCorner.X,
                        up,
                        middleLines,
                        topLeftStartCorner.Y,
                        shape, doorSegments
                        );

                    topLeftStartCorner.Y = lastLineX1;
                    topRightStartCorner.Y = lastLineX1;
                    lines.Add(CreatePlatePolygon(topLeftStartCorner, topRightStartCorner, lastLineX,
                        contour,
                        lastTopY, false, 0, heightOfDoor));

                    // Only the X distance is recorded; any Y difference between the corners is
                    // ignored.
                    realPlateWidth.Add(Math.Abs(topLeftStartCorner.X - topRightStartCorner.X));
                }
            }
            return lines;
        }
        /// <summary>
        /// Cuts plate outlines by openings and returns the kept contours; holes are not carried
        /// over. When an opening splits a plate into more than one piece, the pieces are appended
        /// to platePolygonsUp itself and processed later in the same loop, because the loop bound
        /// is re-read on every pass, and the split plate contributes nothing. Otherwise the kept
        /// shape is narrowed by intersecting it with what remains after each opening. The caller's
        /// list therefore grows.
        /// </summary>
        public List<Polygon> UpdatePlatePolygonsByOpening(
            List<Polygon> platePolygonsUp, 
            List<Polygon> openingPolygons,
            ref List<CriticalFlag> criticalFlags)
        {
            List<Polygon> result = new List<Polygon>();

            PolygonOperation operation = new PolygonOperation();

            for (int i = 0; i < platePolygonsUp.Count; i++)
            {
                bool hasIntersection = false;

                // The kept shape starts as the whole plate and is narrowed one opening at a time.
                List<PolygonOperation.PolygonWithHoles> differencePolygons = new List<PolygonOperation.PolygonWithHoles>();
                differencePolygons.Add(new PolygonOperation.PolygonWithHoles());
                PolygonOperation.PolygonWithHoles startContourPolygon = differencePolygons[0];
                Polygon startPolygon = platePolygonsUp[i];
                startContourPolygon.contourPolygon = startPolygon;

                for (int js = 0; js < openingPolygons.Count; js++)
                {
                    Polygon polygonOpening = openingPolygons[js];
                    // Both operations use the original plate, not the narrowed shape.
                    List<PolygonOperation.PolygonWithHoles> remainingPolygons
                        = operation.PolygonOperations(platePolygonsUp[i], polygonOpening, PolygonOperation.PolygonOperationsEnum.DIFFERENCE);
                    List<PolygonOperation.PolygonWithHoles> intersectPolygons
                        = operation.PolygonOperations(platePolygonsUp[i], polygonOpening, PolygonOperation.PolygonOperationsEnum.INTERSECT);

                    // More than one remaining piece means that the opening cuts the plate apart.
                    if (remainingPolygons.Count > 1)
                    {
                        foreach (PolygonOperation.PolygonWithHoles remainingPolygon in remainingPolygons)
                        {
                            platePolygonsUp.Add(remainingPolygon.contourPolygon);
                        }

                        hasIntersection = true;
                        break;
                    }
                    else
                    {
                        
                        // Each kept piece is intersected with the remainder. Because the variable
                        // is reassigned inside the inner loop, the kept list ends up as the result
                        // of the last intersection.
                        foreach (PolygonOperation.PolygonWithHoles remainingPolygon in remainingPolygons)
                        {
                            foreach (PolygonOperation.PolygonWithHoles differencePolygon in differencePolygons)
                            {
                                differencePolygons = operation.PolygonOperations(differencePolygon.contourPolygon, remainingPolygon.contourPolygon,
                                    PolygonOperation.PolygonOperationsEnum.INTERSECT);
                            }
                        }

                        //проверка на расстояне для беззаходного включения
                        if (intersectPolygons.Count > 0)
                        {
                            // A covered part that touches the plate's left or right X edge and is
                            // no wider than criticalFlagLength is recorded once per width and
                            // opening pair, with openings numbered from 1. Example: plate from X 0
                            // to 1200, covered part from 0 to 80, flag length 100: the flag (80,
                            // js+1) is added.
                            foreach (PolygonOperation.PolygonWithHoles startPolygonCont in intersectPolygons)
                            {
                                double startXLeft = 0;
                                double startXRight = 0;
                                double contourXLeft = 0;
                                double contourXRight = 0;
                                Constants.GetXValues(startPolygonCont.contourPolygon, ref startXLeft, ref startXRight);
                                Constants.GetXValues(platePolygonsUp[i], ref contourXLeft, ref contourXRight);
                                if ((Compare.EQ(startXLeft, contourXLeft)) || (Compare.EQ(startXRight, contourXRight)))
                                {
                                    if (Compare.LE(startXRight - startXLeft, criticalFlagLength))
                                    {
                                        if (!FindCriticalFlag(criticalFlags, startXRight - startXLeft, js + 1))
                                        {
                                            criticalFlags.Add(new CriticalFlag(startXRight - startXLeft, js + 1));
                                        }
                                    }
                                    
                                }
                            }
                        }
                    }
                }

                // A split plate is replaced by its appended pieces, so it adds nothing itself.
                if (hasIntersection)
                {
                    continue;
                }
                foreach (PolygonOperation.PolygonWithHoles page4 in differencePolygons)
                {
                    result.Add(page4.contourPolygon);
                }
            }

            return result;
        }
        /// <summary>
        /// Inserts one ContourPlate for each outline with more than two points, cuts overlapping
        /// openings into it, optionally gathers the plates into one assembly, and for non-steel
        /// layers asks seams to place edge fills, returning those fills. Outlines with two or fewer
        /// points are skipped without notice. platesRealWidth is indexed with the same i as the
        /// outlines, so the two lists must line up.
        /// </summary>
        public List<Fill> CreatePlateLayer(
            List<Polygon> platePolygonsUp,
            List<Polygon> openingPolygons,
            bool back, Seams seams, Polygon wallPolygon,
            double endOffset, double startOffset,
            List<double> platesRealWidth, ref Assembly plateAssembly,
            bool steel)
        {
            List<Fill> plateLayerFills = new List<Fill>();

            for (int i = 0; i < platePolygonsUp.Count; i++)
            {
                ContourPlate contourPlate = new ContourPlate();
                foreach (Point platePoint in platePolygonsUp[i].Points)
                {
                    // Outline X and Y are kept and midY becomes Z, which puts the plate on the
                    // side chosen by GetStartPoint.
                    Point point = new Point(platePoint.X, platePoint.Y, midY);
                    ContourPoint firstPoint = new ContourPoint(point, null);
                    contourPlate.Contour.AddContourPoint(firstPoint);
                }
                int countPointsInPolygon = platePolygonsUp[i].Points.Count;
                int numberOfStopPoints = 2;
                if (countPointsInPolygon > numberOfStopPoints)
                {
                    // The profile string is the thickness with any comma decimal separator turned
                    // into a dot, so it reads the same under cultures that format decimals with
                    // commas.
                    contourPlate.Profile.ProfileString = thickness.ToString().Replace(',', '.');
                    contourPlate.Class = classNumber;
                    contourPlate.Material.MaterialString = material;
                    contourPlate.PartNumber.Prefix = prefix;
                    contourPlate.PartNumber.StartNumber = startNumber;
                    contourPlate.Name = name;
                    contourPlate.Insert();

                    contourPlate.SetUserProperty(AttributeNames.comment, comment);
                    contourPlate.SetUserProperty(AttributeNames.zone, zone);
                    // The assembly returned for the newly inserted plate is deleted immediately
                    // after insertion.
                    contourPlate.GetAssembly().Delete();

                    // With createAssembly set, the first plate's assembly becomes the shared one
                    // and is handed back through plateAssembly (the shared assembly has no main
                    // part until then); later plates are added to it.
                    if (data.createAssembly != 0)
                    {
                        if (plateAssembly.GetMainPart() == null)
                        {
                            plateAssembly = contourPlate.GetAssembly();
                        }
                        else
                        {
                            plateAssembly.Add(contourPlate);
                            plateAssembly.Modify();
                        }
                           
                    }
                  

                    // For each opening that overlaps this outline, a temporary plate with the
                    // opening's full outline is inserted, used as the operative part of a boolean
                    // cut on the plate, and then deleted.
                    PolygonOperation operation = new PolygonOperation();
                    foreach (Polygon polygonOpening in openingPolygons)
                    {
                        List<PolygonOperation.PolygonWithHoles> operationalOpening = operation.PolygonOperations(platePolygonsUp[i], polygonOpening, PolygonOperation.PolygonOperationsEnum.INTERSECT);
                        if (operationalOpening.Count <= 0)
                        {
                            continue;
                        }
                        ContourPlate contourPlate2 = new ContourPlate();
                        foreach (Point platePoint2 in polygonOpening.Points)
                        {
                            Point point2 = new Point(platePoint2.X, platePoint2.Y, midY);
                            ContourPoint firstPoint2 = new ContourPoint(point2, null);
                            contourPlate2.Contour.AddContourPoint(firstPoint2);
                        }
                        contourPlate2.Profile.ProfileString = thickness.ToString().Replace(',', '.');
                        contourPlate2.Class = ((Int32)Technological.lap).ToString();
                        contourPlate2.Insert();
                        BooleanPart booleanOpening = new BooleanPart();
                        booleanOpening.SetOperativePart(contourPlate2);
                        booleanOpening.Father = contourPlate;
                        booleanOpening.Insert();
                        contourPlate2.Delete();
                    }
                    // Steel layers get no fills. edgeType 1 and 2 choose the seam shape, and any
                    // other value places none; both seam calls get the wall length, widthMax and
                    // this plate's recorded width.
                    if (!steel)
                    {
                        if (data.edgeType == 1)
                        {
                            Fill fill =
                                seams.PlaceTypeOne(
                                    data.type1EdgeHeight,
                                    data.type1EdgeLen,
                                    contourPlate,
                                    back,
                                    wallPolygon,
                                    startOffset,
                                    wall.GetSolid().MaximumPoint.X,
                                    widthMax,
                                    endOffset,
                                    platesRealWidth[i]
                                );
                            plateLayerFills.Add(fill);
                        }
                        else if (data.edgeType == 2)
                        {
                            Fill fill =
                                seams.PlaceTypeTwo(data.type2EdgeHeight1, data.type2EdgeLen1, data.type2EdgeHeight2, data.type2EdgeLen2, 
                                contourPlate, back,
                                wallPolygon, startOffset, endOffset, wall.GetSolid().MaximumPoint.X, widthMax, platesRealWidth[i]);
                            plateLayerFills.Add(fill);
                        }
                    }
                }
            }

            return plateLayerFills;
        }

        /// <summary>
        /// Decides from data.fillCreateOption whether a layer gets a fill. Option 0 defers to
        /// CheckLayer, and options 1 and 2 also defer to it but only for plates on the positive or
        /// negative side (the sign of midY). Option 3 always fills, options 4 and 5 fill any layer
        /// on the positive or negative side, and any other option gives false. Since midY is 0
        /// until GetStartPoint runs, it passes neither side test before that.
        /// </summary>
        public bool IsLayerFill(int layerNumber)
        {
            bool result = false;

            int fillCreateOption = data.fillCreateOption;
            switch (fillCreateOption)
            {
                case 0:
                    result = CheckLayer(layerNumber);
                    break;
                case 1:
                    if (Compare.GT(midY, 0))
                    {
                        result = CheckLayer(layerNumber);
                    }
                    break;
                case 2:
                    if (Compare.LT(midY, 0))
                    {
                        result = CheckLayer(layerNumber);
                    }
                    break;
                case 3:
                    result = true;
                    break;
                case 4:
                    result = Compare.GT(midY, 0);
                    break;
                case 5:
                    result = Compare.LT(midY, 0);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Treats layers 0-2 and 3-5 as two groups; a layer qualifies when every higher-numbered
        /// layer in its group is a frame layer, so layers 2 and 5 always qualify. Example: if
        /// plateLayers[2] is a frame layer and [1] is not, layer 1 qualifies and layer 0 does not.
        /// Layer numbers outside 0-5 give false.
        /// </summary>
        private bool CheckLayer(int layerNumber)
        {
            bool result = false;
            int layer = layerNumber;
            switch (layer)
            {
                case 0:
                    result = data.plateLayers[2] == LayerIsFrame && data.plateLayers[1] == LayerIsFrame;
                    break;
                case 1:
                    result = data.plateLayers[2] == LayerIsFrame;
                    break;
                case 2:
                    result = true;
                    break;
                case 3:
                    if (data.plateLayers[4] != LayerIsFrame)
                    {
                        result = false;
                    }
                    else
                    {
                        result = data.plateLayers[5] == LayerIsFrame;
                    }
                    break;

                case 4:
                    result = data.plateLayers[5] == LayerIsFrame;
                    break;
                case 5:
                    result = true;
                    break;

            }

            return result;
        }
        /// <summary>
        /// Builds one plate outline between base points A and B by casting a ray of length range in
        /// Y from each point through the wall solid and taking the last hit as that side's top. The
        /// cut solid is used when framePassed is set and the raw solid otherwise. Returns an empty
        /// polygon when either side has no hit or when neither top rises off its base. Points are
        /// ordered B, B top, A top, A with coincident ones dropped, so a result may have fewer than
        /// four points.
        /// </summary>
        private Polygon CreatePlatePolygon(Point pointA, Point pointB, double range, Polygon contour, double lastTopY,
                                           bool framePassed, double startLineX, double heightMax_)
        {
            Polygon polygon = new Polygon();
            Solid solidOne = framePassed ? wall.GetSolid() : wall.GetSolid(Solid.SolidCreationTypeEnum.RAW);

            // Direction of the one-unit retry shift, taken from the order of A and B in X.
            double sideOffset = 1;
            if (Compare.GT(pointA.X, pointB.X))
            {
                sideOffset = -1;
            }

            SetPlane plane = new SetPlane(new Model());
            plane.Begin(wall.GetCoordinateSystem());

            // A ray that misses is retried one unit aside in X, and its hits are then shifted back
            // by one unit.
            ArrayList pointBIntersections = solidOne.Intersect(pointB, new Point(pointB.X, pointB.Y + range, pointB.Z));
            if (pointBIntersections.Count == 0)
            {
                pointBIntersections = solidOne.Intersect(new Point(pointB.X - sideOffset, pointB.Y, pointB.Z), new Point(pointB.X - sideOffset, pointB.Y + range, pointB.Z));
                foreach (Point pointOne in pointBIntersections)
                {
                    pointOne.X++;
                }
            }
            // Still no hit on a plate past a frame: probe at the position shifted by startLineX
            // instead.
            if (framePassed && pointBIntersections.Count == 0)
            {
                GetPointOnPerpendicularToWall(ref pointBIntersections, contour, pointB, range, startLineX);
            }

            ArrayList pointAIntersections = solidOne.Intersect(pointA, new Point(pointA.X, pointA.Y + range, pointA.Z));
            if (pointAIntersections.Count == 0)
            {
                pointAIntersections = solidOne.Intersect(new Point(pointA.X + sideOffset, pointA.Y, pointA.Z), new Point(pointA.X + sideOffset, pointA.Y + range, pointA.Z));
                foreach (Point pointOne in pointAIntersections)
                {
                    pointOne.X--;
                }
            }
            if (framePassed && pointAIntersections.Count == 0)
            {
                GetPointOnPerpendicularToWall(ref pointAIntersections, contour, pointA, range, startLineX);
            }
            plane.End();

            if (pointAIntersections.Count == 0 || pointBIntersections.Count == 0)
            {
                return polygon;
            }

            // The last hit is the top; a side whose top equals its base Y borrows the other side's
            // top Y.
            Point pointATop = pointAIntersections[pointAIntersections.Count - 1] as Point;
            Point pointBTop = pointBIntersections[pointBIntersections.Count - 1] as Point;
            if (Compare.EQ(pointATop.Y, pointA.Y))
            {
                pointATop.Y = pointBTop.Y;
            }
            if (Compare.EQ(pointBTop.Y, pointB.Y))
            {
                pointBTop.Y = pointATop.Y;
            }
            // Both tops on their bases would give a plate with no height.
            if (!Compare.NE(pointATop.Y, pointA.Y) && !Compare.NE(pointBTop.Y, pointB.Y))
            {
                return polygon;
            }

            // Example: base Y 0, top hit at 3000 and heightMax 2500 give a top at 2500, while a
            // hit at 2000 with lastTopY 10 gives 1990. Because heightMax_ is signed, downward rows
            // are capped below the base.
            if (Compare.GT(Distance.PointToPoint(pointA, pointATop), Math.Abs(heightMax_)))
            {
                pointATop.Y = pointA.Y + heightMax_;
            }
            else
            {
                pointATop.Y -= lastTopY;
            }
            if (Compare.GT(Distance.PointToPoint(pointB, pointBTop), Math.Abs(heightMax_)))
            {
                pointBTop.Y = pointB.Y + heightMax_;
            }
            else
            {
                pointBTop.Y -= lastTopY;
            }

            polygon.Points.Add(pointB);
            if (!Constants.ArePointsSame(pointB, pointBTop))
            {
                polygon.Points.Add(pointBTop);
            }
            if (!Constants.ArePointsSame(pointB, pointATop) && !Constants.ArePointsSame(pointBTop, pointATop))
            {
                polygon.Points.Add(pointATop);
            }
            if (!Constants.ArePointsSame(pointB, pointA) && !Constants.ArePointsSame(pointBTop, pointA) && !Constants.ArePointsSame(pointATop, pointA))
            {
                polygon.Points.Add(pointA);
            }
            return polygon;
        }
        /// <summary>
        /// Places plates leftwards from topLeftCorner_ (here the right-hand running corner) towards
        /// the limit topRightCorner_, for indexes from platesStartCount-1 down to firstPlateIndex.
        /// Widths come from GetPlateWidth, or are widthMax in a continuous row. A plate that would
        /// pass the limit is clamped in a continuous row and otherwise ends the row. After each
        /// plate the running corner moves on past a gap of data.plateDisVer, takes the Y that GetY
        /// gives for the next span, and is copied out through topLeftCornerStart.
        /// </summary>
        private void CreateRowFromEnd(bool noStartFrame,
                                   bool up, bool createContinuousRow,
                                   int platesStartCount,
                                   int layerIndex, int at, double totalStartLineX,
                                   double lastLineX,
                                    double heightMax_, double lastTopY,
                                   Point topLeftCorner_,
                                   Polygon contour, List<List<LineSegment>> middleLines, //линии для высчета
                                   Point topRightCorner_,
                                   ref List<Polygon> lines, ref bool framePassed, bool endFramePassed, ref Point topLeftCornerStart,
                                   List<LineSegment> shape,
                                   ref List<double> realPlateWidth, List<LineSegment> doorSegments)
        {
            // Fixed rows start at the first end-group index, so they place only end-group plates;
            // continuous rows use every index down to 0.
            int firstPlateIndex = createContinuousRow ? 0 : data.plateDistances.GetStartPlateCountsTotal(layerIndex);

            for (int layerIndex2 = platesStartCount - 1; layerIndex2 >= firstPlateIndex; layerIndex2--)
            {
                double addedWidth = (createContinuousRow ? widthMax : GetPlateWidth(layerIndex2, layerIndex));
                Point point = new Point(topLeftCorner_.X - addedWidth, topLeftCorner_.Y, topLeftCorner_.Z);

                if (Compare.LT(point.X, topRightCorner_.X) && createContinuousRow)
                {
                    point.X = topRightCorner_.X;
                }
                else if (Compare.LT(point.X, topRightCorner_.X))
                {
                    return;
                }

                // Last plate of a continuous row with the no-frame flag set: snap it to the limit
                // and use the other side's frame state and the start offset.
                if (layerIndex2 == 0 && noStartFrame && createContinuousRow)
                {
                    framePassed = endFramePassed;
                    totalStartLineX = data.startOffsets[layerIndex];
                    point.X = topRightCorner_.X;
                }
                else if (Compare.LT(point.X, 0))
                {
                    if (createContinuousRow)
                    {
                        framePassed = true;
                        totalStartLineX = data.startOffsets[layerIndex];
                    }
                }
                Polygon polygon = CreatePlatePolygon(point, topLeftCorner_, lastLineX, contour, lastTopY,
                    framePassed, totalStartLineX, heightMax_);
                realPlateWidth.Add(Math.Abs(point.X - topLeftCorner_.X));

                // Width of the next plate (index one lower), used only to choose the span that
                // GetY looks at.
                addedWidth = createContinuousRow ? widthMax : GetPlateWidth(layerIndex2 - 1, layerIndex);
                double yCoordinate = GetY(middleLines[at], point.X - data.plateDisVer, point.X - data.plateDisVer - addedWidth,
                        up,
                        middleLines,
                        point.Y,
                        shape, doorSegments);

                topLeftCorner_ = new Point(point.X - data.plateDisVer, yCoordinate, point.Z);

                // framePassed lasts only for the plate that crosses X 0; it is cleared once the
                // next corner is at or left of 0.
                if (Compare.LE(topLeftCorner_.X, 0))
                {
                    framePassed = false;
                }

                lines.Add(polygon);
                topLeftCornerStart = new Point(topLeftCorner_);
            }
        }
        /// <summary>
        /// Mirror of CreateRowFromEnd that goes rightwards from topLeftCorner_ towards
        /// topRightCorner_ for indexes 0 up to platesStartCount-1. The wall length from the solid's
        /// maximum X takes the place of X 0, and the negated end offset is used as the frame shift.
        /// </summary>
        private void CreateRowFromStart(bool noStartFrame,
                                   bool up, bool createContinuousRow,
                                   int platesStartCount,
                                   int layerIndex, int at, double totalStartLineX,
                                   double lastLineX,
                                    double heightMax_, double lastTopY,
                                   Point topLeftCorner_,
                                   Polygon contour, List<List<LineSegment>> middleLines, //линии для высчета
                                   Point topRightCorner_,
                                   ref List<Polygon> lines, ref bool framePassed, bool endFramePassed, ref Point topLeftCornerStart,
                                   List<LineSegment> shape,
                                   ref List<double> realPlateWidth, List<LineSegment> doorSegments)
        {
            double wallLenght = wall.GetSolid().MaximumPoint.X;

            for (int layerIndex2 = 0; layerIndex2 < platesStartCount; layerIndex2++)
            {
                // Overwritten by one of the two branches below.
                double addedWidth = Constants.MAGIC_INCREMENT;
                if (createContinuousRow)
                {
                    addedWidth = widthMax;
                }
                else
                {
                    addedWidth = GetPlateWidth(layerIndex2, layerIndex);
                }

                Point point = new Point(topLeftCorner_.X + addedWidth, topLeftCorner_.Y, topLeftCorner_.Z);

                if (Compare.GT(point.X, topRightCorner_.X) && createContinuousRow)
                {
                    point.X = topRightCorner_.X;
                }
                else if (Compare.GT(point.X, topRightCorner_.X))
                {
                    return;
                }

                // Last plate of a continuous row with the no-frame flag set: snap it to the limit
                // and take the end side's frame state and offset.
                if (layerIndex2 == platesStartCount - 1 && noStartFrame && createContinuousRow)
                {
                    framePassed = endFramePassed;
                    totalStartLineX = -data.endOffsets[layerIndex];
                    point.X = topRightCorner_.X;
                }
                else if (Compare.GT(point.X, wallLenght))
                {

                    if (createContinuousRow)
                    {
                        framePassed = true;
                        totalStartLineX = -data.endOffsets[layerIndex];
                    }
                }
                Polygon polygon = CreatePlatePolygon(point, topLeftCorner_, lastLineX, contour, lastTopY,
                    framePassed, totalStartLineX, heightMax_);
                realPlateWidth.Add(Math.Abs(topLeftCorner_.X - point.X));

                // Width of the next plate (index one higher); past the start groups, GetPlateWidth
                // resolves the index in the end groups.
                addedWidth = createContinuousRow ? widthMax : GetPlateWidth(layerIndex2 + 1, layerIndex);
                double yCoordinate = GetY(middleLines[at], point.X + data.plateDisVer, point.X + data.plateDisVer + addedWidth,
                        up,
                        middleLines,
                        point.Y,
                        shape, doorSegments);
                topLeftCorner_ = new Point(point.X + data.plateDisVer, yCoordinate, point.Z);

                // framePassed lasts only for the plate that crosses the wall end; it is cleared
                // once the next corner is at or beyond the end.
                if (Compare.GE(topLeftCorner_.X, wallLenght))
                {
                    framePassed = false;
                }

                lines.Add(polygon);
                topLeftCornerStart = new Point(topLeftCorner_);
            }

        }

        /// <summary>
        /// Returns the base Y for a plate spanning pointX1 to pointX2. It uses the Point1.Y of the
        /// first segment whose midpoint falls in the span, or that contains the span's midpoint,
        /// plus that segment's offset from GetOffsetFromMidLine; with no match, middleY is returned
        /// unchanged. Example: a span of 1000-2200 and a segment from 1500 to 3000 at Y 40 give 40
        /// plus its offset.
        /// </summary>
        private double GetY(List<LineSegment> list_, double pointX1, double pointX2, bool up, List<List<LineSegment>> layerList_, double middleY, List<LineSegment> doorInside, List<LineSegment> doorOutside)
        {
            double result = middleY;
            double offset = 0;

            foreach (LineSegment lineInList in list_)
            {
                double xMidpoint = (lineInList.Point1.X + lineInList.Point2.X) / 2;

                if (Constants.IsBetween(xMidpoint, pointX1, pointX2) || Constants.IsBetween((pointX1 + pointX2) / 2, lineInList.Point1.X, lineInList.Point2.X))
                {
                    result = lineInList.Point1.Y;

                    //вернет ординату на некотором растоянии от горизонотального варианта (если линия не прямая)
                    offset = GetOffsetFromMidLine(lineInList, layerList_, up, list_.IndexOf(lineInList), doorInside, doorOutside);

                    break;
                }
            }

            return result + offset;
        }
        /// <summary>
        /// Sorts the given list in place by Point1.X and returns the same instance, not a copy.
        /// </summary>
        private List<LineSegment> SortLines(List<LineSegment> list_)
        {
            List<LineSegment> returns = list_;
            returns.Sort((a, b) => a.Point1.X.CompareTo(b.Point1.X));
            return returns;

        }
        /// <summary>
        /// Y shift from a middle line to a plate edge. A segment that
        /// WallPanelCutter.HasHorizontalOverlap reports as overlapping doorInside but not
        /// doorOutside gets the edge clearance (bottomEdge upward, -topEdge downward), and one
        /// overlapping both gets 0. Any other segment gets half of plateDisHor, signed by direction
        /// when CheckTopY finds it lowest and positive otherwise. Example: plateDisHor 10 on a
        /// downward row with a lowest segment gives -5.
        /// </summary>
        private double GetOffsetFromMidLine(LineSegment line_, List<List<LineSegment>> layers_, bool up_, int index_, List<LineSegment> doorInside, List<LineSegment> doorOutside)
        {
            double offset = 0;
            if (WallPanelCutter.HasHorizontalOverlap(line_, doorInside))
            {
                if (!WallPanelCutter.HasHorizontalOverlap(line_, doorOutside))
                {
                    offset = (up_) ? data.bottomEdge : -data.topEdge;
                }
            }
            else if (CheckTopY(line_, layers_, index_))
            {
                offset = (up_) ? (data.plateDisHor / 2) : -(data.plateDisHor / 2);
            }
            else
            {
                offset = data.plateDisHor / 2;
            }
            return offset;
        }
        /// <summary>
        /// True unless some row holds, at the same list position index_, a segment whose Point1.Y
        /// is lower than that of line_. The position comes from IndexOf, so a segment repeated
        /// within one row is checked only at its first position.
        /// </summary>
        private bool CheckTopY(LineSegment line_, List<List<LineSegment>> layers_, int index_)
        {
            bool result = true;
            foreach (List<LineSegment> layer in layers_)
            {
                foreach (LineSegment line in layer)
                {
                    if (index_ != layer.IndexOf(line))
                    {
                        continue;
                    }

                    if (Compare.GT(line_.Point1.Y, line.Point1.Y))
                    {
                        result = false;
                        break;
                    }
                }

                if (!result)
                {
                    break;
                }
            }

            return result;
        }
        //взятие ширины плиты из глобальных параметров
        private double GetPlateWidth(int plates_at_row_order, int layerIndex)
        {
            // Walks the start groups in order, adding each group's count for this layer; the first
            // group whose running total exceeds the plate's position supplies the width. Example:
            // start counts 2 and 1 with widths 1200 and 900 give 1200 for positions 0 and 1 and
            // 900 for position 2. A zero result carries the same running total through the end
            // groups from last to first, and a position beyond all of them takes the first end
            // group's width.
            double result = 0;
            int counter = 0;
            for (int i = 0; i < data.plateDistances.startPlateCounts.Count; i++)
            {
                counter += data.plateDistances.startPlateCounts[i][layerIndex];
                if (plates_at_row_order < counter)
                {
                    result = data.plateDistances.startDistances[i][layerIndex];
                    break;
                }
            }
            if (Compare.ZR(result))
            {
                for (int i = data.plateDistances.endPlateCounts.Count - 1; i >= 0; i--)
                {
                    counter += data.plateDistances.endPlateCounts[i][layerIndex];
                    if (plates_at_row_order < counter)
                    {
                        result = data.plateDistances.endDistances[i][layerIndex];
                        break;
                    }
                    else
                    {
                        if (i == 0)
                        {
                            result = data.plateDistances.endDistances[i][layerIndex];
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// True when a flag with the same opening number and a length that Compare.EQ finds equal
        /// is already present; this keeps UpdatePlatePolygonsByOpening from adding duplicates.
        /// </summary>
        private bool FindCriticalFlag(List<CriticalFlag> criticalFlags, double length, int openingIndex)
        {
            bool result = false;
            foreach (CriticalFlag flag in criticalFlags)
            {
                if (Compare.EQ(flag.flagLength, length) && openingIndex == flag.openingIndex)
                {
                    result = true;
                     break;
                }
            }
            return result;
        }
        /// <summary>
        /// A negative frameOffset_ marks an offset that applies only next to a frame. It is kept
        /// when the line through some Y-parallel contour edge lies within its magnitude of
        /// lineStart_ (plus the magnitude of eatOffset_ when type_ is not 0), and it is set to 0
        /// otherwise. Zero or positive offsets are left unchanged and return false. Example: -150
        /// with type 1 and eat 50 reaches 200, so an upright edge 180 away keeps -150 and returns
        /// true.
        /// </summary>
        private bool TestFrame(ref double frameOffset_, Point lineStart_, Polygon contour_, double eatOffset_, int type_)
        {
            bool shouldEat = false;
            bool eatOff = shouldEat;

            double frameOffset = Math.Abs(frameOffset_);
            int type = type_;
            switch (type)
            {
                case 0:
                    break;
                default:
                    frameOffset += Math.Abs(eatOffset_);

                    break;
            }

            if (Compare.LT(frameOffset_, 0))
            {
                // Reference direction along Y; only contour edges parallel to it are tested.
                Line lineSeg = new Line(new Point(), new Point(0, 100, 0));

                for (int i = 0; i < contour_.Points.Count; i++)
                {
                    // Wraps to the first point so that the closing edge is tested too.
                    int ip1 = (i + 1) % contour_.Points.Count;
                    Line startPolyLine = new Line(contour_.Points[i] as Point, contour_.Points[ip1] as Point);
                    double temp = Distance.PointToLine(lineStart_, startPolyLine);
                    if (Parallel.LineToLine(lineSeg, startPolyLine))
                    {
                        if (Compare.ZR(Distance.PointToLine(lineStart_, startPolyLine)) || Compare.LE(temp, frameOffset))
                        {
                            eatOff = true;
                            break;
                        }
                    }
                }
            }
            if (Compare.LT(frameOffset_, 0))
            {
                if (!eatOff)
                {
                    frameOffset_ = 0;
                }
            }
            return eatOff;
        }
        /// <summary>
        /// Right row corner: X is the wall solid's maximum X, and Y and Z come from the end point
        /// of the list's last segment, so the list must not be empty.
        /// </summary>
        private Point GetTopRightByMaxY(List<LineSegment> list_)
        {
            Point bottomPoint = new Point(wall.GetSolid().MaximumPoint.X, list_[list_.Count - 1].Point2.Y, list_[list_.Count - 1].Point2.Z);
            return bottomPoint;
        }
        /// <summary>
        /// Probes the raw wall solid with a ray of length range from pointX shifted by -at in X,
        /// retrying one unit to the left on a miss, and moves every hit back by +at so the results
        /// line up with pointX. pointX is shifted in place during the probe and restored at the
        /// end, and arrayList is replaced by the new hits.
        /// </summary>
        void GetPointOnPerpendicularToWall(ref ArrayList arrayList, Polygon polygonOpening, Point pointX, double range, double at)
        {
            Solid solidOne = wall.GetSolid(Solid.SolidCreationTypeEnum.RAW);

            pointX.X = pointX.X - at;

            arrayList = new ArrayList();
            arrayList = solidOne.Intersect(pointX, new Point(pointX.X, pointX.Y + range, pointX.Z));
            double sideOffset = 1;
            if (arrayList.Count == 0)
            {
                arrayList = solidOne.Intersect(new Point(pointX.X - sideOffset, pointX.Y, pointX.Z), new Point(pointX.X - sideOffset, pointX.Y + range, pointX.Z));
                foreach (Point pointOne in arrayList)
                {
                    pointOne.X += sideOffset;
                }
            }

            foreach (Point pointOne in arrayList)
            {
                pointOne.X += at;
            }
            pointX.X += at;
        }
    }
}
