/*
 * Shows an always-on-top form with three jobs: it displays a computer ID derived from the startup
 * drive's volume serial number, it opens an Outlook mail draft carrying that ID, and it collects a
 * pasted serial number that the OK button hands back through SerialNumber. The constructor passes
 * each two-element text array through prepareLocalization and then copies element 0 into the
 * control captions. The Load event calls AssignIdentifier, which fills the ID box and
 * initialString. sendAnEmail reads initialString, so the mail body carries the ID only after the
 * form has loaded.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace pelnovel
{
  public class SerialNumberDialog : System.Windows.Forms.Form
  {
    /// <summary>
    /// Set as the window caption in the constructor, replacing the caption assigned in
    /// InitializeComponent.
    /// </summary>
    public const string SerialNumberDialogFormName = "CS Serial Number 1.4";
    private CSLocalization localization;
    /// <summary>
    /// Computer ID line built by AssignIdentifier and appended to the mail body; it stays empty
    /// until Load runs.
    /// </summary>
    private string initialString;
    /// <summary>
    /// Empty until OK is clicked, when it receives the serial text box content exactly as typed.
    /// </summary>
    private string MySerialNumber;

    private IContainer components;
    private Button btnOK;
    private TextBox txtSerialNumber;
    private Label lbl1;
    private Label lbl2;
    private Label lbl3;
    private PictureBox picLogo;
    private Button btnSnd;
    private TableLayoutPanel TableLayoutPanel1;
    private Panel panelSend;
    private Panel panelBottom;
    private Label lbl4;
    private TextBox txt_id_computer;
		
    /// <summary>
    /// Used only for the VolumeSerialNumber output; the name buffers, component length and flags
    /// are read into locals and ignored.
    /// </summary>
    [DllImport("kernel32.dll")]
    private static extern long GetVolumeInformation(string PathName, StringBuilder VolumeNameBuffer, uint VolumeNameSize, ref uint VolumeSerialNumber, ref uint MaximumComponentLength, ref uint FileSystemFlags, StringBuilder FileSystemNameBuffer, uint FileSystemNameSize);

    /// <summary>
    /// In each array, element 0 is passed to GetText and then overwritten with its result, and
    /// element 1 is passed as the second argument; only element 0 is shown.
    /// </summary>
    private string[] txt_old_serial = new string[] { "Your the old serial number:", "Els serial anterior:" };
    private string[] txt_serial = new string[] { "Your serial number:", "Még nem írtam meg a magyar szöveget." };
    private string[] label1_text = new string[] { "Please copy your serial number and send an email to:", "Envieu un correu amb husr a:" };
    private string[] btnOK_text = new string[] { "OK", "D'acord" };
    private string[] label2_text = new string[] { "Paste here your previous serial number if you have one", "Enganxa aquí els teus antics números de despieç si en tens:" };
    private string[] btnSnd_text = new string[] { "Send email", "Envieu un correu amb husr:" };
    private string[] btnSndMsg_subj = new string[] { "Update serial number pls...", "Update serial number pls..." };
    private string[] btnSndMsg_body = new string[] { "Hello?, can you send me an update to my serial number? Attached the info pls.\n", "Hello?, can you send me an update to my serial number? Attached the info pls.\n" };
    private string[] btnSndMsgErr_txt = new string[] { "Error starting your email program.", "Error starting your email program." };
    private string[] btnSndMsgErr_info1 = new string[] { "Sorry, but I couldn't start the email program from here. You can copy the info from here, and send it manually.", "Sorry, but I couldn't start the email program from here. You can copy the info from here, and send it manually." };
    private string[] btnSndMsgErr_info2 = new string[] { "Will not work from this computer, send the text manually to: ", " Content is:" };
    private string[] label3_text = new string[] { "Computer ID (sorry, needed):", "Computer ID (sorry, needed):" };
    private string[] label4_text = new string[] { ResourceStrings.Lookup(1887), ResourceStrings.Lookup(1931) };

		public SerialNumberDialog()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			this.Text = SerialNumberDialogFormName;
			
			localization = new CSLocalization("");
			this.TopMost = true;
			this.MySerialNumber = String.Empty;
			this.initialString = String.Empty;

      // These calls must precede the caption assignments below, which read element 0 after it has
      // been replaced.
      prepareLocalization(txt_old_serial);
      prepareLocalization(txt_serial);
      prepareLocalization(label1_text);
      prepareLocalization(label2_text);
      prepareLocalization(label3_text);
      prepareLocalization(label4_text);
      prepareLocalization(btnOK_text);
      prepareLocalization(btnSnd_text);
      prepareLocalization(btnSndMsg_subj);
      prepareLocalization(btnSndMsg_body);
      prepareLocalization(btnSndMsgErr_txt);
      prepareLocalization(btnSndMsgErr_info1);
      prepareLocalization(btnSndMsgErr_info2);

      btnOK.Text = btnOK_text[0];
      lbl1.Text = label1_text[0];
      // The pairing is crossed: lbl2 shows label4_text and lbl3 shows label2_text.
      lbl2.Text = label4_text[0];
      lbl3.Text = label2_text[0];
      lbl4.Text = txt_old_serial[0];
      btnSnd.Text = btnSnd_text[0];

			// Updates the table layout after the captions change; TextChanged on lbl1 and lbl2
			// also routes here.
			SerialNumberDialog_RefreshForm(this, new EventArgs());
		}		
			
		public string SerialNumber
		{
			get { return MySerialNumber; }
		}		

		/// <summary>
		/// Builds an Outlook mail item with the localized subject and body plus initialString, sets
		/// low importance, and calls Display(false) so the draft opens non-modally for the user to
		/// send. Any exception from COM creation onward ends in the message box in the catch.
		/// </summary>
		private void sendAnEmail(object sender, EventArgs e)
		{
      try
      {
        // the below code assumes the default email program on your computer is Outlook.	
				Outlook.Application new_outlook = new Outlook.Application();
				Outlook.MailItem oMsg = new_outlook.CreateItem(Outlook.OlItemType.olMailItem) as Outlook.MailItem;
        oMsg.Subject = btnSndMsg_subj[0];
        oMsg.To = "serials@vendor.example";
        oMsg.Body = btnSndMsg_body[0] + " " + initialString;
        // setting importance
        oMsg.Importance = Microsoft.Office.Interop.Outlook.OlImportance.olImportanceLow;
        oMsg.Display(false);
			}
			catch(Exception) 
			{  
        MessageBox.Show(btnSndMsgErr_txt[0] + "\n" + btnSndMsgErr_info1[0] + ResourceStrings.Lookup(2549) + btnSndMsgErr_info2[0] + ResourceStrings.Lookup(2549));
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// No validation: an empty box still returns DialogResult.OK with an empty
			// SerialNumber.
			MySerialNumber = txtSerialNumber.Text;
			DialogResult = DialogResult.OK;
			Close();
		}
		
		private void AssignIdentifier()
		{
			//First set up the variables.
			string Drive1Letter = string.Empty;
				DirectoryInfo startupDirectory = new DirectoryInfo(Application.StartupPath);
				// Takes the first character of the startup directory's root. For example, "C:\"
				// gives "C", which is then rebuilt into "C:\" below.
				Drive1Letter = startupDirectory.Root.ToString()[0].ToString();
				
				uint ad = 0;
				uint md = 0;
				StringBuilder d = new StringBuilder(256); // MaxPath
				uint sFlagas = 0;
				StringBuilder sName = new StringBuilder(256); // MaxPath
				
				string PathName = Drive1Letter + ":\\";
				
				try
				{
					GetVolumeInformation(PathName, d, (uint)d.Capacity, ref ad, ref md, ref sFlagas, sName, (uint)sName.Capacity);
				}
				catch
				{
					ad = 00000000;	// Seems if there is not a CD or something it returns an error
				}
				
				// Unsigned arithmetic wraps around: a serial of 0 gives 4294967296 - 1964 =
				// 4294965332.
				UInt32 result = ad - 1964;
				// Keeps the last four decimal digits. For example, result 123456789 gives "6789",
				// and sub1 = 6789 * 7 = 47523.
				string sub_string = result.ToString().Substring(result.ToString().Length - 4,4);
				int sub1 = int.Parse(sub_string) * 7;
					
				// The ID appears as "<result>-<sub1>". initialString below uses the same digits
				// but a different prefix.
				txt_id_computer.Text = txt_serial[0] + " " + result.ToString() + "-" + sub1.ToString();
			
			// Matching the form background makes the borderless read-only box look like a label.
			txt_id_computer.BackColor = this.BackColor;

			initialString = label3_text[0] + " " + result.ToString() + "-" + sub1.ToString();
		}
		
		private void prepareLocalization(string[] text_to_translate)
		{
			// Only element 0 changes, so a second call on the same array would pass
			// already-localized text back into GetText.
			text_to_translate[0] = localization.GetText(text_to_translate[0], text_to_translate[1]);
		}
		
		private void SerialNumberDialog_Load(object sender, EventArgs e)
		{
			AssignIdentifier();
		}
		
		private void SerialNumberDialog_RefreshForm(object sender, EventArgs e)
		{
			TableLayoutPanel1.Update();
		}

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out a single-column, seven-row table. Row 5, the serial box, is the only percent row
    /// and takes the leftover height. The captions set here are overwritten by the constructor.
    /// </summary>
    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(SerialNumberDialog));
      this.btnOK = new Button();
      this.txtSerialNumber = new TextBox();
      this.lbl1 = new Label();
      this.lbl2 = new Label();
      this.lbl3 = new Label();
      this.picLogo = new PictureBox();
      this.btnSnd = new Button();
      this.TableLayoutPanel1 = new TableLayoutPanel();
      this.lbl4 = new Label();
      this.panelSend = new Panel();
      this.panelBottom = new Panel();
      this.txt_id_computer = new TextBox();
      ((ISupportInitialize)(this.picLogo)).BeginInit();
      this.TableLayoutPanel1.SuspendLayout();
      this.panelSend.SuspendLayout();
      this.panelBottom.SuspendLayout();
      this.SuspendLayout();
      // 
      // btnOK
      // 
      this.btnOK.Location = new Point(303, 52);
      this.btnOK.Name = ResourceStrings.Lookup(3921);
      this.btnOK.Size = new Size(90, 45);
      this.btnOK.TabIndex = 3;
      this.btnOK.Text = "D'acord";
      this.btnOK.UseVisualStyleBackColor = true;
      this.btnOK.Click += new EventHandler(this.btnOK_Click);
      // 
      // txtSerialNumber
      // 
      this.txtSerialNumber.Dock = DockStyle.Fill;
      this.txtSerialNumber.Location = new Point(3, 127);
      this.txtSerialNumber.Multiline = true;
      this.txtSerialNumber.Name = ResourceStrings.Lookup(15477);
      this.txtSerialNumber.Size = new Size(402, 117);
      this.txtSerialNumber.TabIndex = 2;
      // 
      // lbl1
      // 
      this.lbl1.Dock = DockStyle.Fill;
      this.lbl1.Location = new Point(3, 0);
      this.lbl1.Name = ResourceStrings.Lookup(15425);
      this.lbl1.Size = new Size(402, 25);
      this.lbl1.TabIndex = 3;
      this.lbl1.Text = "Envieu un correu amb husr a:";
      this.lbl1.TextAlign = ContentAlignment.MiddleCenter;
      this.lbl1.TextChanged += new EventHandler(this.SerialNumberDialog_RefreshForm);
      // 
      // lbl2
      // 
      this.lbl2.Dock = DockStyle.Fill;
      this.lbl2.Location = new Point(3, 38);
      this.lbl2.Name = ResourceStrings.Lookup(3503);
      this.lbl2.Size = new Size(402, 25);
      this.lbl2.TabIndex = 6;
      this.lbl2.Text = ResourceStrings.Lookup(1931);
      this.lbl2.TextAlign = ContentAlignment.MiddleCenter;
      this.lbl2.TextChanged += new EventHandler(this.SerialNumberDialog_RefreshForm);
      // 
      // lbl3
      // 
      this.lbl3.AutoSize = true;
      this.lbl3.Location = new Point(3, 9);
      this.lbl3.Name = ResourceStrings.Lookup(6860);
      this.lbl3.Size = new Size(215, 13);
      this.lbl3.TabIndex = 10;
      this.lbl3.Text = "Enganxa aquí els teus antics números de despieç si en tens:";
      // 
      // picLogo
      // 
      this.picLogo.Image = ((Image)(resources.GetObject(ResourceStrings.Lookup(3518))));
      this.picLogo.Location = new Point(3, 3);
      this.picLogo.Name = ResourceStrings.Lookup(3461);
      this.picLogo.Size = new Size(112, 106);
      this.picLogo.SizeMode = PictureBoxSizeMode.Zoom;
      this.picLogo.TabIndex = 11;
      this.picLogo.TabStop = false;
      // 
      // btnSnd
      // 
      this.btnSnd.Location = new Point(303, 4);
      this.btnSnd.Name = ResourceStrings.Lookup(15454);
      this.btnSnd.Size = new Size(90, 23);
      this.btnSnd.TabIndex = 1;
      this.btnSnd.Text = "Envieu un correu amb husr:";
      this.btnSnd.UseVisualStyleBackColor = true;
      this.btnSnd.Click += new EventHandler(this.sendAnEmail);
      // 
      // TableLayoutPanel1
      // 
      this.TableLayoutPanel1.ColumnCount = 1;
      this.TableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      this.TableLayoutPanel1.Controls.Add(this.lbl4, 0, 1);
      this.TableLayoutPanel1.Controls.Add(this.txt_id_computer, 0, 3);
      this.TableLayoutPanel1.Controls.Add(this.lbl1, 0, 0);
      this.TableLayoutPanel1.Controls.Add(this.txtSerialNumber, 0, 5);
      this.TableLayoutPanel1.Controls.Add(this.panelSend, 0, 4);
      this.TableLayoutPanel1.Controls.Add(this.panelBottom, 0, 6);
      this.TableLayoutPanel1.Controls.Add(this.lbl2, 0, 2);
      this.TableLayoutPanel1.Dock = DockStyle.Fill;
      this.TableLayoutPanel1.Location = new Point(0, 0);
      this.TableLayoutPanel1.Name = ResourceStrings.Lookup(7263);
      this.TableLayoutPanel1.RowCount = 7;
      this.TableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
      this.TableLayoutPanel1.RowStyles.Add(new RowStyle());
      this.TableLayoutPanel1.RowStyles.Add(new RowStyle());
      this.TableLayoutPanel1.RowStyles.Add(new RowStyle());
      this.TableLayoutPanel1.RowStyles.Add(new RowStyle());
      this.TableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
      this.TableLayoutPanel1.RowStyles.Add(new RowStyle());
      this.TableLayoutPanel1.Size = new Size(408, 353);
      this.TableLayoutPanel1.TabIndex = 12;
      // 
      // lbl4
      // 
      this.lbl4.AutoSize = true;
      this.lbl4.Dock = DockStyle.Fill;
      this.lbl4.Location = new Point(3, 25);
      this.lbl4.Name = ResourceStrings.Lookup(15533);
      this.lbl4.Size = new Size(402, 13);
      this.lbl4.TabIndex = 12;
      this.lbl4.Text = "Els serial anterior:";
      this.lbl4.TextAlign = ContentAlignment.TopCenter;
      // 
      // panelSend
      // 
      this.panelSend.Controls.Add(this.lbl3);
      this.panelSend.Controls.Add(this.btnSnd);
      this.panelSend.Dock = DockStyle.Fill;
      this.panelSend.Location = new Point(3, 87);
      this.panelSend.Name = ResourceStrings.Lookup(15548);
      this.panelSend.Size = new Size(402, 34);
      this.panelSend.TabIndex = 10;
      // 
      // panelBottom
      // 
      this.panelBottom.Controls.Add(this.picLogo);
      this.panelBottom.Controls.Add(this.btnOK);
      this.panelBottom.Dock = DockStyle.Fill;
      this.panelBottom.Location = new Point(3, 250);
      this.panelBottom.Name = ResourceStrings.Lookup(15541);
      this.panelBottom.Size = new Size(402, 100);
      this.panelBottom.TabIndex = 11;
      // 
      // txt_id_computer
      // 
      this.txt_id_computer.BackColor = SystemColors.Window;
      this.txt_id_computer.BorderStyle = BorderStyle.None;
      this.txt_id_computer.Dock = DockStyle.Fill;
      this.txt_id_computer.Font = new Font(ResourceStrings.Lookup(15538), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
      this.txt_id_computer.Location = new Point(3, 66);
      this.txt_id_computer.Name = ResourceStrings.Lookup(15513);
      this.txt_id_computer.ReadOnly = true;
      this.txt_id_computer.Size = new Size(402, 15);
      this.txt_id_computer.TabIndex = 13;
      this.txt_id_computer.TabStop = false;
      this.txt_id_computer.Text = ResourceStrings.Lookup(15506);
      this.txt_id_computer.TextAlign = HorizontalAlignment.Center;
      // 
      // SerialNumberDialog
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(408, 353);
      this.Controls.Add(this.TableLayoutPanel1);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.Icon = ((Icon)(resources.GetObject(ResourceStrings.Lookup(3582))));
      this.MaximizeBox = false;
      this.Name = ResourceStrings.Lookup(15595);
      this.Text = ResourceStrings.Lookup(15604);
      this.Load += new EventHandler(this.SerialNumberDialog_Load);
      ((ISupportInitialize)(this.picLogo)).EndInit();
      this.TableLayoutPanel1.ResumeLayout(false);
      this.TableLayoutPanel1.PerformLayout();
      this.panelSend.ResumeLayout(false);
      this.panelSend.PerformLayout();
      this.panelBottom.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}
