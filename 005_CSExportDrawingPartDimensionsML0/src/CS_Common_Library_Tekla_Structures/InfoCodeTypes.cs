namespace Plugins.CS_Common_Library_Tekla_Structures
{
    /// <summary>
    /// State of an exported dimension: its related objects are one part, include an object that
    /// is no part, or are several different parts.
    /// </summary>
    public enum InfoCodeTypes
    {
        Ok,
        ObjectNotPart,
        DifferentParts
    }
}
