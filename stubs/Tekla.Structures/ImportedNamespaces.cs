// Stand-in for the Tekla Structures API: namespaces that code imports without using any of their
// members. A namespace exists in an assembly only through a type, so each holds an empty one.
namespace Tekla.Application.Library
{
    internal static class NamespaceMarker
    {
    }
}

namespace Tekla.Structures.DrawingInternal
{
    internal static class NamespaceMarker
    {
    }
}
