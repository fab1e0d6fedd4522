using System.Windows.Forms;

namespace pelnovel
{
    /// <summary>
    /// Texts of a program by key. No localisation file or resource ships with the programs, so a
    /// lookup finds no text: it gives the fallback, or the key where there is none, and Localize
    /// leaves the texts of a form as they are.
    /// </summary>
    public class CSLocalization
    {
        private readonly string name;

        public CSLocalization(string name)
        {
            this.name = name;
        }

        public string GetText(string key)
        {
            return key;
        }

        public string GetText(string key, string fallback)
        {
            return fallback;
        }

        public void Localize(Form form)
        {
        }
    }
}
