/*
 * Gates startup on a permission check through the Security instance, then shows the form over the
 * Tekla Structures main window.
 */
using System;
using System.Windows.Forms;
using pelnovel;

namespace CS_RelaticsWebUI
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Security mySecurity = Security.GetInstance();
            mySecurity.SecretProgramNameString = "ML046";
            mySecurity.SecretVersionNumberString = "2";
            // When permission is refused, Main returns before any form is created.
            if (!mySecurity.ObtainPermission(true))
            {
                return;
            }
            RelaticsWebUIForm main_form = new RelaticsWebUIForm();

            try
            {

                main_form.Show(Tekla.Structures.TeklaStructures.MainWindow);

                // The message loop starts only when the shown form holds focus; otherwise Main
                // ends.
                if (main_form.ContainsFocus == true)
                    Application.Run(main_form);
            }
            
            catch (Exception e1)
            {
                e1.ToString();
                // On failure, the form's TSEvents registration is undone, and any error from that
                // is ignored.
                try { main_form.TSEvents.UnRegister(); }
                catch { }
            }
        }
    }
}
