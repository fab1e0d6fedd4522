namespace CS_Installation
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// The installer's texts in one language, read from the .ail stream: Text elements with an Id
    /// under the Language element of that name. A key with no text gives the key itself.
    /// </summary>
    public class CSLocalization
    {
        private readonly Dictionary<string, string> texts;

        public CSLocalization(Constants.ELanguage language, Stream stream)
        {
            texts = XDocument.Load(stream).Root.Elements("Language")
                .Where(item => (string)item.Attribute("Name") == language.ToString())
                .Elements("Text").ToDictionary(item => (string)item.Attribute("Id"), item => item.Value);
        }

        public string GetText(string key)
        {
            string text;
            return texts.TryGetValue(key, out text) ? text : key;
        }
    }
}
