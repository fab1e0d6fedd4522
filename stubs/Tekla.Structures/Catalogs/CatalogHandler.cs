// Stand-in for the Tekla Structures API: the host's catalogs. Components come from the small
// catalog file Catalogs/components.txt of the stand-in.
namespace Tekla.Structures.Catalogs
{
    public class CatalogHandler
    {
        public ComponentItemEnumerator GetComponentItems()
        {
            return new ComponentItemEnumerator(ComponentItem.Catalog);
        }

        public MaterialItemEnumerator GetMaterialItems()
        {
            return new MaterialItemEnumerator();
        }
    }
}
