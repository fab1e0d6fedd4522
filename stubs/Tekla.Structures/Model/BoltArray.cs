// Stand-in for the Tekla Structures API: bolts in rows. Each X distance adds a bolt to a row and
// each Y distance adds a row: n distances give n + 1 bolts from FirstPosition (see BoltGroup).
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Tekla.Structures.Model
{
    public class BoltArray : BoltGroup
    {
        private readonly List<double> distancesX = new List<double>();
        private readonly List<double> distancesY = new List<double>();

        public bool AddBoltDistX(double distance)
        {
            distancesX.Add(distance);
            return true;
        }

        public bool AddBoltDistY(double distance)
        {
            distancesY.Add(distance);
            return true;
        }

        public int GetBoltDistYCount()
        {
            return distancesY.Count;
        }

        public bool RemoveBoltDistY(int index)
        {
            distancesY.RemoveAt(index);
            return true;
        }

        internal override List<KeyValuePair<double, double>> Layout()
        {
            var xs = Offsets(distancesX);
            return Offsets(distancesY).SelectMany(y => xs.Select(x => new KeyValuePair<double, double>(x, y))).ToList();
        }

        /// <summary>0 and the running sums of the distances.</summary>
        private static List<double> Offsets(List<double> distances)
        {
            var offsets = new List<double> { 0 };
            distances.ForEach(d => offsets.Add(offsets.Last() + d));
            return offsets;
        }

        internal override void Read(XElement element)
        {
            base.Read(element);
            distancesX.Clear();
            distancesX.AddRange(element.Elements("DistX").Select(e => ModelStore.Number(e, "value")));
            distancesY.Clear();
            distancesY.AddRange(element.Elements("DistY").Select(e => ModelStore.Number(e, "value")));
        }

        internal override void Write(XElement element)
        {
            base.Write(element);
            distancesX.ForEach(d => element.Add(new XElement("DistX", new XAttribute("value", ModelStore.Text(d)))));
            distancesY.ForEach(d => element.Add(new XElement("DistY", new XAttribute("value", ModelStore.Text(d)))));
        }
    }
}
