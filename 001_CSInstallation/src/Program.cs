/*
 * Main works as a chain of up to three launches of the same executable. Without administrator
 * rights it restarts itself elevated through the runas verb and waits. With rights but started
 * from anywhere other than CS_Library.exe in Constants.InstallerFolder, it copies itself and the
 * embedded zip library there, starts that copy elevated and waits again. Only the copy in the
 * installer folder loads the localization, opens the log, picks the action from the command line
 * and shows MainForm. Exit codes are 1 from the elevation step, -1 when the installer folder
 * cannot be created, 0 or 1 from the copy step, and 0 after the form closes.
 */
namespace CS_Installation
{
    using Ionic.Zip;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;

    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static int Main()
        {
            /// Check for administrator privileges and elevate if necessary
            if (!Tools.IsAdministrator)
            {
                // UseShellExecute must be true for the runas verb to take effect; the verb shows
                // the elevation prompt and starts this same executable.
                ProcessStartInfo processStartInfo = new ProcessStartInfo();
                processStartInfo.UseShellExecute = true;
                processStartInfo.WorkingDirectory = Environment.CurrentDirectory;
                processStartInfo.FileName = Application.ExecutablePath;
                processStartInfo.Verb = "runas";
                // The command line is rebuilt from all arguments joined by spaces and lowercased,
                // with every occurrence of the executable's file name removed, so the flags reach
                // the elevated process in lowercase.
                processStartInfo.Arguments = string.Join(" ", Environment.GetCommandLineArgs()).ToLower()
                    .Replace(Path.GetFileName(Application.ExecutablePath.ToLower()), "").Trim();
                try
                {
                    Process process = Process.Start(processStartInfo);
                    // This instance only waits and then returns 1, whatever the elevated child
                    // did; a declined elevation prompt makes Process.Start throw, which also ends
                    // in 1.
                    process.WaitForExit();
                }
                catch { return 1; }
                return 1;
            }
            else
            {
                if (!Directory.Exists(Constants.InstallerFolder))
                {
                    try
                    {
                        Directory.CreateDirectory(Constants.InstallerFolder);
                    }
                    catch { return -1; }
                }
                string locaitonApp = Path.Combine(Constants.InstallerFolder, "CS_Library.exe");
                //// If the installer is not on his way we copy the executable and restart the process
                if (Application.ExecutablePath != locaitonApp)
                {
                    string destinationFilePath = Path.Combine(Constants.InstallerFolder, "CS_Library.exe");
                    // File.Copy without overwrite throws when the target exists, so a copy left by
                    // an earlier run is deleted first.
                    if (File.Exists(destinationFilePath)) { File.Delete(destinationFilePath); }
                    File.Copy(Application.ExecutablePath, destinationFilePath);
                    // DotNetZip is embedded as a resource and written next to the copied
                    // executable, under its assembly's file name, so the relaunched copy finds it.
                    using (Stream stream = Assembly.GetExecutingAssembly()
                        .GetManifestResourceStream(Assembly.GetExecutingAssembly().GetManifestResourceNames().Single(str => str.EndsWith("Ionic.Zip.dll"))))
                    {
                        // The resource lookup above throws unless exactly one resource name ends
                        // with "Ionic.Zip.dll"; the resource's whole length is read into one
                        // buffer and written out in a single call.
                        BinaryReader binaryReader = new BinaryReader(stream);
                        FileStream fs = new FileStream(Path.Combine(Constants.InstallerFolder, "DotNetZip.dll"), FileMode.Create);
                        BinaryWriter binaryWriter = new BinaryWriter(fs);
                        byte[] bs = new byte[stream.Length];
                        stream.Read(bs, 0, bs.Length);
                        binaryWriter.Write(bs);
                        binaryReader.Close();
                        binaryWriter.Close();
                    }
                    // In case of repair or uninstall this will avoid strange behaviors
                    ProcessStartInfo processStartInfo = new ProcessStartInfo();
                    processStartInfo.UseShellExecute = true;
                    processStartInfo.WorkingDirectory = Constants.InstallerFolder;
                    processStartInfo.FileName = destinationFilePath;
                    processStartInfo.Verb = "runas";
                    processStartInfo.Arguments = string.Join(" ", Environment.GetCommandLineArgs()).ToLower()
                        .Replace(Path.GetFileName(destinationFilePath).ToLower(), "").Trim();
                    try
                    {
                        Process process = Process.Start(processStartInfo);
                        process.WaitForExit();
                    }
                    catch { return 1; }
                    return 0;
                }
                else
                {
                    //// Load the log and the logger and the localizer
                    CSLocalization localization;
                    // The stream is disposed as soon as CSLocalization is built, so everything it
                    // needs from the .ail resource must be read in its constructor.
                    using (Stream localeFile = Assembly.GetExecutingAssembly()
                        .GetManifestResourceStream(Assembly.GetExecutingAssembly()
                        .GetManifestResourceNames().Single(str => str.EndsWith("CS_Installation.ail"))))
                    {
                        localization = new CSLocalization(Constants.ELanguage.plk, localeFile);
                    }
                    InstallerData installer = new InstallerData();
                    LogWriter logInstallation = new LogWriter(Path.Combine(Constants.InstallerFolder, "CS_Installation.log"), localization, true, false);
                    logInstallation.OpenLog();

                    //// Search for action to be made
                    CommandLineArgsParser parser = new CommandLineArgsParser(Environment.GetCommandLineArgs());
                    // Install is the default; the uninstall flag is tested first, so it wins when
                    // both flags are given.
                    Constants.EAction action = Constants.EAction.Install;
                    if (parser.Contains("-uninstallAppManager"))
                    {
                        action = Constants.EAction.Uninstall;
                    }
                    else if (parser.Contains("-repairAppManager"))
                    {
                        action = Constants.EAction.Repair;
                    }
                    //// Set up the GUI
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new MainForm(action, installer, localization, logInstallation));
                    return 0;
                }
            }
        }
    }
}
