// Stand-in for the Tekla Structures API: the host's help viewer. No help window opens here; the
// topic asked for is printed to the console.
using System;

namespace Tekla.Structures.Dialog
{
    public static class HelpViewer
    {
        public static bool DisplayHelpTopic(string topic)
        {
            Console.WriteLine("Help: " + topic);
            return true;
        }
    }
}
