// String table of the plug-in: its data is not in the project, so every lookup returns the
// placeholder "[" + id + "]" (no text is decoded).
namespace BelnoRen
{
    internal static class StringResolver
    {
        public static string GetString(int id)
        {
            return "[" + id + "]";
        }
    }
}
