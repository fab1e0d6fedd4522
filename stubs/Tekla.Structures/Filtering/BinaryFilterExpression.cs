// Stand-in for the Tekla Structures API: filter expressions that compare an object's property with
// a constant, and collections of them joined by AND or OR (each item's operator joins it with the
// next item).
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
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

        /// <summary>The category and the property, as "PartFilterExpressions.Class".</summary>
        public override string ToString()
        {
            return GetType().DeclaringType?.Name + "." + GetType().Name;
        }
    }

    public abstract class StringFilterExpression : DataFilterExpression
    {
    }

    public class StringConstantFilterExpression : StringFilterExpression
    {
        internal readonly string Value;

        public StringConstantFilterExpression(string value)
        {
            Value = value;
        }

        internal override string ValueOf(ModelObject modelObject)
        {
            return Value;
        }

        public override string ToString()
        {
            return Value;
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
        private readonly StringFilterExpression text;
        private readonly double? number;

        /// <summary>
        /// The operator type is not stored, so this stub compares only for equality, which matches
        /// the sole IS_EQUAL value declared here; in the Tekla API the operator given chooses the
        /// comparison the filter applies.
        /// </summary>
        public BinaryFilterExpression(DataFilterExpression property, StringOperatorType type, StringFilterExpression value)
        {
            this.property = property;
            text = value;
        }

        /// <summary>
        /// As with the string constructor, the operator type is dropped and the number is kept only
        /// as a value to compare for equality; the Tekla API uses the operator to choose the
        /// comparison.
        /// </summary>
        public BinaryFilterExpression(DataFilterExpression property, NumericOperatorType type, NumericConstantFilterExpression value)
        {
            this.property = property;
            number = value.Value;
        }

        internal override bool Matches(ModelObject modelObject)
        {
            string value = property.ValueOf(modelObject);
            double parsed;
            return number == null ? value == text.ValueOf(modelObject)
                : double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out parsed) && parsed == number.Value;
        }

        public override string ToString()
        {
            return property + " == " + (number?.ToString(CultureInfo.InvariantCulture) ?? text.ToString());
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

        /// <summary>One item a line, with the operator that joins it with the next.</summary>
        public override string ToString()
        {
            return string.Concat(items.Select(i => i.Expression + " " + i.Operator + "\n"));
        }
    }
}
