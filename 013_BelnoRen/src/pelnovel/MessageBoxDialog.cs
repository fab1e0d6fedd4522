/*
 * Shows a small fixed-border, topmost dialog with an OK button, a message label, an email label, a
 * hidden warning-type label and a checkbox. The constructor builds the controls first, then takes
 * the button and checkbox captions from CSLocalization. Pressing OK sets DialogResult.OK and
 * closes the form, after which a caller can read CheckShow.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using pelnovel;

namespace pelnovel
{
    public class MessageBoxDialog : Form
    {
        /// <summary>
        /// Each array is a pair of texts passed together to GetText, whose result becomes the
        /// caption.
        /// </summary>
        private string[] btn = new string[] { "Ok, Continue", "Okaerimono q(≧▽≦q) Ok - порвітеньки" };
        private string[] chb = new string[] { "Don't show this message again ", "От эта хрень верифицирует стоит ли показывать это сообщение, чтобы еbли вы включили это, то настроили с первого разу как надо, и больше его не видели, не заморочились настраивать это богомерзкое окно, - не показывали бы его" };
        private string stringMsg;

        private CSLocalization localization;
        private IContainer components;
        private Button buttonOk;
        private Label labelMessage;
        private CheckBox checkBoxShow;
        private Label labelType;
        private Label labelEmail;

        public MessageBoxDialog()
        {
            InitializeComponent();

            InitializeProperties();
            // The localization object is created after InitializeComponent, because the captions
            // set next need the controls to exist.
            localization = new CSLocalization("");

            buttonOk.Text = localization.GetText(btn[0], btn[1]);
            checkBoxShow.Text = localization.GetText(chb[0], chb[1]);

            // TopMost keeps the dialog above other windows while it is open.
            TopMost = true;
        }

        private void butOk(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        public string EmailText
        {
            get { return labelEmail.Text; }
            set { labelEmail.Text = value; }
        }

        public string MessageText
        {
            get { return labelMessage.Text; }
            set { labelMessage.Text = value; }
        }

        public string TypeOfWarning
        {
            get { return labelType.Text; }
            set { labelType.Text = value; }
        }

        /// <summary>
        /// CheckShow is read-only, so only the user can change the checkbox state.
        /// </summary>
        public bool CheckShow
        {
            get { return checkBoxShow.Checked; }
        }

        public void InitializeProperties()
        {
            stringMsg = string.Empty;
        }

        /// <summary>
        /// The components container is disposed only on an explicit dispose, and only when it is
        /// not null.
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

        /// <summary>
        /// labelType starts hidden with placeholder text. The message and email labels start empty
        /// and grow through AutoSize when their text is set.
        /// </summary>
        private void InitializeComponent()
        {
            buttonOk = new Button();
            labelMessage = new Label();
            checkBoxShow = new CheckBox();
            labelType = new Label();
            labelEmail = new Label();
            SuspendLayout();

            buttonOk.Location = new Point(12, 113);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new Size(90, 26);
            buttonOk.TabIndex = 0;
            buttonOk.UseVisualStyleBackColor = true;
            buttonOk.Click += new EventHandler(butOk);

            labelMessage.AutoSize = true;
            labelMessage.Location = new Point(12, 25);
            labelMessage.Name = "labelMessage";
            labelMessage.Size = new Size(0, 13);
            labelMessage.TabIndex = 4;

            checkBoxShow.AutoSize = true;
            checkBoxShow.Location = new Point(12, 90);
            checkBoxShow.Name = "checkBoxShow";
            checkBoxShow.Size = new Size(15, 14);
            checkBoxShow.TabIndex = 5;
            checkBoxShow.UseVisualStyleBackColor = true;

            labelType.AutoSize = true;
            labelType.Location = new Point(108, 120);
            labelType.Name = "labelType";
            labelType.Size = new Size(82, 13);
            labelType.TabIndex = 6;
            labelType.Text = "Type of warning";
            labelType.Visible = false;

            labelEmail.AutoSize = true;
            labelEmail.Location = new Point(12, 48);
            labelEmail.Name = "labelEmail";
            labelEmail.Size = new Size(0, 13);
            labelEmail.TabIndex = 7;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(417, 145);
            Controls.Add(labelEmail);
            Controls.Add(labelType);
            Controls.Add(checkBoxShow);
            Controls.Add(labelMessage);
            Controls.Add(buttonOk);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            Name = "MessageBoxDialog";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
