using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Tekla.Structures.Dialog;
using Tekla.Structures.Dialog.UIControls;

namespace BranoTec
{
	public partial class Form1 : ApplicationFormBase
	{
		#region Windows Form Designer generated code

		/// <summary>
		/// Creates the controls, lays them out on the five tab pages and wires the handlers. The
		/// settings controls are bound to attributes under their own names, so the dialog's
		/// attribute files (and the save/load bar) keep them.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));

			this.saveDialog = new SaveFileDialog();
			this.openDialog = new OpenFileDialog();
			this.helpProvider = new HelpProvider();
			this.saveLoadControl = new SaveLoad { Name = "saveLoadControl", Location = new Point(0, 0), Size = new Size(560, 28) };
			this.logoBox = new PictureBox { Name = "logoBox", Location = new Point(10, 32), Size = new Size(48, 48), SizeMode = PictureBoxSizeMode.Zoom };
			this.logoBox.Image = Image.FromStream(new MemoryStream((byte[])resources.GetObject("logoBox.Image")));
			this.titleLabel = new Label { Name = "titleLabel", Text = ReportDisplayName, Location = new Point(70, 36), Size = new Size(300, 20), Font = new Font(Font, FontStyle.Bold) };
			this.subtitleLabel = new Label { Name = "subtitleLabel", Text = "Part and saw list of the model", Location = new Point(70, 58), Size = new Size(300, 20) };

			// Main tab pages
			this.mainTabs = new TabControl { Name = "mainTabs", Location = new Point(5, 85), Size = new Size(550, 345) };
			this.generalTab = new TabPage { Name = "generalTab", Text = "Columns" };
			this.criteriaTab = new TabPage { Name = "criteriaTab", Text = "Sorting" };
			this.settingsTab = new TabPage { Name = "settingsTab", Text = "Parts" };
			this.outputTab = new TabPage { Name = "outputTab", Text = "Output" };
			this.detailTab = new TabPage { Name = "detailTab", Text = "Images" };
			this.mainTabs.TabPages.AddRange(new TabPage[] { this.generalTab, this.criteriaTab, this.settingsTab, this.outputTab, this.detailTab });

			// Export bar
			this.exportGroup = new GroupBox { Name = "exportGroup", Location = new Point(5, 435), Size = new Size(550, 75) };
			this.progressBar = new ProgressBar { Name = "progressBar", Location = new Point(10, 18), Size = new Size(350, 20), Step = 1 };
			this.progressLabel = new Label { Name = "progressLabel", Location = new Point(10, 45), Size = new Size(350, 20) };
			this.exportButton = new Button { Name = "exportButton", Text = "Export", Location = new Point(380, 18), Size = new Size(75, 25) };
			this.cancelButton = new Button { Name = "cancelButton", Text = "Cancel", Location = new Point(465, 18), Size = new Size(75, 25) };
			this.exportGroup.Controls.AddRange(new Control[] { this.progressBar, this.progressLabel, this.exportButton, this.cancelButton });

			// Columns: the available and the selected report columns
			this.availableListBox = new ListBox { Name = "availableListBox", Location = new Point(10, 10), Size = new Size(200, 210) };
			this.selectedListBox = new ListBox { Name = "selectedListBox", Location = new Point(270, 10), Size = new Size(200, 210) };
			this.addButton = new Button { Name = "addButton", Text = ">", Location = new Point(220, 70), Size = new Size(40, 25) };
			this.removeButton = new Button { Name = "removeButton", Text = "<", Location = new Point(220, 105), Size = new Size(40, 25) };
			this.moveUpButton = new Button { Name = "moveUpButton", Text = "Up", Location = new Point(480, 70), Size = new Size(55, 25) };
			this.moveDownButton = new Button { Name = "moveDownButton", Text = "Down", Location = new Point(480, 105), Size = new Size(55, 25) };
			this.dimensionsGroup = new GroupBox { Name = "dimensionsGroup", Text = "Decimals", Location = new Point(10, 225), Size = new Size(525, 85) };
			this.lengthLabel = new Label { Name = "lengthLabel", Text = "Length", Location = new Point(10, 22), Size = new Size(60, 20) };
			this.lengthNumeric = new NumericUpDown { Name = "lengthNumeric", Location = new Point(75, 20), Size = new Size(45, 20), Maximum = 6 };
			this.lengthUnitLabel = new Label { Name = "lengthUnitLabel", Text = "mm", Location = new Point(125, 22), Size = new Size(40, 20) };
			this.surfaceLabel = new Label { Name = "surfaceLabel", Text = "Area", Location = new Point(10, 52), Size = new Size(60, 20) };
			this.surfaceNumeric = new NumericUpDown { Name = "surfaceNumeric", Location = new Point(75, 50), Size = new Size(45, 20), Maximum = 6 };
			this.weightLabel = new Label { Name = "weightLabel", Text = "Weight", Location = new Point(180, 22), Size = new Size(60, 20) };
			this.weightNumeric = new NumericUpDown { Name = "weightNumeric", Location = new Point(245, 20), Size = new Size(45, 20), Maximum = 6 };
			this.weightUnitLabel = new Label { Name = "weightUnitLabel", Text = "kg", Location = new Point(295, 22), Size = new Size(40, 20) };
			this.angleLabel = new Label { Name = "angleLabel", Text = "Angle", Location = new Point(180, 52), Size = new Size(60, 20) };
			this.angleNumeric = new NumericUpDown { Name = "angleNumeric", Location = new Point(245, 50), Size = new Size(45, 20), Maximum = 6 };
			this.dimensionsGroup.Controls.AddRange(new Control[] { this.lengthLabel, this.lengthNumeric, this.lengthUnitLabel, this.surfaceLabel, this.surfaceNumeric, this.weightLabel, this.weightNumeric, this.weightUnitLabel, this.angleLabel, this.angleNumeric });

			// The state of each column is kept as text in a hidden box (see ListItem.GetAllValues);
			// the four user boxes hold the user-defined columns one after another.
			this.amountBox = new TextBox { Name = "amountBox" };
			this.assemblyPosBox = new TextBox { Name = "assemblyPosBox" };
			this.crossSectionImagesBox = new TextBox { Name = "crossSectionImagesBox" };
			this.hasCutsBox = new TextBox { Name = "hasCutsBox" };
			this.hasHolesBox = new TextBox { Name = "hasHolesBox" };
			this.lengthFormatBox = new TextBox { Name = "lengthFormatBox" };
			this.lengthNettoSumBox = new TextBox { Name = "lengthNettoSumBox" };
			this.lengthGrossBox = new TextBox { Name = "lengthGrossBox" };
			this.lengthGrossSumBox = new TextBox { Name = "lengthGrossSumBox" };
			this.dateBox = new TextBox { Name = "dateBox" };
			this.finishBox = new TextBox { Name = "finishBox" };
			this.angleFormatBox = new TextBox { Name = "angleFormatBox" };
			this.countFormatBox = new TextBox { Name = "countFormatBox" };
			this.faceAreaNettoBox = new TextBox { Name = "faceAreaNettoBox" };
			this.faceAreaNettoSumBox = new TextBox { Name = "faceAreaNettoSumBox" };
			this.countTextBox = new TextBox { Name = "countTextBox" };
			this.areaTextBox = new TextBox { Name = "areaTextBox" };
			this.projectBox = new TextBox { Name = "projectBox" };
			this.heightTextBox = new TextBox { Name = "heightTextBox" };
			this.notesTextBox = new TextBox { Name = "notesTextBox" };
			this.volumeSumBox = new TextBox { Name = "volumeSumBox" };
			this.revisionBox = new TextBox { Name = "revisionBox" };
			this.lengthTextBox = new TextBox { Name = "lengthTextBox" };
			this.nameBox = new TextBox { Name = "nameBox" };
			this.classAttributeBox = new TextBox { Name = "classAttributeBox" };
			this.filterTextBox = new TextBox { Name = "filterTextBox" };
			this.anglesBox = new TextBox { Name = "anglesBox" };
			this.authorBox = new TextBox { Name = "authorBox" };
			this.lengthTotalBox = new TextBox { Name = "lengthTotalBox" };
			this.quantityBox = new TextBox { Name = "quantityBox" };
			this.viewFrontStartBox = new TextBox { Name = "viewFrontStartBox" };
			this.lengthBox = new TextBox { Name = "lengthBox" };
			this.profileBox = new TextBox { Name = "profileBox" };
			this.nameBox2 = new TextBox { Name = "nameBox2" };
			this.positionBox = new TextBox { Name = "positionBox" };
			this.ordinalBox = new TextBox { Name = "ordinalBox" };
			this.concreteMaterialBox = new TextBox { Name = "concreteMaterialBox" };
			this.selectionBoxOne = new TextBox { Name = "selectionBoxOne" };
			this.selectionBoxThree = new TextBox { Name = "selectionBoxThree" };
			this.otherMaterialBox = new TextBox { Name = "otherMaterialBox" };
			Control[] columnBoxes = new Control[] { this.amountBox, this.assemblyPosBox, this.crossSectionImagesBox, this.hasCutsBox, this.hasHolesBox, this.lengthFormatBox, this.lengthNettoSumBox, this.lengthGrossBox, this.lengthGrossSumBox, this.dateBox, this.finishBox, this.angleFormatBox, this.countFormatBox, this.faceAreaNettoBox, this.faceAreaNettoSumBox, this.countTextBox, this.areaTextBox, this.projectBox, this.heightTextBox, this.notesTextBox, this.volumeSumBox, this.revisionBox, this.lengthTextBox, this.nameBox, this.classAttributeBox, this.filterTextBox, this.anglesBox, this.authorBox, this.lengthTotalBox, this.quantityBox, this.viewFrontStartBox, this.lengthBox, this.profileBox, this.nameBox2, this.positionBox, this.ordinalBox, this.concreteMaterialBox, this.selectionBoxOne, this.selectionBoxThree, this.otherMaterialBox };
			foreach (Control box in columnBoxes)
			{
				box.Visible = false;
			}
			this.generalTab.Controls.AddRange(new Control[] { this.availableListBox, this.selectedListBox, this.addButton, this.removeButton, this.moveUpButton, this.moveDownButton, this.dimensionsGroup });
			this.generalTab.Controls.AddRange(columnBoxes);

			// Sorting: eight criteria, each with its order; the basic row serves beams and columns,
			// the criterium row (with the face areas) plates.
			this.sortGroup = new GroupBox { Name = "sortGroup", Text = "Sort criteria", Location = new Point(10, 5), Size = new Size(525, 245) };
			this.beamLabel = new Label { Name = "beamLabel", Text = "Criterion", Location = new Point(40, 15), Size = new Size(200, 18) };
			this.columnLabel = new Label { Name = "columnLabel", Text = "Order", Location = new Point(270, 15), Size = new Size(100, 18) };
			this.basicFirstCombo = new ComboBox(); this.criteriumSlotOne = new ComboBox(); this.boltCombo = new ComboBox(); this.boltLabel = new Label(); this.previewBoxOne = new PictureBox();
			this.basicSecondCombo = new ComboBox(); this.criteriumSlotTwo = new ComboBox(); this.weldCombo = new ComboBox(); this.weldLabel = new Label(); this.previewBoxTwo = new PictureBox();
			this.basicThirdCombo = new ComboBox(); this.criteriumSlotThree = new ComboBox(); this.treatmentCombo = new ComboBox(); this.treatmentLabel = new Label(); this.previewBoxThree = new PictureBox();
			this.basicFourthCombo = new ComboBox(); this.criteriumSlotFour = new ComboBox(); this.coatingCombo = new ComboBox(); this.coatingLabel = new Label(); this.previewBoxFour = new PictureBox();
			this.basicFifthCombo = new ComboBox(); this.criteriumSlotFive = new ComboBox(); this.finishCombo = new ComboBox(); this.finishLabel = new Label(); this.previewBoxFive = new PictureBox();
			this.basicSixthCombo = new ComboBox(); this.criteriumSlotSix = new ComboBox(); this.gradeCombo = new ComboBox(); this.gradeLabel = new Label(); this.previewBoxSix = new PictureBox();
			this.basicSeventhCombo = new ComboBox(); this.criteriumSlotSeven = new ComboBox(); this.materialCombo = new ComboBox(); this.materialLabel = new Label(); this.previewBoxSeven = new PictureBox();
			this.basicEighthCombo = new ComboBox(); this.criteriumSlotEight = new ComboBox(); this.profileCombo = new ComboBox(); this.profileLabel = new Label(); this.previewBoxEight = new PictureBox();
			ComboBox[] basicCombos = new ComboBox[] { this.basicFirstCombo, this.basicSecondCombo, this.basicThirdCombo, this.basicFourthCombo, this.basicFifthCombo, this.basicSixthCombo, this.basicSeventhCombo, this.basicEighthCombo };
			ComboBox[] slotCombos = new ComboBox[] { this.criteriumSlotOne, this.criteriumSlotTwo, this.criteriumSlotThree, this.criteriumSlotFour, this.criteriumSlotFive, this.criteriumSlotSix, this.criteriumSlotSeven, this.criteriumSlotEight };
			ComboBox[] orderCombos = new ComboBox[] { this.boltCombo, this.weldCombo, this.treatmentCombo, this.coatingCombo, this.finishCombo, this.gradeCombo, this.materialCombo, this.profileCombo };
			Label[] rowLabels = new Label[] { this.boltLabel, this.weldLabel, this.treatmentLabel, this.coatingLabel, this.finishLabel, this.gradeLabel, this.materialLabel, this.profileLabel };
			PictureBox[] markers = new PictureBox[] { this.previewBoxOne, this.previewBoxTwo, this.previewBoxThree, this.previewBoxFour, this.previewBoxFive, this.previewBoxSix, this.previewBoxSeven, this.previewBoxEight };
			string[] rowNames = new string[] { "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight" };
			this.sortGroup.Controls.AddRange(new Control[] { this.beamLabel, this.columnLabel });
			for (int i = 0; i < 8; i++)
			{
				int y = 35 + i * 26;
				rowLabels[i].Text = (i + 1) + ".";
				rowLabels[i].Location = new Point(10, y + 3);
				rowLabels[i].Size = new Size(25, 18);
				basicCombos[i].Name = "basic" + rowNames[i] + "Combo";
				slotCombos[i].Name = "criteriumSlot" + rowNames[i];
				foreach (ComboBox combo in new ComboBox[] { basicCombos[i], slotCombos[i] })
				{
					combo.DropDownStyle = ComboBoxStyle.DropDownList;
					combo.Location = new Point(40, y);
					combo.Size = new Size(220, 21);
				}
				orderCombos[i].Name = "order" + rowNames[i] + "Combo";
				orderCombos[i].DropDownStyle = ComboBoxStyle.DropDownList;
				orderCombos[i].Items.AddRange(new object[] { "Ascending", "Descending" });
				orderCombos[i].SelectedIndex = 0;
				orderCombos[i].Location = new Point(270, y);
				orderCombos[i].Size = new Size(100, 21);
				// Shown beside a criterion that repeats another one.
				markers[i].Name = "previewBox" + rowNames[i];
				markers[i].Image = Image.FromStream(new MemoryStream((byte[])resources.GetObject("previewBox.Image")));
				markers[i].Location = new Point(380, y + 2);
				markers[i].Size = new Size(16, 16);
				markers[i].Visible = false;
				this.sortGroup.Controls.AddRange(new Control[] { rowLabels[i], basicCombos[i], slotCombos[i], orderCombos[i], markers[i] });
			}
			this.groupCheckLabel = new Label { Name = "groupCheckLabel", Text = "Groups", Location = new Point(10, 258), Size = new Size(60, 18) };
			this.groupByFirstCheck = new CheckBox { Name = "groupByFirstCheck", Text = "Group by the first criterion", Location = new Point(75, 255), Size = new Size(200, 20) };
			this.showSubTotalsCheck = new CheckBox { Name = "showSubTotalsCheck", Text = "Subtotals", Location = new Point(290, 255), Size = new Size(100, 20), Enabled = false };
			this.considerAssembliesCheck = new CheckBox { Name = "considerAssembliesCheck", Text = "By assembly", Location = new Point(400, 255), Size = new Size(120, 20), Enabled = false };
			this.showTotalsCheck = new CheckBox { Name = "showTotalsCheck", Text = "Totals", Location = new Point(75, 280), Size = new Size(200, 20) };
			this.criteriaTab.Controls.AddRange(new Control[] { this.sortGroup, this.groupCheckLabel, this.groupByFirstCheck, this.showSubTotalsCheck, this.considerAssembliesCheck, this.showTotalsCheck });

			// Parts: which parts are listed
			this.optionsGroup = new GroupBox { Name = "optionsGroup", Text = "Classes", Location = new Point(10, 5), Size = new Size(525, 50) };
			this.showSurfaceCheck = new CheckBox { Name = "showSurfaceCheck", Text = "Saw cuts", Location = new Point(10, 20), Size = new Size(120, 20), Checked = true };
			this.showAreaCheck = new CheckBox { Name = "showAreaCheck", Text = "Hole cuts", Location = new Point(135, 20), Size = new Size(120, 20), Checked = true };
			this.showLengthCheck = new CheckBox { Name = "showLengthCheck", Text = "Miter cuts", Location = new Point(260, 20), Size = new Size(120, 20), Checked = true };
			this.showWeightCheck = new CheckBox { Name = "showWeightCheck", Text = "Notch cuts", Location = new Point(385, 20), Size = new Size(120, 20), Checked = true };
			this.optionsGroup.Controls.AddRange(new Control[] { this.showSurfaceCheck, this.showAreaCheck, this.showLengthCheck, this.showWeightCheck });
			this.groupLabel = new Label { Name = "groupLabel", Text = "Holes", Location = new Point(10, 68), Size = new Size(110, 18) };
			this.groupingCombo = new ComboBox { Name = "groupingCombo", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(125, 65), Size = new Size(180, 21) };
			this.groupingCombo.Items.AddRange(new object[] { "All parts", "Parts with holes", "Parts without holes" });
			this.groupingCombo.SelectedIndex = 0;
			this.includeWeightCheck = new CheckBox { Name = "includeWeightCheck", Text = "Minimum length", Location = new Point(10, 95), Size = new Size(115, 20) };
			this.scaleFactorBox = new TextBox { Name = "scaleFactorBox", Text = "0", Location = new Point(125, 95), Size = new Size(80, 20) };
			this.scaleLabel = new Label { Name = "scaleLabel", Text = "mm", Location = new Point(210, 98), Size = new Size(40, 18) };
			this.exportBeamsCheck = new CheckBox { Name = "exportBeamsCheck", Text = "Beams and columns", Location = new Point(10, 130), Size = new Size(150, 20), Checked = true };
			this.headerComboBox = new ComboBox { Name = "headerComboBox", Location = new Point(165, 130), Size = new Size(180, 21) };
			this.exportPlatesCheck = new CheckBox { Name = "exportPlatesCheck", Text = "Plates", Location = new Point(10, 158), Size = new Size(150, 20) };
			this.sortKeyOneCombo = new ComboBox { Name = "sortKeyOneCombo", Location = new Point(165, 158), Size = new Size(180, 21), Enabled = false };
			this.sortKeyLabel = new Label { Name = "sortKeyLabel", Text = "Filter", Location = new Point(350, 115), Size = new Size(100, 18) };
			this.filterLabel = new Label { Name = "filterLabel", Text = "Filter use", Location = new Point(10, 190), Size = new Size(110, 18) };
			this.filterCombo = new ComboBox { Name = "filterCombo", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(125, 187), Size = new Size(180, 21) };
			this.filterCombo.Items.AddRange(new object[] { "Include", "Exclude" });
			this.filterCombo.SelectedIndex = 0;
			this.primarySortLabel = new Label { Name = "primarySortLabel", Text = "Sort column", Location = new Point(10, 220), Size = new Size(110, 18) };
			this.primarySortCombo = new ComboBox { Name = "primarySortCombo", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(125, 217), Size = new Size(180, 21) };
			this.primarySortCombo.Items.AddRange(new object[] { "1", "2", "3", "4", "5", "6", "7", "8" });
			this.primarySortCombo.SelectedIndex = 0;
			this.sortLabel = new Label { Name = "sortLabel", Text = "Segments", Location = new Point(10, 250), Size = new Size(110, 18) };
			this.sortOrderCombo = new ComboBox { Name = "sortOrderCombo", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(125, 247), Size = new Size(80, 21) };
			this.sortOrderCombo.Items.AddRange(new object[] { "1", "2", "3", "4" });
			this.sortOrderCombo.SelectedIndex = 0;
			this.unitsCombo = new ComboBox { Name = "unitsCombo", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(225, 247), Size = new Size(80, 21) };
			this.unitsCombo.Items.AddRange(new object[] { "0", "45", "90" });
			this.unitsCombo.SelectedIndex = 0;
			this.settingsTab.Controls.AddRange(new Control[] { this.optionsGroup, this.groupLabel, this.groupingCombo, this.includeWeightCheck, this.scaleFactorBox, this.scaleLabel, this.exportBeamsCheck, this.headerComboBox, this.exportPlatesCheck, this.sortKeyOneCombo, this.sortKeyLabel, this.filterLabel, this.filterCombo, this.primarySortLabel, this.primarySortCombo, this.sortLabel, this.sortOrderCombo, this.unitsCombo });

			// Output: format, file, document properties and default materials
			this.formatLabel = new Label { Name = "formatLabel", Text = "Format", Location = new Point(10, 13), Size = new Size(110, 18) };
			this.formatCombo = new ComboBox { Name = "formatCombo", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(125, 10), Size = new Size(180, 21) };
			this.formatCombo.Items.AddRange(new object[] { "Excel workbook", "HTML page" });
			this.formatCombo.SelectedIndex = 0;
			this.outputPathLabel = new Label { Name = "outputPathLabel", Text = "File", Location = new Point(10, 43), Size = new Size(110, 18) };
			this.outputPathBox = new TextBox { Name = "outputPathBox", Location = new Point(125, 40), Size = new Size(355, 20) };
			this.browseButton = new Button { Name = "browseButton", Text = "...", Location = new Point(485, 38), Size = new Size(40, 23) };
			this.includeHeaderCheck = new CheckBox { Name = "includeHeaderCheck", Text = "Open the workbook after export", Location = new Point(125, 65), Size = new Size(300, 20) };
			this.templateLabel = new Label { Name = "templateLabel", Text = "Template", Location = new Point(10, 93), Size = new Size(110, 18) };
			this.templateNameLabel = new Label { Name = "templateNameLabel", Text = "Name", Location = new Point(310, 93), Size = new Size(60, 18) };
			this.templateCombo = new ComboBox { Name = "templateCombo", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(125, 90), Size = new Size(180, 21) };
			this.prefixLabel = new Label { Name = "prefixLabel", Text = "Author", Location = new Point(10, 123), Size = new Size(110, 18) };
			this.prefixCombo = new ComboBox { Name = "prefixCombo", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(125, 120), Size = new Size(100, 21) };
			this.prefixCombo.Items.AddRange(new object[] { "Text", "Default" });
			this.prefixCombo.SelectedIndex = 0;
			this.customPrefixBox = new TextBox { Name = "customPrefixBox", Location = new Point(230, 120), Size = new Size(200, 20) };
			this.suffixLabel = new Label { Name = "suffixLabel", Text = "Subject", Location = new Point(10, 153), Size = new Size(110, 18) };
			this.suffixCombo = new ComboBox { Name = "suffixCombo", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(125, 150), Size = new Size(100, 21) };
			this.suffixCombo.Items.AddRange(new object[] { "Text", "Default" });
			this.suffixCombo.SelectedIndex = 0;
			this.customSuffixBox = new TextBox { Name = "customSuffixBox", Location = new Point(230, 150), Size = new Size(200, 20) };
			this.runToolLabel = new Label { Name = "runToolLabel", Text = "Run tool", Location = new Point(10, 183), Size = new Size(110, 18) };
			this.runToolCombo = new ComboBox { Name = "runToolCombo", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(125, 180), Size = new Size(100, 21) };
			this.runToolCombo.Items.AddRange(new object[] { "Yes", "No" });
			this.runToolCombo.SelectedIndex = 0;
			this.materialGroup = new GroupBox { Name = "materialGroup", Text = "Default material", Location = new Point(10, 210), Size = new Size(525, 100) };
			this.defaultMaterialLabel = new Label { Name = "defaultMaterialLabel", Text = "Use", Location = new Point(10, 20), Size = new Size(100, 18) };
			this.defaultMaterialCombo = new ComboBox { Name = "defaultMaterialCombo", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(115, 17), Size = new Size(250, 21) };
			this.defaultMaterialCombo.Items.AddRange(new object[] { "None", "Material 1", "Material 2", "Material 3" });
			this.defaultMaterialCombo.SelectedIndex = 0;
			this.defaultMaterialOneBox = new TextBox { Name = "defaultMaterialOneBox", Location = new Point(10, 47), Size = new Size(120, 20) };
			this.thirdMaterialCatalog = new MaterialCatalog { Name = "thirdMaterialCatalog", Location = new Point(135, 45), Size = new Size(30, 23) };
			this.defaultMaterialTwoBox = new TextBox { Name = "defaultMaterialTwoBox", Location = new Point(180, 47), Size = new Size(120, 20) };
			this.concreteCatalog = new MaterialCatalog { Name = "concreteCatalog", Location = new Point(305, 45), Size = new Size(30, 23) };
			this.defaultMaterialThreeBox = new TextBox { Name = "defaultMaterialThreeBox", Location = new Point(350, 47), Size = new Size(120, 20) };
			this.firstMaterialCatalog = new MaterialCatalog { Name = "firstMaterialCatalog", Location = new Point(475, 45), Size = new Size(30, 23) };
			this.materialGroup.Controls.AddRange(new Control[] { this.defaultMaterialLabel, this.defaultMaterialCombo, this.defaultMaterialOneBox, this.thirdMaterialCatalog, this.defaultMaterialTwoBox, this.concreteCatalog, this.defaultMaterialThreeBox, this.firstMaterialCatalog });
			this.outputTab.Controls.AddRange(new Control[] { this.formatLabel, this.formatCombo, this.outputPathLabel, this.outputPathBox, this.browseButton, this.includeHeaderCheck, this.templateLabel, this.templateNameLabel, this.templateCombo, this.prefixLabel, this.prefixCombo, this.customPrefixBox, this.suffixLabel, this.suffixCombo, this.customSuffixBox, this.runToolLabel, this.runToolCombo, this.materialGroup });

			// Images: the part views and the angle columns
			this.viewGroup = new GroupBox { Name = "viewGroup", Text = "Views", Location = new Point(10, 5), Size = new Size(525, 200) };
			this.sheetHeightCombo = new ComboBox { Name = "sheetHeightCombo", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(10, 20), Size = new Size(100, 21) };
			this.sheetHeightCombo.Items.AddRange(new object[] { "Small", "Medium", "Large" });
			this.sheetHeightCombo.SelectedIndex = 0;
			this.fontSizeLabel = new Label { Name = "fontSizeLabel", Text = "Font size", Location = new Point(10, 53), Size = new Size(110, 18) };
			this.fontSizeNumeric = new NumericUpDown { Name = "fontSizeNumeric", Location = new Point(125, 50), Size = new Size(60, 20), Minimum = 1, Maximum = 100, Value = 30 };
			this.showImagesLabel = new Label { Name = "showImagesLabel", Text = "Images of", Location = new Point(10, 83), Size = new Size(110, 18) };
			this.showImagesCombo = new ComboBox { Name = "showImagesCombo", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(125, 80), Size = new Size(180, 21) };
			this.showImagesCombo.Items.AddRange(new object[] { "All parts", "No parts" });
			this.showImagesCombo.SelectedIndex = 0;
			this.angleCutLabel = new Label { Name = "angleCutLabel", Text = "Angles from", Location = new Point(10, 113), Size = new Size(110, 18) };
			this.angleCutCombo = new ComboBox { Name = "angleCutCombo", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(125, 110), Size = new Size(180, 21) };
			this.angleCutCombo.Items.AddRange(new object[] { "Square cut", "Part axis" });
			this.angleCutCombo.SelectedIndex = 0;
			this.exceptRectangleLabel = new Label { Name = "exceptRectangleLabel", Text = "Skip rectangles", Location = new Point(10, 143), Size = new Size(110, 18) };
			this.exceptRectangleCombo = new ComboBox { Name = "exceptRectangleCombo", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(125, 140), Size = new Size(180, 21) };
			this.exceptRectangleCombo.Items.AddRange(new object[] { "No", "Yes" });
			this.exceptRectangleCombo.SelectedIndex = 0;
			this.showAngleShapesLabel = new Label { Name = "showAngleShapesLabel", Text = "Angle shapes", Location = new Point(10, 173), Size = new Size(110, 18) };
			this.showAngleShapesCombo = new ComboBox { Name = "showAngleShapesCombo", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(125, 170), Size = new Size(180, 21) };
			this.showAngleShapesCombo.Items.AddRange(new object[] { "Show", "Hide" });
			this.showAngleShapesCombo.SelectedIndex = 0;
			this.viewGroup.Controls.AddRange(new Control[] { this.sheetHeightCombo, this.fontSizeLabel, this.fontSizeNumeric, this.showImagesLabel, this.showImagesCombo, this.angleCutLabel, this.angleCutCombo, this.exceptRectangleLabel, this.exceptRectangleCombo, this.showAngleShapesLabel, this.showAngleShapesCombo });
			this.detailTab.Controls.Add(this.viewGroup);

			// Handlers
			this.exportButton.Click += new EventHandler(this.ExportReport);
			this.cancelButton.Click += new EventHandler(this.CloseForm);
			this.browseButton.Click += new EventHandler(this.BrowseOutputPath);
			this.addButton.Click += new EventHandler(this.MoveToSelected);
			this.availableListBox.DoubleClick += new EventHandler(this.Print);
			this.removeButton.Click += new EventHandler(this.RemoveSelectedItem);
			this.removeButton.Click += new EventHandler(this.RenumberRightPositions);
			this.selectedListBox.DoubleClick += new EventHandler(this.OnRemoveClick);
			this.selectedListBox.DoubleClick += new EventHandler(this.RenumberRightPositions);
			this.moveUpButton.Click += new EventHandler(this.MoveItemUp);
			this.moveDownButton.Click += new EventHandler(this.MoveItemDown);
			this.formatCombo.SelectionChangeCommitted += new EventHandler(this.OnExportTypeChanged);
			this.mainTabs.SelectedIndexChanged += new EventHandler(this.RefreshSummaryItems);
			this.groupByFirstCheck.CheckedChanged += new EventHandler(this.OnManualOptionCheckedChanged);
			this.exportBeamsCheck.CheckedChanged += new EventHandler(this.cbCreateListFile_CheckedChanged);
			this.exportPlatesCheck.CheckStateChanged += new EventHandler(this.UseExecutableCheckBox_CheckStateChanged);
			this.headerComboBox.TextChanged += new EventHandler(this.RefreshFilterState);
			this.sortKeyOneCombo.TextChanged += new EventHandler(this.RefreshFilterStateOnChange);
			this.filterCombo.SelectedIndexChanged += new EventHandler(this.StoreFilterIndex);
			this.prefixCombo.SelectedIndexChanged += new EventHandler(this.UpdatePrefixEnabled);
			this.suffixCombo.SelectedIndexChanged += new EventHandler(this.UpdateSuffixEnabled);
			this.thirdMaterialCatalog.SelectionDone += new EventHandler(this.OnThirdMaterialChanged);
			this.concreteCatalog.SelectionDone += new EventHandler(this.OnSecondMaterialChanged);
			this.firstMaterialCatalog.SelectionDone += new EventHandler(this.OnFirstMaterialChanged);
			this.saveLoadControl.AttributesLoaded += new EventHandler(this.OnRefreshClick2);
			this.FormClosing += new FormClosingEventHandler(this.Form1_FormClosing);
			this.FormClosed += new FormClosedEventHandler(this.Form1_FormClosed);

			// Attribute binding: every settings control under its own name
			foreach (Control control in columnBoxes)
			{
				this.structuresExtender.SetAttributeName(control, control.Name);
			}
			foreach (Control control in new Control[] { this.lengthNumeric, this.surfaceNumeric, this.weightNumeric, this.angleNumeric, this.groupByFirstCheck, this.showSubTotalsCheck, this.considerAssembliesCheck, this.showTotalsCheck, this.showSurfaceCheck, this.showAreaCheck, this.showLengthCheck, this.showWeightCheck, this.groupingCombo, this.includeWeightCheck, this.scaleFactorBox, this.exportBeamsCheck, this.headerComboBox, this.exportPlatesCheck, this.sortKeyOneCombo, this.filterCombo, this.primarySortCombo, this.sortOrderCombo, this.unitsCombo, this.formatCombo, this.outputPathBox, this.includeHeaderCheck, this.templateCombo, this.prefixCombo, this.customPrefixBox, this.suffixCombo, this.customSuffixBox, this.runToolCombo, this.defaultMaterialCombo, this.defaultMaterialOneBox, this.defaultMaterialTwoBox, this.defaultMaterialThreeBox, this.sheetHeightCombo, this.fontSizeNumeric, this.showImagesCombo, this.angleCutCombo, this.exceptRectangleCombo, this.showAngleShapesCombo })
			{
				this.structuresExtender.SetAttributeName(control, control.Name);
			}
			this.structuresExtender.SetBindPropertyName(this.headerComboBox, "Text");
			this.structuresExtender.SetBindPropertyName(this.sortKeyOneCombo, "Text");
			this.structuresExtender.SetBindPropertyName(this.templateCombo, "Text");
			// The criterium combos get their items only when the lists are built, after the
			// attributes are loaded; the lists then take their indexes from the attribute values.
			foreach (ComboBox combo in basicCombos.Concat(slotCombos).Concat(orderCombos))
			{
				this.structuresExtender.SetAttributeName(combo, combo.Name);
			}

			// Form
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(560, 515);
			this.Controls.AddRange(new Control[] { this.saveLoadControl, this.logoBox, this.titleLabel, this.subtitleLabel, this.mainTabs, this.exportGroup });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "Form1";
			this.Text = ReportDisplayName;
		}

		#endregion
	}
}
