using System;
using System.IO;
using System.Windows.Forms;
using Tekla.Structures.Dialog;

namespace BranoTec
{
    public partial class Form1 : ApplicationFormBase
    {
        /// <summary>
        /// The program's resources (localization, the workbook template) lie in the folder
        /// "resources" beside the program.
        /// </summary>
        internal string GetResourcesPath()
        {
            return Path.Combine(Path.GetDirectoryName(new Uri(typeof(Form1).Assembly.CodeBase).LocalPath), "resources");
        }

        /// <summary>
        /// While settings are read the dialog shows the wait cursor and its pages take no input.
        /// </summary>
        private void SetLoadingState(bool loading)
        {
            UseWaitCursor = loading;
            mainTabs.Enabled = !loading;
        }

        /// <summary>
        /// Completes the settings loaded with the dialog: when a column state is missing all
        /// columns get their defaults, then the format, the output path and the template list
        /// follow the loaded values.
        /// </summary>
        private void LoadSettings()
        {
            CheckTextBoxs();
            ReadExportFormat();
            UpdateOutputPaths();
            LoadAttributeFiles();
            UpdateTemplateControls();
        }

        /// <summary>
        /// A set loaded by the save/load bar is completed the same way as the settings at start.
        /// </summary>
        private void ReloadSettings()
        {
            LoadSettings();
        }

        /// <summary>
        /// Builds the column lists and the criteria again from the column boxes.
        /// </summary>
        private void RefreshForm()
        {
            RebuildItemLists();
            SetComboVisibility(exportPlatesCheck.Checked);
        }

        /// <summary>
        /// The start of the export thread: hands the chosen format to the form's RunExport.
        /// </summary>
        private class ExportCommand
        {
            public Form1 Owner { get; set; }

            public ExportedReportFormats ReportFormat { get; set; }

            public void Run()
            {
                Owner.RunExport(ReportFormat);
            }
        }
    }
}
