// Stand-in for the Tekla Structures host's part for plug-ins:
//   TeklaHost.exe <plug-in name> [attribute file]      (model folder from TEKLA_MODEL)
// Finds the class with that [Plugin] name in the assemblies beside it, fills its data class from
// the attribute file ("name=value" lines) or the host's empty values, shows the plug-in's dialog
// where there is a display, gets the inputs (picks from the model's pick queue), runs it, commits
// the model and prints what was inserted, modified or deleted.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Tekla.Structures;
using Tekla.Structures.Dialog;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;

namespace TeklaHost
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: TeklaHost <plug-in name> [attribute file]");
                return 2;
            }
            try
            {
                bool result = Run(args[0], args.Length > 1 ? args[1] : null);
                Console.WriteLine("Run returned " + result);
                return 0;
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
                return 1;
            }
        }

        /// <summary>Runs a plug-in as the host does and commits the model.</summary>
        public static bool Run(string pluginName, string attributeFile)
        {
            var type = FindPlugin(pluginName);
            if (type == null)
            {
                throw new ArgumentException("No plug-in named " + pluginName);
            }
            var constructor = type.GetConstructors().First();
            var parameters = constructor.GetParameters();
            var values = attributeFile != null ? FormBase.ReadAttributeFile(attributeFile) : new Dictionary<string, string>();
            var data = parameters.Length == 1 ? CreateData(parameters[0].ParameterType, values) : null;
            var model = new Model();
            var dialog = OpenDialog(type);
            var plugin = constructor.Invoke(data == null ? new object[0] : new[] { data });

            bool result;
            if (plugin is PluginBase)
            {
                var modelPlugin = (PluginBase)plugin;
                result = modelPlugin.Run(modelPlugin.DefineInput());
            }
            else if (plugin is DrawingPluginBase)
            {
                var drawingPlugin = (DrawingPluginBase)plugin;
                result = drawingPlugin.Run(drawingPlugin.DefineInput());
            }
            else
            {
                var connection = (ConnectionBase)plugin;
                var picker = new Tekla.Structures.Model.UI.Picker();
                connection.Primary = picker.PickObject(Tekla.Structures.Model.UI.Picker.PickObjectEnum.PICK_ONE_PART, "Pick the primary part").Identifier;
                var secondary = type.GetCustomAttribute<SecondaryTypeAttribute>();
                if (secondary != null && secondary.Type != ConnectionBase.SecondaryType.SECONDARYTYPE_ZERO)
                {
                    foreach (ModelObject modelObject in picker.PickObjects(Tekla.Structures.Model.UI.Picker.PickObjectsEnum.PICK_N_PARTS, "Pick the secondary parts"))
                    {
                        connection.Secondaries.Add(modelObject.Identifier);
                    }
                }
                if (type.GetCustomAttribute<DetailTypeAttribute>() != null)
                {
                    connection.Positions.Add(picker.PickPoint("Pick the position"));
                }
                result = connection.Run();
            }

            model.CommitChanges();
            Report("inserted", ModelStore.Inserted);
            Report("modified", ModelStore.Modified);
            Report("deleted", ModelStore.Deleted);
            dialog?.Close();
            return result;
        }

        /// <summary>
        /// Shows the dialog named by [PluginUserInterface] before the plug-in is created, as the
        /// host has it open when the user applies its values; without a display it stays closed.
        /// </summary>
        private static System.Windows.Forms.Form OpenDialog(Type pluginType)
        {
            var name = pluginType.GetCustomAttribute<PluginUserInterfaceAttribute>()?.Description;
            var dialogType = name == null ? null : pluginType.Assembly.GetType(name);
            if (dialogType == null)
            {
                return null;
            }
            try
            {
                var dialog = (System.Windows.Forms.Form)Activator.CreateInstance(dialogType);
                dialog.Show();
                return dialog;
            }
            catch (Exception exception)
            {
                Console.WriteLine("dialog not shown: " + (exception.InnerException ?? exception).Message);
                return null;
            }
        }

        private static void Report(string change, List<int> ids)
        {
            foreach (int id in ids)
            {
                Console.WriteLine(change + " " + ModelStore.Types[id] + " " + id);
            }
        }

        private static Type FindPlugin(string name)
        {
            var directory = Path.GetDirectoryName(typeof(Program).Assembly.Location);
            foreach (var file in Directory.GetFiles(directory, "*.dll"))
            {
                try
                {
                    System.Reflection.Assembly.LoadFrom(file);
                }
                catch (BadImageFormatException)
                {
                }
            }
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException exception)
                {
                    types = exception.Types.Where(t => t != null).ToArray();
                }
                var found = types.FirstOrDefault(t => t.GetCustomAttribute<PluginAttribute>()?.Name == name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>The data class with each [StructuresField] from the file, else the host's empty value.</summary>
        internal static object CreateData(Type dataType, Dictionary<string, string> values)
        {
            var data = Activator.CreateInstance(dataType);
            foreach (var field in dataType.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                var attribute = field.GetCustomAttribute<StructuresFieldAttribute>();
                if (attribute == null)
                {
                    continue;
                }
                string text;
                object value;
                // An empty number in the file is an empty dialog field: the host's empty value.
                if (values.TryGetValue(attribute.AttributeName, out text) && (text.Length > 0 || field.FieldType == typeof(string)))
                {
                    value = Convert.ChangeType(text, field.FieldType, CultureInfo.InvariantCulture);
                }
                else
                {
                    value = field.FieldType == typeof(int) ? int.MinValue
                        : field.FieldType == typeof(double) ? -2147483648.0
                        : (object)string.Empty;
                }
                field.SetValue(data, value);
            }
            return data;
        }
    }
}
