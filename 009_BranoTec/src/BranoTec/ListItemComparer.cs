using System.Collections.Generic;

namespace BranoTec
{
    public class ListItemComparer : IComparer<ListItem>
    {
        public ListItemComparer()
        {
        }

        /// <summary>
        /// Orders by rightPosition only and returns 0 when the positions are equal.
        /// </summary>
        public int Compare(ListItem itemA, ListItem itemB)
        {
            if(itemA.rightPosition < itemB.rightPosition)
                return -1;
            if(itemA.rightPosition > itemB.rightPosition)
                return 1;
            return 0;
        }
    }
}
