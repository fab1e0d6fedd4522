// Stand-in for the Tekla Structures API: the base of plug-in and application dialogs. The values
// of the bound controls are written and read as plain "name=value" lines in
// <model folder>/attributes/<dialog name>.<extension>. A value loaded or given for a bound control is
// kept apart from the control, as the host keeps it, until the user changes that control.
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

        private readonly Dictionary<object, object> attributeValues = new Dictionary<object, object>();

        private readonly HashSet<object> watchedControls = new HashSet<object>();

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
                .Select(pair => pair.Value + "=" + Convert.ToString(AttributeValue(pair.Key), CultureInfo.InvariantCulture));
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
                    KeepValue(pair.Key, value);
                    try
                    {
                        SetBoundValue(pair.Key, value);
                    }
                    catch (ArgumentException)
                    {
                        // The control cannot show the value yet (a list without its items); it is kept.
                    }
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
            KeepValue(control, value);
            SetBoundValue(control, value);
        }

        public T GetAttributeValue<T>(Control control)
        {
            return (T)Convert.ChangeType(AttributeValue(control), typeof(T), CultureInfo.InvariantCulture);
        }

        private object AttributeValue(object control)
        {
            object value;
            return attributeValues.TryGetValue(control, out value) ? value : BoundValue(control);
        }

        /// <summary>
        /// Keeps the value of a bound control until the user changes the control: a pick in a combo
        /// box bound by its index, else any change of the bound property.
        /// </summary>
        private void KeepValue(object control, object value)
        {
            var property = BoundProperty(control);
            if (property == null || !structuresExtender.AttributeNames.ContainsKey(control))
            {
                return;
            }
            if (watchedControls.Add(control))
            {
                var changed = control is ComboBox && property.Name == "SelectedIndex" ? "SelectionChangeCommitted" : property.Name + "Changed";
                var userChange = control.GetType().GetEvent(changed);
                if (userChange != null && userChange.EventHandlerType == typeof(EventHandler))
                {
                    userChange.AddEventHandler(control, new EventHandler((sender, e) => attributeValues.Remove(control)));
                }
            }
            attributeValues[control] = value;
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
