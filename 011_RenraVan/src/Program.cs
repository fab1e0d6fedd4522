/*
 * Entry point: sets the WinForms rendering defaults, gives the Security singleton the program name
 * and version, and opens MainDialog only when ObtainPermission grants it; otherwise it exits.
 */
using System;
using System.Windows.Forms;
using pelnovel;
using RenraVan;

static class Program
{
    [STAThread]
    static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);

        Security security = Security.GetInstance();
        security.SecretProgramNameString = "RenraVan";
        security.SecretVersionNumberString = pelnovel.Constants.GetProtectedVersion();
        if (!security.ObtainPermission(true))
            return;

        Application.Run(new MainDialog());
    }
}
