// Stand-in for the Tekla Structures API: a distance, kept in millimetres, and the unit the user
// interface shows distances in (millimetres unless set).
namespace Tekla.Structures.Datatype
{
    public struct Distance
    {
        public enum UnitType
        {
            Millimeter,
            Centimeter,
            Meter,
            Inch,
            Foot,
        }

        private static readonly double[] Millimeters = { 1, 10, 1000, 25.4, 304.8 };

        private readonly double value;

        public Distance(double value, UnitType unit)
        {
            this.value = value * Millimeters[(int)unit];
        }

        public static UnitType CurrentUnitType { get; set; }

        public double ConvertTo(UnitType unit)
        {
            return value / Millimeters[(int)unit];
        }
    }
}
