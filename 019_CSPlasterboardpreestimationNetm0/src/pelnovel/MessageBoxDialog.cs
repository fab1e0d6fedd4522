/*
 * Shows a fixed-size warning form that stays on top, with an OK button, a message line, an email
 * line, a hidden warning-type label and a checkbox to stop further warnings. The designer method
 * creates and lays out the controls, and the constructor then localizes the button and checkbox
 * text through CSLocalization with English fallbacks. Callers set the text properties, show the
 * form and read CheckShow afterwards; OK closes it with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Printing;

namespace pelnovel
{
    /// <summary>
    /// Warning dialog with an option to stop receiving the warnings.
    /// </summary>
    public class MessageBoxDialog : System.Windows.Forms.Form
    {
        #region Private Methods...
        /// <summary>
        /// Each array pairs a localization key with the fallback text, passed to GetText in that
        /// order.
        /// </summary>
        private string[] arText = new string[] { "General:OK", "Ok" };
        private string[] arCheckBox = new string[] { "Development Quote Ignore:DoNotReceiveWarnings", "Do not receive these warnings" };

        #endregion


        #region Private Variables...
        private string m_strSelectModel;
        private CSLocalization m_objLocal;

        #endregion

        #region Private Controls
        private Button okButton;
        private System.ComponentModel.Container components = null;
        private Label MessagesLabel;
        private CheckBox checkBoxDoNotShow;
        /// <summary>
        /// This label is hidden, so TypeOfWarning stores a value on the form without displaying it.
        /// </summary>
        private Label labelType;
        private Label labelEmail;

        #endregion

        #region Constructors...

        public MessageBoxDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            //
            // Initialize the properties
            //

            this.InitializeProperties();

            //
            // Get the localized text for controls
            //
            m_objLocal = new CSLocalization("");

            // Must run after InitializeComponent, which creates the controls being relabelled.
            okButton.Text = m_objLocal.GetText(arText[0], arText[1]);
            checkBoxDoNotShow.Text = m_objLocal.GetText(arCheckBox[0], arCheckBox[1]);


            this.TopMost = true;

        }


        #endregion

        #region Private Methods
        private void okButton_Click(object sender, System.EventArgs e)
        {
            // Setting DialogResult before closing lets a caller that used ShowDialog see OK as the
            // result.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        #endregion

        #region Setters and Getter

        public string EmailText
        {
            get { return labelEmail.Text; }
            set { labelEmail.Text = value; }
        }
        public string MessageText
        { get { return MessagesLabel.Text; } set { MessagesLabel.Text = value; } }

        public string TypeOfWarning
        { get { return labelType.Text; } set { labelType.Text = value; } }

        /// <summary>
        /// True when the user ticked the checkbox; there is no setter, so only the user can change
        /// it.
        /// </summary>
        public bool CheckShow
        {
            get { return checkBoxDoNotShow.Checked; }
        }
        #endregion

        #region InitializProperties
        public void InitializeProperties()
        {

            //Initialize the variables
            m_strSelectModel = string.Empty;
        }
        #endregion


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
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
            this.MessagesLabel = new System.Windows.Forms.Label();
            this.checkBoxDoNotShow = new System.Windows.Forms.CheckBox();
            this.labelType = new System.Windows.Forms.Label();
            this.labelEmail = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(12, 113);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(90, 26);
            this.okButton.TabIndex = 0;
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // MessagesLabel
            // 
            this.MessagesLabel.AutoSize = true;
            this.MessagesLabel.Location = new System.Drawing.Point(12, 25);
            this.MessagesLabel.Name = "MessagesLabel";
            this.MessagesLabel.Size = new System.Drawing.Size(0, 13);
            this.MessagesLabel.TabIndex = 4;
            // 
            // checkBoxDoNotShow
            // 
            this.checkBoxDoNotShow.AutoSize = true;
            this.checkBoxDoNotShow.Location = new System.Drawing.Point(12, 90);
            this.checkBoxDoNotShow.Name = "checkBoxDoNotShow";
            this.checkBoxDoNotShow.Size = new System.Drawing.Size(15, 14);
            this.checkBoxDoNotShow.TabIndex = 5;
            this.checkBoxDoNotShow.UseVisualStyleBackColor = true;
            // 
            // labelType
            // 
            this.labelType.AutoSize = true;
            this.labelType.Location = new System.Drawing.Point(108, 120);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(82, 13);
            this.labelType.TabIndex = 6;
            this.labelType.Text = "TypeOfWarning";
            this.labelType.Visible = false;
            // 
            // labelEmail
            // 
            this.labelEmail.AutoSize = true;
            this.labelEmail.Location = new System.Drawing.Point(12, 48);
            this.labelEmail.Name = "labelEmail";
            this.labelEmail.Size = new System.Drawing.Size(0, 13);
            this.labelEmail.TabIndex = 7;
            // 
            // MessageBoxDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(417, 145);
            this.Controls.Add(this.labelEmail);
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.checkBoxDoNotShow);
            this.Controls.Add(this.MessagesLabel);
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
