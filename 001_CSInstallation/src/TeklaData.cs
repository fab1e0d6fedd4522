/*
 * TeklaData describes one installation read from an Uninstall registry entry and merges the files
 * extracted by ResourcesDataToInstall into it, keeping backups so the change can be reverted.
 * GetInstalTeklaVersions scans the registry, builds one instance per matching entry and sorts
 * them. Each constructor derives version number, edition and priority from the display name, then
 * locates the real install folder and the environment folders named in its ini file. Install
 * reverts any earlier install through Uninstall, wipes the backup folder and copies through the
 * recursive BackUpAndInstall, recording each file with its backup path for Uninstall to replay in
 * reverse.
 */
namespace CS_Installation
{
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    /// <summary>
    /// Instances sort by edition enum order, then by the Priority string. Canceled, inherited from
    /// Cancelable, is polled between steps, so a cancel leaves whatever was copied so far recorded
    /// in the installer data.
    /// </summary>
    public class TeklaData : Cancelable, IComparable<TeklaData>
    {
        private readonly MainForm parent;

        /// <summary>
        /// The order matters: ReadRegistry fills Version and FolderInstall, the version number and
        /// edition are derived from Version, and FindFolders comes last because it appends
        /// VersionNumber to FolderInstall and uses the edition for the backup path.
        /// </summary>
        public TeklaData(RegistryKey innerKey, MainForm parent) : base(parent)
        {
            Update = false;
            this.parent = parent;
            Enviroments = new List<EnvironmentData>();
            IsValidInstallation = false;
            ReadRegistry(innerKey);
            // A number followed by "i" is preferred, so "X 2019i" gives "2019i", while "X 2019
            // SR1" gives "2019", the first run of digits; a name without digits gives an empty
            // string.
            string aux = Regex.Match(Version, @"\d+i").Value;
            VersionNumber = aux != string.Empty ? aux : Regex.Match(Version, @"\d+").Value;
            // The checks run in this order, so a name holding both "Learning" and "Partner" counts
            // as Campus; a name matching none of them stays Full.
            TeklaType = Constants.ETeklaType.Full;
            if (Version.Contains("Learning"))
            {
                TeklaType = Constants.ETeklaType.Campus;
            }
            else if (Version.Contains("Partner"))
            {
                TeklaType = Constants.ETeklaType.Partner;
            }
            else if (Version.Contains("Daily Build"))
            {
                TeklaType = Constants.ETeklaType.DailyBuild;
            }
            // Only non-Full editions with no digits in their name get "2019", which also lets them
            // through the version filter in GetInstalTeklaVersions.
            if (VersionNumber == string.Empty && TeklaType != Constants.ETeklaType.Full)
            {
                VersionNumber = "2019";
            }

            this.parent.LogWriter.WriteLineLog(string.Format("Version: {0} ", Version));
            this.parent.LogWriter.WriteLineLog(string.Format("Version number: {0}", VersionNumber));
            this.parent.LogWriter.WriteLineLog(string.Format("Tekla type: {0}", TeklaType));
            this.parent.LogWriter.WriteLineLog(string.Format("Install location: {0} ", FolderInstall));
            this.parent.LogWriter.WriteLineLog(string.Format("Install date: {0} ", InstallDate));
            this.parent.LogWriter.WriteLineLog(string.Format("Priority: {0}", Priority));

            FindFolders();
        }
        public List<EnvironmentData> Enviroments { get; private set; }

        public string FolderInstall { get; private set; }

        /// <summary>
        /// This is the backup root for this edition, backupData\&lt;edition&gt;\&lt;display
        /// name&gt; under the installer folder; Install deletes and recreates it on every run.
        /// </summary>
        public DirectoryInfo FolderMainBackUp { get; private set; }

        public string InstallDate { get; private set; }

        public bool IsValidInstallation { get; private set; }

        public string Priority { get; private set; }

        public Constants.ETeklaType TeklaType { get; private set; }

        /// <summary>
        /// Mirrors the check box wired to UpdateChanged.
        /// </summary>
        public bool Update { get; private set; }

        public string Version { get; private set; }

        public string VersionNumber { get; private set; }

        /// <summary>
        /// Returns the matching installations sorted, or an empty list when the Uninstall key is
        /// missing. A failure on one subkey is logged and that entry is skipped, while any other
        /// failure is logged and rethrown.
        /// </summary>
        public static List<TeklaData> GetInstalTeklaVersions(MainForm parent)
        {
            List<TeklaData> teklaVersions = new List<TeklaData>();

            // The "." in the two release patterns matches any single character, so two digits, any
            // character and a digit must follow the prefix; the learning pattern needs only its
            // prefix.
            Regex tsRelease = new Regex(@"^Tekla Structures [0-9][0-9].[0-9]", RegexOptions.IgnoreCase);
            Regex tsPartnerRelease = new Regex(@"^Tekla Structures Partner [0-9][0-9].[0-9]", RegexOptions.IgnoreCase);
            Regex tsLearnRelease = new Regex(@"^Tekla Structures Learning", RegexOptions.IgnoreCase);
            // Entries whose name matches either of these patterns are excluded even when they
            // match a release pattern; "Env" is matched anywhere in the name, case-insensitively.
            Regex tsCSApp = new Regex(@"Rentalin Library", RegexOptions.IgnoreCase);
            Regex tsCSAppEnv = new Regex(@"Env", RegexOptions.IgnoreCase);

            RegistryKey uninstalBaseKey;
            try
            {
                uninstalBaseKey = Tools.LocalRegistryKey.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall");
                if (Environment.Is64BitOperatingSystem)
                {
                    parent.LogWriter.WriteLineLog("64-bit Operating System");
                }
                else
                {
                    parent.LogWriter.WriteLineLog("32-bit Operating System");
                }

                if (uninstalBaseKey != null)
                {
                    foreach (string subKeyName in uninstalBaseKey.GetSubKeyNames())
                    {
                        try
                        {
                            RegistryKey innerKey = uninstalBaseKey.OpenSubKey(subKeyName);
                            if (innerKey != null)
                            {
                                // A missing DisplayName becomes an empty string, which matches
                                // none of the patterns.
                                string display = innerKey.GetValue("DisplayName") == null ? string.Empty : innerKey.GetValue("DisplayName").ToString();
                                if ((tsRelease.IsMatch(display) || tsPartnerRelease.IsMatch(display) || tsLearnRelease.IsMatch(display))
                                    && !tsCSApp.IsMatch(display) && !tsCSAppEnv.IsMatch(display))
                                {
                                    teklaVersions.Add(new TeklaData(innerKey, parent));
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // A registry or constructor failure for one subkey is logged, and the
                            // scan moves on to the next subkey.
                            parent.LogWriter.WriteLineLog(string.Format("EXCEPTION: {0}", e.Message));
                            parent.LogWriter.WriteLineLog(string.Format("EXCEPTION ToString(): {0}", e.ToString()));
                        }
                    }
                    // Only in this version
                    teklaVersions = teklaVersions.FindAll(version => version.VersionNumber == "2019");
                }
            }
            catch (Exception exception)
            {
                parent.LogWriter.WriteLineLog(string.Format("GENERAL EXCEPTION: {0}", exception.Message));
                parent.LogWriter.WriteLineLog(string.Format("GENERAL EXCEPTION ToString(): {0}", exception.ToString()));
                // The partial list is cleared and the exception rethrown, so callers get no
                // partial result.
                teklaVersions.Clear();
                throw exception;
            }
            // Sorting happens after the version filter, which keeps only a VersionNumber of
            // exactly "2019", so a "2019i" entry is dropped; List.Sort uses CompareTo.
            teklaVersions.Sort();
            return teklaVersions;
        }

        /// <summary>
        /// Edition decides first, by enum order. Ties fall back to a string comparison of Priority,
        /// where "1" (service release) sorts before "2" (x86/x64), "3" (other), "4" (release
        /// candidate) and "5" (beta).
        /// </summary>
        public int CompareTo(TeklaData other)
        {
            int diference = TeklaType.CompareTo(other.TeklaType);
            if (diference == 0)
            {
                diference = Priority.CompareTo(other.Priority);
            }
            return diference;
        }

        public void Install(ResourcesDataToInstall resourcesInstaller, bool reinstall = false)
        {

            if (Canceled) { return; }
            // Find looks up this installation's earlier record, if any; its file list drives the
            // revert below.
            InstallerData.InstalledTekla installedInformation = parent.Installer.Find(this);
            // We calculate the total number of files for the progress bar
            int numberFiles = resourcesInstaller.Enviroments.FilesCount + resourcesInstaller.Tools.FilesCount;
            // The bar total counts every extracted file, including those that CanBeInstalled later
            // rejects. Enviroments and Tools are read unconditionally, so both must be non-null.
            if (resourcesInstaller.LocalEnviroment != null)
            {
                numberFiles += resourcesInstaller.LocalEnviroment.FilesCount;
            }
            // If it is the first time that we install a specific version of Tekla we create its information
            if (installedInformation == null)
            {
                installedInformation = parent.Installer.CreateNewInstalledVersion(FolderInstall);
            }
            // The old list of installed files and backups is dropped, matching the wipe of the
            // backup folder below.
            // Files from an earlier install are restored from their backups before the backups go.
            Uninstall(installedInformation);
            installedInformation.Files.Clear();
            if (Canceled) { return; }
            // The backup folder is recreated empty so that BackUpAndInstall's CopyTo calls, which
            // do not overwrite, find no leftover backups; this must happen after Uninstall has
            // moved the old backups back.
            if (!FolderMainBackUp.Exists)
            {
                FolderMainBackUp.Create();
            }
            else
            {
                Tools.ForceDeleteDirectory(FolderMainBackUp);
                FolderMainBackUp.Create();
            }
            if (Canceled) { return; }
            // Uninstall set the bar to its own count, so it is reset here for the install pass.
            parent.SetProgressBar(numberFiles);
            parent.WriteMessage(Constants.EMessageType.Info, reinstall ? "albl_Copy_tools" : "albl_Install_tools", "");
            parent.LogWriter.WriteLineLog(reinstall ? "Start copy tools" : "Start install tools");
            // The files inside each top-level folder of the tools archive go straight into the
            // install folder; the folder's own name appears only in the backup path.
            foreach (DirectoryInfo directory in resourcesInstaller.Tools.ExtractTempDir.GetDirectories())
            {
                if (Canceled) { return; }
                BackUpAndInstall(FolderMainBackUp, directory, new DirectoryInfo(FolderInstall), installedInformation);
            }
            parent.LogWriter.WriteLineLog(reinstall ? "Finished copy tools" : "Finished install tools");
            parent.LogWriter.WriteLineLog(reinstall ? "Start copy of environments" : "Start install of environments");
            foreach (DirectoryInfo directory in resourcesInstaller.Enviroments.ExtractTempDir.GetDirectories())
            {
                if (Canceled) { return; }
                // Archive folders are matched to known environments case-insensitively by folder
                // name.
                EnvironmentData environmentInDirectory = Enviroments.Find(item => item.Name.ToLower() == directory.Name.ToLower());
                if (environmentInDirectory != null)
                {
                    parent.WriteMessage(Constants.EMessageType.Info, reinstall ? "albl_Copy_to_environment_" : "albl_Install_to_environment_", environmentInDirectory.ToString());
                    BackUpAndInstall(environmentInDirectory.FolderBackUp, directory, environmentInDirectory.FolderInstall, installedInformation);
                }
                else
                {
                    // An unknown environment folder is created next to the first known
                    // environment, so at least one environment must have been found; First throws
                    // on an empty list.
                    DirectoryInfo companyFolder = new DirectoryInfo(Path.Combine(Enviroments.First().FolderInstall.Parent.FullName, directory.Name));
                    companyFolder.Create();
                    environmentInDirectory = new EnvironmentData(companyFolder, FolderMainBackUp);
                    parent.WriteMessage(Constants.EMessageType.Info, reinstall ? "albl_Copy_to_environment_" : "albl_Install_to_environment_", environmentInDirectory.ToString());
                    BackUpAndInstall(environmentInDirectory.FolderBackUp, directory, environmentInDirectory.FolderInstall, installedInformation);
                }
            }
            parent.LogWriter.WriteLineLog(reinstall ? "Finished copy of environments" : "Finished install of environments");
            if (resourcesInstaller.LocalEnviroment != null)
            {
                parent.LogWriter.WriteLineLog(reinstall ? "Start copy of local environments" : "Start install of local environments");
                if (Canceled) { return; }
                foreach (DirectoryInfo directory in resourcesInstaller.LocalEnviroment.ExtractTempDir.GetDirectories())
                {
                    if (Canceled) { return; }
                    EnvironmentData environmentInDirectory = Enviroments.Find(item => item.Name.ToLower() == directory.Name.ToLower());
                    if (environmentInDirectory != null)
                    {
                        parent.WriteMessage(Constants.EMessageType.Info, reinstall ? "albl_Copy_to_environment_" : "albl_Install_to_environment_", environmentInDirectory.ToString());
                        BackUpAndInstall(environmentInDirectory.FolderBackUp, directory, environmentInDirectory.FolderInstall, installedInformation);
                    }
                    else
                    {
                        DirectoryInfo companyFolder = new DirectoryInfo(Path.Combine(Enviroments.First().FolderInstall.Parent.FullName, directory.Name));
                        companyFolder.Create();
                        environmentInDirectory = new EnvironmentData(companyFolder, FolderMainBackUp);
                        parent.WriteMessage(Constants.EMessageType.Info, reinstall ? "albl_Copy_to_environment_" : "albl_Install_to_environment_", environmentInDirectory.ToString());
                        BackUpAndInstall(environmentInDirectory.FolderBackUp, directory, environmentInDirectory.FolderInstall, installedInformation);
                    }
                }
                parent.LogWriter.WriteLineLog(reinstall ? "Finished copy of local environments" : "Finished install of local environments");
            }

            InstallRentalinToolBar();
            parent.MaxProgress();
        }
        public override string ToString()
        {
            return Version;
        }

        /// <summary>
        /// Replays the recorded files from last to first, restoring each backup over its installed
        /// file or deleting files that had no backup, and removes each entry once it is handled.
        /// The loop itself does not stop on cancel; Canceled only changes the progress calls.
        /// </summary>
        public void Uninstall(InstallerData.InstalledTekla installedVersion)
        {
            if (!Canceled)
            {
                parent.SetProgressBar(installedVersion.Files.Count);
            }
            for (int i = installedVersion.Files.Count - 1; i >= 0; i--)
            {
                FileInfo installed = new FileInfo(installedVersion.Files[i].Item1);
                FileInfo backup = null;
                // An empty backup path marks a file that did not exist before the install.
                if (installedVersion.Files[i].Item2 != string.Empty)
                {
                    backup = new FileInfo(installedVersion.Files[i].Item2);
                }
                // With both files present, the installed file is replaced by its backup; with only
                // the backup, the backup is moved back; with only the installed file, it is
                // deleted; with neither, only the entry is dropped.
                if (backup != null && backup.Exists && installed.Exists)
                {
                    Tools.ForceDeleteFile(installed.FullName);
                    Tools.ForceMoveFile(backup.FullName, installed.FullName);
                }
                else if (backup != null && backup.Exists)
                {
                    Tools.ForceMoveFile(backup.FullName, installed.FullName);
                }
                else if (installed.Exists)
                {
                    Tools.ForceDeleteFile(installed.FullName);
                }
                parent.ReportProgress(Tools.GetRelativePath(installedVersion.Files[i].Item1, FolderInstall), ToString(), !Canceled);
                // Walking backwards keeps RemoveAt from shifting entries not yet visited.
                installedVersion.Files.RemoveAt(i);
            }
        }
        /// <summary>
        /// This handles a CheckBox's change event, and Update follows its Checked state.
        /// </summary>
        public void UpdateChanged(object sender, EventArgs e)
        {
            Update = (sender as CheckBox).Checked;
        }

        /// <summary>
        /// Merges original into teklaInstalled recursively while mirroring the tree under
        /// backUpDirectory. An exception anywhere in one call is shown in a message box and ends
        /// that call, skipping the rest of its files and subfolders but not the caller's siblings.
        /// </summary>
        private void BackUpAndInstall(DirectoryInfo backUpDirectory, DirectoryInfo original,
            DirectoryInfo teklaInstalled, InstallerData.InstalledTekla installVersion)
        {
            try
            {
                if (Canceled) { return; }
                // The backup subfolder takes the source folder's name, so for an environment the
                // backup lands in FolderBackUp\<name>\<name>.
                DirectoryInfo currentDirectoryToSaveBackUp = backUpDirectory.CreateSubdirectory(original.Name);
                List<FileInfo> filesInTeklaInstalled = new List<FileInfo>();
                List<DirectoryInfo> teklaSubdirectories = new List<DirectoryInfo>();

                // The target's existing files and folders are listed before any copying, so the
                // name matches below see only what was there before.
                if (teklaInstalled.Exists)
                {
                    filesInTeklaInstalled.AddRange(teklaInstalled.GetFiles());
                    teklaSubdirectories.AddRange(teklaInstalled.GetDirectories());
                }
                else
                {
                    teklaInstalled.Create();
                }
                if (Canceled) { return; }

                foreach (FileInfo file in original.GetFiles())
                {
                    if (Canceled) { return; }
                    // Files rejected by ToolsDatabase.CanBeInstalled are not copied, recorded or
                    // counted in progress.
                    if (parent.Installer.ToolsDatabase.CanBeInstalled(file))
                    {
                        // A case-insensitive name match means the file already exists. It is
                        // copied to the backup folder and then deleted, so the non-overwriting
                        // CopyTo below succeeds, and the pair (existing path, backup path) is
                        // recorded.
                        FileInfo repeated = filesInTeklaInstalled.Find(item => item.Name.ToLower() == file.Name.ToLower());
                        if (repeated != null)
                        {
                            repeated.CopyTo(Path.Combine(currentDirectoryToSaveBackUp.FullName, repeated.Name));
                            Tools.ForceDeleteFile(repeated);
                            installVersion.Files.Add(new Tuple<string, string>(repeated.FullName, Path.Combine(currentDirectoryToSaveBackUp.FullName, repeated.Name)));
                        }
                        else
                        {
                            // A new file is recorded with an empty backup path, so Uninstall
                            // deletes it.
                            installVersion.Files.Add(new Tuple<string, string>(Path.Combine(teklaInstalled.FullName, file.Name), string.Empty));
                        }
                        parent.ReportProgress(Tools.GetRelativePath(Path.Combine(teklaInstalled.FullName, file.Name), FolderInstall), this.Version, true);
                        file.CopyTo(Path.Combine(teklaInstalled.FullName, file.Name));
                    }
                }
                foreach (DirectoryInfo directory in original.GetDirectories())
                {
                    if (Canceled) { return; }
                    // An existing subfolder is reused; otherwise a DirectoryInfo for a path not
                    // yet on disk is passed, and the recursive call creates it.
                    DirectoryInfo subdirectory = teklaSubdirectories.Find(item => item.Name.ToLower() == directory.Name.ToLower());
                    if (subdirectory == null)
                    {
                        subdirectory = new DirectoryInfo(Path.Combine(teklaInstalled.FullName, directory.Name));
                    }
                    BackUpAndInstall(currentDirectoryToSaveBackUp, directory, subdirectory, installVersion);
                }
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.ToString());
            }
        }
        /// <summary>
        /// For example, an InstallLocation of &lt;location&gt; with version number "2019" gives
        /// &lt;location&gt;\2019. If nt\bin there has no executable, &lt;location&gt;\2019.0 is
        /// tried instead, or &lt;location&gt;\2019i.1 for an "i" version. Only a valid installation
        /// has its ini file read.
        /// </summary>
        private void FindFolders()
        {
            FolderInstall = Path.Combine(FolderInstall, VersionNumber);
            IsValidInstallation = File.Exists(Path.Combine(FolderInstall, "nt", "bin", "TeklaStructures.exe"));
            if (!IsValidInstallation)
            {
                string aux = Regex.Match(Version, @"\d+i").Value;
                FolderInstall = FolderInstall + (aux != string.Empty ? ".1" : ".0");
                IsValidInstallation = File.Exists(Path.Combine(FolderInstall, "nt", "bin", "TeklaStructures.exe"));
            }
            // One backup folder per edition, so installing into another edition keeps this one's backups.
            FolderMainBackUp = new DirectoryInfo(Path.Combine(Constants.InstallerFolder, "backupData", TeklaType.ToString(), Version));
            if (IsValidInstallation)
            {
                string iniFile = Path.Combine(FolderInstall, "nt", "bin", "TeklaStructures.ini");
                if (File.Exists(iniFile))
                {
                    TeklaIniFile teklaIniFile = new TeklaIniFile(iniFile);
                    // XSDATADIR holds ';'-separated folders, and empty parts are skipped; every
                    // subfolder of each folder's Environments directory becomes an
                    // EnvironmentData, duplicate names included.
                    string folderPaths = teklaIniFile.GetAttributte("XSDATADIR");
                    foreach (string path in folderPaths.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        DirectoryInfo environments = new DirectoryInfo(Path.Combine(path, "Environments"));
                        if (environments.Exists)
                        {
                            foreach (DirectoryInfo directory in environments.GetDirectories())
                            {
                                Enviroments.Add(new EnvironmentData(directory, FolderMainBackUp));
                            }
                        }
                    }
                }
            }
        }

        private void InstallRentalinToolBar()
        {
            try
            {
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Missing registry values become empty strings, and Priority follows the first substring
        /// found in the display name, checked in the order below.
        /// </summary>
        private void ReadRegistry(RegistryKey innerKey)
        {
            Version = innerKey.GetValue("DisplayName") == null ? string.Empty : innerKey.GetValue("DisplayName").ToString();
            FolderInstall = innerKey.GetValue("InstallLocation") == null ? string.Empty : innerKey.GetValue("InstallLocation").ToString();
            InstallDate = innerKey.GetValue("InstallDate") == null ? string.Empty : innerKey.GetValue("InstallDate").ToString();
            Priority = string.Empty;
            if (Version.Contains("Beta"))
            {
                Priority = "5";
            }
            else if (Version.Contains("Release Candidate"))
            {
                Priority = "4";
            }
            else if (Version.Contains("SR") || Version.Contains("Service Pack"))
            {
                Priority = "1";
            }
            else if (Version.Contains("x86") || Version.Contains("x64"))
            {
                Priority = "2";
            }
            else
            {
                Priority = "3";
            }

        }
        /// <summary>
        /// The backup path is the edition's backup folder\folder name, so environments with the same
        /// folder name under different data paths of one edition share one backup folder.
        /// </summary>
        public class EnvironmentData
        {
            public EnvironmentData(DirectoryInfo folderInstall, DirectoryInfo folderMainBackUp)
            {
                FolderInstall = folderInstall;
                FolderBackUp = new DirectoryInfo(Path.Combine(folderMainBackUp.FullName, FolderInstall.Name));
            }

            public DirectoryInfo FolderBackUp { get; private set; }

            public DirectoryInfo FolderInstall { get; private set; }

            /// <summary>
            /// Name is the install folder's name, the key that Install matches archive folders
            /// against.
            /// </summary>
            public string Name { get { return FolderInstall.Name; } }

            public override string ToString()
            {
                return FolderInstall.Name;
            }
        }
    }
}
