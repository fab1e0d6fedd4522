// Stand-in for the Tekla Structures API: a list of distances written as in the dialogs, values
// separated by spaces, "n*value" for n equal values (e.g. "100 2*50").
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Tekla.Structures.Datatype
{
    public class DistanceList : IEnumerable<Distance>
    {
        private readonly List<Distance> distances = new List<Distance>();

        /// <summary>Reads the list; a value that is no number throws FormatException.</summary>
        public static DistanceList Parse(string text, CultureInfo culture, Distance.UnitType unit)
        {
            var list = new DistanceList();
            foreach (var item in text.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = item.Split('*');
                int count = parts.Length == 2 ? int.Parse(parts[0], culture) : 1;
                double value = double.Parse(parts.Last(), culture);
                list.distances.AddRange(Enumerable.Repeat(new Distance(value, unit), count));
            }
            return list;
        }

        public IEnumerator<Distance> GetEnumerator()
        {
            return distances.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
