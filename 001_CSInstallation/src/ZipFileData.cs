namespace CS_Installation
{
    using Ionic.Zip;
    using System;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// One embedded archive, extracted to its own temporary folder.
    /// </summary>
    public class ZipFileData : Cancelable
    {
        private readonly Stream stream;
        private readonly MainForm mainForm;

        public ZipFileData(Stream stream, MainForm mainForm, string name) : base(mainForm)
        {
            this.stream = stream;
            this.mainForm = mainForm;
            // The random suffix gives each archive its own folder, so archives with the same name
            // never collide.
            ExtractTempDir = new DirectoryInfo(Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(name) + "_" + Path.GetRandomFileName()));
        }

        public DirectoryInfo ExtractTempDir { get; private set; }

        public int FilesCount { get; private set; }

        /// <summary>
        /// False when the archive cannot be read or extracted, or when the user cancels.
        /// </summary>
        public bool UnZip()
        {
            try
            {
                ExtractTempDir.Create();
                using (ZipFile zipFile = ZipFile.Read(stream))
                {
                    // Only file entries are counted, and the count is known before extraction
                    // starts.
                    FilesCount = zipFile.Entries.Count(entry => !entry.IsDirectory);
                    foreach (ZipEntry entry in zipFile)
                    {
                        // Cancel is checked between entries. Files already extracted stay until
                        // RemoveTemp.
                        if (Canceled) { return false; }
                        entry.Extract(ExtractTempDir.FullName, ExtractExistingFileAction.OverwriteSilently);
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                // Failures are only logged; the caller sees false.
                mainForm.LogWriter.WriteLineLog(string.Format("EXCEPTION: {0}", e.ToString()));
                return false;
            }
        }

        public void RemoveTemp()
        {
            if (ExtractTempDir.Exists) { Tools.ForceDeleteDirectory(ExtractTempDir); }
        }
    }
}
