// Stand-in for the Tekla Structures API: the settings the dialogs are shown with, by name.
namespace Tekla.Structures.Dialog
{
    public static class Dialogs
    {
        /// <summary>The name of the settings set last.</summary>
        internal static string Settings { get; private set; } = string.Empty;

        public static void SetSettings(string settings)
        {
            Settings = settings;
        }
    }
}
