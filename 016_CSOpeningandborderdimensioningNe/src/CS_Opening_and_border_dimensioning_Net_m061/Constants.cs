/*
 * Shared constants for the dimensioning classes: tolerances, distances and precision values, plus
 * the dimension-kind and label-position enums.
 */
using System.Windows.Forms;

using pelnovel;

namespace CS_Opening_and_border_dimensioning_Net_m061
{
    //class Constants
    public class Constants
    {
        public const string dimStandard = "standard";
        public const double pointTollerance = 0.25;
        public const double tollerance = 1;
        public const double lineAngleTollerance = 1.5;

        public const double defaultDistance = 2000;

        /// <summary>
        /// Decimal places DimensionSegment keeps when rounding distances, so 1234.56 becomes
        /// 1234.6.
        /// </summary>
        public const int dimPrecision = 1;

        public const int maxPlayWidth = 40;
        public const int precision = 1;
        public const double moveYPlane = 0.15;

        public const double minDimValue = 3;
        public const double yTollerance = 0.3;

        public enum dimensionType
        {
            PARTLONG,
            PARTTRAN,
            GRIDLONG,
            GRIDTRAN
        }

        /// <summary>
        /// Chooses where SetSegmentPolyBorderDrawing puts a border label: the edge midpoint, or the
        /// quarter nearer the edge's start or end.
        /// </summary>
        public enum borderTextLocation
        { 
            MIDDLE,
            FIRST_QUARTER,
            LAST_QUARTER
        }
    }
}
