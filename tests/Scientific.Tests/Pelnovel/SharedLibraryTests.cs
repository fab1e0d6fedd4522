/*
 * Checks the shared pelnovel UI and licence helpers. It covers refusal of permission when no
 * licence is stored, a dialog location that UIPosition carries over to the next instance, the help
 * file and keyword that UIHelp assigns, and the text the debug drawing calls write to the console.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using pelnovel;
using Xunit;
using TSG = Tekla.Structures.Geometry3d;

namespace Scientific.Tests.Pelnovel
{
    public class SharedLibraryTests
    {
        private class PositionedDialog : Form
        {
        }

        [Fact]
        public void LicenceCheckRefusesWithoutStoredLicenceAndOpensNothing()
        {
            // throwOnMissingSubKey false lets the delete pass whether or not an earlier run left
            // the key.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Elranor\m_050", false);
            Security security = Security.GetInstance();
            security.SecretProgramNameString = "BoltsBetweenPoints";

            Assert.False(security.ObtainPermission(false));
            // The refusal is expected to open no form either.
            Assert.Empty(Application.OpenForms);
        }

        [Fact]
        public void DialogPositionIsRestoredWhenItOpensAgain()
        {
            var first = new PositionedDialog { StartPosition = FormStartPosition.Manual };
            new UIPosition(first, true);
            first.Show();
            // The location set after Show is the one the second dialog must get back.
            first.Location = new Point(210, 130);
            first.Close();

            var second = new PositionedDialog { StartPosition = FormStartPosition.Manual };
            new UIPosition(second, true);
            second.Show();
            Assert.Equal(new Point(210, 130), second.Location);
            // The restored dialog's maximum size equals its size, so it cannot be enlarged.
            Assert.Equal(second.Size, second.MaximumSize);
            second.Close();
        }

        [Fact]
        public void DialogGetsHelpFileAndKeywordFromAdvancedOption()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            string helpFile = Path.Combine(folder, "CADmir.chm");
            File.WriteAllText(helpFile, string.Empty);
            // The variable named by string table id 230 holds the folder that contains the help
            // file.
            Environment.SetEnvironmentVariable(ResourceStrings.GetString(230), folder);
            var dialog = new Form();
            var help = new HelpProvider();

            new UIHelp(dialog, help, "12");
            dialog.Show();

            Assert.Equal(helpFile, help.HelpNamespace);
            Assert.Equal("[239]12[239]12.htm", help.GetHelpKeyword(dialog));
            dialog.Close();
        }

        [Fact]
        public void DebugDrawingReachesTheModelView()
        {
            var output = new StringWriter();
            TextWriter console = Console.Out;
            // Console output is captured and restored in finally, so a throwing draw call cannot
            // leave later tests writing into the StringWriter.
            Console.SetOut(output);
            try
            {
                UI.DrawLine(new TSG.Point(0, 0, 0), new TSG.Point(1000, 0, 0));
                UI.DrawPoint(new TSG.Point(5, 5, 0), "P1");
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("view line (0.000, 0.000, 0.000) (1000.000, 0.000, 0.000)", output.ToString());
            Assert.Contains("view text (5.000, 5.000, 0.000) \" P1\"", output.ToString());
        }
    }
}
