/*
 * Computes offsets and distance tables for six plate slots at a wall end, where slots 0-2 and 3-5
 * form two groups of up to three layers. UpdateOffsets rewrites the caller's offsets list and the
 * ref frameOffset from gaps, detail and connection codes, and thicknesses of the second wall's
 * plates. UpdateWallPlateDistances turns offsets into distances measured from the smallest offset:
 * a front call inserts a new row, then a back call fills that row's second half. The private
 * helpers read the layer array, order flag and plate list given to the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using pelnovel;

namespace CyreNex
{
    // Class responsible for calculating end details.
    public class EndDetails
    {
        /// <summary>
        /// Six layer codes, one per slot, where 0 means the slot is empty; GetPlateSide counts
        /// entries above 0, while GetPlateOffset tests entries for non-zero.
        /// </summary>
        int[] _plateLayers;

        /// <summary>
        /// Order flag: case 3 of detail 1 tests it for exactly 1, while GetPlateSide tests it for 0
        /// versus any other value, so a value such as 2 acts like 1 in GetPlateSide but like 0 in
        /// UpdateOffsets.
        /// </summary>
        int _platesOrder;

        /// <summary>
        /// Plate definitions looked up by 1-based plate numbers in GetPlateThickness, so number n
        /// reads element n - 1.
        /// </summary>
        List<Plates> _plates;

        // Creates new end details.
        public EndDetails(int[] plateLayers, int platesOrder, List<Plates> plates)
        {
            // References are kept, not copied, so changes the caller later makes to the array or
            // list show up in every later call.
            _plates = plates;
            _plateLayers = plateLayers;
            _platesOrder = platesOrder;
        }

        // Updates the offsets of the wall's plates according to plate
        // configuration and second wall's side.
        public List<double> UpdateOffsets(List<double> offsets, int secondWallSide, int detail, int connectionDetail, int connectionDetailB, int[] secondWallPlates, double secondWallThickness,
            ref double frameOffset, double gapNear, double gapFar, double gapNearShort, double gapFarShort, double gapB, double gapShortB, double gap)
        {
            int plateSide = GetPlateSide(secondWallSide);

            // Each entry of secondWallPlates is a 1-based plate number, with 0 for none, so an
            // absent plate adds 0 to every sum below; the array needs at least six entries. Entry
            // 1 gives the long thickness and entry 0 the short one.
            double plateThicknessLong = GetPlateThickness(secondWallPlates[1]);
            double plateThicknessShort = GetPlateThickness(secondWallPlates[0]);

            // Entries 2 to 5 go through the same thickness lookup, so beltPositionEdge and
            // beltPosition hold plate thicknesses as well; those two and beltThicknessSecond are
            // used only under detail 3.
            double beltThickness = GetPlateThickness(secondWallPlates[2]);
            double beltPositionEdge = GetPlateThickness(secondWallPlates[3]);
            double beltPosition = GetPlateThickness(secondWallPlates[4]);
            double beltThicknessSecond = GetPlateThickness(secondWallPlates[5]);

            
            // Detail 1 sets all six offsets through GetPlateOffset, which picks a gap per slot
            // from which earlier layers of its group are present; the offsets list needs at least
            // six entries. A detail other than 1, 2 or 3 leaves both offsets and frameOffset as
            // passed in.
            if (detail == 1)
            {
                // Set before the switch, so frameOffset becomes gap even when connectionDetail
                // matches no case and the offsets stay unchanged.
                frameOffset = gap;
                switch (connectionDetail)
                {
                    // Case 0 passes the gaps unchanged; cases 1 and 2 negate gapNear, and case 2
                    // also negates gapNearShort, while gapB keeps its sign. For example with
                    // gapNear 10, slot 0 gets 10 in case 0 and -10 in cases 1 and 2.
                    case 0:
                        offsets[0] = GetPlateOffset(1, gapNear, gapNearShort, gapB);
                        offsets[1] = GetPlateOffset(2, gapNear, gapNearShort, gapB);
                        offsets[2] = GetPlateOffset(3, gapNear, gapNearShort, gapB);
                        offsets[3] = GetPlateOffset(4, gapNear, gapNearShort, gapB);
                        offsets[4] = GetPlateOffset(5, gapNear, gapNearShort, gapB);
                        offsets[5] = GetPlateOffset(6, gapNear, gapNearShort, gapB);
                        break;
                    case 1:
                        offsets[0] = GetPlateOffset(1, -gapNear, gapNearShort, gapB);
                        offsets[1] = GetPlateOffset(2, -gapNear, gapNearShort, gapB);
                        offsets[2] = GetPlateOffset(3, -gapNear, gapNearShort, gapB);
                        offsets[3] = GetPlateOffset(4, -gapNear, gapNearShort, gapB);
                        offsets[4] = GetPlateOffset(5, -gapNear, gapNearShort, gapB); 
                        offsets[5] = GetPlateOffset(6, -gapNear, gapNearShort, gapB);
                        break;
                    case 2:
                        offsets[0] = GetPlateOffset(1, -gapNear, -gapNearShort, gapB);
                        offsets[1] = GetPlateOffset(2, -gapNear, -gapNearShort, gapB);
                        offsets[2] = GetPlateOffset(3, -gapNear, -gapNearShort, gapB);
                        offsets[3] = GetPlateOffset(4, -gapNear, -gapNearShort, gapB);
                        offsets[4] = GetPlateOffset(5, -gapNear, -gapNearShort, gapB);
                        offsets[5] = GetPlateOffset(6, -gapNear, -gapNearShort, gapB);
                        break;
                    // Case 3 splits the groups: one group takes the far gaps (gapFar, gapFarShort,
                    // gapShortB) and the other the near gaps; the writes touch disjoint slots, so
                    // their order does not change the result.
                    case 3:
                        // With _platesOrder 1 slots 3-5 are far and 0-2 near; any other value puts
                        // slots 0-2 far and 3-5 near.
                        if (_platesOrder == 1)
                        {
                            offsets[3] = GetPlateOffset(4, gapFar, gapFarShort, gapShortB);
                            offsets[4] = GetPlateOffset(5, gapFar, gapFarShort, gapShortB);
                            offsets[5] = GetPlateOffset(6, gapFar, gapFarShort, gapShortB);
                            offsets[0] = GetPlateOffset(1, gapNear, gapNearShort, gapB);
                            offsets[1] = GetPlateOffset(2, gapNear, gapNearShort, gapB);
                            offsets[2] = GetPlateOffset(3, gapNear, gapNearShort, gapB);
                        }
                        else
                        {
                            offsets[0] = GetPlateOffset(1, gapFar, gapFarShort, gapShortB);
                            offsets[1] = GetPlateOffset(2, gapFar, gapFarShort, gapShortB);
                            offsets[2] = GetPlateOffset(3, gapFar, gapFarShort, gapShortB);
                            offsets[3] = GetPlateOffset(4, gapNear, gapNearShort, gapB);
                            offsets[4] = GetPlateOffset(5, gapNear, gapNearShort, gapB);
                            offsets[5] = GetPlateOffset(6, gapNear, gapNearShort, gapB);
                        }
                        break;
                }   
            }
            else if (detail == 2)
            {
                // Detail 2 works in two passes on opposite groups: this switch sets frameOffset
                // and the far group, slots 3-5 when secondWallSide is 0 and slots 0-2 otherwise,
                // then the connectionDetailB switch sets the other group. A connectionDetail
                // outside 0-5 leaves frameOffset and the far group as passed in.
                switch (connectionDetail)
                {
                    // Cases stack thicknesses onto gap and gapFar: 0 adds the belt, 1 belt plus
                    // long, 2 belt, long and short. For example gapFar 10, belt 20, long 12.5 and
                    // short 15 give far offsets 30, 42.5 and 57.5 in cases 0, 1 and 2.
                    case 0:
                        // In cases 0 to 2 frameOffset gets the same stacked thicknesses as the far
                        // offsets, measured from gap instead of gapFar.
                        frameOffset = gap + beltThickness;
                        // Any secondWallSide other than 0 selects slots 0-2, the same as 1.
                        if (secondWallSide == 0)
                        {
                            offsets[3] = gapFar + beltThickness;
                            offsets[4] = gapFar + beltThickness;
                            offsets[5] = gapFar + beltThickness;
                        }
                        else
                        {
                            offsets[0] = gapFar + beltThickness;
                            offsets[1] = gapFar + beltThickness;
                            offsets[2] = gapFar + beltThickness;
                        }
                        break;
                    case 1:
                        frameOffset = gap + beltThickness + plateThicknessLong;
                        if (secondWallSide == 0)
                        {
                            offsets[3] = gapFar + beltThickness + plateThicknessLong;
                            offsets[4] = gapFar + beltThickness + plateThicknessLong;
                            offsets[5] = gapFar + beltThickness + plateThicknessLong;
                        }
                        else
                        {
                            offsets[0] = gapFar + beltThickness + plateThicknessLong;
                            offsets[1] = gapFar + beltThickness + plateThicknessLong;
                            offsets[2] = gapFar + beltThickness + plateThicknessLong;
                        }
                        break;
                    case 2:
                        frameOffset = gap + beltThickness + plateThicknessLong + plateThicknessShort;
                        if (secondWallSide == 0)
                        {
                            offsets[3] = gapFar + beltThickness + plateThicknessLong + plateThicknessShort;
                            offsets[4] = gapFar + beltThickness + plateThicknessLong + plateThicknessShort;
                            offsets[5] = gapFar + beltThickness + plateThicknessLong + plateThicknessShort;
                        }
                        else
                        {
                            offsets[0] = gapFar + beltThickness + plateThicknessLong + plateThicknessShort;
                            offsets[1] = gapFar + beltThickness + plateThicknessLong + plateThicknessShort;
                            offsets[2] = gapFar + beltThickness + plateThicknessLong + plateThicknessShort;
                        }
                        break;
                    // Cases 3, 4 and 5 add less to frameOffset than to the far offsets: case 3
                    // leaves the short plate out of the frame, case 4 leaves out both long and
                    // short, and case 5 uses belt plus long for the offsets but only the belt for
                    // the frame.
                    case 3:
                        frameOffset = gap + beltThickness + plateThicknessLong;
                        if (secondWallSide == 0)
                        {
                            offsets[3] = gapFar + beltThickness + plateThicknessLong + plateThicknessShort;
                            offsets[4] = gapFar + beltThickness + plateThicknessLong + plateThicknessShort;
                            offsets[5] = gapFar + beltThickness + plateThicknessLong + plateThicknessShort;
                        }
                        else
                        {
                            offsets[0] = gapFar + beltThickness + plateThicknessLong + plateThicknessShort;
                            offsets[1] = gapFar + beltThickness + plateThicknessLong + plateThicknessShort;
                            offsets[2] = gapFar + beltThickness + plateThicknessLong + plateThicknessShort;
                        }
                        break;
                    case 4:
                        frameOffset = gap + beltThickness;
                        if (secondWallSide == 0)
                        {
                            offsets[3] = gapFar + beltThickness + plateThicknessLong + plateThicknessShort;
                            offsets[4] = gapFar + beltThickness + plateThicknessLong + plateThicknessShort;
                            offsets[5] = gapFar + beltThickness + plateThicknessLong + plateThicknessShort;
                        }
                        else
                        {
                            offsets[0] = gapFar + beltThickness + plateThicknessLong + plateThicknessShort;
                            offsets[1] = gapFar + beltThickness + plateThicknessLong + plateThicknessShort;
                            offsets[2] = gapFar + beltThickness + plateThicknessLong + plateThicknessShort;
                        }
                        break;
                    case 5:
                        frameOffset = gap + beltThickness;
                        if (secondWallSide == 0)
                        {
                            offsets[3] = gapFar + beltThickness + plateThicknessLong;
                            offsets[4] = gapFar + beltThickness + plateThicknessLong;
                            offsets[5] = gapFar + beltThickness + plateThicknessLong;
                        }
                        else
                        {
                            offsets[0] = gapFar + beltThickness + plateThicknessLong;
                            offsets[1] = gapFar + beltThickness + plateThicknessLong;
                            offsets[2] = gapFar + beltThickness + plateThicknessLong;
                        }
                        break;
                }
                // The near group is written after the far group and never overlaps it, since both
                // choose their slots from the same secondWallSide test. Codes stack near
                // thicknesses: 0 is gapNear alone, 1 adds the belt, 2 belt and long, 3 belt, long
                // and short; any other code leaves the near slots as passed in.
                switch (connectionDetailB)
                {
                    case 0:
                        // secondWallSide 0 puts the near group in slots 0-2, opposite the far
                        // group in slots 3-5.
                        if (secondWallSide == 0)
                        {
                            offsets[0] = gapNear;
                            offsets[1] = gapNear;
                            offsets[2] = gapNear;
                        }
                        else
                        {
                            offsets[3] = gapNear;
                            offsets[4] = gapNear;
                            offsets[5] = gapNear;
                        }
                        break;
                    case 1:
                        if (secondWallSide == 0)
                        {
                            offsets[0] = gapNear + beltThickness;
                            offsets[1] = gapNear + beltThickness;
                            offsets[2] = gapNear + beltThickness;
                        }
                        else
                        {
                            offsets[3] = gapNear + beltThickness;
                            offsets[4] = gapNear + beltThickness;
                            offsets[5] = gapNear + beltThickness;
                        }
                        break;
                    case 2:
                        if (secondWallSide == 0)
                        {
                            offsets[0] = gapNear + beltThickness + plateThicknessLong;
                            offsets[1] = gapNear + beltThickness + plateThicknessLong;
                            offsets[2] = gapNear + beltThickness + plateThicknessLong;
                        }
                        else
                        {
                            offsets[3] = gapNear + beltThickness + plateThicknessLong;
                            offsets[4] = gapNear + beltThickness + plateThicknessLong;
                            offsets[5] = gapNear + beltThickness + plateThicknessLong;
                        }
                        break;
                    case 3:
                        if (secondWallSide == 0)
                        {
                            offsets[0] = gapNear + beltThickness + plateThicknessLong + plateThicknessShort;
                            offsets[1] = gapNear + beltThickness + plateThicknessLong + plateThicknessShort;
                            offsets[2] = gapNear + beltThickness + plateThicknessLong + plateThicknessShort;
                        }
                        else
                        {
                            offsets[3] = gapNear + beltThickness + plateThicknessLong + plateThicknessShort;
                            offsets[4] = gapNear + beltThickness + plateThicknessLong + plateThicknessShort;
                            offsets[5] = gapNear + beltThickness + plateThicknessLong + plateThicknessShort;
                        }
                        break;
                }
            }
            else if (detail == 3)
            {
                // Sum of the second wall's long, short and belt plate thicknesses, added to every
                // frame and far offset below together with secondWallThickness.
                double secondWallPlatesThicknessAll = plateThicknessLong + plateThicknessShort + beltThickness;
                // Detail 3 uses the same two-pass layout as detail 2, but each case adds a subset
                // of beltPositionEdge (E), beltPosition (P) and beltThicknessSecond (S). Frame/far
                // subsets are 0: EPS/EPS, 1: EP/EP, 2: E/E, 3: none/none, 4: EP/EPS, 5: E/EPS, 6:
                // none/EPS, 7: E/EP, 8: none/EP, 9: none/E. Codes outside 0-9 leave frameOffset
                // and the far group unchanged.
                switch (connectionDetail)
                {
                    // For example gap 5, gapFar 10, secondWallThickness 100, long, short and belt
                    // 10 each and E, P, S 2 each give frameOffset 5 + 100 + 6 + 30 = 141 and far
                    // offsets 146.
                    case 0:
                        frameOffset = gap + secondWallThickness + beltPositionEdge+beltPosition+beltThicknessSecond + secondWallPlatesThicknessAll;
                        if (secondWallSide == 0)
                        {
                            offsets[3] = gapFar + secondWallThickness + beltPositionEdge+beltPosition+beltThicknessSecond + secondWallPlatesThicknessAll;
                            offsets[4] = gapFar + secondWallThickness + beltPositionEdge+beltPosition+beltThicknessSecond + secondWallPlatesThicknessAll;
                            offsets[5] = gapFar + secondWallThickness + beltPositionEdge+beltPosition+beltThicknessSecond + secondWallPlatesThicknessAll;
                        }
                        else
                        {
                            offsets[0] = gapFar + secondWallThickness + beltPositionEdge+beltPosition+beltThicknessSecond + secondWallPlatesThicknessAll;
                            offsets[1] = gapFar + secondWallThickness + beltPositionEdge+beltPosition+beltThicknessSecond + secondWallPlatesThicknessAll;
                            offsets[2] = gapFar + secondWallThickness + beltPositionEdge+beltPosition+beltThicknessSecond + secondWallPlatesThicknessAll;
                        }
                        break;
                    case 1:
                        frameOffset = gap + secondWallThickness + beltPositionEdge+beltPosition + secondWallPlatesThicknessAll;
                        if (secondWallSide == 0)
                        {
                            offsets[3] = gapFar + secondWallThickness + beltPositionEdge+beltPosition + secondWallPlatesThicknessAll;
                            offsets[4] = gapFar + secondWallThickness + beltPositionEdge+beltPosition + secondWallPlatesThicknessAll;
                            offsets[5] = gapFar + secondWallThickness + beltPositionEdge+beltPosition + secondWallPlatesThicknessAll;
                        }
                        else
                        {
                            offsets[0] = gapFar + secondWallThickness + beltPositionEdge+beltPosition + secondWallPlatesThicknessAll;
                            offsets[1] = gapFar + secondWallThickness + beltPositionEdge+beltPosition + secondWallPlatesThicknessAll;
                            offsets[2] = gapFar + secondWallThickness + beltPositionEdge+beltPosition + secondWallPlatesThicknessAll;
                        }
                        break;
                    case 2:
                        frameOffset = gap + secondWallThickness + beltPositionEdge + secondWallPlatesThicknessAll;
                        if (secondWallSide == 0)
                        {
                            offsets[3] = gapFar + secondWallThickness + beltPositionEdge + secondWallPlatesThicknessAll;
                            offsets[4] = gapFar + secondWallThickness + beltPositionEdge + secondWallPlatesThicknessAll;
                            offsets[5] = gapFar + secondWallThickness + beltPositionEdge + secondWallPlatesThicknessAll;
                        }
                        else
                        {
                            offsets[0] = gapFar + secondWallThickness + beltPositionEdge + secondWallPlatesThicknessAll;
                            offsets[1] = gapFar + secondWallThickness + beltPositionEdge + secondWallPlatesThicknessAll;
                            offsets[2] = gapFar + secondWallThickness + beltPositionEdge + secondWallPlatesThicknessAll;
                        }
                        break;
                    case 3:
                        frameOffset = gap + secondWallThickness + secondWallPlatesThicknessAll;
                        if (secondWallSide == 0)
                        {
                            offsets[3] = gapFar + secondWallThickness + secondWallPlatesThicknessAll;
                            offsets[4] = gapFar + secondWallThickness + secondWallPlatesThicknessAll;
                            offsets[5] = gapFar + secondWallThickness + secondWallPlatesThicknessAll;
                        }
                        else
                        {
                            offsets[0] = gapFar + secondWallThickness + secondWallPlatesThicknessAll;
                            offsets[1] = gapFar + secondWallThickness + secondWallPlatesThicknessAll;
                            offsets[2] = gapFar + secondWallThickness + secondWallPlatesThicknessAll;
                        }
                        break;
                    // From this case on the far offsets include more of E, P and S than
                    // frameOffset, so the far group sits beyond the frame by those extra
                    // thicknesses plus the difference between gapFar and gap.
                    case 4:
                        frameOffset = gap + secondWallThickness + beltPositionEdge+beltPosition + secondWallPlatesThicknessAll;
                        if (secondWallSide == 0)
                        {
                            offsets[3] = gapFar + secondWallThickness + beltPositionEdge+beltPosition+beltThicknessSecond + secondWallPlatesThicknessAll;
                            offsets[4] = gapFar + secondWallThickness + beltPositionEdge+beltPosition+beltThicknessSecond + secondWallPlatesThicknessAll;
                            offsets[5] = gapFar + secondWallThickness + beltPositionEdge+beltPosition+beltThicknessSecond + secondWallPlatesThicknessAll;
                        }
                        else
                        {
                            offsets[0] = gapFar + secondWallThickness + beltPositionEdge+beltPosition+beltThicknessSecond + secondWallPlatesThicknessAll;
                            offsets[1] = gapFar + secondWallThickness + beltPositionEdge+beltPosition+beltThicknessSecond + secondWallPlatesThicknessAll;
                            offsets[2] = gapFar + secondWallThickness + beltPositionEdge+beltPosition+beltThicknessSecond + secondWallPlatesThicknessAll;
                        }
                        break;
                    case 5:
                        frameOffset = gap + secondWallThickness + beltPositionEdge + secondWallPlatesThicknessAll;
                        if (secondWallSide == 0)
                        {
                            offsets[3] = gapFar + secondWallThickness + beltPositionEdge+beltPosition+beltThicknessSecond + secondWallPlatesThicknessAll;
                            offsets[4] = gapFar + secondWallThickness + beltPositionEdge+beltPosition+beltThicknessSecond + secondWallPlatesThicknessAll;
                            offsets[5] = gapFar + secondWallThickness + beltPositionEdge+beltPosition+beltThicknessSecond + secondWallPlatesThicknessAll;
                        }
                        else
                        {
                            offsets[0] = gapFar + secondWallThickness + beltPositionEdge+beltPosition+beltThicknessSecond + secondWallPlatesThicknessAll;
                            offsets[1] = gapFar + secondWallThickness + beltPositionEdge+beltPosition+beltThicknessSecond + secondWallPlatesThicknessAll;
                            offsets[2] = gapFar + secondWallThickness + beltPositionEdge+beltPosition+beltThicknessSecond + secondWallPlatesThicknessAll;
                        }
                        break;
                    case 6:
                        frameOffset = gap + secondWallThickness + secondWallPlatesThicknessAll;
                        if (secondWallSide == 0)
                        {
                            offsets[3] = gapFar + secondWallThickness + beltPositionEdge+beltPosition+beltThicknessSecond + secondWallPlatesThicknessAll;
                            offsets[4] = gapFar + secondWallThickness + beltPositionEdge+beltPosition+beltThicknessSecond + secondWallPlatesThicknessAll;
                            offsets[5] = gapFar + secondWallThickness + beltPositionEdge+beltPosition+beltThicknessSecond + secondWallPlatesThicknessAll;
                        }
                        else
                        {
                            offsets[0] = gapFar + secondWallThickness + beltPositionEdge+beltPosition+beltThicknessSecond + secondWallPlatesThicknessAll;
                            offsets[1] = gapFar + secondWallThickness + beltPositionEdge+beltPosition+beltThicknessSecond + secondWallPlatesThicknessAll;
                            offsets[2] = gapFar + secondWallThickness + beltPositionEdge+beltPosition+beltThicknessSecond + secondWallPlatesThicknessAll;
                        }
                        break;
                    case 7:
                        frameOffset = gap + secondWallThickness + beltPositionEdge + secondWallPlatesThicknessAll;
                        if (secondWallSide == 0)
                        {
                            offsets[3] = gapFar + secondWallThickness + beltPositionEdge+beltPosition + secondWallPlatesThicknessAll;
                            offsets[4] = gapFar + secondWallThickness + beltPositionEdge+beltPosition + secondWallPlatesThicknessAll;
                            offsets[5] = gapFar + secondWallThickness + beltPositionEdge+beltPosition + secondWallPlatesThicknessAll;
                        }
                        else
                        {
                            offsets[0] = gapFar + secondWallThickness + beltPositionEdge+beltPosition + secondWallPlatesThicknessAll;
                            offsets[1] = gapFar + secondWallThickness + beltPositionEdge+beltPosition + secondWallPlatesThicknessAll;
                            offsets[2] = gapFar + secondWallThickness + beltPositionEdge+beltPosition + secondWallPlatesThicknessAll;
                        }
                        break;
                    case 8:
                        frameOffset = gap + secondWallThickness + secondWallPlatesThicknessAll;
                        if (secondWallSide == 0)
                        {
                            offsets[3] = gapFar + secondWallThickness + beltPositionEdge+beltPosition + secondWallPlatesThicknessAll;
                            offsets[4] = gapFar + secondWallThickness + beltPositionEdge+beltPosition + secondWallPlatesThicknessAll;
                            offsets[5] = gapFar + secondWallThickness + beltPositionEdge+beltPosition + secondWallPlatesThicknessAll;
                        }
                        else
                        {
                            offsets[0] = gapFar + secondWallThickness + beltPositionEdge+beltPosition + secondWallPlatesThicknessAll;
                            offsets[1] = gapFar + secondWallThickness + beltPositionEdge+beltPosition + secondWallPlatesThicknessAll;
                            offsets[2] = gapFar + secondWallThickness + beltPositionEdge+beltPosition + secondWallPlatesThicknessAll;
                        }
                        break;
                    case 9:
                        frameOffset = gap + secondWallThickness + secondWallPlatesThicknessAll;
                        if (secondWallSide == 0)
                        {
                            offsets[3] = gapFar + secondWallThickness + beltPositionEdge + secondWallPlatesThicknessAll;
                            offsets[4] = gapFar + secondWallThickness + beltPositionEdge + secondWallPlatesThicknessAll;
                            offsets[5] = gapFar + secondWallThickness + beltPositionEdge + secondWallPlatesThicknessAll;
                        }
                        else
                        {
                            offsets[0] = gapFar + secondWallThickness + beltPositionEdge + secondWallPlatesThicknessAll;
                            offsets[1] = gapFar + secondWallThickness + beltPositionEdge + secondWallPlatesThicknessAll;
                            offsets[2] = gapFar + secondWallThickness + beltPositionEdge + secondWallPlatesThicknessAll;
                        }
                        break;
                }
                // Same near-group codes as under detail 2; none of them add secondWallThickness or
                // E, P and S, so the near group ignores the second wall's own thickness.
                switch (connectionDetailB)
                {
                    case 0:
                        if (secondWallSide == 0)
                        {
                            offsets[0] = gapNear;
                            offsets[1] = gapNear;
                            offsets[2] = gapNear;
                        }
                        else
                        {
                            offsets[3] = gapNear;
                            offsets[4] = gapNear;
                            offsets[5] = gapNear;
                        }
                        break;
                    case 1:
                        if (secondWallSide == 0)
                        {
                            offsets[0] = gapNear + beltThickness;
                            offsets[1] = gapNear + beltThickness;
                            offsets[2] = gapNear + beltThickness;
                        }
                        else
                        {
                            offsets[3] = gapNear + beltThickness;
                            offsets[4] = gapNear + beltThickness;
                            offsets[5] = gapNear + beltThickness;
                        }
                        break;
                    case 2:
                        if (secondWallSide == 0)
                        {
                            offsets[0] = gapNear + beltThickness + plateThicknessLong;
                            offsets[1] = gapNear + beltThickness + plateThicknessLong;
                            offsets[2] = gapNear + beltThickness + plateThicknessLong;
                        }
                        else
                        {
                            offsets[3] = gapNear + beltThickness + plateThicknessLong;
                            offsets[4] = gapNear + beltThickness + plateThicknessLong;
                            offsets[5] = gapNear + beltThickness + plateThicknessLong;
                        }
                        break;
                    case 3:
                        if (secondWallSide == 0)
                        {
                            offsets[0] = gapNear + beltThickness + plateThicknessLong + plateThicknessShort;
                            offsets[1] = gapNear + beltThickness + plateThicknessLong + plateThicknessShort;
                            offsets[2] = gapNear + beltThickness + plateThicknessLong + plateThicknessShort;
                        }
                        else
                        {
                            offsets[3] = gapNear + beltThickness + plateThicknessLong + plateThicknessShort;
                            offsets[4] = gapNear + beltThickness + plateThicknessLong + plateThicknessShort;
                            offsets[5] = gapNear + beltThickness + plateThicknessLong + plateThicknessShort;
                        }
                        break;
                }
            }
            // Returns the same list instance it was given, changed in place, so callers may use
            // either the return value or their own reference.
            return offsets;
        }

        // Updates the wall's plate distances table using calculations from the
        // plate offsets and the seam offset.
        public void UpdateWallPlateDistances(List<List<double>> plateDistances, List<List<int>> plateCounts, List<double> offsets,
            int detail, double seamOffset, List<Plates> plates, int[] plateLayers, int plateDivisionType, bool back)
        {
            // Detail 0 skips all work, so no row is inserted into plateDistances or plateCounts.
            if (detail != 0)
            {
                // On a front call these fresh lists become the new row; a back call replaces them
                // with row 0 of each table, which must be the row a previous front call inserted,
                // with one entry per offset.
                List<double> distances = new List<double>();
                List<int> counts = new List<int>();

                if (back)
                {
                    distances = plateDistances[0];
                    counts = plateCounts[0];
                }
                // Distances are measured from the smallest offset across all slots, so front and
                // back groups share one origin; with offsetZero 10 a slot at offset 30 loses 20
                // from its width.
                double offsetZero = GetMinimalPlateOffset(offsets);
                
                // Counts only slots in the processed half that hold a layer, so full and half
                // widths alternate over present plates, restarting at 0 on each call.
                int count = 0;

                // Loops over every slot even on back calls, so the half test below, not the loop
                // range, picks which slots are written.
                for (int i = 0; i < offsets.Count; i++)
                {
                    // plateLayers holds 1-based indices into plates, so code 0 gives layer -1,
                    // meaning no plate; plateLayers needs at least offsets.Count entries.
                    int layer = plateLayers[i] - 1;
                    // A front call handles the first half of the slots (0-2 for six offsets) and a
                    // back call the second half (3-5).
                    if (layer >= 0 && ((i < offsets.Count / 2 && !back) || (i >= offsets.Count / 2 && back == true)))
                    {
                        // When count's parity equals plateDivisionType the plate gets its full
                        // widthMax, otherwise half of it; a plateDivisionType other than 0 or 1
                        // makes every plate half width. For example type 0 with three present
                        // plates gives full, half, full.
                        if (count % 2 == plateDivisionType)
                        {
                            if (!back)
                            {
                                // Example: widthMax 1200, seamOffset 5, offset 30 and offsetZero
                                // 10 give 1200 - 5 - 20 = 1175; the half-width branch gives 600 -
                                // 5 - 20 = 575.
                                distances.Add(plates[layer].widthMax - seamOffset - (offsets[i] - offsetZero));
                            }
                            else
                            {
                                // Back calls overwrite by slot index within the row, so entry i
                                // must already exist from the front call's padding.
                                distances[i] = plates[layer].widthMax - seamOffset - (offsets[i] - offsetZero);
                            }
                        }
                        else
                        {
                            if (!back)
                            {
                                distances.Add((plates[layer].widthMax / 2) - seamOffset - (offsets[i] - offsetZero));
                            }
                            else
                            {
                                distances[i] = (plates[layer].widthMax / 2) - seamOffset - (offsets[i] - offsetZero);
                            }
                        }
                        count++;
                    }
                    else if (!back)
                    {
                        // Front calls pad empty slots and the whole second half with 0, so the row
                        // keeps one entry per offset for the back call to overwrite.
                        distances.Add(0);
                    }
                    if (!back)
                    {
                        // Each slot gets a count of 1, empty or not; back calls leave counts
                        // untouched.
                        counts.Add(1);
                    }
                }

                // Only front calls insert; a back call has already written into row 0 in place.
                if (!back)
                {
                    // Inserted at index 0, so this newest row is the one the matching back call
                    // reads as plateDistances[0] and plateCounts[0]; earlier rows shift up by one.
                    plateDistances.Insert(0, distances);
                    plateCounts.Insert(0, counts);
                }
            }
        }
        
        // Sets every entry of the plate rest direction table to the given
        // rest direction.
        public int[] SetRestDirection(int restDirection, int[] plateRestDirection)
        {
            // Writes into the given array and returns that same array; an empty array is returned
            // unchanged.
            for (int i = 0; i < plateRestDirection.Length; i++)
            {
                plateRestDirection[i] = restDirection;
            }
            return plateRestDirection;
        }

        // Returns smallest value stored in the list of doubles.
        private double GetMinimalPlateOffset(List<double> offsets)
        {
            // Starting at double.MaxValue means an empty list returns double.MaxValue.
            double min = double.MaxValue;
            for (int i = 0; i < offsets.Count; i++)
            {
                if(Compare.LT(offsets[i], min))
                {
                    min = offsets[i];
                }
            }
            return min;
        }
        
        // Returns the offset of a plate selected by number.
        private double GetPlateOffset(int plates, double nearGap, double nearShortGap, double beltGap)
        {
            // Numbers outside 1-6 match no case and return 0.
            double offset = 0;
            switch (plates)
            {
                // Slot numbers are 1-based: 1-3 form the first group and 4-6 the second; the first
                // slot of a group always takes nearGap.
                case 1:
                case 4:
                    offset = nearGap;
                    break;
                case 2:
                case 5:
                    // plates - 2 is the 0-based index of the group's first slot (0 for 2, 3 for
                    // 5); if that slot holds a layer this one takes nearShortGap, else nearGap.
                    if (_plateLayers[plates - 2] != 0)
                    {
                        offset = nearShortGap;
                    }
                    else
                    {
                        offset = nearGap;
                    }
                    break;
                case 3:
                case 6:
                    // plates - 3 and plates - 2 index the group's first and second slots. Both
                    // present give beltGap, exactly one gives nearShortGap, none gives nearGap;
                    // for example layers 1, 0, 2 in slots 0-2 give slot 3 nearShortGap.
                    if (_plateLayers[plates - 3] != 0 && _plateLayers[plates - 2] != 0)
                    {
                        offset = beltGap;
                    }
                    else if (_plateLayers[plates - 3] != 0)
                    {
                        offset = nearShortGap;
                    }
                    else if (_plateLayers[plates - 2] != 0)
                    {
                        offset = nearShortGap;
                    }
                    else
                    {
                        offset = nearGap;
                    }
                    break;
            }
            return offset;
        }
        
        // Returns the thickness of an indexed plate, if it exists.
        private double GetPlateThickness(int plate)
        {
            // Plate number 0 means no plate and gives thickness 0; other numbers are 1-based, so n
            // reads _plates[n - 1].
            if (plate == 0) return 0;
            else return _plates[plate - 1].thickness;
        }

        // Returns the plate side index in the plate offset list.
        private int GetPlateSide(int secondWallSide)
        {
            // Returns how many of the three slots of one group hold a layer, from 0 to 3.
            int plateSide = 0;

            // The first group (slots 0-2) is counted when order 0 meets side 0 or a non-zero order
            // meets side 1; every other combination, including side values other than 0 and 1,
            // counts slots 3-5.
            if ((_platesOrder == 0 && secondWallSide == 0) || (_platesOrder != 0 && secondWallSide == 1))
            {
                // Only entries above 0 count, so negative layer codes are treated as empty here.
                if (_plateLayers[0] > 0) plateSide++;
                if (_plateLayers[1] > 0) plateSide++;
                if (_plateLayers[2] > 0) plateSide++;
            }
            else
            {
                if (_plateLayers[3] > 0) plateSide++;
                if (_plateLayers[4] > 0) plateSide++;
                if (_plateLayers[5] > 0) plateSide++;
            }
            
            return plateSide;
        }
    }
}
