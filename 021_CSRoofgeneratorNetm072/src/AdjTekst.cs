namespace CS_Roof_generator_Net_m072
{
    /// <summary>
    /// String table of the dialog. Its data is not in the project, so every text is the placeholder
    /// "[" + id + "]".
    /// </summary>
    public static class AdjTekst
    {
        public static string Unicode(int id)
        {
            return "[" + id + "]";
        }
    }
}
