/*
 * Starts the Windows Forms application: it registers a program name and version, both read from
 * StringTable, with the Security singleton and asks for permission. Only when permission is
 * granted does it show Form1, owned by the Tekla Structures main window.
 */
using System;
using System.Windows.Forms;

using Tekla.Structures;
using pelnovel;
using CS_Exchange_Coordinate_Points_m003;

internal static class Launcher
{
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main()
    {

        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);


        // Register the program name and version before asking for permission to run ---
        Security security = Security.GetInstance();
        security.SecretProgramNameString = StringTable.GetString(29368);
        security.SecretVersionNumberString = StringTable.GetString(28162);
        bool weHaveSecuritySet = false;
        weHaveSecuritySet = security.ObtainPermission(true);
        if (weHaveSecuritySet == true)
        {
            Form1 form1 = new Form1();
            try
            {
                form1.Show(TeklaStructures.MainWindow);

                // The message loop runs only if the shown form has focus; otherwise Main returns
                // without running one.
                if (form1.ContainsFocus)
                {
                    Application.Run(form1);
                }
            }
            catch (Exception muleCrumples)
            {
                muleCrumples.ToString();
            }
        }
    }
}
