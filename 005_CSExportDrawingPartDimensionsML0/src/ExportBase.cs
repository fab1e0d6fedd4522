using System.Text;

namespace CS_Export_Drawing_Part_Dimensions_ML097
{
    /// <summary>
    /// An export that gives its collected values in the complete and the short form.
    /// </summary>
    public interface ExportBase
    {
        StringBuilder GetCompleteExportedString();

        StringBuilder GetShortExportedString();
    }
}
