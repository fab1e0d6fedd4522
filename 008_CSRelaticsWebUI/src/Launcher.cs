/*
 * Checks permission via the Security singleton, then shows the form owned by the Tekla Structures
 * main window and runs its message loop.
 */
using System;
using System.Windows.Forms;
using CS_RelaticsWebUI;
using pelnovel;
using Tekla.Structures;
using Tekla.Structures.Model;

internal static class Launcher
{
	[STAThread]
	private static void Main()
	{
		Application.EnableVisualStyles();
		Application.SetCompatibleTextRenderingDefault(false);
		Security instance = Security.GetInstance();
		instance.SecretProgramNameString = StringTable.GetString(32079);
		instance.SecretVersionNumberString = StringTable.GetString(32108);
		if (!instance.ObtainPermission(true))
		{
			return;
		}
		RelaticsWebUIForm relaticsWebUIForm = new RelaticsWebUIForm();
		try
		{
			((Form)relaticsWebUIForm).Show((IWin32Window)(object)TeklaStructures.MainWindow);
			// Without focus the loop is skipped and Main returns right after Show.
			if (((Control)relaticsWebUIForm).ContainsFocus)
			{
				Application.Run((Form)relaticsWebUIForm);
			}
		}
		catch (Exception ex)
		{
			ex.ToString();
			// Errors from unregistering are swallowed, so nothing escapes Main.
			try
			{
				relaticsWebUIForm.TSEvents.UnRegister();
			}
			catch
			{
			}
		}
	}
}
