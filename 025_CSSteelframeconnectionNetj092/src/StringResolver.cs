// String table of the connection and the detail: its data is not in the project, so every lookup
// returns the placeholder "[" + id + "]" (no text is decoded).
namespace CS_Steel_frame_connection_Net_j092
{
    internal static class StringResolver
    {
        public static string LookupString(int id)
        {
            return "[" + id + "]";
        }
    }
}
