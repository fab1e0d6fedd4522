/*
 * Extracts three embedded zip resources in a fixed order: general environments, then local
 * environments, then tools. Each goes through a ZipFileData built on the resource stream, with a
 * message shown on the form and the temporary folder and UnZip result written to the log. Canceled
 * is checked before and after each extraction, so a canceled constructor returns with the later
 * properties still null, while a failed extraction throws. TeklaData.Install later reads the
 * extracted folders, and RemoveTemp deletes them.
 */
namespace CS_Installation
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    public class ResourcesDataToInstall : Cancelable
    {
        private MainForm mainForm;

        public ResourcesDataToInstall(MainForm parent) : base(parent)
        {
            mainForm = parent;
            bool inform = true;
            // Starting from null lets RemoveTemp tell which archives were extracted before a
            // cancel.
            Tools = null;
            Enviroments = null;
            LocalEnviroment = null;
            using (Stream resourceFileReader = Assembly.GetExecutingAssembly()
                    .GetManifestResourceStream(Assembly.GetExecutingAssembly()
                    .GetManifestResourceNames().Single(str => str.EndsWith("environments.zip"))))
            {
                if (Canceled) { return; }
                mainForm.WriteMessage(Constants.EMessageType.Info, "albl_ExtractingFile", "environments.zip");
                Enviroments = new ZipFileData(resourceFileReader, mainForm, "environments.zip");
                // inform carries the UnZip result past the using block, where a false result
                // raises a plain Exception with no message; the resource stream is already closed
                // by then.
                inform = Enviroments.UnZip();
                mainForm.LogWriter.WriteLineLog(string.Format("End process extract ZIP files ENVIRONMENTS to temporary directory: {0} is {1}", Enviroments.ExtractTempDir.FullName, inform.ToString()));
            }
            if (Canceled) { return; }
            if (!inform)
            {
                throw new Exception();
            }
            using (Stream resourceFileReader = Assembly.GetExecutingAssembly()
                   .GetManifestResourceStream(Assembly.GetExecutingAssembly()
                   .GetManifestResourceNames().Single(str => str.EndsWith("environments_Poland.zip"))))
            {
                if (Canceled) { return; }
                mainForm.WriteMessage(Constants.EMessageType.Info, "albl_ExtractingFile", "environments_Poland.zip");
                LocalEnviroment = new ZipFileData(resourceFileReader, mainForm, "environments_Poland.zip");
                inform = LocalEnviroment.UnZip();
                mainForm.LogWriter.WriteLineLog(string.Format("End process extract ZIP files LOCAL ENVIRONMENTS to temporary directory: {0} is {1}", LocalEnviroment.ExtractTempDir.FullName, inform.ToString()));
            }
            if (Canceled) { return; }
            if (!inform)
            {
                throw new Exception();
            }
            using (Stream resourceFileReader = Assembly.GetExecutingAssembly()
                     .GetManifestResourceStream(Assembly.GetExecutingAssembly()
                     .GetManifestResourceNames().Single(str => str.EndsWith("CS_Tools.zip"))))
            {
                if (Canceled) { return; }
                mainForm.WriteMessage(Constants.EMessageType.Info, "albl_ExtractingFile", "CS_Tools.zip");
                Tools = new ZipFileData(resourceFileReader, mainForm, "CS_Tools.zip");
                inform = Tools.UnZip();
                mainForm.LogWriter.WriteLineLog(string.Format("End process extract ZIP files RENTALIN DATA to temporary directory: {0} is {1}", Tools.ExtractTempDir.FullName, inform.ToString()));
            }
            if (Canceled) { return; }
            if (!inform)
            {
                throw new Exception();
            }

        }

        /// <summary>
        /// Each top-level folder of this archive is matched by name against the environments found
        /// for a TeklaData installation.
        /// </summary>
        public ZipFileData Enviroments { get; private set; }

        public ZipFileData LocalEnviroment { get; private set; }

        /// <summary>
        /// TeklaData.Install merges each top-level folder of this archive straight into the install
        /// folder, and it reads this property and Enviroments without a null check.
        /// </summary>
        public ZipFileData Tools { get; private set; }

        /// <summary>
        /// Cleans up whichever archives were extracted; the null checks cover a constructor that
        /// returned early on cancel.
        /// </summary>
        public void RemoveTemp()
        {
            if (Tools != null) { Tools.RemoveTemp(); }
            if (Enviroments != null) { Enviroments.RemoveTemp(); }
            if (LocalEnviroment != null) { LocalEnviroment.RemoveTemp(); }
        }
    }
}
