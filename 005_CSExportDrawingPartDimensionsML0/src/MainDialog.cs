/*
 * Shows a Tekla Structures dialog that collects search text, an export file path and an export
 * type, then runs the export on a BackgroundWorker. The constructor checks the model connection
 * first: if connected, it builds the form, help, localization and an exit handler; if not, it ends
 * the process. Pressing Run builds a DialogData from the joined search text and the file path,
 * then starts the worker. DoWork passes that data to ExportManager, and the completion handler
 * reports either the error or the finished state on the UI thread. On load, an "export" folder
 * under the model path supplies the default file name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Tekla.Structures.Dialog;
using System.IO;
using Tekla.Structures.Model.UI;
using Tekla.Structures.Datatype;
using Tekla.Structures.Model;
using Tekla.Structures;

namespace CS_Export_Drawing_Part_Dimensions_ML097
{
    public class MainDialog : ApplicationFormBase
    {
        /// <summary>
        /// Replaced on every Run click before the worker starts, so DoWork always reads the data
        /// captured from the most recent click.
        /// </summary>
        private DialogData dialogData;

        /// <summary>
        /// model object
        /// </summary>
        public Model model;

        /// <summary>
        /// Structures events, model change, connect and disconnect
        /// </summary>
        private Tekla.Structures.Model.Events _TSevents = null;
        public Tekla.Structures.Model.Events TSEvents
        {
            get { return _TSevents; }
            protected set { _TSevents = value; }
        }

        /// <summary>
        /// method for closing the dialog during TS disconnection event
        /// </summary>
        /// <returns>void</returns>
        public delegate void CloseDialog();

        /// <summary>
        /// the closing delegate
        /// </summary>
        public CloseDialog closeDialogDelegate;
        /// <summary>
        /// Assigned in the constructor only after the connection check succeeds; TryToGetInstance
        /// hands this reference out.
        /// </summary>
        private static MainDialog _instance = null;
        private pelnovel.CSLocalization _localization;

        #region constructor
        /// <summary>
        /// Order matters: controls must exist (InitializeComponent) before InitializeForm, the
        /// version label, help and localization touch them. If no connection, a message box is
        /// shown and Environment.Exit(-1) ends the whole process instead of returning a half-built
        /// form.
        /// </summary>
        public MainDialog()
        {
            model = new Model();
            if (model.GetConnectionStatus())
            {
                _instance = this;

                InitializeComponent();
                base.InitializeForm();

                this.lbl_Version.Text = pelnovel.Constants.GetProtectedVersion();

                pelnovel.UIPosition form_pos = new pelnovel.UIPosition(this, true);

                pelnovel.UIHelp help = new pelnovel.UIHelp(this, this.helpProvider1, this.saveLoad1, "#XS_D_Export_Drawing_Part_Dimensions");
                closeDialogDelegate = new CloseDialog(CloseMyDialog);
                // The exit handler is attached before Register() is called, so the subscription is
                // in place once events start flowing; the handler closes the dialog through
                // closeDialogDelegate.
                TSEvents = new Tekla.Structures.Model.Events();
                TSEvents.TeklaStructuresExit += new Tekla.Structures.Model.Events.TeklaStructuresExitDelegate(this.MainDialog_EventExit);
                TSEvents.Register();

                this._localization = new pelnovel.CSLocalization("Export_Drawing_Part_Dimensions.Localization.Resource");
                _localization.Localize(this);
            }
            else
            {
                MessageBox.Show("Please, start the plugin within Tekla Structures!", "Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                System.Environment.Exit(-1);
            }
        }
        #endregion

        public pelnovel.CSLocalization CSLocalization
        {
            get
            {
                return _localization;
            }
        }

        /// <summary>
        /// Closes this dialog
        /// </summary>
        public void CloseMyDialog()
        {
            // Close is marshalled through Invoke so it runs on the form's UI thread whichever
            // thread calls this; Invoke waits until Close has run.
            this.Invoke(new MethodInvoker(this.Close));
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            // The Tekla Structures main window is activated first so focus goes back to it when
            // this dialog closes.
            TeklaStructures.MainWindow.Activate();
            this.Close();
        }

        /// <summary>
        /// Background worker, starts export
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread and reads dialogData set by btn_Run_Click. Only
            // SelectedIndex 1 ("Short") selects Short; 0, -1 (nothing selected) or any other index
            // keeps Complete.
            ExportManager export = new ExportManager(dialogData, _localization);

            ExportManager.ExportItemRepresentationType exportItemRepresentationType = ExportManager.ExportItemRepresentationType.Complete;
            if (cbb_ExportType.SelectedIndex == 1)
            {
                exportItemRepresentationType = ExportManager.ExportItemRepresentationType.Short;
            }

            export.Export(exportItemRepresentationType);
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // CancelAsync only sets CancellationPending on the worker; it does not stop DoWork by
            // itself.
            if (backgroundWorker1.WorkerSupportsCancellation == true)
            {
                backgroundWorker1.CancelAsync();
            }
        }

        private void ChangeStatusLabelText(String text)
        {
            // Invoke marshals the assignment to the label's UI thread; when already on that thread
            // it runs synchronously.
            this.lbl_Status.Invoke(new MethodInvoker(delegate { lbl_Status.Text = text; }));
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Clamps the reported percentage into the bar's range, because ProgressBar.Value
            // throws ArgumentOutOfRangeException outside Minimum..Maximum. With Maximum 100: -5
            // gives 0, 150 gives 100, 42 stays 42.
            int progress = e.ProgressPercentage;
            if (progress <= 0)
            {
                pbr_Progress.Value = 0;
            }
            else if (e.ProgressPercentage > pbr_Progress.Maximum)
            {
                pbr_Progress.Value = pbr_Progress.Maximum;
            }
            else
            {
                pbr_Progress.Value = e.ProgressPercentage;
            }
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception from DoWork arrives here in e.Error; the early return skips the
            // completion message. A cancelled run only resets the bar and then still reports
            // completion.
            if (e.Error != null)
            {
                ChangeStatusLabelText(e.Error.Message);
                MessageBox.Show(this, e.Error.Message, _localization.GetText(this.Text), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (e.Cancelled)
            {
                pbr_Progress.Value = 0;
            }
            ChangeStatusLabelText(_localization.GetText("msg_ProcessCompleted"));
            MessageBox.Show(this, _localization.GetText("msg_ProcessCompleted"), _localization.GetText(this.Text));
        }

        /// <summary>
        /// Returns the Dialog instance
        /// </summary>
        /// <returns>Dialog - the dialog object</returns>
        public static MainDialog TryToGetInstance()
        {
            // Returns the static instance, which is null until a connected constructor has run.
            if (_instance != null)
                return _instance;
            return null;
        }

        /// <summary>
        /// Returns the search strings
        /// </summary>
        /// <returns>string - the type search string</returns>
        private string BuildSearchString()
        {
            // Joins the non-empty boxes in a fixed order (Front, Search2, Case, Search4, Top,
            // Bottom, Back, Pos1), putting "/" after each but Pos1. Example: Front "A", Case "B",
            // others empty gives "A/B/"; only Pos1 "C" gives "C"; all empty gives "".
            string type = string.Empty;

            if (!string.IsNullOrEmpty(tb_TypeFront.Text))
            {
                type += tb_TypeFront.Text + "/";
            }
            if (!string.IsNullOrEmpty(tb_TypeSearch2.Text))
            {
                type += tb_TypeSearch2.Text + "/";
            }
            if (!string.IsNullOrEmpty(tb_TypeCase.Text))
            {
                type += tb_TypeCase.Text + "/";
            }
            if (!string.IsNullOrEmpty(tb_TypeSearch4.Text))
            {
                type += tb_TypeSearch4.Text + "/";
            }
            if (!string.IsNullOrEmpty(tb_TypeTop.Text))
            {
                type += tb_TypeTop.Text + "/";
            }
            if (!string.IsNullOrEmpty(tb_TypeBottom.Text))
            {
                type += tb_TypeBottom.Text + "/";
            }
            if (!string.IsNullOrEmpty(tb_TypeBack.Text))
            {
                type += tb_TypeBack.Text + "/";
            }
            if (!string.IsNullOrEmpty(tb_TypePos1.Text))
            {
                type += tb_TypePos1.Text;
            }

            return type;
        }

        /// <summary>
        /// Builds the data, that should be passed to background worker
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Run_Click(object sender, EventArgs e)
        {
            // The search string and file name are captured on the UI thread here; RunWorkerAsync
            // throws InvalidOperationException if the worker is still busy from an earlier run.
            dialogData = new DialogData(BuildSearchString(), tb_ExportFilename.Text);

            backgroundWorker1.RunWorkerAsync();
        }

        /// <summary>
        /// Opens the SaveFileDialogue box to allow user to set export filename
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_xlsFilename_Click(object sender, EventArgs e)
        {
            // The dialog starts in the model folder with the current path prefilled; the chosen
            // file reaches the text box only through the FileOk handler, not through ShowDialog's
            // return value.
            saveFileDialog1.InitialDirectory = model.GetInfo().ModelPath;

            saveFileDialog1.FileName = tb_ExportFilename.Text;
            saveFileDialog1.Filter = "Worksheet Files(*.xls*)|*.xls*";
            saveFileDialog1.FilterIndex = 1;
            saveFileDialog1.ShowDialog();
        }

        /// <summary>
        /// Builds the default export folder and name
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainDialog_Load(object sender, EventArgs e)
        {
            // Builds ModelPath\export, creating the folder if it is missing, then
            // ModelPath\export\partdims.xls as the default file.
            string defaultDirectory = Path.Combine(model.GetInfo().ModelPath, "export");
            if (!Directory.Exists(defaultDirectory))
            {
                DirectoryInfo exportFolder = Directory.CreateDirectory(defaultDirectory);
            }
            defaultDirectory = Path.Combine(defaultDirectory, "partdims.xls");

            // The default is applied only when the text box is still empty, so a value already
            // present at load is kept; it is passed to base.SetAttributeValue as well as written
            // to the box.
            if (string.IsNullOrEmpty(tb_ExportFilename.Text))
            {
                //general settings
                base.SetAttributeValue(tb_ExportFilename, defaultDirectory);
                tb_ExportFilename.Text = defaultDirectory;
                tb_ExportFilename.Select();
            }
        }

        /// <summary>
        /// Sets the chosen file to text box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void saveFileDialog1_FileOk(object sender, CancelEventArgs e)
        {
            // FileOk fires only when the user confirms a file, so cancelling the dialog leaves the
            // current path unchanged.
            tb_ExportFilename.Text = saveFileDialog1.FileName;
            tb_ExportFilename.Select();


        }

        private void groupTypes_Enter(object sender, EventArgs e)
        {

        }

        private void cbb_ExportType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Passes the selected index to base.SetAttributeValue, the same call MainDialog_Load
            // uses for the file name.
            base.SetAttributeValue(cbb_ExportType, cbb_ExportType.SelectedIndex);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Disposes resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Standard dispose pattern: managed components are disposed only when called with
            // disposing true, then the base form cleans up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Design method, HIDDEN!!
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainDialog));
            this.saveLoad1 = new Tekla.Structures.Dialog.UIControls.SaveLoad();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.tabInfo = new System.Windows.Forms.TabPage();
            this.lbl_Version = new System.Windows.Forms.Label();
            this.lbl_VersionName = new System.Windows.Forms.Label();
            this.lbl_Copyright = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tabGUI = new System.Windows.Forms.TabPage();
            this.cbb_ExportType = new System.Windows.Forms.ComboBox();
            this.lbl_ExportType = new System.Windows.Forms.Label();
            this.btn_xlsFilename = new System.Windows.Forms.Button();
            this.tb_ExportFilename = new System.Windows.Forms.TextBox();
            this.lbl_ExportFilename = new System.Windows.Forms.Label();
            this.tb_TypeLeft = new System.Windows.Forms.TextBox();
            this.tb_TypeRight = new System.Windows.Forms.TextBox();
            this.tb_TypePos1 = new System.Windows.Forms.TextBox();
            this.tb_TypeBack = new System.Windows.Forms.TextBox();
            this.tb_TypeFront = new System.Windows.Forms.TextBox();
            this.tb_TypeBottom = new System.Windows.Forms.TextBox();
            this.tb_TypeTop = new System.Windows.Forms.TextBox();
            this.tb_TypeSearch4 = new System.Windows.Forms.TextBox();
            this.tb_TypeCase = new System.Windows.Forms.TextBox();
            this.lbl_TypeCase = new System.Windows.Forms.Label();
            this.tb_TypeSearch2 = new System.Windows.Forms.TextBox();
            this.lbl_Status = new System.Windows.Forms.Label();
            this.pbr_Progress = new System.Windows.Forms.ProgressBar();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.btn_Close = new System.Windows.Forms.Button();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.btn_Run = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.tabInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tabGUI.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // saveLoad1
            // 
            this.saveLoad1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.saveLoad1.Dock = System.Windows.Forms.DockStyle.Top;
            this.saveLoad1.HelpFileType = Tekla.Structures.Dialog.UIControls.SaveLoad.HelpFileTypeEnum.General;
            this.saveLoad1.HelpKeyword = "";
            this.saveLoad1.HelpUrl = "";
            this.saveLoad1.Location = new System.Drawing.Point(0, 0);
            this.saveLoad1.Name = "saveLoad1";
            this.saveLoad1.SaveAsText = "";
            this.saveLoad1.Size = new System.Drawing.Size(547, 47);
            this.saveLoad1.TabIndex = 21;
            this.saveLoad1.UserDefinedHelpFilePath = null;
            // 
            // tabInfo
            // 
            this.tabInfo.Controls.Add(this.lbl_Version);
            this.tabInfo.Controls.Add(this.lbl_VersionName);
            this.tabInfo.Controls.Add(this.lbl_Copyright);
            this.tabInfo.Controls.Add(this.pictureBox1);
            this.tabInfo.Location = new System.Drawing.Point(4, 22);
            this.tabInfo.Name = "tabInfo";
            this.tabInfo.Size = new System.Drawing.Size(539, 303);
            this.tabInfo.TabIndex = 5;
            this.tabInfo.Text = "Information";
            this.tabInfo.UseVisualStyleBackColor = true;
            // 
            // lbl_Version
            // 
            this.lbl_Version.AutoSize = true;
            this.lbl_Version.Location = new System.Drawing.Point(187, 14);
            this.lbl_Version.Name = "lbl_Version";
            this.lbl_Version.Size = new System.Drawing.Size(0, 13);
            this.lbl_Version.TabIndex = 11;
            // 
            // lbl_VersionName
            // 
            this.lbl_VersionName.AutoSize = true;
            this.lbl_VersionName.Location = new System.Drawing.Point(93, 14);
            this.lbl_VersionName.Name = "lbl_VersionName";
            this.lbl_VersionName.Size = new System.Drawing.Size(61, 13);
            this.lbl_VersionName.TabIndex = 10;
            this.lbl_VersionName.Text = "Version: ";
            // 
            // lbl_Copyright
            // 
            this.lbl_Copyright.AutoSize = true;
            this.lbl_Copyright.Location = new System.Drawing.Point(35, 14);
            this.lbl_Copyright.Name = "lbl_Copyright";
            this.lbl_Copyright.Size = new System.Drawing.Size(52, 13);
            this.lbl_Copyright.TabIndex = 9;
            this.lbl_Copyright.Text = "Copyright";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(15, 30);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(155, 155);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            // 
            // tabGUI
            // 
            this.tabGUI.Controls.Add(this.cbb_ExportType);
            this.tabGUI.Controls.Add(this.lbl_ExportType);
            this.tabGUI.Controls.Add(this.btn_xlsFilename);
            this.tabGUI.Controls.Add(this.tb_ExportFilename);
            this.tabGUI.Controls.Add(this.lbl_ExportFilename);
            this.tabGUI.Controls.Add(this.tb_TypeLeft);
            this.tabGUI.Controls.Add(this.tb_TypeRight);
            this.tabGUI.Controls.Add(this.tb_TypePos1);
            this.tabGUI.Controls.Add(this.tb_TypeBack);
            this.tabGUI.Controls.Add(this.tb_TypeFront);
            this.tabGUI.Controls.Add(this.tb_TypeBottom);
            this.tabGUI.Controls.Add(this.tb_TypeTop);
            this.tabGUI.Controls.Add(this.tb_TypeSearch4);
            this.tabGUI.Controls.Add(this.tb_TypeCase);
            this.tabGUI.Controls.Add(this.lbl_TypeCase);
            this.tabGUI.Controls.Add(this.tb_TypeSearch2);
            this.tabGUI.Controls.Add(this.lbl_Status);
            this.tabGUI.Controls.Add(this.pbr_Progress);
            this.tabGUI.Location = new System.Drawing.Point(4, 22);
            this.tabGUI.Name = "tabGUI";
            this.tabGUI.Padding = new System.Windows.Forms.Padding(3);
            this.tabGUI.Size = new System.Drawing.Size(539, 303);
            this.tabGUI.TabIndex = 0;
            this.tabGUI.Text = "Settings";
            this.tabGUI.UseVisualStyleBackColor = true;
            this.tabGUI.Click += new System.EventHandler(this.groupTypes_Enter);
            // 
            // cbb_ExportType
            // 
            this.cbb_ExportType.FormattingEnabled = true;
            this.cbb_ExportType.Items.AddRange(new object[] {
            "Complete",
            "Short"});
            this.cbb_ExportType.Location = new System.Drawing.Point(156, 184);
            this.cbb_ExportType.Name = "cbb_ExportType";
            this.cbb_ExportType.Size = new System.Drawing.Size(204, 21);
            this.cbb_ExportType.TabIndex = 29;
            this.cbb_ExportType.SelectedIndexChanged += new System.EventHandler(this.cbb_ExportType_SelectedIndexChanged);
            // 
            // lbl_ExportType
            // 
            this.lbl_ExportType.AutoSize = true;
            this.lbl_ExportType.Location = new System.Drawing.Point(14, 187);
            this.lbl_ExportType.Name = "lbl_ExportType";
            this.lbl_ExportType.Size = new System.Drawing.Size(83, 13);
            this.lbl_ExportType.TabIndex = 28;
            this.lbl_ExportType.Text = "Export Type:";
            // 
            // btn_xlsFilename
            // 
            this.btn_xlsFilename.Location = new System.Drawing.Point(456, 226);
            this.btn_xlsFilename.Name = "btn_xlsFilename";
            this.btn_xlsFilename.Size = new System.Drawing.Size(75, 23);
            this.btn_xlsFilename.TabIndex = 27;
            this.btn_xlsFilename.Text = "...";
            this.btn_xlsFilename.UseVisualStyleBackColor = true;
            this.btn_xlsFilename.Click += new System.EventHandler(this.btn_xlsFilename_Click);
            // 
            // tb_ExportFilename
            // 
            this.tb_ExportFilename.Location = new System.Drawing.Point(17, 228);
            this.tb_ExportFilename.Name = "tb_ExportFilename";
            this.tb_ExportFilename.Size = new System.Drawing.Size(433, 20);
            this.tb_ExportFilename.TabIndex = 26;
            // 
            // lbl_ExportFilename
            // 
            this.lbl_ExportFilename.AutoSize = true;
            this.lbl_ExportFilename.Location = new System.Drawing.Point(14, 211);
            this.lbl_ExportFilename.Name = "lbl_ExportFilename";
            this.lbl_ExportFilename.Size = new System.Drawing.Size(81, 13);
            this.lbl_ExportFilename.TabIndex = 25;
            this.lbl_ExportFilename.Text = "Export File Name:";
            // 
            // tb_TypeLeft
            // 
            this.tb_TypeLeft.Location = new System.Drawing.Point(240, 122);
            this.tb_TypeLeft.Name = "tb_TypeLeft";
            this.tb_TypeLeft.Size = new System.Drawing.Size(120, 20);
            this.tb_TypeLeft.TabIndex = 24;
            // 
            // tb_TypeRight
            // 
            this.tb_TypeRight.Location = new System.Drawing.Point(101, 122);
            this.tb_TypeRight.Name = "tb_TypeRight";
            this.tb_TypeRight.Size = new System.Drawing.Size(120, 20);
            this.tb_TypeRight.TabIndex = 23;
            // 
            // tb_TypePos1
            // 
            this.tb_TypePos1.Location = new System.Drawing.Point(240, 96);
            this.tb_TypePos1.Name = "tb_TypePos1";
            this.tb_TypePos1.Size = new System.Drawing.Size(120, 20);
            this.tb_TypePos1.TabIndex = 22;
            // 
            // tb_TypeBack
            // 
            this.tb_TypeBack.Location = new System.Drawing.Point(101, 96);
            this.tb_TypeBack.Name = "tb_TypeBack";
            this.tb_TypeBack.Size = new System.Drawing.Size(120, 20);
            this.tb_TypeBack.TabIndex = 21;
            // 
            // tb_TypeFront
            // 
            this.tb_TypeFront.Location = new System.Drawing.Point(101, 18);
            this.tb_TypeFront.Name = "tb_TypeFront";
            this.tb_TypeFront.Size = new System.Drawing.Size(120, 20);
            this.tb_TypeFront.TabIndex = 15;
            // 
            // tb_TypeBottom
            // 
            this.tb_TypeBottom.Location = new System.Drawing.Point(240, 70);
            this.tb_TypeBottom.Name = "tb_TypeBottom";
            this.tb_TypeBottom.Size = new System.Drawing.Size(120, 20);
            this.tb_TypeBottom.TabIndex = 20;
            // 
            // tb_TypeTop
            // 
            this.tb_TypeTop.Location = new System.Drawing.Point(101, 70);
            this.tb_TypeTop.Name = "tb_TypeTop";
            this.tb_TypeTop.Size = new System.Drawing.Size(120, 20);
            this.tb_TypeTop.TabIndex = 19;
            // 
            // tb_TypeSearch4
            // 
            this.tb_TypeSearch4.Location = new System.Drawing.Point(240, 44);
            this.tb_TypeSearch4.Name = "tb_TypeSearch4";
            this.tb_TypeSearch4.Size = new System.Drawing.Size(120, 20);
            this.tb_TypeSearch4.TabIndex = 18;
            // 
            // tb_TypeCase
            // 
            this.tb_TypeCase.Location = new System.Drawing.Point(101, 44);
            this.tb_TypeCase.Name = "tb_TypeCase";
            this.tb_TypeCase.Size = new System.Drawing.Size(120, 20);
            this.tb_TypeCase.TabIndex = 17;
            // 
            // lbl_TypeCase
            // 
            this.lbl_TypeCase.AutoSize = true;
            this.lbl_TypeCase.Location = new System.Drawing.Point(14, 18);
            this.lbl_TypeCase.Name = "lbl_TypeCase";
            this.lbl_TypeCase.Size = new System.Drawing.Size(66, 13);
            this.lbl_TypeCase.TabIndex = 16;
            this.lbl_TypeCase.Text = "Top (search):";
            // 
            // tb_TypeSearch2
            // 
            this.tb_TypeSearch2.Location = new System.Drawing.Point(240, 18);
            this.tb_TypeSearch2.Name = "tb_TypeSearch2";
            this.tb_TypeSearch2.Size = new System.Drawing.Size(120, 20);
            this.tb_TypeSearch2.TabIndex = 16;
            // 
            // lbl_Status
            // 
            this.lbl_Status.AutoSize = true;
            this.lbl_Status.Location = new System.Drawing.Point(5, 282);
            this.lbl_Status.Name = "lbl_Status";
            this.lbl_Status.Size = new System.Drawing.Size(46, 13);
            this.lbl_Status.TabIndex = 14;
            this.lbl_Status.Text = "Status";
            this.lbl_Status.Visible = false;
            // 
            // pbr_Progress
            // 
            this.pbr_Progress.Location = new System.Drawing.Point(8, 254);
            this.pbr_Progress.Name = "pbr_Progress";
            this.pbr_Progress.Size = new System.Drawing.Size(523, 23);
            this.pbr_Progress.TabIndex = 13;
            this.pbr_Progress.Visible = false;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabGUI);
            this.tabControl1.Controls.Add(this.tabInfo);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl1.Location = new System.Drawing.Point(0, 47);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(547, 329);
            this.tabControl1.TabIndex = 24;
            // 
            // btn_Close
            // 
            this.btn_Close.Location = new System.Drawing.Point(468, 382);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(75, 23);
            this.btn_Close.TabIndex = 26;
            this.btn_Close.Text = "Cancel";
            this.btn_Close.UseVisualStyleBackColor = true;
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // btn_Run
            // 
            this.btn_Run.Location = new System.Drawing.Point(4, 382);
            this.btn_Run.Name = "btn_Run";
            this.btn_Run.Size = new System.Drawing.Size(75, 23);
            this.btn_Run.TabIndex = 25;
            this.btn_Run.Text = "Run";
            this.btn_Run.UseVisualStyleBackColor = true;
            this.btn_Run.Click += new System.EventHandler(this.btn_Run_Click);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog1_FileOk);
            // 
            // MainDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(547, 412);
            this.Controls.Add(this.btn_Run);
            this.Controls.Add(this.btn_Close);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.saveLoad1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(563, 450);
            this.MinimumSize = new System.Drawing.Size(563, 450);
            this.Name = "MainDialog";
            this.Text = "Drawing Part Dimensions";
            this.Load += new System.EventHandler(this.MainDialog_Load);
            this.tabInfo.ResumeLayout(false);
            this.tabInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tabGUI.ResumeLayout(false);
            this.tabGUI.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
        private Tekla.Structures.Dialog.UIControls.SaveLoad saveLoad1;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.TabPage tabInfo;
        private System.Windows.Forms.TabPage tabGUI;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.Label lbl_Version;
        private System.Windows.Forms.Label lbl_VersionName;
        private System.Windows.Forms.Label lbl_Copyright;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button btn_Close;
        private System.Windows.Forms.Label lbl_Status;
        private System.Windows.Forms.ProgressBar pbr_Progress;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.Button btn_Run;
        private System.Windows.Forms.Label lbl_TypeCase;
        private System.Windows.Forms.TextBox tb_TypeSearch2;
        private System.Windows.Forms.TextBox tb_TypePos1;
        private System.Windows.Forms.TextBox tb_TypeBack;
        private System.Windows.Forms.TextBox tb_TypeFront;
        private System.Windows.Forms.TextBox tb_TypeBottom;
        private System.Windows.Forms.TextBox tb_TypeTop;
        private System.Windows.Forms.TextBox tb_TypeSearch4;
        private System.Windows.Forms.TextBox tb_TypeCase;
        private System.Windows.Forms.TextBox tb_TypeLeft;
        private System.Windows.Forms.TextBox tb_TypeRight;
        private System.Windows.Forms.TextBox tb_ExportFilename;
        private System.Windows.Forms.Label lbl_ExportFilename;
        private System.Windows.Forms.Button btn_xlsFilename;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ComboBox cbb_ExportType;
        private System.Windows.Forms.Label lbl_ExportType;
        #endregion

        /// <summary>
        /// Handler for the TeklaStructuresExit event; closeDialogDelegate points to CloseMyDialog,
        /// which closes the form through Invoke.
        /// </summary>
        private void MainDialog_EventExit()
        {
            closeDialogDelegate();
        }
    }
}
