namespace pelnovel
{
    /// <summary>
    /// Names of the help files that UIHelp looks for in the host's folders.
    /// </summary>
    internal static class QuasaTec
    {
        public static string CustomComponentHelpfileName = "CustomComponent.chm";
        public static string CADmirHelpfileName = "CADmir.chm";
    }
}
