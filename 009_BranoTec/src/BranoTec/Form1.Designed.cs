/*
 * A Tekla dialog that collects report settings from its controls, copies them into static settings
 * on Excel, PropertyComparer and ReportEngine, and then runs an ExportCommand on a separate STA
 * thread. Eight groups of criterion accessors each return one of two parallel sets of combo boxes,
 * chosen by exportPlatesCheck at the moment of the call. The availableItems and selectedItems
 * lists are kept index-aligned with availableListBox and selectedListBox, so moving an item
 * changes the list and the box together. The export button works as a toggle: a click while the
 * export thread is still alive aborts that thread instead of starting another. When the form is
 * shown, saved settings are loaded first, and only then are the item lists rebuilt and the combo
 * sets shown.
 */
using System;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

using Tekla.Structures.Catalogs;
using Tekla.Structures.Dialog;
using Tekla.Structures.Dialog.UIControls;
using Tekla.Structures.Datatype;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;

using pelnovel;

namespace BranoTec
{
	public partial class Form1 : ApplicationFormBase
	{
		#region constants

		const int                           MinimumVersion = 1;
		const string                        ReportDisplayName = "CS Saw Report";
		const string                        ExportFileBaseName = "BranoTec_export";
		const int                           MaximumVersion = 2;
		#endregion

		TeklaMainWindow                     mainWindow;                     // TS mainwindow

		/// <summary>
		/// Public event hook. CloseForm unregisters it after closing the form, and only when it is
		/// not null.
		/// </summary>
		public Tekla.Structures.Model.Events _TSEvents;

		CSLocalization                      localization;                   // Localization Class

		/// <summary>
		/// Combined with the directory of the output path to name the folder that ExportReport
		/// creates before it exports.
		/// </summary>
		private string                      reportFileName = "";    		// Folder to store images temporary
		private string                      headerText = "ExcelMakroOrange4.xls";
		private string                      footerText = "ExcelMakroOrangeWithLogo.xls";
		Excel                               excelExporter;                  // Excel creation class

		/// <summary>
		/// Of these paths, only imagesFolder reaches the exporter, as Excel.ExportPathImages;
		/// BrowseOutputPath fills singleFilePath or multiFilePath according to reportFormat.
		/// </summary>
		string                              exportFolder;
		string                              imagesFolder;
		string                              singleFilePath;
		string                              multiFilePath;
		/// <summary>
		/// The two sort keys are copied from headerComboBox and sortKeyOneCombo on every export
		/// click, before the empty-selection check.
		/// </summary>
		string                              sortKeyTwo;

		string                              sortKeyOne;
		/// <summary>
		/// Written by StoreFilterIndex whenever the selection in filterCombo changes.
		/// </summary>
		int                                 lastFilterIndex;
		int                                 faceAreaNettoIndex = -1;

		/// <summary>
		/// The work plane that is restored and committed when a running export is aborted.
		/// </summary>
		public Tekla.Structures.Model.TransformationPlane savePlane;
		/// <summary>
		/// Entries line up by index with availableListBox; MoveToSelected reads this list using the
		/// box's SelectedIndex.
		/// </summary>
		ArrayList                           availableItems;                 // Selection criteria ALL
		/// <summary>
		/// Built anew on every export click, including a click that ends in an abort.
		/// </summary>
		ReportEngine                        exportJob =         null;
		Tekla.Structures.Model.Model        model;
		/// <summary>
		/// Entries line up by index with selectedListBox; rightPosition holds each item's place in
		/// this list.
		/// </summary>
		ArrayList                           selectedItems;                  // Selection criteria Selected
		/// <summary>
		/// Only user-defined items created in MoveToSelected are appended here.
		/// </summary>
		ArrayList                           allItems;
		/// <summary>
		/// Stays null until the first export. While it is alive, the next export click aborts it.
		/// </summary>
		Thread                              exportThread =      null;       // Export thread

		/// <summary>
		/// Starts as Excel. ReadExportFormat sets it from formatCombo, and the save-dialog filter
		/// and template controls depend on it.
		/// </summary>
		ExportedReportFormats reportFormat = ExportedReportFormats.Excel;

		private IContainer                  components;
		private SaveFileDialog              saveDialog;
		private OpenFileDialog              openDialog;
		private Button                      exportButton;
		private ProgressBar                 progressBar;
		private Label                       progressLabel;
		private ComboBox                    unitsCombo;
		private SaveLoad                    saveLoadControl;
		private GroupBox                    exportGroup;
		private Button                      browseButton;
		private Button                      cancelButton;
		private TabControl                  mainTabs;
		private TabPage                     generalTab;
		private TabPage                     criteriaTab;
		private TabPage                     outputTab;
		private PictureBox                  logoBox;
		private Label                       titleLabel;
		private Label                       subtitleLabel;
		private TextBox                     outputPathBox;
		private Label                       outputPathLabel;
		private ComboBox                    sortOrderCombo;
		private GroupBox                    optionsGroup;
		private CheckBox                    showWeightCheck;
		private CheckBox                    showLengthCheck;
		private CheckBox                    showAreaCheck;
		private CheckBox                    showSurfaceCheck;
		private HelpProvider                helpProvider;
		private TabPage                     settingsTab;
		private ComboBox                    prefixCombo;
		private Label                       prefixLabel;
		private Label                       sortLabel;
		private Label                       groupLabel;
		private TextBox                     customSuffixBox;
		private TextBox                     customPrefixBox;
		private ComboBox                    suffixCombo;
		private Label                       suffixLabel;
		private CheckBox                    includeHeaderCheck;
		private Button                      addButton;
		private Button                      removeButton;
		private Button                      moveUpButton;
		private Button                      moveDownButton;
		private ListBox                     selectedListBox;
		private ListBox                     availableListBox;
		private GroupBox                    dimensionsGroup;
		private NumericUpDown               angleNumeric;
		private Label                       angleLabel;
		private NumericUpDown               weightNumeric;
		private Label                       weightLabel;
		private NumericUpDown               surfaceNumeric;
		private Label                       surfaceLabel;
		private NumericUpDown               lengthNumeric;
		private Label                       lengthLabel;
		private GroupBox                    materialGroup;
		private GroupBox                    sortGroup;
		private ComboBox                    primarySortCombo;
		private Label                       primarySortLabel;
		private ComboBox                    groupingCombo;
		private Label                       groupingLabel;
		private TextBox                     hasCutsBox;
		private TextBox                     hasHolesBox;
		private TextBox                     crossSectionImagesBox;
		private TextBox                     anglesBox;
		private TextBox                     authorBox;
		private TextBox                     dateBox;
		private TextBox                     revisionBox;
		private TextBox                     projectBox;
		private TextBox                     lengthFormatBox;
		private TextBox                     amountBox;
		private TextBox                     assemblyPosBox;
		private TextBox                     angleFormatBox;
		private TextBox                     countFormatBox;
		private TextBox                     lengthGrossBox;
		private Label                       lengthUnitLabel;
		private Label                       weightUnitLabel;
		private TextBox                     selectionBoxOne;
		private TextBox                     concreteMaterialBox;
		private TextBox                     selectionBoxThree;
		private TextBox                     otherMaterialBox;
		private ComboBox                    angleCutCombo;
		private Label                       angleCutLabel;
		private ComboBox                    exceptRectangleCombo;
		private Label                       exceptRectangleLabel;
		private ComboBox                    showAngleShapesCombo;
		private Label                       showAngleShapesLabel;
		private ComboBox                    defaultMaterialCombo;
		private Label                       defaultMaterialLabel;
		private MaterialCatalog             firstMaterialCatalog;
		private MaterialCatalog             concreteCatalog;
		private MaterialCatalog             thirdMaterialCatalog;
		private TextBox                     defaultMaterialThreeBox;
		private TextBox                     defaultMaterialTwoBox;
		private TextBox                     defaultMaterialOneBox;
		private TabPage                     detailTab;
		private Label                       beamLabel;
		private Label                       columnLabel;
		private ComboBox                    profileCombo;
		private ComboBox                    basicEighthCombo;
		private Label                       profileLabel;
		private ComboBox                    materialCombo;
		private ComboBox                    basicSeventhCombo;
		private Label                       materialLabel;
		private ComboBox                    gradeCombo;
		private ComboBox                    basicSixthCombo;
		private Label                       gradeLabel;
		private ComboBox                    finishCombo;
		private ComboBox                    basicFifthCombo;
		private Label                       finishLabel;
		private ComboBox                    coatingCombo;
		private ComboBox                    basicFourthCombo;
		private Label                       coatingLabel;
		private ComboBox                    treatmentCombo;
		private ComboBox                    basicThirdCombo;
		private Label                       treatmentLabel;
		private ComboBox                    weldCombo;
		private ComboBox                    basicSecondCombo;
		private ComboBox                    boltCombo;
		private Label                       weldLabel;
		private Label                       boltLabel;
		private TextBox                     lengthTextBox;
		private TextBox                     volumeSumBox;
		private TextBox                     heightTextBox;
		private TextBox                     lengthNettoSumBox;
		private TextBox                     lengthGrossSumBox;
		private TextBox                     areaTextBox;
		private TextBox                     faceAreaNettoBox;
		private TextBox                     countTextBox;
		private TextBox                     faceAreaNettoSumBox;
		private TextBox                     notesTextBox;
		private CheckBox                    showTotalsCheck;
		private CheckBox                    showSubTotalsCheck;
		private ComboBox                    basicFirstCombo;
		private CheckBox                    groupByFirstCheck;
		private Label                       groupCheckLabel;
		private CheckBox                    exportPlatesCheck;
		private CheckBox                    exportBeamsCheck;
		private PictureBox                  previewBoxOne;
		private PictureBox                  previewBoxTwo;
		private PictureBox                  previewBoxThree;
		private PictureBox                  previewBoxFour;
		private PictureBox                  previewBoxFive;
		private PictureBox                  previewBoxSix;
		private PictureBox                  previewBoxSeven;
		private PictureBox                  previewBoxEight;
		private TextBox                     finishBox;
		private TextBox                     nameBox;
		private TextBox                     classAttributeBox;
		private ComboBox                    sortKeyOneCombo;
		private ComboBox                    headerComboBox;
		private Label                       sortKeyLabel;
		private ComboBox                    filterCombo;
		private TextBox                     filterTextBox;
		private Label                       filterLabel;
		private ComboBox                    sheetHeightCombo;
		private GroupBox                    viewGroup;
		private Label                       fontSizeLabel;
		private Label                       showImagesLabel;
		private NumericUpDown               fontSizeNumeric;
		private ComboBox                    showImagesCombo;
		private Label                       templateLabel;
		private ComboBox                    criteriumSlotEight;
		private ComboBox                    criteriumSlotSeven;
		private ComboBox                    criteriumSlotSix;
		private ComboBox                    criteriumSlotFive;
		private ComboBox                    criteriumSlotFour;
		private ComboBox                    criteriumSlotThree;
		private ComboBox                    criteriumSlotTwo;
		private ComboBox                    criteriumSlotOne;
		private CheckBox                    considerAssembliesCheck;
		private TextBox                     ordinalBox;
		private TextBox                     positionBox;
		private TextBox                     nameBox2;
		private TextBox                     profileBox;
		private TextBox                     lengthBox;
		private TextBox                     viewFrontStartBox;
		private TextBox                     quantityBox;
		private TextBox                     lengthTotalBox;
		private ComboBox                    runToolCombo;
		private Label                       runToolLabel;
		private TextBox                     scaleFactorBox;
		private CheckBox                    includeWeightCheck;
		private Label                       scaleLabel;
		private ComboBox                    formatCombo;
		private Label                       templateNameLabel;
		private Label                       formatLabel;
		private ComboBox                    templateCombo;

		public bool numberingValid = true;

		/// <summary>
		/// Stores the Tekla main window.
		/// </summary>
		/// <param name="teklaMainWindow"></param>
		public Form1(TeklaMainWindow teklaMainWindow)
		{
			// The parameterless constructor below does not set the main window, so it stays null
			// there; both constructors set up globals before localizing the form.
			this.mainWindow     = teklaMainWindow;

			initGlobalVals();
			localization        = new CSLocalization(GetResourcesPath());
			localization.Localize(this);
		}

		/// <summary>
		/// Same as the constructor above, except that no Tekla main window is stored.
		/// </summary>
		public Form1()
		{
			initGlobalVals();
			localization        = new CSLocalization(GetResourcesPath());
			localization.Localize(this);
		}

		/// <summary>
		/// Gives dialogs such as UserDefinedDialog access to the form's localization.
		/// </summary>
		public CSLocalization CSLocalization
		{
			get {return localization;}
		}

        // bringing the 8 comboboxes / text fields to one place, used for distinguishing between plates / beams and cols models

		#region 8 ComboBox getters //Properties for getting first 8 comboboxes depending on export type.

		public int EightCriteriumIndex
		{
			// Each of the eight slots has three accessors, for the combo, its index and its item,
			// and all of them read exportPlatesCheck when called. Ticking or clearing the box
			// therefore switches every accessor between the criteriumSlot combos and the basic
			// combos.
			get {return exportPlatesCheck.Checked ?	criteriumSlotEight.SelectedIndex : basicEighthCombo.SelectedIndex;}
		}

		public ComboBox EighthCriterium
		{
			get {return exportPlatesCheck.Checked ?	criteriumSlotEight : basicEighthCombo;}
		}

		/// <summary>
		/// A SelectedItem that is not a ListItem makes the cast throw; the empty catch turns that
		/// into a null result. No selection also gives null.
		/// </summary>
		public ListItem eighthCriteriumItem
		{
			get 
			{
				ListItem item = null;
				try 
				{
					item = (exportPlatesCheck.Checked ?	(ListItem)criteriumSlotEight.SelectedItem : (ListItem)basicEighthCombo.SelectedItem) ;
				}
				catch
				{
				}
				return item;
			}
		}

		public ComboBox FifthCriterium
		{
			get {return exportPlatesCheck.Checked ?	criteriumSlotFive : basicFifthCombo;}
		}

		public int FifthCriteriumIndex
		{
			get {return exportPlatesCheck.Checked ?	criteriumSlotFive.SelectedIndex : basicFifthCombo.SelectedIndex;}
		}

		/// <summary>
		/// Same switch and null-on-failed-cast rule as the eighth item accessor.
		/// </summary>
		public ListItem FifthCriteriumItem
		{
			get
			{
				ListItem item = null;
				try 
				{
					item = (exportPlatesCheck.Checked ?	(ListItem)criteriumSlotFive.SelectedItem : (ListItem)basicFifthCombo.SelectedItem);
				}
				catch
				{
				}
				return item;
			}
		}

		public ComboBox FirstCriterium
		{
			get {return exportPlatesCheck.Checked ?	criteriumSlotOne : basicFirstCombo;}
		}

		public int FirstCriteriumIndex
		{
			get {return exportPlatesCheck.Checked ?	criteriumSlotOne.SelectedIndex : basicFirstCombo.SelectedIndex;}
		}

		/// <summary>
		/// Returns null when the combo that is active for the current export type has no selected
		/// ListItem.
		/// </summary>
		public ListItem FirstCriteriumItem
		{
			get
			{
				ListItem item = null;
				try 
				{
					item = (exportPlatesCheck.Checked ?	(ListItem)criteriumSlotOne.SelectedItem : (ListItem)basicFirstCombo.SelectedItem);
				}
				catch
				{
				}
				return item;
			}
		}

		public ComboBox FourthCriterium
		{
			get {return exportPlatesCheck.Checked ?	criteriumSlotFour : basicFourthCombo;}
		}

		public int FourthCriteriumIndex
		{
			get {return exportPlatesCheck.Checked ?	criteriumSlotFour.SelectedIndex : basicFourthCombo.SelectedIndex;}
		}

		public ListItem FourthCriteriumItem
		{
			get
			{
				ListItem item = null;
				try 
				{
					item = (exportPlatesCheck.Checked ?	(ListItem)criteriumSlotFour.SelectedItem : (ListItem)basicFourthCombo.SelectedItem);
				}
				catch
				{
				}
				return item;
			}
		}

		public ComboBox SecondCriterium
		{
			get {return exportPlatesCheck.Checked ?	criteriumSlotTwo : basicSecondCombo;}
		}

		public int SecondCriteriumIndex
		{
			get {return exportPlatesCheck.Checked ?	criteriumSlotTwo.SelectedIndex : basicSecondCombo.SelectedIndex;}
		}

		public ListItem SecondCriteriumItem
		{
			get
			{
				ListItem item = null;
				try 
				{
					item = (exportPlatesCheck.Checked ?	(ListItem)criteriumSlotTwo.SelectedItem : (ListItem)basicSecondCombo.SelectedItem);
				}
				catch
				{
				}
				return item;
			}
		}

		public ComboBox SeventhCriterium
		{
			get {return exportPlatesCheck.Checked ?	criteriumSlotSeven : basicSeventhCombo;}
		}

		public int SeventhCriteriumIndex
		{
			get {return exportPlatesCheck.Checked ?	criteriumSlotSeven.SelectedIndex : basicSeventhCombo.SelectedIndex;}
		}

		public ListItem SeventhCriteriumItem
		{
			get
			{
				ListItem item = null;
				try 
				{
					item = (exportPlatesCheck.Checked ?	(ListItem)criteriumSlotSeven.SelectedItem : (ListItem)basicSeventhCombo.SelectedItem);
				}
				catch
				{
				}
				return item;
			}
		}

		public ComboBox SixthCriterium
		{
			get {return exportPlatesCheck.Checked ?	criteriumSlotSix : basicSixthCombo;}
		}

		public int SixthCriteriumIndex
		{
			get {return exportPlatesCheck.Checked ?	criteriumSlotSix.SelectedIndex : basicSixthCombo.SelectedIndex;}
		}

		public ListItem SixthCriteriumItem
		{
			get
			{
				ListItem item = null;
				try 
				{
					item = (exportPlatesCheck.Checked ?	(ListItem)criteriumSlotSix.SelectedItem : (ListItem)basicSixthCombo.SelectedItem);
				}
				catch
				{
				}
				return item;
			}
		}

		public ComboBox ThirdCriterium
		{
			get {return exportPlatesCheck.Checked ?	criteriumSlotThree : basicThirdCombo;}
		}

		public int ThirdCriteriumIndex
		{
			get {return exportPlatesCheck.Checked ?	criteriumSlotThree.SelectedIndex : basicThirdCombo.SelectedIndex;}
		}

		public ListItem ThirdCriteriumItem
		{
			get
			{
				ListItem item = null;
				try 
				{
					item = (exportPlatesCheck.Checked ?	(ListItem)criteriumSlotThree.SelectedItem : (ListItem)basicThirdCombo.SelectedItem);
				}
				catch
				{
				}
				return item;
			}
		}

		#endregion

		/// <summary>
		/// The loading state is set only around LoadSettings. The item lists are rebuilt after it
		/// is cleared, and the combo set is then shown according to the exportPlatesCheck value
		/// just loaded.
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			SetLoadingState(true);
			LoadSettings();
			SetLoadingState(false);

			RebuildItemLists();
			this.SetComboVisibility(this.exportPlatesCheck.Checked);
		}

        #region handled by visual studio, on event the function gets executed...

		/// <summary>
		/// Index 0 selects Excel; any other index, including -1 for no selection, selects the web
		/// browser format.
		/// </summary>
		private void ReadExportFormat()
		{
			this.reportFormat = ((formatCombo.SelectedIndex == 0) ?	ExportedReportFormats.Excel : ExportedReportFormats.WebBrowser);
		}

		/// <summary>
		/// Sets the save-dialog filter to .xls for Excel and to .htm otherwise; BrowseOutputPath
		/// calls it before the dialog opens.
		/// </summary>
		private void UpdateSaveFilter()
		{
			if (this.reportFormat == ExportedReportFormats.Excel)
			{
				saveDialog.Filter = "Excel files (*.xls)|*.xls";
				return;
			}
			saveDialog.Filter = "HTML pages (*.htm)|*.htm";
		}

		/// <summary>
		/// The template choice applies only to non-Excel output, so for Excel the combo and its
		/// label are disabled.
		/// </summary>
		private void UpdateTemplateControls()
		{
			bool enabled = (this.reportFormat != ExportedReportFormats.Excel);
			this.templateCombo.Enabled = enabled;
			this.templateNameLabel.Enabled = enabled;
		}

		/// <summary>
		/// Does nothing when the available box is empty, has no selection, or when availableItems
		/// has not been built.
		/// </summary>
		private void MoveToSelected(object a, EventArgs c)
        {
			int count = this.availableListBox.Items.Count;
			if ((count == 0) || (this.availableListBox.SelectedItems.Count <= 0) || (availableItems == null))
			{
				return;
			}
			// Relies on availableItems being index-aligned with availableListBox.
			ListItem item = (ListItem)this.availableItems[this.availableListBox.SelectedIndex];
			// A user-defined entry works as a generator: it stays in the available list, and each
			// use adds a new item named by the dialog text.
			if (item.userDefined)
			{
				UserDefinedDialog dlg = new UserDefinedDialog(this);
				// When the dialog is cancelled or the text is empty, nothing is added.
				if((dlg.ShowDialog(this) == DialogResult.OK)&& (dlg.GetText() != ""))
				{
					// The new item's position is the current selected count, so it lands at the
					// end; for example, with three selected items it gets position 3.
					ListItem temp = new ListItem(ListItem.ItemType.USER_DEFINED, dlg.GetText(), dlg.GetText(), 0, this.selectedItems.Count, true, true);
					// When AppendItemToBoxes reports failure, the item is added to none of the
					// lists.
					if (this.AppendItemToBoxes(temp) == false)
						return;
					this.selectedItems.Add(temp);
					this.selectedListBox.Items.Add(temp);
					this.allItems.Add(temp);
					// Adding the item can reset the criterion combos, so RestoreCriteria puts back
					// their earlier indices.
					this.RestoreCriteria();
				}
			}
			else
			{
				// Saved before the removals below so the selection can be placed again.
				int savePosition = this.availableListBox.SelectedIndex;

				item.selected = true;
				item.rightPosition = this.selectedListBox.Items.Count;
				ShowItemValues(item);
				// The item leaves both available structures at the same index, which keeps list
				// and box aligned.
				this.selectedListBox.Items.Add(this.availableItems[savePosition]);
				this.selectedItems.Add(item);
				this.availableItems.RemoveAt(savePosition);
				this.availableListBox.Items.RemoveAt(savePosition);
				ListItem.ItemType type = item.type;
				// Reselects at the same index, or at the new last entry when the removed item was
				// last. For example, with five items and index 4 selected, four remain and index 3
				// is selected.
				if (this.availableListBox.Items.Count > 0)
				{
					if (savePosition >= 0)
					{
						if (savePosition < this.availableListBox.Items.Count)
						{
							this.availableListBox.SelectedIndex = savePosition;
						}
						else
						{
							this.availableListBox.SelectedIndex = this.availableListBox.Items.Count - 1;
						}
					}
					else
					{
						this.availableListBox.SelectedIndex = 0;
					}
				}
				// Uses the type read before the removal to update the button states for that kind
				// of item.
				this.SetGreyButtons(type, true);
			}
		}

		/// <summary>
		/// Saves the index of every active criterion combo, resets the display, and writes the
		/// indices back. It depends on the reset leaving each combo with at least as many entries
		/// as before.
		/// </summary>
		private void RestoreCriteria()
		{
			int firstCriteriumSaveIndex = this.FirstCriteriumIndex;
			int secondCriteriumSaveIndex = this.SecondCriteriumIndex;
			int thirdCriteriumSaveIndex = this.ThirdCriteriumIndex;
			int fourhCriteriumSaveIndex = this.FourthCriteriumIndex;
			int fifthCriteriumSaveIndex = this.FifthCriteriumIndex;
			int sixthCriteriumSaveIndex = this.SixthCriteriumIndex;
			int seventhCriteriumSaveIndex = this.SeventhCriteriumIndex;
			int eighthCriteriumSaveIndex = this.EightCriteriumIndex;

			this.ResetDisplayState();

			this.FirstCriterium.SelectedIndex = firstCriteriumSaveIndex;
			this.SecondCriterium.SelectedIndex = secondCriteriumSaveIndex;
			this.ThirdCriterium.SelectedIndex = thirdCriteriumSaveIndex;
			this.FourthCriterium.SelectedIndex = fourhCriteriumSaveIndex;
			this.FifthCriterium.SelectedIndex = fifthCriteriumSaveIndex;
			this.SixthCriterium.SelectedIndex = sixthCriteriumSaveIndex;
			this.SeventhCriterium.SelectedIndex = seventhCriteriumSaveIndex;
			this.EighthCriterium.SelectedIndex = eighthCriteriumSaveIndex;
		}

		/// <summary>
		/// Renumbers rightPosition to 0..n-1 in list order and refreshes only the items that
		/// changed. For example, positions 0, 2 and 3 become 0, 1 and 2, and only the last two are
		/// refreshed.
		/// </summary>
		private void RenumberRightPositions(object a, EventArgs c)
		{
			int num2 = 0;
			foreach (ListItem item in this.selectedItems)
			{
				if (item.rightPosition != num2)
				{
					item.rightPosition = num2;
					this.ShowItemValues(item);
				}
				num2++;
			}
		}

		private void BrowseOutputPath(object a, EventArgs c)
		{

			DialogResult result;
			this.UpdateSaveFilter();
			
			// After OK, the chosen file goes into the text box and into the single-file or
			// multi-file path that matches the current format. Focus returns to the text box
			// whatever the result.
			if ((result = saveDialog.ShowDialog(this)) == DialogResult.OK)
			{
				outputPathBox.Text = saveDialog.FileName;
				if (this.reportFormat == ExportedReportFormats.Excel)
				{
					this.singleFilePath = saveDialog.FileName;
				}
				else
				{
					this.multiFilePath = saveDialog.FileName;
				}
			}

			outputPathBox.Select();
		}

		private void ExportReport(object a, EventArgs c)
		{
            // create the folder to hold the images
			try
			{
				// GetDirectoryName and CreateDirectory can throw for an empty or malformed path.
				// The empty catch swallows that, so the export goes on without the folder.
				string folder = Path.Combine(Path.GetDirectoryName(outputPathBox.Text), this.reportFileName);
				if (!Directory.Exists(folder))
				{
					Directory.CreateDirectory(folder);
				}
			}
			catch{}

			this.sortKeyTwo = this.headerComboBox.Text;
			this.sortKeyOne = this.sortKeyOneCombo.Text;
		
			// Exits before any static exporter settings change, so a refused export leaves the
			// previous settings in place.
			if (this.selectedItems.Count == 0)
			{
				this.progressLabel.Text = this.localization.GetText("Error: Nothing selected");
				return;
			}

			// The sheet height is the combo index plus 3; for example, index 2 gives 5.
			Excel.ViewHeight            = this.sheetHeightCombo.SelectedIndex + 3;
			// Parses the control's text, not its Value, so the text must be a plain integer.
			Excel.ViewFontSize          = (int) int.Parse(this.fontSizeNumeric.Text);
			Excel.ViewShowImagesOf      = this.showImagesCombo.SelectedIndex;
			Excel.ExportPathFile        = outputPathBox.Text;
			Excel.ExportPathImages      = imagesFolder;
			Excel.nrAllObjects          = 1;
			Excel.decLength             = (int) this.lengthNumeric.Value;
			Excel.decSurface            = (int) this.surfaceNumeric.Value;
			Excel.decWeight             = (int) this.weightNumeric.Value;
			Excel.decAngle              = (int) this.angleNumeric.Value;
			Excel.angleCut              = this.angleCutCombo.SelectedIndex;
			Excel.selectedItems         = this.selectedItems;

			// Indices 1 to 3 take the default material from the matching text box; index 0 or no
			// selection gives an empty material.
			if (this.defaultMaterialCombo.SelectedIndex == 1)
			{
				Excel.defaultMaterial   = this.defaultMaterialOneBox.Text;
			}
			else if (this.defaultMaterialCombo.SelectedIndex == 2)
			{
				Excel.defaultMaterial   = this.defaultMaterialTwoBox.Text;
			}
			else if (this.defaultMaterialCombo.SelectedIndex == 3)
			{
				Excel.defaultMaterial   = this.defaultMaterialThreeBox.Text;
			}
			else
			{
				Excel.defaultMaterial   = "";
			}

			// RunML069Tool is true only at index 0. showAngleShapes is false only at index 1, so
			// index 0, 2 or -1 makes it true. exceptRectangle is true only at index 1.
			Excel.RunML069Tool = (this.runToolCombo.SelectedIndex == 0);
			Excel.showAngleShapes       = (this.showAngleShapesCombo.SelectedIndex == 1) ? false : true;
            Excel.exceptRectangle       = (this.exceptRectangleCombo.SelectedIndex == 1) ? true : false;
			Excel.groupByFirst          = groupByFirstCheck.Checked;
			Excel.considerAssemblies    = considerAssembliesCheck.Checked;
			Excel.showSubTotals         = showSubTotalsCheck.Checked;
			Excel.showTotals            = showTotalsCheck.Checked;
			Excel.exportBeamsAndCols    = exportBeamsCheck.Checked;
			Excel.exportPlates          = exportPlatesCheck.Checked;
			Excel.TemplateName          = templateCombo.SelectedItem as string;

			// The criterion order used for sorting comes from GetSelectedItems, which runs at this
			// point.
			PropertyComparer.criteriumOrder = this.GetSelectedItems();

			// Each ReportEngine setting is taken from the control assigned to it here. Combo
			// indices are passed as they are, so no selection gives -1.
			ReportEngine.MaximumAngle       = unitsCombo.SelectedIndex;
			ReportEngine.SegmentCount       = sortOrderCombo.SelectedIndex;
			ReportEngine.IncludeSawCuts     = showSurfaceCheck.Checked;
			ReportEngine.IncludeHoleCuts    = showAreaCheck.Checked;
			ReportEngine.IncludeMiterCuts   = showLengthCheck.Checked;
			ReportEngine.IncludeNotchCuts   = showWeightCheck.Checked;
			ReportEngine.HoleFilterMode     = groupingCombo.SelectedIndex;
			ReportEngine.SortColumn         = primarySortCombo.SelectedIndex;
			ReportEngine.FirstRowIndex      = prefixCombo.SelectedIndex;
			ReportEngine.SecondRowIndex     = suffixCombo.SelectedIndex;
			ReportEngine.CheckMinimumLength = includeWeightCheck.Checked;
			ReportEngine.MinimumLength      = Convert.ToDouble(scaleFactorBox.Text.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
			
			// An empty box falls back to "Author", and the suffix box below falls back to
			// "Subject".
			if (customPrefixBox.Text == "")
			{
				ReportEngine.ProjectName    = "Author";
			}
			else
			{
				ReportEngine.ProjectName    = customPrefixBox.Text;
			}
			
			if (this.customSuffixBox.Text == "")
			{
				ReportEngine.ReportTitle    = "Subject";
			}
			else
			{
				ReportEngine.ReportTitle    = this.customSuffixBox.Text;
			}

			// The path is passed through Translate only when it is not empty and has no invalid
			// characters.
			if (outputPathBox.Text.Length > 0 && !this.HasInvalidFileNameChars(outputPathBox.Text))
			{
				outputPathBox.Text = Translate(outputPathBox.Text);
			}

			this.exportJob = new ReportEngine(this.getForm());

			// A live export thread means this click is a stop request. The thread is aborted, COM
			// objects are released, the saved work plane is restored and committed, Excel is
			// closed, and the button and progress display are reset.
			if (this.exportThread != null)
			{
				if (this.exportThread.IsAlive)
				{
					this.exportThread.Abort();
					ReportEngine.ReleaseCom(this.exportThread);
					this.model.GetWorkPlaneHandler().SetCurrentTransformationPlane(this.savePlane);
					this.model.CommitChanges();
					this.CloseExcel();
					this.SetProgressBarLabel(this.localization.GetText("Execution aborted") + ".");
					this.setButtonText(this.localization.GetText("Export"));
					this.ProgressSetProgress(0);
					return;
				}
			}

			ExportCommand command = new ExportCommand();
			command.Owner = this;
			// Reads formatCombo directly rather than the reportFormat field, using the same rule:
			// index 0 means Excel.
			command.ReportFormat = (this.formatCombo.SelectedIndex == 0) ? ExportedReportFormats.Excel : ExportedReportFormats.WebBrowser;

			this.exportThread = new Thread(new ThreadStart(command.Run));
			// The apartment state must be set before Start, so this order is required; the thread
			// runs the export in a single-threaded apartment.
			this.exportThread.SetApartmentState(ApartmentState.STA);
			// The button reads "Stop" while the thread runs, which matches the abort branch above.
			this.setButtonText(this.localization.GetText("Stop"));
			this.exportThread.Start();
		}

		private void CloseForm(object a, EventArgs c)
		{
			// The form is closed first. Any exception from unregistering the Tekla events
			// afterwards is ignored.
			this.Close();
			try
			{
				if (this._TSEvents != null)
				{
					this._TSEvents.UnRegister();
				}
			}
			catch (Exception)
			{
			}
		}

		private void RefreshFilterState(object a, EventArgs c)
		{
			// The filter combo is enabled when at least one of the two sort key texts is not
			// empty; the on-change handler below applies the same rule.
			if (this.sortKeyOneCombo.Text == "" && this.headerComboBox.Text == "")
			{
				this.filterCombo.Enabled = false;
				return;
			}
			this.filterCombo.Enabled = true;
		}

		private void StoreFilterIndex(object a, EventArgs c)
		{
			this.lastFilterIndex = this.filterCombo.SelectedIndex;
		}

		private void RefreshFilterStateOnChange(object a, EventArgs c)
		{
			if (this.sortKeyOneCombo.Text == "" && this.headerComboBox.Text == "")
			{
				this.filterCombo.Enabled = false;
				return;
			}
			this.filterCombo.Enabled = true;
		}

		private void UpdateSuffixEnabled(object a, EventArgs c)
		{
			// The custom suffix box is editable only at index 0. The prefix handler below uses the
			// same rule for its own box.
			if (this.suffixCombo.SelectedIndex == 0)
			{
				this.customSuffixBox.Enabled = true;
				return;
			}
			this.customSuffixBox.Enabled = false;
		}

		private void UpdatePrefixEnabled(object a, EventArgs c)
		{
			if (this.prefixCombo.SelectedIndex == 0)
			{
				this.customPrefixBox.Enabled = true;
				return;
			}
			this.customPrefixBox.Enabled = false;
		}

		/// <summary>
		/// Returns true when any selected item has an empty name. The loop checks every item and
		/// does not stop at the first match.
		/// </summary>
		private bool HasUserDefinedItem()
		{
			bool found = false;
			foreach (object item in this.selectedItems)
			{
				if (((ListItem)item).name == "")
				{
					found = true;
				}
			}
			return found;
		}

		/// <summary>
		/// The whole path is checked against the invalid path characters first, because a path that
		/// fails that check could make Path.GetFileName throw. Only the file-name part is then
		/// checked against the invalid file-name characters, because separators such as '\' are
		/// allowed in a path but not in a name. For example, "C:\out\a?b.xls" passes the first
		/// check and fails on '?' in "a?b.xls".
		/// </summary>
		private bool HasInvalidFileNameChars(string path)
		{
			char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
			char[] invalidPathChars = Path.GetInvalidPathChars();

			foreach (char ch in invalidPathChars)
			{
				if (path.Contains(ch.ToString()))
				{
					return true;
				}
			}

			string fileName = Path.GetFileName(path);
			foreach (char ch in invalidFileNameChars)
			{
				if (fileName.Contains(ch.ToString()))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Calls RefreshForm.
		/// </summary>
		private void OnRefreshClick(object a, EventArgs c)
		{
			this.RefreshForm();
		}

		#endregion
	}
}
