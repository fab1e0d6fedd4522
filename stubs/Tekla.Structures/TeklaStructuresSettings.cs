// Stand-in for the Tekla Structures API: the host's advanced options, read from the environment
// variables of the same names.
using System;

namespace Tekla.Structures
{
    public static class TeklaStructuresSettings
    {
        public static bool GetAdvancedOption(string name, ref string value)
        {
            string option = Environment.GetEnvironmentVariable(name);
            if (option == null)
            {
                return false;
            }
            value = option;
            return true;
        }
    }
}
