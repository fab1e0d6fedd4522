/*
 * Supplies the main window of a running process as an IWin32Window, so dialogs can be owned by it.
 * Each read of Handle searches the processes again. It returns IntPtr.Zero when none is found.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace BranoTec
{
    public class TeklaMainWindow : IWin32Window
    {
        private IntPtr teklaMainWindowHandle = IntPtr.Zero;

        public IntPtr Handle
        {
            get
            {
                if (GetTeklaMainWindowHandle())
                    return teklaMainWindowHandle;
                else
                    return IntPtr.Zero;
            }
        }

        private bool GetTeklaMainWindowHandle()
        {
            if (GetProcessesByNameForTeklaAnyVersion())
                return true;
            else
            {
                teklaMainWindowHandle = IntPtr.Zero;
                return false;
            }
        }

        /// <summary>
        /// Takes the handle of the last process returned under the given name, so with several
        /// instances the enumeration order decides which window is used. The handle can itself be
        /// zero when that process has no main window.
        /// </summary>
        private bool GetProcessesByNameForTeklaAnyVersion()
        {
            bool result = false;

            foreach (Process teklaProcess in Process.GetProcessesByName(" TS_EXE "))
            {
                if (teklaProcess != null)
                {
                    teklaMainWindowHandle = teklaProcess.MainWindowHandle;
                    result = true;
                }
            }

            return result;
        }
    }
}
