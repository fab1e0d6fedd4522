/*
 * Keeps the form's item lists in step with its settings text boxes. RebuildItemLists builds one
 * ListItem per text box and fills empty view boxes with defaults. It then splits the items between
 * the available and selected list boxes and copies them into allItems, which feeds the eight
 * criterion combos. The move and remove handlers edit selectedItems and selectedListBox together
 * by index, so both must hold the same items in the same order. Other helpers load template names
 * into two combos, copy catalog materials into text boxes, split text into words and close the
 * Excel export.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Tekla.Structures;
using Tekla.Structures.Dialog;
using Workbook = Microsoft.Office.Interop.Excel.Workbook;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;
using _Workbook = Microsoft.Office.Interop.Excel._Workbook;

namespace BranoTec {
    public partial class Form1 : ApplicationFormBase {

        #region Utilities

        /// <summary>
        /// For each of the eight VIEW_* item types, fills the paired text box with a looked-up
        /// default when it is empty. It then replaces the list entry at the same index with a new
        /// ListItem built from that text. Entries of any other type, and view entries whose box
        /// already has text, are left as they are. Each case must use the same text box that
        /// RebuildItemLists pairs with that type, or the default would land in a different box from
        /// the one the item was read from.
        /// </summary>
        private void FillViewDefaults(ref System.Collections.ArrayList arrList) {
            for (var i = 0; i < arrList.Count; i++) {
                var item = (ListItem)arrList[i];

                //LIST ITEM
                ListItem newItem;

                switch (item.type) {
                    // A new item replaces the old one instead of being edited, because the old one
                    // was built from the empty text.
                    case ListItem.ItemType.VIEW_TOP_START: {
                            var curControl = lengthTotalBox;
                            //Check if control is empty 
                            if (string.IsNullOrEmpty(curControl.Text)) {
                                //Write to control text
                                curControl.Text = ResourceStringDecoder.LookupString(4957);
                                //Create new item
                                newItem = new ListItem(item.type, curControl.Text, this);
                                //Set new item
                                arrList[i] = newItem;
                            }
                        }
                        break;
                    case ListItem.ItemType.VIEW_TOP_END: {
                            var curControl = quantityBox;
                            //Check if control is empty 
                            if (string.IsNullOrEmpty(curControl.Text)) {
                                //Write to control text
                                curControl.Text = ResourceStringDecoder.LookupString(4946);
                                //Create new item
                                newItem = new ListItem(item.type, curControl.Text, this);
                                //Set new item
                                arrList[i] = newItem;
                            }
                        }
                        break;
                    case ListItem.ItemType.VIEW_FRONT_START: {
                            var curControl = viewFrontStartBox;
                            //Check if control is empty 
                            if (string.IsNullOrEmpty(curControl.Text)) {
                                //Write to control text
                                curControl.Text = ResourceStringDecoder.LookupString(4903);
                                //Create new item
                                newItem = new ListItem(item.type, curControl.Text, this);
                                //Set new item
                                arrList[i] = newItem;
                            }
                        }
                        break;
                    case ListItem.ItemType.VIEW_FRONT_END: {
                            var curControl = lengthBox;
                            //Check if control is empty 
                            if (string.IsNullOrEmpty(curControl.Text)) {
                                //Write to control text
                                curControl.Text = ResourceStringDecoder.LookupString(4924);
                                //Create new item
                                newItem = new ListItem(item.type, curControl.Text, this);
                                //Set new item
                                arrList[i] = newItem;
                            }
                        }
                        break;
                    case ListItem.ItemType.VIEW_BOTTOM_START: {
                            var curControl = profileBox;
                            //Check if control is empty 
                            if (string.IsNullOrEmpty(curControl.Text)) {
                                //Write to control text
                                curControl.Text = ResourceStringDecoder.LookupString(4913);
                                //Create new item
                                newItem = new ListItem(item.type, curControl.Text, this);
                                //Set new item
                                arrList[i] = newItem;
                            }
                        }
                        break;
                    case ListItem.ItemType.VIEW_BOTTOM_END: {
                            var curControl = nameBox2;
                            //Check if control is empty 
                            if (string.IsNullOrEmpty(curControl.Text)) {
                                //Write to control text
                                curControl.Text = ResourceStringDecoder.LookupString(4870);
                                //Create new item
                                newItem = new ListItem(item.type, curControl.Text, this);
                                //Set new item
                                arrList[i] = newItem;
                            }
                        }
                        break;
                    case ListItem.ItemType.VIEW_BACK_START: {
                            var curControl = positionBox;
                            //Check if control is empty 
                            if (string.IsNullOrEmpty(curControl.Text)) {
                                //Write to control text
                                curControl.Text = ResourceStringDecoder.LookupString(4891);
                                //Create new item
                                newItem = new ListItem(item.type, curControl.Text, this);
                                //Set new item
                                arrList[i] = newItem;
                            }
                        }
                        break;
                    case ListItem.ItemType.VIEW_BACK_END: {
                            var curControl = ordinalBox;
                            //Check if control is empty 
                            if (string.IsNullOrEmpty(curControl.Text)) {
                                //Write to control text
                                curControl.Text = ResourceStringDecoder.LookupString(4880);
                                //Create new item
                                newItem = new ListItem(item.type, curControl.Text, this);
                                //Set new item
                                arrList[i] = newItem;
                            }
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Rebuilds both list boxes and allItems from the current text box values, then restores
        /// the eight criterion selections from saved attribute values. Returns false if building
        /// the item list throws. In that case the list boxes stay empty, because they are cleared
        /// before the try block, and availableItems, selectedItems and allItems keep their previous
        /// contents.
        /// </summary>
        private bool RebuildItemLists() {
            var tmp = new System.Collections.ArrayList();

            availableListBox.Items.Clear();
            selectedListBox.Items.Clear();

            try {
                // Each item takes the current text of one text box, and the order of these Add
                // calls becomes the order of tmp and so of allItems. The four FACE_AREA entries
                // must stay next to each other in this order, because RemoveFaceAreaGroup removes
                // four entries starting at FACE_AREA_NETTO.
                tmp.Add(new ListItem(ListItem.ItemType.AMOUNT, amountBox.Text, this));
                tmp.Add(new ListItem(ListItem.ItemType.ASS_POS, assemblyPosBox.Text, this));
                tmp.Add(new ListItem(ListItem.ItemType.CROSS_SECTION_IMAGES, crossSectionImagesBox.Text, this));
                tmp.Add(new ListItem(ListItem.ItemType.HAS_CUTS, hasCutsBox.Text, this));
                tmp.Add(new ListItem(ListItem.ItemType.HAS_HOLES, hasHolesBox.Text, this));
                tmp.Add(new ListItem(ListItem.ItemType.LENGTH_NETTO, lengthFormatBox.Text, this));
                tmp.Add(new ListItem(ListItem.ItemType.LENGTH_NETTO_SUM, lengthNettoSumBox.Text, this));
                tmp.Add(new ListItem(ListItem.ItemType.LENGTH_GROSS, lengthGrossBox.Text, this));
                tmp.Add(new ListItem(ListItem.ItemType.LENGTH_GROSS_SUM, lengthGrossSumBox.Text, this));
                tmp.Add(new ListItem(ListItem.ItemType.MATERIAL, dateBox.Text, this));
                tmp.Add(new ListItem(ListItem.ItemType.FINISH, finishBox.Text, this));
                tmp.Add(new ListItem(ListItem.ItemType.PART_POS, angleFormatBox.Text, this));
                tmp.Add(new ListItem(ListItem.ItemType.PROFILE, countFormatBox.Text, this));
                tmp.Add(new ListItem(ListItem.ItemType.FACE_AREA_NETTO, faceAreaNettoBox.Text, this));
                tmp.Add(new ListItem(ListItem.ItemType.FACE_AREA_NETTO_SUM, faceAreaNettoSumBox.Text, this));
                tmp.Add(new ListItem(ListItem.ItemType.FACE_AREA_GROSS, countTextBox.Text, this));
                tmp.Add(new ListItem(ListItem.ItemType.FACE_AREA_GROSS_SUM, areaTextBox.Text, this));
                tmp.Add(new ListItem(ListItem.ItemType.SURFACE, projectBox.Text, this));
                tmp.Add(new ListItem(ListItem.ItemType.SURFACE_SUM, heightTextBox.Text, this));
                tmp.Add(new ListItem(ListItem.ItemType.VOLUME, notesTextBox.Text, this));
                tmp.Add(new ListItem(ListItem.ItemType.VOLUME_SUM, volumeSumBox.Text, this));
                tmp.Add(new ListItem(ListItem.ItemType.WEIGHT, revisionBox.Text, this));
                tmp.Add(new ListItem(ListItem.ItemType.WEIGHT_SUM, lengthTextBox.Text, this));
                tmp.Add(new ListItem(ListItem.ItemType.NAME, nameBox.Text, this));
                tmp.Add(new ListItem(ListItem.ItemType.CLASS_ATTR, classAttributeBox.Text, this));
                tmp.Add(new ListItem(ListItem.ItemType.ANGLES, anglesBox.Text, this));
                tmp.Add(new ListItem(ListItem.ItemType.PART_PHASE, authorBox.Text, this));
                tmp.Add(new ListItem(ListItem.ItemType.VIEW_TOP_START, lengthTotalBox.Text, this));
                tmp.Add(new ListItem(ListItem.ItemType.VIEW_TOP_END, quantityBox.Text, this));
                tmp.Add(new ListItem(ListItem.ItemType.VIEW_FRONT_START, viewFrontStartBox.Text, this));
                tmp.Add(new ListItem(ListItem.ItemType.VIEW_FRONT_END, lengthBox.Text, this));
                tmp.Add(new ListItem(ListItem.ItemType.VIEW_BOTTOM_START, profileBox.Text, this));
                tmp.Add(new ListItem(ListItem.ItemType.VIEW_BOTTOM_END, nameBox2.Text, this));
                tmp.Add(new ListItem(ListItem.ItemType.VIEW_BACK_START, positionBox.Text, this));
                tmp.Add(new ListItem(ListItem.ItemType.VIEW_BACK_END, ordinalBox.Text, this));
                // Runs before the user-defined item is added, so only the built-in view items can
                // receive defaults.
                FillViewDefaults(ref tmp);
                var userDefinedText = localization.GetText(ResourceStringDecoder.LookupString(5043));
                // Added after FillViewDefaults so the view defaults never touch it, and tmp.Count
                // is the index it takes in the list. GetUserDefinedFields runs last so the saved state
                // is applied to the complete list.
                tmp.Add(new ListItem(ListItem.ItemType.USER_DEFINED, userDefinedText, userDefinedText, tmp.Count, 0, false, true));
                GetUserDefinedFields(ref tmp);
            } catch (Exception) {
                return false;
            }

            //SORT ITEMS
            var sortedSelected = new List<ListItem>();
            // Fresh lists are created here, so any reference to the old availableItems or
            // selectedItems no longer sees changes.
            availableItems = new System.Collections.ArrayList();
            selectedItems = new System.Collections.ArrayList();
            // Items flagged as selected are sorted with ListItemComparer before display. Available
            // items keep the order in which they were added to tmp.
            foreach (ListItem item in tmp) {
                if (item.selected)
                    sortedSelected.Add(item);
                else
                    availableItems.Add(item);
            }
            var comparer = new ListItemComparer();
            sortedSelected.Sort(comparer);

            foreach (ListItem item in availableItems) {
                // A failure while adding one available item or updating its buttons is ignored, so
                // the rest of the list is still filled.
                try {
                    availableListBox.Items.Add(item); 
                    SetGreyButtons(item.type, false); 
                } catch { }
            }

            // The selected items are added to the list box and to selectedItems in the same order,
            // which keeps the index pairing that MoveItemUp, MoveItemDown and RemoveSelectedItem
            // rely on.
            foreach (var item in sortedSelected) {
                selectedListBox.Items.Add(item);
                selectedItems.Add(item);
                SetGreyButtons(item.type, true);
            }

            //CREATE ITEMS COMBO BOXES

            //make copy form tmp to allItems
            allItems = new System.Collections.ArrayList();
            // Fills allItems with new ListItem objects made by the copy constructor, not with the
            // objects shown in the list boxes.
            foreach (var item in tmp) {
                var LI = new ListItem((ListItem)item);
                allItems.Add(LI);
            }

            //delete cross section images from combo box
            allItems.Remove(ListItem.ItemType.CROSS_SECTION_IMAGES);
            // The user-defined entry is also kept out of the criterion lists.
            allItems.Remove(ListItem.ItemType.USER_DEFINED);

            // Inserted at index 0, so index 0 in every criterion combo is this default entry.
            // UpdateCriteriaIndexes resets a combo to 0 when the item it pointed to is removed.
            var defaultItem = new ListItem(ListItem.ItemType.DEFAULT_SORT_ITEM, "", "", 0, 0, false, false);
            allItems.Insert(0, defaultItem);
            InitListBoxArray(allItems);

            // Runs after InitListBoxArray so the saved indexes are applied to combos that already
            // hold the new item list.
            FirstCriterium.SelectedIndex = GetAttributeValue<int>(FirstCriterium);
            SecondCriterium.SelectedIndex = GetAttributeValue<int>(SecondCriterium);
            ThirdCriterium.SelectedIndex = GetAttributeValue<int>(ThirdCriterium);
            FourthCriterium.SelectedIndex = GetAttributeValue<int>(FourthCriterium);
            FifthCriterium.SelectedIndex = GetAttributeValue<int>(FifthCriterium);
            SixthCriterium.SelectedIndex = GetAttributeValue<int>(SixthCriterium);
            SeventhCriterium.SelectedIndex = GetAttributeValue<int>(SeventhCriterium);
            EighthCriterium.SelectedIndex = GetAttributeValue<int>(EighthCriterium);
            return true;
        }

        /// <summary>
        /// Builds the list of folders to search for templates, then fills headerComboBox and
        /// sortKeyOneCombo with the template names found and clears the combo selections. The
        /// folder list starts with the model path joined to a looked-up suffix. It then holds every
        /// part of each of three advanced options, split on semicolons, in that order.
        /// </summary>
        private void LoadCriteriaOptions() {
            var UDAarrayURLs = new List<string>();

            var advancedWorkDirectory = string.Empty;
            var dotNetWorkDirectory = string.Empty;
            var explodeWorkDirectory = string.Empty;
            TeklaStructuresSettings.GetAdvancedOption(ResourceStringDecoder.LookupString(4993), ref advancedWorkDirectory);
            TeklaStructuresSettings.GetAdvancedOption(ResourceStringDecoder.LookupString(5014), ref dotNetWorkDirectory);
            TeklaStructuresSettings.GetAdvancedOption(ResourceStringDecoder.LookupString(4206), ref explodeWorkDirectory);
            // The model folder entry is added first, so it comes before the folders taken from the
            // advanced options.
            UDAarrayURLs.Add(model.GetInfo().ModelPath + ResourceStringDecoder.LookupString(5504));
            UDAarrayURLs.AddRange(advancedWorkDirectory.Split(';'));
            UDAarrayURLs.AddRange(dotNetWorkDirectory.Split(';'));
            UDAarrayURLs.AddRange(explodeWorkDirectory.Split(';'));
            headerComboBox.Items.Clear();
            // GetTemplateNames is called once per combo so each combo is filled from its own result.
            headerComboBox.Items.AddRange(GetTemplateNames(UDAarrayURLs).ToArray());
            sortKeyOneCombo.Items.Clear();
            sortKeyOneCombo.Items.AddRange(GetTemplateNames(UDAarrayURLs).ToArray());
            ClearComboSelections();
        }

        private void ResetDisplayState() { BindComboDataSources(); }

        /// <summary>
        /// Rebinds the combo data sources, and when at least one criterion index is 0 or more,
        /// refills the combos from GetAvailableItems afterwards. Returns at once if allItems has
        /// not yet been built by RebuildItemLists.
        /// </summary>
        private void ApplySelection() {
            if (allItems == null)
                return;

            System.Collections.ArrayList list = null;
            var hasCriteria = false;
            if (FirstCriteriumIndex >= 0 || SecondCriteriumIndex >= 0 || ThirdCriteriumIndex >= 0 || FourthCriteriumIndex >= 0 || FifthCriteriumIndex >= 0 || SixthCriteriumIndex >= 0 || SeventhCriteriumIndex >= 0 || EightCriteriumIndex >= 0) {
                // The item list is read before BindComboDataSources runs and is only applied after
                // it, so the rebind cannot replace what SetComboItems sets.
                list = GetAvailableItems();
                hasCriteria = true;
            }
            BindComboDataSources();
            if (hasCriteria && list != null)
                SetComboItems(list);
        }

        /// <summary>
        /// Copies the catalog's selected material into its text box and stores the text as that
        /// box's attribute value. The two sibling handlers below do the same for their own catalog
        /// and box.
        /// </summary>
        private void OnThirdMaterialChanged(object sender, System.EventArgs e) {
            defaultMaterialOneBox.Text = thirdMaterialCatalog.SelectedMaterial;
            base.SetAttributeValue(defaultMaterialOneBox, defaultMaterialOneBox.Text);
        }

        private void OnSecondMaterialChanged(object sender, System.EventArgs e) {
            defaultMaterialTwoBox.Text = concreteCatalog.SelectedMaterial;
            base.SetAttributeValue(defaultMaterialTwoBox, defaultMaterialTwoBox.Text);
        }

        private void OnFirstMaterialChanged(object sender, System.EventArgs e) {
            defaultMaterialThreeBox.Text = firstMaterialCatalog.SelectedMaterial;
            base.SetAttributeValue(defaultMaterialThreeBox, defaultMaterialThreeBox.Text);
        }

        /// <summary>
        /// Swaps the selected entry with the one below it, in both selectedItems and
        /// selectedListBox, and moves the selection down with it. Does nothing when the list has
        /// fewer than two entries, nothing is selected, or the selected entry is already last. For
        /// example, with three entries and index 2 selected, 2 is not less than the last index 2,
        /// so the method returns.
        /// </summary>
        private void MoveItemDown(object sender, System.EventArgs e) {
            int num = selectedListBox.Items.Count;
            if (num <= 1)
                return;
            int num2 = selectedListBox.SelectedItems.Count;
            if (num2 <= 0)
                return;
            int selectedIndex = selectedListBox.SelectedIndex;
            int num3 = selectedListBox.Items.Count - 1;
            if (selectedIndex >= num3)
                return;

            ListItem item = (ListItem)selectedItems[selectedListBox.SelectedIndex];
            ListItem item2 = (ListItem)selectedItems[selectedListBox.SelectedIndex + 1];
            SwapItems(ref item2, ref item);
            selectedItems[selectedListBox.SelectedIndex + 1] = item;
            selectedItems[selectedListBox.SelectedIndex] = item2;
            // The list box entries are swapped by hand, separately from selectedItems, so that
            // both collections keep the same order.
            object value = selectedListBox.Items[selectedListBox.SelectedIndex];
            selectedListBox.Items[selectedListBox.SelectedIndex] = selectedListBox.Items[selectedListBox.SelectedIndex + 1];
            selectedListBox.Items[selectedListBox.SelectedIndex + 1] = value;
            selectedListBox.Refresh();
            // Moves the selection down one place so it stays on the entry that was moved.
            selectedListBox.SelectedIndex++;
        }
        /// <summary>
        /// Mirror of MoveItemDown. Swaps the selected entry with the one above it and moves the
        /// selection up one place. Returns early when there are fewer than two entries, nothing is
        /// selected, or index 0 is selected.
        /// </summary>
        private void MoveItemUp(object sender, System.EventArgs e) {
            int num = selectedListBox.Items.Count;
            if (num <= 1)
                return;
            int num2 = selectedListBox.SelectedItems.Count;
            if (num2 <= 0)
                return;
            int selectedIndex = selectedListBox.SelectedIndex;
            int num3 = 0;
            if (selectedIndex <= num3)
                return;

            ListItem item = (ListItem)selectedItems[selectedListBox.SelectedIndex];
            ListItem item2 = (ListItem)selectedItems[selectedListBox.SelectedIndex - 1];
            SwapItems(ref item, ref item2);
            selectedItems[selectedListBox.SelectedIndex - 1] = item;
            selectedItems[selectedListBox.SelectedIndex] = item2;
            object value = selectedListBox.Items[selectedListBox.SelectedIndex];
            selectedListBox.Items[selectedListBox.SelectedIndex] = selectedListBox.Items[selectedListBox.SelectedIndex - 1];
            selectedListBox.Items[selectedListBox.SelectedIndex - 1] = value;
            selectedListBox.Refresh();
            selectedListBox.SelectedIndex--;
        }

        /// <summary>
        /// Splits the text box contents into words, treating any run of whitespace characters as
        /// one separator. No empty words are produced. For example, " a  b\tc " gives "a", "b" and
        /// "c", and text with no non-whitespace characters gives an empty list.
        /// </summary>
        private List<string> SplitWords(TextBox textbox) {
            var result = new List<string>();
            var tekst = textbox.Text;
            var currentWord = "";

            foreach (var character in tekst) {
                if (char.IsWhiteSpace(character)) {
                    if (currentWord.Length > 0) {
                        result.Add(currentWord);
                        currentWord = "";
                    }
                }
                else
                    currentWord += character.ToString();
            }
            // Adds the last word when the text does not end in whitespace.
            if (currentWord.Length > 0)
                result.Add(currentWord);
            return result;
        }
        /// <summary>
        /// Shuts down the Excel export. It releases the worksheet, closes the workbook without
        /// saving, quits and releases the application, restores the thread culture saved in Oldci,
        /// and deletes a file under the model folder. Every exception is swallowed, so a failure at
        /// any step silently skips all the steps after it.
        /// </summary>
        private void CloseExcel() {
            try {
                // Switches the thread to a looked-up culture for the COM calls that follow. The
                // culture saved in Oldci is put back further down.
                System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo(ResourceStringDecoder.LookupString(6149));

                if (excelExporter.xlWorkSheet != null) {
                    Worksheet ws = excelExporter.xlWorkSheet;
                    ReportEngine.ReleaseCom(ws);
                }

                // Objects are released from the worksheet up to the workbook and then the
                // application, so each parent is released after the objects taken from it.
                Workbook xlBook = excelExporter.xlWorkBook;
                if (xlBook != null) {
                    ((_Workbook)excelExporter.xlWorkBook).Close(false, Type.Missing, Type.Missing);
                    ReportEngine.ReleaseCom(excelExporter.xlWorkBook);
                }
                if (excelExporter.xlApp != null) {
                    excelExporter.xlApp.Quit();
                    ReportEngine.ReleaseCom(excelExporter.xlApp);
                }

                if (excelExporter != null) {
                    System.Threading.Thread.CurrentThread.CurrentCulture = excelExporter.Oldci;
                }
                // FileInfo.Delete does nothing when the file does not exist, so a missing file
                // does not cause an exception here.
                var fileReport = new FileInfo(exportJob.model.GetInfo().ModelPath + ResourceStringDecoder.LookupString(4196));
                fileReport.Delete();
            } catch (Exception) {
            }

        }

        /// <summary>
        /// Removes the selected entry from the selected list. A user-defined entry is discarded:
        /// its value is cut from the storage text boxes and the criterion combo indexes are shifted
        /// past it. A built-in entry is marked unselected and returned to the available list.
        /// Afterwards the selection stays at the same index, or moves to the new last entry. For
        /// example, removing index 2 of three entries leaves two, so index 1 is selected.
        /// </summary>
        private void RemoveSelectedItem(object sender, System.EventArgs e) {
            int num = selectedListBox.Items.Count;
            if (num == 0)
                return;
            int num2 = selectedListBox.SelectedItems.Count;
            if (num2 <= 0)
                return;

            int selectedIndex = selectedListBox.SelectedIndex;
            ListItem item = (ListItem)selectedItems[selectedIndex];
            if (item.userDefined) {
                selectedListBox.Items.RemoveAt(selectedIndex);
                selectedItems.RemoveAt(selectedIndex);
                RemoveItemValue(item);
                UpdateCriteriaIndexes(item);
            }
            else {
                item.selected = false;
                ShowItemValues(item);
                // The available list is re-sorted with ListItem's own ordering, and its list box
                // is rebuilt from scratch to show that order.
                availableItems.Add(item);
                availableItems.Sort();
                selectedItems.RemoveAt(selectedIndex);
                selectedListBox.Items.RemoveAt(selectedIndex);
                availableListBox.Items.Clear();
                foreach (ListItem li in availableItems) {
                    availableListBox.Items.Add(li);
                }
                var isRemovedCompletely = true;
                // More than one ANGLES entry can be selected, so the buttons for that type are
                // only re-enabled when no ANGLES entry is left in the selected list.
                if (item.type == ListItem.ItemType.ANGLES) {
                    for (int i = 0; i < selectedListBox.Items.Count; i++) {
                        if (((ListItem)selectedItems[i]).type == ListItem.ItemType.ANGLES) { isRemovedCompletely = false; }
                    }
                }

                if (isRemovedCompletely)
                    SetGreyButtons(item.type, false);
            }

            if (selectedListBox.Items.Count <= 0)
                return;
            if (selectedIndex < 0)
                selectedListBox.SelectedIndex = 0;
            else if (selectedIndex < selectedListBox.Items.Count)
                selectedListBox.SelectedIndex = selectedIndex;
            else
                selectedListBox.SelectedIndex = selectedListBox.Items.Count - 1;
        }

        /// <summary>
        /// Cuts the item's combined value string out of the first of four text boxes that contains
        /// it, then stores that box's new text as its attribute value. Only the first occurrence in
        /// that one box is removed, and the later boxes are not checked once a match is found.
        /// </summary>
        private void RemoveItemValue(ListItem item) {
            var allValues = item.GetAllValues();
            string str = allValues;

            if (concreteMaterialBox.Text.IndexOf(str) >= 0) {
                concreteMaterialBox
                    .Text = concreteMaterialBox
                                .Text.Remove(
                                    concreteMaterialBox.Text.IndexOf(str), str.Length);
                base.SetAttributeValue(concreteMaterialBox, concreteMaterialBox.Text);
                return;
            }
            if (selectionBoxOne.Text.IndexOf(str) >= 0) {
                selectionBoxOne.Text = selectionBoxOne.Text.Remove(selectionBoxOne.Text.IndexOf(str), str.Length);
                base.SetAttributeValue(selectionBoxOne, selectionBoxOne.Text);
                return;
            }
            if (selectionBoxThree.Text.IndexOf(str) >= 0) {
                selectionBoxThree.Text = selectionBoxThree.Text.Remove(selectionBoxThree.Text.IndexOf(str), str.Length);
                base.SetAttributeValue(selectionBoxThree, selectionBoxThree.Text);
                return;
            }
            if (otherMaterialBox.Text.IndexOf(str) >= 0) {
                otherMaterialBox.Text = otherMaterialBox.Text.Remove(otherMaterialBox.Text.IndexOf(str), str.Length);
                base.SetAttributeValue(otherMaterialBox, otherMaterialBox.Text);
            }
        }

        /// <summary>
        /// When the list holds FACE_AREA_NETTO, stores its position in faceAreaNettoIndex and
        /// removes four entries starting there. Given the order built in RebuildItemLists, those
        /// four are FACE_AREA_NETTO, FACE_AREA_NETTO_SUM, FACE_AREA_GROSS and FACE_AREA_GROSS_SUM.
        /// </summary>
        private void RemoveFaceAreaGroup(ref System.Collections.ArrayList arrList) {
            if (arrList.Contains(ListItem.ItemType.FACE_AREA_NETTO)) {
                faceAreaNettoIndex = arrList.IndexOf(ListItem.ItemType.FACE_AREA_NETTO);
                arrList.RemoveRange(faceAreaNettoIndex, 4);
            }
        }

        /// <summary>
        /// Removes the item from allItems and keeps every criterion combo pointing at the same
        /// entry it pointed at before. The basic combos are indexed against allItems without the
        /// four face-area entries, and the slot combos against the full allItems. Both positions of
        /// the item and the current selections are captured before the removal and rebind change
        /// them.
        /// </summary>
        private void UpdateCriteriaIndexes(ListItem item) {
            var fullList = new System.Collections.ArrayList(allItems);
            var reducedList = new System.Collections.ArrayList(allItems);
            RemoveFaceAreaGroup(ref reducedList);
            int reducedIndex = reducedList.IndexOf(item);
            int fullIndex = fullList.IndexOf(item);

            var basicCombos = new[] { basicFirstCombo, basicSecondCombo, basicThirdCombo, basicFourthCombo, basicFifthCombo, basicSixthCombo, basicSeventhCombo, basicEighthCombo };
            var slotCombos = new[] { criteriumSlotOne, criteriumSlotTwo, criteriumSlotThree, criteriumSlotFour, criteriumSlotFive, criteriumSlotSix, criteriumSlotSeven, criteriumSlotEight };
            var basicIndexes = basicCombos.Select(combo => combo.SelectedIndex).ToArray();
            var slotIndexes = slotCombos.Select(combo => combo.SelectedIndex).ToArray();

            allItems.Remove(item);
            ResetDisplayState();

            //Shift every saved index past the removed item
            for (int i = 0; i < basicCombos.Length; i++) {
                int oldIndex = basicIndexes[i];
                // A combo that pointed at the removed item falls back to 0, the default entry.
                // Later indexes move down one and earlier ones stay. For example, with
                // reducedIndex 5, index 7 becomes 6, index 5 becomes 0 and index 3 stays 3.
                int newIndex = oldIndex == reducedIndex ? 0 : (oldIndex > reducedIndex ? oldIndex - 1 : oldIndex);
                basicCombos[i].SelectedIndex = newIndex;
                base.SetAttributeValue(basicCombos[i], newIndex);
            }
            for (int i = 0; i < slotCombos.Length; i++) {
                int oldIndex = slotIndexes[i];
                // Uses the same rule as above, but against the full list position, because the
                // slot combos list every entry in allItems.
                int newIndex = oldIndex == fullIndex ? 0 : (oldIndex > fullIndex ? oldIndex - 1 : oldIndex);
                slotCombos[i].SelectedIndex = newIndex;
                base.SetAttributeValue(slotCombos[i], newIndex);
            }
        }


        #endregion


        private void OnRemoveClick(object sender, System.EventArgs e) { RemoveSelectedItem(sender, e); }
        /// <summary>
        /// Reloads the settings while the form is in its loading state. The item lists are rebuilt
        /// only after the loading state is cleared, and the result of RebuildItemLists is ignored.
        /// </summary>
        private void OnRefreshClick2(object sender, System.EventArgs e) {
            SetLoadingState(true);
            ReloadSettings();
            SetLoadingState(false);
            RebuildItemLists();
        }
        private void HandleNoOp(object sender, System.EventArgs e) { }
    }
}
