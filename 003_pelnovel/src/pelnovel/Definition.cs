namespace pelnovel
{
    public static class Definition
    {
        /// <summary>
        /// Line break between two prompt texts.
        /// </summary>
        public static readonly string endl = System.Environment.NewLine;
    }
}
