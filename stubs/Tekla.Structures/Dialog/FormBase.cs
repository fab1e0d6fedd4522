// Stand-in for the Tekla Structures API: the base of plug-in and application dialogs. The values
// of the bound controls are written and read as plain "name=value" lines in
// <model folder>/attributes/<dialog name>.<extension>.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tekla.Structures.Model;

namespace Tekla.Structures.Dialog
{
    public class FormBase : Form
    {
        protected StructuresExtender structuresExtender = new StructuresExtender();

        /// <summary>Extension of the dialog's attribute files.</summary>
        internal virtual string FileExtension
        {
            get { return "dat"; }
        }

        internal string AttributeFile(string setName)
        {
            return Path.Combine(ModelStore.Folder ?? ".", "attributes", GetType().Name + "." + setName);
        }

        /// <summary>Loads the values last applied, where there are any.</summary>
        public void InitializeForm()
        {
            if (File.Exists(AttributeFile(FileExtension)))
            {
                Get();
            }
        }

        public void Apply()
        {
            Save(FileExtension);
        }

        public void Get()
        {
            Load(FileExtension);
        }

        internal void Save(string setName)
        {
            var file = AttributeFile(setName);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            var lines = structuresExtender.AttributeNames
                .Where(pair => !string.IsNullOrEmpty(pair.Value))
                .Select(pair => pair.Value + "=" + Convert.ToString(BoundValue(pair.Key), CultureInfo.InvariantCulture));
            File.WriteAllLines(file, lines);
        }

        internal void Load(string setName)
        {
            var file = AttributeFile(setName);
            if (!File.Exists(file))
            {
                return;
            }
            var values = ReadAttributeFile(file);
            foreach (var pair in structuresExtender.AttributeNames)
            {
                string value;
                if (pair.Value != null && values.TryGetValue(pair.Value, out value))
                {
                    SetBoundValue(pair.Key, value);
                }
            }
        }

        /// <summary>The "name=value" lines of an attribute file.</summary>
        public static Dictionary<string, string> ReadAttributeFile(string file)
        {
            var values = new Dictionary<string, string>();
            foreach (var line in File.ReadAllLines(file))
            {
                int split = line.IndexOf('=');
                if (split > 0)
                {
                    values[line.Substring(0, split).Trim()] = line.Substring(split + 1);
                }
            }
            return values;
        }

        public void SetAttributeValue(Control control, object value)
        {
            SetBoundValue(control, value);
        }

        public T GetAttributeValue<T>(Control control)
        {
            return (T)Convert.ChangeType(BoundValue(control), typeof(T), CultureInfo.InvariantCulture);
        }

        /// <summary>The bound property: the one the designer names, else the control's usual value.</summary>
        private PropertyInfo BoundProperty(object control)
        {
            string name;
            if (!structuresExtender.BindPropertyNames.TryGetValue(control, out name) || string.IsNullOrEmpty(name))
            {
                name = control is ComboBox || control is ListBox ? "SelectedIndex"
                    : control is CheckBox || control is RadioButton ? "Checked"
                    : control is NumericUpDown ? "Value"
                    : "Text";
            }
            return control.GetType().GetProperty(name);
        }

        private object BoundValue(object control)
        {
            var property = BoundProperty(control);
            return property == null ? null : property.GetValue(control, null);
        }

        private void SetBoundValue(object control, object value)
        {
            var property = BoundProperty(control);
            if (property != null && property.CanWrite)
            {
                property.SetValue(control, Convert.ChangeType(value, property.PropertyType, CultureInfo.InvariantCulture), null);
            }
        }
    }

    public class ApplicationFormBase : FormBase
    {
    }

    public class PluginFormBase : FormBase
    {
        internal override string FileExtension
        {
            get { return "inp"; }
        }
    }
}
