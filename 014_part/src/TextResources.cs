// String table of the plug-in: its data is not in the project, so every lookup returns the
// placeholder "[" + id + "]" (no text is decoded).
internal static class TextResources
{
    internal static string alc(int id)
    {
        return "[" + id + "]";
    }
}
