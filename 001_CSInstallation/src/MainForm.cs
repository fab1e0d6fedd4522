namespace CS_Installation
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The installer window: a check box per installed edition, ticked for Install and, for Repair
    /// and Uninstall, where the records name the edition; the start button runs the action on the
    /// ticked editions. Messages, progress bar and log follow the work.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Chosen once when the window is built; the start button runs this action and no other.
        /// </summary>
        private readonly Constants.EAction action;
        private readonly CSLocalization localization;
        private readonly List<TeklaData> teklaVersions;
        private readonly ListBox messages = new ListBox { Dock = DockStyle.Fill };
        private readonly Label progressLabel = new Label { Dock = DockStyle.Bottom };
        private readonly ProgressBar progressBar = new ProgressBar { Dock = DockStyle.Bottom, Step = 1 };

        public MainForm(Constants.EAction action, InstallerData installer, CSLocalization localization, LogWriter logWriter)
        {
            this.action = action;
            this.localization = localization;
            Installer = installer;
            LogWriter = logWriter;
            Text = localization.GetText("albl_" + action);
            ClientSize = new Size(480, 320);
            FlowLayoutPanel versionsPanel = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, FlowDirection = FlowDirection.TopDown };
            // Only editions whose installation is valid get a check box, and only those can be
            // worked on.
            teklaVersions = TeklaData.GetInstalTeklaVersions(this).FindAll(version => version.IsValidInstallation);
            foreach (TeklaData version in teklaVersions)
            {
                CheckBox checkBox = new CheckBox { Text = version.ToString(), AutoSize = true };
                // The handler is attached before Checked is set, so a box ticked here already
                // marks its edition through UpdateChanged. A box left unticked raises no event.
                checkBox.CheckedChanged += version.UpdateChanged;
                // Install ticks every edition. Repair and Uninstall tick only the editions that
                // have a record.
                checkBox.Checked = action == Constants.EAction.Install || installer.Find(version) != null;
                versionsPanel.Controls.Add(checkBox);
            }
            Button startButton = new Button { Text = Text };
            Button cancelButton = new Button { Text = localization.GetText("albl_Cancel") };
            startButton.Click += StartButton_Click;
            // Canceled is set before Close, so it is already true while the form closes.
            cancelButton.Click += (sender, e) => { Canceled = true; Close(); };
            FlowLayoutPanel buttonsPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            buttonsPanel.Controls.AddRange(new Control[] { cancelButton, startButton });
            // Docked controls take their edges from the last added to the first. The buttons take
            // the bottom edge first, with the bar and label above them. The versions take the top,
            // and the message list, added first, fills what is left.
            Controls.AddRange(new Control[] { messages, versionsPanel, progressLabel, progressBar, buttonsPanel });
            AcceptButton = startButton;
            CancelButton = cancelButton;
        }

        public bool Canceled { get; private set; }

        public InstallerData Installer { get; private set; }

        public LogWriter LogWriter { get; private set; }

        public void WriteMessage(Constants.EMessageType type, string key, string arg)
        {
            string message = string.Format(localization.GetText(key), arg);
            messages.Items.Add(message);
            // Each message also goes to the log, prefixed with its type.
            LogWriter.WriteLineLog(string.Format("{0}: {1}", type, message));
        }

        public void SetProgressBar(int maximum)
        {
            progressBar.Maximum = maximum;
            progressBar.Value = 0;
        }

        /// <summary>
        /// Shows the file being worked on; step moves the progress bar on.
        /// </summary>
        public void ReportProgress(string relativePath, string version, bool step)
        {
            progressLabel.Text = string.Format("{0}: {1}", version, relativePath);
            // PerformStep moves the bar by Step (1) and never past Maximum.
            if (step) { progressBar.PerformStep(); }
        }

        public void MaxProgress()
        {
            progressBar.Value = progressBar.Maximum;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The log lives exactly as long as the window.
            LogWriter.CloseLog();
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Install and Repair unpack the archives once for all ticked editions; Uninstall restores
        /// what the records list. The records are saved for the next start.
        /// </summary>
        private void StartButton_Click(object sender, EventArgs e)
        {
            ((Button)sender).Enabled = false;
            // Stays null for Uninstall, and the loop below uses that to choose uninstalling.
            ResourcesDataToInstall resources = null;
            try
            {
                if (action != Constants.EAction.Uninstall)
                {
                    resources = new ResourcesDataToInstall(this);
                }
                foreach (TeklaData version in teklaVersions.FindAll(item => item.Update))
                {
                    if (resources != null)
                    {
                        version.Install(resources, action == Constants.EAction.Repair);
                    }
                    else if (Installer.Find(version) != null)
                    {
                        // Editions without a record are skipped on Uninstall.
                        version.Uninstall(Installer.Find(version));
                    }
                }
                // Records are saved only after every edition succeeded. An exception skips the
                // save and the finish message.
                Installer.Save();
                WriteMessage(Constants.EMessageType.Info, "albl_Finished", "");
            }
            finally
            {
                // Temporary folders go even when an exception escapes.
                if (resources != null) { resources.RemoveTemp(); }
            }
        }
    }
}
