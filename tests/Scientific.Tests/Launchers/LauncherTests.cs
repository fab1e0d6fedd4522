using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CS_Exchange_Coordinate_Points_m003;
using CS_RelaticsWebUI;
using Microsoft.Win32;
using pelnovel;
using Tekla.Structures;
using Xunit;

namespace Scientific.Tests.Launchers
{
    // 004 and 008: both launchers in one class, so their licence checks (one serial number dialog
    // per process) never run side by side.
    public class LauncherTests
    {
        private static Form[] OpenForms()
        {
            // Other tests open and close forms on other threads meanwhile.
            while (true)
            {
                try { return Application.OpenForms.Cast<Form>().ToArray(); }
                catch (InvalidOperationException) { }
            }
        }

        [Theory]
        [InlineData(typeof(Form1))]
        [InlineData(typeof(RelaticsWebUIForm))]
        public void StartWithoutLicenceShowsSerialNumberDialogAndNoWindow(Type window)
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Elranor\m_050", false);

            window.Assembly.EntryPoint.Invoke(null, null);

            SerialNumberDialog dialog = null;
            for (int i = 0; i < 200 && (dialog == null || !dialog.Visible); i++)
            {
                Thread.Sleep(50);
                dialog = OpenForms().OfType<SerialNumberDialog>().FirstOrDefault();
            }
            Assert.True(dialog != null && dialog.Visible);
            Assert.DoesNotContain(OpenForms(), window.IsInstanceOfType);
            // Closed on its own thread, which is awaited so the next check can open a new dialog.
            Thread dialogThread = null;
            var closed = new ManualResetEvent(false);
            dialog.BeginInvoke(new MethodInvoker(() => { dialogThread = Thread.CurrentThread; dialog.Close(); closed.Set(); }));
            Assert.True(closed.WaitOne(TimeSpan.FromSeconds(20)) && dialogThread.Join(TimeSpan.FromSeconds(20)));
        }

        // As Main does it behind the licence check.
        private static void ShowOverHostMainWindow(Form form)
        {
            form.Show(TeklaStructures.MainWindow);

            Assert.True(form.Visible);
            Assert.Equal(TeklaStructures.MainWindow.Handle, form.Owner.Handle);
        }

        [Fact]
        public void ExchangeCoordinatePointsWindowOpensOverHostMainWindow()
        {
            Form1 form = new Form1();
            ShowOverHostMainWindow(form);
            form.Close();
        }

        [Fact]
        public void RelaticsWebUIWindowOpensOverHostMainWindowAndUnregistersEventsOnClose()
        {
            RelaticsWebUIForm form = new RelaticsWebUIForm();
            ShowOverHostMainWindow(form);

            Assert.True(form.TSEvents.Registered);
            form.Close();
            Assert.False(form.TSEvents.Registered);
        }
    }
}
