/*
 * A small fixed-size modal form with a caption label, one text box and OK and Cancel buttons whose
 * DialogResult values close it. The caller reads the typed name with GetText after it closes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BranoTec
{
    /// <summary>
    /// Asks for the name of a user-defined column: a report property or user attribute of the
    /// parts.
    /// </summary>
    public class UserDefinedDialog : Form
    {
        private TextBox nameBox;

        public UserDefinedDialog(Form1 parent)
        {
            nameBox = new TextBox { Location = new Point(10, 30), Size = new Size(260, 20) };
            Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(110, 60), Size = new Size(75, 25) };
            Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(195, 60), Size = new Size(75, 25) };
            Controls.AddRange(new Control[] { new Label { Text = "Property", Location = new Point(10, 10), Size = new Size(260, 18) }, nameBox, okButton, cancelButton });
            // Enter presses OK and Escape presses Cancel, so either key closes the dialog with the
            // matching result without any extra handlers.
            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new Size(280, 95);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            Text = "User-defined column";
            // Localization runs last, after every control and the title exist, so all their texts
            // can be replaced.
            parent.CSLocalization.Localize(this);
        }

        public string GetText()
        {
            return nameBox.Text;
        }
    }
}
