/*
 * Keeps separate lists of distance lists and plate-count lists for plate starts and plate ends,
 * with each inner list indexed by layer. Callers can append distances and counts independently, or
 * put an offset distance list at the front together with a 0/1 count list built from it. The
 * totals add up one layer's entry across every count list, for starts, ends or both.
 */
using System;
using System.Collections.Generic;
using pelnovel;

namespace CyreNex
{
    public class PlateDistances
    {
        private List<List<Double>> _startDistances;
        private List<List<Double>> _endDistances;
        private List<List<int>> _startPlateCounts;
        private List<List<int>> _endPlateCounts;


        public List<List<Double>> startDistances
        {
            get { return _startDistances; }
            protected set { _startDistances = value; }
        }
        public List<List<Double>> endDistances
        {
            get { return _endDistances; }
            protected set { _endDistances = value; }
        }
        public List<List<int>> startPlateCounts
        {
            get { return _startPlateCounts; }
            protected set { _startPlateCounts = value; }
        }
        public List<List<int>> endPlateCounts
        {
            get { return _endPlateCounts; }
            protected set { _endPlateCounts = value; }
        }
        /// <summary>
        /// The outer lists are new, but the inner lists are the same objects as in the source, so
        /// changing an inner list through either instance shows in both.
        /// </summary>
        public  PlateDistances (PlateDistances existedDistances)
        {
            startDistances = new List<List<double>>(existedDistances.startDistances);
            endDistances = new List<List<double>>(existedDistances.endDistances);
            startPlateCounts = new List<List<int>>(existedDistances.startPlateCounts);
            endPlateCounts = new List<List<int>>(existedDistances.endPlateCounts);
        }

        public PlateDistances()
        {
            this.startDistances = new List<List<Double>>();
            this.endDistances = new List<List<Double>>();
            this.startPlateCounts = new List<List<int>>();
            this.endPlateCounts = new List<List<int>>();            
        }

        public void AddStartCounts(List<int> startCounts)
        {
            startPlateCounts.Add(startCounts);
        }
        public void AddEndCounts(List<int> endCounts)
        {
            endPlateCounts.Add(endCounts);
        }

        public void AddStartDistances(List<Double> startDis)
        {
            this.startDistances.Add(startDis);
        }
        public void AddEndDistances(List<Double> endDis)
        {
            this.endDistances.Add(endDis);
        }
        /// <summary>
        /// Index 0 of both lists gets the new entries, so the offset distances and their derived
        /// counts stay paired at the front even when entries were appended earlier.
        /// </summary>
        public void AddOffsetStartDistances(List<Double> startDis)
        {
            this.startDistances.Insert(0, startDis);
            startPlateCounts.Insert(0, new List<int>());
            for (int i = 0; i < startDis.Count; i++ )
            {
                // Each distance becomes a count of 1 when NZ() holds for it and 0 otherwise, so a
                // three-entry distance list gives a three-entry count list.
                if (startDis[i].NZ())
                {
                    startPlateCounts[0].Add(1);
                }
                else
                {
                    startPlateCounts[0].Add(0);
                }
            }
        }
        public void AddOffsetEndDistances(List<Double> endDis)
        {           
            this.endDistances.Insert(0, endDis);
            endPlateCounts.Insert(0, new List<int>());
            for (int i = 0; i < endDis.Count; i++ )
            {
                if (endDis[i].NZ())
                {
                    endPlateCounts[0].Add(1);
                }
                else
                {
                    endPlateCounts[0].Add(0);
                }
            }
        }

        /// <summary>
        /// Every count list must have an entry at the layer index, or the indexer throws
        /// ArgumentOutOfRangeException. With no count lists, the total is 0.
        /// </summary>
        public int GetStartPlateCountsTotal(int layer)
        {
            int total = 0;
            foreach (List<int> x in startPlateCounts)
            {
                // For example, count lists {1,0} and {1,1} at layer 1 give 0 + 1 = 1.
                total = total + x[layer];
            }
            return total;
        }

        public int GetEndPlateCountsTotal(int layer)
        {
            int total = 0;
            foreach (List<int> x in endPlateCounts)
            {
                total = total + x[layer];
            }
            return total;
        }

        /// <summary>
        /// The start and end totals come from separate passes, so the same layer index must be
        /// valid in both sets of count lists.
        /// </summary>
        public int GetPlatesCountTotal(int layer)
        {
            int total = GetStartPlateCountsTotal(layer);
            total = total + GetEndPlateCountsTotal(layer);

            return total;
        }       
    }
}
