namespace CS_Installation
{
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;

    /// <summary>
    /// An edition's TeklaStructures.ini, whose lines set variables: "set XSDATADIR=C:\Data\".
    /// </summary>
    public class TeklaIniFile
    {
        private readonly string[] lines;

        public TeklaIniFile(string path)
        {
            lines = File.ReadAllLines(path);
        }

        /// <summary>
        /// The value of the first line that sets the variable, or an empty string.
        /// </summary>
        public string GetAttributte(string name)
        {
            Regex setting = new Regex(@"^\s*(set\s+)?" + Regex.Escape(name) + @"\s*=(.*)$", RegexOptions.IgnoreCase);
            return lines.Select(line => setting.Match(line)).Where(match => match.Success)
                .Select(match => match.Groups[2].Value.Trim()).FirstOrDefault() ?? string.Empty;
        }
    }
}
