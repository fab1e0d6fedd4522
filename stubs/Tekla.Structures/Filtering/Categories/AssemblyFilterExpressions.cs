// Stand-in for the Tekla Structures API: the filter expressions of assembly properties.
namespace Tekla.Structures.Filtering.Categories
{
    public static class AssemblyFilterExpressions
    {
        /// <summary>The phase number (the PHASE report property of the object).</summary>
        public class Phase : StringFilterExpression
        {
            internal override string ValueOf(Tekla.Structures.Model.ModelObject modelObject)
            {
                string text = null;
                return modelObject.GetReportProperty("PHASE", ref text) ? text : null;
            }
        }
    }
}
