namespace CS_Wood_wall_on_panel_Net_m082.Constants
{
    /// <summary>
    /// Where in the part's thickness the outline is placed (dialog value "position": 0, 1, 2).
    /// </summary>
    public enum Position
    {
        MIDDLE,
        FRONT,
        BEHIND,
    }

    /// <summary>
    /// The wall start: the part's start or its end (dialog value "posOrigin"; other values read as START).
    /// </summary>
    public enum OriginPosition
    {
        START,
        END,
    }

    /// <summary>
    /// The type of an opening; the component reads 0 as "no opening".
    /// </summary>
    public enum OpeningType
    {
        WINDOW = 1,
        DOOR = 2,
    }
}
