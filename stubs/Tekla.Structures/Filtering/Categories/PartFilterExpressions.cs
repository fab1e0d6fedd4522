// Stand-in for the Tekla Structures API: the filter expressions of part properties.
namespace Tekla.Structures.Filtering.Categories
{
    public static class PartFilterExpressions
    {
        public class Name : DataFilterExpression
        {
            internal override string ValueOf(Tekla.Structures.Model.ModelObject modelObject)
            {
                return (modelObject as Tekla.Structures.Model.Part)?.Name;
            }
        }

        public class Class : DataFilterExpression
        {
            internal override string ValueOf(Tekla.Structures.Model.ModelObject modelObject)
            {
                return (modelObject as Tekla.Structures.Model.Part)?.Class;
            }
        }

        /// <summary>A report property or user attribute of the part, by name.</summary>
        public class CustomString : StringFilterExpression
        {
            private readonly string name;

            public CustomString(string name)
            {
                this.name = name;
            }

            internal override string ValueOf(Tekla.Structures.Model.ModelObject modelObject)
            {
                string text = null;
                return modelObject is Tekla.Structures.Model.Part && modelObject.GetReportProperty(name, ref text) ? text : null;
            }

            public override string ToString()
            {
                return base.ToString() + "(" + name + ")";
            }
        }
    }
}
