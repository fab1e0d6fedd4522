// Stand-in for the Tekla Structures API: the button that picks a material from the host's
// catalog. No catalog is shown: entering the box counts as the click, the material is typed into
// the box and taken with Enter.
using System;
using System.Windows.Forms;

namespace Tekla.Structures.Dialog.UIControls
{
    public class MaterialCatalog : UserControl
    {
        private readonly TextBox materialBox = new TextBox { Dock = DockStyle.Fill };

        public MaterialCatalog()
        {
            Controls.Add(materialBox);
            materialBox.Enter += (sender, e) => SelectClicked?.Invoke(this, EventArgs.Empty);
            materialBox.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    SelectedMaterial = materialBox.Text;
                    SelectionDone?.Invoke(this, EventArgs.Empty);
                }
            };
        }

        /// <summary>Raised when the catalog is entered, before a material is taken.</summary>
        public event EventHandler SelectClicked;

        /// <summary>Raised when a material has been taken.</summary>
        public event EventHandler SelectionDone;

        public string SelectedMaterial { get; set; }
    }
}
