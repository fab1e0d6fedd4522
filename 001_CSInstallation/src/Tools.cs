namespace CS_Installation
{
    using Microsoft.Win32;
    using System.IO;
    using System.Security.Principal;

    /// <summary>
    /// Rights, registry and file helpers. The Force methods clear read-only attributes before they
    /// delete, and ForceMoveFile replaces an existing destination.
    /// </summary>
    public static class Tools
    {
        public static bool IsAdministrator
        {
            get { return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator); }
        }

        public static RegistryKey LocalRegistryKey
        {
            get { return Registry.LocalMachine; }
        }

        public static void ForceDeleteFile(string path)
        {
            File.SetAttributes(path, FileAttributes.Normal);
            File.Delete(path);
        }

        public static void ForceDeleteFile(FileInfo file)
        {
            ForceDeleteFile(file.FullName);
        }

        public static void ForceMoveFile(string source, string destination)
        {
            if (File.Exists(destination)) { ForceDeleteFile(destination); }
            File.Move(source, destination);
        }

        public static void ForceDeleteDirectory(DirectoryInfo directory)
        {
            foreach (FileInfo file in directory.GetFiles("*", SearchOption.AllDirectories))
            {
                file.Attributes = FileAttributes.Normal;
            }
            directory.Delete(true);
        }

        /// <summary>
        /// The path below baseFolder, e.g. "C:\TS\2019.0\nt\bin\x.dll" and "C:\TS\2019.0" give
        /// "nt\bin\x.dll"; a path outside baseFolder is returned whole.
        /// </summary>
        public static string GetRelativePath(string path, string baseFolder)
        {
            if (!path.StartsWith(baseFolder)) { return path; }
            return path.Substring(baseFolder.Length).TrimStart(Path.DirectorySeparatorChar);
        }
    }
}
