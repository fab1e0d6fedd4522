namespace CS_Installation
{
    using System;

    /// <summary>
    /// The installer's settings and enumerations.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The setup folder the installer runs from and keeps its log, records and backups in:
        /// the absolute path in the environment variable CS_INSTALLER_FOLDER.
        /// </summary>
        public static string InstallerFolder
        {
            get { return Environment.GetEnvironmentVariable("CS_INSTALLER_FOLDER"); }
        }

        public enum ELanguage
        {
            plk
        }

        public enum EAction
        {
            Install,
            Uninstall,
            Repair
        }

        public enum EMessageType
        {
            Info
        }

        /// <summary>
        /// In sort order: editions are sorted by this type first.
        /// </summary>
        public enum ETeklaType
        {
            Full,
            Campus,
            Partner,
            DailyBuild
        }
    }
}
