using System.Drawing;
using System.Windows.Forms;

using pelnovel;

namespace RenraVan
{
    /// <summary>
    /// Asks for the value of a mark part: the text, the name of the user attribute or of the
    /// template attribute. The caller sets the title.
    /// </summary>
    public class UserDefinedDialog : Form
    {
        private TextBox valueBox;

        public UserDefinedDialog(Form owner, CSLocalization localization)
        {
            valueBox = new TextBox { Location = new Point(10, 10), Size = new Size(260, 20) };
            Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(110, 40), Size = new Size(75, 25) };
            Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(195, 40), Size = new Size(75, 25) };
            Controls.AddRange(new Control[] { valueBox, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new Size(280, 75);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            Icon = owner.Icon;
            localization.Localize(this);
        }

        public string GetText()
        {
            return valueBox.Text;
        }

        public void SetText(string text)
        {
            valueBox.Text = text;
        }
    }
}
