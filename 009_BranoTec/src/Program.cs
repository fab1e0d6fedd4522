/*
 * Program entry point. It asks the Security singleton for permission and quits if refused. It then
 * shows Form1, owned by the located main window when a nonzero handle is found and standalone
 * otherwise, and runs the message loop on it. On an exception from the loop it tries to unregister
 * the form's event handlers. Environment.Exit always ends the process afterwards.
 */
using System;
using System.Windows.Forms;
using pelnovel;
using BranoTec;

static class Program
{
    [STAThread]
    static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);

        // Two identification strings are set on the shared Security instance before
        // ObtainPermission is called. Returning here means no form is ever created.
        Security security = Security.GetInstance();
        security.SecretProgramNameString = "BranoTec";
        security.SecretVersionNumberString = "4";
        if (!security.ObtainPermission(true))
            return;

        TeklaMainWindow teklaMainWindow = new TeklaMainWindow();
        Form1 form;
        // Reading Handle triggers the process search. Zero means no window was found, so the form
        // is shown without an owner.
        bool showSuccess = teklaMainWindow.Handle != IntPtr.Zero;

        if (showSuccess)
        {
            form = new Form1(teklaMainWindow);
            form.Show(teklaMainWindow);
        }
        else
        {
            form = new Form1();
            form.Show();
        }

        try
        {
            // The message loop runs while the shown form is still open, whether or not it got
            // the focus.
            if (!form.IsDisposed)
                Application.Run(form);
        }
        catch (Exception)
        {
            try
            {
                // Errors while unregistering are swallowed so that the process still reaches
                // Environment.Exit.
                form._TSEvents.UnRegister();
            }
            catch (Exception) { }
        }
        // Ends the process with code 0 even after an exception, including any threads still
        // running.
        Environment.Exit(0);
    }
}
