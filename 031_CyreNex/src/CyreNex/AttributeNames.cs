namespace CyreNex
{
    /// <summary>
    /// Names of the user attributes written on the wall parts.
    /// </summary>
    public static class AttributeNames
    {
        public static string comment = "COMMENT";

        public static string zone = "ZONE";
    }
}
