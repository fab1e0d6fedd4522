/*
 * Ties a form to a page of a help file: the constructor chooses the file name by form type, builds
 * the topic keyword and hooks the form's Load event. On load the file's folder is looked up. Only
 * if the file is found is the HelpProvider set to open that topic, and the path and keyword are
 * also copied into the SaveLoad object when one was given.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Tekla.Structures.Dialog;
using Tekla.Structures.Dialog.UIControls;

namespace pelnovel
{
    public class UIHelp
    {
        string helpfilePath;
        string keyword;

        Form form;
        HelpProvider helpProvider;
        SaveLoad saveLoad;

        public UIHelp(Form form, HelpProvider helpProvider, SaveLoad saveLoad, string number)
        {
            if (form is PluginFormBase)
            { helpfilePath = QuasaTec.CustomComponentHelpfileName; }
            else
            { helpfilePath = QuasaTec.CADmirHelpfileName; }
            this.form = form;
            this.helpProvider = helpProvider;
            this.saveLoad = saveLoad;
            // The keyword joins resource string 239 and the number twice and ends in .htm.
            keyword = ResourceStrings.GetString(239) + number + ResourceStrings.GetString(239) + number + ".htm";
            form.Load += FormLoading;
        }

        public UIHelp(Form form, HelpProvider helpProvider, string number)
            : this(form, helpProvider, null, number){}


        private void FormLoading(object s, EventArgs e)
        {
            FindHelpFile();

            if (File.Exists(helpfilePath))
            {
                helpProvider.HelpNamespace = helpfilePath;
                // Topic navigation, with the keyword set below, makes help for this form open that
                // page.
                helpProvider.SetHelpNavigator(form, HelpNavigator.Topic);
                helpProvider.SetHelpKeyword(form, keyword);

                if (saveLoad != null)
                {
                    saveLoad.HelpUrl = helpfilePath;
                    saveLoad.HelpKeyword = helpProvider.GetHelpKeyword(form);
                }
            }
        }

        /// <summary>
        /// Three advanced options are tried in turn, and the first folder holding the file wins;
        /// the third looks in its Help subfolder. helpfilePath is replaced by the last candidate
        /// even when no file exists there, and FormLoading then skips the setup.
        /// </summary>
        private void FindHelpFile()
        {
            string folderPath = string.Empty;

            string directory = ResourceStrings.GetString(230);
            Misc.GetTeklaAdvancedOption(directory, ref folderPath);
            string filePath = Path.Combine(folderPath, helpfilePath);

            if (!File.Exists(filePath))
            {
                directory = ResourceStrings.GetString(251);
                Misc.GetTeklaAdvancedOption(directory, ref folderPath);
                filePath = Path.Combine(folderPath, helpfilePath);
            }

            if (!File.Exists(filePath))
            {
                directory = ResourceStrings.GetString(130);
                Misc.GetTeklaAdvancedOption(directory, ref folderPath);
                filePath = Path.Combine(folderPath, "Help");
                filePath = Path.Combine(filePath, helpfilePath);
            }

            helpfilePath = filePath;
        }
    }
}
