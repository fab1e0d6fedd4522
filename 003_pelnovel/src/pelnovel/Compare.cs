namespace pelnovel
{
    /// <summary>
    /// Comparisons of model values with one absolute tolerance, well below one model unit (mm),
    /// so that values that differ only by rounding count as equal.
    /// </summary>
    public static class Compare
    {
        private const double Tolerance = 0.001;

        public static bool EQ(double value1, double value2)
        {
            return System.Math.Abs(value1 - value2) <= Tolerance;
        }

        public static bool NE(double value1, double value2)
        {
            return !EQ(value1, value2);
        }

        public static bool GT(double value1, double value2)
        {
            return value1 - value2 > Tolerance;
        }

        public static bool GE(double value1, double value2)
        {
            return !LT(value1, value2);
        }

        public static bool LT(double value1, double value2)
        {
            return value2 - value1 > Tolerance;
        }

        public static bool LE(double value1, double value2)
        {
            return !GT(value1, value2);
        }

        public static bool ZR(double value)
        {
            return EQ(value, 0.0);
        }

        public static bool NZ(this double value)
        {
            return !ZR(value);
        }

        /// <summary>True when the value lies within [min, max].</summary>
        public static bool IE(double value, double min, double max)
        {
            return GE(value, min) && LE(value, max);
        }
    }
}
