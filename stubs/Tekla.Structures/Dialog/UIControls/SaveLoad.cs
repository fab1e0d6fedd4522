// Stand-in for the Tekla Structures API: the dialog's save/load bar. "Save" and "Load" write and
// read the bound values of its dialog under the set name of the combo box
// (<model folder>/attributes/<dialog class>.<set name>); "Save as" takes the name from SaveAsText.
using System;
using System.Windows.Forms;

namespace Tekla.Structures.Dialog.UIControls
{
    public class SaveLoad : UserControl
    {
        public enum HelpFileTypeEnum
        {
            General,
        }

        private readonly ComboBox setNames = new ComboBox { Text = "standard", Left = 0, Width = 150 };
        private readonly TextBox saveAsName = new TextBox { Left = 390, Width = 150 };

        public SaveLoad()
        {
            var load = new Button { Text = "Load", Left = 155, Width = 70 };
            var save = new Button { Text = "Save", Left = 230, Width = 70 };
            var saveAs = new Button { Text = "Save as", Left = 305, Width = 80 };
            load.Click += (sender, e) => LoadSet(setNames.Text);
            save.Click += (sender, e) => SaveSet(setNames.Text);
            saveAs.Click += (sender, e) => SaveSet(saveAsName.Text);
            Controls.AddRange(new Control[] { setNames, load, save, saveAs, saveAsName });
        }

        public event EventHandler AttributesLoaded;

        /// <summary>
        /// This stub only stores the help properties and has no help button, while the host's
        /// save/load bar uses them to open help for its dialog.
        /// </summary>
        public string HelpUrl { get; set; }

        public string HelpKeyword { get; set; }

        public HelpFileTypeEnum HelpFileType { get; set; }

        public string UserDefinedHelpFilePath { get; set; }

        public string SaveAsText
        {
            get { return saveAsName.Text; }
            set { saveAsName.Text = value; }
        }

        private void SaveSet(string name)
        {
            var form = FindForm() as FormBase;
            if (form != null && name.Length > 0)
            {
                form.Save(name);
                if (!setNames.Items.Contains(name))
                {
                    setNames.Items.Add(name);
                }
                setNames.Text = name;
            }
        }

        private void LoadSet(string name)
        {
            var form = FindForm() as FormBase;
            if (form != null)
            {
                form.Load(name);
                AttributesLoaded?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
