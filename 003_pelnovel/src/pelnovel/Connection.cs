using System.Collections.Generic;
using Tekla.Structures.Model;

namespace pelnovel
{
    public static class Connection
    {
        /// <summary>
        /// The sizes of one weld set in a dialog.
        /// </summary>
        public class weldStructureData
        {
            public double SizeAbove;
            public double SizeBelow;
        }

        /// <summary>
        /// One weld, not yet inserted, for each weld set; the callers use the first as template.
        /// </summary>
        public static List<Weld> GetWeldList(ref List<weldStructureData> data)
        {
            List<Weld> welds = new List<Weld>();
            foreach (weldStructureData item in data)
            {
                welds.Add(new Weld { SizeAbove = item.SizeAbove, SizeBelow = item.SizeBelow });
            }
            return welds;
        }

        /// <summary>
        /// Joins the other object to the main part: a weld made from the template, or the other
        /// object added to the main part's cast unit; CREATE_NO_CONNECTION leaves both as they are.
        /// </summary>
        public static void ConnectPartToPart(Part mainPart, ModelObject other, Constants.ConnectionType type, Weld weld)
        {
            switch (type)
            {
                case Constants.ConnectionType.WELD:
                    Weld newWeld = new Weld { MainObject = mainPart, SecondaryObject = other };
                    if (weld != null)
                    {
                        newWeld.SizeAbove = weld.SizeAbove;
                        newWeld.SizeBelow = weld.SizeBelow;
                    }
                    newWeld.Insert();
                    break;
                case Constants.ConnectionType.CAST_UNIT:
                    Assembly castUnit = mainPart.GetAssembly();
                    castUnit.Add(other);
                    castUnit.Modify();
                    break;
            }
        }
    }
}
