// The plug-in's string table. Its data is not in the project: every id gives the placeholder
// "[" + id + "]" (no text is decoded or put in its place).
internal static class ResourceStrings
{
    public static string LookupString(int id)
    {
        return "[" + id + "]";
    }

    public static string GetString(int id)
    {
        return LookupString(id);
    }
}
