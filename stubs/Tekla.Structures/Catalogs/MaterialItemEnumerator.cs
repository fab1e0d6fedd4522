// Stand-in for the Tekla Structures API: the host's material catalog.
namespace Tekla.Structures.Catalogs
{
    /// <summary>The host's material catalog; its items are not read by the callers.</summary>
    public class MaterialItemEnumerator
    {
    }
}
