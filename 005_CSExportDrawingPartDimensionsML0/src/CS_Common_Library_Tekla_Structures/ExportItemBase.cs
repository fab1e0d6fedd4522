using System.Text;

namespace Plugins.CS_Common_Library_Tekla_Structures
{
    /// <summary>
    /// One exported item that gives its values in the complete and the short form.
    /// </summary>
    public interface ExportItemBase
    {
        StringBuilder GetCompleteExportedString();

        StringBuilder GetShortExportedString();
    }
}
