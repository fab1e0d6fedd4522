/*
 * Adjusts the per-layer plate offsets and edges stored on _data. UpdateOffsetOnSecondFrame
 * recomputes the start and end offsets from the connection details through EndDetails, which can
 * also change startOffsetFrame and endOffsetFrame by ref. It then updates the plate distances for
 * the side where division begins, once per division type. UpdateOffsetValues afterwards adds the
 * frame offsets to every layer offset, and to the top and bottom edges, when their types are 0.
 * CreateWall calls them in that order, so the frame offsets added are the values left by
 * EndDetails.
 */
using System.Collections.Generic;
using Tekla.Structures;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;

namespace CyreNex
{
    public partial class PlasterWall
    {
        /// <summary>
        /// Updates offset values
        /// </summary>
        private void UpdateOffsetValues()
        {
            // Both lists are walked with the start list's count, so endOffsets needs at least as
            // many entries.
            for (int i = 0; i < _data.startOffsets.Count; i++)
            {
                // A type of 0 adds the frame offset to each layer's offset.
                if (_data.startOffsetFrameType == 0)
                {
                    _data.startOffsets[i] += _data.startOffsetFrame;
                }
                if (_data.endOffsetFrameType == 0)
                {
                    _data.endOffsets[i] += _data.endOffsetFrame;
                }
            }
            if (_data.topOffsetFrameType == 0)
            {
                _data.topEdge += _data.topOffsetFrame;
            }
            if (_data.bottomOffsetFrameType == 0)
            {
                _data.bottomEdge += _data.bottomOffsetFrame;
            }
        }

        /// <summary>
        /// Updates the start and end offsets by the connection details and the plate distances
        /// </summary>
        private void UpdateOffsetOnSecondFrame(double startWidth, double endWidth, ref List<Plates> plateDimensions)
        {
            // UpdateOffsets may also change startOffsetFrame and endOffsetFrame through ref.
            EndDetails endDetails = new EndDetails(_data.plateLayers, _data.platesOrder, plateDimensions);
            _data.startOffsets = endDetails.UpdateOffsets(_data.startOffsets, _data.secondWallSideStart, _data.startDetail, _data.connectionDetailStart,
                _data.connectionDetailStartB, _data.secondWallPlateStart, startWidth, ref _data.startOffsetFrame, _data.a1_Start, _data.a2_Start,
                _data.b1_Start, _data.b2_Start, _data.c1_Start, _data.c2_Start, _data.e_Start);
            _data.endOffsets = endDetails.UpdateOffsets(_data.endOffsets, _data.secondWallSideEnd, _data.endDetail, _data.connectionDetailEnd,
                _data.connectionDetailEndB, _data.secondWallPlateEnd, endWidth, ref _data.endOffsetFrame, _data.a1_End, _data.a2_End,
                _data.b1_End, _data.b2_End, _data.c1_End, _data.c2_End, _data.e_End);
            // platesOrder 0 treats the front division type as the first one, and any other value
            // treats the back one as first.
            var firstDivisionType = (_data.platesOrder == 0) ? _data.plateDivisionTypeFront : _data.plateDivisionTypeBack;
            var secondDivisionType = (_data.platesOrder == 0) ? _data.plateDivisionTypeBack : _data.plateDivisionTypeFront;
            // plateDivisionBegin 0 works on the start distances and counts, and any other value on
            // the end ones. Each side gets one call per division type, the second with true, and
            // the rest direction is then set with 0 or 1 to match.
            if (_data.plateDivisionBegin == 0)
            {
                endDetails.UpdateWallPlateDistances(_data.plateDistances.startDistances, _data.plateDistances.startPlateCounts, _data.startOffsets,
                    _data.startDetail, _data.offsetSeams, plateDimensions, _data.plateLayers, firstDivisionType, false);
                endDetails.UpdateWallPlateDistances(_data.plateDistances.startDistances, _data.plateDistances.startPlateCounts, _data.startOffsets,
                    _data.startDetail, _data.offsetSeams, plateDimensions, _data.plateLayers, secondDivisionType, true);
                _data.restDirection = endDetails.SetRestDirection(0, _data.restDirection);
            }
            else
            {
                endDetails.UpdateWallPlateDistances(_data.plateDistances.endDistances, _data.plateDistances.endPlateCounts, _data.endOffsets,
                    _data.endDetail, _data.offsetSeams, plateDimensions, _data.plateLayers, firstDivisionType, false);
                endDetails.UpdateWallPlateDistances(_data.plateDistances.endDistances, _data.plateDistances.endPlateCounts, _data.endOffsets,
                    _data.endDetail, _data.offsetSeams, plateDimensions, _data.plateLayers, secondDivisionType, true);
                _data.restDirection = endDetails.SetRestDirection(1, _data.restDirection);
            }
        }
    }
}
