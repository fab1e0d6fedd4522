using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Filtering;
using Tekla.Structures.Filtering.Categories;
using Tekla.Structures.Model;

namespace FenraVik.GenericViewer
{
    /// <summary>
    /// Property read from a text report property of the parts: one entry per value, sorted by it; a
    /// search matches the values that contain the text; the filter ORs one equals clause per
    /// selected entry.
    /// </summary>
    public abstract class AttributeProperty : GenericProperty
    {
        /// <summary>
        /// Name of the report property (or user attribute) holding the value.
        /// </summary>
        protected abstract string AttributeName { get; }

        public override string PropertyId => GetType().Name;

        public override string PropertyName => pelnovel.Loc.Localization.GetText(PropertyId);

        public override bool ContainsValue(PartData part, string value)
        {
            return part.DataString.Contains(value);
        }

        public override List<PartData> GetParts(ModelObjectEnumerator selector)
        {
            var parts = new List<PartData>();

            foreach (ModelObject o in selector)
            {
                var value = GetPropertyValue(o) as string;

                // Objects without a value and objects other than parts are not listed.
                if (string.IsNullOrWhiteSpace(value) || !(o is Part)) continue;

                var part = parts.FirstOrDefault(x => x.DataString == value);
                if (part != null)
                {
                    part.TeklaObjects.Add(o);
                    continue;
                }

                parts.Add(new PartData(this, o));
            }

            return parts.OrderBy(x => x.DataString).ToList();
        }

        public override BinaryFilterExpressionCollection GetPropertyFilter(List<PartData> parts)
        {
            var collection = new BinaryFilterExpressionCollection();

            foreach (var part in parts.Where(x => x.IsSelected))
            {
                collection.Add(new BinaryFilterExpressionItem(
                    new BinaryFilterExpression(
                        new PartFilterExpressions.CustomString(AttributeName),
                        StringOperatorType.IS_EQUAL,
                        new StringConstantFilterExpression(part.DataString)), BinaryFilterOperatorType.BOOLEAN_OR));
            }

            return collection;
        }

        public override object GetPropertyValue(ModelObject modelObject)
        {
            var value = string.Empty;
            modelObject.GetReportProperty(AttributeName, ref value);
            return value;
        }
    }
}
