/*
 * Builds a complete plaster wall around one wall part. CreateWall computes the cut polygons, frame
 * lines, openings, plate data and offsets, then creates the frame beams and their fittings, an
 * optional second frame, and the insulation. It then creates each plate layer, with optional edge
 * fills and steel plates. Most steps read and write shared settings on _data, so their order
 * matters. createAssembly decides the grouping: 0 skips the wall assembly, 1 gathers one assembly
 * per layer under a new wall assembly, and 2 puts every part into the frame assembly.
 */
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;
using System.Collections.Generic;
using pelnovel;

using Tekla.Structures;
using TeklaSolid = Tekla.Structures.Model.Solid;

namespace CyreNex
{
    public partial class PlasterWall
    {

        /// <summary>
        /// _data carries all settings and is also written by the steps of CreateWall.
        /// </summary>
        private StructuresDataPlugin _data;
        private Tekla.Structures.Model.Model _model;
        private Tekla.Structures.Model.Part _wall;
        

        public PlasterWall(StructuresDataPlugin data, Tekla.Structures.Model.Model model, Tekla.Structures.Model.Part wall)
        {
            // The constructor only stores the settings, model and wall part that CreateWall works
            // on.
            _data = data;
            _model = model;
            _wall = wall;
        }

        /**
         * This method creates wall 
         * */
        public void CreateWall()
        {
            // wallWidth is the maximum X of the wall solid, used below as the wall's extent in X
            // for offsets and plates.
            double wallWidth = _wall.GetSolid().MaximumPoint.X;
            double frameWidth = 0;
            double frameOffset = 0;
            // Clears the flags that each plate layer later sets with Between.SetFlag.
            Between.ClearFlag();
            WallPanelCutter constants = new WallPanelCutter(_wall, _model, _data.addOffsetStachion);
            BeamConnectionBuilder connectionBuilder = new BeamConnectionBuilder(_data);
            List<Polygon> platePolygonList = constants.ComputeCutPolygons();
            List<LineSegment> fittingList = new List<LineSegment>();
            List<LineSegment> windowVerticalLines = new List<LineSegment>();
            List<LineSegment> doorExtraLines = new List<LineSegment>();
            List<Polygon> edgesAndComponents = new List<Polygon>();
            List<LineSegment> doorPolyLines = new List<LineSegment>();
            List<List<LineSegment>> windowLines = new List<List<LineSegment>>();
            // Builds the outline edges, openings, door and window lines, and moves the outline by
            // the frame offsets, which may reset startOffsetFrame and endOffsetFrame to 0.
            List<LineSegment> lines = createEdgesAndWindowDoorDetails(constants, ref platePolygonList, ref doorPolyLines, ref edgesAndComponents,
                ref windowLines, ref doorExtraLines, ref windowVerticalLines);
            // Plate data is built, and the offsets are clamped, before the connection details
            // update them.
            List<Plates> plateDimensions = CreatePlateDimensions(wallWidth);
            List<FrameProfile> frameProfileData = CreateFrameData();
            TeklaSolid wallSolid = _wall.GetSolid();
            double maxY1 = wallSolid.MinimumPoint.Y;
            double maxY2 = wallSolid.MaximumPoint.Y;
            // getWidth reads index 0 of the second-wall profiles for the end details.
            double width1 = getWidth(frameProfileData[_data.secondWallProfileStart]);
            double width2 = getWidth(frameProfileData[_data.secondWallProfileEnd]);
            // Offsets are first updated from the connection details; UpdateOffsetValues then adds
            // the frame offsets left by that step.
            UpdateOffsetOnSecondFrame(width1, width2, ref plateDimensions);
            Assembly frameAssembly = new Assembly();
            Assembly mainAssembly = new Assembly();
            List<Assembly> profileAssembly = new List<Assembly>();
            UpdateOffsetValues();
            // isInside is true when no middle-line profile is set.
            bool isInside = (_data.midLineProfile == -1);
            List<LineSegment> verticalDetailAll = new List<LineSegment>();
            List<List<LineSegment>> windowDoorMiddleLines = new List<List<LineSegment>>();
            List<List<LineSegment>> verticalDetail = new List<List<LineSegment>>();
            List<LineSegment> additionalVerticalLines = new List<LineSegment>();
            List<LineSegment> windowLinesAll = new List<LineSegment>();
            List<List<List<LineSegment>>> beamDistances = new List<List<List<LineSegment>>>();
            // beamDistances receives the lines for each plate layer and is indexed by layer
            // position c below.
            List<List<LineSegment>> finalLines = constants.BuildPlateLayerLines(plateDimensions, platePolygonList, _data, ref beamDistances, _data.beamProfile[_data.verticalProfile], _data.verticalFrame,
                _data.topEdge, _data.bottomEdge, ref additionalVerticalLines);
            constants.MergeSideSegments(beamDistances, _data.plateLayers, _data.frontOrBack, _data.platesOrder, ref windowDoorMiddleLines, ref verticalDetail);
            if (_data.createExtraVer == 1)
            {
                finalLines = constants.BuildSpacedSections(windowLines, finalLines, _data.maxVerDistance, _data.beamProfile[_data.verticalProfile], _data.verticalFrame, platePolygonList);
            }
            // For additional middle line type 1, the additional lines are split at window and
            // layer lines; otherwise they are cut by the plate polygons and also added to
            // windowLinesAll. In both cases they become middle-line beams in GetFrameBeamData.
            if (_data.additionalMiddleLineType == 1)
            {
                List<List<LineSegment>> tmpAddLine = new List<List<LineSegment>>();
                tmpAddLine.Add(additionalVerticalLines);
                tmpAddLine = constants.SplitLinesByIntersections(tmpAddLine, windowLines, lines);
                tmpAddLine = constants.SplitLinesByIntersections(tmpAddLine, finalLines, lines);
                if (tmpAddLine.Count > 0)
                {
                    additionalVerticalLines = tmpAddLine[0];
                }
            }
            else
            {
                if (additionalVerticalLines.Count > 0)
                {
                    additionalVerticalLines = constants.CutLinesByPolygons(additionalVerticalLines, platePolygonList);
                    windowLinesAll.AddRange(additionalVerticalLines);
                }
            }
            // Middle and detail lines are split where they cross window and layer lines, then
            // GetIntersectingEdges matches them against the edges and fills verticalDetailAll.
            windowDoorMiddleLines = constants.SplitLinesByIntersections(windowDoorMiddleLines, windowLines, lines);
            windowDoorMiddleLines = constants.SplitLinesByIntersections(windowDoorMiddleLines, finalLines, lines);
            verticalDetail = constants.SplitLinesByIntersections(verticalDetail, windowLines, lines);
            verticalDetail = constants.SplitLinesByIntersections(verticalDetail, finalLines, lines);
            verticalDetailAll = constants.GetIntersectingEdges(finalLines, ref windowDoorMiddleLines, windowLines, lines, verticalDetailAll, edgesAndComponents, platePolygonList[0], isInside);
            verticalDetailAll = constants.GetIntersectingEdges(finalLines, ref verticalDetail, windowLines, lines, verticalDetailAll, edgesAndComponents, platePolygonList[0], isInside);
            // fittingList keeps the edge lines as they were before the detail lines were appended;
            // the plate shaping below uses this copy.
            fittingList = new List<LineSegment>(lines);
            lines.AddRange(verticalDetailAll);
            windowDoorMiddleLines = MergeMiddleLines(verticalDetail, windowDoorMiddleLines);
            windowDoorMiddleLines = updateVerticalLineList(windowDoorMiddleLines, _data.beamProfile[_data.verticalProfile], platePolygonList[0], edgesAndComponents);
            List<double> multiColumnXlocation = new List<double>();
            List<FrameBeam> frameBeams = new List<FrameBeam>();
            // frameWidth receives the largest beam solid Z extent, and multiColumnXlocation the
            // sorted stud X values.
            List<FrameBeam> extraBeams = GetFrameBeamData(lines, doorPolyLines, frameProfileData, windowDoorMiddleLines, verticalDetailAll,
                windowLines, ref frameWidth, ref frameAssembly, doorExtraLines, windowVerticalLines, ref multiColumnXlocation, edgesAndComponents, platePolygonList[0], additionalVerticalLines);
            // CreateFittings must run before CreateDoubleFrame, because it turns -1 neighbour
            // indexes into valid ones that CreateDoubleFrame indexes with.
            CreateFittings(extraBeams);
            if (_data.createJoints == 0)
            {
                connectionBuilder.ConnectFrameBeams(extraBeams);
            }
            if (_data.frameType != 0)
            {
                // frameOffset starts at the frame depth and leaves CreateDoubleFrame holding the
                // second frame's shift.
                frameOffset = frameWidth;
                frameBeams = CreateDoubleFrame(ref frameOffset, ref frameAssembly, extraBeams, edgesAndComponents, platePolygonList[0]);
                CreateFittings(frameBeams);
                if (_data.createJoints == 0)
                {
                    connectionBuilder.ConnectFrameBeams(frameBeams);
                }
                if (_data.frameType == 3 || _data.frameType == 4)
                {
                    CreateFrameFittings(extraBeams, ref frameAssembly, plateDimensions, frameWidth);
                }
            }
            frameAssembly.AssemblyNumber.Prefix = _data.framePrefix;
            frameAssembly.AssemblyNumber.StartNumber = _data.frameStartNo;
            frameAssembly.Name = _data.frameAssemblyName;
            frameAssembly.Modify();
            // windowLinesAll collects every frame and window line for the insulation.
            windowLinesAll.AddRange(lines);
            foreach (List<LineSegment> s in windowLines)
            {
                windowLinesAll.AddRange(s);
            }
            // With createAssembly 2, insulation goes into the frame assembly.
            if (_data.createAssembly == 2)
            {
                mainAssembly = frameAssembly;
            }
            mainAssembly = AddToMainAssemblyAndInsert(mainAssembly, windowLinesAll, platePolygonList[0], edgesAndComponents, extraBeams, frameBeams, frameOffset);
            // Openings get offset points at the beams and are then offset by the layer start and
            // end offsets.
            edgesAndComponents = constants.AddOffsetPointsAtBeams(edgesAndComponents, extraBeams,
                    _data.bottomEdge, _data.topEdge);
            edgesAndComponents = constants.OffsetPolygonEdges(edgesAndComponents, _data.startOffsets, _data.endOffsets,
                wallWidth);
            // varWallWidth keeps the frame depth. Layers at positions above 2 restart from it on
            // the other side with otherFrameOffset, and platesOrder decides which side gets the
            // second frame's offset first.
            double varWallWidth = frameWidth;
            bool varNulEquals_OffsetSeams = false;
            double otherFrameOffset = (_data.platesOrder == 0) ? 0 : frameOffset;
            frameOffset = (_data.platesOrder == 0) ? frameOffset : 0;
            for (int c = 0; c < _data.plateLayers.Length; c++)
            {
                // plateLayers holds 1-based indexes into plateDimensions, with 0 marking an empty
                // position.
                int i = _data.plateLayers[c] - 1;
                if (c > 2 && !varNulEquals_OffsetSeams)
                {
                    frameWidth = varWallWidth;
                    varNulEquals_OffsetSeams = true;
                    frameOffset = otherFrameOffset;
                }
                if (_data.plateLayers[c] != 0)
                {
                    Seams seams = new Seams(_data);
                    List<Fill> fill = new List<Fill>();
                    List<double> lengths = new List<double>();
                    // Each layer starts at frameWidth plus twice frameOffset. frameWidth then
                    // grows by twice the layer thickness, so the next layer sits further out.
                    // Example: a frame of 70 and a 12.5 layer make the next start 95.
                    plateDimensions[i].GetStartPoint(_data.platesOrder, c, frameWidth + (frameOffset * 2));
                    // Plate polygons are built twice, with true and with false, and both sets are
                    // trimmed by the openings.
                    List<Polygon> PolyTmp = plateDimensions[i].GetPlatePolygonsFormShape(beamDistances[c], true, doorPolyLines, c, platePolygonList[0], fittingList, ref lengths);
                    List<Polygon> PolyTmp2 = plateDimensions[i].GetPlatePolygonsFormShape(beamDistances[c], false, doorPolyLines, c, platePolygonList[0], fittingList, ref lengths);
                    List<CriticalFlag> cr = new List<CriticalFlag>();
                    PolyTmp = plateDimensions[i].UpdatePlatePolygonsByOpening(PolyTmp, edgesAndComponents, ref cr);
                    PolyTmp2 = plateDimensions[i].UpdatePlatePolygonsByOpening(PolyTmp2, edgesAndComponents, ref cr);
                    Between.SetFlag(c, cr);

                    Assembly assemblyPlate = new Assembly();
                    if (_data.createAssembly == 2)
                    {
                        assemblyPlate = frameAssembly;
                    }
                    fill.AddRange(plateDimensions[i].CreatePlateLayer(PolyTmp, edgesAndComponents, varNulEquals_OffsetSeams, seams, platePolygonList[0], _data.endOffsets[c],
                        _data.startOffsets[c], lengths, ref assemblyPlate, false));
                    fill.AddRange(plateDimensions[i].CreatePlateLayer(PolyTmp2, edgesAndComponents, varNulEquals_OffsetSeams, seams, platePolygonList[0], _data.endOffsets[c],
                        _data.startOffsets[c], lengths, ref assemblyPlate, false));
                    // Edge fill is added only when fillEdge is not 0 and the layer is a fill
                    // layer.
                    if (_data.fillEdge != 0 && plateDimensions[i].IsLayerFill(c))
                    {
                        seams.InsertFill(maxY1, maxY2, platePolygonList, fill, varNulEquals_OffsetSeams, _data.edgeType, extraBeams, ref assemblyPlate);
                    }

                    int steelIndex = GetSteelLayerIndex(c);
                    // Create steel plates next to the plate layer
                    frameWidth += plateDimensions[i].thickness * 2;
                    // steelPlate holds 1-based plate indexes per steel slot. The steel plates use
                    // this layer's and the next layer's offsets, so the offset lists need an entry
                    // at c + 1, and CreateSteelPlates advances frameWidth by ref.
                    if (steelIndex > -1 && _data.steelPlate[steelIndex] > 0)
                    {
                        plateDimensions[_data.steelPlate[steelIndex] - 1].GetStartPoint(_data.platesOrder, c, frameWidth + (frameOffset * 2));
                        double offsetTmp1 = wallWidth - _data.endOffsets[c],
                            offsetTmp2 = wallWidth - _data.endOffsets[c + 1];
                        List<Polygon> polyCombined = new List<Polygon>();
                        polyCombined.AddRange(PolyTmp);
                        polyCombined.AddRange(PolyTmp2);
                        SteelPlates steelPlate = new SteelPlates(_data.steelPlate,
                                _data.steelPlateOffsetStart, _data.steelPlateOffsetEnd,
                                _data.steelPlateOverlapHorizontal,
                                _data.steelPlateOverlapVertical, _data.steelPlateSizeType, _data.verticalProfileOverlap,
                                _data.startOffsets[c], _data.startOffsets[c + 1], offsetTmp1, offsetTmp2, _data.overlapMove);
                        steelPlate.CreateSteelPlates(ref frameWidth, ref assemblyPlate, polyCombined,
                                plateDimensions, steelIndex, platePolygonList[0], edgesAndComponents, _data.steelLayerStartNo, _data.steelLayerPrefix,
                                _data.steelLayerAssName, multiColumnXlocation);

                    }
                    // Layer numbering and names are set only when the layer has its own assembly.
                    if (_data.createAssembly != 2)
                    {
                        assemblyPlate.AssemblyNumber.StartNumber = _data.layerStartNo[c];
                        assemblyPlate.AssemblyNumber.Prefix = _data.layerPrefix[c];
                        assemblyPlate.Name = _data.layerAssemblyName[c];
                    }
                    assemblyPlate.Modify();
                    // Only createAssembly 1 collects the layer assemblies for CreatePart.
                    if (_data.createAssembly == 1)
                    {
                        profileAssembly.Add(assemblyPlate);
                    }
                }
            }
            // The wall assembly is built only when assemblies are enabled.
            if (_data.createAssembly != 0)
            {
                CreatePart(frameAssembly, profileAssembly, mainAssembly);
            }
        }
    }
}
