// String table of the program: its data is not in the project, so every lookup returns the
// placeholder "[" + id + "]" (no text is decoded).
namespace CS_Parts_From_Excel__ML057_
{
    internal static class ResourceLoader
    {
        public static string LookupString(int id)
        {
            return "[" + id + "]";
        }
    }
}
