// Stand-in for the Tekla Structures API: the filter expressions of reinforcing bar properties.
namespace Tekla.Structures.Filtering.Categories
{
    public static class ReinforcingBarFilterExpressions
    {
        /// <summary>The class of a reinforcement (its CLASS_ATTR report property).</summary>
        public class Class : DataFilterExpression
        {
            internal override string ValueOf(Tekla.Structures.Model.ModelObject modelObject)
            {
                string text = null;
                return modelObject is Tekla.Structures.Model.Reinforcement && modelObject.GetReportProperty("CLASS_ATTR", ref text) ? text : null;
            }
        }
    }
}
