/*
 * Connects the frame members in a list, one pair at a time. For each pair whose slightly grown
 * bounding boxes overlap, it picks a tool member, the parts to join, a connection index and a
 * rotation code from the plugin data. The choice rests on the two members' beam types and their
 * window or door edge flags. In some cases it also depends on which end of a member lies inside
 * the other's box, or which side of the other's midpoint it starts on. createConnection then turns
 * that index into a component, a connection, bent end pieces, a cope or a weld, retrying with
 * swapped roles or a moved beam end when insertion fails.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using Tekla.Structures;
using Tekla.Structures.Model;
using TsM = Tekla.Structures.Model;
using Tekla.Structures.Model.Operations;
using Tekla.Structures.Geometry3d;
using pelnovel;
using CyreNex;
using Model = Tekla.Structures.Model.Model;
using Connection = Tekla.Structures.Model.Connection;
using Constants = CyreNex.Constants;

/// <summary>
/// Keeps only the plugin data and the message table as state, both set when the object is built;
/// ConnectFrameBeams works only on the list passed to it.
/// </summary>
class BeamConnectionBuilder
{

    /// <summary>
    /// Supplies every lookup used here: 1-based connection settings per case (winConTypes,
    /// doorConTypes, verticalConTypes, startConType, endConType and the Ver1 and Ver4 values),
    /// their rotation codes, and arrays indexed by the 0-based connection index: connectionTypes,
    /// componentNames, confFiles, direction, bendLengths and numberOfSeconds. It also supplies
    /// windowCorner, frameDirection and model.
    /// </summary>
    private StructuresDataPlugin data;

    /// <summary>
    /// Message table read only for the prompts shown when a connection cannot be inserted.
    /// </summary>
    CSLocalization language;

    public BeamConnectionBuilder(StructuresDataPlugin data)
    {
        this.data = data;

        // Must run here: the insert methods read language for their failure prompts, and without
        // this call the field would still be null when a prompt is needed.
        Initialize();
    }

    /// <summary>
    /// Tests every ordered pair (i, j). A pair can therefore be connected twice, once with each
    /// member as i, if both directions match a branch. Nothing is returned; the result is the
    /// connections and model changes made through createConnection.
    /// </summary>
    internal void ConnectFrameBeams(List<FrameBeam> frameBeams)
    {
        // Reverses the caller's list in place, and it stays reversed after the call. The order
        // matters: makeSecondaryPart searches only indices above j, and getMinimumDistanceType
        // reports the first hit in list order.
        frameBeams.Reverse();
        for (int i = 0; i < frameBeams.Count; i++)
        {
            // A member whose solid is null is skipped as i here and as j below, so it takes part
            // in no connection.
            Solid solid = frameBeams[i].beam.GetSolid();
            if (solid != null)
            {


                // The start and end flags come from member i's left and right window flags. Most
                // chains below test the start flag first, so a member with both flags set gets the
                // start choice. The otherProfile and door-head block tests the end flag first.
                bool startOk = frameBeams[i].leftWindowBeam;
                bool endOk = frameBeams[i].rightWindowBeam;
                // Holds the indices that makeSecondaryPart has already added to a connection with
                // member i as a second part. The j loop skips them, so they get no connection of
                // their own with i. The list is new for each i.
                List<int> temporaryList = new List<int>();

                for (int j = 0; j < frameBeams.Count; j++)
                {
                    // Fetched again for each j, so a solid is read once per pair rather than once
                    // per member.
                    Solid solid2 = frameBeams[j].beam.GetSolid();

                    // Collission check
                    if (solid2 != null && !temporaryList.Contains(j))
                    {

                        // avec2 points from the maximum corner toward the minimum corner.
                        Vector avec2 = new Vector(solid2.MinimumPoint - solid2.MaximumPoint);
                        avec2 = avec2.GetNormal();
                        // Adding avec2 to the minimum corner and subtracting it from the maximum
                        // corner moves both corners outward, so the box grows by one unit along
                        // its diagonal at each end. Example: a box from (0,0,0) to (100,0,0) gives
                        // a direction of (-1,0,0) and a grown box from (-1,0,0) to (101,0,0).
                        // Members that merely touch therefore still collide.
                        AABB Box2 = new AABB(solid2.MinimumPoint + avec2, solid2.MaximumPoint - avec2);

                        // A unit vector pointing from the maximum corner to the minimum corner of
                        // the solid's box. Adding it to the minimum corner and subtracting it from
                        // the maximum corner shrinks the box by one unit along that diagonal on each
                        // side. Faces that only just touch do not count as a collision, and real
                        // overlaps still do. The box is made for each j, as a larger inset below
                        // holds only for that pair.
                        Vector avec = new Vector(solid.MinimumPoint - solid.MaximumPoint);
                        avec = avec.GetNormal();
                        // Built with the same one-unit growth as Box2, so both members are treated
                        // alike in the overlap test.
                        AABB Box = new AABB(solid.MinimumPoint + avec, solid.MaximumPoint - avec);


                        // Only a vertical door member against a door head, or a window member
                        // against a horizontal window member, gets a second try with far larger
                        // growth.
                        if ((frameBeams[j].beamType == Constants.BeamType.doorProfile 
                            && frameBeams[i].beamType == Constants.BeamType.doorProfileVertical)
                            || (frameBeams[i].beamType == Constants.BeamType.windowProfile
                            && frameBeams[j].beamType == Constants.BeamType.windowProfileHorizontal))
                        {
                            // The larger inset is tried only when the first test misses. Once
                            // rebuilt, Box keeps the larger inset only for this j.
                            if (!Box.Collide(Box2))
                            {
                                // Normalize
                                avec.Normalize(solid2.MaximumPoint.X - solid2.MinimumPoint.X); 
                                // Each direction vector is rescaled to the X width of the other
                                // member: avec to j's solid and avec2 to i's. Example: if member j
                                // is 60 wide in X, member i's box grows 60 units along its
                                // diagonal at each corner. Gaps of about that size are then
                                // bridged.
                                avec2.Normalize(solid.MaximumPoint.X - solid.MinimumPoint.X);

                                // Both boxes are rebuilt from the rescaled vectors. Box2, grown
                                // this way, is also the box used for the end-inside tests below
                                // for this pair.
                                Box = new AABB(solid.MinimumPoint + avec, solid.MaximumPoint - avec);
                                Box2 = new AABB(solid2.MinimumPoint + avec2, solid2.MaximumPoint - avec2);
                            }
                        }


                        // Collission check
                        if (Box.Collide(Box2) && i != j)
                        {

                            // The branches below fill these four values and ptList. When no branch
                            // matches, tool stays null and the pair is passed over at the end.
                            // ctype is the stored 1-based setting minus one, so a stored 0 gives
                            // -1, which createConnection ignores. A stored 3 gives index 2 into
                            // the per-index arrays.
                            int ctype = -1;
                            int crot = -1;
                            FrameBeam tool = null;
                            // Parts to be joined to the tool. Within one pair only one branch
                            // fills it, so it holds one beam, or two when makeSecondaryPart finds
                            // a second inner horizontal.
                            ArrayList ptList = new ArrayList();
                            // True when the chosen member's beamDirection is 1. It only matters
                            // for bending (connection kind 4), where it picks the frame profile
                            // variant used for the added end pieces.
                            bool drc = false;
                            if (frameBeams[i].beamType == Constants.BeamType.windowProfile
                                || frameBeams[i].beamType == Constants.BeamType.windowProfileHorizontal)
                            {
                                // Top and bottom flags of a horizontal window member.
                                bool dbc = false;
                                bool dtc = false;

                                // Horizontal WindowProfile modifications
                                if (frameBeams[j].beamType == Constants.BeamType.windowProfileHorizontal)
                                {
                                    dtc = frameBeams[j].topWindowBeam;
                                    dbc = frameBeams[j].bottomWindowBeam;
                                }
                                // Runs after the j check, so when both members are horizontal, i's
                                // flags overwrite j's.
                                if (frameBeams[i].beamType == Constants.BeamType.windowProfileHorizontal)
                                {
                                    dtc = frameBeams[i].topWindowBeam;
                                    dbc = frameBeams[i].bottomWindowBeam;
                                }


                                // WindowProfileVertical and windowProfileHorizontal Connections !!!
                                if (frameBeams[i].beamType == Constants.BeamType.windowProfile)
                                {
                                    // Precedence follows this else-if order. winConTypes slots 0
                                    // and 1 cover the top profile and slots 2 to 5 the horizontal
                                    // window members through the helpers. Slots 6 and 7 cover the
                                    // bottom profile, and the inner horizontal uses
                                    // verticalConTypes. The top profile is tested before the
                                    // window flags, and the bottom profile after them.
                                    if (frameBeams[j].beamType == Constants.BeamType.topProfile && startOk == true)
                                    {
                                        // The top profile is the tool and the vertical window
                                        // member is the part, with drc taken from the profile.
                                        ptList.Add(frameBeams[i].beam);
                                        tool = frameBeams[j];
                                        drc = frameBeams[j].profileData.beamDirection == 1;
                                        // Example: winConTypes[0] set to 4 gives ctype 3, which
                                        // selects connectionTypes[3], componentNames[3] and
                                        // confFiles[3].
                                        ctype = this.data.winConTypes[0] - 1;
                                        crot = this.data.winConRots[0];
                                    }
                                    else if (frameBeams[j].beamType == Constants.BeamType.topProfile && endOk == true)
                                    {
                                        ptList.Add(frameBeams[i].beam);
                                        tool = frameBeams[j];
                                        drc = frameBeams[j].profileData.beamDirection == 1;
                                        ctype = this.data.winConTypes[1] - 1;
                                        crot = this.data.winConRots[1];
                                    }
                                    else if (dtc == true && startOk == true) // top
                                    {
                                        // The helper picks tool and part from windowCorner and the
                                        // component name of slot 2, so the vertical member is not
                                        // always the tool.
                                        makeWinVerHorConnection(frameBeams, ref tool, ptList
                                            , i, j, ref drc, ref ctype, ref crot);
                                    }
                                    else if (dtc == true && endOk == true) // top
                                    {
                                        makeWinVerHorConnection2(frameBeams, ref tool, ptList
                                            , i, j, ref drc, ref ctype, ref crot);
                                    }
                                    else if (dbc == true && startOk == true) // bottom
                                    {
                                        makeWinVerHorConnection3(frameBeams, ref tool, ptList
                                            , i, j, ref drc, ref ctype, ref crot);
                                    }
                                    else if (dbc == true && endOk == true) // bottom
                                    {
                                        makeWinVerHorConnection4(frameBeams, ref tool, ptList
                                            , i, j, ref drc, ref ctype, ref crot);
                                    }
                                    else if (frameBeams[j].beamType == Constants.BeamType.bottomProfile && startOk == true)
                                    {
                                        ptList.Add(frameBeams[i].beam);
                                        tool = frameBeams[j];
                                        drc = frameBeams[j].profileData.beamDirection == 1;
                                        ctype = this.data.winConTypes[6] - 1;
                                        crot = this.data.winConRots[6];
                                    }
                                    else if (frameBeams[j].beamType == Constants.BeamType.bottomProfile && endOk == true)
                                    {
                                        ptList.Add(frameBeams[i].beam);
                                        tool = frameBeams[j];
                                        drc = frameBeams[j].profileData.beamDirection == 1;
                                        ctype = this.data.winConTypes[7] - 1;
                                        crot = this.data.winConRots[7];
                                    }
                                    else if (frameBeams[j].beamType == Constants.BeamType.innerHorizontalProfile)
                                    {
                                        // Here the roles are reversed: the vertical window member
                                        // is the tool and the inner horizontal is the part.
                                        tool = frameBeams[i];
                                        ptList.Add(frameBeams[j].beam);
                                        drc = frameBeams[j].profileData.beamDirection == 1;
                                        // The same verticalConTypes slot 1 that inner vertical
                                        // members use against inner horizontals.
                                        ctype = this.data.verticalConTypes[1] - 1;
                                        crot = this.data.verticalConRots[1];

                                        // ctype >= 0 leaves out "none". When the chosen connection
                                        // is set to have secondaries, another inner horizontal
                                        // touching member i is added, if one is found. This lets
                                        // one connection join members on both sides of the
                                        // vertical.
                                        if (ctype >= 0 && this.data.numberOfSeconds[ctype] != 0)
                                        {
                                            // The found member's index goes into temporaryList.
                                            // When j later reaches that index, the pair is skipped
                                            // rather than connected a second time.
                                            TsM.Beam secondBeam = makeSecondaryPart(i, j, frameBeams, ref temporaryList);
                                            if (secondBeam != null)
                                            {
                                                ptList.Add(secondBeam);
                                            }
                                        }
                                    }
                                }
                                else if (frameBeams[i].beamType == Constants.BeamType.windowProfileHorizontal
                                    && dtc == true)
                                {
                                    // Reached only when i is a top horizontal window member. Only
                                    // inner vertical members are handled here; other partners get
                                    // no connection.
                                    if (frameBeams[j].beamType == Constants.BeamType.innerVerticalProfile)
                                    {
                                        // The slot depends on which end of the horizontal lies
                                        // inside the vertical's grown box. The start end gives
                                        // slot 3 and the finish end gives slot 2. Neither, as when
                                        // the vertical meets the horizontal partway along, gives
                                        // slot 8, with the horizontal as tool.
                                        if (Box2.IsInside(frameBeams[i].startPoint))
                                        {
                                            makeWinVerHorConnection2(frameBeams, ref tool, ptList
                                            , i, j, ref drc, ref ctype, ref crot);
                                        }
                                        else if (Box2.IsInside(frameBeams[i].endPoint))
                                        {
                                            makeWinVerHorConnection(frameBeams, ref tool, ptList
                                            , i, j, ref drc, ref ctype, ref crot);
                                        }
                                        else
                                        {
                                            tool = frameBeams[i];
                                            ptList.Add(frameBeams[j].beam);
                                            drc = frameBeams[i].profileData.beamDirection == 1;
                                            ctype = this.data.winConTypes[8] - 1;
                                            crot = this.data.winConRots[8];
                                        }
                                    }
                                }
                                else if (frameBeams[i].beamType == Constants.BeamType.windowProfileHorizontal)
                                {
                                    // A horizontal window member that reaches this point has no
                                    // top flag. Only a bottom member against an inner vertical is
                                    // handled.
                                    if (dbc
                                        && frameBeams[j].beamType == Constants.BeamType.innerVerticalProfile)
                                    {
                                        // Same end test as for the top member: the start end gives
                                        // slot 4, the finish end slot 5, and neither gives slot 9
                                        // with the horizontal as tool.
                                        if (Box2.IsInside(frameBeams[i].startPoint))
                                        {
                                            makeWinVerHorConnection3(frameBeams, ref tool, ptList
                                            , i, j, ref drc, ref ctype, ref crot);
                                        }
                                        else if (Box2.IsInside(frameBeams[i].endPoint))
                                        {
                                            makeWinVerHorConnection4(frameBeams, ref tool, ptList
                                            , i, j, ref drc, ref ctype, ref crot);
                                        }
                                        else
                                        {
                                            tool = frameBeams[i];
                                            ptList.Add(frameBeams[j].beam);
                                            drc = frameBeams[i].profileData.beamDirection == 1;
                                            ctype = this.data.winConTypes[9] - 1;
                                            crot = this.data.winConRots[9];
                                        }
                                    }
                                }

                            }
                            else if (frameBeams[i].beamType == Constants.BeamType.doorProfile
                                || frameBeams[i].beamType == Constants.BeamType.doorProfileVertical)
                            {


                                // doorConTypes slots pair up start and end flags. Slots 0 and 1
                                // cover the top profile, 2 and 3 the door head through the
                                // helpers, 4 and 5 the bottom profile, and 6 and 7 an inner
                                // horizontal.
                                if (frameBeams[i].beamType == Constants.BeamType.doorProfileVertical)
                                {
                                    if (frameBeams[j].beamType == Constants.BeamType.topProfile && startOk)
                                    {
                                        ptList.Add(frameBeams[i].beam);
                                        tool = frameBeams[j];
                                        drc = frameBeams[j].profileData.beamDirection == 1;
                                        ctype = this.data.doorConTypes[0] - 1;
                                        crot = this.data.doorConRots[0];
                                    }
                                    else if (frameBeams[j].beamType == Constants.BeamType.topProfile && endOk)
                                    {
                                        ptList.Add(frameBeams[i].beam);
                                        tool = frameBeams[j];
                                        drc = frameBeams[j].profileData.beamDirection == 1;
                                        ctype = this.data.doorConTypes[1] - 1;
                                        crot = this.data.doorConRots[1];
                                    }
                                    else if (frameBeams[j].beamType == Constants.BeamType.doorProfile && startOk)
                                    {
                                        // A door head at the start side uses slot 2
                                        // (makeDoorDorConnection2), and at the end side slot 3
                                        // (makeDoorDorConnection).
                                        makeDoorDorConnection2(frameBeams, ref tool, ptList
                                                , i, j, ref drc, ref ctype, ref crot);
                                    }
                                    else if (frameBeams[j].beamType == Constants.BeamType.doorProfile && endOk)
                                    {
                                        makeDoorDorConnection(frameBeams, ref tool, ptList
                                                , i, j, ref drc, ref ctype, ref crot);
                                    }
                                    else if (frameBeams[j].beamType == Constants.BeamType.bottomProfile && startOk)
                                    {
                                        ptList.Add(frameBeams[i].beam);
                                        tool = frameBeams[j];
                                        drc = frameBeams[j].profileData.beamDirection == 1;
                                        ctype = this.data.doorConTypes[4] - 1;
                                        crot = this.data.doorConRots[4];
                                    }
                                    else if (frameBeams[j].beamType == Constants.BeamType.bottomProfile && endOk)
                                    {
                                        ptList.Add(frameBeams[i].beam);
                                        tool = frameBeams[j];
                                        drc = frameBeams[j].profileData.beamDirection == 1;
                                        ctype = this.data.doorConTypes[5] - 1;
                                        crot = this.data.doorConRots[5];
                                    }
                                    else if (frameBeams[j].beamType == Constants.BeamType.innerHorizontalProfile && startOk)
                                    {
                                        // Unlike the window case, no second inner horizontal is
                                        // searched for here, and drc comes from the door member.
                                        tool = frameBeams[i];
                                        ptList.Add(frameBeams[j].beam);
                                        drc = frameBeams[i].profileData.beamDirection == 1;
                                        ctype = this.data.doorConTypes[6] - 1;
                                        crot = this.data.doorConRots[6];
                                    }
                                    else if (frameBeams[j].beamType == Constants.BeamType.innerHorizontalProfile
                                        && endOk)
                                    {

                                        tool = frameBeams[i];
                                        ptList.Add(frameBeams[j].beam);
                                        drc = frameBeams[i].profileData.beamDirection == 1;
                                        ctype = this.data.doorConTypes[7] - 1;
                                        crot = this.data.doorConRots[7];
                                      
                                    } 
                                }
                                else if (frameBeams[i].beamType == Constants.BeamType.doorProfile
                                    && frameBeams[j].beamType == Constants.BeamType.innerVerticalProfile)
                                {
                                    // The door head's start end inside the inner vertical's grown
                                    // box gives slot 3, and its finish end slot 2. Neither gives
                                    // slot 8, with the door head as tool.
                                    if (Box2.IsInside(frameBeams[i].startPoint))
                                    {
                                        makeDoorDorConnection(frameBeams, ref tool, ptList
                                                , i, j, ref drc, ref ctype, ref crot);
                                    }
                                    else if (Box2.IsInside(frameBeams[i].endPoint))
                                    {
                                        makeDoorDorConnection2(frameBeams, ref tool, ptList
                                                , i, j, ref drc, ref ctype, ref crot);
                                    }
                                    else
                                    {
                                        tool = frameBeams[i];
                                        ptList.Add(frameBeams[j].beam);
                                        drc = frameBeams[i].profileData.beamDirection == 1;
                                        ctype = this.data.doorConTypes[8] - 1;
                                        crot = this.data.doorConRots[8];
                                    } 
                                }
                            }
                            else if (frameBeams[i].beamType == Constants.BeamType.innerVerticalProfile)
                            {
                                if (frameBeams[j].beamType == Constants.BeamType.topProfile
                                    || frameBeams[j].beamType == Constants.BeamType.innerHorizontalProfile
                                    || frameBeams[j].beamType == Constants.BeamType.bottomProfile)
                                {
                                    // For an inner vertical, the top and bottom profiles are tools
                                    // with the vertical as part, while against an inner horizontal
                                    // the vertical is the tool.
                                    if (frameBeams[j].beamType == Constants.BeamType.topProfile)
                                    {
                                        ptList.Add(frameBeams[i].beam);
                                        tool = frameBeams[j];
                                        drc = frameBeams[j].profileData.beamDirection == 1;


                                        // The connection at the top depends on what else the
                                        // vertical touches. A horizontal window member selects
                                        // winConTypeVer1 and a door head doorConTypeVer1. Any
                                        // other type, or no contact, selects verticalConTypes slot
                                        // 0.
                                        Constants.BeamType type = this.getMinimumDistanceType(i, j, frameBeams);
                                        if (type == Constants.BeamType.windowProfileHorizontal)
                                        {
                                            ctype = this.data.winConTypeVer1 - 1;
                                            crot = this.data.winConRotVer1;
                                        }
                                        else if (type == Constants.BeamType.doorProfile)
                                        {
                                            ctype = this.data.doorConTypeVer1 - 1;
                                            crot = this.data.doorConRotVer1;
                                        }
                                        else
                                        {

                                            ctype = this.data.verticalConTypes[0] - 1;
                                            crot = this.data.verticalConRots[0];

                                        }

                                    }
                                    else if (frameBeams[j].beamType == Constants.BeamType.innerHorizontalProfile)
                                    {
                                        tool = frameBeams[i];
                                        ptList.Add(frameBeams[j].beam);
                                        drc = frameBeams[i].profileData.beamDirection == 1;
                                        ctype = this.data.verticalConTypes[1] - 1;
                                        crot = this.data.verticalConRots[1];

                                        // Same second-part search as for window members, added
                                        // only when the chosen connection's numberOfSeconds entry
                                        // is non-zero.
                                        if (ctype >= 0 && this.data.numberOfSeconds[ctype] != 0)
                                        {
                                            TsM.Beam secondBeam = makeSecondaryPart(i, j, frameBeams, ref temporaryList);
                                            if (secondBeam != null)
                                            {
                                                ptList.Add(secondBeam);
                                            }
                                        }
                                    }
                                    else if (frameBeams[j].beamType == Constants.BeamType.bottomProfile)
                                    {
                                        ptList.Add(frameBeams[i].beam);
                                        tool = frameBeams[j];
                                        drc = frameBeams[j].profileData.beamDirection == 1;



                                        // Same lookup at the bottom, with winConTypeVer4 for
                                        // windows. A door head selects doorConTypeVer1, the same
                                        // setting used at the top, and otherwise verticalConTypes
                                        // slot 2 is used.
                                        Constants.BeamType type2 = this.getMinimumDistanceType(i, j, frameBeams);
                                        if (type2 == Constants.BeamType.windowProfileHorizontal)
                                        {
                                            ctype = this.data.winConTypeVer4 - 1;
                                            crot = this.data.winConRotVer4;
                                        }
                                        else if (type2 == Constants.BeamType.doorProfile)
                                        {
                                            ctype = this.data.doorConTypeVer1 - 1;
                                            crot = this.data.doorConRotVer1;
                                        }
                                        else
                                        {
                                            ctype = this.data.verticalConTypes[2] - 1;
                                            crot = this.data.verticalConRots[2];
                                        }
                                    }
                                }
                            }

                            // This is a separate if, not part of the chain above. A door head
                            // therefore also arrives here, but this block acts only on top, inner
                            // horizontal and bottom profile partners, and the door-head branch
                            // above handles only inner verticals. So the two never both set values
                            // for one pair.
                            if (frameBeams[i].beamType == Constants.BeamType.otherProfile 
                                || frameBeams[i].beamType == Constants.BeamType.doorProfile)
                            {
                                if (frameBeams[j].beamType == Constants.BeamType.topProfile
                                        || frameBeams[j].beamType == Constants.BeamType.innerHorizontalProfile
                                        || frameBeams[j].beamType == Constants.BeamType.bottomProfile)
                                {
                                    // With the end flag set, the start settings (startConType and
                                    // startConRot) are used; with only the start flag set, the end
                                    // settings are used. With neither flag set, nothing is chosen.
                                    if (endOk)
                                    {
                                        if (frameBeams[j].beamType == Constants.BeamType.topProfile)
                                        {
                                            // Midpoint of member j: its two ends are summed and
                                            // each coordinate is halved.
                                            Point beamCenter = (frameBeams[j].startPoint + frameBeams[j].endPoint);
                                            beamCenter.X = beamCenter.X / 2.0;
                                            beamCenter.Y = beamCenter.Y / 2.0;
                                            beamCenter.Z = beamCenter.Z / 2.0;

                                            ptList.Add(frameBeams[i].beam);
                                            tool = frameBeams[j];
                                            drc = frameBeams[j].profileData.beamDirection == 1;

                                            // Example: j runs from X 0 to X 2000, so the centre X
                                            // is 1000. If i starts at X 300, LE holds and slot 0
                                            // is used; at X 1500, slot 1 is used. A start exactly
                                            // at the centre counts as the left side.
                                            if (Compare.LE(frameBeams[i].startPoint.X, beamCenter.X))
                                            {
                                                ctype = this.data.startConType[0] - 1;
                                                crot = this.data.startConRot[0];
                                            }
                                            else
                                            {
                                                ctype = this.data.startConType[1] - 1;
                                                crot = this.data.startConRot[1];
                                            }
                                        }
                                        else if (frameBeams[j].beamType == Constants.BeamType.innerHorizontalProfile)
                                        {
                                            // Against an inner horizontal, member i is the tool
                                            // and takes slot 2, whatever side it is on.
                                            tool = frameBeams[i];
                                            ptList.Add(frameBeams[j].beam);
                                            drc = frameBeams[i].profileData.beamDirection == 1;
                                            ctype = this.data.startConType[2] - 1;
                                            crot = this.data.startConRot[2];
                                        }
                                        else if (frameBeams[j].beamType == Constants.BeamType.bottomProfile)
                                        {
                                            Point beamCenter = (frameBeams[j].startPoint + frameBeams[j].endPoint);
                                            beamCenter.X = beamCenter.X / 2.0;
                                            beamCenter.Y = beamCenter.Y / 2.0;
                                            beamCenter.Z = beamCenter.Z / 2.0;

                                            ptList.Add(frameBeams[i].beam);
                                            tool = frameBeams[j];
                                            drc = frameBeams[j].profileData.beamDirection == 1;
                                            // For the bottom profile the slots are swapped: left
                                            // of or at the centre gives slot 4, and right gives
                                            // slot 3.
                                            if (Compare.LE(frameBeams[i].startPoint.X, beamCenter.X))
                                            {
                                                ctype = this.data.startConType[4] - 1;
                                                crot = this.data.startConRot[4];
                                            }
                                            else
                                            {
                                                ctype = this.data.startConType[3] - 1;
                                                crot = this.data.startConRot[3];
                                            }
                                        }
                                    }
                                    else if (startOk)
                                    {
                                        if (frameBeams[j].beamType == Constants.BeamType.topProfile)
                                        {
                                            Point beamCenter = (frameBeams[j].startPoint + frameBeams[j].endPoint);
                                            beamCenter.X = beamCenter.X / 2.0;
                                            beamCenter.Y = beamCenter.Y / 2.0;
                                            beamCenter.Z = beamCenter.Z / 2.0;

                                            ptList.Add(frameBeams[i].beam);
                                            tool = frameBeams[j];
                                            drc = frameBeams[j].profileData.beamDirection == 1;

                                            // GE here: a start right of or at the centre gives
                                            // slot 0 of the end settings, and left of it gives
                                            // slot 1.
                                            if (Compare.GE(frameBeams[i].startPoint.X, beamCenter.X))
                                            {
                                                ctype = this.data.endConType[0] - 1;
                                                crot = this.data.endConRot[0];
                                            }
                                            else
                                            {
                                                ctype = this.data.endConType[1] - 1;
                                                crot = this.data.endConRot[1];
                                            }
                                        }
                                        else if (frameBeams[j].beamType == Constants.BeamType.innerHorizontalProfile)
                                        {
                                            tool = frameBeams[i];
                                            ptList.Add(frameBeams[j].beam);
                                            drc = frameBeams[i].profileData.beamDirection == 1;
                                            ctype = this.data.endConType[2] - 1;
                                            crot = this.data.endConRot[2];
                                        }
                                        else if (frameBeams[j].beamType == Constants.BeamType.bottomProfile)
                                        {
                                            Point beamCenter = (frameBeams[j].startPoint + frameBeams[j].endPoint);
                                            beamCenter.X = beamCenter.X / 2.0;
                                            beamCenter.Y = beamCenter.Y / 2.0;
                                            beamCenter.Z = beamCenter.Z / 2.0;

                                            ptList.Add(frameBeams[i].beam);
                                            tool = frameBeams[j];
                                            drc = frameBeams[j].profileData.beamDirection == 1;
                                            // Bottom profile with the start flag: right of or at
                                            // the centre gives end slot 4, and left gives slot 3.
                                            if (Compare.GE(frameBeams[i].startPoint.X, beamCenter.X))
                                            {
                                                ctype = this.data.endConType[4] - 1;
                                                crot = this.data.endConRot[4];
                                            }
                                            else
                                            {
                                                ctype = this.data.endConType[3] - 1;
                                                crot = this.data.endConRot[3];
                                            }
                                        }
                                    }
                                }
                            }

                            // Generate connection ...
                            if (tool != null && ptList != null)
                            {
                                bool ff = drc;

                                // Reached only when some branch set a tool. ptList is created for
                                // each pair, so it is never null here. ctype may still be -1 if
                                // the chosen setting was 0, and createConnection then does
                                // nothing.
                                createConnection(ctype, crot, tool, ptList, ff);
                            }
                        }
                    }
                } // end for j

            }

        } // End for i

    }

    /// <summary>
    /// Chooses tool and part for the door head from doorConTypes slot 2. When the slot is set,
    /// member i is the tool and j the part, if windowCorner is 0 or the slot's component name
    /// matches neither of two names read from EmbeddedStringTable. Otherwise the roles swap. When
    /// the slot is 0, tool is left as the caller had it (null), so no connection follows.
    /// </summary>
    private void makeDoorDorConnection2(List<FrameBeam> frameBeams, ref FrameBeam tool, ArrayList ptList, int i, int j, ref bool drc, ref int ctype, ref int crot)
    {
        int index = this.data.doorConTypes[2];
        if (index > 0)
        {
            int x = this.data.windowCorner;

            // The name is looked up at the 0-based index, the stored value minus one. Example:
            // slot value 5 reads componentNames[4].
            if (x == 0 
                || (this.data.componentNames[this.data.doorConTypes[2] - 1] != EmbeddedStringTable.GetString(23825)
                && this.data.componentNames[this.data.doorConTypes[2] - 1] != EmbeddedStringTable.GetString(23776)))
            {
                tool = frameBeams[i];
                ptList.Add(frameBeams[j].beam);
            }
            else
            {
                tool = frameBeams[j];
                ptList.Add(frameBeams[i].beam);
            }
        }
        // drc, ctype and crot are set whether or not the slot is used.
        drc = frameBeams[i].profileData.beamDirection == 1;
        ctype = this.data.doorConTypes[2] - 1;
        crot = this.data.doorConRots[2];
    }

    /// <summary>
    /// Same role choice as makeDoorDorConnection2, but for doorConTypes slot 3 and doorConRots slot
    /// 3.
    /// </summary>
    private void makeDoorDorConnection(List<FrameBeam> frameBeams, ref FrameBeam tool, ArrayList ptList, int i, int j, ref bool drc, ref int ctype, ref int crot)
    {
        int index = this.data.doorConTypes[3];
        if (index > 0)
        {
            int x = this.data.windowCorner;

            if (x == 0 
                || (this.data.componentNames[this.data.doorConTypes[3] - 1] != EmbeddedStringTable.GetString(23825)
                && this.data.componentNames[this.data.doorConTypes[3] - 1] != EmbeddedStringTable.GetString(23776)))
            {
                tool = frameBeams[i];
                ptList.Add(frameBeams[j].beam);
            }
            else
            {
                tool = frameBeams[j];
                ptList.Add(frameBeams[i].beam);
            }
        }
        drc = frameBeams[i].profileData.beamDirection == 1;
        ctype = this.data.doorConTypes[3] - 1;
        crot = this.data.doorConRots[3];
    }

    // When WinHorizontal and Vertical have same Z value
    private Constants.BeamType getMinimumDistanceType(int index, int jindex, List<FrameBeam> frameBeams)
    {
        // Returns the type of the first other member, in list order, whose grown box overlaps
        // member index's grown box. jindex and all inner horizontals are left out, and
        // innerVerticalProfile is returned when nothing matches. The caller has already found
        // member index's solid to be non-null. Example: a vertical touching both a top profile and
        // a horizontal window member reports whichever of the two comes first in the reversed
        // list.
        Solid sol = frameBeams[index].beam.GetSolid();


        Vector avec = new Vector(sol.MinimumPoint - sol.MaximumPoint);
        avec = avec.GetNormal();

        AABB Box = new AABB(sol.MinimumPoint + avec, sol.MaximumPoint - avec);


        // Default result, which the caller treats as the general vertical case.
        Constants.BeamType type = Constants.BeamType.innerVerticalProfile;
        for (int i = 0; i < frameBeams.Count; i++)
        {
            // Leaving out inner horizontals keeps a crossing rail from hiding the window or door
            // member being looked for.
            if (i != index && i != jindex && frameBeams[i].beamType != Constants.BeamType.innerHorizontalProfile)
            {
                Solid sol2 = frameBeams[i].beam.GetSolid();

                if (sol2 != null)
                {

                    Vector avec3 = new Vector(sol2.MinimumPoint - sol2.MaximumPoint);
                    avec3 = avec3.GetNormal();

                    AABB Box2 = new AABB(sol2.MinimumPoint + avec3, sol2.MaximumPoint - avec3);


                    if (Box.Collide(Box2))
                    {
                        // The break makes the first overlap win, even when a later member is
                        // closer.
                        type = frameBeams[i].beamType;
                        break;
                    }
                }
            }
        }

        return type;
 
    }

    // WinHorizontal and InnerHorizontal have same z value !!
    private TsM.Beam makeSecondaryPart(int index, int jindex, List<FrameBeam> frameBeams, ref List<int> guard)
    {
        // Looks for one more inner horizontal that overlaps member index's grown box, other than
        // jindex. Returns its beam, or null when there is none.
        Solid sol = frameBeams[index].beam.GetSolid();


        Vector avec = new Vector(sol.MinimumPoint - sol.MaximumPoint);
        avec = avec.GetNormal();

        AABB Box = new AABB(sol.MinimumPoint + avec, sol.MaximumPoint - avec);


        TsM.Beam returnBeam = null;
        // Starting at jindex + 1 means any member found has not yet been reached by the caller's j
        // loop. Putting its index into guard therefore stops it from being connected again on its
        // own.
        for (int i = jindex + 1; i < frameBeams.Count; i++)
        {
            if (i != index && i != jindex && frameBeams[i].beamType == Constants.BeamType.innerHorizontalProfile)
            {
                Solid sol2 = frameBeams[i].beam.GetSolid();

                if (sol2 != null)
                {

                    Vector avec3 = new Vector(sol2.MinimumPoint - sol2.MaximumPoint);
                    avec3 = avec3.GetNormal();

                    AABB Box2 = new AABB(sol2.MinimumPoint + avec3, sol2.MaximumPoint - avec3);


                    if (Box.Collide(Box2))
                    {
                        // Only the first match is taken, so a connection gets at most two parts.
                        returnBeam = frameBeams[i].beam;


                        // Guard the guard doesn't let through..
                        guard.Add(i);

                        break;
                    }
                }
            }
        }

        return returnBeam;
    }

    /// <summary>
    /// Maps a 0-based connection index to the kind stored in connectionTypes and creates it. Kind 1
    /// is a component by name, 2 a connection by name with number -200000, and 3 a connection whose
    /// number is the name parsed as an integer. Kind 4 adds bent end pieces to the first part, 5
    /// makes a Cope connection with number 141, and 6 a Plate welding connection with number 13.
    /// Other values do nothing.
    /// </summary>
    private void createConnection(int ctype, int crot, FrameBeam tool, ArrayList ptList, bool direction)
    {
        // Any exception in these steps, such as int.Parse failing on a non-numeric name for kind
        // 3, is caught and dropped. The caller then goes on with the next pair, with no prompt
        // shown.
        try
        {
            int ij = ctype;
            int i = 0;

            // A negative index, from a stored setting of 0, makes no connection.
            if (ij >= i)
            {
                // An index at or past the end of connectionTypes also makes no connection.
                if (this.data.connectionTypes.Length > ctype)
                {
                    int connectionType = this.data.connectionTypes[ctype];

                    switch (connectionType)
                    {
                        case 1:
                            // Passes index -1, so createConnectionType1 goes ahead only when the
                            // component name is not empty.
                            createConnectionType1(tool, ptList, -1, this.data.componentNames[ctype],
                                                        crot, this.data.confFiles[ctype], this.data.direction[ctype]);
                            break;

                        case 2:
                            createConnectionType2(tool, ptList, -200000, this.data.componentNames[ctype], crot, this.data.confFiles[ctype]);

                            break;

                        case 3:
                            createConnectionType2(tool, ptList, int.Parse(this.data.componentNames[ctype]), string.Empty, crot, this.data.confFiles[ctype]);
                            break;

                        case 4: // Bending a secondary beam...
                            // Only the first part in ptList is bent; a second part added by
                            // makeSecondaryPart plays no role here.
                            bendSecondaryBeam(tool.beam, ptList[0] as TsM.Beam, this.data.bendLengths[ctype], direction);
                            break;

                        case 5:  // Cope
                            createConnectionType2(tool, ptList, 141, "Cope", crot, this.data.confFiles[ctype]);
                            break;

                        case 6: // weld
                            createConnectionType2(tool, ptList, 13, "Plate welding",
                                                crot, this.data.confFiles[ctype]);
                            break;
                    }
                }
            }
        }
        catch { }

    }

    /// <summary>
    /// Adds a piece of length bendLength at each end of ptBeam, running parallel to the tool, and
    /// merges both pieces into ptBeam.
    /// </summary>
    private void bendSecondaryBeam(TsM.Beam tool, TsM.Beam ptBeam, double bendLength, bool direction)
    {

        bool checkHeight = Compare.GT(tool.StartPoint.Y, tool.EndPoint.Y);
        bool checkHeight2 = Compare.GT(tool.EndPoint.Y, tool.StartPoint.Y);

        bool checkHeight3 = Compare.GT(ptBeam.StartPoint.X, ptBeam.EndPoint.X);
        bool checkHeight4 = Compare.GT(ptBeam.EndPoint.X, ptBeam.StartPoint.X);

        Vector bentSpaceVector = new Vector();

        // The pieces run from the tool's start toward its end when the tool's Y and ptBeam's X
        // both fall, or both rise, from start to end; otherwise they run the reverse way. Example:
        // a tool from Y 0 to Y 1000 and ptBeam from X 0 to X 800 both rise. When either beam is
        // level in the compared coordinate, both tests fail and the reverse way is used.
        if( ( checkHeight && checkHeight3 ) || ( checkHeight2 && checkHeight4 ))
        {
            bentSpaceVector = new Vector(tool.EndPoint - tool.StartPoint);
        }
        else
        {
            bentSpaceVector = new Vector(tool.StartPoint - tool.EndPoint);
        }
        
        // Scaled to the bend length. In the example above, a bendLength of 150 gives (0,150,0).
        bentSpaceVector.Normalize(bendLength);

        // The start piece ends at ptBeam's start and the end piece begins at ptBeam's end, so both
        // touch ptBeam and point the same way. The example gives pieces (0,150)-(0,0) and
        // (800,0)-(800,150).
        LineSegment lineseg0 = new LineSegment(ptBeam.StartPoint + bentSpaceVector, ptBeam.StartPoint);
        LineSegment lineseg1 = new LineSegment(ptBeam.EndPoint, ptBeam.EndPoint + bentSpaceVector);

        createBentPart(lineseg0, ptBeam.Class, ptBeam.Profile, ptBeam.Material, tool, ptBeam, direction);
        createBentPart(lineseg1, ptBeam.Class, ptBeam.Profile, ptBeam.Material, tool, ptBeam, direction);

    }

    /// <summary>
    /// Inserts a new beam along lineSegment with ptBeam's profile and material and class "20".
    /// Depth comes from the tool, and plane and rotation from a FrameBeam built on the tool's
    /// rotation and plane. The new beam is then joined to ptBeam with a boolean add, so it becomes
    /// part of ptBeam's shape.
    /// </summary>
    private void createBentPart(LineSegment lineSegment, string cl, Profile profile, TsM.Material mat, 
                                TsM.Beam tool, TsM.Beam ptBeam, bool direction)
    {
        FrameBeam fb = new FrameBeam();
        // direction selects the first FrameProfile argument, 1 or 0. That argument, together with
        // data.frameDirection and the tool's rotation, gives the rotation set on the new beam.
        if (direction)
        {
            FrameProfile sp2 = new FrameProfile(1, tool.Position.Rotation, this.data.frameDirection);
            fb = new FrameBeam(sp2, tool.Position.Plane);
        }
        else
        {
            FrameProfile sp2 = new FrameProfile(0, tool.Position.Rotation, this.data.frameDirection);
            fb = new FrameBeam(sp2, tool.Position.Plane);
        }

        TsM.Beam beam1 = new Beam(lineSegment.Point1, lineSegment.Point2);
        beam1.Class = "20";
        beam1.Profile = profile;
        beam1.Material = mat;
        beam1.Position.Depth = tool.Position.Depth;
        beam1.Position.Plane = fb.plane;
        beam1.Position.Rotation = fb.profileData.beamRotation;
        // Must be inserted before the boolean part, which needs the operative part to exist in the
        // model.
        beam1.Insert();


        BooleanPart booleanPart = new BooleanPart();
        booleanPart.Father = ptBeam;
        booleanPart.OperativePart = beam1;
        // BOOLEAN_ADD makes beam1 add to the father's shape rather than cut it.
        booleanPart.Type = BooleanPart.BooleanTypeEnum.BOOLEAN_ADD;
        booleanPart.Insert();
    }

    /// <summary>
    /// Inserts a component named by name using two input points. The first is where ptPart's and
    /// nearBeam's centre lines cross, or nearBeam's start when they do not cross; the second lies
    /// 100 units from it along a direction vector. If insertion fails, the same settings are tried
    /// as a connection through createConnectionType2, and a prompt is shown only if that also
    /// fails.
    /// </summary>
    private void createConnectionType1(FrameBeam ptPart, ArrayList ptBeams, int index, string name, int where, string ff, int dir)
    {
        // The first part decides the crossing point and, for dir 0, the direction.
        TsM.Beam nearBeam = ptBeams[0] as TsM.Beam;
        if (name != string.Empty || index != -1)
        {
            Component compo = new Component();

            compo.Name = name;
            compo.Number = index;

            // With dir 0 the direction is nearBeam's start-minus-end vector, and otherwise
            // ptPart's. Example: with dir 0 and nearBeam running from X 0 to X 2000, the scaled
            // vector is (-100,0,0).
            Vector dvec = GetDirForMoveVecAlt((ptPart.beam), nearBeam, dir);

            dvec.Normalize(100);

            ComponentInput cinput = new ComponentInput();
            LineSegment linesegNear = new LineSegment(ptPart.beam.StartPoint, ptPart.beam.EndPoint);
            LineSegment linesegFar = new LineSegment(nearBeam.StartPoint, nearBeam.EndPoint);
            List<Point> intersections = new List<Point>();

            // Only the first crossing is used.
            Intersect.IntersectLineSegmentToLineSegment3D(linesegNear, linesegFar, ref intersections);

            if (intersections.Count > 0)
            {
                cinput.AddOneInputPosition(intersections[0]);
                cinput.AddOneInputPosition(intersections[0] + dvec);
            }
            else
            {
                cinput.AddOneInputPosition(nearBeam.StartPoint);
                cinput.AddOneInputPosition(nearBeam.StartPoint + dvec);

            }

            // MY is set to 0. The where code maps to the DR attribute: 1 to 0, 3 to 90, 2 to 180
            // and 4 to 270 degrees. Other values leave DR unset.
            compo.SetAttribute("MY", 0);

            if (where == 1)
            {
                compo.SetAttribute("DR", 0.0);
            }
            else if (where == 3)
            {
                compo.SetAttribute("DR", 90.0);
            }
            else if (where == 2)
            {
                compo.SetAttribute("DR", 180.0);
            }
            else if (where == 4)
            {
                compo.SetAttribute("DR", 270.0);
            }

            compo.SetComponentInput(cinput);
            // The attribute file is loaded after MY and DR have been set.
            compo.LoadAttributesFromFile(ff);


            if (!compo.Insert())
            {
                // The fallback reuses index, name, where and the file. createConnectionType2 shows
                // its own prompt if its retry fails.
                if (!createConnectionType2(ptPart, ptBeams, index, name, where, ff))
                {
                    Operation.DisplayPrompt(language.GetText("MSG_CONNINSERTFAIL") + ": " + compo.Name);
                }
            }
        }
    }

    /// <summary>
    /// Inserts a connection with ptPart as primary and ptBeams as secondaries. It returns false
    /// only when both the first attempt and the retry fail, and returns true without doing anything
    /// when name is empty and index is -1.
    /// </summary>
    private bool createConnectionType2(FrameBeam ptPart, ArrayList ptBeams, int index, string name, int where, string ff)
    {
        bool ok = true;
        if (name != string.Empty || index != -1)
        {
            Connection connType1 = new Connection();

            // For the two names read from EmbeddedStringTable here, a single part joined to a
            // window vertical or inner vertical goes through ModifyConnectionObject. That may move
            // the part's end, and it swaps the primary and secondary roles.
            bool bl = name == EmbeddedStringTable.GetString(23825) || name == EmbeddedStringTable.GetString(23715);

            if( bl )
            {

                if (ptBeams.Count == 1)
                {
                    if (ptPart.beamType == Constants.BeamType.innerVerticalProfile || 
                        ptPart.beamType == Constants.BeamType.windowProfile)
                    {
                        connType1 = ModifyConnectionObject(connType1, ptPart, ptBeams);
                    }
                    else
                    {
                        connType1.SetPrimaryObject(ptPart.beam);
                        connType1.SetSecondaryObjects(ptBeams);
                    }

                }
                else
                {
                    connType1.SetPrimaryObject(ptPart.beam);
                    connType1.SetSecondaryObjects(ptBeams);
                }

            }
            else
            {
                connType1.SetPrimaryObject(ptPart.beam);
                connType1.SetSecondaryObjects(ptBeams);
            }


            // The defaults are automatic direction off and an up vector of +Z. where changes them:
            // 0 turns on global Z automatic direction, 1 gives +Z, 2 -Z, 3 +X, 4 -X, 5 +Y and 6
            // -Y. Other values keep +Z.
            connType1.AutoDirectionType = AutoDirectionTypeEnum.AUTODIR_NA;
            connType1.Name = name;
            connType1.Number = index;
            connType1.PositionType = PositionTypeEnum.MIDDLE_PLANE;
            connType1.UpVector = new Vector(0.0, 0.0, 1000.0);
            if (where == 0)
            {
                connType1.AutoDirectionType = AutoDirectionTypeEnum.AUTODIR_GLOBAL_Z;
            }
            else if (where == 4)
            {
                connType1.UpVector = new Vector(-1000.0, 0.0, 0.0);
            }
            else if (where == 3)
            {
                connType1.UpVector = new Vector(1000.0, 0.0, 0.0);
            }
            else if (where == 2)
            {
                connType1.UpVector = new Vector(0.0, 0.0, -1000.0);
            }
            else if (where == 1)
            {
                connType1.UpVector = new Vector(0.0, 0.0, 1000.0);
            }
            else if (where == 6)
            {
                connType1.UpVector = new Vector(0.0, -1000.0, 0.0);
            }
            else if (where == 5)
            {
                connType1.UpVector = new Vector(0.0, 1000.0, 0.0);
            }
            // Loaded after the up vector and direction are set.
            connType1.LoadAttributesFromFile(ff);

            // Retries when insertion fails or the connection does not report STATUS_OK, after
            // deleting the failed connection. The retry checks only the Insert result, not the
            // status.
            if (!connType1.Insert() || connType1.Status != ConnectionStatusEnum.STATUS_OK)
            {
                connType1.Delete();
                // With one part and a name other than the two special ones, the primary and the
                // part swap roles. For the special names with one part, ModifyConnectionObject is
                // applied instead. With several parts, the retry uses the same objects.
                if (ptBeams.Count == 1 && name != EmbeddedStringTable.GetString(23825) && name != EmbeddedStringTable.GetString(23715))
                {
                    connType1.SetPrimaryObject(ptBeams[0] as TsM.Beam);
                    connType1.SetSecondaryObject(ptPart.beam);
                }
                else if(connType1.Status != ConnectionStatusEnum.STATUS_OK)
                {
                    if (name == EmbeddedStringTable.GetString(23825) || name == EmbeddedStringTable.GetString(23715))
                    {
                        if (ptBeams.Count == 1)
                        {
                            connType1 = ModifyConnectionObject(connType1, ptPart, ptBeams);
                        }
                    }

                }

                if (!connType1.Insert())
                {
                    Operation.DisplayPrompt(language.GetText("MSG_CONNECTION_CREATION_FAILED") + ": " + connType1.Name);
                    ok = false;
                }
            }
        }
        
        return ok;
    }

    /// <summary>
    /// Makes the single part ba the primary and ptPart's beam the secondary. Before that, unless
    /// the centre lines cross and neither end of ba lies on ptPart's line, one end of ba is moved
    /// in X to the edge of ptPart's solid and ba is modified in the model.
    /// </summary>
    private Connection ModifyConnectionObject(Connection connType1, FrameBeam ptPart, ArrayList ptBeams)
    {

        List<double> list = PlasterWall.GetProfileData(ptPart.profileData.beamProfile);

        double num = list[1]; // height of the beam..

        TsM.Beam ba = ptBeams[0] as TsM.Beam;

        LineSegment lineSegment = new LineSegment(ptPart.startPoint, ptPart.endPoint);
        LineSegment lineSegment2 = new LineSegment(ba.StartPoint, ba.EndPoint);
        // b is true only when both ends of ba lie off ptPart's segment. If either end touches it,
        // the end move below runs even when the lines cross.
        bool b = (Compare.NZ(Distance.PointToLineSegment(ba.StartPoint, lineSegment)) && 
            Compare.NZ(Distance.PointToLineSegment(ba.EndPoint, lineSegment)));

        List<Point> intersections = new List<Point>();

        if (!(Intersect.IntersectLineSegmentToLineSegment3D(lineSegment, lineSegment2, ref intersections) && b))
        {
                SetPlane setPlane = new SetPlane(this.data.model);
                
                setPlane.AddPoints(new Point[]
                {
                    ptPart.startPoint,
                    ptPart.endPoint
                });
                setPlane.AddModelObjects(new TsM.ModelObject[]
                {
                    ptPart.beam,
                    ba
                });
                // The points and both objects are registered with setPlane before Begin with ba's
                // coordinate system. The distances and the X change below are made between Begin
                // and End.
                setPlane.Begin(ba.GetCoordinateSystem());
                Line line = new Line(ptPart.startPoint, ptPart.endPoint);
                double distance = Distance.PointToLine(ba.StartPoint, line);
                double distance2 = Distance.PointToLine(ba.EndPoint, line);

                Solid sol = ptPart.beam.GetSolid();

                // The end nearer ptPart's line is moved: when the start is nearer, start X is set
                // to the solid's minimum X; otherwise end X is set to its maximum X. Example:
                // distances of 20 and 900 move the start, and equal distances move the end.
                if( Compare.LT(distance, distance2) )
                {
                    ba.StartPoint.X =  sol.MinimumPoint.X;
                }
                else
                {
                    ba.EndPoint.X = sol.MaximumPoint.X;
                }

                // Applies the moved end in the model before setPlane.End.
                ba.Modify();
                setPlane.End();

        }

        // The part becomes the primary and ptPart's beam the secondary, the reverse of the default
        // roles.
        connType1.SetPrimaryObject(ba);
        
        connType1.SetSecondaryObject(ptPart.beam);


        return connType1;
    }

    /// <summary>
    /// Sets the choice from winConTypes slot 2. Member i is the tool unless windowCorner is
    /// non-zero and the slot's component name matches one of two names read from
    /// EmbeddedStringTable, in which case j is the tool. When the slot is 0, tool stays null and
    /// ctype becomes -1.
    /// </summary>
    private void makeWinVerHorConnection(List<FrameBeam> frameBeams, ref FrameBeam tool, ArrayList ptList, int i, int j, ref bool drc, ref int ctype, ref int crot)
    {
        int index = this.data.winConTypes[2];
        if (index > 0)
        {
            int x = this.data.windowCorner;

            if (x == 0 
                || (this.data.componentNames[this.data.winConTypes[2] - 1] != EmbeddedStringTable.GetString(23825)
                && this.data.componentNames[this.data.winConTypes[2] - 1] != EmbeddedStringTable.GetString(23776)))
            {
                tool = frameBeams[i];
                ptList.Add(frameBeams[j].beam);
            }
            else
            {
                tool = frameBeams[j];
                ptList.Add(frameBeams[i].beam);
            }
        }
        drc = frameBeams[i].profileData.beamDirection == 1;
        ctype = this.data.winConTypes[2] - 1;
        crot = this.data.winConRots[2];
    }

    /// <summary>
    /// Same role choice as makeWinVerHorConnection, for winConTypes and winConRots slot 3.
    /// </summary>
    private void makeWinVerHorConnection2(List<FrameBeam> frameBeams, ref FrameBeam tool, ArrayList ptList, int i, int j, ref bool drc, ref int ctype, ref int crot)
    {
        int index = this.data.winConTypes[3];
        if (index > 0)
        {
            int x = this.data.windowCorner;

            if (x == 0 
                || (this.data.componentNames[this.data.winConTypes[3] - 1] != EmbeddedStringTable.GetString(23825)
                && this.data.componentNames[this.data.winConTypes[3] - 1] != EmbeddedStringTable.GetString(23776)))
            {
                tool = frameBeams[i];
                ptList.Add(frameBeams[j].beam);
            }
            else
            {
                tool = frameBeams[j];
                ptList.Add(frameBeams[i].beam);
            }
        }
        drc = frameBeams[i].profileData.beamDirection == 1;
        ctype = this.data.winConTypes[3] - 1;
        crot = this.data.winConRots[3];
    }

    /// <summary>
    /// Same role choice, for winConTypes and winConRots slot 4.
    /// </summary>
    private void makeWinVerHorConnection3(List<FrameBeam> frameBeams, ref FrameBeam tool, ArrayList ptList, int i, int j, ref bool drc, ref int ctype, ref int crot)
    {
        int index = this.data.winConTypes[4];
        if (index > 0)
        {
            int x = this.data.windowCorner;

            if (x == 0 
                || (this.data.componentNames[this.data.winConTypes[4] - 1] != EmbeddedStringTable.GetString(23825)
                && this.data.componentNames[this.data.winConTypes[4] - 1] != EmbeddedStringTable.GetString(23776)))
            {
                tool = frameBeams[i];
                ptList.Add(frameBeams[j].beam);
            }
            else
            {
                tool = frameBeams[j];
                ptList.Add(frameBeams[i].beam);
            }
        }
        drc = frameBeams[i].profileData.beamDirection == 1;
        ctype = this.data.winConTypes[4] - 1;
        crot = this.data.winConRots[4];
    }

    /// <summary>
    /// Same role choice, for winConTypes and winConRots slot 5.
    /// </summary>
    private void makeWinVerHorConnection4(List<FrameBeam> frameBeams, ref FrameBeam tool, ArrayList ptList, int i, int j, ref bool drc, ref int ctype, ref int crot)
    {
        int index = this.data.winConTypes[5];
        if (index > 0)
        {
            int x = this.data.windowCorner;

            if (x == 0 
                || (this.data.componentNames[this.data.winConTypes[5] - 1] != EmbeddedStringTable.GetString(23825)
                && this.data.componentNames[this.data.winConTypes[5] - 1] != EmbeddedStringTable.GetString(23776)))
            {
                tool = frameBeams[i];
                ptList.Add(frameBeams[j].beam);
            }
            else
            {
                tool = frameBeams[j];
                ptList.Add(frameBeams[i].beam);
            }
        }
        drc = frameBeams[i].profileData.beamDirection == 1;
        ctype = this.data.winConTypes[5] - 1;
        crot = this.data.winConRots[5];
    }

    /// <summary>
    /// The result depends only on rot: near's start-minus-end vector when rot is 0, and begin's
    /// otherwise. It is returned unscaled; the caller scales it to 100.
    /// </summary>
    private Vector GetDirForMoveVecAlt(TsM.Beam begin, TsM.Beam near, int rot)
    {
        bool checkHeight = Compare.GT(begin.StartPoint.Y, begin.EndPoint.Y);
        bool checkHeight2 = Compare.GT(begin.EndPoint.Y, begin.StartPoint.Y);
        bool checkHeight3 = Compare.GT(near.StartPoint.X, near.EndPoint.X);
        bool checkHeight4 = Compare.GT(near.EndPoint.X, near.StartPoint.X);
        Vector result = new Vector();
        bool flag = rot == 0;
        if (flag)
        {
            result = new Vector(near.StartPoint - near.EndPoint);
        }
        else
        {
            result = new Vector(begin.StartPoint - begin.EndPoint);
        }
        return result;
    }

    /// <summary>
    /// Passes the file name Language.xml to CSLocalization; the table supplies the MSG_ texts for
    /// the failure prompts.
    /// </summary>
    private void Initialize()
    {
        this.language = new CSLocalization("Language.xml");
    }

}
