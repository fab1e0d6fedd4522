namespace CS_Export_Drawing_Part_Dimensions_ML097
{
    /// <summary>
    /// What the dialog hands to the export: the prefixes joined by BuildSearchString and the
    /// export file as typed.
    /// </summary>
    public class DialogData
    {
        public DialogData(string prefixes, string exportFile)
        {
            Prefixes = prefixes;
            ExportFile = exportFile;
        }

        public string Prefixes { get; private set; }

        public string ExportFile { get; private set; }
    }
}
