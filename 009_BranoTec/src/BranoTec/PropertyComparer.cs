using System;
using System.Collections.Generic;

namespace BranoTec
{
    /// <summary>
    /// Orders the kept parts by the sort criteria of the dialog: the first criterion decides, the
    /// next ones only between equal values; each criterion ascending or descending. Numbers
    /// compare as numbers, texts as texts.
    /// </summary>
    public class PropertyComparer : IComparer<BeamParameters>
    {
        public static List<ListItem> criteriumOrder = new List<ListItem>();

        public int Compare(BeamParameters a, BeamParameters b)
        {
            foreach (ListItem item in criteriumOrder)
            {
                object x = Excel.CellValue(a, item);
                object y = Excel.CellValue(b, item);
                int result = (x is double && y is double) ? ((double)x).CompareTo((double)y)
                    : string.Compare(Convert.ToString(x), Convert.ToString(y), StringComparison.CurrentCulture);
                if (result != 0)
                    return item.ascending ? result : -result;
            }
            return 0;
        }
    }
}
