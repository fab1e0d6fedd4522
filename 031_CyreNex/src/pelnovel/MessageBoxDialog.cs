namespace pelnovel
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The message box dialog.
    /// </summary>
    public class MessageBoxDialog : Form
    {
        /// <summary>
        /// The number 10 dot plugin instance name.
        /// </summary>
        private string nr10DotPluginInstanceName;

        /// <summary>
        /// The cs localization.
        /// </summary>
        private CSLocalization localization;

        /// <summary>
        /// The ok button.
        /// </summary>
        private string[] okButton = { "msg_ok", "Ok" };

        /// <summary>
        /// The hide check.
        /// </summary>
        private string[] hideCheck = { "msg_hide_check", "Don't show this message again." };

        /// <summary>
        /// The components.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// The ok button.
        /// </summary>
        private Button btnOk;

        /// <summary>
        /// The message.
        /// </summary>
        private Label label1;

        /// <summary>
        /// The hide check box.
        /// </summary>
        private CheckBox hideCheckBox;

        /// <summary>
        /// The type of warning.
        /// </summary>
        private Label typeOfWarning;

        /// <summary>
        /// The email label.
        /// </summary>
        private Label emailLabel;

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageBoxDialog"/> class.
        /// </summary>
        public MessageBoxDialog()
        {
            // The designer controls must exist before the localized texts are assigned below, so
            // this call has to stay first.
            this.InitializeComponent();
            this.InitializeProperties();

            // Each visible string is looked up by key with the English text as fallback, so the
            // dialog still reads correctly when no translation is found.
            this.localization = new CSLocalization(string.Empty);
            this.btnOk.Text = this.localization.GetText(this.okButton[0], this.okButton[1]);
            this.hideCheckBox.Text = this.localization.GetText(this.hideCheck[0], this.hideCheck[1]);
            // Kept on top so the notice is not hidden behind the main model window while it waits
            // for the user.
            this.TopMost = true;
        }

        /// <summary>
        /// Gets or sets the email text.
        /// </summary>
        public string EmailText
        {
            get
            {
                return this.emailLabel.Text;
            }

            // The email label is auto-sized and starts empty, so setting this text is what makes
            // it visible.
            set
            {
                this.emailLabel.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the message text.
        /// </summary>
        public string MessageText
        {
            get
            {
                return this.label1.Text;
            }

            set
            {
                this.label1.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of warning.
        /// </summary>
        public string TypeOfWarning
        {
            get
            {
                return this.typeOfWarning.Text;
            }

            set
            {
                this.typeOfWarning.Text = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether check show.
        /// </summary>
        public bool CheckShow
        {
            // True when the user ticked the "don't show again" box; the caller decides whether to
            // suppress later notices.
            get
            {
                return this.hideCheckBox.Checked;
            }
        }

        /// <summary>
        /// Initializes properties.
        /// </summary>
        public void InitializeProperties()
        {
            // Resets the instance name to empty; the field is only ever written here in the dialog
            // shown.
            this.nr10DotPluginInstanceName = string.Empty;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// The disposing.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Only dispose the designer container on an explicit dispose, never from the finalizer
            // path.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOk = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.hideCheckBox = new System.Windows.Forms.CheckBox();
            this.typeOfWarning = new System.Windows.Forms.Label();
            this.emailLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();

            // btnOk
            this.btnOk.Location = new System.Drawing.Point(12, 113);
            this.btnOk.Name = EmbeddedStringTable.GetString(23910);
            this.btnOk.Size = new System.Drawing.Size(90, 26);
            this.btnOk.TabIndex = 0;
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += this.BtnOkClick;

            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 13);
            this.label1.TabIndex = 4;

            // hideCheckBox
            this.hideCheckBox.AutoSize = true;
            this.hideCheckBox.Location = new System.Drawing.Point(12, 90);
            this.hideCheckBox.Name = "hideCheckBox";
            this.hideCheckBox.Size = new System.Drawing.Size(15, 14);
            this.hideCheckBox.TabIndex = 5;
            this.hideCheckBox.UseVisualStyleBackColor = true;

            // typeOfWarning
            this.typeOfWarning.AutoSize = true;
            this.typeOfWarning.Location = new System.Drawing.Point(108, 120);
            this.typeOfWarning.Name = "typeOfWarning";
            this.typeOfWarning.Size = new System.Drawing.Size(82, 13);
            this.typeOfWarning.TabIndex = 6;
            this.typeOfWarning.Text = "Type of warning";
            this.typeOfWarning.Visible = false;

            // emailLabel
            this.emailLabel.AutoSize = true;
            this.emailLabel.Location = new System.Drawing.Point(12, 48);
            this.emailLabel.Name = "emailLabel";
            this.emailLabel.Size = new System.Drawing.Size(0, 13);
            this.emailLabel.TabIndex = 7;

            // MessageBoxDialog
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(417, 145);
            this.Controls.Add(this.emailLabel);
            this.Controls.Add(this.typeOfWarning);
            this.Controls.Add(this.hideCheckBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "MessageBoxDialog";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The btn ok click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void BtnOkClick(object sender, EventArgs e)
        {
            // Setting the result before closing lets a ShowDialog caller see OK rather than
            // Cancel.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
