using System.Collections.Generic;
using Tekla.Structures.Geometry3d;

namespace CS_Roof_generator_Net_m072
{
    public class TopPoints
    {
        // Note!: peak line is the highest line in roof which has break in roof
		public List<Point> topPoints
		{
			get;set;
		}

        // Flat is true or false
		public bool isFlat
		{
			get;set;
		}

        /// <summary>
        /// topPoints always starts as an empty list, so callers can add to it without a null check.
        /// </summary>
        public TopPoints(bool isFlat)
        {
            this.topPoints = new List<Point>();

            this.isFlat = isFlat;
        }
    }
}
