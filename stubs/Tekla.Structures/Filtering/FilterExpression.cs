// Stand-in for the Tekla Structures API: the base of the host's selection filter expressions.
namespace Tekla.Structures.Filtering
{
    public abstract class FilterExpression
    {
        /// <summary>Whether the expression holds for the object (false where the stand-in cannot tell).</summary>
        internal virtual bool Matches(Tekla.Structures.Model.ModelObject modelObject)
        {
            return false;
        }
    }
}
