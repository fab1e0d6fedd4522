using System.Collections.Generic;
using Tekla.Structures.Geometry3d;

namespace CS_Filigree_slabs_on_beams_Net_m079
{
    /// <summary>
    /// Types and value mappings shared by the plug-in, the slab settings and SlabGeometry.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// How a slab layout adjusts its panels. DefaultSlab keeps the general slab settings;
        /// RestSlabOnlySlabLength counts as no adjustment.
        /// </summary>
        public enum SlabAdjustmentType
        {
            DefaultSlab,
            StandardWidthOnly,
            Slab,
            CutLeftSide,
            CutRightSide,
            RestSlabCutBothSides,
            RestSlabCutLeftSide,
            RestSlabCutRightSide,
            RestSlabOnlySlabLength,
            ADJUST_ON_BEAMS
        }

        /// <summary>
        /// The directions in which the slab layouts lay rows.
        /// </summary>
        public enum SlabDirection
        {
            NoDirection,
            StartDirection,
            EndDirection,
            BothDirections
        }

        public enum SlabRightAnglesShape
        {
            Default,
            NoChange,
            PerpendicularHalfPosition
        }

        /// <summary>
        /// Which boundary plane cuts a crossing point away.
        /// </summary>
        public enum CutWithPlane
        {
            NoCut,
            CutStartPlane,
            CutEndPlane,
            OneToLeft
        }

        /// <summary>
        /// Which edges of a four-point slab outline were moved: 0 to 3, 1 to 2 or both.
        /// </summary>
        public enum MoveSide
        {
            Nothing,
            Move03,
            Move12,
            Both
        }

        /// <summary>
        /// One slab layout of the dialog.
        /// </summary>
        public struct SlabDefinition
        {
            public bool slabDirection;
            public List<int> slabColumnNumberList;
            public SlabAdjustmentType slabAdjustmentType;
            public string slabClass;
            public string slabProfile;
            public int slabPosition;
            public double slabProfileWidth;
        }

        public struct PointTolerance
        {
            public double maxSmallerTolerance;
            public double maxBiggerTolerance;
        }

        /// <summary>
        /// A shape group: the largest and the smallest outline met so far, the tolerance of each
        /// corner and the slab width.
        /// </summary>
        public struct ShapeStruct
        {
            public List<Point> mainShape;
            public List<Point> minShape;
            public List<PointTolerance> pointTolerances;
            public double width;
        }

        /// <summary>
        /// The extent of one or more point lists.
        /// </summary>
        public struct PolygonProperties
        {
            public double minX;
            public double maxX;
            public double minY;
            public double maxY;
            public double minZ;
            public double maxZ;
        }

        /// <summary>
        /// The dialog's right-angles index: 0 Default, 1 NoChange, 2 PerpendicularHalfPosition;
        /// any other value gives the fallback.
        /// </summary>
        public static SlabRightAnglesShape GetSlabRightAnglesType(int value, SlabRightAnglesShape fallback)
        {
            switch (value)
            {
                case 0: return SlabRightAnglesShape.Default;
                case 1: return SlabRightAnglesShape.NoChange;
                case 2: return SlabRightAnglesShape.PerpendicularHalfPosition;
                default: return fallback;
            }
        }

        /// <summary>
        /// The dialog's adjustment index. 0 lays slabs by length only, 1 takes the width from the
        /// profile, 2 to 4 use the given width, 5 and above act on a single column (rest slabs and
        /// plates adjusted on the beams). The types that cut a panel narrower than its profile set
        /// profileWidthChange; any other value gives DefaultSlab.
        /// </summary>
        public static SlabAdjustmentType GetSlabAdjustmentType(int value, ref bool profileWidthChange)
        {
            SlabAdjustmentType[] types =
            {
                SlabAdjustmentType.RestSlabOnlySlabLength, SlabAdjustmentType.Slab, SlabAdjustmentType.StandardWidthOnly,
                SlabAdjustmentType.CutLeftSide, SlabAdjustmentType.CutRightSide, SlabAdjustmentType.RestSlabCutBothSides,
                SlabAdjustmentType.RestSlabCutLeftSide, SlabAdjustmentType.RestSlabCutRightSide, SlabAdjustmentType.ADJUST_ON_BEAMS
            };
            if (value < 0 || value >= types.Length)
            {
                return SlabAdjustmentType.DefaultSlab;
            }
            if (value == 3 || value == 4 || value == 5 || value == 6 || value == 7)
            {
                profileWidthChange = true;
            }
            return types[value];
        }
    }
}
