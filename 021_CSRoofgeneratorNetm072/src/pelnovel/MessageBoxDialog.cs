/*
 * A fixed-size Windows Forms dialog that stays on top and shows a message, a support-text line, a
 * hidden warning-type label and a checkbox. The caller sets MessageText, EmailText or
 * TypeOfWarning, shows the dialog, and afterwards reads CheckShow. The OK button sets
 * DialogResult.OK and closes the form. The texts of the button and the checkbox come from
 * CSLocalization in the constructor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace pelnovel
{
    public class MessageBoxDialog : Form
    {
        /// <summary>
        /// Each array holds a key and a text. The constructor passes them to GetText as its first
        /// and second arguments.
        /// </summary>
        private string[] OkButtonText   = {"OkButtonText"         ,"OK"                                         };
        private string[] checkShowText  = {"CheckShowText"        ,"Älä näytä tätä viestiä seuraavalla kerralla"};

        private String messageBoxTitle;
        private CSLocalization cs_net_localization;
        private IContainer components;
        private Button okButton;
        private Label labMessageText;
        private CheckBox checkShowAgain;
        private Label labTypeOfWarning;
        private Label emailHereSupportText;

        public MessageBoxDialog()
		{
			// This must run before the localization lines, because it creates okButton and
			// checkShowAgain, which are null until then.
			InitializeComponent();
			InitializeProperties();

            cs_net_localization = new CSLocalization("");

            okButton.Text = cs_net_localization.GetText(OkButtonText[0], OkButtonText[1]);

            checkShowAgain.Text = cs_net_localization.GetText(checkShowText[0], checkShowText[1]);

            this.TopMost = true;
		}

        private void okButtonPress(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        //Get\Set Email support text
        public string EmailText
        {
            get
            {
                return emailHereSupportText.Text;
            }
            set
            {
                emailHereSupportText.Text = value;
            }
        }
        // Get\Set Message
        public string MessageText
        {
            get
            {
                return labMessageText.Text;
            }
            set
            {
                this.labMessageText.Text = value;
            }
        }
        // Get\Set TypeOfWarning
        public string TypeOfWarning
        {
            get
            {
                return this.labTypeOfWarning.Text;
            }
            set
            {
                this.labTypeOfWarning.Text = value;
            }
        }

        /// <summary>
        /// Read-only. It reports the checkbox state, which the caller reads after the dialog
        /// closes.
        /// </summary>
        public Boolean CheckShow
        {
            get
            {
                return this.checkShowAgain.Checked;
            }
        }

		public void InitializeProperties()
		{
			this.messageBoxTitle = String.Empty;
		}

        protected override void Dispose(bool disposing)
        {
            // Disposes the container only when it exists and disposal was requested, and then lets
            // the base Form release its own resources.
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Form components
        private void InitializeComponent()
        {
            this.okButton           = new System.Windows.Forms.Button();
            this.labMessageText     = new System.Windows.Forms.Label();
            this.checkShowAgain     = new System.Windows.Forms.CheckBox();
            this.labTypeOfWarning   = new System.Windows.Forms.Label();
            this.emailHereSupportText   = new System.Windows.Forms.Label();
            this.SuspendLayout();

            this.okButton.Location = new System.Drawing.Point(12, 113);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(90, 26);
            this.okButton.TabIndex = 0;
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(okButtonPress);

            this.labMessageText.AutoSize = true;
            this.labMessageText.Location = new System.Drawing.Point(12, 25);
            this.labMessageText.Name = "labMessageText";
            this.labMessageText.Size = new System.Drawing.Size(0, 13);
            this.labMessageText.TabIndex = 4;

            this.checkShowAgain.AutoSize = true;
            this.checkShowAgain.Location = new System.Drawing.Point(12, 90);
            this.checkShowAgain.Name = "checkShowAgain";
            this.checkShowAgain.Size = new System.Drawing.Size(15, 14);
            this.checkShowAgain.TabIndex = 5;
            this.checkShowAgain.UseVisualStyleBackColor = true;

            this.labTypeOfWarning.AutoSize = true;
            this.labTypeOfWarning.Location = new System.Drawing.Point(108, 120);
            this.labTypeOfWarning.Name = "labTypeOfWarning";
            this.labTypeOfWarning.Size = new System.Drawing.Size(82, 13);
            this.labTypeOfWarning.TabIndex = 6;
            this.labTypeOfWarning.Text = "warningText";
            this.labTypeOfWarning.Visible = false;

            this.emailHereSupportText.AutoSize = true;
            this.emailHereSupportText.Location = new System.Drawing.Point(12, 48);
            this.emailHereSupportText.Name = "emailHereSupportText";
            this.emailHereSupportText.Size = new System.Drawing.Size(0, 13);
            this.emailHereSupportText.TabIndex = 7;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(417, 145);
            this.Controls.Add(this.emailHereSupportText);
            this.Controls.Add(this.labTypeOfWarning);
            this.Controls.Add(this.checkShowAgain);
            this.Controls.Add(this.labMessageText);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "Message";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
