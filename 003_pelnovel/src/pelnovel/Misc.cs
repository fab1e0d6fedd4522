using Tekla.Structures;

namespace pelnovel
{
    internal static class Misc
    {
        /// <summary>
        /// The value of one of the host's advanced options; false when it is not set.
        /// </summary>
        public static bool GetTeklaAdvancedOption(string name, ref string value)
        {
            return TeklaStructuresSettings.GetAdvancedOption(name, ref value);
        }
    }
}
