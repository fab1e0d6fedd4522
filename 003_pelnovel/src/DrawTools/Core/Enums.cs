/*
 * Declares named integer codes for the drawing tools: drawing object kinds, cache data kinds,
 * material and opening categories, dimension-line placement and type options, and log detail
 * levels. Most members have explicit values, so reordering them keeps their numbers, while enums
 * without explicit values number from zero in declaration order.
 */
namespace DrawTools.Core
{
    public static class Constants
    {
        /// <summary>
        /// Nested inside Constants, so code refers to it as Constants.DrawingObjectTypes.
        /// </summary>
        public enum DrawingObjectTypes
        {
            NONE           = 0,
            TEXT           = 1,
            SYMBOL         = 2,
            CURVEDDIMENSIONRADIAL  = 3,
            STRAIGHTDIMENSION  = 4,
            STRAIGHTDIMENSIONSET = 5,
            ASSOCIATIVE_NOTE = 6
        }
    }

    public enum CacheDataType
    {
        NONE = 0,
        MODELOBJECTSELECTIONFILTER = 1
    }


    public enum DL_Material
    {
        STEEL = 0,
        STEEL_GROUP = 1,
        CONCRETE = 2,
        CONCRETE_GROUP = 3,
        OTHER = 4,
        OTHER_GROUP = 5,
        DISCONTINUITIES = 6,
        TOTALS = 7,
        /// <summary>
        /// Openings run from 8 to 16, so OPENING_n has the value n + 7.
        /// </summary>
        OPENING_1 = 8,
        OPENING_2 = 9,
        OPENING_3 = 10,
        OPENING_4 = 11,
        OPENING_5 = 12,
        OPENING_6 = 13,
        OPENING_7 = 14,
        OPENING_8 = 15,
        OPENING_9 = 16

    }

    public enum DL_PlacingVectorType
    {
        NONE = 0,
        HORIZONTAL = 1,
        VERTICAL = 2,
        SKEWED = 3
    }

    public enum DL_PlacingDiscontinues
    {
        ALL_TOGETHER = 0,
        CONTOUR_AND_HOLES = 1,
        CONTOUR_AND_EACH_HOLE = 2
    }

    public enum DL_UsageType
    {
        EMBED = 0,
        CONTOUR_BASE = 1,
        CONTOUR_SKEW = 2
    }

    public enum DL_PosOfDimline
    {
        TOP = 0,
        BOTTOM = 1,
        LEFT = 2,
        RIGHT = 3,
        CUSTOM_X = 4,
        CUSTOM_Y = 5
    }

    public enum LogItemInformationType
    {
        NOTHING = 0,
        DRAWINGNAME = 1,
        TOOLNAME = 2,
        DRAWINGANDTOOLNAME = 3
    }

    public enum DL_PointsAlignment
    {
        /// <summary>
        /// Implicit values: NONE is 0, BY_FIRST_POINT is 1 and BY_ALL_POINTS is 2, so inserting a
        /// member shifts the later ones.
        /// </summary>
        NONE,
        BY_FIRST_POINT,
        BY_ALL_POINTS
    }

    public enum DL_DimensionLineType
    {
        NONE,
        STRAIGHT_DIMENSION,
        ANGLE_DIMENSION,
        RADIUS_DIMENSION,
        CURVED_DIMENSION_ORTHOGONAL,
        CURVED_DIMENSION_RADIAL
    }

    public enum DL_DimensionType
    {
        /// <summary>
        /// Values are not sequential: NONE is -1 and IGNORE is 0, so a default-initialised field of
        /// this type reads as IGNORE, not NONE.
        /// </summary>
        NONE = -1,
        IGNORE = 0,
        TWO_REF = 2,
        MIDDLE_REF = 11,
        LAST_REF = 12,
        ONE_REF = 1
    }


}
