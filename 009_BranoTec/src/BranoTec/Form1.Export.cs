/*
 * Feeds ListItem values into the form's text boxes and combo boxes, works out where export output
 * goes, runs the export and moves progress updates onto the UI thread. Fixed-kind items are
 * written to one box each by ShowItemValues, while user-defined items are packed into four shared
 * boxes by AppendItemToBoxes; SwapItems uses both to exchange two neighbouring items. RunExport
 * prepares the output folder, runs exportJob, then builds an Excel workbook or an HTML report and
 * saves the workbook with a retry prompt. Unless it returns early, it then restores the model's
 * work plane, commits and closes Excel. The public progress and button methods may be called from
 * a worker thread: each checks InvokeRequired and, when needed, runs its private counterpart on
 * the control's thread through Invoke.
 */
namespace BranoTec
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using Tekla.Structures.Dialog;
    using Tekla.Structures.Model;

    public partial class Form1 : ApplicationFormBase
    {
        /// <summary>
        /// Writes the item's combined value into the one control tied to its type. It sets both the
        /// visible Text and the dialog attribute through SetAttributeValue, so the two stay the
        /// same. The control for each type is fixed by this switch and is used as named, so
        /// MATERIAL goes to dateBox and WEIGHT to revisionBox. Each case calls GetAllValues twice,
        /// once per target.
        /// </summary>
        private void ShowItemValues(ListItem item)
        {
            switch (item.type)
            {
                case ListItem.ItemType.AMOUNT:
                    amountBox.Text = item.GetAllValues();
                    base.SetAttributeValue(amountBox, item.GetAllValues());
                    break;
                case ListItem.ItemType.ANGLES:
                    anglesBox.Text = item.GetAllValues();
                    base.SetAttributeValue(anglesBox, item.GetAllValues());
                    break;
                case ListItem.ItemType.ASS_POS:
                    assemblyPosBox.Text = item.GetAllValues();
                    base.SetAttributeValue(assemblyPosBox, item.GetAllValues());
                    break;
                case ListItem.ItemType.CROSS_SECTION_IMAGES:
                    crossSectionImagesBox.Text = item.GetAllValues();
                    base.SetAttributeValue(crossSectionImagesBox, item.GetAllValues());
                    break;
                case ListItem.ItemType.FACE_AREA_NETTO:
                    faceAreaNettoBox.Text = item.GetAllValues();
                    base.SetAttributeValue(faceAreaNettoBox, item.GetAllValues());
                    break;
                case ListItem.ItemType.FACE_AREA_NETTO_SUM:
                    faceAreaNettoSumBox.Text = item.GetAllValues();
                    base.SetAttributeValue(faceAreaNettoSumBox, item.GetAllValues());
                    break;
                case ListItem.ItemType.FACE_AREA_GROSS:
                    countTextBox.Text = item.GetAllValues();
                    base.SetAttributeValue(countTextBox, item.GetAllValues());
                    break;
                case ListItem.ItemType.FACE_AREA_GROSS_SUM:
                    areaTextBox.Text = item.GetAllValues();
                    base.SetAttributeValue(areaTextBox, item.GetAllValues());
                    break;
                case ListItem.ItemType.FINISH:
                    finishBox.Text = item.GetAllValues();
                    base.SetAttributeValue(finishBox, item.GetAllValues());
                    break;
                case ListItem.ItemType.CLASS_ATTR:
                    classAttributeBox.Text = item.GetAllValues();
                    base.SetAttributeValue(classAttributeBox, item.GetAllValues());
                    break;
                case ListItem.ItemType.NAME:
                    nameBox.Text = item.GetAllValues();
                    base.SetAttributeValue(nameBox, item.GetAllValues());
                    break;
                case ListItem.ItemType.HAS_CUTS:
                    hasCutsBox.Text = item.GetAllValues();
                    base.SetAttributeValue(hasCutsBox, item.GetAllValues());
                    break;
                case ListItem.ItemType.HAS_HOLES:
                    hasHolesBox.Text = item.GetAllValues();
                    base.SetAttributeValue(hasHolesBox, item.GetAllValues());
                    break;
                case ListItem.ItemType.LENGTH_GROSS:
                    lengthGrossBox.Text = item.GetAllValues();
                    base.SetAttributeValue(lengthGrossBox, item.GetAllValues());
                    break;
                case ListItem.ItemType.LENGTH_GROSS_SUM:
                    lengthGrossSumBox.Text = item.GetAllValues();
                    base.SetAttributeValue(lengthGrossSumBox, item.GetAllValues());
                    break;
                case ListItem.ItemType.LENGTH_NETTO:
                    lengthFormatBox.Text = item.GetAllValues();
                    base.SetAttributeValue(lengthFormatBox, item.GetAllValues());
                    break;
                case ListItem.ItemType.LENGTH_NETTO_SUM:
                    lengthNettoSumBox.Text = item.GetAllValues();
                    base.SetAttributeValue(lengthNettoSumBox, item.GetAllValues());
                    break;
                case ListItem.ItemType.MATERIAL:
                    dateBox.Text = item.GetAllValues();
                    base.SetAttributeValue(dateBox, item.GetAllValues());
                    break;
                case ListItem.ItemType.PART_POS:
                    angleFormatBox.Text = item.GetAllValues();
                    base.SetAttributeValue(angleFormatBox, item.GetAllValues());
                    break;
                case ListItem.ItemType.PROFILE:
                    countFormatBox.Text = item.GetAllValues();
                    base.SetAttributeValue(countFormatBox, item.GetAllValues());
                    break;
                case ListItem.ItemType.SURFACE:
                    projectBox.Text = item.GetAllValues();
                    base.SetAttributeValue(projectBox, item.GetAllValues());
                    break;
                case ListItem.ItemType.SURFACE_SUM:
                    heightTextBox.Text = item.GetAllValues();
                    base.SetAttributeValue(heightTextBox, item.GetAllValues());
                    break;
                case ListItem.ItemType.VOLUME:
                    notesTextBox.Text = item.GetAllValues();
                    base.SetAttributeValue(notesTextBox, item.GetAllValues());
                    break;
                case ListItem.ItemType.VOLUME_SUM:
                    volumeSumBox.Text = item.GetAllValues();
                    base.SetAttributeValue(volumeSumBox, item.GetAllValues());
                    break;
                case ListItem.ItemType.WEIGHT:
                    revisionBox.Text = item.GetAllValues();
                    base.SetAttributeValue(revisionBox, item.GetAllValues());
                    break;
                case ListItem.ItemType.WEIGHT_SUM:
                    lengthTextBox.Text = item.GetAllValues();
                    base.SetAttributeValue(lengthTextBox, item.GetAllValues());
                    break;
                case ListItem.ItemType.PART_PHASE:
                    authorBox.Text = item.GetAllValues();
                    base.SetAttributeValue(authorBox, item.GetAllValues());
                    break;
                case ListItem.ItemType.VIEW_TOP_START:
                    lengthTotalBox.Text = item.GetAllValues();
                    base.SetAttributeValue(lengthTotalBox, item.GetAllValues());
                    break;
                case ListItem.ItemType.VIEW_TOP_END:
                    quantityBox.Text = item.GetAllValues();
                    base.SetAttributeValue(quantityBox, item.GetAllValues());
                    break;
                case ListItem.ItemType.VIEW_FRONT_START:
                    viewFrontStartBox.Text = item.GetAllValues();
                    base.SetAttributeValue(viewFrontStartBox, item.GetAllValues());
                    break;
                case ListItem.ItemType.VIEW_FRONT_END:
                    lengthBox.Text = item.GetAllValues();
                    base.SetAttributeValue(lengthBox, item.GetAllValues());
                    break;
                case ListItem.ItemType.VIEW_BOTTOM_START:
                    profileBox.Text = item.GetAllValues();
                    base.SetAttributeValue(profileBox, item.GetAllValues());
                    break;
                case ListItem.ItemType.VIEW_BOTTOM_END:
                    nameBox2.Text = item.GetAllValues();
                    base.SetAttributeValue(nameBox2, item.GetAllValues());
                    break;
                case ListItem.ItemType.VIEW_BACK_START:
                    positionBox.Text = item.GetAllValues();
                    base.SetAttributeValue(positionBox, item.GetAllValues());
                    break;
                case ListItem.ItemType.VIEW_BACK_END:
                    ordinalBox.Text = item.GetAllValues();
                    base.SetAttributeValue(ordinalBox, item.GetAllValues());
                    break;
                // User-defined items have no fixed box; SwapItems routes them through
                // AppendItemToBoxes instead. These items, and any type not listed, leave every
                // control unchanged.
                case ListItem.ItemType.USER_DEFINED:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Packs a user-defined item's text into the first of four shared boxes that still has
        /// room, trying concreteMaterialBox, selectionBoxOne, selectionBoxThree and
        /// otherMaterialBox in that order. The text is appended whole with no separator and is
        /// never split across boxes. If no box has room, nothing changes and false is returned.
        /// After an append, the box's full new text, not just the added part, is stored as the
        /// attribute.
        /// </summary>
        private bool AppendItemToBoxes(ListItem item)
        {
            string s = item.GetAllValues();
            // The limit is per box and inclusive. Example: a 30-character value with
            // concreteMaterialBox holding 60 gives 90, which is over 80, so the next box is tried;
            // with selectionBoxOne holding 50 the total is exactly 80 and the value goes there.
            int maxAcceptableTextLength = 80;

            int maxChars = maxAcceptableTextLength;
            
            if (s.Length + concreteMaterialBox.Text.Length <= maxChars)
            {
                concreteMaterialBox.Text += s;
                base.SetAttributeValue(concreteMaterialBox, concreteMaterialBox.Text);
                return true;
            }
            
            if (s.Length + selectionBoxOne.Text.Length <= maxChars)
            {
                selectionBoxOne.Text += s;
                base.SetAttributeValue(selectionBoxOne, selectionBoxOne.Text);
                return true;
            }
            
            if (s.Length + selectionBoxThree.Text.Length <= maxChars)
            {
                selectionBoxThree.Text += s;
                base.SetAttributeValue(selectionBoxThree, selectionBoxThree.Text);
                return true;
            }
            
            if (s.Length + otherMaterialBox.Text.Length <= maxChars)
            {
                otherMaterialBox.Text += s;
                base.SetAttributeValue(otherMaterialBox, otherMaterialBox.Text);
                return true;
            }
            
            // Reached only when adding the value would push every one of the four boxes past the
            // limit.
            return false;
        }

        /// <summary>
        /// Points exportFolder at a subfolder of the model folder and makes sure the per-report
        /// folder reportFileName exists inside it. Directory.CreateDirectory creates any missing
        /// parents and does nothing when the folder already exists. Any failure is swallowed, so a
        /// missing folder only shows up later, when output is written there.
        /// </summary>
        private void EnsureOutputDirectory()
        {
            // exportFolder is a field, so this also changes the base folder that UpdateOutputPaths
            // and the save dialog use.
            exportFolder = Path.Combine(model.GetInfo().ModelPath, ResourceStringDecoder.LookupString(4218));
            string outDir = Path.Combine(exportFolder, reportFileName);

            try
            {
                Directory.CreateDirectory(outDir);
            }
            catch { }
        }

        /// <summary>
        /// Fills in a default output path only while outputPathBox is empty, so a path already in
        /// the box is left alone. It repeats the folder setup of EnsureOutputDirectory and makes
        /// the per-report folder the images folder. Then, for the current reportFormat, it builds
        /// the single-file or multi-file path and points the save dialog at the same folder and
        /// name.
        /// </summary>
        private void UpdateOutputPaths()
        {
            // OnExportTypeChanged empties the box before calling this, so that this branch runs
            // and a default path is produced.
            if (string.IsNullOrEmpty(outputPathBox.Text))
            {
                exportFolder = Path.Combine(model.GetInfo().ModelPath, ResourceStringDecoder.LookupString(4218));
                string outDir = Path.Combine(exportFolder, reportFileName);

                try
                {
                    Directory.CreateDirectory(outDir);
                }
                catch { }

                // Images go to the per-report subfolder whichever format is chosen.
                imagesFolder = outDir;

                switch (reportFormat)
                {
                    case ExportedReportFormats.Excel:

                        // The Excel workbook is named from headerText and sits directly in
                        // exportFolder, not in the per-report subfolder.
                        singleFilePath = Path.Combine(exportFolder, headerText);
                        outputPathBox.Text = singleFilePath;
                        saveDialog.FileName = headerText;
                        saveDialog.InitialDirectory = exportFolder;

                        break;
                    case ExportedReportFormats.WebBrowser:

                        // The browser report is named from footerText and kept in multiFilePath,
                        // apart from singleFilePath, so switching formats can show each one again.
                        multiFilePath = Path.Combine(exportFolder, footerText);
                        outputPathBox.Text = multiFilePath;
                        saveDialog.FileName = footerText;
                        saveDialog.InitialDirectory = exportFolder;

                        break;
                    // Any other format leaves the paths, the box and the dialog untouched, so the
                    // box stays empty.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Shows or hides one numbered picture box, found by building its name from a lookup
        /// prefix, the number and a lookup suffix. Controls.Find with true searches nested
        /// containers too. Visibility changes only when exactly one control has that name, so no
        /// match or a duplicated name does nothing.
        /// </summary>
        private void SetPictureVisible(int imageCount, bool visible)
        {
            string name = ResourceStringDecoder.LookupString(4191) + imageCount + ResourceStringDecoder.LookupString(4186);
            Control[] tbox = Controls.Find(name, true);
            if (tbox.Length == 1)
            {
                (tbox[0] as PictureBox).Visible = visible;
            }
        }

        /// <summary>
        /// Selects the same eight items in both combo sets: entry i of data goes to the i-th basic
        /// combo and to the i-th criterium slot. data must hold at least eight entries, or the
        /// ArrayList indexer throws ArgumentOutOfRangeException. Each of the first eight entries
        /// must be a ListItem for the casts to succeed, and entries past the eighth are ignored.
        /// </summary>
        private void SetComboItems(ArrayList data)
        {
            SelectComboItem(basicFirstCombo, (ListItem)data[0]);
            SelectComboItem(basicSecondCombo, (ListItem)data[1]);
            SelectComboItem(basicThirdCombo, (ListItem)data[2]);
            SelectComboItem(basicFourthCombo, (ListItem)data[3]);
            SelectComboItem(basicFifthCombo, (ListItem)data[4]);
            SelectComboItem(basicSixthCombo, (ListItem)data[5]);
            SelectComboItem(basicSeventhCombo, (ListItem)data[6]);
            SelectComboItem(basicEighthCombo, (ListItem)data[7]);

            SelectComboItem(criteriumSlotOne, (ListItem)data[0]);
            SelectComboItem(criteriumSlotTwo, (ListItem)data[1]);
            SelectComboItem(criteriumSlotThree, (ListItem)data[2]);
            SelectComboItem(criteriumSlotFour, (ListItem)data[3]);
            SelectComboItem(criteriumSlotFive, (ListItem)data[4]);
            SelectComboItem(criteriumSlotSix, (ListItem)data[5]);
            SelectComboItem(criteriumSlotSeven, (ListItem)data[6]);
            SelectComboItem(criteriumSlotEight, (ListItem)data[7]);
        }

        /// <summary>
        /// Selects l in the combo when l is one of allItems and stores its index in allItems as the
        /// attribute; otherwise it falls back to the first entry and stores 0. The stored number is
        /// the position in allItems, not in the combo's own list, and for the basic combos these
        /// can differ because BindComboDataSources removes the face-area group from their lists.
        /// Setting SelectedIndex to 0 needs the combo to hold at least one item.
        /// </summary>
        private void SelectComboItem(ComboBox c, ListItem l)
        {
            if (allItems.Contains(l))
            {
                // SelectedItem selects by finding the item in the combo's list, so the list has to
                // be bound by BindComboDataSources for the selection to show.
                c.SelectedItem = l;
                base.SetAttributeValue(c, allItems.IndexOf(l));
            }
            else
            {
                c.SelectedIndex = 0;
                base.SetAttributeValue(c, 0);
            }
        }

        /// <summary>
        /// Gives the basic combos a list without the face-area group and the criterium slots the
        /// full allItems list. The copy on the first line lets RemoveFaceAreaGroup change its
        /// argument without touching allItems. Each combo gets its own ArrayList because combos
        /// bound to one shared list in the same binding context share a current position, so
        /// picking an entry in one would move all of them.
        /// </summary>
        private void BindComboDataSources()
        {
            ArrayList availableListItems = new ArrayList(allItems);
            RemoveFaceAreaGroup(ref availableListItems);

            basicFirstCombo.DataSource = new ArrayList(availableListItems);
            basicSecondCombo.DataSource = new ArrayList(availableListItems);
            basicThirdCombo.DataSource = new ArrayList(availableListItems);
            basicFourthCombo.DataSource = new ArrayList(availableListItems);
            basicFifthCombo.DataSource = new ArrayList(availableListItems);
            basicSixthCombo.DataSource = new ArrayList(availableListItems);
            basicSeventhCombo.DataSource = new ArrayList(availableListItems);
            basicEighthCombo.DataSource = new ArrayList(availableListItems);
            
            criteriumSlotOne.DataSource = new ArrayList(allItems);
            criteriumSlotTwo.DataSource = new ArrayList(allItems);
            criteriumSlotThree.DataSource = new ArrayList(allItems);
            criteriumSlotFour.DataSource = new ArrayList(allItems);
            criteriumSlotFive.DataSource = new ArrayList(allItems);
            criteriumSlotSix.DataSource = new ArrayList(allItems);
            criteriumSlotSeven.DataSource = new ArrayList(allItems);
            criteriumSlotEight.DataSource = new ArrayList(allItems);
        }

        /// <summary>
        /// Shows exactly one set of eight combos: true shows the criterium slots and hides the
        /// basic combos, and false does the opposite.
        /// </summary>
        private void SetComboVisibility(bool a)
        {
            if (a)
            {
                basicFirstCombo.Visible = false;
                basicSecondCombo.Visible = false;
                basicThirdCombo.Visible = false;
                basicFourthCombo.Visible = false;
                basicFifthCombo.Visible = false;
                basicSixthCombo.Visible = false;
                basicSeventhCombo.Visible = false;
                basicEighthCombo.Visible = false;

                criteriumSlotOne.Visible = true;
                criteriumSlotTwo.Visible = true;
                criteriumSlotThree.Visible = true;
                criteriumSlotFour.Visible = true;
                criteriumSlotFive.Visible = true;
                criteriumSlotSix.Visible = true;
                criteriumSlotSeven.Visible = true;
                criteriumSlotEight.Visible = true;
            }
            else
            {
                criteriumSlotOne.Visible = false;
                criteriumSlotTwo.Visible = false;
                criteriumSlotThree.Visible = false;
                criteriumSlotFour.Visible = false;
                criteriumSlotFive.Visible = false;
                criteriumSlotSix.Visible = false;
                criteriumSlotSeven.Visible = false;
                criteriumSlotEight.Visible = false;

                basicFirstCombo.Visible = true;
                basicSecondCombo.Visible = true;
                basicThirdCombo.Visible = true;
                basicFourthCombo.Visible = true;
                basicFifthCombo.Visible = true;
                basicSixthCombo.Visible = true;
                basicSeventhCombo.Visible = true;
                basicEighthCombo.Visible = true;
            }
        }

        /// <summary>
        /// Resets the header combo and the first sort combo to the same lookup entry. Any exception
        /// from the assignments is ignored, so a combo keeps its previous selection if its
        /// assignment fails.
        /// </summary>
        private void ClearComboSelections()
        {
            try
            {
                headerComboBox.SelectedItem = ResourceStringDecoder.LookupString(5628);
                sortKeyOneCombo.SelectedItem = ResourceStringDecoder.LookupString(5628);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Runs one complete export in the given format and reports the outcome through the
        /// progress bar, progress label and export button. The work plane restore, commit, Excel
        /// close and final file opening come after the try statement. They are skipped when the
        /// numbering check fails or the run is cancelled, because both cases return from inside the
        /// try statement; the finally block still runs in those cases.
        /// </summary>
        private void RunExport(ExportedReportFormats exportedReportFormat)
        {
            // exporterr stays true while no error message has been shown. It is cleared only when
            // an exception message is displayed, and that blocks opening the file at the end.
            bool exporterr = true;
            // doopen becomes true only after the worksheet has been saved.
            bool doopen = false;

            // The per-report folder is created before the job and the exporter run, since it is
            // the images folder.
            EnsureOutputDirectory();

            try
            {
                // Reset before Execute. If it is false afterwards, it was cleared during Execute,
                // and the run stops with an error box instead of exporting.
                numberingValid = true;

                // reverseNo is true only when the last filter choice was the first entry, index 0.
                bool reverseNo = lastFilterIndex == 0;
                // The second sort key is passed before the first, and the two check boxes decide
                // whether plates and beams are included.
                exportJob.Execute(sortKeyTwo, sortKeyOne, exportPlatesCheck.Checked, exportBeamsCheck.Checked, reverseNo);

                if (!numberingValid)
                {
                    MessageBox.Show(localization.GetText(ResourceStringDecoder.LookupString(4183)), localization.GetText(ResourceStringDecoder.LookupString(4148)), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ProgressSetProgress(0);
                    SetProgressBarLabel(localization.GetText(ResourceStringDecoder.LookupString(5376)) + ResourceStringDecoder.LookupString(7124));
                    setButtonText(localization.GetText(ResourceStringDecoder.LookupString(5395)));
                    // Returning here still runs the finally block below, but nothing after it.
                    return;
                }

                // A new exporter is built for every run. getForm hands over the form and goes
                // through Invoke when RunExport runs off the UI thread.
                excelExporter = new Excel(exportJob.model, getForm(), ReportEngine.CutWidth);

                if (exportedReportFormat == ExportedReportFormats.Excel)
                {
                    excelExporter.Export(HasUserDefinedItem());
                    // finishExport is set only after Export returns without throwing.
                    excelExporter.finishExport = true;
                }
                else if (exportedReportFormat == ExportedReportFormats.WebBrowser)
                {
                    // The browser format writes the images first and then the HTML report.
                    excelExporter.ExportImagesOnly(HasUserDefinedItem());
                    excelExporter.ExportHtmlReport();

                    if (includeHeaderCheck.Checked)
                    {
                        // The HTML path is opened here because doopen, which controls the opening
                        // at the end, is set only by the Excel save.
                        Process.Start(outputPathBox.Text);
                    }
                }

                SetProgressBarLabel(localization.GetText(ResourceStringDecoder.LookupString(4105)) + ResourceStringDecoder.LookupString(7124));
                setButtonText(localization.GetText(ResourceStringDecoder.LookupString(5395)));
                // On success the bar is filled to its current maximum.
                ProgressSetProgress(getProgressMax());
            }
            catch (Exception e)
            {
                // Any failure resets the bar to 0 and sets the label and button text before the
                // exception is sorted out.
                ProgressSetProgress(0);
                SetProgressBarLabel(localization.GetText(ResourceStringDecoder.LookupString(5376)) + ResourceStringDecoder.LookupString(7124));
                setButtonText(localization.GetText(ResourceStringDecoder.LookupString(5395)));

                // A ThreadAbortException means the export thread was aborted, which is treated as
                // a cancel; the steps after the finally block are skipped.
                if (e.GetType().Equals(typeof(ThreadAbortException)))
                {
                    // Cancel
                    return;
                }
                else if (e.Message == ResourceStringDecoder.LookupString(4122))
                {
                    // Application.Exit asks the message loops to close and then returns, so the
                    // finally block and the steps after it still run.
                    Application.Exit();
                }
                else if (e.Message != ResourceStringDecoder.LookupString(6573))
                {
                    // Exceptions carrying one particular lookup message are passed over silently.
                    // Every other message is shown and marks the run as failed.
                    MessageBox.Show(e.Message);
                    exporterr = false;
                }

            }
            finally
            {
                // The whole save phase sits in its own try statement and any exception from it is
                // ignored, so the method still goes on to restore the plane and close Excel.
                try
                {
                    // Only an Excel run with a created exporter has a workbook to save; the
                    // browser output was written earlier.
                    if (exportedReportFormat == ExportedReportFormats.Excel && excelExporter != null)
                    {
                        // A path with invalid file name characters is not saved, and the user gets
                        // a warning instead.
                        if (!HasInvalidFileNameChars(outputPathBox.Text))
                        {
                            string file = outputPathBox.Text;

                            // An empty path skips the save, and doopen stays false.
                            if (file.Length > 0)
                            {

                                FileStream fs = null;
                                // Keeps trying to save until SaveAs succeeds or the user answers
                                // Cancel; there is no limit on the number of retries.
                                while (true)
                                {
                                    try
                                    {
                                        // Missing.Value fills every optional COM parameter, so
                                        // Excel uses its own defaults for the file format and the
                                        // other options.
                                        excelExporter.xlWorkSheet.SaveAs(file, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                                        doopen = true;
                                        break;
                                    }
                                    catch
                                    {
                                        // Retry reads the path from outputPathBox again and
                                        // repeats the save; Cancel leaves the loop with nothing
                                        // saved.
                                        if (MessageBox.Show(localization.GetText(ResourceStringDecoder.LookupString(4324)), localization.GetText(ResourceStringDecoder.LookupString(4237)), MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning) == DialogResult.Retry)
                                        {
                                            file = outputPathBox.Text;
                                            doopen = false;
                                            continue;
                                        }
                                        else
                                        {
                                            fs = null;
                                            doopen = false;
                                            break;
                                        }
                                    }
                                }

                                if (fs != null)
                                {
                                    doopen = true;
                                    fs.Close();
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show(localization.GetText(ResourceStringDecoder.LookupString(4246)), ResourceStringDecoder.LookupString(4479), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            // Puts the model's current transformation plane back to savePlane, then commits the
            // changes to the model.
            model.GetWorkPlaneHandler().SetCurrentTransformationPlane(savePlane);
            model.CommitChanges();

            // Excel is closed after the save attempt, whether or not the save worked.
            CloseExcel();

            // The workbook is opened only when it was saved, no error message was shown, the file
            // exists and includeHeaderCheck is ticked.
            if (doopen && exporterr)
            {
                if (File.Exists(outputPathBox.Text) && includeHeaderCheck.Checked)
                {
                    Process.Start(new ProcessStartInfo(outputPathBox.Text) { WindowStyle = ProcessWindowStyle.Normal });
                }
            }
        }
        
        /// <summary>
        /// Get reference to current form. Thread safe. 
        /// </summary>
        public Form1 getForm()
        {
            // Invoke runs GetThisForm on the thread that owns the form's handle and waits for it;
            // either way the same instance comes back.
            FormProvider r = new FormProvider(GetThisForm);
            if (this.InvokeRequired)
            {
                return (Form1)this.Invoke(r);
            }
            else
                return this;
        }

        /// <summary>
        /// Get progress label text. Thread safe.
        /// </summary>
        public string getLabel1()
        {
            // From a worker thread the text is read on the UI thread through Invoke, and the
            // object result is cast back to String.
            GetLabelCallback r = new GetLabelCallback(GetLabelText);
            if (progressLabel.InvokeRequired)
            {
                return (String)progressLabel.Invoke(r);
            }
            else
                return progressLabel.Text;
        }

        /// <summary>
        /// Get Progress Bar Maximum value. Thread safe.
        /// </summary>
        public int getProgressMax()
        {
            // Reads the same Maximum that ProgressSetMax writes; RunExport uses it to fill the bar
            // on success.
            GetMaxCallback r = new GetMaxCallback(GetMaximumValue);
            if (progressBar.InvokeRequired)
            {
                return (int)progressBar.Invoke(r);
            }
            else
                return progressBar.Maximum;
        }

        /// <summary>
        /// Repaint progress bar and label.
        /// </summary>
        public void invalidate()
        {
            // The bar and the label are checked and repainted separately, each on the thread that
            // owns it.
            InvalidateProgressCallback ivb = new InvalidateProgressCallback(InvalidateProgressBar);
            InvalidateLabelCallback il = new InvalidateLabelCallback(InvalidateLabel);
            if (progressBar.InvokeRequired)
            {
                progressBar.Invoke(ivb);
            }
            else
            {
                progressBar.Invalidate();
            }

            if (progressLabel.InvokeRequired)
            {
                progressLabel.Invoke(il);
            }
            else
            {
                progressLabel.Invalidate();
            }
        }

        /// <summary>
        /// Increments the progressBar's value by its step's value. Thread safe.
        /// </summary>
        public void PogressPerformStep()
        {
            // PerformStep adds Step to Value; Step is the value set through ProgressSetStep.
            CloseAction perf = new CloseAction(PerformProgressStep);
            if (progressBar.InvokeRequired)
            {
                progressBar.Invoke(perf);
            }
            else
            {
                progressBar.PerformStep();
            }
        }

        /// <summary>
        /// Set Create Button Text. Thread safe.
        /// </summary>
        public void setButtonText(string text)
        {
            // Invoke passes text in the object array to SetButtonCaption, which sets the same Text
            // property as the direct branch.
            SetTextCallback bt = new SetTextCallback(SetButtonCaption);
            if (exportButton.InvokeRequired)
            {
                exportButton.Invoke(bt, new object[] { text });
            }
            else
                exportButton.Text = text;

        }

        /// <summary>
        /// Set Progress Bar Label Text. Thread safe.
        /// </summary>
        public void SetProgressBarLabel(string text)
        {
            LabelSetter lt = new LabelSetter(SetLabelText);
            if (progressLabel.InvokeRequired)
            {
                progressLabel.Invoke(lt, new object[] { text });
            }
            else
                progressLabel.Text = text;
        }

        /// <summary>
        /// Set Progress Bar Progress. Thread safe.
        /// </summary>
        public void ProgressSetProgress(int value)
        {
            // Value must lie between Minimum and Maximum or ProgressBar throws
            // ArgumentOutOfRangeException; RunExport passes 0 and the current maximum.
            SetValueCallback vp = new SetValueCallback(SetProgressValue);
            if (progressBar.InvokeRequired)
            {
                progressBar.Invoke(vp, new object[] { value });
            }
            else
                progressBar.Value = value;
        }

        /// <summary>
        /// Set Progress Bar new Maximum Value. Thread safe.
        /// </summary>
        public void ProgressSetMax(int value)
        {
            // Uses the SetRangeCallback delegate type, like ProgressSetMin; only the target method
            // differs.
            SetRangeCallback pm = new SetRangeCallback(SetProgressMaximum);
            if (progressBar.InvokeRequired)
            {
                progressBar.Invoke(pm, new object[] { value });
            }
            else
                progressBar.Maximum = value;
        }

        /// <summary>
        /// Set Progress Bar new Minimum Value. Thread safe.
        /// </summary>
        public void ProgressSetMin(int value)
        {
            SetRangeCallback pm = new SetRangeCallback(SetProgressMinimum);
            if (progressBar.InvokeRequired)
            {
                progressBar.Invoke(pm, new object[] { value });
            }
            else
                progressBar.Minimum = value;
        }

        /// <summary>
        /// Set Progress Bar new Step Value. Thread safe.
        /// </summary>
        public void ProgressSetStep(int value)
        {
            // The step set here is what each PogressPerformStep call adds to the bar's value.
            LimitSetter ps = new LimitSetter(SetProgressStepSize);
            if (progressBar.InvokeRequired)
            {
                progressBar.Invoke(ps, new object[] { value });
            }
            else
                progressBar.Step = value;
        }

        /// <summary>
        /// Get reference to current form. Not thread safe, use "getForm"
        /// </summary>
        private Form1 GetThisForm()
        {
            // Meant to run on the UI thread as the target of the delegate in getForm.
            return this;
        }

        /// <summary>
        /// Get progress label text. Not thread safe, use "getLabel1"
        /// </summary>
        private string GetLabelText()
        {
            return progressLabel.Text;
        }

        /// <summary>
        /// Get Progress Bar value. Not thread safe.
        /// </summary>
        private int GetProgressValue()
        {
            return progressBar.Value;
        }

        /// <summary>
        /// Get Progress Bar Maximum value. Not thread safe.
        /// </summary>
        private int GetMaximumValue()
        {
            return progressBar.Maximum;
        }

        /// <summary>
        /// Repaint label. Not thread safe.
        /// </summary>
        private void InvalidateLabel()
        {
            progressLabel.Invalidate();
        }

        /// <summary>
        /// Repaint progress bar. Not thread safe.
        /// </summary>
        private void InvalidateProgressBar()
        {
            progressBar.Invalidate();
        }

        /// <summary>
        /// Increments the progressBar's value by its step's value. Not thread safe.
        /// </summary>
        private void PerformProgressStep()
        {
            progressBar.PerformStep();
        }

        /// <summary>
        /// Set Create Button Text. Not thread safe.
        /// </summary>
        private void SetButtonCaption(string text)
        {
            exportButton.Text = text;
        }

        /// <summary>
        /// Set Progress Bar Label Text. Not thread safe.
        /// </summary>
        private void SetLabelText(string text)
        {
            progressLabel.Text = text;
        }

        /// <summary>
        /// Set Progress Bar Progress.  Not thread safe.
        /// </summary>
        private void SetProgressValue(int value)
        {
            progressBar.Value = value;
        }

        /// <summary>
        /// Set Progress Bar new Maximum Value. Not thread safe.
        /// </summary>
        private void SetProgressMaximum(int value)
        {
            progressBar.Maximum = value;
        }

        /// <summary>
        /// Set Progress Bar new Minimum Value. Not thread safe.
        /// </summary>
        private void SetProgressMinimum(int value)
        {
            progressBar.Minimum = value;
        }

        /// <summary>
        /// Set Progress Bar new Step Value. Not thread safe.
        /// </summary>
        private void SetProgressStepSize(int value)
        {
            progressBar.Step = value;
        }

        /// <summary>
        /// Exchanges two neighbouring items by moving listItem one position left and listItem2 one
        /// position right, then writes both out again. Example: with listItem at 4 and listItem2 at
        /// 3, they end at 3 and 4. A user-defined item is first removed from the shared boxes and,
        /// after the move, appended again through AppendItemToBoxes, while a fixed item is
        /// rewritten in its own box by ShowItemValues. When both are user-defined, listItem is
        /// appended first, so its text comes before listItem2's in the shared boxes.
        /// </summary>
        private void SwapItems(ref ListItem listItem, ref ListItem listItem2)
        {
            if (listItem.userDefined && listItem2.userDefined)
            {
                // Both items are removed before either is appended, so each one's old text is gone
                // before the boxes are refilled.
                RemoveItemValue(listItem);
                RemoveItemValue(listItem2);
                listItem2.rightPosition += 1;
                listItem.rightPosition -= 1;
                AppendItemToBoxes(listItem);
                AppendItemToBoxes(listItem2);
            }
            else if (listItem.userDefined && !listItem2.userDefined)
            {
                // Only the user-defined item is removed and appended again; the fixed item just
                // has its own box rewritten.
                RemoveItemValue(listItem);
                listItem2.rightPosition += 1;
                listItem.rightPosition -= 1;
                AppendItemToBoxes(listItem);
                ShowItemValues(listItem2);
            }
            else if (!listItem.userDefined && listItem2.userDefined)
            {
                RemoveItemValue(listItem2);
                listItem2.rightPosition += 1;
                listItem.rightPosition -= 1;
                AppendItemToBoxes(listItem2);
                ShowItemValues(listItem);
            }
            else
            {
                // move the ListItem with the right position property 1 right
                listItem2.rightPosition += 1;
                // Neither item is user-defined, so no shared box is touched and each item is
                // rewritten in its own box.
                listItem.rightPosition -= 1;
                ShowItemValues(listItem);
                ShowItemValues(listItem2);
            }
        }

        /// <summary>
        /// Rebuilds the captions of entries 1 to 3 of defaultMaterialCombo, but only while the
        /// second tab, index 1, is selected. Each entry pairs one default-material box with its own
        /// localized label. A filled box puts its text into the caption, while an empty box gets a
        /// different localized caption without it. Entry 0 is left alone, and the combo must
        /// already hold at least four items or the indexer throws ArgumentOutOfRangeException.
        /// </summary>
        private void RefreshSummaryItems(object sender, EventArgs e)
        {
            int index = mainTabs.SelectedIndex;

            if (index == 1)
            {
                // Material one feeds entry 1, material two feeds entry 2 and material three feeds
                // entry 3.
                if (defaultMaterialOneBox.Text != "")
                {
                    defaultMaterialCombo.Items[1] = localization.GetText(ResourceStringDecoder.LookupString(4465)) + ResourceStringDecoder.LookupString(7037) + defaultMaterialOneBox.Text + ResourceStringDecoder.LookupString(4417) + localization.GetText(ResourceStringDecoder.LookupString(4446)) + ResourceStringDecoder.LookupString(4434);
                }
                else
                {
                    defaultMaterialCombo.Items[1] = localization.GetText(ResourceStringDecoder.LookupString(4432)) + ResourceStringDecoder.LookupString(4417) + localization.GetText(ResourceStringDecoder.LookupString(4446)) + ResourceStringDecoder.LookupString(4434);
                }

                if (defaultMaterialTwoBox.Text != "")
                {
                    defaultMaterialCombo.Items[2] = localization.GetText(ResourceStringDecoder.LookupString(4465)) + ResourceStringDecoder.LookupString(7037) + defaultMaterialTwoBox.Text + ResourceStringDecoder.LookupString(4417) + localization.GetText(ResourceStringDecoder.LookupString(4408)) + ResourceStringDecoder.LookupString(4434);
                }
                else
                {
                    defaultMaterialCombo.Items[2] = localization.GetText(ResourceStringDecoder.LookupString(4432)) + ResourceStringDecoder.LookupString(4417) + localization.GetText(ResourceStringDecoder.LookupString(4408)) + ResourceStringDecoder.LookupString(4434);
                }

                if (defaultMaterialThreeBox.Text != "")
                {
                    defaultMaterialCombo.Items[3] = localization.GetText(ResourceStringDecoder.LookupString(4465)) + ResourceStringDecoder.LookupString(7037) + defaultMaterialThreeBox.Text + ResourceStringDecoder.LookupString(4417) + localization.GetText(ResourceStringDecoder.LookupString(4365)) + ResourceStringDecoder.LookupString(4434);
                }
                else
                {
                    defaultMaterialCombo.Items[3] = localization.GetText(ResourceStringDecoder.LookupString(4432)) + ResourceStringDecoder.LookupString(4417) + localization.GetText(ResourceStringDecoder.LookupString(4365)) + ResourceStringDecoder.LookupString(4434);
                }
            }
        }

        private void HandleUnused(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Cancel the report creation.
        /// </summary>
        private void ExitApplication()
        {
            // Environment.Exit ends the whole process with exit code 0, not just the report run.
            Environment.Exit(0);
        }

        /// <summary>
        /// Switches the output between the single-file Excel format at index 0 and the browser
        /// format at any other index. It changes the check box caption and shows the path
        /// remembered for that format. When no path is remembered yet, the box is emptied and
        /// reportFormat is set, so that UpdateOutputPaths, which acts only on an empty box, builds
        /// the default path first.
        /// </summary>
        private void OnExportTypeChanged(object sender, EventArgs e)
        {
            int index = formatCombo.SelectedIndex;

            switch (index)
            {
                case 0:
                    // Index 0 is the Excel format; every other index falls to default and is
                    // treated as the browser format.
                    includeHeaderCheck.Text = localization.GetText(ResourceStringDecoder.LookupString(4383));

                    if (string.IsNullOrEmpty(singleFilePath))
                    {
                        outputPathBox.Text = string.Empty;
                        reportFormat = ExportedReportFormats.Excel;
                        UpdateOutputPaths();
                    }

                    // Whether the default was just built or a path was already remembered, the box
                    // now shows singleFilePath, so switching away and back brings the same path
                    // back.
                    outputPathBox.Text = singleFilePath;

                    break;

                default:
                    includeHeaderCheck.Text = localization.GetText(ResourceStringDecoder.LookupString(4585));

                    if (string.IsNullOrEmpty(multiFilePath))
                    {
                        outputPathBox.Text = string.Empty;
                        reportFormat = ExportedReportFormats.WebBrowser;
                        UpdateOutputPaths();
                    }

                    outputPathBox.Text = multiFilePath;

                    break;
            }

            // These run after the path is settled, for every index.
            ReadExportFormat();
            UpdateTemplateControls();
        }

        /// <summary>
        /// Fills templateCombo with the attribute files found by a lookup wildcard. The local model
        /// hides the form's model field and is used only for this search.
        /// </summary>
        private void LoadAttributeFiles()
        {
            // Retrieve all attribute files in the current runtime environment matching the wildcard
            Tekla.Structures.Model.Model model = new Tekla.Structures.Model.Model();
            List<string> templateFilenames =
                    GetAttributeFilesByWildcard(model, ResourceStringDecoder.LookupString(4592));

            FillComboBox(templateCombo, templateFilenames);
        }

        /// <summary>
        /// Replaces the combo's entries with processedStrings and keeps its previous text only if
        /// that text is still among them. storedValue is set to null when a match is found, so a
        /// non-null value after the loop means the old text is gone, and the text is then cleared.
        /// Example: old text "A" with the list {"A","B"} keeps "A", while with {"B"} the text
        /// becomes empty. A null list leaves the combo without items and clears the text, and any
        /// exception is caught and ignored.
        /// </summary>
        private void FillComboBox(ComboBox comboBox, List<string> processedStrings)
        {
            string storedValue = comboBox.Text;
            comboBox.Items.Clear();

            try
            {
                if (processedStrings != null)
                {
                    foreach (string processedString in processedStrings)
                    {
                        comboBox.Items.Add(processedString);
                        if (storedValue != null && storedValue == processedString)
                        {
                            storedValue = null;
                        }
                    }
                }

                if (storedValue != null)
                {
                    comboBox.Text = string.Empty;
                }
            }
            catch (Exception dex)
            {
                dex.ToString();
            }
        }
    }
}
