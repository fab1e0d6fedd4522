/*
 * Turns the wall's frame line segments into Tekla beams. GetFrameBeamData classifies each segment
 * with GetBeamNumber, which sets the profile index, beam type, plane and end plays. It then adds
 * window profiles and splits over-long top and bottom profiles. Each beam is linked to the beams
 * at its ends with getStartOfTheBeam and inserted by checkCollideSolid; CreateHoles adds a paired
 * second profile and GetExtraFrame adds middle-line beams. CreateFittings later cuts crossing
 * beams against each other, and CreateDoubleFrame copies the frame along Z. FrameBeam objects and
 * the input LineSegments are changed in place throughout: ends are trimmed, neighbour indexes are
 * stored, and the inserted Beam is kept on its FrameBeam.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures;
using pelnovel;
using static pelnovel.Intersect;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;
using TeklaSolid = Tekla.Structures.Model.Solid;

namespace CyreNex
{
    public partial class PlasterWall
    {
        /// <summary>
        /// Gets the data for all beams in the frame
        /// </summary>
        private List<FrameBeam> GetFrameBeamData(List<LineSegment> lineSegments, List<LineSegment> doorPolygon, List<FrameProfile> frameProfileData,
            List<List<LineSegment>> windowDetail, List<LineSegment> verticalDetailAll, List<List<LineSegment>> windowPolygon,
            ref double middleOffset, ref Assembly frameAssembly, List<LineSegment> doorDetails, List<LineSegment> windowLines,
            ref List<double> xList, List<Polygon> widthPolyLine, Polygon mainPolygon, List<LineSegment> extraAdditional)
        {
            // topAndBottomProfile and topAndBottomProfilePosition grow together, so entry k of the
            // first is a main beam and entry k of the second is its second profile;
            // GetSecondProfileIndex finds k in the first list and CreateHoles reads the second.
            List<FrameBeam> topAndBottomProfile = new List<FrameBeam>();
            List<FrameBeam> topAndBottomProfilePosition = new List<FrameBeam>();
            // sideProfile holds one FrameBeam per usable segment plus the window profiles, and is
            // the list that gets split, linked, inserted and returned.
            List<FrameBeam> sideProfile = new List<FrameBeam>();
            // Collects the vertical FrameBeams; SplitLongProfiles sorts it by X and reads the stud
            // positions from it.
            List<FrameBeam> sideProfilePosition = new List<FrameBeam>();
            // Gathers the inserted beams that are not horizontal or door profiles, for
            // GetExtraFrame to trim middle lines at their faces.
            List<Beam> mainBeams = new List<Beam>();
            for (int i = 0; i < lineSegments.Count; i++)
            {
                // Zero-length segments are skipped, so they produce no FrameBeam.
                if (lineSegments[i].Point1 != lineSegments[i].Point2)
                {
                    Position.PlaneEnum plane = Position.PlaneEnum.RIGHT;
                    Constants.BeamType type = Constants.BeamType.otherProfile;
                    double startOffset = 0;
                    double diagOffset = 0;
                    int profileIndex2;
                    // GetBeamNumber picks the profile indexes, type, plane and end plays, and also
                    // shortens lineSegments[i] itself by those plays, so both FrameBeams below are
                    // built on the trimmed segment. A negative index means the segment gets no
                    // beam; profileIndex2 is assigned from the settings only in the outer-edge
                    // branch.
                    int profileIndex1 = GetBeamNumber(lineSegments[i], windowDetail, verticalDetailAll, doorPolygon, ref plane, windowPolygon,
                        ref type, ref startOffset, ref diagOffset, lineSegments, out profileIndex2, doorDetails, windowLines, ref xList);
                    if (profileIndex1 >= 0)
                    {
                        // The plays are stored in the FrameBeam as well; getStartOfTheBeam adds
                        // them back to find the beam each end touched before trimming.
                        FrameBeam aux = new FrameBeam(frameProfileData[profileIndex1], lineSegments[i], type, plane,
                            startOffset, diagOffset, true);
                        sideProfile.Add(aux);
                        if (profileIndex2 >= 0)
                        {
                            topAndBottomProfile.Add(aux);
                            // The second profile shares the trimmed segment but uses the LEFT
                            // plane, while its main beam has the RIGHT plane set in the outer-edge
                            // branch of GetBeamNumber.
                            plane = Position.PlaneEnum.LEFT;
                            topAndBottomProfilePosition.Add(new FrameBeam(frameProfileData[profileIndex2], lineSegments[i], type, plane, startOffset, diagOffset, true));
                        }
                    }
                    // A segment whose end X values match counts as vertical, and the most recently
                    // added FrameBeam is recorded once in sideProfilePosition.
                    if (Compare.ZR(lineSegments[i].Point1.X - lineSegments[i].Point2.X)
                        && !sideProfilePosition.Contains(sideProfile[sideProfile.Count - 1]))
                    {
                        sideProfilePosition.Add(sideProfile[sideProfile.Count - 1]);
                    }
                }
            }
            // Window edges are appended after the wall segments, so they take part in splitting,
            // linking and insertion like the other beams, and exactly vertical ones join
            // sideProfilePosition.
            AddWindowProfiles(windowPolygon, frameProfileData, ref sideProfilePosition, ref sideProfile);
            // With doorCorner set to 1, the horizontal door lines are stretched to the nearest
            // vertical detail lines, inset by half of varTmp[1] from the vertical profile's
            // catalog data. This runs after the FrameBeams were built, and it changes the door
            // lines that GetExtraFrame receives.
            if (_data.doorCorner == 1)
            {
                List<double> varTmp = GetCatalogProfileData(_data.beamProfile[_data.verticalProfile]);
                doorPolygon = ExtendDoorProfile(doorPolygon, verticalDetailAll, varTmp[1]);
            }
            // windowCorner 1 does the same for the lines of each window.
            if (_data.windowCorner == 1)
            {
                List<double> varTmp = GetCatalogProfileData(_data.beamProfile[_data.verticalProfile]);
                for (int i = 0; i < windowPolygon.Count; i++)
                {
                    windowPolygon[i] = ExtendDoorProfile(windowPolygon[i], verticalDetailAll, varTmp[1]);
                }
            }
            // xList now holds each stud X recorded by GetBeamNumber, without exact duplicates; it
            // is sorted ascending and reaches the steel plate code through the caller.
            xList.Sort(compareFun2);
            // Top and bottom profiles longer than the set maximum are replaced by pieces, plus
            // optional joining extra beams, before linking, so each piece is linked and inserted
            // on its own.
            sideProfile = SplitLongProfiles(sideProfile, sideProfilePosition);
            for (int index = 0; index < sideProfile.Count; index++)
            {
                // The neighbours at both ends are looked up in the same list. getStartOfTheBeam
                // may shorten this beam at the end where it finds a neighbour, so it has to run
                // before insertion. When nothing matches, it returns a new FrameBeam that is not
                // in the list.
                FrameBeam on1 = getStartOfTheBeam(sideProfile, sideProfile[index],
                    sideProfile[index].startPoint);
                FrameBeam on2 = getStartOfTheBeam(sideProfile, sideProfile[index],
                    sideProfile[index].endPoint);
                // The neighbour indexes are stored for CreateFittings, which uses them to skip
                // pairs already joined end to end. They index sideProfile as it is now, and the
                // later AddRange calls only append, so the indexes stay valid.
                sideProfile[index].beamOnStart = sideProfile.IndexOf(on1);
                sideProfile[index].beamOnEnd = sideProfile.IndexOf(on2);
                // checkCollideSolid inserts the beam with end fittings toward on1 and on2 when
                // checkBeamCanBeCreated allows it. It stores the beam in FrameBeam.beam and raises
                // middleOffset to the tallest solid Z extent seen so far.
                Beam tmpBeam = checkCollideSolid(sideProfile[index], on1, on2, ref middleOffset, ref frameAssembly, widthPolyLine, mainPolygon, false);
                // A beam that was not created is swapped for a new FrameBeam rather than removed,
                // so no other beam's stored neighbour index shifts.
                if (sideProfile[index].beam == null)
                {
                    sideProfile[index] = new FrameBeam();
                }
                // index2 locates the paired second profile, also for split top and bottom pieces
                // whose original is no longer in sideProfile.
                int index2 = GetSecondProfileIndex(topAndBottomProfile, sideProfile[index]);
                if (index2 >= 0)
                {
                    // CreateHoles inserts the second profile, first cut to the ends of tmpBeam's
                    // fitted solid and then fitted toward the same neighbours. Split pieces of one
                    // profile share the same second-profile FrameBeam, whose ends are overwritten
                    // on every call.
                    CreateHoles(tmpBeam, topAndBottomProfilePosition[index2], on1, on2, ref frameAssembly);
                }
                // Horizontal, window-horizontal and door profiles are left out of mainBeams; every
                // other type goes in, including the extraBeam joints made by splitting.
                if (!((sideProfile[index].beamType == Constants.BeamType.innerHorizontalProfile) ||
                    (sideProfile[index].beamType == Constants.BeamType.topProfile) ||
                    (sideProfile[index].beamType == Constants.BeamType.bottomProfile) ||
                    (sideProfile[index].beamType == Constants.BeamType.windowProfileHorizontal) ||
                    (sideProfile[index].beamType == Constants.BeamType.doorProfile)))
                {
                    mainBeams.Add(tmpBeam);
                }

            }
            // Extra middle lines are built only when the caller passed any; they are linked
            // against sideProfile and appended after all index lookups.
            if (extraAdditional.Count > 0)
            {
                List<FrameBeam> extraTmp = GetExtraFrame(mainBeams, extraAdditional, frameProfileData, lineSegments, doorPolygon,
                    windowPolygon, widthPolyLine, mainPolygon, ref frameAssembly, sideProfile);
                sideProfile.AddRange(extraTmp);
            }
            // Second profiles come last in the returned list, after the middle lines.
            sideProfile.AddRange(topAndBottomProfilePosition);
            return sideProfile;
        }

        private int GetSecondProfileIndex(List<FrameBeam> profiles, FrameBeam frameBeam)
        {
            // A beam found directly, a beam that was never created, and any type other than top or
            // bottom profile all return the IndexOf result, which is -1 when the beam is not in
            // the list.
            int index = profiles.IndexOf(frameBeam);
            if (index >= 0 || frameBeam.beam == null ||
                (frameBeam.beamType != Constants.BeamType.topProfile && frameBeam.beamType != Constants.BeamType.bottomProfile))
            {
                return index;
            }
            // A split piece is matched to the first original of the same type and plane whose
            // segment contains the piece's midpoint. Example: an original from X 0 to 6000 split
            // at 3000 gives midpoints 1500 and 4500, both on the original, so both pieces map to
            // its second profile.
            Point middle = Geo.GetCenterPoint3D(frameBeam.startPoint, frameBeam.endPoint);
            for (int i = 0; i < profiles.Count; i++)
            {
                if (profiles[i].beamType == frameBeam.beamType && profiles[i].plane == frameBeam.plane &&
                    Compare.ZR(Distance.PointToLineSegment(middle, new LineSegment(profiles[i].startPoint, profiles[i].endPoint))))
                {
                    return i;
                }
            }
            return -1;
        }

        public List<LineSegment> ExtendDoorProfile(List<LineSegment> doors, List<LineSegment> matrix, double verticalProfileThickness)
        {
            // Only lines without a Y change are touched, and they are changed in place, so the
            // caller's list and the returned list hold the same modified segments.
            for (int i = 0; i < doors.Count; i++)
            {
                Vector tmpVec = new Vector(doors[i].Point2 - doors[i].Point1);
                if (Compare.ZR(tmpVec.Y))
                {
                    double startDist = 0;
                    double endDist = 0;
                    // checkForExtrusion finds, for each door end, the closest grid line X among
                    // the grid lines lying outside the door span.
                    bool returnVa = checkForExtrusion(doors[i], matrix, ref startDist, ref endDist);
                    // Nothing changes when no such grid line exists, or when both ends resolve to
                    // the same X.
                    if ((returnVa) && Compare.NE(endDist, startDist))
                    {
                        // For a line running toward +X, Point1 moves half a thickness inside its
                        // grid line and Point2 half a thickness inside its own. Example: door 1000
                        // to 2000, grid lines at 900 and 2100 and thickness 45 give 922.5 to
                        // 2077.5.
                        if (Compare.GT(tmpVec.X, 0))
                        {
                            doors[i].Point1.X = startDist + (verticalProfileThickness / 2);
                            doors[i].Point2.X = endDist - (verticalProfileThickness / 2);
                        }
                        else
                        {
                            doors[i].Point2.X = endDist + (verticalProfileThickness / 2);
                            doors[i].Point1.X = startDist - (verticalProfileThickness / 2);
                        }

                    }
                }
            }
            return doors;
        }

        private bool checkForExtrusion(LineSegment door, List<LineSegment> GridLines, ref double val1, ref double val2)
        {
            // Only each grid line's Point1.X is read. startX and startMax keep the smallest
            // distances found so far to door.Point1 and door.Point2. val1 and val2 are left
            // unchanged, and the result is false, when no grid line lies outside the span.
            double startX = double.MaxValue;
            double startMax = double.MaxValue;
            bool available = false;
            foreach (LineSegment l in GridLines)
            {
                if (!Constants.IsBetween(l.Point1.X, door.Point1.X, door.Point2.X))
                {
                    if (Compare.LT(Math.Abs(l.Point1.X - door.Point1.X), startX))
                    {
                        startX = Math.Abs(l.Point1.X - door.Point1.X);
                        val1 = l.Point1.X;
                        available = true;
                    }
                    if (Compare.LT(Math.Abs(l.Point1.X - door.Point2.X), startMax))
                    {
                        startMax = Math.Abs(l.Point1.X - door.Point2.X);
                        val2 = l.Point1.X;
                    }
                }
            }
            return available;
        }

        /**
         * Creates frame fittings 
         * */
        private void CreateFittings(List<FrameBeam> profiles)
        {
            // Each pair (i, j) with i < j is tested once. A pair is cut only when the beams are
            // not parallel, their solids' bounding boxes overlap, and neither is the stored end
            // neighbour of the other, because end joints already got fittings when the beams were
            // inserted.
            for (int i = 0; i < profiles.Count; i++)
            {
                TeklaSolid plankOne = profiles[i].beam.GetSolid();
                // A beam whose solid cannot be read is skipped as the first member of a pair.
                if (plankOne == null) { continue; }
                AABB aabb1 = new AABB(plankOne.MinimumPoint, plankOne.MaximumPoint);
                // A -1 neighbour index is replaced by the beam's own index, so
                // profiles[beamOnStart] stays in range and only compares against the beam itself.
                // CreateDoubleFrame relies on these indexes being valid afterwards.
                if (profiles[i].beamOnStart == -1)
                {
                    profiles[i].beamOnStart = profiles.IndexOf(profiles[i]);
                }
                if (profiles[i].beamOnEnd == -1)
                {
                    profiles[i].beamOnEnd = profiles.IndexOf(profiles[i]);
                }
                for (int j = i + 1; j < profiles.Count; j++)
                {
                    if (profiles[j].beamOnStart == -1)
                    {
                        profiles[j].beamOnStart = profiles.IndexOf(profiles[j]);
                    }
                    if (profiles[j].beamOnEnd == -1)
                    {
                        profiles[j].beamOnEnd = profiles.IndexOf(profiles[j]);
                    }
                    if (Parallel.LineSegmentToLineSegment(
                    new LineSegment(profiles[i].startPoint, profiles[i].endPoint), new
                    LineSegment(profiles[j].startPoint, profiles[j].endPoint)) == false)
                    {
                        TeklaSolid plankTwo1 = profiles[j].beam.GetSolid();
                        if (plankTwo1 != null)
                        {
                            AABB aabb2 = new AABB(plankTwo1.MinimumPoint,
                            plankTwo1.MaximumPoint);
                            if (aabb1.Collide(aabb2) &&
                                profiles[profiles[i].beamOnStart] != profiles[j] &&
                                profiles[profiles[i].beamOnEnd] != profiles[j] &&
                                profiles[profiles[j].beamOnStart] != profiles[i] &&
                                profiles[profiles[j].beamOnEnd] != profiles[i])
                            {
                                List<double> proTmp = new List<double>();
                                // When one beam is an inner stud or inner horizontal and the other
                                // is not an extra beam, the inner one is cut by
                                // cutCollisionWithSpace along the other beam's axis, with index 2
                                // of the other profile's data as the spacing. The branch where i
                                // is the inner beam is checked first, so it applies when both are
                                // inner profiles.
                                if ((profiles[i].beamType == Constants.BeamType.innerVerticalProfile ||
                                profiles[i].beamType ==
                                Constants.BeamType.innerHorizontalProfile) &&
                                (profiles[j].beamType !=
                                Constants.BeamType.extraBeam))
                                {
                                    proTmp =
                                    GetProfileData(profiles[j].profileData.beamProfile);
                                    // Cut the path 
                                    cutCollisionWithSpace(profiles[i].beam,
                                    profiles[j].startPoint, profiles[j].endPoint, proTmp[2]);
                                }
                                else if ((profiles[j].beamType ==
                                Constants.BeamType.innerVerticalProfile ||
                                profiles[j].beamType ==
                                Constants.BeamType.innerHorizontalProfile) &&
                                (profiles[i].beamType !=
                                Constants.BeamType.extraBeam))
                                {
                                    proTmp =
                                    GetProfileData(profiles[i].profileData.beamProfile);
                                    // Cut the path 
                                    cutCollisionWithSpace(profiles[j].beam,
                                    profiles[i].startPoint, profiles[i].endPoint, proTmp[2]);
                                }
                                else if (profiles[i].beamType ==
                                Constants.BeamType.extraBeam && (profiles[j].beamType !=
                                Constants.BeamType.bottomProfile) &&
                                (profiles[j].beamType !=
                                Constants.BeamType.topProfile))
                                {
                                    if (Compare.GT(Math.Abs(plankOne.MaximumPoint.X -
                                    plankTwo1.MaximumPoint.X), Math.Abs(plankOne.MinimumPoint.X - plankTwo1.MinimumPoint.X)))
                                    {
                                        Vector newVector = new Vector(0, 0, 1000);
                                        cutCollisionWithSurface(profiles[i].beam,
                                        plankTwo1.MaximumPoint, newVector);
                                    }
                                    else
                                    {
                                        Vector newVector = new Vector(0, 0, -1000);
                                        cutCollisionWithSurface(profiles[i].beam,
                                        plankTwo1.MinimumPoint, newVector);
                                    }

                                }
                                else if (profiles[j].beamType ==
                                Constants.BeamType.extraBeam && (profiles[i].beamType !=
                                Constants.BeamType.bottomProfile) &&
                                (profiles[i].beamType !=
                                Constants.BeamType.topProfile))
                                {
                                    if (Compare.GT(Math.Abs(plankTwo1.MaximumPoint.X -
                                    plankOne.MaximumPoint.X), Math.Abs(plankTwo1.MinimumPoint.X - plankOne.MinimumPoint.X)))
                                    {
                                        Vector newVector = new Vector(0, 0, 1000);
                                        cutCollisionWithSurface(profiles[j].beam,
                                        plankOne.MaximumPoint, newVector);
                                    }
                                    else
                                    {
                                        Vector newVector = new Vector(0, 0, -1000);
                                        cutCollisionWithSurface(profiles[j].beam,
                                        plankOne.MinimumPoint, newVector);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a Tekla fitting to fitBeam on the plane through pointIn spanned by vectIn and the
        /// global Y axis; with the Z vectors that CreateFittings passes, that plane has constant X.
        /// </summary>
        private void cutCollisionWithSurface(Tekla.Structures.Model.Beam fitBeam,
            Point pointIn, Vector vectIn)
        {
            Tekla.Structures.Model.Fitting fit = new Tekla.Structures.Model.Fitting();
            fit.Plane = new Tekla.Structures.Model.Plane();
            fit.Plane.Origin = pointIn;
            fit.Plane.AxisX = vectIn;
            fit.Plane.AxisY = new Vector(0, 1000, 0);
            fit.Father = fitBeam;
            fit.Insert();
        }

        /// <summary>
        /// Cuts cutBeam with a plane running along the crossing segment, with its Y axis along Z.
        /// The plane is moved away from the segment by distance along the vector that
        /// Geo.GetNormalVectorInPlane builds from the crossing direction and the vector to
        /// cutBeam's start point.
        /// </summary>
        private void cutCollisionWithSpace(Beam cutBeam, Point startPoint, Point endPoint, double distance)
        {
            Vector normal = Geo.GetNormalVectorInPlane(new Vector(startPoint - endPoint), new Vector(startPoint - cutBeam.StartPoint));
            normal.Normalize(distance);
            Vector beamVector = new Vector(cutBeam.EndPoint - cutBeam.StartPoint);
            double angle = beamVector.GetAngleBetween(new Vector(endPoint - startPoint));
            // No cut is made when the angle between the axes is a right angle or zero.
            if (Compare.NE(angle, Math.PI / 2) && Compare.NZ(angle))
            {
                CutPlane cut = new CutPlane();
                cut.Plane = new Tekla.Structures.Model.Plane();
                cut.Plane.Origin = startPoint - normal;
                cut.Plane.AxisX = new Vector(startPoint - endPoint).GetNormal();
                cut.Plane.AxisY = new Vector(0, 0, 1000);
                cut.Father = cutBeam;
                cut.Insert();
            }
        }

        /// <summary>
        /// Builds the second frame by copying each beam along Z by shiftBeam and inserting the copy
        /// with end fittings toward the copies at the same neighbour indexes. middleOffset is
        /// overwritten with the shift and then raised further by checkCollideSolid, and the caller
        /// reuses the result as the frame offset.
        /// </summary>
        private List<FrameBeam> CreateDoubleFrame(ref double middleOffset, ref Assembly newAssembly,
            List<FrameBeam> extraBeams, List<Polygon> extraBeamsArea, Polygon polyIn)
        {
            double shiftBeam = 0;
            // frameType 1 or 3 shifts by middleOffset plus doubleFrameWidth, and 2 or 4 by
            // doubleFrameWidth minus middleOffset; other types keep a shift of 0. Example: a
            // tallest beam of 70 and a width of 200 give 270 or 130.
            if (_data.frameType == 1 || _data.frameType == 3)
            {
                shiftBeam = middleOffset + _data.doubleFrameWidth;
                middleOffset = shiftBeam;
            }
            else if (_data.frameType == 2 || _data.frameType == 4)
            {
                shiftBeam = _data.doubleFrameWidth - middleOffset;
                middleOffset = shiftBeam;
            }
            Vector moveVec = new Vector(0, 0, shiftBeam);
            List<FrameBeam> doubleFrame = new List<FrameBeam>();
            List<int> startIndexes = new List<int>();
            List<int> endIndexes = new List<int>();
            // One copy per entry keeps the doubleFrame indexes equal to the extraBeams indexes, so
            // the stored neighbour indexes also work on the copies.
            for (int i = 0; i < extraBeams.Count; i++)
            {
                startIndexes.Add(extraBeams[i].beamOnStart);
                endIndexes.Add(extraBeams[i].beamOnEnd);
                LineSegment line = new LineSegment(extraBeams[i].startPoint + moveVec, extraBeams[i].endPoint + moveVec);
                doubleFrame.Add(new FrameBeam(extraBeams[i].profileData, line, extraBeams[i].beamType, extraBeams[i].plane, 0, 0, false));
            }
            // Every neighbour index must be in range here; CreateWall calls CreateFittings on
            // extraBeams first, which turns each -1 into the beam's own index.
            for (int i = 0; i < doubleFrame.Count; i++)
            {
                int startIndex = startIndexes[i];
                int endIndex = endIndexes[i];
                doubleFrame[i].beamOnStart = startIndexes[i];
                doubleFrame[i].beamOnEnd = endIndexes[i];
                // forceCreate is false, so middle-line copies are skipped when no middle-line
                // profile is set, as in the first frame.
                checkCollideSolid(doubleFrame[i], doubleFrame[startIndex], doubleFrame[endIndex], ref middleOffset, ref newAssembly,
                    extraBeamsArea, polyIn, false);
            }
            return extraBeams;
        }

        /// <summary>
        /// Creates the additional middle line profiles between the main beams
        /// </summary>
        private List<FrameBeam> GetExtraFrame(List<Beam> mainBeams, List<LineSegment> extraAdditional, List<FrameProfile> frameProfileData,
            List<LineSegment> lineSegments, List<LineSegment> doorLines, List<List<LineSegment>> windowLines, List<Polygon> extraBeamsArea,
            Polygon polyIn, ref Assembly newAssembly, List<FrameBeam> frameBeams)
        {
            List<FrameBeam> extraFrame = new List<FrameBeam>();
            List<List<LineSegment>> segmentsList = new List<List<LineSegment>>();
            segmentsList.Add(extraAdditional);
            // Both lists are sorted by X. mainBeams is sorted so its first and last entries are
            // the outermost beams. extraAdditional is sorted because its first and last lines mark
            // the sequence ends, which getingVectorPoints gives startMidPlay and endMidPlay.
            mainBeams.Sort(sortBeam);
            extraAdditional.Sort(sortLineSegment);
            foreach (LineSegment iLine in extraAdditional)
            {
                Vector iVectorTmp = new Vector(iLine.Point2 - iLine.Point1);
                for (int i = 0; i < mainBeams.Count; i++)
                {
                    LineSegment beamLine = new LineSegment(mainBeams[i].StartPoint, mainBeams[i].EndPoint);
                    double tmp1 = Distance.PointToLineSegment(iLine.Point1, beamLine);
                    double tmp2 = Distance.PointToLineSegment(iLine.Point2, beamLine);
                    List<double> metList = GetCatalogProfileData(mainBeams[i].Profile.ProfileString);
                    // A middle line ending on the first or last beam is moved by index 2 of that
                    // beam's catalog data, and on any other beam by half of index 1.
                    if (i == 0 || i == mainBeams.Count - 1)
                    {
                        iVectorTmp.Normalize(metList[2]);
                    }
                    else
                    {
                        iVectorTmp.Normalize(metList[1] / 2);
                    }
                    // Point1 is moved forward when it lies on the beam; otherwise Point2 is moved
                    // back when it does. Example: a line ending at X 1200 on an inner stud whose
                    // index 1 is 45 ends at 1177.5.
                    if (Compare.ZR(tmp1))
                    {
                        if (i == 0 || i == mainBeams.Count - 1)
                        {
                            iLine.Point1 += iVectorTmp;
                        }
                        else
                        {
                            iLine.Point1 += iVectorTmp;
                        }
                    }
                    else if (Compare.ZR(tmp2))
                    {
                        iLine.Point2 -= iVectorTmp;
                    }
                }
                double startTmp = 0;
                double endTmp = 0;
                double wallWidthTmp = 0;
                // getingVectorPoints sets the plays for both ends, and the line is then shortened
                // by them. Example: plays 5 and 10 turn 0 to 1000 into 5 to 990.
                getingVectorPoints(iLine, segmentsList, windowLines, ref startTmp, ref endTmp, doorLines, lineSegments);
                Vector ver1 = new Vector(iLine.Point2 - iLine.Point1);
                Vector tem2 = new Vector(ver1);
                ver1.Normalize(startTmp);
                tem2.Normalize(endTmp);
                iLine.Point1 = new Point(iLine.Point1 + ver1);
                iLine.Point2 = new Point(iLine.Point2 - tem2);
                // Every middle line gets the additional middle line profile, the MIDDLE plane and
                // the innerHorizontalProfile type, so getStartOfTheBeam and checkBeamCanBeCreated
                // treat it as an inner horizontal.
                FrameBeam temp1 = new FrameBeam(frameProfileData[_data.additionalMiddleLineProfile], iLine,
                    Constants.BeamType.innerHorizontalProfile, Position.PlaneEnum.MIDDLE,
                    startTmp, endTmp, true);
                extraFrame.Add(temp1);
                FrameBeam on2 = new FrameBeam();
                FrameBeam on3 = new FrameBeam();
                // Neighbours are looked up only for middle line type 1; otherwise both ends get
                // new FrameBeams that belong to no list.
                if (_data.additionalMiddleLineType == 1)
                {
                    on2 = getStartOfTheBeam(frameBeams, temp1, temp1.startPoint);
                    on3 = getStartOfTheBeam(frameBeams, temp1, temp1.endPoint);
                }
                // forceCreate is true, so these beams are inserted even when midLineProfile is -1;
                // wallWidthTmp only takes the solid height and is not used further.
                checkCollideSolid(temp1, on2, on3, ref wallWidthTmp, ref newAssembly,
                    extraBeamsArea, polyIn, true);
            }
            return extraFrame;
        }

        /// <summary>
        /// Adds the window profiles to the frame beams
        /// </summary>
        private void AddWindowProfiles(List<List<LineSegment>> windowLines, List<FrameProfile> frameProfileData,
            ref List<FrameBeam> verticalProfiles, ref List<FrameBeam> frameBeams)
        {
            foreach (List<LineSegment> window in windowLines)
            {
                for (int i = 0; i < window.Count; i++)
                {
                    // Each edge starts with the horizontal window profile.
                    int profileIndex = 0;
                    if (window[i].Point1 != window[i].Point2)
                    {
                        Vector startVec = new Vector(window[i].Point2 - window[i].Point1);
                        Vector endVec = new Vector(startVec);
                        Constants.BeamType type = Constants.BeamType.otherProfile;
                        double startPlay = 0;
                        double endPlay = 0;
                        profileIndex = _data.winHorProfile;
                        // Mostly vertical edges are shortened by the stud plays. Only exactly
                        // vertical ones switch to winVerProfile and the windowProfile type;
                        // slanted ones keep the horizontal profile and otherProfile.
                        if (Compare.GT(Math.Abs(startVec.Y), Math.Abs(startVec.X)))
                        {
                            if (Compare.ZR(startVec.X))
                            {
                                profileIndex = _data.winVerProfile;
                                type = Constants.BeamType.windowProfile;
                            }
                            // The bottom play goes to the lower end whichever way the edge runs.
                            // Example: an edge from Y 0 up to 2000 with bottom play 10 and top
                            // play 5 becomes 10 to 1995.
                            if (Compare.GT(startVec.Y, 0))
                            {
                                startPlay = _data.studBottomPlay;
                                endPlay = _data.studTopPlay;
                            }
                            else
                            {
                                startPlay = _data.studTopPlay;
                                endPlay = _data.studBottomPlay;
                            }
                            startVec.Normalize(startPlay);
                            endVec.Normalize(endPlay);
                            // The window segment is shortened in place, so the caller's window
                            // lists change too; GetFrameBeamData later passes those lists to
                            // ExtendDoorProfile and GetExtraFrame.
                            window[i].Point1 += startVec;
                            window[i].Point2 -= endVec;
                        }
                        else
                        {
                            // Mostly horizontal edges keep their full length and zero plays.
                            type = Constants.BeamType.windowProfileHorizontal;
                        }
                        frameBeams.Add(new FrameBeam(frameProfileData[profileIndex], window[i], type, Position.PlaneEnum.RIGHT, startPlay, endPlay, true));
                        // Vertical edges are also registered as vertical profiles, for use when
                        // placing splits.
                        if (Compare.ZR(startVec.X))
                        {
                            verticalProfiles.Add(frameBeams[frameBeams.Count - 1]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates the second profile next to the given beam
        /// </summary>
        private void CreateHoles(Beam mainBeam, FrameBeam secondProfile, FrameBeam startBeam, FrameBeam endBeam, ref Assembly newAssembly)
        {
            Beam beam = new Beam();
            // A zero-length second profile is skipped.
            if (secondProfile.startPoint != secondProfile.endPoint)
            {
                // The second profile's ends are first taken from mainBeam's fitted solid, so it
                // spans the length the main beam has after its end fittings.
                UpdateProfileEndsFromSolid(secondProfile, mainBeam);
                beam = new Beam(secondProfile.startPoint, secondProfile.endPoint);
                beam.Profile.ProfileString = secondProfile.profileData.beamProfile;
                beam.Class = secondProfile.profileData.beamClass;
                beam.Material.MaterialString = secondProfile.profileData.beamMaterial;
                beam.Position.Depth = Position.DepthEnum.MIDDLE;
                beam.Position.Plane = secondProfile.plane;
                beam.Position.Rotation = secondProfile.profileData.beamRotation;
                beam.Name = secondProfile.profileData.beamName;
                beam.PartNumber.StartNumber = secondProfile.profileData.beamStartNumber;
                beam.PartNumber.Prefix = secondProfile.profileData.beamPrefix;
                beam.Finish = secondProfile.profileData.beamFinish;
                // Insert comes before the user properties and end fittings because both act on an
                // existing part; Modify then applies the fittings.
                beam.Insert();
                beam.SetUserProperty("COMMENT", secondProfile.profileData.beamComment);
                beam.SetUserProperty("ZONE", secondProfile.profileData.beamZone);
                createEndFitting(beam, startBeam, secondProfile, beam.StartPoint);
                createEndFitting(beam, endBeam, secondProfile, beam.EndPoint);
                beam.Modify();
                // The beam's own assembly is deleted, and the beam is added to newAssembly only
                // when createAssembly is not 0.
                beam.GetAssembly().Delete();
                if (_data.createAssembly != 0)
                {
                    newAssembly.Add(beam);
                    newAssembly.Modify();
                }
            }
        }

        /// <summary>
        /// Sets the end points of the profile from the section of the beam solid
        /// </summary>
        private void UpdateProfileEndsFromSolid(FrameBeam profile, Beam beam)
        {
            PlaneSolidIntersect intersect = new PlaneSolidIntersect(_model);
            // The section is taken on the FITTED solid, so the fittings already on the beam decide
            // where the ends are.
            List<List<Point>> sections = intersect.PlaneIntersectList(beam, new Point(50000, 0, 0), beam.StartPoint, beam.EndPoint,
                TeklaSolid.SolidCreationTypeEnum.FITTED);
            // With no section points, both ends stay default Points.
            Point startPoint = new Point();
            Point endPoint = new Point();
            foreach (List<Point> points in sections)
            {
                double startDistance = double.MaxValue;
                double endDistance = double.MaxValue;
                bool startFound = false;
                bool endFound = false;
                // Within a section, a point matching a beam end fixes that end; otherwise the
                // nearest point to each end is kept. Each section resets the distances, so a later
                // non-empty section overrides an earlier one.
                foreach (Point point in points)
                {
                    if (Constants.ArePointsSame(point, beam.StartPoint))
                    {
                        startFound = true;
                        startPoint = beam.StartPoint;
                    }
                    if (Constants.ArePointsSame(point, beam.EndPoint))
                    {
                        endFound = true;
                        endPoint = beam.EndPoint;
                    }
                    double distance = Distance.PointToPoint(point, beam.StartPoint);
                    if (Compare.LT(distance, startDistance) && !startFound)
                    {
                        startDistance = distance;
                        startPoint = point;
                    }
                    distance = Distance.PointToPoint(point, beam.EndPoint);
                    if (Compare.LT(distance, endDistance) && !endFound)
                    {
                        endDistance = distance;
                        endPoint = point;
                    }
                }
            }
            profile.startPoint = new Point(startPoint);
            profile.endPoint = new Point(endPoint);
        }

        /// <summary>
        /// Splits top and bottom profiles which are longer than the maximum length
        /// </summary>
        private List<FrameBeam> SplitLongProfiles(List<FrameBeam> frameBeams, List<FrameBeam> verticalProfiles)
        {
            double maxLength = _data.topBottMaxLen;
            List<FrameBeam> splitBeams = new List<FrameBeam>();
            // verticalProfiles is sorted by X because GetNeighbourStudRange walks neighbouring
            // pairs.
            verticalProfiles.Sort(sortFrameBeam);
            for (int i = 0; i < frameBeams.Count; i++)
            {
                if (frameBeams[i].beamType == Constants.BeamType.bottomProfile || frameBeams[i].beamType == Constants.BeamType.topProfile)
                {
                    double length = Distance.PointToPoint(frameBeams[i].startPoint, frameBeams[i].endPoint);
                    if (Compare.GT(length, maxLength))
                    {
                        // count is the number of pieces of at most maxLength. Example: 7000 with a
                        // maximum of 3000 gives 3. With beamJoin 2 one more piece is allowed,
                        // since each overlap moves the next start back.
                        int count = (int)Math.Ceiling(length / maxLength);
                        Vector direction = new Vector(frameBeams[i].endPoint - frameBeams[i].startPoint);
                        direction.Normalize(maxLength);
                        Point startPoint = frameBeams[i].startPoint;
                        if (_data.beamJoin == 2)
                        {
                            count++;
                        }
                        // Each pass makes one piece from startPoint toward the end, at most
                        // maxLength long.
                        for (int j = 0; j < count; j++)
                        {
                            Point endPoint = new Point(startPoint + direction);
                            bool isLast = false;
                            // The piece that reaches the beam's end point, or the last allowed
                            // piece, is set to end there and ends the loop.
                            if (j == count - 1 || Compare.ZR(Distance.PointToLineSegment(frameBeams[i].endPoint, new LineSegment(endPoint, startPoint))))
                            {
                                endPoint = frameBeams[i].endPoint;
                                isLast = true;
                            }
                            // Every piece that is not the last is exactly maxLength long here.
                            // With splitPosition 1 its end always moves to the middle of the stud
                            // gap around the split; with splitPosition 2 it moves only when the
                            // split point lies on a stud.
                            if (!isLast && Compare.GE(Distance.PointToPoint(startPoint, endPoint), maxLength))
                            {
                                if (IsPointOnVerticalProfile(verticalProfiles, endPoint.X) && _data.splitPosition == 2 || _data.splitPosition == 1)
                                {
                                    double left;
                                    double right;
                                    GetNeighbourStudRange(out left, out right, verticalProfiles, endPoint.X, frameBeams[i].beamType);
                                    // The split point becomes the crossing of the beam line with a
                                    // vertical line at the gap middle. Example: a free gap from
                                    // 600 to 1200 puts the split at X 900, which can make the
                                    // piece shorter or longer than maxLength.
                                    Line middleLine = new Line(new Point((right + left) / 2, 0, 0), new Vector(0, 100, 0));
                                    Line beamLine = new Line(startPoint, endPoint);
                                    LineSegment intersection = Intersection.LineToLine(beamLine, middleLine);
                                    endPoint = intersection.Point1;
                                }
                                // beamJoin 1 adds an extraBeam bridging the gap at the split.
                                if (_data.beamJoin == 1 && !isLast)
                                {
                                    AddExtraBeam(endPoint, startPoint, verticalProfiles, splitBeams, frameBeams[i]);
                                }
                            }
                            LineSegment segment = new LineSegment(startPoint, endPoint);
                            // The first piece keeps the original start play and the last keeps the
                            // original end play, so getStartOfTheBeam still reaches the beams at
                            // the original ends; inner joints get zero plays.
                            if (j == 0)
                            {
                                splitBeams.Add(new FrameBeam(frameBeams[i].profileData, segment, frameBeams[i].beamType, frameBeams[i].plane, frameBeams[i].startOffset, 0, false));
                            }
                            else if (isLast)
                            {
                                splitBeams.Add(new FrameBeam(frameBeams[i].profileData, segment, frameBeams[i].beamType, frameBeams[i].plane, 0, frameBeams[i].endOffset, false));
                            }
                            else
                            {
                                splitBeams.Add(new FrameBeam(frameBeams[i].profileData, segment, frameBeams[i].beamType, frameBeams[i].plane, 0, 0, false));
                            }
                            // beamJoin 2 starts the next piece overlapLen before this piece's end.
                            // Example: an end at X 3000 with an overlap of 200 starts the next
                            // piece at 2800.
                            if (_data.beamJoin == 2)
                            {
                                Vector overlap = new Vector(endPoint - startPoint);
                                overlap.Normalize(_data.overlapLen);
                                startPoint = new Point(endPoint - overlap);
                            }
                            else
                            {
                                startPoint = new Point(endPoint);
                            }
                            if (isLast)
                            {
                                break;
                            }
                        }
                        // The original is removed and i stepped back so the next entry is not
                        // skipped. The pieces are appended only after the loop, so they are never
                        // split again.
                        frameBeams.RemoveAt(i);
                        i--;
                    }
                }
            }
            frameBeams.AddRange(splitBeams);
            return frameBeams;
        }

        /// <summary>
        /// Adds an extraBeam across the free gap between the studs around the split, from where the
        /// beam line crosses x = left to where it crosses x = right. Passing extraBeam as the type
        /// keeps GetNeighbourStudRange from moving to another gap. For bottom profiles the segment
        /// is reversed, so it runs toward -X as they do.
        /// </summary>
        private void AddExtraBeam(Point endPoint, Point startPoint, List<FrameBeam> verticalProfiles, List<FrameBeam> extraBeams, FrameBeam frameBeam)
        {
            double left;
            double right;
            GetNeighbourStudRange(out left, out right, verticalProfiles, endPoint.X, Constants.BeamType.extraBeam);
            Line leftLine = new Line(new Point(left, 0, 0), new Vector(0, 100, 0));
            Line rightLine = new Line(new Point(right, 0, 0), new Vector(0, 100, 0));
            Line beamLine = new Line(startPoint, endPoint);
            LineSegment leftIntersection = Intersection.LineToLine(beamLine, leftLine);
            LineSegment rightIntersection = Intersection.LineToLine(beamLine, rightLine);
            Point extraStart = leftIntersection.Point1;
            Point extraEnd = rightIntersection.Point2;
            LineSegment segment = new LineSegment(extraStart, extraEnd);
            if (frameBeam.beamType == Constants.BeamType.bottomProfile)
            {
                segment = new LineSegment(extraEnd, extraStart);
            }
            extraBeams.Add(new FrameBeam(frameBeam.profileData, segment, Constants.BeamType.extraBeam, frameBeam.plane, 0, 0, true));
        }

        /// <summary>
        /// Gets the free space between the vertical profiles around the given X position
        /// </summary>
        private void GetNeighbourStudRange(out double left, out double right, List<FrameBeam> verticalProfiles, double xPosition, Constants.BeamType type)
        {
            // left and right stay 0 when xPosition lies between no pair of neighbouring studs, for
            // example with fewer than two vertical profiles.
            left = 0;
            right = 0;
            for (int i = 0; i < verticalProfiles.Count - 1; i++)
            {
                if (Constants.IsBetween(xPosition, verticalProfiles[i].startPoint.X, verticalProfiles[i + 1].startPoint.X))
                {
                    left = verticalProfiles[i].startPoint.X;
                    right = verticalProfiles[i + 1].startPoint.X;
                    FrameBeam leftBeam = verticalProfiles[i];
                    FrameBeam rightBeam = verticalProfiles[i + 1];
                    // For bottom profiles, a point past the gap middle moves to the next gap; for
                    // top profiles, a point before the middle moves to the previous gap. Each move
                    // happens only when that gap exists.
                    if (type == Constants.BeamType.bottomProfile && Compare.GT(xPosition, (right + left) / 2))
                    {
                        if (i + 1 < verticalProfiles.Count - 1)
                        {
                            left = verticalProfiles[i + 1].startPoint.X;
                            right = verticalProfiles[i + 2].startPoint.X;
                            leftBeam = verticalProfiles[i + 1];
                            rightBeam = verticalProfiles[i + 2];
                        }
                    }
                    else if (type == Constants.BeamType.topProfile && Compare.LT(xPosition, (right + left) / 2) && i > 0)
                    {
                        left = verticalProfiles[i - 1].startPoint.X;
                        right = verticalProfiles[i].startPoint.X;
                        leftBeam = verticalProfiles[i - 1];
                        rightBeam = verticalProfiles[i];
                    }
                    // The bounds are then adjusted by index 1 of each stud's profile data. Inner
                    // studs shift by half of it, signed by the stud's direction. Other studs shift
                    // by all of it: on the right only for a downward stud, and on the left only
                    // for an upward stud. Example: an upward edge stud at X 0 with value 45 as the
                    // left bound gives left 45.
                    List<double> profileData = GetProfileData(rightBeam.profileData.beamProfile);
                    if (rightBeam.beamType == Constants.BeamType.innerVerticalProfile)
                    {
                        if (Compare.LT(rightBeam.startPoint.Y, rightBeam.endPoint.Y))
                        {
                            right = right + profileData[1] / 2;
                        }
                        else
                        {
                            right = right - profileData[1] / 2;
                        }
                    }
                    else if (Compare.GT(rightBeam.startPoint.Y, rightBeam.endPoint.Y))
                    {
                        right = right - profileData[1];
                    }
                    profileData = GetProfileData(leftBeam.profileData.beamProfile);
                    if (leftBeam.beamType == Constants.BeamType.innerVerticalProfile)
                    {
                        if (Compare.LT(leftBeam.startPoint.Y, leftBeam.endPoint.Y))
                        {
                            left = left + profileData[1] / 2;
                        }
                        else
                        {
                            left = left - profileData[1] / 2;
                        }
                    }
                    else if (Compare.LT(leftBeam.startPoint.Y, leftBeam.endPoint.Y))
                    {
                        left = left + profileData[1];
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// True when xPosition lies within any vertical profile's X footprint, using index 1 of its
        /// profile data as the width. The footprint is centred for inner studs, runs from X to
        /// X+width for upward studs, and from X-width to X for the rest. Example: an upward edge
        /// stud at 0 with width 45 covers 0 to 45.
        /// </summary>
        private bool IsPointOnVerticalProfile(List<FrameBeam> verticalProfiles, double xPosition)
        {
            bool available = false;
            foreach (FrameBeam beam in verticalProfiles)
            {
                List<double> profileData = GetProfileData(beam.profileData.beamProfile);
                double width = profileData[1];
                if (beam.beamType == Constants.BeamType.innerVerticalProfile)
                {
                    if (Constants.IsBetween(xPosition, beam.startPoint.X + width / 2, beam.startPoint.X - width / 2))
                    {
                        available = true;
                        break;
                    }
                }
                else if (Compare.LT(beam.startPoint.Y, beam.endPoint.Y))
                {
                    if (Constants.IsBetween(xPosition, beam.startPoint.X + width, beam.startPoint.X))
                    {
                        available = true;
                        break;
                    }
                }
                else if (Constants.IsBetween(xPosition, beam.startPoint.X - width, beam.startPoint.X))
                {
                    available = true;
                    break;
                }
            }
            return available;
        }

        /// <summary>
        /// Finds the beam on the given end of the beam and adjusts the end point
        /// </summary>
        private FrameBeam getStartOfTheBeam(List<FrameBeam> frameBeams, FrameBeam currentBeam, Point point)
        {
            FrameBeam result = new FrameBeam();
            // point is expected to be this beam's startPoint or endPoint; anything but startPoint
            // counts as the end.
            bool isStart = currentBeam.startPoint == point;
            double offset = isStart ? currentBeam.startOffset : currentBeam.endOffset;
            Vector moveVec = new Vector(currentBeam.endPoint - currentBeam.startPoint);
            Vector direction = new Vector(currentBeam.endPoint - currentBeam.startPoint);
            // The search point is moved outward by the play cut from this end, back to where the
            // segment ended before trimming. Example: a stud shortened by a bottom play of 10
            // looks for its neighbour 10 below its start.
            moveVec.Normalize(offset);
            if (isStart)
            {
                point = new Point(point - moveVec);
            }
            else
            {
                point = new Point(point + moveVec);
            }
            foreach (FrameBeam beam in frameBeams)
            {
                Vector beamVec = new Vector(beam.endPoint - beam.startPoint);
                // Candidates with the same direction as this beam (the beam itself included),
                // inner horizontals and extra beams are skipped, and an extra beam finds no
                // neighbour at all.
                if (!(beamVec.GetNormal() != direction.GetNormal()) || beam.beamType == Constants.BeamType.innerHorizontalProfile ||
                    beam.beamType == Constants.BeamType.extraBeam || currentBeam.beamType == Constants.BeamType.extraBeam)
                {
                    continue;
                }
                List<double> beamData = GetProfileData(beam.profileData.beamProfile);
                Vector startExtension = new Vector(beam.endPoint - beam.startPoint);
                Vector endExtension = new Vector(startExtension);
                startExtension.Normalize(beam.startOffset + beamData[2]);
                endExtension.Normalize(beam.endOffset + beamData[2]);
                // A candidate must not be parallel, and the point must lie on its segment,
                // stretched at each end by its play plus index 2 of its profile data.
                if (Intersection.LineToLine(new Line(beam.startPoint, beam.endPoint), new Line(currentBeam.startPoint, currentBeam.endPoint)) == null ||
                    !Compare.ZR(Distance.PointToLineSegment(point, new LineSegment(beam.startPoint - startExtension, beam.endPoint + endExtension))))
                {
                    continue;
                }
                // The first candidate that passes becomes the result; every path below leaves the
                // loop.
                result = beam;
                moveVec = new Vector(currentBeam.endPoint - currentBeam.startPoint);
                moveVec.Normalize(beamData[2]);
                // An inner horizontal meeting an inner stud moves in X only. The start moves by
                // -(index 1 / 2 - index 2). The end moves by -index 1 / 2, or by -(index 1 / 2 +
                // index 2) when verticalFrame is 1. Example: values 50 and 1 move the start by -24
                // and the end by -25 or -26.
                if (beam.beamType == Constants.BeamType.innerVerticalProfile && currentBeam.beamType == Constants.BeamType.innerHorizontalProfile)
                {
                    if (isStart)
                    {
                        currentBeam.startPoint = new Point(currentBeam.startPoint.X - (beamData[1] / 2 - beamData[2]), currentBeam.startPoint.Y, currentBeam.startPoint.Z);
                    }
                    else if (_data.verticalFrame != 1)
                    {
                        currentBeam.endPoint = new Point(currentBeam.endPoint.X - beamData[1] / 2, currentBeam.endPoint.Y, currentBeam.endPoint.Z);
                    }
                    else
                    {
                        currentBeam.endPoint = new Point(currentBeam.endPoint.X - (beamData[1] / 2 + beamData[2]), currentBeam.endPoint.Y, currentBeam.endPoint.Z);
                    }
                    break;
                }
                // Studs, window verticals and other profiles ending on a top, bottom, horizontal
                // window or door profile are shortened at that end by index 2 of its data.
                if ((currentBeam.beamType == Constants.BeamType.windowProfile || currentBeam.beamType == Constants.BeamType.innerVerticalProfile ||
                    currentBeam.beamType == Constants.BeamType.otherProfile) &&
                    (beam.beamType == Constants.BeamType.bottomProfile || beam.beamType == Constants.BeamType.topProfile ||
                    beam.beamType == Constants.BeamType.windowProfileHorizontal || beam.beamType == Constants.BeamType.doorProfile))
                {
                    if (isStart)
                    {
                        currentBeam.startPoint += moveVec;
                    }
                    else
                    {
                        currentBeam.endPoint -= moveVec;
                    }
                    break;
                }
                // An inner horizontal meeting a door vertical, window or other profile is
                // shortened only when that profile has rightWindowBeam set (at the start) or
                // leftWindowBeam set (at the end).
                if ((beam.beamType == Constants.BeamType.doorProfileVertical || beam.beamType == Constants.BeamType.otherProfile ||
                    beam.beamType == Constants.BeamType.windowProfile) && currentBeam.beamType == Constants.BeamType.innerHorizontalProfile)
                {
                    if (isStart && beam.rightWindowBeam)
                    {
                        currentBeam.startPoint += moveVec;
                    }
                    else if (!isStart && beam.leftWindowBeam)
                    {
                        currentBeam.endPoint -= moveVec;
                    }
                }
                break;
            }
            return result;
        }

        /// <summary>
        /// Gets the profile index, type, plane and plays of the given line
        /// </summary>
        private int GetBeamNumber(LineSegment line, List<List<LineSegment>> middleLines, List<LineSegment> verticalDetailAll, List<LineSegment> doorLines,
            ref Position.PlaneEnum plane, List<List<LineSegment>> windowLines, ref Constants.BeamType type, ref double startOffset, ref double endOffset,
            List<LineSegment> lineSegments, out int secondProfileIndex, List<LineSegment> doorDetails, List<LineSegment> windowVerticalLines,
            ref List<double> xList)
        {
            int profileIndex = -1;
            secondProfileIndex = -1;
            Vector lineVec = new Vector(line.Point2 - line.Point1);
            Vector startVec = new Vector(line.Point2 - line.Point1);
            Vector endVec = new Vector(startVec);
            // Classification runs in a fixed order: door, window vertical, horizontal middle line,
            // outer edge, inner stud. The first match decides, and type starts as otherProfile.
            type = Constants.BeamType.otherProfile;
            // checkIfMemberInList also sets the stud plays when the line is mostly vertical.
            if (checkIfMemberInList(doorLines, line, ref startOffset, ref endOffset, doorDetails))
            {
                plane = Position.PlaneEnum.RIGHT;
                if (Compare.LT(Math.Abs(lineVec.Y), Math.Abs(lineVec.X)))
                {
                    profileIndex = _data.doorHorProfile;
                }
                else
                {
                    profileIndex = _data.doorVertProfile;
                }
                // Lines in doorLines themselves become doorProfile; lines that only touch a door
                // end or come from doorDetails become doorProfileVertical.
                if (doorLines.Contains(line))
                {
                    type = Constants.BeamType.doorProfile;
                }
                else
                {
                    type = Constants.BeamType.doorProfileVertical;
                }
            }
            else if (windowVerticalLines.Contains(line))
            {
                profileIndex = _data.winVerProfile;
                type = Constants.BeamType.windowProfile;
                plane = Position.PlaneEnum.RIGHT;
            }
            else if (isMiddleLine(middleLines, line) && Compare.ZR(lineVec.Y))
            {
                profileIndex = _data.midLineProfile;
                plane = Position.PlaneEnum.MIDDLE;
                type = Constants.BeamType.innerHorizontalProfile;
                getingVectorPoints(line, middleLines, windowLines, ref startOffset, ref endOffset, doorLines, lineSegments);
            }
            else if (!verticalDetailAll.Contains(line))
            {
                plane = Position.PlaneEnum.RIGHT;
                if (Compare.GT(lineVec.Y, 0) && Compare.GT(Math.Abs(lineVec.Y), Math.Abs(lineVec.X)))
                {
                    secondProfileIndex = _data.stVerProfile2;
                    profileIndex = _data.stVerProfile;
                    startOffset = _data.studBottomPlay;
                    endOffset = _data.studTopPlay;
                    if (!xList.Contains(line.Point1.X))
                    {
                        xList.Add(line.Point1.X);
                    }
                }
                else if (Compare.LT(lineVec.Y, 0) && Compare.GT(Math.Abs(lineVec.Y), Math.Abs(lineVec.X)))
                {
                    secondProfileIndex = _data.endVerProfile2;
                    profileIndex = _data.endVerProfile;
                    startOffset = _data.studTopPlay;
                    endOffset = _data.studBottomPlay;
                    if (!xList.Contains(line.Point1.X))
                    {
                        xList.Add(line.Point1.X);
                    }
                }
                else if (Compare.GT(lineVec.X, 0) && Compare.GT(Math.Abs(lineVec.X), Math.Abs(lineVec.Y)))
                {
                    secondProfileIndex = _data.topProfile2;
                    profileIndex = _data.topProfile;
                    type = Constants.BeamType.topProfile;
                }
                else if (Compare.LT(lineVec.X, 0) && Compare.GT(Math.Abs(lineVec.X), Math.Abs(lineVec.Y)))
                {
                    secondProfileIndex = _data.bottomProfile2;
                    profileIndex = _data.bottomProfile;
                    type = Constants.BeamType.bottomProfile;
                }
            }
            else if (Compare.GT(Math.Abs(line.Point1.Y - line.Point2.Y), 0))
            {
                bool isAbove = false;
                type = Constants.BeamType.innerVerticalProfile;
                if (isPointOnLines(line, doorLines, ref isAbove) || isConnectedToWindow(line, windowLines, ref isAbove))
                {
                    if (isAbove)
                    {
                        startOffset = _data.studOpenTopPlay;
                        endOffset = _data.studTopPlay;
                    }
                    else
                    {
                        startOffset = _data.studBottomPlay;
                        endOffset = _data.studOpenBotPlay;
                    }
                }
                else
                {
                    startOffset = _data.studBottomPlay;
                    endOffset = _data.studTopPlay;
                }
                if (!xList.Contains(line.Point1.X))
                {
                    xList.Add(line.Point1.X);
                }
                profileIndex = _data.verticalProfile;
                plane = Position.PlaneEnum.MIDDLE;
            }
            // Every path ends here, shortening the caller's segment in place: Point1 forward by
            // startOffset and Point2 back by endOffset. Example: an upward edge from 0 to 2500
            // with plays 10 and 5 becomes 10 to 2495.
            startVec.Normalize(startOffset);
            endVec.Normalize(endOffset);
            line.Point1 = new Point(line.Point1 + startVec);
            line.Point2 = new Point(line.Point2 - endVec);
            return profileIndex;
        }

        private bool isConnectedToWindow(LineSegment line, List<List<LineSegment>> windowLines, ref bool isAbove)
        {
            // Windows are checked in order, and the first one touching either end of the line
            // decides isAbove.
            bool available = false;
            foreach (List<LineSegment> window in windowLines)
            {
                if (isPointOnLines(line, window, ref isAbove))
                {
                    available = true;
                    break;
                }
            }
            return available;
        }

        private bool isMiddleLine(List<List<LineSegment>> middleLines, LineSegment line)
        {
            // Membership uses List.Contains, so the line must equal an entry of one of the lists.
            bool available = false;
            foreach (List<LineSegment> lines in middleLines)
            {
                if (lines.Contains(line))
                {
                    available = true;
                    break;
                }
            }
            return available;
        }

        /// <summary>
        /// Modifies the start and end plays of the middle line
        /// </summary>
        private void getingVectorPoints(LineSegment iLine, List<List<LineSegment>> segmentsList, List<List<LineSegment>> windowLines,
            ref double startTmp, ref double endTmp, List<LineSegment> doorLines, List<LineSegment> lineSegments)
        {
            bool check = false;
            // Both plays start at 0. The end play has no stud default, so it stays 0 unless a
            // sequence end or an opening is matched.
            startTmp = 0;
            endTmp = 0;
            bool found = false;
            foreach (List<LineSegment> segments in segmentsList)
            {
                if (segments.Count > 0)
                {
                    // At the start, the first line's start gets startMidPlay, a point on an
                    // opening gets midOpenPlay when check comes back true, and any other point
                    // gets studMidPlay. At the end, the last line's end gets endMidPlay, and an
                    // end on an opening gets midOpenPlay when check is true.
                    if (iLine.Point1 == segments[0].Point1)
                    {
                        startTmp = _data.startMidPlay;
                        found = true;
                    }
                    else if (checkPointIsInsideMiddleOpening(iLine.Point1, doorLines, windowLines, true, ref check, lineSegments))
                    {
                        if (check)
                        {
                            startTmp = _data.midOpenPlay;
                        }
                    }
                    else
                    {
                        startTmp = _data.studMidPlay;
                    }
                    if (iLine.Point2 == segments[segments.Count - 1].Point2)
                    {
                        endTmp = _data.endMidPlay;
                        found = true;
                    }
                    else if (checkPointIsInsideMiddleOpening(iLine.Point2, doorLines, windowLines, false, ref check, lineSegments))
                    {
                        if (check)
                        {
                            endTmp = _data.midOpenPlay;
                            found = true;
                        }
                    }
                    // Lists are tried in turn and may overwrite the plays; the loop stops at the
                    // first list that matched a sequence end or an opening at the end point.
                    if (found)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Checks if the line belongs to a door and sets the plays
        /// </summary>
        private bool checkIfMemberInList(List<LineSegment> doorLines, LineSegment line, ref double startPlay, ref double endPlay, List<LineSegment> extraLines)
        {
            Vector lineVec = new Vector(line.Point2 - line.Point1);
            // A line belongs to a door when it is in doorLines or extraLines, or when an end of a
            // mostly horizontal door line lies on it and the two are not parallel.
            bool available = doorLines.Contains(line) || extraLines.Contains(line);
            if (!available)
            {
                foreach (LineSegment door in doorLines)
                {
                    Vector doorVec = new Vector(door.Point2 - door.Point1);
                    if (Compare.LT(Math.Abs(doorVec.Y), Math.Abs(doorVec.X)))
                    {
                        if (Compare.ZR(Distance.PointToLineSegment(door.Point1, line)) || Compare.ZR(Distance.PointToLineSegment(door.Point2, line)))
                        {
                            if (!Parallel.LineSegmentToLineSegment(door, line))
                            {
                                available = true;
                                break;
                            }
                        }
                    }
                }
            }
            // Plays are set only for mostly vertical members, with the bottom play at the lower
            // end; other lines leave the caller's values untouched.
            if (Compare.GT(Math.Abs(lineVec.Y), Math.Abs(lineVec.X)) && available)
            {
                if (Compare.LT(lineVec.Y, 0))
                {
                    startPlay = _data.studTopPlay;
                    endPlay = _data.studBottomPlay;
                }
                else
                {
                    startPlay = _data.studBottomPlay;
                    endPlay = _data.studTopPlay;
                }
            }
            return available;
        }

        /// <summary>
        /// Tells whether p lies at an opening and, through aboveX, whether getingVectorPoints
        /// should apply midOpenPlay. Doors are searched first over every wall segment containing p.
        /// A segment that is the door line gives true for end points only; a door end on the
        /// segment gives a value set by which end it is, whether p is a start, and the segment
        /// direction. Windows are searched only when no door matched: an edge containing p gives
        /// true when it runs upward for a start point or downward for an end point.
        /// </summary>
        private bool checkPointIsInsideMiddleOpening(Point p, List<LineSegment> doorLines, List<List<LineSegment>> windowLines, bool isStart,
            ref bool aboveX, List<LineSegment> lineSegments)
        {
            bool available = false;
            foreach (LineSegment l in lineSegments)
            {
                foreach (LineSegment door in doorLines)
                {
                    Vector lineVec = new Vector(l.Point2 - l.Point1);
                    bool onLine = Compare.ZR(Distance.PointToLineSegment(p, l));
                    if (onLine && door == l)
                    {
                        aboveX = !isStart;
                        available = true;
                        break;
                    }
                    if (onLine && Compare.ZR(Distance.PointToLineSegment(door.Point2, l)) && isStart
                        || onLine && Compare.ZR(Distance.PointToLineSegment(door.Point1, l)) && !isStart)
                    {
                        aboveX = false;
                        available = true;
                        break;
                    }
                    if (onLine && Compare.ZR(Distance.PointToLineSegment(door.Point2, l)) && !isStart && Compare.LT(lineVec.Y, 0)
                        || onLine && Compare.ZR(Distance.PointToLineSegment(door.Point1, l)) && isStart && Compare.GT(lineVec.Y, 0))
                    {
                        aboveX = true;
                        available = true;
                        break;
                    }
                    if (onLine && Compare.ZR(Distance.PointToLineSegment(door.Point2, l)) && !isStart && Compare.GT(lineVec.Y, 0)
                        || onLine && Compare.ZR(Distance.PointToLineSegment(door.Point1, l)) && isStart && Compare.LT(lineVec.Y, 0))
                    {
                        aboveX = false;
                        available = true;
                        break;
                    }
                }
                if (available)
                {
                    break;
                }
            }
            if (!available)
            {
                foreach (List<LineSegment> window in windowLines)
                {
                    foreach (LineSegment w in window)
                    {
                        if (!isStart && Compare.GT(w.Point1.Y, w.Point2.Y) || isStart && Compare.GT(w.Point2.Y, w.Point1.Y))
                        {
                            if (Compare.ZR(Distance.PointToLineSegment(p, w)))
                            {
                                available = true;
                                aboveX = true;
                                break;
                            }
                        }
                        else if (Compare.ZR(Distance.PointToLineSegment(p, w)))
                        {
                            aboveX = false;
                            available = true;
                            break;
                        }
                    }
                    if (available)
                    {
                        break;
                    }
                }
            }
            return available;
        }

        private bool isPointOnLines(LineSegment line, List<LineSegment> lines, ref bool isStartPoint)
        {
            // Each segment is tested with line.Point1 before line.Point2, and the first hit
            // decides isStartPoint; the ref value is left unchanged when nothing matches.
            bool available = false;
            foreach (LineSegment l in lines)
            {
                if (Compare.ZR(Distance.PointToLineSegment(line.Point1, l)))
                {
                    available = true;
                    isStartPoint = true;
                    break;
                }
                if (Compare.ZR(Distance.PointToLineSegment(line.Point2, l)))
                {
                    available = true;
                    isStartPoint = false;
                    break;
                }
            }
            return available;
        }

        /// <summary>
        /// Creates the beam in the model if it is needed
        /// </summary>
        private Beam checkCollideSolid(FrameBeam frameBeam, FrameBeam startBeam, FrameBeam endBeam, ref double middleOffset, ref Assembly newAssembly,
            List<Polygon> openings, Polygon mainPolygon, bool forceCreate)
        {
            Beam beam = new Beam();
            if (frameBeam.startPoint != frameBeam.endPoint)
            {
                // Inner horizontals are skipped when no middle-line profile is set, unless
                // forceCreate is true, as it is from GetExtraFrame.
                if (_data.midLineProfile == -1 && frameBeam.beamType == Constants.BeamType.innerHorizontalProfile && !forceCreate)
                {
                    return beam;
                }
                if (checkBeamCanBeCreated(frameBeam, startBeam, endBeam, openings, mainPolygon))
                {
                    beam = new Beam(frameBeam.startPoint, frameBeam.endPoint);
                    beam.Profile.ProfileString = frameBeam.profileData.beamProfile;
                    beam.Class = frameBeam.profileData.beamClass;
                    beam.Material.MaterialString = frameBeam.profileData.beamMaterial;
                    beam.Position.Depth = Position.DepthEnum.MIDDLE;
                    beam.Position.Plane = frameBeam.plane;
                    beam.Position.Rotation = frameBeam.profileData.beamRotation;
                    beam.Name = frameBeam.profileData.beamName;
                    beam.PartNumber.StartNumber = frameBeam.profileData.beamStartNumber;
                    beam.PartNumber.Prefix = frameBeam.profileData.beamPrefix;
                    beam.Finish = frameBeam.profileData.beamFinish;
                    // The properties, fittings, stored beam and height update all happen only
                    // after a successful Insert; otherwise frameBeam.beam keeps its previous
                    // value.
                    if (beam.Insert())
                    {
                        beam.SetUserProperty("COMMENT", frameBeam.profileData.beamComment);
                        beam.SetUserProperty("ZONE", frameBeam.profileData.beamZone);
                        createEndFitting(beam, startBeam, frameBeam, beam.StartPoint);
                        createEndFitting(beam, endBeam, frameBeam, beam.EndPoint);
                        beam.Modify();
                        frameBeam.beam = beam;
                        // middleOffset keeps the largest Z extent of any created beam's solid,
                        // which CreateWall uses as the frame width.
                        double height = beam.GetSolid().MaximumPoint.Z - beam.GetSolid().MinimumPoint.Z;
                        if (Compare.GT(height, middleOffset))
                        {
                            middleOffset = height;
                        }
                        // The beam's own assembly is deleted. When createAssembly is set, the
                        // first beam's assembly, read again, becomes newAssembly, and later beams
                        // are added to it.
                        beam.GetAssembly().Delete();
                        if (_data.createAssembly != 0)
                        {
                            if (newAssembly.GetMainPart() == null)
                            {
                                newAssembly = beam.GetAssembly();
                            }
                            else
                            {
                                newAssembly.Add(beam);
                                newAssembly.Modify();
                            }
                        }
                        // Bottom profiles also get the resistance user properties.
                        if (frameBeam.beamType == Constants.BeamType.bottomProfile)
                        {
                            SetResistanceProperties(beam);
                        }
                    }
                }
            }
            return beam;
        }

        private bool checkBeamCanBeCreated(FrameBeam frameBeam, FrameBeam startBeam, FrameBeam endBeam, List<Polygon> openings, Polygon mainPolygon)
        {
            bool available = true;
            // The midpoint is the halved coordinate sum of the two ends.
            Point middlePoint = frameBeam.startPoint + frameBeam.endPoint;
            middlePoint.X = middlePoint.X / 2;
            middlePoint.Y /= 2;
            middlePoint.Z /= 2;
            // An inner horizontal between two door verticals needs its midpoint inside the main
            // outline; between two window profiles, its midpoint must not lie inside any opening.
            if (frameBeam.beamType == Constants.BeamType.innerHorizontalProfile)
            {
                if (startBeam.beamType == Constants.BeamType.doorProfileVertical && endBeam.beamType == Constants.BeamType.doorProfileVertical)
                {
                    available = Geo.IsPointInsidePolygon2D(mainPolygon, middlePoint);
                }
                else if (startBeam.beamType == Constants.BeamType.windowProfile && endBeam.beamType == Constants.BeamType.windowProfile)
                {
                    foreach (Polygon opening in openings)
                    {
                        if (Geo.IsPointInsidePolygon2D(opening, middlePoint))
                        {
                            available = false;
                            break;
                        }
                    }
                }
                // With verticalFrame 2, an inner horizontal between two inner studs is skipped
                // when it is not longer than index 1 of the start stud's data. Example: a value of
                // 45 drops a 40 piece.
                if (available && _data.verticalFrame == 2)
                {
                    List<double> profileData = GetProfileData(startBeam.profileData.beamProfile);
                    double length = Distance.PointToPoint(frameBeam.startPoint, frameBeam.endPoint);
                    if (startBeam.beamType == Constants.BeamType.innerVerticalProfile && endBeam.beamType == Constants.BeamType.innerVerticalProfile &&
                        Compare.LE(length, profileData[1]))
                    {
                        available = false;
                    }
                }
            }
            else if (frameBeam.beamType == Constants.BeamType.innerVerticalProfile)
            {
                // An inner stud from a bottom profile up to a horizontal window profile needs at
                // least the sum of both profiles' index 1 values. Example: 45 and 45 drop an 80
                // stud.
                if (startBeam.beamType == Constants.BeamType.bottomProfile && endBeam.beamType == Constants.BeamType.windowProfileHorizontal)
                {
                    List<double> startData = GetProfileData(startBeam.profileData.beamProfile);
                    List<double> endData = GetProfileData(endBeam.profileData.beamProfile);
                    double minLength = startData[1] + endData[1];
                    double length = Distance.PointToPoint(frameBeam.startPoint, frameBeam.endPoint);
                    available = Compare.GE(length, minLength);
                }
            }
            else if (frameBeam.beamType == Constants.BeamType.windowProfileHorizontal)
            {
                // A horizontal window profile is dropped when its midpoint is too close to the
                // outline. The limit is its own index 1 plus the bottom profile's for an edge at
                // the minimum Y, or plus the top profile's for an edge at the maximum Y. Example:
                // values 45 and 45 drop a window profile 80 above the bottom edge.
                List<double> windowData = GetProfileData(frameBeam.profileData.beamProfile);
                List<double> bottomData = GetProfileData(_data.beamProfile[_data.bottomProfile]);
                List<double> topData = GetProfileData(_data.beamProfile[_data.topProfile]);
                double minY = 0;
                double maxY = 0;
                Constants.GetYValues(mainPolygon, ref minY, ref maxY);
                for (int i = 0; i < mainPolygon.Points.Count; i++)
                {
                    int next = (i + 1) % mainPolygon.Points.Count;
                    Point point1 = mainPolygon.Points[i] as Point;
                    Point point2 = mainPolygon.Points[next] as Point;
                    LineSegment edge = new LineSegment(point1, point2);
                    double distance = Distance.PointToLineSegment(middlePoint, edge);
                    double topLimit = windowData[1] + topData[1];
                    double bottomLimit = windowData[1] + bottomData[1];
                    if (Compare.EQ(point1.Y, minY) && Compare.EQ(point2.Y, minY))
                    {
                        if (Compare.LT(distance, bottomLimit))
                        {
                            available = false;
                            break;
                        }
                    }
                    else if (Compare.EQ(point1.Y, maxY) && Compare.EQ(point2.Y, maxY) && Compare.LT(distance, topLimit))
                    {
                        available = false;
                        break;
                    }
                }
            }
            return available;
        }

        /// <summary>
        /// Creates a fitting on the beam end towards the connected beam
        /// </summary>
        private void createEndFitting(Beam beam, FrameBeam connectedBeam, FrameBeam currentBeam, Point point)
        {
            // No fitting is made without a neighbour of non-zero length, or when the two axes meet
            // at a right angle.
            if (connectedBeam != null && connectedBeam.startPoint != connectedBeam.endPoint)
            {
                Vector connectedVec = new Vector(connectedBeam.startPoint - connectedBeam.endPoint);
                Vector currentVec = new Vector(currentBeam.startPoint - currentBeam.endPoint);
                double angle = connectedVec.GetAngleBetween(currentVec);
                if (Compare.NE(angle, Math.PI / 2))
                {
                    Fitting fit = new Fitting();
                    fit.Plane = new Tekla.Structures.Model.Plane();
                    fit.Plane.Origin = point;
                    Vector firstNormal = new Vector(connectedBeam.startPoint - connectedBeam.endPoint).GetNormal();
                    Vector secondNormal = new Vector(currentBeam.endPoint - currentBeam.startPoint).GetNormal();
                    // The fitting plane passes through the given beam end with its Y axis along Z.
                    // For the same beam type, its X axis is the sum of the neighbour's reversed
                    // unit direction and this beam's unit direction; for other types it follows
                    // the neighbour's axis.
                    if (currentBeam.beamType == connectedBeam.beamType)
                    {
                        fit.Plane.AxisX = new Vector(firstNormal + secondNormal);
                    }
                    else
                    {
                        fit.Plane.AxisX = new Vector(connectedBeam.endPoint - connectedBeam.startPoint).GetNormal();
                    }
                    fit.Plane.AxisY = new Vector(0, 0, 1000);
                    fit.Father = beam;
                    fit.Insert();
                }
            }
        }

        /// <summary>
        /// These comparers order ascending by the X of the first or start point. List.Sort is not
        /// stable, so entries with equal X keep no fixed order.
        /// </summary>
        private static int compareFun(LineSegment a, LineSegment b)
        {
            return a.Point1.X.CompareTo(b.Point1.X);
        }

        private static int compareFun2(double a, double b)
        {
            return a.CompareTo(b);
        }

        private static int sortBeam(Beam a, Beam b)
        {
            return a.StartPoint.X.CompareTo(b.StartPoint.X);
        }

        private static int sortLineSegment(LineSegment a, LineSegment b)
        {
            return a.Point1.X.CompareTo(b.Point1.X);
        }

        private static int sortFrameBeam(FrameBeam a, FrameBeam b)
        {
            return a.startPoint.X.CompareTo(b.startPoint.X);
        }
    }
}
