using System.Windows.Forms;

using pelnovel;

namespace RenraVan
{
    /// <summary>
    /// Asks for the symbol of a mark part, in the same form as the other user values.
    /// </summary>
    public class SymbolDialog : UserDefinedDialog
    {
        public SymbolDialog(Form owner, CSLocalization localization)
            : base(owner, localization)
        {
            Text = localization.GetText(Drawings.GetPartTranslationValue(Drawings.DrawingPartMark.AttributePartTypes.Symbol));
        }
    }
}
