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
    }
}
