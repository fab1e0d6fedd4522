/*
 * A fixed-border, always-on-top dialog shows a message and an email line above one button and a
 * checkbox. Callers fill in the texts through the properties, show the dialog, then read
 * CheckShow. The button sets an OK result and closes the form, and the type label stays hidden.
 */
using System;
using System.Windows.Forms;

namespace pelnovel
{
    public class MessageBoxDialog : Form
    {
        //Dialog name
        string dialogName;

        private PrivoRix localization;

        /// <summary>
        /// Each pair is passed to localization.GetText as its two arguments to get a control
        /// caption.
        /// </summary>
        private string[] messageString = { "Message", "&_3.10" };
        private string[] typeString = { "Type", "&_3.9" };

        Button btnYes;
        Label labMessage;
        CheckBox chkDoNotAskAgain;
        Label labType;
        Label labEmail;

        private System.ComponentModel.IContainer components = null;

        public MessageBoxDialog()
        {
            // Must run first, because it creates the controls that the lines below write captions
            // to.
            InitializeComponent();
            
            InitializeProperties();

            localization = new PrivoRix("");

            btnYes.Text = localization.GetText(messageString[0], messageString[1]);
            chkDoNotAskAgain.Text = localization.GetText(typeString[0], typeString[1]);

            TopMost = true;
        }

        void btnYesClick(object sender, EventArgs e)
        {
            // Setting DialogResult makes ShowDialog return OK, and Close then ends the modal loop.
            DialogResult = DialogResult.OK;
            Close();
        }

        public string EmailText
        {
            get { return labEmail.Text; }
            set { labEmail.Text = value; }
        }

        public string MessageText
        {
            get { return labMessage.Text; }
            set { labMessage.Text = value; }
        }

        /// <summary>
        /// labType is created invisible, so this value is kept but not shown.
        /// </summary>
        public string TypeOfWarning
        {
            get { return labType.Text; }
            set { labType.Text = value; }
        }

        public bool CheckShow
        {
            get { return chkDoNotAskAgain.Checked; }
        }

        public void InitializeProperties()
        {
            dialogName = string.Empty;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btnYes = new System.Windows.Forms.Button();
            this.labMessage = new System.Windows.Forms.Label();
            this.chkDoNotAskAgain = new System.Windows.Forms.CheckBox();
            this.labType = new System.Windows.Forms.Label();
            this.labEmail = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnYes
            // 
            this.btnYes.Location = new System.Drawing.Point(12, 113);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(90, 26);
            this.btnYes.TabIndex = 0;
            this.btnYes.UseVisualStyleBackColor = true;
            this.btnYes.Click += new System.EventHandler(this.btnYesClick);
            // 
            // labMessage
            // 
            this.labMessage.AutoSize = true;
            this.labMessage.Location = new System.Drawing.Point(12, 25);
            this.labMessage.Name = "labMessage";
            this.labMessage.Size = new System.Drawing.Size(0, 13);
            this.labMessage.TabIndex = 4;
            // 
            // chkDoNotAskAgain
            // 
            this.chkDoNotAskAgain.AutoSize = true;
            this.chkDoNotAskAgain.Location = new System.Drawing.Point(12, 90);
            this.chkDoNotAskAgain.Name = "chkDoNotAskAgain";
            this.chkDoNotAskAgain.Size = new System.Drawing.Size(15, 14);
            this.chkDoNotAskAgain.TabIndex = 5;
            this.chkDoNotAskAgain.UseVisualStyleBackColor = true;
            // 
            // labType
            // 
            this.labType.AutoSize = true;
            this.labType.Location = new System.Drawing.Point(108, 120);
            this.labType.Name = "labType";
            this.labType.Size = new System.Drawing.Size(82, 13);
            this.labType.TabIndex = 6;
            this.labType.Text = "labTypeOfWarning";
            this.labType.Visible = false;
            // 
            // labEmail
            // 
            this.labEmail.AutoSize = true;
            this.labEmail.Location = new System.Drawing.Point(12, 48);
            this.labEmail.Name = "labEmail";
            this.labEmail.Size = new System.Drawing.Size(0, 13);
            this.labEmail.TabIndex = 7;
            // 
            // MessageBoxDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(417, 145);
            this.Controls.Add(this.labEmail);
            this.Controls.Add(this.labType);
            this.Controls.Add(this.chkDoNotAskAgain);
            this.Controls.Add(this.labMessage);
            this.Controls.Add(this.btnYes);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "MessageBoxDialog";
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        #endregion
    }
}
