namespace pelnovel.Loc
{
    /// <summary>
    /// Texts of the WPF views by key. No localisation file ships with the programs, so every
    /// lookup gives the key.
    /// </summary>
    public static class Localization
    {
        public static string GetText(string key)
        {
            return new CSLocalization(string.Empty).GetText(key);
        }
    }
}
