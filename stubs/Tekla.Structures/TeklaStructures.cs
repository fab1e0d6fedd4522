// Stand-in for the Tekla Structures API: the running host and its main window. No host runs here,
// so the main window is a hidden window of this process, made on first use, that the programs'
// windows are shown over (their owner).
using System;
using System.Windows.Forms;

namespace Tekla.Structures
{
    public static class TeklaStructures
    {
        private static readonly Lazy<MainWindow> mainWindow = new Lazy<MainWindow>(() => new MainWindow());

        public static MainWindow MainWindow
        {
            get { return mainWindow.Value; }
        }
    }

    public class MainWindow : IWin32Window
    {
        private readonly Form window = new Form();

        public IntPtr Handle
        {
            get { return window.Handle; }
        }

        public void Activate()
        {
            window.Activate();
        }
    }
}
