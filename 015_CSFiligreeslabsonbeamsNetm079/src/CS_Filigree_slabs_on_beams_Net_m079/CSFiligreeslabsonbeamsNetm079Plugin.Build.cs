/*
 * Lays out filigree slabs between the main objects on both sides of a beam line and finishes the
 * created parts. BuildSlabFiligree saves the current work plane and registers the object lists,
 * fillers and boundary points with a pelnovel.SetPlane. It then derives edge and end planes, trims
 * the main lists against the fillers, collects cutout parts by class and marks excluded and
 * boundary points. Next it lays out slab rows with BuildSlabRow and runs ModifyFiligreeShapes,
 * which appends parts to partGroups by index. Finally it connects the grouped parts and passes the
 * cutout parts to CreateOffsetPlates; its finally block restores the saved plane and deletes
 * temporary filler plates.
 */
using System;
using System.Collections.Generic;

using Tekla.Structures.Model;
using Tekla.Structures.Plugins;
using Tekla.Structures.Geometry3d;

namespace CS_Filigree_slabs_on_beams_Net_m079
{
    public partial class CSFiligreeslabsonbeamsNetm079Plugin : PluginBase
    {
        /// <summary>
        /// Walks leftFiligrees, leftFiligrees2 and centerFiligrees and treats entries at the same
        /// index o as neighbours. With refreshOnly true it only calls RefreshShapes on filigrees
        /// eligible for unification, passing the neighbours' intersection points as lid or base tip
        /// points. With refreshOnly false it calls ModifySlab or ModifyBeam on every non-null
        /// filigree and appends the filigree part and its fillers to partGroups[o], so partGroups
        /// needs an entry for every index reached. Null entries are skipped in both passes.
        /// </summary>
        private void ModifyFiligreeShapes(ref List<Constants.ShapeStruct> shapes, bool refreshOnly = false)
        {
            double startAngle = 0;

            // The setting is in degrees. For example, 90 times DEG_TO_RAD gives about 1.5708
            // radians. Only the unified branches pass this angle on; the non-unified calls pass 0.
            startAngle = settings.RightAnglesShapeStartValue * pelnovel.Constants.DEG_TO_RAD;

            // A local copy, so the Default upgrade below affects only the leftFiligrees loop. The
            // side and center loops read settings.RightAnglesShape directly.
            Constants.SlabRightAnglesShape shapeType = settings.RightAnglesShape;
            // One list variable is shared by all loops. Each unified filigree clears it first, so
            // a branch that assigns no pair passes an empty list rather than the previous
            // filigree's pair.
            List<int> cutPartsArguments = new List<int>();

            switch (shapeType)
            {
                case Constants.SlabRightAnglesShape.Default:
                    // Default becomes PerpendicularHalfPosition only when all three lists hold at
                    // least one entry. Only the counts are checked here, not whether the entries
                    // are null.
                    if (leftFiligrees.Count > 0 && leftFiligrees2.Count > 0 && centerFiligrees.Count > 0)
                    {
                        shapeType = Constants.SlabRightAnglesShape.PerpendicularHalfPosition;
                    }
                    break;
            }


            // Each loop reads the intersectionPoints of the other lists at the same index o, and
            // all three loops append to the same partGroups[o].
            for (int o = 0; o < leftFiligrees.Count; o++)
            {
                if (leftFiligrees[o] != null)
                {
                    FiligreeObject filigree = leftFiligrees[o];
                    // The unified path needs UnifySlabs equal to 1, a shape group index that is
                    // not negative and exactly four intersection points. Any other filigree falls
                    // through to the plain Default call below, and only on the full pass.
                    if (settings.UnifySlabs == 1 && filigree.shapeGroupIndex >= 0 && filigree.intersectionPoints.Count == 4)
                    {
                        cutPartsArguments.Clear();

                        switch (shapeType)
                        {
                            case Constants.SlabRightAnglesShape.Default:
                                break;
                            case Constants.SlabRightAnglesShape.PerpendicularHalfPosition:
                                break;
                            default:
                                // For the remaining shape types the pair depends on which
                                // neighbour exists at index o and on startDir. A side neighbour
                                // with startDir true, or a center neighbour with startDir false,
                                // gives {1, 2}; the opposite combinations give {0, 3}. With no
                                // matching neighbour the cleared empty list is passed.
                                if ((leftFiligrees2.Count > o && leftFiligrees2[o] != null && filigree.startDir) || (centerFiligrees.Count > o && centerFiligrees[o] != null && !filigree.startDir))
                                {
                                    cutPartsArguments = new List<int>() { 1, 2 };
                                }
                                else if ((leftFiligrees2.Count > o && leftFiligrees2[o] != null && !filigree.startDir) || (centerFiligrees.Count > o && centerFiligrees[o] != null && filigree.startDir))
                                {
                                    cutPartsArguments = new List<int>() { 0, 3 };
                                }

                                break;
                        }

                        // The refresh pass changes only shape lists: it makes no Modify call and
                        // collects no parts.
                        if (refreshOnly)
                        {
                            // Both tip lists start null and stay null when the matching neighbour
                            // is missing, so RefreshShapes then receives null for that side.
                            List<Point> baseTipPoints = null;
                            List<Point> lidTipPoints = null;

                            // With startDir true the side neighbour supplies the lid points and
                            // the center neighbour the base points; with startDir false the roles
                            // swap.
                            if (leftFiligrees2.Count > o && leftFiligrees2[o] != null)
                            {
                                if (filigree.startDir)
                                {
                                    lidTipPoints = leftFiligrees2[o].intersectionPoints;
                                }
                                else
                                {
                                    baseTipPoints = leftFiligrees2[o].intersectionPoints;
                                }
                            }

                            if (centerFiligrees.Count > o && centerFiligrees[o] != null)
                            {
                                if (filigree.startDir)
                                {
                                    baseTipPoints = centerFiligrees[o].intersectionPoints;
                                }
                                else
                                {
                                    lidTipPoints = centerFiligrees[o].intersectionPoints;
                                }
                            }

                            // mainShapes is a field passed by ref, so RefreshShapes can replace
                            // the field's list directly.
                            filigree.RefreshShapes(model, ref mainShapes, lidTipPoints, baseTipPoints, pointTolerance, offsetValues, useDefaultProcedure);
                        }
                        else
                        {

                            // ModifySlab runs only when SlabType is non-zero and the filigree part
                            // is not a Beam. SlabType 0 or a Beam part always goes to ModifyBeam,
                            // and the same test is repeated in every branch below.
                            if (!(settings.SlabType == 0 || filigree.beam is Beam))
                            {
                                filigree.ModifySlab(model, mainShapes, shapeType, startAngle, cutPartsArguments, RightMainFillerObject, LeftMainFillerObject, useDefaultProcedure, 0);
                            }
                            else
                            {
                                filigree.ModifyBeam(model, mainShapes, shapeType, startAngle, cutPartsArguments, RightMainFillerObject, LeftMainFillerObject, useDefaultProcedure, 0);
                            }

                        }
                    }
                    else if (!refreshOnly)
                    {
                        if (!(settings.SlabType == 0 || filigree.beam is Beam))
                        {
                            // Non-unified main filigrees use the Default shape with angle 0, no
                            // cut pair and the caller's shapes list instead of mainShapes. Their
                            // offset is 0, while side and center filigrees pass leftOffset and
                            // rightOffset.
                            filigree.ModifySlab(model, shapes, Constants.SlabRightAnglesShape.Default, 0, null, RightMainFillerObject, LeftMainFillerObject, useDefaultProcedure, 0);
                        }
                        else
                        {
                            filigree.ModifyBeam(model, shapes, Constants.SlabRightAnglesShape.Default, 0, null, RightMainFillerObject, LeftMainFillerObject, useDefaultProcedure, 0);
                        }

                    }

                    if (!refreshOnly)
                    {
                        // Parts are collected only on the full pass. The filigree part goes in
                        // before CreateBorderFillers appends its fillers. When partGroups[o]
                        // starts empty, its first element is therefore a filigree part, and
                        // BuildSlabFiligree treats each group's first element as the part the
                        // others are joined to.
                        List<Part> parts = new List<Part>();
                        leftFiligrees[o] = filigree;
                        parts.Add(filigree.beam);
                        CreateBorderFillers(filigree, ref parts);
                        partGroups[o].AddRange(parts);
                    }
                }
            }

            for (int o = 0; o < leftFiligrees2.Count; o++)
            {
                if (leftFiligrees2[o] != null)
                {
                    FiligreeObject sideFiligree = leftFiligrees2[o];
                    if (settings.UnifySlabs == 1 && sideFiligree.shapeGroupIndex >= 0 && sideFiligree.intersectionPoints.Count == 4)
                    {
                        // Side filigrees use rightShapes by default and centerShapes when startDir
                        // is true. Center filigrees below make the reverse choice.
                        List<Constants.ShapeStruct> sideShapes = rightShapes;
                        cutPartsArguments.Clear();

                        if (sideFiligree.startDir)
                        {
                            sideShapes = centerShapes;
                        }

                        if (refreshOnly)
                        {
                            List<Point> baseTipPoints = null;
                            List<Point> lidTipPoints = null;

                            cutPartsArguments.Clear();

                            if (leftFiligrees.Count > o && leftFiligrees[o] != null)
                            {
                                if (sideFiligree.startDir)
                                {
                                    lidTipPoints = leftFiligrees[o].intersectionPoints;
                                    cutPartsArguments = new List<int>() { 1, 2 };
                                }
                                else
                                {
                                    baseTipPoints = leftFiligrees[o].intersectionPoints;
                                    cutPartsArguments = new List<int>() { 0, 3 };
                                }
                            }

                            // The left neighbour's intersection points go to the lid argument with
                            // startDir true and to the base argument otherwise.
                            sideFiligree.RefreshShapes(model, ref sideShapes, baseTipPoints, lidTipPoints, pointTolerance, offsetValues, useDefaultProcedure);

                            // The local list may have been replaced through ref, so it is written
                            // back to the field it came from. Without this step the field would
                            // keep the old list.
                            if (sideFiligree.startDir)
                            {
                                centerShapes = sideShapes;
                            }
                            else
                            {
                                rightShapes = sideShapes;
                            }
                        }
                        else
                        {
                            cutPartsArguments.Clear();

                            // The cut pair depends only on whether a left neighbour exists at this
                            // index: {1, 2} with startDir true, {0, 3} otherwise. Without a
                            // neighbour an empty list is passed.
                            if (leftFiligrees.Count > o && leftFiligrees[o] != null)
                            {
                                if (sideFiligree.startDir)
                                {
                                    cutPartsArguments = new List<int>() { 1, 2 };
                                }
                                else
                                {
                                    cutPartsArguments = new List<int>() { 0, 3 };
                                }
                            }

                            if (!(settings.SlabType == 0 || sideFiligree.beam is Beam))
                            {
                                // Unified side filigrees use the configured shape type unchanged,
                                // not the Default upgrade, together with startAngle and
                                // leftOffset.
                                sideFiligree.ModifySlab(model, sideShapes, settings.RightAnglesShape, startAngle, cutPartsArguments, RightMainFillerObject, LeftMainFillerObject, useDefaultProcedure, leftOffset);
                            }
                            else
                            {
                                sideFiligree.ModifyBeam(model, sideShapes, settings.RightAnglesShape, startAngle, cutPartsArguments, RightMainFillerObject, LeftMainFillerObject, useDefaultProcedure, leftOffset);
                            }

                        }
                    }
                    else if (!refreshOnly)
                    {
                        if (!(settings.SlabType == 0 || sideFiligree.beam is Beam))
                        {
                            // The non-unified slab call gets no shape list, while the beam call
                            // gets the caller's shapes list.
                            sideFiligree.ModifySlab(model, null, Constants.SlabRightAnglesShape.Default, 0, null, RightMainFillerObject, LeftMainFillerObject, useDefaultProcedure, leftOffset);
                        }
                        else
                        {
                            sideFiligree.ModifyBeam(model, shapes, Constants.SlabRightAnglesShape.Default, 0, null, RightMainFillerObject, LeftMainFillerObject, useDefaultProcedure, leftOffset);
                        }

                    }

                    if (!refreshOnly)
                    {
                        List<Part> parts = new List<Part>();
                        parts.Add(sideFiligree.beam);
                        // Side filigrees pass true and their leftBorderPoints to
                        // CreateSlopedBeamFiller; center filigrees pass false and their
                        // rightBorderPoints.
                        CreateSlopedBeamFiller(sideFiligree, ref parts, true, sideFiligree.leftBorderPoints);
                        partGroups[o].AddRange(parts);
                    }
                }
            }

            for (int o = 0; o < centerFiligrees.Count; o++)
            {
                if (centerFiligrees[o] != null)
                {
                    FiligreeObject centerFiligree = centerFiligrees[o];
                    if (settings.UnifySlabs == 1 && centerFiligree.shapeGroupIndex >= 0 && centerFiligree.intersectionPoints.Count == 4)
                    {
                        // Center filigrees take centerShapes when startDir is false and
                        // rightShapes when it is true.
                        List<Constants.ShapeStruct> centerShapeList = rightShapes;
                        cutPartsArguments.Clear();

                        if (!centerFiligree.startDir)
                        {
                            centerShapeList = centerShapes;
                        }

                        if (refreshOnly)
                        {
                            List<Point> baseTipPoints = null;
                            List<Point> lidTipPoints = null;

                            cutPartsArguments.Clear();

                            // The left neighbour's points go to the base argument with startDir
                            // true and to lid otherwise. The pair is {0, 3} or {2, 1}
                            // respectively.
                            if (leftFiligrees.Count > o && leftFiligrees[o] != null)
                            {
                                if (centerFiligree.startDir)
                                {
                                    baseTipPoints = leftFiligrees[o].intersectionPoints;
                                    cutPartsArguments = new List<int>() { 0, 3 };
                                }
                                else
                                {
                                    lidTipPoints = leftFiligrees[o].intersectionPoints;
                                    cutPartsArguments = new List<int>() { 2, 1 };
                                }
                            }

                            centerFiligree.RefreshShapes(model, ref centerShapeList, baseTipPoints, lidTipPoints, pointTolerance, offsetValues, useDefaultProcedure);

                            // Writes the possibly replaced list back to the field it was taken
                            // from, mirroring the side loop.
                            if (!centerFiligree.startDir)
                            {
                                centerShapes = centerShapeList;
                            }
                            else
                            {
                                rightShapes = centerShapeList;
                            }
                        }
                        else
                        {
                            cutPartsArguments.Clear();

                            // The pair is chosen the same way as in the refresh branch: {0, 3}
                            // with startDir true and {2, 1} otherwise, but only when a left
                            // neighbour exists at this index.
                            if (leftFiligrees.Count > o && leftFiligrees[o] != null)
                            {
                                if (centerFiligree.startDir)
                                {
                                    cutPartsArguments = new List<int>() { 0, 3 };
                                }
                                else
                                {
                                    cutPartsArguments = new List<int>() { 2, 1 };
                                }
                            }

                            if (!(settings.SlabType == 0 || centerFiligree.beam is Beam))
                            {
                                centerFiligree.ModifySlab(model, centerShapeList, settings.RightAnglesShape, startAngle, cutPartsArguments, RightMainFillerObject, LeftMainFillerObject, useDefaultProcedure, rightOffset);
                            }
                            else
                            {
                                centerFiligree.ModifyBeam(model, centerShapeList, settings.RightAnglesShape, startAngle, cutPartsArguments, RightMainFillerObject, LeftMainFillerObject, useDefaultProcedure, rightOffset);
                            }

                        }
                    }
                    else if (!refreshOnly)
                    {
                        if (!(settings.SlabType == 0 || centerFiligree.beam is Beam))
                        {
                            centerFiligree.ModifySlab(model, null, Constants.SlabRightAnglesShape.Default, 0, null, RightMainFillerObject, LeftMainFillerObject, useDefaultProcedure, rightOffset);
                        }
                        else
                        {
                            centerFiligree.ModifyBeam(model, shapes, Constants.SlabRightAnglesShape.Default, 0, null, RightMainFillerObject, LeftMainFillerObject, useDefaultProcedure, rightOffset);
                        }

                    }

                    if (!refreshOnly)
                    {
                        List<Part> parts = new List<Part>();
                        parts.Add(centerFiligree.beam);
                        // The center filigree part and its sloped filler join the same partGroups
                        // entry as the main and side parts at index o.
                        CreateSlopedBeamFiller(centerFiligree, ref parts, false, centerFiligree.rightBorderPoints);
                        partGroups[o].AddRange(parts);
                    }
                }
            }
        }

        /// <summary>
        /// The order of steps matters. Lists and points are registered with setPlane before Begin,
        /// and filler cuts replace the main lists before trimming and point marking. Rows are built
        /// before shapes are modified, and parts are connected only after ModifyFiligreeShapes has
        /// filled partGroups. The method also sets fields such as firstEdgePlane, endPlane and
        /// useDefaultProcedure; ModifyFiligreeShapes passes the last one on.
        /// </summary>
        private void BuildSlabFiligree()
        {
            var workPlaneHandler = model.GetWorkPlaneHandler();
            // The current plane is saved here and restored in finally, so the model's work plane
            // is put back whether the build succeeds or throws.
            var transformationPlane = workPlaneHandler.GetCurrentTransformationPlane();

            var setPlaneMatrix = ComputeCoordinateSystem();
            // Set by ComputeCutPoints when it creates a temporary filler plate; finally deletes
            // those plates.
            var isTempPlateCreatedL = false;
            var isTempPlateCreatedR = false;

            try
            {
                var setPlane = new pelnovel.SetPlane(model);
                setPlane.Add(LeftMainObjList);
                setPlane.Add(RightMainObjList);
                setPlane.Add(LeftSecObjList);
                setPlane.Add(RightSecObjList);
                // The beam line and end boundary points are registered alongside the object lists,
                // so they are handled together with them when Begin switches to setPlaneMatrix.
                setPlane.Add(new Point[] { beamLine.Point1, beamLine.Point2, endBoundary.Point1, endBoundary.Point2 });

                if (LeftMainFillerObject != null)
                {
                    setPlane.Add(new ModelObject[] { LeftMainFillerObject });
                }

                if (RightMainFillerObject != null)
                {
                    setPlane.Add(new ModelObject[] { RightMainFillerObject });
                }

                setPlane.Begin(setPlaneMatrix);

                {
                    // Builds a plane through the beam line's first point from its direction and an
                    // up vector. Z is used unless the line runs mostly along Z, meaning |Z|
                    // exceeds both |X| and |Y|; then Y is used. Z is zeroed afterwards without
                    // normalizing again. Example: direction (0.6, 0, 0.8) picks Y and becomes
                    // (0.6, 0, 0).
                    var dirX = new Vector(beamLine.Point2 - beamLine.Point1);
                    dirX.Normalize();

                    var tmpVector = new Vector(0, 0, 1);

                    if (pelnovel.Compare.GT(Math.Abs(dirX.Z), Math.Abs(dirX.Y)) && pelnovel.Compare.GT(Math.Abs(dirX.Z), Math.Abs(dirX.X)))
                    {
                        tmpVector = new Vector(0, 1, 0);
                    }

                    dirX.Z = 0;


                    firstEdgePlane = new GeometricPlane(beamLine.Point1, dirX, tmpVector);
                }

                {
                    // Same construction for the end boundary, giving endPlane.
                    var dirX = new Vector(endBoundary.Point2 - endBoundary.Point1);
                    dirX.Normalize();

                    var tmpVector = new Vector(0, 0, 1);

                    if (pelnovel.Compare.GT(Math.Abs(dirX.Z), Math.Abs(dirX.Y)) && pelnovel.Compare.GT(Math.Abs(dirX.Z), Math.Abs(dirX.X)))
                    {
                        tmpVector = new Vector(0, 1, 0);
                    }

                    dirX.Z = 0;


                    endPlane = new GeometricPlane(endBoundary.Point1, dirX, tmpVector);
                }

                bool leftCut = false;
                bool rightCut = false;

                // The Z range used later for the cutout search and the offset distance comes from
                // the main lists before ComputeCutPoints replaces them below.
                var polygonProperties = PointUtils.CreateComplexPolygon(LeftMainObjList);
                SlabGeometry.AddPolygon(RightMainObjList, ref polygonProperties, true);

                if (LeftMainFillerObject != null)
                {
                    Part rect = LeftMainFillerObject;
                    // ComputeCutPoints can swap the filler part through ref and raise the
                    // temporary plate flag, and returns the new point list. The cut flag is handed
                    // to TrimSecondaryObjects.
                    LeftMainObjList = ComputeCutPoints(ref rect, LeftMainObjList, out leftCut, ref isTempPlateCreatedL);
                    LeftMainFillerObject = rect;

                    // Reset first, so a filler that is not a ContourPlate leaves the contour null.
                    // Contour points are read only from contour plates and registered with
                    // setPlane.
                    LeftMainFillerContour = null;

                    if (LeftMainFillerObject is ContourPlate)
                    {
                        LeftMainFillerContour = SlabGeometry.GetContourPlatePoints(LeftMainFillerObject);
                        setPlane.Add(LeftMainFillerContour);
                    }
                }

                if (RightMainFillerObject != null)
                {
                    Part rect = RightMainFillerObject;
                    RightMainObjList = ComputeCutPoints(ref rect, RightMainObjList, out rightCut, ref isTempPlateCreatedR);
                    RightMainFillerObject = rect;

                    RightMainFillerContour = null;

                    if (RightMainFillerObject is ContourPlate)
                    {
                        RightMainFillerContour = SlabGeometry.GetContourPlatePoints(RightMainFillerObject);
                        setPlane.Add(RightMainFillerContour);
                    }
                }

                TrimSecondaryObjects(leftCut, rightCut);

                // The X and Y extent from ComputePolygonProperties bounds the cutout search box
                // below.
                var dPropZone = ComputePolygonProperties();
                var minX = dPropZone.minX;
                var maxX = dPropZone.maxX;
                var minY = dPropZone.minY;
                var maxY = dPropZone.maxY;

                // A part matches when its Class is in any of the three cutout class lists. Only
                // Contains is used, so a class listed twice has no extra effect.
                var binList = new List<string>();
                binList.AddRange(settings.CutoutClass1);
                binList.AddRange(settings.CutoutClass2);
                binList.AddRange(settings.CutoutClass3);

                // Binder
                var binder = new List<Part>();

                if (binList.Count > 0)
                {
                    var selector = model.GetModelObjectSelector();

                    // The box covers that X and Y extent and reaches 1000 below minZ and above
                    // maxZ of the main polygon. Objects that are not parts are skipped.
                    var enumerator = selector.GetObjectsByBoundingBox(new Point(minX, minY, polygonProperties.minZ - 1000),
                        new Point(maxX, maxY, polygonProperties.maxZ + 1000));
                    while (enumerator.MoveNext())
                    {
                        if (!(enumerator.Current is Part @part))
                        {
                            continue;
                        }
                        if (binList.Contains(@part.Class))
                        {
                            binder.Add(@part);
                        }
                    }
                }
                // Tworzenie punktów dla płyt ( start or end )
                // skrajne punkty
                excludedPointsA.Add(LeftMainObjList[0]);
                // The first point of each main list is excluded and the last becomes a boundary
                // point. With MainLeftSlab or MainRightSlab equal to 1, the secondary and inner
                // secondary lists add their first and last points too. Every list indexed here
                // must be non-empty.
                excludedPointsA.Add(RightMainObjList[0]);
                if (settings.MainLeftSlab == 1)
                {
                    excludedPointsA.Add(LeftSecObjList[0]);
                    boundaryPoints.Add(LeftSecObjList[LeftSecObjList.Count - 1]);

                    excludedPointsA.Add(LeftSecInObjList[0]);
                    boundaryPoints.Add(LeftSecInObjList[LeftSecInObjList.Count - 1]);
                }

                if (LeftMainFillerObject != null)
                {
                    // With a filler, one more point is marked in from each end. A ContourPlate
                    // filler uses index 2 and Count - 3, any other part index 1 and Count - 2.
                    // Example with 7 points: a contour plate gives index 2 excluded and index 4 as
                    // boundary; another part gives indices 1 and 5.
                    int dInc = 2;
                    int pInc = 3;

                    if (!(LeftMainFillerObject is ContourPlate))
                    {
                        dInc = 1;
                        pInc = 2;
                    }

                    excludedPointsA.Add(LeftMainObjList[dInc]);
                    boundaryPoints.Add(LeftMainObjList[LeftMainObjList.Count - pInc]);

                    if (settings.MainLeftSlab == 1)
                    {
                        excludedPointsA.Add(LeftSecInObjList[dInc]);
                        boundaryPoints.Add(LeftSecInObjList[LeftSecInObjList.Count - pInc]);
                    }
                }

                boundaryPoints.Add(LeftMainObjList[LeftMainObjList.Count - 1]);
                boundaryPoints.Add(RightMainObjList[RightMainObjList.Count - 1]);

                if (settings.MainRightSlab == 1)
                {
                    excludedPointsA.Add(RightSecObjList[0]);
                    boundaryPoints.Add(RightSecObjList[RightSecObjList.Count - 1]);

                    excludedPointsA.Add(RightSecInObjList[0]);
                    boundaryPoints.Add(RightSecInObjList[RightSecInObjList.Count - 1]);
                }

                if (RightMainFillerObject != null)
                {
                    int dInc = 2;
                    int pInc = 3;

                    if (!(RightMainFillerObject is ContourPlate))
                    {
                        dInc = 1;
                        pInc = 2;
                    }

                    excludedPointsA.Add(RightMainObjList[dInc]);
                    boundaryPoints.Add(RightMainObjList[RightMainObjList.Count - pInc]);

                    if (settings.MainRightSlab == 1)
                    {
                        excludedPointsA.Add(RightSecInObjList[dInc]);
                        boundaryPoints.Add(RightSecInObjList[RightSecInObjList.Count - pInc]);
                    }
                }

                Vector offsetPoint = new Vector(-1, 0, 0);
                Point origin = new Point();

                // The result chooses between the two-row default layout and the direction-driven
                // layout below, and is passed to every Modify and Refresh call.
                useDefaultProcedure = SlabGeometry.AnySlabHasAdjustment(settings.Slab1Definition, settings.Slab2Definition, settings.Slab3Definition, settings.Slab4Definition, settings.Slab5Definition);

                // parallelToWp comes back as an out value and is passed unchanged to every
                // BuildSlabRow call.
                var direction = SlabGeometry.GetColumnNumberLimit(settings.Slab1Definition, settings.Slab2Definition, settings.Slab3Definition, settings.Slab4Definition, settings.Slab5Definition, layoutSlab, out var parallelToWp);
                var direction2 = Constants.SlabDirection.NoDirection;

                var negativeDirection = false;

                if (!useDefaultProcedure)
                {
                    // direction2 stays NoDirection on the default procedure, and negativeDirection
                    // stays false.
                    direction2 = SlabGeometry.GetSlabDirection(settings.Slab1Definition, settings.Slab2Definition, settings.Slab3Definition, settings.Slab4Definition, settings.Slab5Definition, ref negativeDirection);
                }

                if (useDefaultProcedure && settings.PlayBetweenSlabs > 0)
                {
                    // The play is split evenly. For PlayBetweenSlabs 20 the first row starts at X
                    // = -10 and the second at X = +10, leaving a 20 gap around X = 0.
                    offsetPoint *= (settings.PlayBetweenSlabs / 2);
                    origin += offsetPoint;
                }

                // gp spans the Z and Y axes through origin, so it is a plane of constant X.
                // BuildSlabRow takes it by ref, and later steps read its Origin afterwards.
                var gp = new GeometricPlane(origin, new Vector(0, 0, 1), new Vector(0, 1, 0));

                if (useDefaultProcedure)
                {
                    // The first row is built with true, then origin moves to the positive side and
                    // the second row is built with false. Neither call passes a second point.
                    BuildSlabRow(origin, true, ref gp, null, direction, parallelToWp, true, false, null);

                    offsetPoint = new Vector(1, 0, 0);
                    origin = new Point();

                    if (pelnovel.Compare.GT(settings.PlayBetweenSlabs, 0))
                    {
                        offsetPoint *= (settings.PlayBetweenSlabs / 2);
                        origin += offsetPoint;
                    }

                    gp.Origin = origin;

                    BuildSlabRow(origin, false, ref gp, null, direction, parallelToWp, true, false, null);
                }
                else
                {
                    Point secondPoint = null; // utworzenie zmiennej z punktem startowym dla zmiennej secondPoint

                    // The row from minX runs unless the direction is StartDirection or
                    // negativeDirection is set. Its end flag is true only for EndDirection, and
                    // maxX is passed as the final point.
                    if (direction2 != Constants.SlabDirection.StartDirection && !negativeDirection)
                    {
                        origin.X = minX;
                        gp.Origin = origin;

                        BuildSlabRow(origin, false, ref gp, secondPoint, direction, parallelToWp, direction2 == Constants.SlabDirection.EndDirection, false, new Point(maxX, 0, 0));
                    }


                    // Copies gp.Origin as left by the previous call, or the starting origin if
                    // that row was skipped, so later rows can start from it.
                    secondPoint = new Point(gp.Origin); // utworzenie zmiennej z punktem startowym dla zmiennej secondPoint

                    if (direction2 != Constants.SlabDirection.EndDirection)
                    {
                        // The row from maxX, built with true, runs for every direction except
                        // EndDirection. For StartDirection the second point moves back to minX,
                        // keeping gp.Origin's Y and Z.
                        if (direction2 == Constants.SlabDirection.StartDirection)
                        {
                            secondPoint = new Point(minX, gp.Origin.Y, gp.Origin.Z);
                        }

                        origin = new Point();
                        origin.X = maxX;
                        gp.Origin = origin;

                        BuildSlabRow(origin, true, ref gp, secondPoint, direction, parallelToWp, direction2 == Constants.SlabDirection.StartDirection, false, null);
                    }

                    // A negative direction pins the second point's X to minX.
                    if (negativeDirection)
                    {
                        secondPoint.X = minX;
                    }

                    // A third row runs only for BothDirections: it starts at secondPoint and takes
                    // gp.Origin from the maxX row as its second point. Traced cases: EndDirection
                    // runs only the minX row, StartDirection only the maxX row, NoDirection the
                    // first two, and BothDirections all three, skipping the minX row when
                    // negative.
                    if (direction2 == Constants.SlabDirection.BothDirections)
                    {
                        origin = new Point(secondPoint);
                        secondPoint = new Point(gp.Origin);

                        gp.Origin = origin;
                        BuildSlabRow(origin, false, ref gp, secondPoint, direction, parallelToWp, false, negativeDirection, null);
                    }
                }

                // The shapes list is passed as null. With UnifySlabs 1, a refresh pass updates the
                // shape lists from neighbouring intersection points before ComputeSlopeAngles. The
                // full pass after it then creates the parts and fills partGroups.
                List<Constants.ShapeStruct> lsList1 = null;
                if (settings.UnifySlabs == 1)
                {
                    ModifyFiligreeShapes(ref lsList1, true);
                }

                ComputeSlopeAngles();

                ModifyFiligreeShapes(ref lsList1);

                if (fittings.Count > 0)
                {
                    // Deletes every collected fitting, walking from the last index down.
                    for (int i = fittings.Count - 1; i >= 0; i--)
                    {
                        fittings[i].Delete();
                    }
                }

                // --------------------------Utworzenie List
                var tmpList = new List<Part>();
                // Flattens partGroups into tmpList, recording each group's start index in iList
                // and every part's ID in identifiers. Example: groups of 3 and 2 parts give iList
                // {0, 3}.
                var iList = new List<int>(); // Lista z pozycjami startu zgrubieniami
                var identifiers = new List<int>();


                for (int i = 0; i < partGroups.Count; i++)
                {
                    iList.Add(tmpList.Count);
                    tmpList.AddRange(partGroups[i]);
                    partGroups[i].ForEach(part => { identifiers.Add(part.Identifier.ID); });
                }

                // NO-CONNECTION
                for (int x = 0; x < tmpList.Count; x++)
                {
                    for (int i = 0; i < tmpList.Count; i++)
                    {
                        if (x != i)
                        {
                            // Covers every ordered pair of different parts. SlabJoin 0 links all
                            // pairs with CREATE_NO_CONNECTION; SlabJoin 1 skips pairs whose first
                            // part starts a group; any other value links nothing. Example with
                            // groups {A, B} and {C}: SlabJoin 1 adds only B-A and B-C.
                            if (settings.SlabJoin == 0 || (settings.SlabJoin == 1 && !iList.Contains(x)))
                            {
                                pelnovel.Connection.ConnectPartToPart(tmpList[x], tmpList[i], pelnovel.Constants.ConnectionType.CREATE_NO_CONNECTION, null);
                            }
                        }
                    }
                }


                // CAST_UNIT
                tmpList = new List<Part>();
                if (settings.SlabJoin == 1)
                {
                    // With SlabJoin 1 and any main slab or border flag set, each group's first
                    // part is joined to all others in its group as a cast unit. Groups of one part
                    // are left alone.
                    if (settings.MainLeftSlab == 1 || settings.MainRightSlab == 1 || settings.LeftBorder == 1 || settings.RightBorder == 1)
                    {
                        for (int i = 0; i < partGroups.Count; i++)
                        {
                            tmpList = partGroups[i];
                            if (tmpList != null && tmpList.Count > 1)
                            {
                                for (int x = 1; x < tmpList.Count; x++)
                                {
                                    pelnovel.Connection.ConnectPartToPart(tmpList[0], tmpList[x], pelnovel.Constants.ConnectionType.CAST_UNIT, null);
                                }
                            }
                        }
                    }
                }


                if (binder.Count > 0)
                {
                    // dist starts as the main polygon's height and becomes 1000 when below
                    // SlabProfileThickness. Outlines are taken at minZ + dist/2, then dist
                    // doubles, and a non-zero slab angle multiplies it by 1.5 before rounding.
                    // Example: minZ 0, maxZ 300, thickness 200 gives outlines at 150 and a
                    // distance of 900.
                    double dist = polygonProperties.maxZ - polygonProperties.minZ;

                    if (pelnovel.Compare.LT(dist, settings.SlabProfileThickness))
                    {
                        dist = 1000;
                    }

                    List<List<Point>> pointsList = BuildBaseOutlines(binder, polygonProperties.minZ + (dist / 2));

                    dist *= 2;

                    if (pelnovel.Compare.NZ(settings.LeftSlabAngle) || pelnovel.Compare.NZ(settings.RightSlabAngle))
                    {
                        dist *= 1.5;
                    }

                    CreateOffsetPlates(binder, pointsList, identifiers, Math.Round(dist, 0));
                }

                // End is reached only when no exception occurs; the work plane is restored in
                // finally either way.
                setPlane.End();
            }
            catch (Exception e)
            {
                // Any exception ends the build and is passed on to the caller. The finally block
                // still runs.
                e.ToString();
                throw;
            }
            finally
            {
                // Restores the saved plane, then deletes any temporary filler plates
                // ComputeCutPoints flagged. The filler fields still hold those plates at this
                // point.
                workPlaneHandler.SetCurrentTransformationPlane(transformationPlane);

                if (isTempPlateCreatedL)
                {
                    LeftMainFillerObject.Delete();
                }

                if (isTempPlateCreatedR)
                {
                    RightMainFillerObject.Delete();
                }
            }
        }
    }
}
