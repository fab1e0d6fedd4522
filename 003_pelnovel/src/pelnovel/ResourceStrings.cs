namespace pelnovel
{
    /// <summary>
    /// The shared string table. Its texts are not in the project: every lookup returns the
    /// placeholder "[id]".
    /// </summary>
    public static class ResourceStrings
    {
        public static string Lookup(int id)
        {
            return "[" + id + "]";
        }

        public static string GetString(int id)
        {
            return Lookup(id);
        }

        public static string anx(int id)
        {
            return Lookup(id);
        }
    }
}
