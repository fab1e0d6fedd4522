using System;
using System.Windows.Forms;

namespace CS_RelaticsWebUI
{
    /// <summary>
    /// The program's window, shown over the host's main window. Its contents are not in the
    /// project; it opens empty. The host's events are registered while it is open.
    /// </summary>
    public class RelaticsWebUIForm : Form
    {
        public Tekla.Structures.Model.Events TSEvents;

        public RelaticsWebUIForm()
        {
            this.Text = "CS Relatics Web UI";
            // Closing the host closes this window; the exit event is raised off the UI thread.
            TSEvents = new Tekla.Structures.Model.Events();
            TSEvents.TeklaStructuresExit += new Tekla.Structures.Model.Events.TeklaStructuresExitDelegate(() => this.BeginInvoke(new MethodInvoker(this.Close)));
            TSEvents.Register();
            this.FormClosed += new FormClosedEventHandler(RelaticsWebUIForm_FormClosed);
        }

        private void RelaticsWebUIForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            TSEvents.UnRegister();
        }
    }
}
