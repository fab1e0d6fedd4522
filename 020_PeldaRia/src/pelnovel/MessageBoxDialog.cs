/*
 * Fixed-size Windows Forms dialog that shows a message, an email line and a checkbox, with an OK
 * button that closes it with DialogResult.OK. Callers set the texts through MessageText, EmailText
 * and TypeOfWarning before showing it, and read CheckShow afterwards. The button and checkbox
 * captions are fetched by key from CSLocalization in the constructor, and the form is kept on top
 * of other windows.
 */
using System;
using System.Windows.Forms;

namespace pelnovel
{
    /// <summary>
    /// Customizable message dialog
    /// </summary>
    public class MessageBoxDialog : Form
    {
        #region private members

        private string m_Message;
        private System.ComponentModel.IContainer components;
        private Label messageText;
        private Label emailText;
        private CheckBox checkShow;
        private Label label1;
        private Button okButton;

        /// <summary>
        /// Each pair holds two localization keys that are passed together to GetText.
        /// </summary>
        private string[] okButtonString = { "OkButton_Text_DE", "OkButton_Text_EN" };
        private string[] checkShowTXT = { "CheckShow_Text_DE", "CheckShow_Text_EN" };
        private CSLocalization localization;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public MessageBoxDialog()
        {
            // Controls must exist before their captions are set below, so InitializeComponent runs
            // first.
            InitializeComponent();
            InitializeProperties();
            // Created with an empty culture name; each GetText call below passes both keys of its
            // pair.
            localization = new CSLocalization("");
            okButton.Text =localization.GetText(okButtonString[0], okButtonString[1]);
            checkShow.Text =localization.GetText(checkShowTXT[0], checkShowTXT[1]);
            TopMost = true;
        }

        private void OkButtonClick(object sender, EventArgs e)
        {
            // Setting DialogResult before Close makes a ShowDialog call return OK.
            this.DialogResult = DialogResult.OK;
            Close();
        }

        #region Properties
        /// <summary>
        /// The email that will be shown on the dialog
        /// </summary>
        public string EmailText
        {
            get { return emailText.Text; }
            set { emailText.Text = value; }
        }

        /// <summary>
        /// The message that will be shown on the dialog
        /// </summary>
        public string MessageText
        {
            get { return messageText.Text; }
            set { messageText.Text = value; }
        }

        /// <summary>
        /// Type of Warning that will be shown on the dialog
        /// </summary>
        public string TypeOfWarning
        {
            // Writes the label that the designer code makes invisible, so this text is not shown
            // unless that label is made visible.
            get { return label1.Text; }
            set { label1.Text = value; }
        }

        /// <summary>
        /// Check if the box will be shown in the next module startup
        /// </summary>
        public bool CheckShow
        {
            // Returns the checkbox state at the time of reading; there is no setter.
            get { return checkShow.Checked; }
        }
        #endregion

        /// <summary>
        /// Method to initialize private properties
        /// </summary>
        public void InitializeProperties()
        {
            // Resets the stored message to empty; the constructor calls it after the controls are
            // built.
            m_Message = string.Empty;
        }

        /// <summary>
        /// Clean up any resources being used.       
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only when disposing is true; the base call runs
            // in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.okButton = new System.Windows.Forms.Button();
            this.messageText = new System.Windows.Forms.Label();
            this.checkShow = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.emailText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(12, 113);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(90, 26);
            this.okButton.TabIndex = 0;
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.OkButtonClick);
            // 
            // messageText
            // 
            this.messageText.AutoSize = true;
            this.messageText.Location = new System.Drawing.Point(12, 25);
            this.messageText.Name = "messageText";
            this.messageText.Size = new System.Drawing.Size(0, 13);
            this.messageText.TabIndex = 4;
            // 
            // checkShow
            // 
            this.checkShow.AutoSize = true;
            this.checkShow.Location = new System.Drawing.Point(12, 90);
            this.checkShow.Name = "checkShow";
            this.checkShow.Size = new System.Drawing.Size(15, 14);
            this.checkShow.TabIndex = 5;
            this.checkShow.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(108, 120);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Message Code: ";
            this.label1.Visible = false;
            // 
            // emailText
            // 
            this.emailText.AutoSize = true;
            this.emailText.Location = new System.Drawing.Point(12, 48);
            this.emailText.Name = "emailText";
            this.emailText.Size = new System.Drawing.Size(0, 13);
            this.emailText.TabIndex = 7;
            // 
            // MessageBoxDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(417, 145);
            this.Controls.Add(this.emailText);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkShow);
            this.Controls.Add(this.messageText);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "MessageBoxDialog";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
