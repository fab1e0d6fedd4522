namespace CS_Ordinate_dim_function_Net_m035
{
    /// <summary>
    /// How the sloped part of the note line is measured: NOTE_PARALLEL takes the user distance,
    /// ANGLE derives it from the sloped angle.
    /// </summary>
    public enum OrdinateDimensionNoteType
    {
        NOTE_PARALLEL,
        ANGLE
    }

    /// <summary>
    /// Where the value text stands at the end of the note line.
    /// </summary>
    public enum OrdinateDimensionLabelPosition
    {
        TOP,
        BOTTOM,
        MIDDLE
    }
}
