// String table of the plug-in: its data is not in the project, so every lookup returns the
// placeholder "[" + id + "]" (no text is decoded).
namespace CS_Parts_connection_Net_m071
{
    internal static class StringResources
    {
        public static string GetString(int id)
        {
            return "[" + id + "]";
        }
    }
}
