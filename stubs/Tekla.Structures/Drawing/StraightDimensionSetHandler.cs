// Stand-in for the Tekla Structures API: creates straight dimension sets in a view. A set is
// stored in its view (see DatabaseObject) as <StraightDimensionSet id=".." up=".." distance=".."/>,
// and its dimensions, one between each two following points, beside it with set="<set id>".
using System.Globalization;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Drawing
{
    public class StraightDimensionSetHandler
    {
        /// <summary>The set, inserted; null when the view is not in the model's drawings or there are fewer than two points.</summary>
        public StraightDimensionSet CreateDimensionSet(ViewBase view, PointList pointList, Vector upDirection, double distance, StraightDimensionSet.StraightDimensionSetAttributes attributes)
        {
            var set = new StraightDimensionSet(view);
            if (pointList.Count < 2 || !set.Insert())
            {
                return null;
            }
            set.Element.SetAttributeValue("up", DatabaseObject.Text(upDirection));
            set.Element.SetAttributeValue("distance", distance.ToString(CultureInfo.InvariantCulture));
            for (int i = 1; i < pointList.Count; i++)
            {
                var dimension = new StraightDimension(view, pointList[i - 1], pointList[i], upDirection, distance, attributes);
                dimension.Insert();
                dimension.Element.SetAttributeValue("set", set.Id);
            }
            return set;
        }
    }
}
