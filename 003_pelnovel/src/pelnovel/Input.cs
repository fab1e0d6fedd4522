using System.Collections.Generic;
using System.Globalization;

namespace pelnovel
{
    public static class Input
    {
        /// <summary>
        /// Reads the numbers of a space separated list into the list; returns how many were read.
        /// </summary>
        public static int ParseFloatList(string text, ref List<double> values)
        {
            int count = 0;
            foreach (string item in (text ?? string.Empty).Split(new[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                double value;
                if (!double.TryParse(item, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                {
                    break;
                }
                values.Add(value);
                count++;
            }
            return count;
        }

        /// <summary>
        /// Gives an unset value (Constants.DEF) the default.
        /// </summary>
        public static void Def(ref double value, double defaultValue)
        {
            if (value == Constants.DEF)
            {
                value = defaultValue;
            }
        }
    }
}
