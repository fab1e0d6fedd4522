namespace CS_Installation
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// What the installer put in each edition: pairs of installed file and backup ("" when the
    /// file was new). The records are kept in InstallerFolder\CS_Installation.xml, so that a later
    /// start repairs or uninstalls them.
    /// </summary>
    public class InstallerData
    {
        private readonly List<InstalledTekla> installedVersions = new List<InstalledTekla>();

        public InstallerData()
        {
            ToolsDatabase = new ToolsList();
            if (File.Exists(RecordsPath))
            {
                foreach (XElement tekla in XDocument.Load(RecordsPath).Root.Elements("Tekla"))
                {
                    CreateNewInstalledVersion((string)tekla.Attribute("Folder")).Files.AddRange(tekla.Elements("File")
                        .Select(file => new Tuple<string, string>((string)file.Attribute("Installed"), (string)file.Attribute("BackUp"))));
                }
            }
        }

        public ToolsList ToolsDatabase { get; private set; }

        private static string RecordsPath
        {
            get { return Path.Combine(Constants.InstallerFolder, "CS_Installation.xml"); }
        }

        public InstalledTekla Find(TeklaData tekla)
        {
            return installedVersions.Find(item => item.Folder == tekla.FolderInstall);
        }

        public InstalledTekla CreateNewInstalledVersion(string folder)
        {
            InstalledTekla installed = new InstalledTekla(folder);
            installedVersions.Add(installed);
            return installed;
        }

        public void Save()
        {
            new XDocument(new XElement("Installed", installedVersions.Select(tekla => new XElement("Tekla",
                new XAttribute("Folder", tekla.Folder),
                tekla.Files.Select(file => new XElement("File", new XAttribute("Installed", file.Item1), new XAttribute("BackUp", file.Item2))))))).Save(RecordsPath);
        }

        public class InstalledTekla
        {
            public InstalledTekla(string folder)
            {
                Folder = folder;
                Files = new List<Tuple<string, string>>();
            }

            public string Folder { get; private set; }

            public List<Tuple<string, string>> Files { get; private set; }
        }

        /// <summary>
        /// No list of the tools is in the project: every file of the archives can be installed.
        /// </summary>
        public class ToolsList
        {
            public bool CanBeInstalled(FileInfo file)
            {
                return true;
            }
        }
    }
}
