/*
 * Runs the installer end to end against a temporary folder tree and one registered edition. Each
 * Run builds the texts, log and main form the way a start does, then clicks the accept button. The
 * tests then check the installed files, the backups and the XML records that install writes and
 * that repair and uninstall use. The constructor has to run before any Run, because it registers
 * the edition and sets the installer folder. Dispose removes the tree, and the last test checks
 * switch parsing on its own.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CS_Installation;
using Microsoft.Win32;
using Xunit;

namespace Scientific.Tests.Installer
{
    public class InstallerTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own random tree.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        /// <summary>
        /// Runs once, before any constructor, so every test in the process shares one registry
        /// file. That is why the TS2019 key is simply rewritten on each construction.
        /// </summary>
        static InstallerTests()
        {
            // Mono's file registry for HKLM, before its first use.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
        }

        // One registered edition with its TeklaStructures.ini and the environment "common", whose
        // file the environments archive replaces.
        public InstallerTests()
        {
            string bin = Directory.CreateDirectory(Path.Combine(root, "TS", "2019.0", "nt", "bin")).FullName;
            File.WriteAllText(Path.Combine(bin, "TeklaStructures.exe"), "");
            // EnvironmentFile builds its paths under root/Data, the folder named by this XSDATADIR
            // line.
            File.WriteAllText(Path.Combine(bin, "TeklaStructures.ini"), "set XSDATADIR=" + Path.Combine(root, "Data") + "\r\n");
            Directory.CreateDirectory(Path.GetDirectoryName(EnvironmentFile("common")));
            File.WriteAllText(EnvironmentFile("common"), "original");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\TS2019"))
            {
                key.SetValue("DisplayName", "Tekla Structures 2019");
                // ToolFile expects the tool under 2019.0/nt/bin/plugins below this location.
                key.SetValue("InstallLocation", Path.Combine(root, "TS"));
            }
            Environment.SetEnvironmentVariable("CS_INSTALLER_FOLDER", Directory.CreateDirectory(Path.Combine(root, "Installer")).FullName);
        }

        private string ToolFile => Path.Combine(root, "TS", "2019.0", "nt", "bin", "plugins", "CS_Tools.txt");

        private string EnvironmentFile(string environment) => Path.Combine(root, "Data", "Environments", environment, "system", "Rentalin.txt");

        // One start of the program as Main makes it: texts, records and log, the window, Start.
        private static void Run(Constants.EAction action)
        {
            CSLocalization localization;
            // The stream is closed as soon as the constructor returns, so the texts must be read
            // there.
            using (Stream stream = typeof(MainForm).Assembly.GetManifestResourceStream("CS_Installation.ail"))
            {
                localization = new CSLocalization(Constants.ELanguage.plk, stream);
            }
            LogWriter log = new LogWriter(Path.Combine(Constants.InstallerFolder, "CS_Installation.log"), localization, true, false);
            log.OpenLog();
            using (MainForm form = new MainForm(action, new InstallerData(), localization, log))
            {
                form.Show();
                // The assertions after Run rely on the chosen action having finished by the time
                // the click returns.
                form.AcceptButton.PerformClick();
                form.Close();
            }
        }

        [Fact]
        public void InstallPlacesFilesWithBackupsAndRecordsAndRepairDoesItAgainKeepingTheOriginals()
        {
            Run(Constants.EAction.Install);
            Assert.True(File.Exists(ToolFile));
            Assert.NotEqual("original", File.ReadAllText(EnvironmentFile("common")));
            Assert.True(File.Exists(EnvironmentFile("Poland")));
            // Backups follow backupData/Full/<DisplayName>/<environment>/<environment>/system.
            // Here that gives .../Tekla Structures 2019/common/common/system/Rentalin.txt.
            string backup = Path.Combine(Constants.InstallerFolder, "backupData", "Full", "Tekla Structures 2019", "common", "common", "system", "Rentalin.txt");
            Assert.Equal("original", File.ReadAllText(backup));
            var records = XDocument.Load(Path.Combine(Constants.InstallerFolder, "CS_Installation.xml")).Descendants("File")
                .Select(file => (string)file.Attribute("Installed") + "|" + (string)file.Attribute("BackUp"));
            // A missing BackUp attribute casts to null and concatenates as "", so files without a
            // backup read as "path|". Only the replaced common file carries a backup path, and the
            // order is tool, common, Poland.
            Assert.Equal(new[] { ToolFile + "|", EnvironmentFile("common") + "|" + backup, EnvironmentFile("Poland") + "|" }, records);

            // Removing the tool file lets the test show that repair puts it back.
            File.Delete(ToolFile);
            Run(Constants.EAction.Repair);
            Assert.True(File.Exists(ToolFile));
            // The backup still holds "original", so repairing did not overwrite it with the
            // installed replacement.
            Assert.Equal("original", File.ReadAllText(backup));

            Run(Constants.EAction.Uninstall);
            Assert.Equal("original", File.ReadAllText(EnvironmentFile("common")));
            Assert.False(File.Exists(ToolFile));
            Assert.False(File.Exists(EnvironmentFile("Poland")));
        }

        [Fact]
        public void UninstallInALaterStartRestoresBackupsAndRemovesNewFiles()
        {
            Run(Constants.EAction.Install);
            // A replaced file lost since the install comes back from its backup.
            File.Delete(EnvironmentFile("common"));
            Run(Constants.EAction.Uninstall);
            Assert.Equal("original", File.ReadAllText(EnvironmentFile("common")));
            Assert.False(File.Exists(ToolFile));
            Assert.False(File.Exists(EnvironmentFile("Poland")));
        }

        [Fact]
        public void TwoEditionsOfOneTypeKeepTheirOwnBackups()
        {
            string bin = Directory.CreateDirectory(Path.Combine(root, "TS2", "2019.0", "nt", "bin")).FullName;
            File.WriteAllText(Path.Combine(bin, "TeklaStructures.exe"), "");
            File.WriteAllText(Path.Combine(bin, "TeklaStructures.ini"), "set XSDATADIR=" + Path.Combine(root, "Data2") + "\r\n");
            // Swapping the Data folder for Data2 gives the second edition's copy of the common
            // file.
            string common2 = EnvironmentFile("common").Replace(Path.Combine(root, "Data"), Path.Combine(root, "Data2"));
            Directory.CreateDirectory(Path.GetDirectoryName(common2));
            File.WriteAllText(common2, "original 2");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\TS2019SP1"))
            {
                key.SetValue("DisplayName", "Tekla Structures 2019 SP1");
                key.SetValue("InstallLocation", Path.Combine(root, "TS2"));
            }
            // The registry file outlives this test, so the second edition's key is removed even
            // when an assertion fails.
            try
            {
                Run(Constants.EAction.Install);
                Run(Constants.EAction.Uninstall);
                Assert.Equal("original", File.ReadAllText(EnvironmentFile("common")));
                // The two files had different contents, so each edition got back its own original
                // and not the other's backup.
                Assert.Equal("original 2", File.ReadAllText(common2));
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\TS2019SP1");
            }
        }

        [Fact]
        public void SwitchesOfTheRelaunchedCommandLineAreFoundInAnyCase()
        {
            // A relaunch passes the lower-cased command line with the executable's folder left in.
            CommandLineArgsParser parser = new CommandLineArgsParser(new[] { "/setup/cs_library.exe", "/home/user/", "-uninstallappmanager" });
            // The relaunched line is lower-cased, so "-uninstallappmanager" must still match
            // "-uninstallAppManager".
            Assert.True(parser.Contains("-uninstallAppManager"));
            Assert.False(parser.Contains("-repairAppManager"));
        }

        public void Dispose()
        {
            // This deletes only the folder tree; the temporary registry file and its keys stay.
            Directory.Delete(root, true);
        }
    }
}
