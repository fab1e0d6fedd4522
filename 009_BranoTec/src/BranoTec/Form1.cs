/*
 * Holds the dialog's internal helpers for a Tekla Structures export form: startup with a model
 * connection check, resets to default values, filling the criteria combo boxes, and flagging
 * duplicate picks across the eight criteria slots. The availableItems and selectedItems lists are
 * mirrored by availableListBox and selectedListBox, so every removal must hit a list and its box
 * at the same index. initGlobalVals must run first: it builds the controls and registers
 * _TSEvents, which Form1_FormClosed unregisters. Template names come from directory scans of one
 * extension, merged, sorted and de-duplicated. Form1_FormClosing aborts exportThread if an export
 * is still running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Datatype;
using Tekla.Structures.Dialog;
using Tekla.Structures.Dialog.UIControls;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;

namespace BranoTec
{
    public partial class Form1 : ApplicationFormBase
    {
        #region Internal functions
		/// <summary>
		/// Takes the item of the given type out of availableItems if it is there, otherwise out of
		/// selectedItems, and returns it. The same index is removed from the matching list box so
		/// each box stays aligned with its ArrayList. The type must be in one of the two lists.
		/// </summary>
		private ListItem GetNextNonItemIndex(ListItem.ItemType typeOfItem)
        {
            ListItem returnItem = null;

            int index = availableItems.IndexOf(typeOfItem);

            // Not in the available list, so the item is taken from the selected list.
            if (index < 0)
            {
                index = selectedItems.IndexOf(typeOfItem);
                returnItem = selectedItems[index] as ListItem;
                selectedItems.RemoveAt(index);

                selectedListBox.Items.RemoveAt(index);
            }
            else
            {
                returnItem = availableItems[index] as ListItem;

                availableItems.RemoveAt(index);
                availableListBox.Items.RemoveAt(index);
            }
            return returnItem;
		}

        /// <summary>
        /// Enables headerComboBox only while exportBeamsCheck is checked.
        /// </summary>
        private void cbCreateListFile_CheckedChanged(object sender, EventArgs e)
        {
            headerComboBox.Enabled = exportBeamsCheck.Checked;
        }

        /// <summary>
        /// Turns sortKeyOneCombo and the combo visibility on or off with exportPlatesCheck, then
        /// refreshes the duplicate markers on the criteria slots.
        /// </summary>
        private void UseExecutableCheckBox_CheckStateChanged(object sender, EventArgs e)
        {
            sortKeyOneCombo.Enabled = exportPlatesCheck.Checked;
            SetComboVisibility(exportPlatesCheck.Checked);
            DisableSelectedItemFromOtherComboBoxOutput();
        }

        /// <summary>
        /// Unregisters the events hooked in initGlobalVals; any error is ignored so the form still
        /// closes.
        /// </summary>
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Remove event handlers
            try
            {
                if (_TSEvents != null)
                    _TSEvents.UnRegister();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// If an export thread is still alive, aborts it and hands it to ReportEngine.ReleaseCom.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            Thread thread = exportThread;

            if (thread != null && exportThread.IsAlive)
            {
                exportThread.Abort();

                ReportEngine.ReleaseCom(exportThread);
            }
        }

        /// <summary>
        /// Restores defaults: first the combos, the font size of 30 and the cleared texts, then
        /// export format, output paths and attribute files are reloaded, and after that the numeric
        /// fields, check boxes, prefix/suffix choices and custom texts get their defaults. Finally
        /// all five tabs are shown again.
        /// </summary>
        private void OnReset(object sender, EventArgs e)
        {
            Dialogs.SetSettings(string.Empty);

            SetAttributeValue(groupingCombo, 0);
            SetAttributeValue(primarySortCombo, 0);
            SetAttributeValue(defaultMaterialCombo, 0);
            SetAttributeValue(showAngleShapesCombo, 0);
            SetAttributeValue(exceptRectangleCombo, 0);
            SetAttributeValue(angleCutCombo, 0);
            SetAttributeValue(fontSizeNumeric, 30);
            SetAttributeValue(showImagesCombo, 0);
            SetAttributeValue(runToolCombo, 0);
            SetAttributeValue(sortOrderCombo, 0);
            progressLabel.Text = "";
            outputPathBox.Text = "";

            // These reloads run after the combos are reset and before the numeric and text
            // defaults are set.
            ReadExportFormat();
            UpdateOutputPaths();
            LoadAttributeFiles();

            SetAttributeValue(lengthNumeric, ResourceStringDecoder.LookupString(5619));
            SetAttributeValue(surfaceNumeric, ResourceStringDecoder.LookupString(5619));
            SetAttributeValue(weightNumeric, ResourceStringDecoder.LookupString(5619));
            SetAttributeValue(angleNumeric, ResourceStringDecoder.LookupString(5617));
            SetAttributeValue(showSurfaceCheck, true);
            SetAttributeValue(showAreaCheck, true);
            SetAttributeValue(showLengthCheck, true);
            SetAttributeValue(showWeightCheck, true);
            SetAttributeValue(prefixCombo, 1);
            SetAttributeValue(suffixCombo, 1);
            SetAttributeValue(customPrefixBox, ResourceStringDecoder.LookupString(5427));
            SetAttributeValue(customSuffixBox, ResourceStringDecoder.LookupString(5385));

            string currentSettingsName = string.Empty;

            Dialogs.SetSettings(string.Empty);

            // Reads the advanced option named by the looked-up key into currentSettingsName.
            Tekla.Structures.TeklaStructuresSettings.GetAdvancedOption(ResourceStringDecoder.LookupString(5583), ref currentSettingsName);

            criteriaTab.Show();
            settingsTab.Show();
            outputTab.Show();
            generalTab.Show();
            detailTab.Show();

            // The label text is set to the value from pelnovel.Constants.GetProtectedVersion.
            fontSizeLabel.Text = pelnovel.Constants.GetProtectedVersion();
        }

        /// <summary>
        /// Sets Visible, not Enabled, on every field text box, the four user-defined boxes
        /// included, all to the same value.
        /// </summary>
        private void SetEnabledField(bool prop)
        {
            amountBox.Visible = prop;
            anglesBox.Visible = prop;
            assemblyPosBox.Visible = prop;
            crossSectionImagesBox.Visible = prop;
            faceAreaNettoBox.Visible = prop;
            faceAreaNettoSumBox.Visible = prop;
            countTextBox.Visible = prop;
            areaTextBox.Visible = prop;
            finishBox.Visible = prop;
            hasCutsBox.Visible = prop;
            hasHolesBox.Visible = prop;
            lengthGrossBox.Visible = prop;
            lengthGrossSumBox.Visible = prop;
            lengthFormatBox.Visible = prop;
            lengthNettoSumBox.Visible = prop;
            dateBox.Visible = prop;
            angleFormatBox.Visible = prop;
            countFormatBox.Visible = prop;
            projectBox.Visible = prop;
            heightTextBox.Visible = prop;
            notesTextBox.Visible = prop;
            volumeSumBox.Visible = prop;
            revisionBox.Visible = prop;
            lengthTextBox.Visible = prop;
            nameBox.Visible = prop;
            classAttributeBox.Visible = prop;
            filterTextBox.Visible = prop;
            authorBox.Visible = prop;
            lengthTotalBox.Visible = prop;
            quantityBox.Visible = prop;
            viewFrontStartBox.Visible = prop;
            lengthBox.Visible = prop;
            profileBox.Visible = prop;
            nameBox2.Visible = prop;
            positionBox.Visible = prop;
            ordinalBox.Visible = prop;
            concreteMaterialBox.Visible = prop;
            selectionBoxOne.Visible = prop;
            selectionBoxThree.Visible = prop;
            otherMaterialBox.Visible = prop;
        }

        private void OnLocalizationChanged(object sender, EventArgs e)
        {
            // Localization changed. Localize the plug-in dialog graphical elements.
            localization.Localize(this);
        }

        /// <summary>
        /// Splits the path into file name and directory. If the name contains the looked-up marker,
        /// the user is asked Yes/No; on Yes every occurrence in the name is replaced with the
        /// second looked-up string. The path is then rebuilt with the platform separator.
        /// </summary>
        private string Translate(String text)
        {
            string i = System.IO.Path.GetFileName(text);
            string d = System.IO.Path.GetDirectoryName(text);
            if (i.Contains(ResourceStringDecoder.LookupString(7037)))
            {
                if (MessageBox.Show(i + ResourceStringDecoder.LookupString(7037) + localization.GetText(ResourceStringDecoder.LookupString(5571)), localization.GetText(ResourceStringDecoder.LookupString(5539)), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    i = i.Replace(ResourceStringDecoder.LookupString(7037), ResourceStringDecoder.LookupString(7083));
                }
            }

            // Only the file name can change; the directory part is returned as it was.
            return d + System.IO.Path.DirectorySeparatorChar + i;
        }

        /// <summary>
        /// Sorts the received directories and removes duplicate paths.
        /// Scans all files in these directories and in a folder of the current model;
        /// names (without extension) of files with the wanted extension are added to the result list.
        /// </summary>
        /// <param name="templateDirs">List of directories which will be scanned</param>
        /// <returns>Returns the sorted file names without duplicates.</returns>
        private List<string> GetTemplateNames(List<string> templateDirs)
        {
            List<string> templates = new List<string>();
            List<string> templatePathes = new List<string>();

            // sorting directories and removing the same items
            templateDirs.Sort();
            // De-duplicates the sorted list by comparing each entry with the next. The last entry
            // has no next one, so sortchange = -i makes it compare with entry 0 instead, and the i
            // != i + sortchange test skips comparing entry 0 with itself. Trace: ["a","b","b"]
            // keeps index 0, removes index 1 and steps back, then compares the last "b" with "a"
            // and stops, giving ["a","b"].
            for (int i = 0; i < templateDirs.Count; ++i)
            {
                int sortchange = 1;

                if (i + sortchange == templateDirs.Count)
                {
                    sortchange = -i;
                }

                if ((templateDirs[i] == templateDirs[i + sortchange]) && (i != i + sortchange))
                {
                    templateDirs.RemoveAt(i);
                    // Steps back so the entry that moved into slot i is checked on the next pass.
                    i--;
                }
            }

            // A directory that can't be read throws; the empty catch skips it and the scan goes on
            // with the next one.
            foreach (string directory in templateDirs)
            {
                try
                {
                    templatePathes.AddRange(System.IO.Directory.GetFiles(directory));
                    foreach (string filename in templatePathes)
                    {
                        // The name is taken as the part after the last backslash, then split on
                        // '.'. A name counts only if it has exactly one dot and its upper-cased
                        // extension equals the looked-up string. "x.y.ext" splits into three parts
                        // and is skipped.
                        List<string> filenameParts = new List<string>(filename.Split('\\'));
                        if ((filenameParts.Count > 0) && (filenameParts[filenameParts.Count - 1] != ""))
                        {
                            List<string> extensionParts =
                                new List<string>(filenameParts[filenameParts.Count - 1].Split('.'));
                            if ((extensionParts.Count == 2) && (extensionParts[1].ToUpper() == ResourceStringDecoder.LookupString(5512)))
                            {
                                templates.Add(extensionParts[0]);
                            }
                        }
                    }
                    // Cleared so the next directory's files are not scanned again together with
                    // this one's.
                    templatePathes.Clear();
                }

                catch { }
            }

            // Also scans a folder under the current model's path, the looked-up suffix added to
            // ModelPath. If it is missing, nothing is added.
            try
            {
                templatePathes.AddRange(
                    System.IO.Directory.GetFiles(exportJob.model.GetInfo().ModelPath + ResourceStringDecoder.LookupString(5504)));

                foreach (string filename in templatePathes)
                {
                    List<string> filenameParts = new List<string>(filename.Split('\\'));
                    if ((filenameParts.Count > 0) && (filenameParts[filenameParts.Count - 1] != ""))
                    {
                        List<string> extensionParts =
                            new List<string>(filenameParts[filenameParts.Count - 1].Split('.'));
                        if ((extensionParts.Count == 2) && (extensionParts[1].ToUpper() == ResourceStringDecoder.LookupString(5512)))
                        {
                            templates.Add(extensionParts[0]);
                        }
                    }
                }
            }
            catch { }
			
            // sorting templates and removed the same items
            templates.Sort();
            // Same de-duplication as for the directories, so a name found in several folders is
            // listed once.
            for (int i = 0; i < templates.Count; ++i)
            {
                int sortchange = 1;

                if (i + sortchange == templates.Count)
                {
                    sortchange = -i;
                }

                if (templates[i] == templates[i + sortchange] && i != i + sortchange)
                {
                    templates.RemoveAt(i);
                    i--;
                }
            }

            return templates;
        }

        /// <summary>
        /// Returns user-defined field id.
        /// </summary>
        /// <param name="field">Field name.</param>
        /// <remarks>Used only for user-defined fields.</remarks>
        /// <returns>Returns user-defined field id.</returns>
        private int GetFieldIndex(string field)
        {
            // Walks every entry of ListItem.ListBoxAlblItems and keeps the index of the last one
            // equal to field. If nothing matches, 0 is returned, which is the same value a match
            // on the first entry gives.
            int result = 0;
            int index = 0;

            foreach (string data in ListItem.ListBoxAlblItems)
            {
                if (field.Equals(data))
                {
                    result = index;
                }
                ++index;
            }

            return result;
        }

        /// <summary>
        /// Returns the name of allItems[index] when index is at least 1 and below available.Count.
        /// Otherwise, or when that entry is not a ListItem, it returns an empty string, so index 0
        /// always yields "".
        /// </summary>
        private string GetPrevious(int index, ArrayList available)
        {
            string text = string.Empty;

            if (index > 0 && index < available.Count)
            {
                ListItem buf = allItems[index] as ListItem;
                if (buf != null)
                {
                    text = buf.name;
                }
            }
            return text;
        }

        /// <summary>
        /// Returns the eight criteria indexes in slot order. Position 0 is slot 1, which is how
        /// callers map list positions to slot numbers.
        /// </summary>
        private ArrayList GetAvailableItemsOrderIndex()
        {
            return new ArrayList
			{
				FirstCriteriumIndex,
                SecondCriteriumIndex,
                ThirdCriteriumIndex,
                FourthCriteriumIndex,
                FifthCriteriumIndex,
                SixthCriteriumIndex,
                SeventhCriteriumIndex,
                EightCriteriumIndex
            };
        }

        /// <summary>
        /// Returns the eight criteria items in the same slot order as GetAvailableItemsOrderIndex;
        /// a slot can hold null.
        /// </summary>
        private ArrayList GetAvailableItems()
        {
            return new ArrayList
			{
				FirstCriteriumItem,
                SecondCriteriumItem,
                ThirdCriteriumItem,
                FourthCriteriumItem,
                FifthCriteriumItem,
                SixthCriteriumItem,
                SeventhCriteriumItem,
                eighthCriteriumItem

            };
        }

        /// <summary>
        /// Generates selected items list.
        /// </summary>
        /// <returns>List of <c>selectedItem</c></returns>
        private List<ListItem> GetSelectedItems()
        {
            // This local list shadows the selectedItems field. Slots are visited in order 1 to 8,
            // and a slot is taken only when its criteria index is above 0.
            List<ListItem> selectedItems = new List<ListItem>();

            if (FirstCriteriumIndex > 0)
            {
                ListItem item = FirstCriteriumItem;
                // The sort direction comes from the slot's paired combo: SelectedIndex 0 means
                // ascending, any other index means descending.
                item.ascending = boltCombo.SelectedIndex == 0 ? true : false;
                selectedItems.Add(item);
            }

            if (SecondCriteriumIndex > 0)
            {
                ListItem item = SecondCriteriumItem;
                item.ascending = weldCombo.SelectedIndex == 0 ? true : false;
                selectedItems.Add(item);
            }

            if (ThirdCriteriumIndex > 0)
            {
                ListItem item = ThirdCriteriumItem;
                item.ascending = treatmentCombo.SelectedIndex == 0 ? true : false;
                selectedItems.Add(item);
            }

            if (FourthCriteriumIndex > 0)
            {
                ListItem item = FourthCriteriumItem;
                item.ascending = coatingCombo.SelectedIndex == 0 ? true : false;
                selectedItems.Add(item);
            }

            if (FifthCriteriumIndex > 0)
            {
                ListItem item = FifthCriteriumItem;
                item.ascending = finishCombo.SelectedIndex == 0 ? true : false;
                selectedItems.Add(item);
            }

            if (SixthCriteriumIndex > 0)
            {
                ListItem item = SixthCriteriumItem;
                item.ascending = gradeCombo.SelectedIndex == 0 ? true : false;
                selectedItems.Add(item);
            }

            if (SeventhCriteriumIndex > 0)
            {
                ListItem item = SeventhCriteriumItem;
                item.ascending = materialCombo.SelectedIndex == 0 ? true : false;
                selectedItems.Add(item);
            }
			
			if (EightCriteriumIndex > 0)
            {
                ListItem item = eighthCriteriumItem;
                item.ascending = profileCombo.SelectedIndex == 0 ? true : false;
                selectedItems.Add(item);
            }

            return selectedItems;
        }

        /// <summary>
        /// Adds a USER_DEFINED ListItem to items for each piece of text that ends in the looked-up
        /// separator, across the four user-defined boxes. None of the boxes is read when
        /// concreteMaterialBox is empty.
        /// </summary>
        private void GetUserDefinedFields(ref ArrayList items)
        {
            bool parseTheText = concreteMaterialBox.Text != string.Empty;
            
            int userDefinedFieldBoxesCount = 4;

            if (parseTheText)
            {
                string text = string.Empty;

                // i = 0, 1 and 2 pick the first three boxes; the default branch covers i = 3.
                for (int i = 0; i < userDefinedFieldBoxesCount; i++)
                {
                    switch (i)
                    {
                        case 0:
                            text = concreteMaterialBox.Text;
                            break;
                        case 1:
                            text = selectionBoxOne.Text;
                            break;
                        case 2:
                            text = selectionBoxThree.Text;
                            break;
                        default:
                            text = otherMaterialBox.Text;
                            break;
                    }
                    int formulaPositionIndex;

                    // For text shaped like aXbXc, with X the separator, a and b are added and c is
                    // not, since only text before a separator counts. The > 0 test also ends the
                    // loop when the separator is the first character, so text starting with X adds
                    // nothing.
                    while ((formulaPositionIndex = text.IndexOf(ResourceStringDecoder.LookupString(5524))) > 0)
                    {
                        items.Add(new ListItem(ListItem.ItemType.USER_DEFINED, text.Substring(0, formulaPositionIndex), this));
                        // Drops the piece just added plus the full separator length, then searches
                        // the rest again.
                        text = text.Substring(formulaPositionIndex + ResourceStringDecoder.LookupString(5524).Length);
                    }
                }
            }
        }

        /// <summary>
        /// Stores groupByFirstCheck's state. While it is checked, the sub-total and assemblies
        /// options can be used. Unchecking clears both options, stores false for them and disables
        /// them, so no stale true value is kept while they are greyed out.
        /// </summary>
        private void OnManualOptionCheckedChanged(object sender, EventArgs e)
        {
            SetAttributeValue(groupByFirstCheck, groupByFirstCheck.Checked);

            if (groupByFirstCheck.Checked)
            {
                showSubTotalsCheck.Enabled = true;
                considerAssembliesCheck.Enabled = true;
            }
            else
            {
                showSubTotalsCheck.Checked = false;
                considerAssembliesCheck.Checked = false;
                SetAttributeValue(showSubTotalsCheck, false);
                SetAttributeValue(considerAssembliesCheck, false);
                showSubTotalsCheck.Enabled = false;
                considerAssembliesCheck.Enabled = false;
            }
        }

        /// <summary>
        /// Enables or disables the option controls that belong to an item type; other types change
        /// nothing.
        /// </summary>
        private void SetGreyButtons(ListItem.ItemType type, bool prop)
        {

            switch (type)
            {
                case ListItem.ItemType.MATERIAL:
                    defaultMaterialCombo.Enabled = prop;
                    break;
                case ListItem.ItemType.ANGLES:
                    showAngleShapesCombo.Enabled = prop;
                    angleCutCombo.Enabled = prop;
                    break;
                case ListItem.ItemType.CROSS_SECTION_IMAGES:
                    exceptRectangleCombo.Enabled = prop;
                    break;
                case ListItem.ItemType.LENGTH_GROSS:
                case ListItem.ItemType.LENGTH_NETTO:
                    // Both length types share lengthNumeric. If either length type is still in the
                    // selected list, prop is forced to true, so removing one length item leaves
                    // the control enabled while the other is selected.
                    foreach (ListItem it in selectedItems)
                    {
                        if (it.type == ListItem.ItemType.LENGTH_GROSS || it.type == ListItem.ItemType.LENGTH_NETTO)
                        {
                            prop = true;
                            break;
                        }
                    }
                    lengthNumeric.Enabled = prop;
                    break;
                case ListItem.ItemType.SURFACE:
                    surfaceNumeric.Enabled = prop;
                    break;
                case ListItem.ItemType.WEIGHT:
                    weightNumeric.Enabled = prop;
                    break;
            }
        }

        /// <summary>
        /// Disables selected types in comboboxes.
        /// </summary>
        private void DisableSelectedItemFromOtherComboBoxOutput()
        {
            // Marks slots that repeat another slot's choice. All eight markers are hidden first,
            // then each ordered pair of different, non-null slots is compared. A marker is shown
            // on the second slot of a matching pair. Trace: if slots 2 and 5 hold the same type,
            // the pairs (2,5) and (5,2) show markers 2 and 5.
            ArrayList criteriumItems = GetAvailableItems();
            for (int index = 0; index < criteriumItems.Count; ++index)
            {
                // Slot numbers for SetPictureVisible start at 1, hence index + 1.
                SetPictureVisible(index + 1, false);
            }

            for (int index = 0; index < criteriumItems.Count; ++index)
            {
                for (int second = 0; second < criteriumItems.Count; ++second)
                {
                    if (criteriumItems[index] != null && criteriumItems[second] != null && index != second)
                    {
                        // A slot with an empty name never starts a match, though it can still be
                        // the second slot of one.
                        if ((criteriumItems[index] as ListItem).name != "")
                        {
                            // Two user-defined items are compared by name, since they share one
                            // type; any other pair is compared by type.
                            if ((criteriumItems[index] as ListItem).userDefined && (criteriumItems[second] as ListItem).userDefined)
                            {
                                if ((criteriumItems[index] as ListItem).name == (criteriumItems[second] as ListItem).name)
                                {
                                    SetPictureVisible(second + 1, true);
                                }
                            }
                            else if ((criteriumItems[index] as ListItem).type == (criteriumItems[second] as ListItem).type)
                            {
                                SetPictureVisible(second + 1, true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets up the form at startup. Without a live model connection it shows a stop message and
        /// ends the process with exit code -1 before any control is built. It then builds the
        /// controls, fills the criteria, registers the exit event and records the starting filter
        /// index and work plane.
        /// </summary>
        private void initGlobalVals()
        {
            model = new Model();

            exportFolder = string.Empty;

            bool flag = model.GetConnectionStatus();

            if (!flag)
            {
                System.Windows.Forms.MessageBox.Show(ResourceStringDecoder.LookupString(5093),
                                                     ResourceStringDecoder.LookupString(5034),
                                                     System.Windows.Forms.MessageBoxButtons.OK,
                                                     System.Windows.Forms.MessageBoxIcon.Stop);

                Environment.Exit(-1);
            }

            // InitializeComponent creates the controls, so it must come before InitializeForm and
            // every control access below.
            InitializeComponent();
            InitializeForm();

            // Selects the tabs from the second-to-last down to the first. Each of those tabs is
            // selected once, and the first tab ends up selected; the last tab is not selected in
            // this loop.
            for (int i = mainTabs.TabPages.Count - 2; i >= 0; i--)
            {
                mainTabs.SelectedIndex = i;
            }

            new pelnovel.UIHelp(this, helpProvider, saveLoadControl, ResourceStringDecoder.LookupString(5049));

            new pelnovel.UIPosition(this, true);

            LoadCriteriaOptions();

            // CloseForm runs when Tekla Structures exits. The registration is undone in
            // Form1_FormClosed.
            _TSEvents = new Tekla.Structures.Model.Events();
            _TSEvents.TeklaStructuresExit += new Tekla.Structures.Model.Events.TeklaStructuresExitDelegate(CloseForm);
            _TSEvents.Register();

            sortKeyTwo = headerComboBox.Text;
            sortKeyOne = sortKeyOneCombo.Text;

            // filterCombo is disabled only when both sort-key combos show the same looked-up text.
            if (sortKeyOneCombo.Text == ResourceStringDecoder.LookupString(5628))
            {
                if (headerComboBox.Text == ResourceStringDecoder.LookupString(5628))
                {
                    filterCombo.Enabled = false;
                }
            }

            lastFilterIndex = filterCombo.SelectedIndex;

            // Keeps the transformation plane that was current at startup in savePlane.
            savePlane = model.GetWorkPlaneHandler().GetCurrentTransformationPlane();
        }
        
		private void initTooltips()
        {
        }
        
		/// <summary>
        /// Inits generic item in a criterium combo box.
        /// </summary>
        /// <param name="cb"><c>ComboBox</c> for fill <c>DataSource</c>.</param>
        /// <param name="available"><c>ArrayList</c> of available items.</param>
        /// <param name="keepAllItems">If false, then the face area items are removed from <c>ArrayList</c> available.</param>
        private void InitGenericTypeItem(ComboBox cb, ArrayList available, 
            bool keepAllItems)
        {
            // A null combo is ignored.
            if (cb == null)
                return;

            // Each combo gets its own copy of the list, so no two combos share one ArrayList.
            if (keepAllItems)
            {
                cb.DataSource = new ArrayList(available);
                return;
            }

            ArrayList temp = new ArrayList(available);
            
            // When not keeping all items, FACE_AREA_NETTO and the three entries after it are
            // removed from a copy, and its position is stored in faceAreaNettoIndex. There must be
            // at least four entries from that position on. If FACE_AREA_NETTO is absent,
            // DataSource is not set at all.
            if (temp.Contains(ListItem.ItemType.FACE_AREA_NETTO))
            {
                faceAreaNettoIndex = temp.IndexOf(ListItem.ItemType.FACE_AREA_NETTO);
                temp.RemoveRange(faceAreaNettoIndex, 4);

                cb.DataSource = new ArrayList(temp);
            }
        }
        
		/// <summary>
        /// Fills the criterium combo boxes with the available items.
        /// </summary>
        /// <param name="available">ArrayList of available items.</param>
        private void InitListBoxArray(ArrayList available)
        {
            // The eight basic combos get the list without the four face-area entries; the eight
            // criterium slot combos get the full list.
            InitGenericTypeItem(basicFirstCombo, available, false);
            InitGenericTypeItem(basicSecondCombo, available, false);
            InitGenericTypeItem(basicThirdCombo, available, false);
            InitGenericTypeItem(basicFourthCombo, available, false);
            InitGenericTypeItem(basicFifthCombo, available, false);
            InitGenericTypeItem(basicSixthCombo, available, false);
            InitGenericTypeItem(basicSeventhCombo, available, false);
            InitGenericTypeItem(basicEighthCombo, available, false);
            InitGenericTypeItem(criteriumSlotOne, available, true);
            InitGenericTypeItem(criteriumSlotTwo, available, true);
            InitGenericTypeItem(criteriumSlotThree, available, true);
            InitGenericTypeItem(criteriumSlotFour, available, true);
            InitGenericTypeItem(criteriumSlotFive, available, true);
            InitGenericTypeItem(criteriumSlotSix, available, true);
            InitGenericTypeItem(criteriumSlotSeven, available, true);
            InitGenericTypeItem(criteriumSlotEight, available, true);
        }
        
		/// <summary>
		/// If any of the non-user-defined field boxes is empty, all of them are reset to their
		/// looked-up defaults, not only the empty ones. The four user-defined boxes are neither
		/// checked nor reset here.
		/// </summary>
		private void CheckTextBoxs()
        {
            if (amountBox.Text == "" ||
anglesBox.Text == "" ||
assemblyPosBox.Text == "" ||
crossSectionImagesBox.Text == "" ||
hasCutsBox.Text == "" ||
hasHolesBox.Text == "" ||
lengthFormatBox.Text == "" ||
dateBox.Text == "" ||
angleFormatBox.Text == "" ||
countFormatBox.Text == "" ||
projectBox.Text == "" ||
revisionBox.Text == "" ||
heightTextBox.Text == "" ||
lengthTextBox.Text == "" ||
lengthGrossBox.Text == "" ||
lengthGrossSumBox.Text == "" ||
lengthNettoSumBox.Text == "" ||
countTextBox.Text == "" ||
areaTextBox.Text == "" ||
faceAreaNettoBox.Text == "" ||
faceAreaNettoSumBox.Text == "" ||
notesTextBox.Text == "" ||
volumeSumBox.Text == "" ||
finishBox.Text == "" ||
nameBox.Text == "" ||
classAttributeBox.Text == "" ||
filterTextBox.Text == "" ||
authorBox.Text == "" ||
lengthTotalBox.Text == "" ||
quantityBox.Text == "" ||
viewFrontStartBox.Text == "" ||
lengthBox.Text == "" ||
profileBox.Text == "" ||
nameBox2.Text == "" ||
positionBox.Text == "" ||
ordinalBox.Text == ""
)
            {
                SetAttributeValue(countFormatBox, ResourceStringDecoder.LookupString(5521));
                SetAttributeValue(angleFormatBox, ResourceStringDecoder.LookupString(4710));
                SetAttributeValue(assemblyPosBox, ResourceStringDecoder.LookupString(4731));
                SetAttributeValue(amountBox, ResourceStringDecoder.LookupString(4720));
                SetAttributeValue(lengthFormatBox, ResourceStringDecoder.LookupString(4677));
                SetAttributeValue(lengthNettoSumBox, ResourceStringDecoder.LookupString(4698));
                SetAttributeValue(lengthGrossBox, ResourceStringDecoder.LookupString(4655));
                SetAttributeValue(lengthGrossSumBox, ResourceStringDecoder.LookupString(4644));
                SetAttributeValue(projectBox, ResourceStringDecoder.LookupString(4665));
                SetAttributeValue(heightTextBox, ResourceStringDecoder.LookupString(4622));
                SetAttributeValue(revisionBox, ResourceStringDecoder.LookupString(4611));
                SetAttributeValue(lengthTextBox, ResourceStringDecoder.LookupString(4632));
                SetAttributeValue(dateBox, ResourceStringDecoder.LookupString(4845));
                SetAttributeValue(finishBox, ResourceStringDecoder.LookupString(4834));
                SetAttributeValue(crossSectionImagesBox, ResourceStringDecoder.LookupString(4855));
                SetAttributeValue(hasHolesBox, ResourceStringDecoder.LookupString(4812));
                SetAttributeValue(hasCutsBox, ResourceStringDecoder.LookupString(4801));
                SetAttributeValue(faceAreaNettoBox, ResourceStringDecoder.LookupString(4822));
                SetAttributeValue(faceAreaNettoSumBox, ResourceStringDecoder.LookupString(4779));
                SetAttributeValue(countTextBox, ResourceStringDecoder.LookupString(4768));
                SetAttributeValue(areaTextBox, ResourceStringDecoder.LookupString(4789));
                SetAttributeValue(notesTextBox, ResourceStringDecoder.LookupString(4746));
                SetAttributeValue(volumeSumBox, ResourceStringDecoder.LookupString(4767));
                SetAttributeValue(nameBox, ResourceStringDecoder.LookupString(4756));
                SetAttributeValue(classAttributeBox, ResourceStringDecoder.LookupString(4969));
                SetAttributeValue(filterTextBox, ResourceStringDecoder.LookupString(4990));
                SetAttributeValue(anglesBox, ResourceStringDecoder.LookupString(4979));
                SetAttributeValue(authorBox, ResourceStringDecoder.LookupString(4936));
                SetAttributeValue(lengthTotalBox, ResourceStringDecoder.LookupString(4957));
                SetAttributeValue(quantityBox, ResourceStringDecoder.LookupString(4946));
                SetAttributeValue(viewFrontStartBox, ResourceStringDecoder.LookupString(4903));
                SetAttributeValue(lengthBox, ResourceStringDecoder.LookupString(4924));
                SetAttributeValue(profileBox, ResourceStringDecoder.LookupString(4913));
                SetAttributeValue(nameBox2, ResourceStringDecoder.LookupString(4870));
                SetAttributeValue(positionBox, ResourceStringDecoder.LookupString(4891));
                SetAttributeValue(ordinalBox, ResourceStringDecoder.LookupString(4880));
            }
        }
		
        /// <summary>
        /// Print runs the same move as MoveToSelected, with the same sender and arguments.
        /// </summary>
        private void Print(object sender, EventArgs e)
        {
            MoveToSelected(sender, e);
        }

        #endregion
    }
}
