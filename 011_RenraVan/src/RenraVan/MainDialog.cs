/*
 * Edits two delimited strings of part codes and keeps each one's textbox, list box of display
 * names and cached field in step. Type 1 is the prefix (partTranGroupNumBox, longItemsBox,
 * prefixItems) and type 2 the suffix (partLongGroupNumBox, gridItemsBox, suffixItems). Event
 * handlers pass the user's list or combo choice to helpers. These split the textbox on the form's
 * separator, change one part by index, join with the first separator and call SaveTextToSettings,
 * which writes the attribute and refreshes the cache. List positions and part positions must stay
 * aligned, so every add, move, edit and removal touches both. Length and Size parts may carry
 * three dot-separated format fields, each bound to one of three combo boxes per side.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Tekla.Structures.Dialog;

using pelnovel;

namespace RenraVan
{
    public partial class MainDialog : ApplicationFormBase
    {
        #region Functions
        /// <summary>
        /// Removes the part at the given index from the textbox. If the removed part is a length or size, the advanced options are hidden.
        /// </summary>
        /// <param name="Box">The target TextBox</param>
        /// <param name="partIndex">The part index within the current string array</param>
        /// <param name="arrIndex">The value to assign this textbox (related to drawing type)</param>
        private void RemoveSegment(System.Windows.Forms.TextBox Box, int partIndex, int arrIndex)
        {
            // Check if textbox is empty
            if (Box.Text == null || Box.Text == "")
                ApplyItemsToText(Box, arrIndex);

            // An empty box is first refilled from the cached items; if it is still empty
            // afterwards, there is nothing to remove and settings are left untouched.
            if (Box.Text != string.Empty)
            {
                // RemoveEmptyEntries collapses repeated separators, so part positions count only
                // non-empty parts and can match the list box positions.
                String[] parts = Box.Text.Split(this.separator, StringSplitOptions.RemoveEmptyEntries);
                string newBoxText = string.Empty;
                // Rebuilds the text from every part except partIndex; if partIndex is out of range
                // no part is dropped, but the text is still rejoined and saved.
                for (int i = 0; i < parts.Length; i++)
                {
                    if (i != partIndex)
                    {
                        // The first kept part starts the string and later ones are prefixed with
                        // the first separator, so no leading separator appears.
                        if (newBoxText != "")
                            newBoxText += this.separator[0] + parts[i];
                        else
                            newBoxText = parts[i];
                    }
                    else
                    {
                        // If the removed part is length or size, hide the advanced options
                        String[] lastTerm = parts[partIndex].Split('.');
                        // Only the code before the first dot decides the type; a part whose code
                        // does not parse as an integer is dropped without touching group
                        // visibility.
                        int lastIndex = 0;
                        if (int.TryParse(lastTerm[0], out lastIndex))
                        {
                            // Removing a Length or Size part calls SetGroupVisibility(arrIndex,
                            // false) for that side, since its format combos no longer apply.
                            if (lastIndex == pelnovel.Drawings.GetPartCodeValue(pelnovel.Drawings.DrawingPartMark.AttributePartTypes.Length) || lastIndex == pelnovel.Drawings.GetPartCodeValue(pelnovel.Drawings.DrawingPartMark.AttributePartTypes.Size))
                                SetGroupVisibility(arrIndex, false);
                        }
                    }
                }
                // The textbox changes before SaveTextToSettings runs, because the save reads the
                // text back from the box.
                Box.Text = newBoxText;
                SaveTextToSettings(Box, arrIndex);
            }
        }

        /// <summary>
        /// Swap two entries within an existing equation by index
        /// </summary>
        /// <param name="Box">target TextBox</param>
        /// <param name="partToSwap">index for first point to swap</param>
        /// <param name="indexToSwitchWith">index of other point to swap</param>
        /// <param name="arrIndex">The value to assign this textbox (related to drawing type)</param>
        private void SwapSegments(System.Windows.Forms.TextBox Box, int partToSwap, int indexToSwitchWith, int arrIndex)
        {
            // Check if textbox is empty
            if (Box.Text == null || Box.Text == "")
                ApplyItemsToText(Box, arrIndex);

            // As in RemoveSegment, an empty box is refilled from the cache before swapping.
            if (Box.Text != "")
            {
                string[] parts = Box.Text.Split(this.separator, StringSplitOptions.RemoveEmptyEntries);
                // The swap runs only when both indices are below parts.Length; otherwise the text
                // and settings stay as they are.
                if ((parts.Length > partToSwap) && (parts.Length > indexToSwitchWith))
                {
                    string temp = parts[partToSwap];
                    parts[partToSwap] = parts[indexToSwitchWith];
                    parts[indexToSwitchWith] = temp;
                    // Rejoining with the first separator also normalizes any separator variants or
                    // empty entries removed by the split.
                    Box.Text = string.Join(this.separator[0], parts);
                    SaveTextToSettings(Box, arrIndex);
                }
            }
        }

        /// <summary>
        /// Starts refreshTimer once the form is visible; LoadSettings stops it again.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            this.refreshTimer.Start();
        }

        /// <summary>
        /// Writes the stored items into the textbox, adding the default unit to lengths and sizes.
        /// </summary>
        private void ApplyItemsToText(TextBox tb, int arrIndex)
        {
            // Any arrIndex other than 1 or 2 leaves the box unchanged. The cached field is also
            // reassigned, so the unit appended here persists in prefixItems or suffixItems.
            if (arrIndex == 1)
            {
                prefixItems = AppendDefaultUnit(prefixItems);
                tb.Text = prefixItems;
                return;
            }

            if (arrIndex == 2)
            {
                suffixItems = AppendDefaultUnit(suffixItems);
                tb.Text = suffixItems;
            }
        }

        /// <summary>
        /// Treats selInd, the index selected in the source list, as the part code. Symbol, UDA,
        /// Text and Template codes open a dialog to ask for a value, and other codes are appended
        /// directly. A display name is added to ListOfAttributes only when AppendDimensionCode
        /// reports success, which keeps list and text aligned.
        /// </summary>
        private void AddPartItem(ListBox ListOfAttributes, TextBox targetBox, int selInd, int wordType)
        {
            bool blnAdded = false;

            // These four codes need a user-supplied value, so they take the dialog path and return
            // before the plain-code path below.
            if (new List<int>() {
                    pelnovel.Drawings.GetPartCodeValue(pelnovel.Drawings.DrawingPartMark.AttributePartTypes.Symbol),
                    pelnovel.Drawings.GetPartCodeValue(pelnovel.Drawings.DrawingPartMark.AttributePartTypes.UDA),
                    pelnovel.Drawings.GetPartCodeValue(pelnovel.Drawings.DrawingPartMark.AttributePartTypes.Text),
                    pelnovel.Drawings.GetPartCodeValue(pelnovel.Drawings.DrawingPartMark.AttributePartTypes.Template)
                }.Contains(selInd))
            {
                if (selInd == pelnovel.Drawings.GetPartCodeValue(pelnovel.Drawings.DrawingPartMark.AttributePartTypes.Symbol))
                {
                    //Select symbol
                    var withBlock2 = new SymbolDialog(this, localization);
                    // The part is the code, the ResourceStrings.anx(33076) string and the symbol
                    // text. Cancel, an empty result or a false return from AppendDimensionCode
                    // adds nothing to the list.
                    if (withBlock2.ShowDialog(this) == DialogResult.OK && withBlock2.GetText() != "" && AppendDimensionCode(targetBox, selInd + ResourceStrings.anx(33076) + withBlock2.GetText(), wordType))
                        ListOfAttributes.Items.Add(withBlock2.GetText());
                    return;
                }

                //Type is text, UDA or template
                var withBlock = new UserDefinedDialog(this, localization);
                if (selInd == pelnovel.Drawings.GetPartCodeValue(pelnovel.Drawings.DrawingPartMark.AttributePartTypes.Text))
                {
                    // The same dialog serves Text, UDA and Template; only its title differs, taken
                    // from localization.
                    withBlock.Text = localization.GetText(ResourceStrings.anx(124003));
                }
                else if (selInd == pelnovel.Drawings.GetPartCodeValue(pelnovel.Drawings.DrawingPartMark.AttributePartTypes.UDA))
                {
                    withBlock.Text = localization.GetText(ResourceStrings.anx(124009));
                }
                else
                {
                    withBlock.Text = localization.GetText(ResourceStrings.anx(124031));
                }

                // The list shows the entered value rather than the type name, unlike the
                // plain-code path.
                if (withBlock.ShowDialog(this) == DialogResult.OK && withBlock.GetText() != "" && AppendDimensionCode(targetBox, selInd + ResourceStrings.anx(33076) + withBlock.GetText(), wordType))
                    ListOfAttributes.Items.Add(withBlock.GetText());
                return;
            }

            // The display name comes from the translation of selInd cast to AttributePartTypes, so
            // the list index must equal the enum value.
            string strRetValue = localization.GetText(Drawings.GetPartTranslationValue((Drawings.DrawingPartMark.AttributePartTypes)selInd));

            // Length and Size codes get the ResourceStrings.anx(124312) string appended, as
            // AppendDefaultUnit does for bare codes.
            if (selInd == pelnovel.Drawings.GetPartCodeValue(pelnovel.Drawings.DrawingPartMark.AttributePartTypes.Length) || selInd == pelnovel.Drawings.GetPartCodeValue(pelnovel.Drawings.DrawingPartMark.AttributePartTypes.Size))
                blnAdded = AppendDimensionCode(targetBox, selInd.ToString() + ResourceStrings.anx(124312), wordType);
            else
                blnAdded = AppendDimensionCode(targetBox, selInd.ToString(), wordType);

            if (blnAdded)
                ListOfAttributes.Items.Add(strRetValue);
        }

        /// <summary>
        /// Replaces the value of a Text, UDA, Template or Symbol part at partIndex through the
        /// matching dialog, updating the list entry and the textbox together. Other part types, or
        /// a code that does not parse, change nothing.
        /// </summary>
        private void EditPartItem(ListBox ListOfAttributes, TextBox targetBox, int partIndex, int wordType)
        {
            string[] parts = targetBox.Text.Split(this.separator, StringSplitOptions.RemoveEmptyEntries);
            int iIndex = 0;

            string[] strIdentifiers = parts[partIndex].Split('.');
            //persist reference and equation values

            string strExistingValue = "";
            // Everything after the first three characters is taken as the existing value to
            // prefill the dialog; a part of three characters or fewer leaves it empty.
            if (parts[partIndex].Length > 3)
                strExistingValue = parts[partIndex].Substring(3);

            bool blnResult = Int32.TryParse(strIdentifiers[0], out iIndex);
            if (!blnResult)
                return;

            // Uses the non-short-circuit | on bools, so all three comparisons are evaluated; the
            // result is the same as with ||.
            if ((iIndex == pelnovel.Drawings.GetPartCodeValue(pelnovel.Drawings.DrawingPartMark.AttributePartTypes.Text) | iIndex == pelnovel.Drawings.GetPartCodeValue(pelnovel.Drawings.DrawingPartMark.AttributePartTypes.UDA) | iIndex == pelnovel.Drawings.GetPartCodeValue(pelnovel.Drawings.DrawingPartMark.AttributePartTypes.Template)))
            {
                //Type is text, UDA or template
                var withBlock = new UserDefinedDialog(this, localization);
                withBlock.SetText(strExistingValue);
                if (iIndex == pelnovel.Drawings.GetPartCodeValue(pelnovel.Drawings.DrawingPartMark.AttributePartTypes.Text))
                {
                    withBlock.Text = localization.GetText(ResourceStrings.anx(124003));
                }
                else if (iIndex == pelnovel.Drawings.GetPartCodeValue(pelnovel.Drawings.DrawingPartMark.AttributePartTypes.UDA))
                {
                    withBlock.Text = localization.GetText(ResourceStrings.anx(124009));
                }
                else if (iIndex == pelnovel.Drawings.GetPartCodeValue(pelnovel.Drawings.DrawingPartMark.AttributePartTypes.Template))
                {
                    withBlock.Text = localization.GetText(ResourceStrings.anx(124031));
                }

                // Cancel or an empty entry leaves the part, list and settings unchanged.
                if (withBlock.ShowDialog(this) == DialogResult.OK && withBlock.GetText() != "")
                {
                    parts[partIndex] = iIndex + ResourceStrings.anx(33076) + withBlock.GetText();
                    string strProperties = string.Join(this.separator[0], parts);

                    // The joined string may be at most 79 characters; a longer result shows the
                    // localized message and leaves the box, list and settings as they were.
                    if (strProperties.Length <= 79)
                    {
                        ListOfAttributes.Items[partIndex] = withBlock.GetText();
                        targetBox.Text = strProperties;
                        SaveTextToSettings(targetBox, wordType);
                    }
                    else
                    {
                        string message = ResourceStrings.anx(123977);
                        MessageBox.Show(localization.GetText(message));
                    }
                }
            }

            // Symbol editing follows the same steps with SymbolDialog and the same 79-character
            // limit, returning early when it is exceeded.
            if (iIndex == pelnovel.Drawings.GetPartCodeValue(pelnovel.Drawings.DrawingPartMark.AttributePartTypes.Symbol))
            {
                //type is symbol
                var withBlock2 = new SymbolDialog(this, localization);
                withBlock2.SetText(strExistingValue);
                if (withBlock2.ShowDialog(this) == DialogResult.OK && withBlock2.GetText() != "")
                {
                    parts[partIndex] = iIndex + ResourceStrings.anx(33076) + withBlock2.GetText();
                    string strStringOfProperties = string.Join(this.separator[0], parts);
                    if (strStringOfProperties.Length > 79)
                    {
                        string message = ResourceStrings.anx(123977);
                        MessageBox.Show(localization.GetText(message));
                        return;
                    }
                    ListOfAttributes.Items[partIndex] = withBlock2.GetText();
                    targetBox.Text = strStringOfProperties;
                    SaveTextToSettings(targetBox, wordType);
                }
            }
        }

        /// <summary>
        /// Moves the selected entry one place up in both the textbox and the list box, keeping it
        /// selected. Nothing happens at index 0 or with no selection (-1).
        /// </summary>
        private void MoveItemUp(ListBox myList, TextBox myText, int wordType)
        {
            int selectedIndex1 = myList.SelectedIndex;
            int num = 0;
            if (selectedIndex1 > num)
            {
                TextBox @string = myText;
                int selectedIndex2 = myList.SelectedIndex;
                int num1 = myList.SelectedIndex - 1;
                int num2 = wordType;
                // The text parts are swapped first, at the same indices as the list items, so list
                // and text stay in the same order.
                SwapSegments(@string, selectedIndex2, num1, num2);
                object item = myList.Items[myList.SelectedIndex];
                myList.Items[myList.SelectedIndex] = myList.Items[myList.SelectedIndex - 1];
                myList.Items[myList.SelectedIndex - 1] = item;
                myList.Refresh();
                // Decrementing SelectedIndex keeps the moved entry selected, so repeated clicks
                // keep moving it.
                myList.SelectedIndex--;
            }
        }

        /// <summary>
        /// Mirror of MoveItemUp; nothing happens when the last entry is selected. Example: with 3
        /// entries and index 1 selected, parts 1 and 2 are swapped and the selection moves to 2.
        /// </summary>
        private void MoveItemDown(ListBox myList, TextBox myText, int wordType)
        {
            int selectedIndex1 = myList.SelectedIndex;
            int num = myList.Items.Count - 1;
            if (selectedIndex1 < num)
            {
                TextBox @string = myText;
                int selectedIndex2 = myList.SelectedIndex;
                int num1 = myList.SelectedIndex + 1;
                int num2 = wordType;
                SwapSegments(@string, selectedIndex2, num1, num2);
                object item = myList.Items[myList.SelectedIndex];
                myList.Items[myList.SelectedIndex] = myList.Items[myList.SelectedIndex + 1];
                myList.Items[myList.SelectedIndex + 1] = item;
                myList.Refresh();
                myList.SelectedIndex++;
            }
        }

        /// <summary>
        /// Passes the text to the base form's SetAttributeValue for this control, then caches it in
        /// prefixItems (1) or suffixItems (2); other arrIndex values only set the attribute. The
        /// cache must stay current because ApplyItemsToText and the selection handlers read it
        /// instead of the textbox.
        /// </summary>
        private void SaveTextToSettings(TextBox tb, int arrIndex)
        {
            TextBox withBlock = tb;
            String strTemp = tb.Text;

            SetAttributeValue(withBlock, strTemp);

            if (arrIndex == 1)
            {
                prefixItems = tb.Text;
                return;
            }

            if (arrIndex == 2)
            {
                suffixItems = tb.Text;
                return;
            }
        }

        /// <summary>
        /// Selects the format options of a length or size part in the given combo boxes and shows or hides them.
        /// </summary>
        private void LoadPartSelection(string AttributePrefix, int partIndex, ComboBox firstBox, ComboBox secondBox, ComboBox thirdBox, int wordType)
        {
            // Reads the part at partIndex from AttributePrefix. If it is a Length or Size part,
            // its three format fields are shown in firstBox, secondBox and thirdBox and the group
            // is made visible; otherwise the group is hidden.
            bool blnPartFound = false;

            String[] newParts = AttributePrefix.Split(this.separator, StringSplitOptions.RemoveEmptyEntries);
            int prefixType = 0;
            int select1 = 0;
            int select2 = 0;
            int select3 = 0;
            // Example: a part "L.2.0.1", where L is the Length code, splits into four fields and
            // selects indices 2, 0 and 1 in the three boxes.
            String[] part = newParts[partIndex].Split('.');

            if (int.TryParse(part[0], out prefixType))
            {
                if (prefixType == pelnovel.Drawings.GetPartCodeValue(pelnovel.Drawings.DrawingPartMark.AttributePartTypes.Length) || prefixType == pelnovel.Drawings.GetPartCodeValue(pelnovel.Drawings.DrawingPartMark.AttributePartTypes.Size))
                {
                    if (part.Length == 4)
                    {
                        // A field that fails to parse leaves its select value at 0, so that box
                        // falls back to index 0.
                        int.TryParse(part[1], out select1);
                        int.TryParse(part[2], out select2);
                        int.TryParse(part[3], out select3);
                        firstBox.SelectedIndex = select1;
                        secondBox.SelectedIndex = select2;
                        thirdBox.SelectedIndex = select3;
                    }
                    else
                    {
                        // A Length or Size part without exactly four fields shows index 0 in every
                        // box.
                        firstBox.SelectedIndex = 0;
                        secondBox.SelectedIndex = 0;
                        thirdBox.SelectedIndex = 0;
                    }
                    blnPartFound = true;
                }
            }
            // Visibility is set in both cases, so selecting a non-format part hides a group that
            // an earlier selection had shown.
            SetGroupVisibility(wordType, blnPartFound);
            if (!blnPartFound)
                return;

            // Refills the matching textbox from the cache with the default unit appended to bare
            // Length and Size codes.
            if (wordType == 1)
                ApplyItemsToText(this.partTranGroupNumBox, 1);
            else if (wordType == 2)
                ApplyItemsToText(this.partLongGroupNumBox, 2);
        }

        /// <summary>
        /// Replaces one format option of a length or size part in the textbox.
        /// </summary>
        private void SetSegmentValue(TextBox Box, int partIndex, int wordType, int newValue, int position)
        {
            // Writes newValue into field position (1 to 3) of a Length or Size part that has
            // exactly four fields, then saves. Other parts are left unchanged.
            String[] parts = Box.Text.Split(this.separator, StringSplitOptions.RemoveEmptyEntries);
            string[] lastTerm = parts[partIndex].Split('.');
            int lastIndex = 0;
            if (int.TryParse(lastTerm[0], out lastIndex))
            {
                if (lastIndex == pelnovel.Drawings.GetPartCodeValue(pelnovel.Drawings.DrawingPartMark.AttributePartTypes.Length) || lastIndex == pelnovel.Drawings.GetPartCodeValue(pelnovel.Drawings.DrawingPartMark.AttributePartTypes.Size))
                {
                    if (lastTerm.Length == 4)
                    {
                        lastTerm[position] = newValue.ToString();
                        // Example: part "L.2.0.1" with position 2 and newValue 3 gives fields L,
                        // 2, 3, 1, rejoined with the ResourceStrings.anx(33076) string.
                        parts[partIndex] = string.Join(ResourceStrings.anx(33076), lastTerm);
                        Box.Text = string.Join(this.separator[0], parts);
                        SaveTextToSettings(Box, wordType);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the default unit to every length or size part that has none.
        /// </summary>
        private string AppendDefaultUnit(string text)
        {
            // Only parts that parse wholly as an integer are bare codes. Parts that already carry
            // more text fail TryParse and are left alone, so calling this again does not append
            // the unit twice.
            string[] parts = text.Split(this.separator, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < parts.Length; i++)
            {
                int partType;
                if (int.TryParse(parts[i], out partType))
                {
                    if (partType == pelnovel.Drawings.GetPartCodeValue(pelnovel.Drawings.DrawingPartMark.AttributePartTypes.Length) || partType == pelnovel.Drawings.GetPartCodeValue(pelnovel.Drawings.DrawingPartMark.AttributePartTypes.Size))
                        parts[i] += ResourceStrings.anx(124312);
                }
            }
            // Returns the parts rejoined with the first separator. Empty entries removed by the
            // split do not come back, so an empty input yields an empty string.
            return string.Join(this.separator[0], parts);
        }
        #endregion
        #region Events

        /// <summary>
        /// Load formerly saved properties
        /// </summary>
        private void LoadSettings(object sender, EventArgs e)
        {
            // Stops refreshTimer, which OnShown started, before loading anything.
            Timer timer = this.refreshTimer;
            timer.Stop();
            // Fills the caches from the stored dialog attributes first, so ParseDimensionText and
            // later handlers start from the saved values.
            prefixItems = base.GetAttributeValue<string>(this.partTranGroupNumBox);
            suffixItems = base.GetAttributeValue<string>(this.partLongGroupNumBox);
            ParseDimensionText(this.longItemsBox, this.partTranGroupNumBox, 1);
            this.ParseDimensionText(this.gridItemsBox, this.partLongGroupNumBox, 2);
            // Both format groups start hidden until a Length or Size entry is selected.
            this.SetGroupVisibility(1, false);
            this.SetGroupVisibility(2, false);
        }

        /// <summary>
        /// Adds the point attribute to the listbox
        /// </summary>
        private void AddSuffixPart(Object sender, EventArgs e)
        {
            // The selected index in transversalItemsBox is passed on as the part code for the
            // suffix.
            if (this.transversalItemsBox.SelectedIndex > -1)
                AddPartItem(this.gridItemsBox, this.partLongGroupNumBox, this.transversalItemsBox.SelectedIndex, 2);
        }

        /// <summary>
        /// Removes an entry at list box and its value from the target text.
        /// Target box must be filled.
        /// </summary>
        private void RemoveSuffixItem(object sender, EventArgs e)
        {
            // Removes the selected suffix entry from the text first, then from the list. Reading
            // SelectedIndex before RemoveAt keeps both removals on the same index.
            int Count = this.gridItemsBox.Items.Count;
            if (Count > 0)
            {
                if (this.gridItemsBox.SelectedItems.Count > 0)
                {
                    this.RemoveSegment(this.partLongGroupNumBox, this.gridItemsBox.SelectedIndex, 2);
                    this.gridItemsBox.Items.RemoveAt(this.gridItemsBox.SelectedIndex);
                }
            }
        }

        /// <summary>
        /// Acts only when the suffix list has a selected entry; MoveItemUp itself ignores the first
        /// position.
        /// </summary>
        private void OnSuffixMoveUp(object sender, EventArgs e)
        {
            if (this.gridItemsBox.Items.Count > 0 && this.gridItemsBox.SelectedItems.Count > 0)
            {
                MoveItemUp(this.gridItemsBox, this.partLongGroupNumBox, 2);
            }
        }

        /// <summary>
        /// Acts only when the suffix list has a selected entry; MoveItemDown ignores the last
        /// position.
        /// </summary>
        private void OnSuffixMoveDown(object sender, EventArgs e)
        {
            if (this.gridItemsBox.Items.Count > 0 && this.gridItemsBox.SelectedItems.Count > 0)
            {
                MoveItemDown(this.gridItemsBox, this.partLongGroupNumBox, 2);
            }
        }

        /// <summary>
        /// Opens the value editor for the selected prefix entry, but only when the prefix text is
        /// not empty.
        /// </summary>
        private void OnPrefixListChanged(object sender, EventArgs e)
        {
            String updateTo_text = partTranGroupNumBox.Text;
            if (updateTo_text != null && (partTranGroupNumBox.Text.Length > 0))
            {
                if (longItemsBox.SelectedIndex > -1)
                    EditPartItem(longItemsBox, partTranGroupNumBox, longItemsBox.SelectedIndex, 1);
            }
        }

        /// <summary>
        /// Same as OnPrefixListChanged for the suffix side, with type 2.
        /// </summary>
        private void OnSuffixTextChanged(object sender, EventArgs e)
        {
            String updateTo_text = partLongGroupNumBox.Text;
            if (updateTo_text != null && (partLongGroupNumBox.Text.Length > 0))
            {
                if (gridItemsBox.SelectedIndex > -1)
                    EditPartItem(gridItemsBox, partLongGroupNumBox, gridItemsBox.SelectedIndex, 2);
            }
        }

        /// <summary>
        /// Reads the cached prefixItems rather than the textbox. The combo order (sixth, fourth,
        /// first) must match positions 1 to 3 in the prefix change handlers below.
        /// </summary>
        private void OnPrefixSelectionChanged(object sender, EventArgs e)
        {
            if (prefixItems != null && prefixItems.Length > 0 && longItemsBox.SelectedIndex > -1)
            {
                LoadPartSelection(prefixItems, longItemsBox.SelectedIndex, partGroupSixthCombo, partGroupFourthCombo, partGroupFirstCombo, 1);
            }
        }

        /// <summary>
        /// Suffix counterpart using the fifth, second and third combos, matching positions 1 to 3
        /// in the suffix handlers.
        /// </summary>
        private void OnSuffixSelectionChanged(object sender, EventArgs e)
        {
            if (suffixItems != null && suffixItems.Length > 0 && gridItemsBox.SelectedIndex > -1)
            {
                LoadPartSelection(suffixItems, gridItemsBox.SelectedIndex, partGroupFifthCombo, partGroupSecondCombo, partGroupThirdCombo, 2);
            }
        }

        /// <summary>
        /// Writes the sixth combo's index into format field 1 of the selected prefix part.
        /// </summary>
        private void OnPrefixFirstChanged(object sender, EventArgs e)
        {
            String updateTo_text = partTranGroupNumBox.Text;
            if (updateTo_text != null && (partTranGroupNumBox.Text.Length > 0))
            {
                SetSegmentValue(partTranGroupNumBox, longItemsBox.SelectedIndex, 1, partGroupSixthCombo.SelectedIndex, 1);
            }
        }

        /// <summary>
        /// Writes the fifth combo's index into format field 1 of the selected suffix part.
        /// </summary>
        private void OnSuffixFirstChanged(object sender, EventArgs e)
        {
            String updateTo_text = partLongGroupNumBox.Text;
            if (updateTo_text != null && (partLongGroupNumBox.Text.Length > 0))
            {
                SetSegmentValue(partLongGroupNumBox, gridItemsBox.SelectedIndex, 2, partGroupFifthCombo.SelectedIndex, 1);
            }
        }

        /// <summary>
        /// Writes the fourth combo's index into format field 2 of the selected prefix part.
        /// </summary>
        private void OnPrefixSecondChanged(object sender, EventArgs e)
        {
            String updateTo_text = partTranGroupNumBox.Text;
            if (updateTo_text != null && (partTranGroupNumBox.Text.Length > 0))
            {
                SetSegmentValue(partTranGroupNumBox, longItemsBox.SelectedIndex, 1, partGroupFourthCombo.SelectedIndex, 2);
            }
        }

        /// <summary>
        /// Writes the first combo's index into format field 3 of the selected prefix part.
        /// </summary>
        private void OnPrefixThirdChanged(object sender, EventArgs e)
        {
            String updateTo_text = partTranGroupNumBox.Text;
            if (updateTo_text != null && (partTranGroupNumBox.Text.Length > 0))
            {
                SetSegmentValue(partTranGroupNumBox, longItemsBox.SelectedIndex, 1, partGroupFirstCombo.SelectedIndex, 3);
            }
        }

        /// <summary>
        /// Writes the second combo's index into format field 2 of the selected suffix part.
        /// </summary>
        private void OnSuffixSecondChanged(object sender, EventArgs e)
        {
            String updateTo_text = partLongGroupNumBox.Text;
            if (updateTo_text != null && (partLongGroupNumBox.Text.Length > 0))
            {
                SetSegmentValue(partLongGroupNumBox, gridItemsBox.SelectedIndex, 2, partGroupSecondCombo.SelectedIndex, 2);
            }
        }

        /// <summary>
        /// Writes the third combo's index into format field 3 of the selected suffix part.
        /// </summary>
        private void OnSuffixThirdChanged(object sender, EventArgs e)
        {
            String updateTo_text = partLongGroupNumBox.Text;
            if (updateTo_text != null && (partLongGroupNumBox.Text.Length > 0))
            {
                SetSegmentValue(partLongGroupNumBox, gridItemsBox.SelectedIndex, 2, partGroupThirdCombo.SelectedIndex, 3);
            }
        }
        #endregion

    }

}
