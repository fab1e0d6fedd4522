// The program's string table: its data is not in the project, so no text is decoded and every
// lookup returns the placeholder "[" + id + "]".
namespace BranoTec
{
    public static class ResourceStringDecoder
    {
        public static string LookupString(int id)
        {
            return "[" + id + "]";
        }
    }
}
