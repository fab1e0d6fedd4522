// Stand-in for the Tekla Structures API: filter expressions that compare an object's property with
// a constant, and collections of them joined by AND or OR (each item's operator joins it with the
// next item).
using System.Collections.Generic;
using System.Globalization;
using Tekla.Structures.Model;

namespace Tekla.Structures.Filtering
{
    public enum StringOperatorType
    {
        IS_EQUAL,
    }

    public enum NumericOperatorType
    {
        IS_EQUAL,
    }

    public enum BinaryFilterOperatorType
    {
        BOOLEAN_AND,
        BOOLEAN_OR,
    }

    /// <summary>A property of the object, as text.</summary>
    public abstract class DataFilterExpression : FilterExpression
    {
        internal abstract string ValueOf(ModelObject modelObject);
    }

    public class StringConstantFilterExpression : FilterExpression
    {
        internal readonly string Value;

        public StringConstantFilterExpression(string value)
        {
            Value = value;
        }
    }

    public class NumericConstantFilterExpression : FilterExpression
    {
        internal readonly double Value;

        public NumericConstantFilterExpression(double value)
        {
            Value = value;
        }
    }

    public class BinaryFilterExpression : FilterExpression
    {
        private readonly DataFilterExpression property;
        private readonly string text;
        private readonly double? number;

        public BinaryFilterExpression(DataFilterExpression property, StringOperatorType type, StringConstantFilterExpression value)
        {
            this.property = property;
            text = value.Value;
        }

        public BinaryFilterExpression(DataFilterExpression property, NumericOperatorType type, NumericConstantFilterExpression value)
        {
            this.property = property;
            number = value.Value;
        }

        internal override bool Matches(ModelObject modelObject)
        {
            string value = property.ValueOf(modelObject);
            double parsed;
            return number == null ? value == text
                : double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out parsed) && parsed == number.Value;
        }
    }

    public class BinaryFilterExpressionItem
    {
        internal readonly FilterExpression Expression;
        internal readonly BinaryFilterOperatorType Operator;

        public BinaryFilterExpressionItem(FilterExpression expression, BinaryFilterOperatorType operatorType)
        {
            Expression = expression;
            Operator = operatorType;
        }
    }

    public class BinaryFilterExpressionCollection : FilterExpression
    {
        private readonly List<BinaryFilterExpressionItem> items = new List<BinaryFilterExpressionItem>();

        public void Add(BinaryFilterExpressionItem item)
        {
            items.Add(item);
        }

        internal override bool Matches(ModelObject modelObject)
        {
            bool result = items.Count > 0 && items[0].Expression.Matches(modelObject);
            for (int i = 1; i < items.Count; i++)
            {
                bool next = items[i].Expression.Matches(modelObject);
                result = items[i - 1].Operator == BinaryFilterOperatorType.BOOLEAN_OR ? result || next : result && next;
            }
            return result;
        }
    }
}
