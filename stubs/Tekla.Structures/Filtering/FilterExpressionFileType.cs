// Stand-in for the Tekla Structures API: the kinds of filter files (view filter, selection filter).
namespace Tekla.Structures.Filtering
{
    public enum FilterExpressionFileType
    {
        OBJECT_GROUP_VIEW,
    }
}
