using System;
using System.Windows.Markup;

namespace pelnovel.Loc
{
    /// <summary>
    /// Markup extension {TextLocalization Key}: the text of the key.
    /// </summary>
    public class TextLocalization : MarkupExtension
    {
        private readonly string key;

        public TextLocalization(string key)
        {
            this.key = key;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return Localization.GetText(key);
        }
    }
}
