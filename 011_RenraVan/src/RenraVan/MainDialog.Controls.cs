/*
 * Builds and lays out the main dialog: a save/load bar docked at the top, a three-page tab
 * control, a progress bar, a status label and two buttons along the bottom. Most input controls on
 * the first two pages are registered with the form's attribute extender under an attribute name, a
 * value type and the control property that carries the value, so the save/load bar can store and
 * restore them. Loading attributes raises AttributesLoaded, handled by StartRefreshTimer, and the
 * refresh timer's Tick runs LoadSettings. The Create button runs StartBackgroundWork, and the
 * background worker's DoWork, ProgressChanged and RunWorkerCompleted handlers do the work, move
 * the progress bar and finish the run.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Tekla.Structures.Model;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Dialog.UIControls;
using Tekla.Structures.Dialog;
using Tm = Tekla.Structures.Model;
using T3D = Tekla.Structures.Geometry3d;
using Tekla.Structures.Datatype;
using Tekla.Structures.Drawing;
using Te = Tekla.Structures;
using DrawingObject = Tekla.Structures.Drawing.DrawingObject;
using Model = Tekla.Structures.Model;
using System.Runtime.InteropServices;
using Tekla.Application.Library;
using Tekla.Structures.Catalogs;
using Tekla.Structures.DrawingInternal;
using System.Threading;
using System.ComponentModel;

namespace RenraVan
{
    public partial class MainDialog : ApplicationFormBase
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeControls()
        {
            // The container tracks components that have no parent control and still need
            // disposing. Only the refresh timer is created with it (see the timer's constructor
            // below), so the timer is released when the container is disposed. The background
            // worker is created without it, so nothing here ties its disposal to the container.
            this.components = new System.ComponentModel.Container();
            // Looks up images and the window icon in the form's embedded resources by string key.
            // The keys are the resource entry names, not the field names. For example, the logo is
            // read as "pictureBox1.Image" and the form icon as "$this.Icon", so renaming a field
            // does not rename its resource entry.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainDialog));
            // Every control is constructed before any property is set. That lets the later blocks
            // add a child to its tab page before the child's own block has run. The order of these
            // constructor calls has no effect on layout or tab order.
            this.saveLoad = new Tekla.Structures.Dialog.UIControls.SaveLoad();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.runButton = new System.Windows.Forms.Button();
            // This page carries only labels and the logo picture, with no bound input. Nothing on
            // it is stored by the save/load bar.
            this.partTab = new System.Windows.Forms.TabPage();
            this.versionLabel = new System.Windows.Forms.Label();
            this.hintLabel = new System.Windows.Forms.Label();
            this.statusLabel = new System.Windows.Forms.Label();
            this.logoPictureBox = new System.Windows.Forms.PictureBox();
            // This page holds the bulk of the bound settings. Its inputs line up in rows. A
            // direction label sits at x 195 or 223, an On/Off combo or a number box at x 303, and
            // a property or mode combo at x 370. A location combo or a value box ends at the right
            // edge x 618.
            this.gridTab = new System.Windows.Forms.TabPage();
            this.drawingLengthCheck = new System.Windows.Forms.ComboBox();
            this.drawingLengthLabel = new System.Windows.Forms.Label();
            this.partTranGroupNumBoxAlt = new System.Windows.Forms.TextBox();
            this.partLongGroupNumField = new System.Windows.Forms.TextBox();
            this.gridTranLabelAlt = new System.Windows.Forms.Label();
            this.gridLongLabelAlt = new System.Windows.Forms.Label();
            this.partTranGroupLocationCombo = new System.Windows.Forms.ComboBox();
            this.partTranGroupPropertyCombo = new System.Windows.Forms.ComboBox();
            this.partLongGroupLocationCombo = new System.Windows.Forms.ComboBox();
            this.partLongGroupPropertyCombo = new System.Windows.Forms.ComboBox();
            this.gridOffsetBox = new System.Windows.Forms.TextBox();
            this.partTranEliminateValueLabel = new System.Windows.Forms.Label();
            this.settingLabel = new System.Windows.Forms.Label();
            this.settingCombo = new System.Windows.Forms.ComboBox();
            this.gridMaxDistanceCombo = new System.Windows.Forms.ComboBox();
            this.gridMaxDistanceLabel = new System.Windows.Forms.Label();
            this.partOffsetBox = new System.Windows.Forms.TextBox();
            this.partLineBox = new System.Windows.Forms.TextBox();
            this.gridLineBox = new System.Windows.Forms.TextBox();
            this.gridDimensionBox = new System.Windows.Forms.TextBox();
            this.partTranLocationLabel = new System.Windows.Forms.Label();
            this.partTranAlignLabel = new System.Windows.Forms.Label();
            this.partOffsetCombo = new System.Windows.Forms.ComboBox();
            this.gridOffsetModeCombo = new System.Windows.Forms.ComboBox();
            this.partTranEliminateLabel = new System.Windows.Forms.Label();
            this.gridLineCombo = new System.Windows.Forms.ComboBox();
            this.partLongEliminateCheck = new System.Windows.Forms.ComboBox();
            this.gridDimensionCombo = new System.Windows.Forms.ComboBox();
            this.partTranConsiderLabel = new System.Windows.Forms.Label();
            this.partTranGroupLabel = new System.Windows.Forms.Label();
            this.partLineModeCombo = new System.Windows.Forms.ComboBox();
            this.partTranPropertyLabel = new System.Windows.Forms.Label();
            this.infoLabel = new System.Windows.Forms.Label();
            this.gridLongitudinalCheck = new System.Windows.Forms.ComboBox();
            this.gridTranCheck = new System.Windows.Forms.ComboBox();
            this.gridTranLocationCombo = new System.Windows.Forms.ComboBox();
            this.gridLongLocationCombo = new System.Windows.Forms.ComboBox();
            this.gridTranPropertyCombo = new System.Windows.Forms.ComboBox();
            this.gridLongPropertyCombo = new System.Windows.Forms.ComboBox();
            this.gridLongLabel = new System.Windows.Forms.Label();
            this.gridTranLabel = new System.Windows.Forms.Label();
            this.gridDimensionCheck = new System.Windows.Forms.ComboBox();
            this.partLongitudinalCheck = new System.Windows.Forms.ComboBox();
            this.partTranCheck = new System.Windows.Forms.ComboBox();
            this.partLongPropertyLabel = new System.Windows.Forms.Label();
            this.partLongLocationLabel = new System.Windows.Forms.Label();
            this.partLongAlignLabel = new System.Windows.Forms.Label();
            this.partTranLocationCombo = new System.Windows.Forms.ComboBox();
            this.partLongLocationCombo = new System.Windows.Forms.ComboBox();
            this.partTranPropertyCombo = new System.Windows.Forms.ComboBox();
            this.partLongPropertyCombo = new System.Windows.Forms.ComboBox();
            this.partLongConsiderLabel = new System.Windows.Forms.Label();
            this.partLongGroupLabel = new System.Windows.Forms.Label();
            this.partDimensionCheck = new System.Windows.Forms.ComboBox();
            this.partLongEliminateLabel = new System.Windows.Forms.Label();
            this.partLongAlignBoxLabel = new System.Windows.Forms.Label();
            this.gridMaxDistanceBox = new System.Windows.Forms.TextBox();
            this.partTranLabel = new System.Windows.Forms.Label();
            // The progress bar sits between the tab control and the bottom buttons. Its Maximum is
            // set further down, and that value bounds every value the progress handler may assign.
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.mainTabs = new System.Windows.Forms.TabControl();
            // This page collects the two pairs of list boxes, with their add, remove and move
            // buttons, plus the grouping and separator combos. Unlike the other pages, most
            // controls here are not bound to attributes.
            this.advancedTab = new System.Windows.Forms.TabPage();
            this.prefixLengthLabel = new System.Windows.Forms.Label();
            this.prefixLengthCombo = new System.Windows.Forms.ComboBox();
            this.suffixLabel = new System.Windows.Forms.Label();
            this.prefixNumCombo = new System.Windows.Forms.ComboBox();
            this.partGroupThirdCombo = new System.Windows.Forms.ComboBox();
            this.partGroupThirdLabel = new System.Windows.Forms.Label();
            this.partGroupFirstCombo = new System.Windows.Forms.ComboBox();
            this.partGroupFirstLabel = new System.Windows.Forms.Label();
            this.partLongGroupNumBox = new System.Windows.Forms.TextBox();
            this.partTranGroupNumBox = new System.Windows.Forms.TextBox();
            this.partGroupSecondCombo = new System.Windows.Forms.ComboBox();
            this.partGroupSecondLabel = new System.Windows.Forms.Label();
            this.partGroupFourthCombo = new System.Windows.Forms.ComboBox();
            this.partGroupFourthLabel = new System.Windows.Forms.Label();
            this.partGroupFifthCombo = new System.Windows.Forms.ComboBox();
            this.partGroupFifthLabel = new System.Windows.Forms.Label();
            this.partGroupSixthCombo = new System.Windows.Forms.ComboBox();
            this.partGroupSixthLabel = new System.Windows.Forms.Label();
            this.suffixCheck = new System.Windows.Forms.ComboBox();
            this.prefixStandardLabel = new System.Windows.Forms.Label();
            this.addLongButton = new System.Windows.Forms.Button();
            this.addTranButton = new System.Windows.Forms.Button();
            this.removeLongButton = new System.Windows.Forms.Button();
            this.removeTranButton = new System.Windows.Forms.Button();
            this.gridItemsBox = new System.Windows.Forms.ListBox();
            this.transversalItemsBox = new System.Windows.Forms.ListBox();
            this.prefixCheck = new System.Windows.Forms.ComboBox();
            this.prefixLabel = new System.Windows.Forms.Label();
            this.moveLongUpButton = new System.Windows.Forms.Button();
            this.moveLongDownButton = new System.Windows.Forms.Button();
            this.moveTranUpButton = new System.Windows.Forms.Button();
            this.moveTranDownButton = new System.Windows.Forms.Button();
            this.longItemsBox = new System.Windows.Forms.ListBox();
            this.partItemsBox = new System.Windows.Forms.ListBox();
            this.partItemsLabel = new System.Windows.Forms.Label();
            this.transversalItemsLabel = new System.Windows.Forms.Label();
            this.longItemsLabel = new System.Windows.Forms.Label();
            this.prefixNumLabel = new System.Windows.Forms.Label();
            this.prefixStandardCombo = new System.Windows.Forms.ComboBox();
            this.activateButton = new System.Windows.Forms.Button();
            // With no container argument, the worker is tied to nothing here that disposes it. The
            // three event hookups near the end of this method are its only wiring.
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            // The timer starts disabled with the default 100 ms interval, so Tick fires only once
            // other code enables it. The handler attached to AttributesLoaded on the save/load bar
            // is the only place this method connects that could start it.
            this.refreshTimer = new System.Windows.Forms.Timer(this.components);
            // Layout is suspended on the tab pages, the tab control and the form before children
            // are added and positioned, so each Add or Location change does not trigger its own
            // layout pass. Every SuspendLayout here is matched by a ResumeLayout at the end of the
            // method; dropping one would leave that container's layout suspended.
            this.partTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
            this.gridTab.SuspendLayout();
            this.mainTabs.SuspendLayout();
            this.advancedTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // saveLoad
            // 
            this.structuresExtender.SetAttributeName(this.saveLoad, null);
            // For controls that are not stored as attributes, all three extender calls pass null.
            // That leaves the control out of attribute save and load, so whatever it shows is lost
            // when the dialog closes unless a handler copies it elsewhere.
            this.structuresExtender.SetAttributeTypeName(this.saveLoad, null);
            // GrowAndShrink only takes effect while the control's AutoSize is on. Docking still
            // fixes the width to the form's client width.
            this.saveLoad.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.structuresExtender.SetBindPropertyName(this.saveLoad, null);
            // Docked at the top with height 47, the bar fills y 0 to 47 across the 654-pixel
            // client width. The tab control's Location y of 47 matches this.
            this.saveLoad.Dock = System.Windows.Forms.DockStyle.Top;
            // Empty help keyword and help URL, with the general help file type. The bar's help
            // therefore has no specific topic to open.
            this.saveLoad.HelpFileType = Tekla.Structures.Dialog.UIControls.SaveLoad.HelpFileTypeEnum.General;
            this.saveLoad.HelpKeyword = "";
            this.saveLoad.HelpUrl = "";
            this.saveLoad.Location = new System.Drawing.Point(0, 0);
            // The runtime Name differs from the field name. Any lookup by name string, such as
            // Controls.Find, has to use "attributePage", not "saveLoad".
            this.saveLoad.Name = "attributePage";
            this.saveLoad.SaveAsText = "";
            this.saveLoad.Size = new System.Drawing.Size(654, 47);
            this.saveLoad.TabIndex = 21;
            this.saveLoad.UserDefinedHelpFilePath = null;
            // The save/load bar raises AttributesLoaded after it loads a set of attributes into
            // the dialog. The handler is the first link in the chain that ends with the refresh
            // timer running LoadSettings.
            this.saveLoad.AttributesLoaded += new System.EventHandler(this.StartRefreshTimer);
            // 
            // runButton
            // 
            this.structuresExtender.SetAttributeName(this.runButton, null);
            this.structuresExtender.SetAttributeTypeName(this.runButton, null);
            this.structuresExtender.SetBindPropertyName(this.runButton, null);
            // At x 557 with width 80, the button ends at 637. The Close button ends at 554,
            // leaving a 3-pixel gap. Both share y 485 and height 25, so they end at 510 inside the
            // 514-pixel client height.
            this.runButton.Location = new System.Drawing.Point(557, 485);
            this.runButton.Name = "BTN_create";
            this.runButton.Size = new System.Drawing.Size(80, 25);
            this.runButton.TabIndex = 28;
            this.runButton.Text = "Create";
            this.runButton.UseVisualStyleBackColor = true;
            // Clicking Create runs StartBackgroundWork. The actual work happens in the worker's
            // DoWork handler wired near the end of this method, not in the click handler.
            this.runButton.Click += new System.EventHandler(this.StartBackgroundWork);
            // 
            // partTab
            // 
            this.structuresExtender.SetAttributeName(this.partTab, null);
            this.structuresExtender.SetAttributeTypeName(this.partTab, null);
            this.structuresExtender.SetBindPropertyName(this.partTab, null);
            // The page shows three labels and the logo, and nothing on it is bound.
            this.partTab.Controls.Add(this.versionLabel);
            this.partTab.Controls.Add(this.hintLabel);
            this.partTab.Controls.Add(this.statusLabel);
            this.partTab.Controls.Add(this.logoPictureBox);
            // Every tab page uses location (4, 22) and size 646 × 383 inside the 654 × 409 tab
            // control. That leaves 654 − 8 = 646 across and 409 − 22 − 4 = 383 down, below the
            // 22-pixel tab strip.
            this.partTab.Location = new System.Drawing.Point(4, 22);
            this.partTab.Name = "tabSettings";
            this.partTab.Size = new System.Drawing.Size(646, 383);
            this.partTab.TabIndex = 5;
            // Although this page is constructed first, it is added to the tab control last. It
            // therefore shows as the third tab, after "Criterios" and "Additions".
            this.partTab.Text = "Settings";
            this.partTab.UseVisualStyleBackColor = true;
            // 
            // versionLabel
            // 
            this.structuresExtender.SetAttributeName(this.versionLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.versionLabel, null);
            // AutoSize is on and the text is empty, which is why the design size is 0 × 13. The
            // label grows to fit once other code assigns text.
            this.versionLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.versionLabel, null);
            this.versionLabel.Location = new System.Drawing.Point(184, 14);
            this.versionLabel.Name = "lbl_version";
            this.versionLabel.Size = new System.Drawing.Size(0, 13);
            this.versionLabel.TabIndex = 11;
            // 
            // hintLabel
            // 
            this.structuresExtender.SetAttributeName(this.hintLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.hintLabel, null);
            // With AutoSize on, the stored width of 61 is recalculated from the text as soon as
            // layout runs, so it is not a real limit.
            this.hintLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.hintLabel, null);
            this.hintLabel.Location = new System.Drawing.Point(93, 14);
            this.hintLabel.Name = "lbl_company";
            this.hintLabel.Size = new System.Drawing.Size(61, 13);
            this.hintLabel.TabIndex = 10;
            this.hintLabel.Text = "Example Engineering";
            // 
            // statusLabel
            // 
            this.structuresExtender.SetAttributeName(this.statusLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.statusLabel, null);
            this.statusLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.statusLabel, null);
            this.statusLabel.Location = new System.Drawing.Point(35, 14);
            this.statusLabel.Name = "lbl_program";
            this.statusLabel.Size = new System.Drawing.Size(52, 13);
            this.statusLabel.TabIndex = 9;
            this.statusLabel.Text = "Autodraw";
            // 
            // logoPictureBox
            // 
            this.structuresExtender.SetAttributeName(this.logoPictureBox, null);
            this.structuresExtender.SetAttributeTypeName(this.logoPictureBox, null);
            this.structuresExtender.SetBindPropertyName(this.logoPictureBox, null);
            // Loads the logo by the resource key "pictureBox1.Image". The key must match the
            // resource entry even though the field is named differently.
            this.logoPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.logoPictureBox.Location = new System.Drawing.Point(15, 30);
            this.logoPictureBox.Name = "pictureBox1";
            this.logoPictureBox.Size = new System.Drawing.Size(155, 155);
            // Zoom scales the image to fit the 155 × 155 box while keeping its aspect ratio, so a
            // non-square logo leaves blank bands.
            this.logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.logoPictureBox.TabIndex = 6;
            // TabStop is off, so keyboard Tab skips the picture.
            this.logoPictureBox.TabStop = false;
            // 
            // gridTab
            // 
            this.structuresExtender.SetAttributeName(this.gridTab, null);
            this.structuresExtender.SetAttributeTypeName(this.gridTab, null);
            this.structuresExtender.SetBindPropertyName(this.gridTab, null);
            // The order of these Add calls sets z-order only. Keyboard Tab order on this page
            // comes from each control's TabIndex, not from where it appears in this list.
            this.gridTab.Controls.Add(this.drawingLengthCheck);
            this.gridTab.Controls.Add(this.drawingLengthLabel);
            this.gridTab.Controls.Add(this.partTranGroupNumBoxAlt);
            this.gridTab.Controls.Add(this.partLongGroupNumField);
            this.gridTab.Controls.Add(this.gridTranLabelAlt);
            this.gridTab.Controls.Add(this.gridLongLabelAlt);
            this.gridTab.Controls.Add(this.partTranGroupLocationCombo);
            this.gridTab.Controls.Add(this.partTranGroupPropertyCombo);
            this.gridTab.Controls.Add(this.partLongGroupLocationCombo);
            this.gridTab.Controls.Add(this.partLongGroupPropertyCombo);
            this.gridTab.Controls.Add(this.gridOffsetBox);
            this.gridTab.Controls.Add(this.partTranEliminateValueLabel);
            this.gridTab.Controls.Add(this.settingLabel);
            this.gridTab.Controls.Add(this.settingCombo);
            this.gridTab.Controls.Add(this.gridMaxDistanceCombo);
            this.gridTab.Controls.Add(this.gridMaxDistanceLabel);
            this.gridTab.Controls.Add(this.partOffsetBox);
            this.gridTab.Controls.Add(this.partLineBox);
            this.gridTab.Controls.Add(this.gridLineBox);
            this.gridTab.Controls.Add(this.gridDimensionBox);
            this.gridTab.Controls.Add(this.partTranLocationLabel);
            this.gridTab.Controls.Add(this.partTranAlignLabel);
            this.gridTab.Controls.Add(this.partOffsetCombo);
            this.gridTab.Controls.Add(this.gridOffsetModeCombo);
            this.gridTab.Controls.Add(this.partTranEliminateLabel);
            this.gridTab.Controls.Add(this.gridLineCombo);
            this.gridTab.Controls.Add(this.partLongEliminateCheck);
            this.gridTab.Controls.Add(this.gridDimensionCombo);
            this.gridTab.Controls.Add(this.partTranConsiderLabel);
            this.gridTab.Controls.Add(this.partTranGroupLabel);
            this.gridTab.Controls.Add(this.partLineModeCombo);
            this.gridTab.Controls.Add(this.partTranPropertyLabel);
            this.gridTab.Controls.Add(this.infoLabel);
            this.gridTab.Controls.Add(this.gridLongitudinalCheck);
            this.gridTab.Controls.Add(this.gridTranCheck);
            this.gridTab.Controls.Add(this.gridTranLocationCombo);
            this.gridTab.Controls.Add(this.gridLongLocationCombo);
            this.gridTab.Controls.Add(this.gridTranPropertyCombo);
            this.gridTab.Controls.Add(this.gridLongPropertyCombo);
            this.gridTab.Controls.Add(this.gridLongLabel);
            this.gridTab.Controls.Add(this.gridTranLabel);
            this.gridTab.Controls.Add(this.gridDimensionCheck);
            this.gridTab.Controls.Add(this.partLongitudinalCheck);
            this.gridTab.Controls.Add(this.partTranCheck);
            this.gridTab.Controls.Add(this.partLongPropertyLabel);
            this.gridTab.Controls.Add(this.partLongLocationLabel);
            this.gridTab.Controls.Add(this.partLongAlignLabel);
            this.gridTab.Controls.Add(this.partTranLocationCombo);
            this.gridTab.Controls.Add(this.partLongLocationCombo);
            this.gridTab.Controls.Add(this.partTranPropertyCombo);
            this.gridTab.Controls.Add(this.partLongPropertyCombo);
            this.gridTab.Controls.Add(this.partLongConsiderLabel);
            this.gridTab.Controls.Add(this.partLongGroupLabel);
            this.gridTab.Controls.Add(this.partDimensionCheck);
            this.gridTab.Controls.Add(this.partLongEliminateLabel);
            this.gridTab.Controls.Add(this.partLongAlignBoxLabel);
            this.gridTab.Controls.Add(this.gridMaxDistanceBox);
            this.gridTab.Location = new System.Drawing.Point(4, 22);
            this.gridTab.Name = "tabDesign";
            this.gridTab.Padding = new System.Windows.Forms.Padding(3);
            this.gridTab.Size = new System.Drawing.Size(646, 383);
            // TabIndex 0 here has no effect on where the page appears among the tabs. That
            // position comes from the tab control's Add order, where this page is added first.
            this.gridTab.TabIndex = 0;
            this.gridTab.Text = "Criterios";
            this.gridTab.UseVisualStyleBackColor = true;
            // 
            // drawingLengthCheck
            // 
            this.structuresExtender.SetAttributeName(this.drawingLengthCheck, "use_twp_topDim");
            // Registered as attribute "use_twp_topDim" with value type Int32, carried by
            // SelectedIndex. The stored number is the position of the chosen item, not its text:
            // "Same as above" is 0 and "Always add" is 1.
            this.structuresExtender.SetAttributeTypeName(this.drawingLengthCheck, "System.Int32");
            this.structuresExtender.SetBindPropertyName(this.drawingLengthCheck, "SelectedIndex");
            this.drawingLengthCheck.FormattingEnabled = true;
            // The item order here defines the stored codes. Inserting or reordering items changes
            // what an already saved number means when it is loaded back.
            this.drawingLengthCheck.Items.AddRange(new object[] {
            "Same as above",
            "Always add"});
            // Sits on the bottom row at y 352 with its label at x 402. Its right edge, 473 + 145 =
            // 618, lines up with the right column.
            this.drawingLengthCheck.Location = new System.Drawing.Point(473, 352);
            this.drawingLengthCheck.Name = "cb_topDim_TW";
            this.drawingLengthCheck.Size = new System.Drawing.Size(145, 21);
            this.drawingLengthCheck.TabIndex = 133;
            // 
            // drawingLengthLabel
            // 
            this.structuresExtender.SetAttributeName(this.drawingLengthLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.drawingLengthLabel, null);
            this.drawingLengthLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.drawingLengthLabel, null);
            this.drawingLengthLabel.Location = new System.Drawing.Point(402, 355);
            this.drawingLengthLabel.Name = "lbl_topDim_TW";
            this.drawingLengthLabel.Size = new System.Drawing.Size(56, 13);
            this.drawingLengthLabel.TabIndex = 132;
            this.drawingLengthLabel.Text = "Top flange thickness";
            // 
            // partTranGroupNumBoxAlt
            // 
            this.structuresExtender.SetAttributeName(this.partTranGroupNumBoxAlt, "topDim_layer01_ref");
            // This text box is bound through Text with value type Int32, so the attribute is an
            // integer read from the typed digits. For example, typing 12 stores the number 12
            // under "topDim_layer01_ref".
            this.structuresExtender.SetAttributeTypeName(this.partTranGroupNumBoxAlt, "System.Int32");
            this.structuresExtender.SetBindPropertyName(this.partTranGroupNumBoxAlt, "Text");
            // This control heads the row at y 175. The row continues with the property combo at x
            // 370 and the three-way location combo at x 518.
            this.partTranGroupNumBoxAlt.Location = new System.Drawing.Point(303, 175);
            this.partTranGroupNumBoxAlt.Name = "tb_topDim_t";
            this.partTranGroupNumBoxAlt.Size = new System.Drawing.Size(61, 20);
            this.partTranGroupNumBoxAlt.TabIndex = 131;
            // 
            // partLongGroupNumField
            // 
            this.structuresExtender.SetAttributeName(this.partLongGroupNumField, "botDim_layer01_ref");
            // Bound like the box above, as Int32 through Text, but under "botDim_layer01_ref". It
            // heads the row at y 53 near the top of the page.
            this.structuresExtender.SetAttributeTypeName(this.partLongGroupNumField, "System.Int32");
            this.structuresExtender.SetBindPropertyName(this.partLongGroupNumField, "Text");
            this.partLongGroupNumField.Location = new System.Drawing.Point(303, 53);
            this.partLongGroupNumField.Name = "tb_botDim_t";
            this.partLongGroupNumField.Size = new System.Drawing.Size(61, 20);
            this.partLongGroupNumField.TabIndex = 130;
            // 
            // gridTranLabelAlt
            // 
            this.structuresExtender.SetAttributeName(this.gridTranLabelAlt, null);
            this.structuresExtender.SetAttributeTypeName(this.gridTranLabelAlt, null);
            this.gridTranLabelAlt.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.gridTranLabelAlt, null);
            // The label column at x 223 is indented from the direction labels at x 195, which
            // marks this row and the ones at y 56, 102, 125, 201, 224 and 247 as sub-options of
            // the row above.
            this.gridTranLabelAlt.Location = new System.Drawing.Point(223, 178);
            this.gridTranLabelAlt.Name = "lbl_botDim_t";
            this.gridTranLabelAlt.Size = new System.Drawing.Size(87, 13);
            this.gridTranLabelAlt.TabIndex = 129;
            this.gridTranLabelAlt.Text = "Nominal width";
            // 
            // gridLongLabelAlt
            // 
            this.structuresExtender.SetAttributeName(this.gridLongLabelAlt, null);
            this.structuresExtender.SetAttributeTypeName(this.gridLongLabelAlt, null);
            this.gridLongLabelAlt.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.gridLongLabelAlt, null);
            this.gridLongLabelAlt.Location = new System.Drawing.Point(223, 56);
            this.gridLongLabelAlt.Name = "lbl_topDim_t";
            this.gridLongLabelAlt.Size = new System.Drawing.Size(87, 13);
            this.gridLongLabelAlt.TabIndex = 128;
            this.gridLongLabelAlt.Text = "Nominal width";
            // 
            // partTranGroupLocationCombo
            // 
            this.structuresExtender.SetAttributeName(this.partTranGroupLocationCombo, "botDim_layer01_att");
            // Registered as "botDim_layer01_att", an Int32 taken from SelectedIndex. The three
            // items below map to 0, 1 and 2.
            this.structuresExtender.SetAttributeTypeName(this.partTranGroupLocationCombo, "System.Int32");
            this.structuresExtender.SetBindPropertyName(this.partTranGroupLocationCombo, "SelectedIndex");
            this.partTranGroupLocationCombo.FormattingEnabled = true;
            // The items are stored by position: "Always add if GU" is 0, "Same as above" is 1 and
            // "Always add" is 2. The same three-item list, and so the same codes, is repeated on
            // every location combo on this page.
            this.partTranGroupLocationCombo.Items.AddRange(new object[] {
            "Always add if GU",
            "Same as above",
            "Always add"});
            // The combo sits at x 518, width 100, on the y 175 row, so its right edge lands on the
            // shared column edge at 618.
            this.partTranGroupLocationCombo.Location = new System.Drawing.Point(518, 175);
            this.partTranGroupLocationCombo.Name = "cb_botDim_att";
            this.partTranGroupLocationCombo.Size = new System.Drawing.Size(100, 21);
            this.partTranGroupLocationCombo.TabIndex = 127;
            // 
            // partTranGroupPropertyCombo
            // 
            this.structuresExtender.SetAttributeName(this.partTranGroupPropertyCombo, "topDim_layer01_att");
            // This combo is bound through Text as System.String rather than SelectedIndex. The
            // attribute holds whatever text the box shows, so a typed name not in the list is
            // stored as typed, while picking "standard" stores the string "standard".
            this.structuresExtender.SetAttributeTypeName(this.partTranGroupPropertyCombo, "System.String");
            this.structuresExtender.SetBindPropertyName(this.partTranGroupPropertyCombo, "Text");
            this.partTranGroupPropertyCombo.FormattingEnabled = true;
            // "standard" is the only listed choice. Because the combo keeps the default editable
            // drop-down style, any other property name has to be typed.
            this.partTranGroupPropertyCombo.Items.AddRange(new object[] {
            "standard"});
            this.partTranGroupPropertyCombo.Location = new System.Drawing.Point(370, 175);
            this.partTranGroupPropertyCombo.Name = "cb_topDim_att";
            this.partTranGroupPropertyCombo.Size = new System.Drawing.Size(141, 21);
            this.partTranGroupPropertyCombo.TabIndex = 126;
            // 
            // partLongGroupLocationCombo
            // 
            this.structuresExtender.SetAttributeName(this.partLongGroupLocationCombo, "use_botDim_min");
            // Registered as "use_botDim_min", an Int32 position code: 0 is "Always add if GU", 1
            // is "Same as above", 2 is "Always add".
            this.structuresExtender.SetAttributeTypeName(this.partLongGroupLocationCombo, "System.Int32");
            this.structuresExtender.SetBindPropertyName(this.partLongGroupLocationCombo, "SelectedIndex");
            this.partLongGroupLocationCombo.FormattingEnabled = true;
            this.partLongGroupLocationCombo.Items.AddRange(new object[] {
            "Always add if GU",
            "Same as above",
            "Always add"});
            this.partLongGroupLocationCombo.Location = new System.Drawing.Point(518, 53);
            this.partLongGroupLocationCombo.Name = "cb_botDim_GU";
            this.partLongGroupLocationCombo.Size = new System.Drawing.Size(100, 21);
            this.partLongGroupLocationCombo.TabIndex = 125;
            // 
            // partLongGroupPropertyCombo
            // 
            this.structuresExtender.SetAttributeName(this.partLongGroupPropertyCombo, "use_topDim_min");
            // A text-bound string attribute, "use_topDim_min". A typed entry is stored as typed,
            // just like a pick from the list.
            this.structuresExtender.SetAttributeTypeName(this.partLongGroupPropertyCombo, "System.String");
            this.structuresExtender.SetBindPropertyName(this.partLongGroupPropertyCombo, "Text");
            this.partLongGroupPropertyCombo.FormattingEnabled = true;
            this.partLongGroupPropertyCombo.Items.AddRange(new object[] {
            "standard"});
            this.partLongGroupPropertyCombo.Location = new System.Drawing.Point(370, 53);
            this.partLongGroupPropertyCombo.Name = "cb_topDim_GU";
            this.partLongGroupPropertyCombo.Size = new System.Drawing.Size(141, 21);
            this.partLongGroupPropertyCombo.TabIndex = 124;
            // 
            // gridOffsetBox
            // 
            this.structuresExtender.SetAttributeName(this.gridOffsetBox, "botDim_twp_ref");
            // A text box bound as System.Double, so the attribute "botDim_twp_ref" carries a
            // decimal number. For example, typing 12.5 gives 12.5.
            this.structuresExtender.SetAttributeTypeName(this.gridOffsetBox, "System.Double");
            this.structuresExtender.SetBindPropertyName(this.gridOffsetBox, "Text");
            // At x 566 with width 52, the right edge is 618, the same edge as the location combos.
            this.gridOffsetBox.Location = new System.Drawing.Point(566, 199);
            this.gridOffsetBox.Name = "tb_botDim_TW";
            this.gridOffsetBox.Size = new System.Drawing.Size(52, 20);
            this.gridOffsetBox.TabIndex = 123;
            // 
            // partTranEliminateValueLabel
            // 
            this.structuresExtender.SetAttributeName(this.partTranEliminateValueLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.partTranEliminateValueLabel, null);
            this.partTranEliminateValueLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.partTranEliminateValueLabel, null);
            // The label at x 470 on the y 202 row names the value box to its right at x 566.
            this.partTranEliminateValueLabel.Location = new System.Drawing.Point(470, 202);
            this.partTranEliminateValueLabel.Name = "lbl_botDim_TW";
            this.partTranEliminateValueLabel.Size = new System.Drawing.Size(67, 13);
            this.partTranEliminateValueLabel.TabIndex = 122;
            this.partTranEliminateValueLabel.Text = "Bottom flange thickness";
            // 
            // settingLabel
            // 
            this.structuresExtender.SetAttributeName(this.settingLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.settingLabel, null);
            this.settingLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.settingLabel, null);
            // Starts at the page's left margin on the bottom row at y 355, labelling the wide
            // combo at x 198.
            this.settingLabel.Location = new System.Drawing.Point(8, 355);
            this.settingLabel.Name = "lbl_botDim_col";
            this.settingLabel.Size = new System.Drawing.Size(155, 13);
            this.settingLabel.TabIndex = 121;
            this.settingLabel.Text = "Dimensions and marks";
            // 
            // settingCombo
            // 
            this.structuresExtender.SetAttributeName(this.settingCombo, "botDim_dimens_pair");
            // A text-bound string attribute, "botDim_dimens_pair". The combo has no items here, so
            // until other code fills the list, the only values are what is typed or loaded.
            this.structuresExtender.SetAttributeTypeName(this.settingCombo, "System.String");
            this.structuresExtender.SetBindPropertyName(this.settingCombo, "Text");
            this.settingCombo.FormattingEnabled = true;
            this.settingCombo.Location = new System.Drawing.Point(198, 352);
            this.settingCombo.Name = "cb_botDim_pa";
            this.settingCombo.Size = new System.Drawing.Size(185, 21);
            this.settingCombo.TabIndex = 120;
            // 
            // gridMaxDistanceCombo
            // 
            this.structuresExtender.SetAttributeName(this.gridMaxDistanceCombo, "topDim_dimens_pair");
            // The Off/On items map to 0 and 1 in the Int32 attribute "topDim_dimens_pair".
            this.structuresExtender.SetAttributeTypeName(this.gridMaxDistanceCombo, "System.Int32");
            this.structuresExtender.SetBindPropertyName(this.gridMaxDistanceCombo, "SelectedIndex");
            this.gridMaxDistanceCombo.FormattingEnabled = true;
            this.gridMaxDistanceCombo.Items.AddRange(new object[] {
            "Off",
            "On"});
            // Heads the y 321 row. The row continues with the explanatory label at x 425 and the
            // number box at x 538.
            this.gridMaxDistanceCombo.Location = new System.Drawing.Point(303, 321);
            this.gridMaxDistanceCombo.Name = "cb_topDim_pa";
            this.gridMaxDistanceCombo.Size = new System.Drawing.Size(60, 21);
            this.gridMaxDistanceCombo.TabIndex = 25;
            // 
            // gridMaxDistanceLabel
            // 
            this.structuresExtender.SetAttributeName(this.gridMaxDistanceLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.gridMaxDistanceLabel, null);
            this.gridMaxDistanceLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.gridMaxDistanceLabel, null);
            this.gridMaxDistanceLabel.Location = new System.Drawing.Point(195, 324);
            this.gridMaxDistanceLabel.Name = "gridMaxDistanceLabel";
            this.gridMaxDistanceLabel.Size = new System.Drawing.Size(70, 13);
            this.gridMaxDistanceLabel.TabIndex = 119;
            this.gridMaxDistanceLabel.Text = "Max. distance";
            // 
            // partOffsetBox
            // 
            this.structuresExtender.SetAttributeName(this.partOffsetBox, "botDim_dimens_color");
            // A Double attribute, "botDim_dimens_color", read from the typed text.
            this.structuresExtender.SetAttributeTypeName(this.partOffsetBox, "System.Double");
            this.structuresExtender.SetBindPropertyName(this.partOffsetBox, "Text");
            // Pairs with the four-mode combo on the y 244 row: that combo ends at 370 + 190 = 560
            // and this box starts at 566.
            this.partOffsetBox.Location = new System.Drawing.Point(566, 245);
            this.partOffsetBox.Name = "tb_botDim_col";
            this.partOffsetBox.Size = new System.Drawing.Size(52, 20);
            this.partOffsetBox.TabIndex = 17;
            // 
            // partLineBox
            // 
            this.structuresExtender.SetAttributeName(this.partLineBox, "part_line_dist");
            // A Double attribute, "part_line_dist", for the box paired with the Off/Manual/Actual
            // combo on the y 221 row.
            this.structuresExtender.SetAttributeTypeName(this.partLineBox, "System.Double");
            this.structuresExtender.SetBindPropertyName(this.partLineBox, "Text");
            // Sits at y 222 beside the line-mode combo at y 221, whose selection change runs
            // TogglePartLineBox.
            this.partLineBox.Location = new System.Drawing.Point(566, 222);
            this.partLineBox.Name = "partLineBox";
            this.partLineBox.Size = new System.Drawing.Size(52, 20);
            this.partLineBox.TabIndex = 15;
            // 
            // gridLineBox
            // 
            this.structuresExtender.SetAttributeName(this.gridLineBox, "grid_line_dist");
            // A Double attribute, "grid_line_dist", for the box beside the four-mode combo on the
            // y 122 row.
            this.structuresExtender.SetAttributeTypeName(this.gridLineBox, "System.Double");
            this.structuresExtender.SetBindPropertyName(this.gridLineBox, "Text");
            this.gridLineBox.Location = new System.Drawing.Point(566, 122);
            this.gridLineBox.Name = "gridLineBox";
            this.gridLineBox.Size = new System.Drawing.Size(52, 20);
            this.gridLineBox.TabIndex = 9;
            // 
            // gridDimensionBox
            // 
            this.structuresExtender.SetAttributeName(this.gridDimensionBox, "grid_dim_dist");
            // A Double attribute, "grid_dim_dist", for the box beside the Off/Manual/Actual combo
            // on the y 99 row.
            this.structuresExtender.SetAttributeTypeName(this.gridDimensionBox, "System.Double");
            this.structuresExtender.SetBindPropertyName(this.gridDimensionBox, "Text");
            this.gridDimensionBox.Location = new System.Drawing.Point(566, 99);
            this.gridDimensionBox.Name = "gridDimensionBox";
            this.gridDimensionBox.Size = new System.Drawing.Size(52, 20);
            this.gridDimensionBox.TabIndex = 7;
            // 
            // partTranLocationLabel
            // 
            this.structuresExtender.SetAttributeName(this.partTranLocationLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.partTranLocationLabel, null);
            this.partTranLocationLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.partTranLocationLabel, null);
            // Names the y 244 row that holds the four-mode combo and its value box.
            this.partTranLocationLabel.Location = new System.Drawing.Point(223, 247);
            this.partTranLocationLabel.Name = "partTranLocationLabel";
            this.partTranLocationLabel.Size = new System.Drawing.Size(52, 13);
            this.partTranLocationLabel.TabIndex = 118;
            this.partTranLocationLabel.Text = "Calculus";
            // 
            // partTranAlignLabel
            // 
            this.structuresExtender.SetAttributeName(this.partTranAlignLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.partTranAlignLabel, null);
            this.partTranAlignLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.partTranAlignLabel, null);
            // The same text as the label at y 247, but on the y 122 row, so each text appears in
            // both halves of the page.
            this.partTranAlignLabel.Location = new System.Drawing.Point(223, 125);
            this.partTranAlignLabel.Name = "lbl_topErec";
            this.partTranAlignLabel.Size = new System.Drawing.Size(52, 13);
            this.partTranAlignLabel.TabIndex = 117;
            this.partTranAlignLabel.Text = "Calculus";
            // 
            // partOffsetCombo
            // 
            this.structuresExtender.SetAttributeName(this.partOffsetCombo, "part_offset_mode");
            // Registered as "part_offset_mode", Int32 through SelectedIndex. The four items give
            // codes 0 to 3.
            this.structuresExtender.SetAttributeTypeName(this.partOffsetCombo, "System.Int32");
            this.structuresExtender.SetBindPropertyName(this.partOffsetCombo, "SelectedIndex");
            this.partOffsetCombo.FormattingEnabled = true;
            // "Off" is 0, "Normal" is 1, "Dual" is 2 and "Dual centred" is 3. This list and its
            // codes match the four-mode combo on the y 122 row.
            this.partOffsetCombo.Items.AddRange(new object[] {
            "Off",
            "Normal",
            "Dual",
            "Dual centred"});
            this.partOffsetCombo.Location = new System.Drawing.Point(370, 244);
            this.partOffsetCombo.Name = "partOffsetCombo";
            // Width 190 ends the combo at 560, six pixels left of the paired value box at 566.
            this.partOffsetCombo.Size = new System.Drawing.Size(190, 21);
            this.partOffsetCombo.TabIndex = 16;
            // SelectedIndexChanged fires whenever SelectedIndex actually changes, whether from a
            // user pick or from code setting it, and does not fire when the same index is set
            // again. TogglePartOffsetBox therefore also runs when settings are applied through
            // SelectedIndex, not only on clicks.
            this.partOffsetCombo.SelectedIndexChanged += new System.EventHandler(this.TogglePartOffsetBox);
            // 
            // gridOffsetModeCombo
            // 
            this.structuresExtender.SetAttributeName(this.gridOffsetModeCombo, "botErec_dist_att");
            // "botErec_dist_att" stores 0 for "Off" and 1 for "On".
            this.structuresExtender.SetAttributeTypeName(this.gridOffsetModeCombo, "System.Int32");
            this.structuresExtender.SetBindPropertyName(this.gridOffsetModeCombo, "SelectedIndex");
            this.gridOffsetModeCombo.FormattingEnabled = true;
            this.gridOffsetModeCombo.Items.AddRange(new object[] {
            "Off",
            "On"});
            // Only 59 wide, ending at 429. The label at x 470 and the box at x 566 complete this y
            // 198 row.
            this.gridOffsetModeCombo.Location = new System.Drawing.Point(370, 198);
            this.gridOffsetModeCombo.Name = "cb_botErec_att";
            this.gridOffsetModeCombo.Size = new System.Drawing.Size(59, 21);
            this.gridOffsetModeCombo.TabIndex = 13;
            // Runs ToggleGridOffsetBox on every change of selection, including changes made by
            // code.
            this.gridOffsetModeCombo.SelectedIndexChanged += new System.EventHandler(this.ToggleGridOffsetBox);
            // 
            // partTranEliminateLabel
            // 
            this.structuresExtender.SetAttributeName(this.partTranEliminateLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.partTranEliminateLabel, null);
            this.partTranEliminateLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.partTranEliminateLabel, null);
            this.partTranEliminateLabel.Location = new System.Drawing.Point(223, 201);
            this.partTranEliminateLabel.Name = "lbl_botErec";
            this.partTranEliminateLabel.Size = new System.Drawing.Size(171, 13);
            this.partTranEliminateLabel.TabIndex = 114;
            // The same text as the label on the y 79 row, which repeats the top block's layout in
            // the lower block.
            this.partTranEliminateLabel.Text = "Radial marks and pairs";
            // 
            // gridLineCombo
            // 
            this.structuresExtender.SetAttributeName(this.gridLineCombo, "topErec_dist_att");
            // Registered as "topErec_dist_att". It uses the same four-item list as the part offset
            // combo, with codes 0 to 3.
            this.structuresExtender.SetAttributeTypeName(this.gridLineCombo, "System.Int32");
            this.structuresExtender.SetBindPropertyName(this.gridLineCombo, "SelectedIndex");
            this.gridLineCombo.FormattingEnabled = true;
            this.gridLineCombo.Items.AddRange(new object[] {
            "Off",
            "Normal",
            "Dual",
            "Dual centred"});
            this.gridLineCombo.Location = new System.Drawing.Point(370, 122);
            this.gridLineCombo.Name = "cb_topErec_att";
            this.gridLineCombo.Size = new System.Drawing.Size(190, 21);
            this.gridLineCombo.TabIndex = 8;
            // Runs ToggleGridLineBox on every change of selection, including changes made by code.
            this.gridLineCombo.SelectedIndexChanged += new System.EventHandler(this.ToggleGridLineBox);
            // 
            // partLongEliminateCheck
            // 
            this.structuresExtender.SetAttributeName(this.partLongEliminateCheck, "part_long_eliminate");
            // "part_long_eliminate" stores 0 for "Off" and 1 for "On". No handler is attached, so
            // changing it affects nothing on screen.
            this.structuresExtender.SetAttributeTypeName(this.partLongEliminateCheck, "System.Int32");
            this.structuresExtender.SetBindPropertyName(this.partLongEliminateCheck, "SelectedIndex");
            this.partLongEliminateCheck.FormattingEnabled = true;
            this.partLongEliminateCheck.Items.AddRange(new object[] {
            "Off",
            "On"});
            this.partLongEliminateCheck.Location = new System.Drawing.Point(370, 76);
            this.partLongEliminateCheck.Name = "partLongEliminateCheck";
            this.partLongEliminateCheck.Size = new System.Drawing.Size(59, 21);
            this.partLongEliminateCheck.TabIndex = 5;
            // 
            // gridDimensionCombo
            // 
            this.structuresExtender.SetAttributeName(this.gridDimensionCombo, "grid_dim_mode");
            // "grid_dim_mode" stores 0 for "Off", 1 for "Manual" and 2 for "Actual". This is the
            // same list as the line-mode combo on the y 221 row.
            this.structuresExtender.SetAttributeTypeName(this.gridDimensionCombo, "System.Int32");
            this.structuresExtender.SetBindPropertyName(this.gridDimensionCombo, "SelectedIndex");
            this.gridDimensionCombo.FormattingEnabled = true;
            this.gridDimensionCombo.Items.AddRange(new object[] {
            "Off",
            "Manual",
            "Actual"});
            this.gridDimensionCombo.Location = new System.Drawing.Point(370, 99);
            this.gridDimensionCombo.Name = "gridDimensionCombo";
            this.gridDimensionCombo.Size = new System.Drawing.Size(190, 21);
            this.gridDimensionCombo.TabIndex = 6;
            // Runs ToggleGridDimensionBox on every change of selection, including changes made by
            // code.
            this.gridDimensionCombo.SelectedIndexChanged += new System.EventHandler(this.ToggleGridDimensionBox);
            // 
            // partTranConsiderLabel
            // 
            this.structuresExtender.SetAttributeName(this.partTranConsiderLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.partTranConsiderLabel, null);
            this.partTranConsiderLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.partTranConsiderLabel, null);
            this.partTranConsiderLabel.Location = new System.Drawing.Point(223, 102);
            // The runtime Name here is the placeholder "label65", unrelated to the field name.
            this.partTranConsiderLabel.Name = "label65";
            this.partTranConsiderLabel.Size = new System.Drawing.Size(100, 13);
            this.partTranConsiderLabel.TabIndex = 110;
            this.partTranConsiderLabel.Text = "Dimension lines";
            // 
            // partTranGroupLabel
            // 
            this.structuresExtender.SetAttributeName(this.partTranGroupLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.partTranGroupLabel, null);
            this.partTranGroupLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.partTranGroupLabel, null);
            this.partTranGroupLabel.Location = new System.Drawing.Point(223, 79);
            this.partTranGroupLabel.Name = "lbl_outLayer";
            this.partTranGroupLabel.Size = new System.Drawing.Size(171, 13);
            this.partTranGroupLabel.TabIndex = 109;
            this.partTranGroupLabel.Text = "Radial marks and pairs";
            // 
            // partLineModeCombo
            // 
            this.structuresExtender.SetAttributeName(this.partLineModeCombo, "use_botErec_min");
            // Registered as "use_botErec_min", Int32 through SelectedIndex. Its three items give
            // codes 0 to 2.
            this.structuresExtender.SetAttributeTypeName(this.partLineModeCombo, "System.Int32");
            this.structuresExtender.SetBindPropertyName(this.partLineModeCombo, "SelectedIndex");
            this.partLineModeCombo.FormattingEnabled = true;
            this.partLineModeCombo.Items.AddRange(new object[] {
            "Off",
            "Manual",
            "Actual"});
            this.partLineModeCombo.Location = new System.Drawing.Point(370, 221);
            this.partLineModeCombo.Name = "cb_botErec_GU";
            this.partLineModeCombo.Size = new System.Drawing.Size(190, 21);
            this.partLineModeCombo.TabIndex = 14;
            // Runs TogglePartLineBox on every change of selection, including changes made by code.
            this.partLineModeCombo.SelectedIndexChanged += new System.EventHandler(this.TogglePartLineBox);
            // 
            // partTranPropertyLabel
            // 
            this.structuresExtender.SetAttributeName(this.partTranPropertyLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.partTranPropertyLabel, null);
            this.partTranPropertyLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.partTranPropertyLabel, null);
            this.partTranPropertyLabel.Location = new System.Drawing.Point(223, 224);
            this.partTranPropertyLabel.Name = "label61";
            this.partTranPropertyLabel.Size = new System.Drawing.Size(100, 13);
            this.partTranPropertyLabel.TabIndex = 107;
            this.partTranPropertyLabel.Text = "Dimension lines";
            // 
            // infoLabel
            // 
            this.structuresExtender.SetAttributeName(this.infoLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.infoLabel, null);
            this.infoLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.infoLabel, null);
            // Sits between the Off/On combo, which ends at 363, and the number box starting at 538
            // on the y 321 row. It tells the user the box takes millimetres.
            this.infoLabel.Location = new System.Drawing.Point(425, 324);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(119, 13);
            this.infoLabel.TabIndex = 103;
            this.infoLabel.Text = "Maximum distance (mm)";
            // 
            // gridLongitudinalCheck
            // 
            this.structuresExtender.SetAttributeName(this.gridLongitudinalCheck, "botOT_ed_ini");
            // "botOT_ed_ini" stores 0 for "Off" and 1 for "On".
            this.structuresExtender.SetAttributeTypeName(this.gridLongitudinalCheck, "System.Int32");
            this.structuresExtender.SetBindPropertyName(this.gridLongitudinalCheck, "SelectedIndex");
            this.gridLongitudinalCheck.FormattingEnabled = true;
            this.gridLongitudinalCheck.Items.AddRange(new object[] {
            "Off",
            "On"});
            // The rows at y 275 and y 298 form a two-row block, each with an Off/On combo, a
            // property combo and a location combo.
            this.gridLongitudinalCheck.Location = new System.Drawing.Point(303, 275);
            this.gridLongitudinalCheck.Name = "gridLongitudinalCheck";
            this.gridLongitudinalCheck.Size = new System.Drawing.Size(60, 21);
            this.gridLongitudinalCheck.TabIndex = 19;
            // 
            // gridTranCheck
            // 
            this.structuresExtender.SetAttributeName(this.gridTranCheck, "grid_tran_check");
            // "grid_tran_check" stores 0 for "Off" and 1 for "On".
            this.structuresExtender.SetAttributeTypeName(this.gridTranCheck, "System.Int32");
            this.structuresExtender.SetBindPropertyName(this.gridTranCheck, "SelectedIndex");
            this.gridTranCheck.FormattingEnabled = true;
            this.gridTranCheck.Items.AddRange(new object[] {
            "Off",
            "On"});
            this.gridTranCheck.Location = new System.Drawing.Point(303, 298);
            this.gridTranCheck.Name = "gridTranCheck";
            this.gridTranCheck.Size = new System.Drawing.Size(60, 21);
            this.gridTranCheck.TabIndex = 22;
            // 
            // gridTranLocationCombo
            // 
            this.structuresExtender.SetAttributeName(this.gridTranLocationCombo, "grid_tran_location");
            // "grid_tran_location" stores a position code from 0 to 2 in the three-item location
            // list.
            this.structuresExtender.SetAttributeTypeName(this.gridTranLocationCombo, "System.Int32");
            this.structuresExtender.SetBindPropertyName(this.gridTranLocationCombo, "SelectedIndex");
            this.gridTranLocationCombo.FormattingEnabled = true;
            this.gridTranLocationCombo.Items.AddRange(new object[] {
            "Always add if GU",
            "Same as above",
            "Always add"});
            this.gridTranLocationCombo.Location = new System.Drawing.Point(518, 298);
            this.gridTranLocationCombo.Name = "gridTranLocationCombo";
            this.gridTranLocationCombo.Size = new System.Drawing.Size(100, 21);
            this.gridTranLocationCombo.TabIndex = 24;
            // 
            // gridLongLocationCombo
            // 
            this.structuresExtender.SetAttributeName(this.gridLongLocationCombo, "grid_long_location");
            // "grid_long_location" stores a position code from 0 to 2, as on the y 298 row below.
            this.structuresExtender.SetAttributeTypeName(this.gridLongLocationCombo, "System.Int32");
            this.structuresExtender.SetBindPropertyName(this.gridLongLocationCombo, "SelectedIndex");
            this.gridLongLocationCombo.FormattingEnabled = true;
            this.gridLongLocationCombo.Items.AddRange(new object[] {
            "Always add if GU",
            "Same as above",
            "Always add"});
            this.gridLongLocationCombo.Location = new System.Drawing.Point(518, 275);
            this.gridLongLocationCombo.Name = "gridLongLocationCombo";
            this.gridLongLocationCombo.Size = new System.Drawing.Size(100, 21);
            this.gridLongLocationCombo.TabIndex = 21;
            // 
            // gridTranPropertyCombo
            // 
            this.structuresExtender.SetAttributeName(this.gridTranPropertyCombo, "grid_tran_property");
            // "grid_tran_property" is a string taken from the box's text.
            this.structuresExtender.SetAttributeTypeName(this.gridTranPropertyCombo, "System.String");
            this.structuresExtender.SetBindPropertyName(this.gridTranPropertyCombo, "Text");
            this.gridTranPropertyCombo.FormattingEnabled = true;
            this.gridTranPropertyCombo.Items.AddRange(new object[] {
            "standard"});
            this.gridTranPropertyCombo.Location = new System.Drawing.Point(370, 298);
            this.gridTranPropertyCombo.Name = "gridTranPropertyCombo";
            this.gridTranPropertyCombo.Size = new System.Drawing.Size(141, 21);
            this.gridTranPropertyCombo.TabIndex = 23;
            // 
            // gridLongPropertyCombo
            // 
            this.structuresExtender.SetAttributeName(this.gridLongPropertyCombo, "grid_long_property");
            // "grid_long_property" is a string taken from the box's text.
            this.structuresExtender.SetAttributeTypeName(this.gridLongPropertyCombo, "System.String");
            this.structuresExtender.SetBindPropertyName(this.gridLongPropertyCombo, "Text");
            this.gridLongPropertyCombo.FormattingEnabled = true;
            this.gridLongPropertyCombo.Items.AddRange(new object[] {
            "standard"});
            this.gridLongPropertyCombo.Location = new System.Drawing.Point(370, 275);
            this.gridLongPropertyCombo.Name = "gridLongPropertyCombo";
            this.gridLongPropertyCombo.Size = new System.Drawing.Size(141, 21);
            this.gridLongPropertyCombo.TabIndex = 20;
            // 
            // gridLongLabel
            // 
            this.structuresExtender.SetAttributeName(this.gridLongLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.gridLongLabel, null);
            this.gridLongLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.gridLongLabel, null);
            // This label sits at y 301, beside the y 298 row, so the text the user sees for that
            // row is "Transversal".
            this.gridLongLabel.Location = new System.Drawing.Point(195, 301);
            this.gridLongLabel.Name = "gridLongLabel";
            this.gridLongLabel.Size = new System.Drawing.Size(84, 13);
            this.gridLongLabel.TabIndex = 92;
            this.gridLongLabel.Text = "Transversal";
            // 
            // gridTranLabel
            // 
            this.structuresExtender.SetAttributeName(this.gridTranLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.gridTranLabel, null);
            this.gridTranLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.gridTranLabel, null);
            // Sits at y 279, beside the y 275 row, and reads "Longitudinal".
            this.gridTranLabel.Location = new System.Drawing.Point(195, 279);
            this.gridTranLabel.Name = "gridTranLabel";
            this.gridTranLabel.Size = new System.Drawing.Size(86, 13);
            this.gridTranLabel.TabIndex = 91;
            this.gridTranLabel.Text = "Longitudinal";
            // 
            // gridDimensionCheck
            // 
            this.structuresExtender.SetAttributeName(this.gridDimensionCheck, "useBottomOT_Dist");
            // "useBottomOT_Dist" stores 0 for "Off" and 1 for "On". At x 119 it sits next to the
            // label at x 8 on the same band.
            this.structuresExtender.SetAttributeTypeName(this.gridDimensionCheck, "System.Int32");
            this.structuresExtender.SetBindPropertyName(this.gridDimensionCheck, "SelectedIndex");
            this.gridDimensionCheck.FormattingEnabled = true;
            this.gridDimensionCheck.Items.AddRange(new object[] {
            "Off",
            "On"});
            this.gridDimensionCheck.Location = new System.Drawing.Point(119, 275);
            this.gridDimensionCheck.Name = "cb_botOT";
            this.gridDimensionCheck.Size = new System.Drawing.Size(60, 21);
            this.gridDimensionCheck.TabIndex = 18;
            // 
            // partLongitudinalCheck
            // 
            this.structuresExtender.SetAttributeName(this.partLongitudinalCheck, "part_long_check");
            // "part_long_check" stores 0 for "Off" and 1 for "On". It heads the first data row at
            // y 30.
            this.structuresExtender.SetAttributeTypeName(this.partLongitudinalCheck, "System.Int32");
            this.structuresExtender.SetBindPropertyName(this.partLongitudinalCheck, "SelectedIndex");
            this.partLongitudinalCheck.FormattingEnabled = true;
            this.partLongitudinalCheck.Items.AddRange(new object[] {
            "Off",
            "On"});
            this.partLongitudinalCheck.Location = new System.Drawing.Point(303, 30);
            this.partLongitudinalCheck.Name = "partLongitudinalCheck";
            this.partLongitudinalCheck.Size = new System.Drawing.Size(60, 21);
            this.partLongitudinalCheck.TabIndex = 2;
            // 
            // partTranCheck
            // 
            this.structuresExtender.SetAttributeName(this.partTranCheck, "part_tran_check");
            // "part_tran_check" stores 0 for "Off" and 1 for "On". It heads the row at y 152 that
            // starts the page's second block.
            this.structuresExtender.SetAttributeTypeName(this.partTranCheck, "System.Int32");
            this.structuresExtender.SetBindPropertyName(this.partTranCheck, "SelectedIndex");
            this.partTranCheck.FormattingEnabled = true;
            this.partTranCheck.Items.AddRange(new object[] {
            "Off",
            "On"});
            this.partTranCheck.Location = new System.Drawing.Point(303, 152);
            this.partTranCheck.Name = "partTranCheck";
            this.partTranCheck.Size = new System.Drawing.Size(60, 21);
            this.partTranCheck.TabIndex = 10;
            // 
            // partLongPropertyLabel
            // 
            this.structuresExtender.SetAttributeName(this.partLongPropertyLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.partLongPropertyLabel, null);
            this.partLongPropertyLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.partLongPropertyLabel, null);
            // Column header over the location combos at x 518. Together with the headers at x 367
            // and x 195, it titles the three columns of the top block.
            this.partLongPropertyLabel.Location = new System.Drawing.Point(515, 9);
            this.partLongPropertyLabel.Name = "partLongPropertyLabel";
            this.partLongPropertyLabel.Size = new System.Drawing.Size(70, 13);
            this.partLongPropertyLabel.TabIndex = 83;
            this.partLongPropertyLabel.Text = "Location";
            // 
            // partLongLocationLabel
            // 
            this.structuresExtender.SetAttributeName(this.partLongLocationLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.partLongLocationLabel, null);
            this.partLongLocationLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.partLongLocationLabel, null);
            // Header over the property combos that start at x 370.
            this.partLongLocationLabel.Location = new System.Drawing.Point(367, 9);
            this.partLongLocationLabel.Name = "partLongLocationLabel";
            this.partLongLocationLabel.Size = new System.Drawing.Size(99, 13);
            this.partLongLocationLabel.TabIndex = 82;
            this.partLongLocationLabel.Text = "Dimension properties";
            // 
            // partLongAlignLabel
            // 
            this.structuresExtender.SetAttributeName(this.partLongAlignLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.partLongAlignLabel, null);
            this.partLongAlignLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.partLongAlignLabel, null);
            // Header over the direction labels at x 195.
            this.partLongAlignLabel.Location = new System.Drawing.Point(195, 9);
            this.partLongAlignLabel.Name = "partLongAlignLabel";
            this.partLongAlignLabel.Size = new System.Drawing.Size(53, 13);
            this.partLongAlignLabel.TabIndex = 81;
            this.partLongAlignLabel.Text = "Direction";
            // 
            // partTranLocationCombo
            // 
            this.structuresExtender.SetAttributeName(this.partTranLocationCombo, "use_topOT_dist");
            // "use_topOT_dist" stores a location position code from 0 to 2.
            this.structuresExtender.SetAttributeTypeName(this.partTranLocationCombo, "System.Int32");
            this.structuresExtender.SetBindPropertyName(this.partTranLocationCombo, "SelectedIndex");
            this.partTranLocationCombo.FormattingEnabled = true;
            this.partTranLocationCombo.Items.AddRange(new object[] {
            "Always add if GU",
            "Same as above",
            "Always add"});
            this.partTranLocationCombo.Location = new System.Drawing.Point(518, 152);
            this.partTranLocationCombo.Name = "cb_topOT_GU";
            this.partTranLocationCombo.Size = new System.Drawing.Size(100, 21);
            this.partTranLocationCombo.TabIndex = 12;
            // 
            // partLongLocationCombo
            // 
            this.structuresExtender.SetAttributeName(this.partLongLocationCombo, "use_botOT_dist");
            // "use_botOT_dist" stores a location position code from 0 to 2.
            this.structuresExtender.SetAttributeTypeName(this.partLongLocationCombo, "System.Int32");
            this.structuresExtender.SetBindPropertyName(this.partLongLocationCombo, "SelectedIndex");
            this.partLongLocationCombo.FormattingEnabled = true;
            this.partLongLocationCombo.Items.AddRange(new object[] {
            "Always add if GU",
            "Same as above",
            "Always add"});
            this.partLongLocationCombo.Location = new System.Drawing.Point(518, 30);
            this.partLongLocationCombo.Name = "cb_botOT_GU";
            this.partLongLocationCombo.Size = new System.Drawing.Size(100, 21);
            this.partLongLocationCombo.TabIndex = 4;
            // 
            // partTranPropertyCombo
            // 
            this.structuresExtender.SetAttributeName(this.partTranPropertyCombo, "part_tran_property");
            // "part_tran_property" is a string taken from the box's text.
            this.structuresExtender.SetAttributeTypeName(this.partTranPropertyCombo, "System.String");
            this.structuresExtender.SetBindPropertyName(this.partTranPropertyCombo, "Text");
            this.partTranPropertyCombo.FormattingEnabled = true;
            this.partTranPropertyCombo.Items.AddRange(new object[] {
            "standard"});
            this.partTranPropertyCombo.Location = new System.Drawing.Point(370, 152);
            this.partTranPropertyCombo.Name = "partTranPropertyCombo";
            this.partTranPropertyCombo.Size = new System.Drawing.Size(141, 21);
            this.partTranPropertyCombo.TabIndex = 11;
            // 
            // partLongPropertyCombo
            // 
            this.structuresExtender.SetAttributeName(this.partLongPropertyCombo, "part_long_property");
            // "part_long_property" is a string taken from the box's text.
            this.structuresExtender.SetAttributeTypeName(this.partLongPropertyCombo, "System.String");
            this.structuresExtender.SetBindPropertyName(this.partLongPropertyCombo, "Text");
            this.partLongPropertyCombo.FormattingEnabled = true;
            this.partLongPropertyCombo.Items.AddRange(new object[] {
            "standard"});
            this.partLongPropertyCombo.Location = new System.Drawing.Point(370, 30);
            this.partLongPropertyCombo.Name = "partLongPropertyCombo";
            this.partLongPropertyCombo.Size = new System.Drawing.Size(141, 21);
            this.partLongPropertyCombo.TabIndex = 3;
            // 
            // partLongConsiderLabel
            // 
            this.structuresExtender.SetAttributeName(this.partLongConsiderLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.partLongConsiderLabel, null);
            this.partLongConsiderLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.partLongConsiderLabel, null);
            // Sits at y 155, beside the y 152 row, and reads "Transversal".
            this.partLongConsiderLabel.Location = new System.Drawing.Point(195, 155);
            this.partLongConsiderLabel.Name = "partLongConsiderLabel";
            this.partLongConsiderLabel.Size = new System.Drawing.Size(84, 13);
            this.partLongConsiderLabel.TabIndex = 72;
            this.partLongConsiderLabel.Text = "Transversal";
            // 
            // partLongGroupLabel
            // 
            this.structuresExtender.SetAttributeName(this.partLongGroupLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.partLongGroupLabel, null);
            this.partLongGroupLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.partLongGroupLabel, null);
            // Sits at y 34, beside the y 30 row, and reads "Longitudinal".
            this.partLongGroupLabel.Location = new System.Drawing.Point(195, 34);
            this.partLongGroupLabel.Name = "partLongGroupLabel";
            this.partLongGroupLabel.Size = new System.Drawing.Size(86, 13);
            this.partLongGroupLabel.TabIndex = 71;
            this.partLongGroupLabel.Text = "Longitudinal";
            // 
            // partDimensionCheck
            // 
            this.structuresExtender.SetAttributeName(this.partDimensionCheck, "part_dim_check");
            // "part_dim_check" stores 0 for "Off" and 1 for "On". With TabIndex 1 it is the first
            // stop when tabbing through this page.
            this.structuresExtender.SetAttributeTypeName(this.partDimensionCheck, "System.Int32");
            this.structuresExtender.SetBindPropertyName(this.partDimensionCheck, "SelectedIndex");
            this.partDimensionCheck.FormattingEnabled = true;
            this.partDimensionCheck.Items.AddRange(new object[] {
            "Off",
            "On"});
            this.partDimensionCheck.Location = new System.Drawing.Point(119, 30);
            this.partDimensionCheck.Name = "partDimensionCheck";
            this.partDimensionCheck.Size = new System.Drawing.Size(60, 21);
            this.partDimensionCheck.TabIndex = 1;
            // 
            // partLongEliminateLabel
            // 
            this.structuresExtender.SetAttributeName(this.partLongEliminateLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.partLongEliminateLabel, null);
            this.partLongEliminateLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.partLongEliminateLabel, null);
            // Starts at the left margin on the y 278 band and labels the combo at x 119.
            this.partLongEliminateLabel.Location = new System.Drawing.Point(8, 278);
            this.partLongEliminateLabel.Name = "lbl_botOT";
            this.partLongEliminateLabel.Size = new System.Drawing.Size(106, 13);
            this.partLongEliminateLabel.TabIndex = 66;
            this.partLongEliminateLabel.Text = "Outer perimeter marks";
            // 
            // partLongAlignBoxLabel
            // 
            this.structuresExtender.SetAttributeName(this.partLongAlignBoxLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.partLongAlignBoxLabel, null);
            this.partLongAlignBoxLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.partLongAlignBoxLabel, null);
            // Labels the top-left On/Off combo at x 119 on the y 30 row.
            this.partLongAlignBoxLabel.Location = new System.Drawing.Point(8, 34);
            this.partLongAlignBoxLabel.Name = "partLongAlignBoxLabel";
            this.partLongAlignBoxLabel.Size = new System.Drawing.Size(106, 13);
            this.partLongAlignBoxLabel.TabIndex = 65;
            this.partLongAlignBoxLabel.Text = "Part dimensions";
            // 
            // gridMaxDistanceBox
            // 
            this.structuresExtender.SetAttributeName(this.gridMaxDistanceBox, "grid_max_dist");
            // "grid_max_dist" is a Double read from the typed text.
            this.structuresExtender.SetAttributeTypeName(this.gridMaxDistanceBox, "System.Double");
            this.structuresExtender.SetBindPropertyName(this.gridMaxDistanceBox, "Text");
            this.gridMaxDistanceBox.Location = new System.Drawing.Point(538, 321);
            this.gridMaxDistanceBox.Name = "gridMaxDistanceBox";
            this.gridMaxDistanceBox.Size = new System.Drawing.Size(80, 20);
            // The inputs on this page carry TabIndex 1 to 26 roughly row by row, top to bottom.
            // Controls with numbers from 120 to 133 are reached only after all of those, so Tab
            // does not follow the screen order for them.
            this.gridMaxDistanceBox.TabIndex = 26;
            // 
            // partTranLabel
            // 
            this.partTranLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.structuresExtender.SetAttributeName(this.partTranLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.partTranLabel, null);
            this.partTranLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.partTranLabel, null);
            this.partTranLabel.ForeColor = System.Drawing.Color.Black;
            // Placed on the button row at y 485, left of both buttons, and added to the form
            // itself rather than to a tab page, so it stays visible whichever tab is open.
            this.partTranLabel.Location = new System.Drawing.Point(292, 485);
            // The runtime Name is "lbl_status", so a lookup by name string must use that, not the
            // field name.
            this.partTranLabel.Name = "lbl_status";
            this.partTranLabel.Size = new System.Drawing.Size(46, 13);
            this.partTranLabel.TabIndex = 105;
            this.partTranLabel.Text = "Status";
            // 
            // progressBar
            // 
            this.structuresExtender.SetAttributeName(this.progressBar, null);
            this.structuresExtender.SetAttributeTypeName(this.progressBar, null);
            this.structuresExtender.SetBindPropertyName(this.progressBar, null);
            // Spans x 4 to 650 and y 462 to 480, in the gap between the tab control's bottom edge
            // at 456 and the buttons at 485.
            this.progressBar.Location = new System.Drawing.Point(4, 462);
            // The range is 0 to 1000, not the default 100, so each unit is a tenth of a percent.
            // For example, a value of 450 fills 45 % of the bar. Assigning a Value above 1000 or
            // below 0 throws ArgumentOutOfRangeException.
            this.progressBar.Maximum = 1000;
            // The runtime Name is "ProgressBar1".
            this.progressBar.Name = "ProgressBar1";
            this.progressBar.Size = new System.Drawing.Size(646, 18);
            this.progressBar.TabIndex = 104;
            // 
            // mainTabs
            // 
            this.structuresExtender.SetAttributeName(this.mainTabs, null);
            this.structuresExtender.SetAttributeTypeName(this.mainTabs, null);
            this.structuresExtender.SetBindPropertyName(this.mainTabs, null);
            // The tab pages appear in Add order: "Criterios", then "Additions", then "Settings".
            // Changing these three lines changes which tab appears where.
            this.mainTabs.Controls.Add(this.gridTab);
            this.mainTabs.Controls.Add(this.advancedTab);
            this.mainTabs.Controls.Add(this.partTab);
            // Docked at the top like the save/load bar. The two end up stacked rather than
            // overlapping because of the order in which the form adds them (see the form's
            // Controls.Add calls below).
            this.mainTabs.Dock = System.Windows.Forms.DockStyle.Top;
            // The y of 47 equals the save/load bar's height.
            this.mainTabs.Location = new System.Drawing.Point(0, 47);
            this.mainTabs.Name = "tabControl1";
            // Index 0 is the first page added, so the dialog opens on "Criterios".
            this.mainTabs.SelectedIndex = 0;
            // The tab control runs from 47 to 47 + 409 = 456, leaving room for the progress bar at
            // 462.
            this.mainTabs.Size = new System.Drawing.Size(654, 409);
            this.mainTabs.TabIndex = 24;
            // 
            // advancedTab
            // 
            this.structuresExtender.SetAttributeName(this.advancedTab, null);
            this.structuresExtender.SetAttributeTypeName(this.advancedTab, null);
            this.structuresExtender.SetBindPropertyName(this.advancedTab, null);
            // The page holds two column pairs of list boxes at the top, around y 32, and at the
            // bottom, around y 196. Each pair has icon buttons between its lists and beside the
            // right-hand list. Grouping and separator combos sit at x 402 to 420, and
            // edge-distance combos at x 493.
            this.advancedTab.Controls.Add(this.prefixLengthLabel);
            this.advancedTab.Controls.Add(this.prefixLengthCombo);
            this.advancedTab.Controls.Add(this.suffixLabel);
            this.advancedTab.Controls.Add(this.prefixNumCombo);
            this.advancedTab.Controls.Add(this.partGroupThirdCombo);
            this.advancedTab.Controls.Add(this.partGroupThirdLabel);
            this.advancedTab.Controls.Add(this.partGroupFirstCombo);
            this.advancedTab.Controls.Add(this.partGroupFirstLabel);
            this.advancedTab.Controls.Add(this.partLongGroupNumBox);
            this.advancedTab.Controls.Add(this.partTranGroupNumBox);
            this.advancedTab.Controls.Add(this.partGroupSecondCombo);
            this.advancedTab.Controls.Add(this.partGroupSecondLabel);
            this.advancedTab.Controls.Add(this.partGroupFourthCombo);
            this.advancedTab.Controls.Add(this.partGroupFourthLabel);
            this.advancedTab.Controls.Add(this.partGroupFifthCombo);
            this.advancedTab.Controls.Add(this.partGroupFifthLabel);
            this.advancedTab.Controls.Add(this.partGroupSixthCombo);
            this.advancedTab.Controls.Add(this.partGroupSixthLabel);
            this.advancedTab.Controls.Add(this.suffixCheck);
            this.advancedTab.Controls.Add(this.prefixStandardLabel);
            this.advancedTab.Controls.Add(this.addLongButton);
            this.advancedTab.Controls.Add(this.addTranButton);
            this.advancedTab.Controls.Add(this.removeLongButton);
            this.advancedTab.Controls.Add(this.removeTranButton);
            this.advancedTab.Controls.Add(this.gridItemsBox);
            this.advancedTab.Controls.Add(this.transversalItemsBox);
            this.advancedTab.Controls.Add(this.prefixCheck);
            this.advancedTab.Controls.Add(this.prefixLabel);
            this.advancedTab.Controls.Add(this.moveLongUpButton);
            this.advancedTab.Controls.Add(this.moveLongDownButton);
            this.advancedTab.Controls.Add(this.moveTranUpButton);
            this.advancedTab.Controls.Add(this.moveTranDownButton);
            this.advancedTab.Controls.Add(this.longItemsBox);
            this.advancedTab.Controls.Add(this.partItemsBox);
            this.advancedTab.Controls.Add(this.partItemsLabel);
            this.advancedTab.Controls.Add(this.transversalItemsLabel);
            this.advancedTab.Controls.Add(this.longItemsLabel);
            this.advancedTab.Controls.Add(this.prefixNumLabel);
            this.advancedTab.Controls.Add(this.prefixStandardCombo);
            this.advancedTab.Location = new System.Drawing.Point(4, 22);
            this.advancedTab.Name = "tabAdditions";
            this.advancedTab.Padding = new System.Windows.Forms.Padding(3);
            this.advancedTab.Size = new System.Drawing.Size(646, 383);
            this.advancedTab.TabIndex = 6;
            // This page is added second to the tab control, so it is the middle tab.
            this.advancedTab.Text = "Additions";
            this.advancedTab.UseVisualStyleBackColor = true;
            // 
            // prefixLengthLabel
            // 
            this.structuresExtender.SetAttributeName(this.prefixLengthLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.prefixLengthLabel, null);
            this.prefixLengthLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.prefixLengthLabel, null);
            // The header at y 60 labels the combo at y 79 below it.
            this.prefixLengthLabel.Location = new System.Drawing.Point(490, 60);
            this.prefixLengthLabel.Name = "lbl_add_eDist_end_err";
            this.prefixLengthLabel.Size = new System.Drawing.Size(133, 13);
            this.prefixLengthLabel.TabIndex = 178;
            this.prefixLengthLabel.Text = "Edge distances at end error";
            // 
            // prefixLengthCombo
            // 
            this.structuresExtender.SetAttributeName(this.prefixLengthCombo, "lbl_add_eDist_end_err");
            // Registered under the attribute name "lbl_add_eDist_end_err" as Int32 through
            // SelectedIndex. The attribute name is the string used when saving and loading,
            // whatever it looks like.
            this.structuresExtender.SetAttributeTypeName(this.prefixLengthCombo, "System.Int32");
            this.structuresExtender.SetBindPropertyName(this.prefixLengthCombo, "SelectedIndex");
            this.prefixLengthCombo.FormattingEnabled = true;
            // "Off" is 0, "Rounded edge distance" is 1 and "Attenuated distance" is 2. The combo
            // at y 32 above uses the same list and the same codes.
            this.prefixLengthCombo.Items.AddRange(new object[] {
            "Off",
            "Rounded edge distance",
            "Attenuated distance"});
            // At x 493 with width 144, the right edge is 637. That is past the 618 edge used on
            // the "Criterios" page.
            this.prefixLengthCombo.Location = new System.Drawing.Point(493, 79);
            this.prefixLengthCombo.Name = "cb_add_eDist_end_err";
            this.prefixLengthCombo.Size = new System.Drawing.Size(144, 21);
            this.prefixLengthCombo.TabIndex = 176;
            // 
            // suffixLabel
            // 
            this.structuresExtender.SetAttributeName(this.suffixLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.suffixLabel, null);
            this.suffixLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.suffixLabel, null);
            this.suffixLabel.Location = new System.Drawing.Point(490, 13);
            this.suffixLabel.Name = "lbl_add_eDist_att";
            this.suffixLabel.Size = new System.Drawing.Size(133, 13);
            this.suffixLabel.TabIndex = 175;
            this.suffixLabel.Text = "Edge distances attenuate";
            // 
            // prefixNumCombo
            // 
            this.structuresExtender.SetAttributeName(this.prefixNumCombo, "lbl_add_eDist_att");
            // Registered under the attribute name "lbl_add_eDist_att" as an Int32 position code
            // from 0 to 2.
            this.structuresExtender.SetAttributeTypeName(this.prefixNumCombo, "System.Int32");
            this.structuresExtender.SetBindPropertyName(this.prefixNumCombo, "SelectedIndex");
            this.prefixNumCombo.FormattingEnabled = true;
            this.prefixNumCombo.Items.AddRange(new object[] {
            "Off",
            "Rounded edge distance",
            "Attenuated distance"});
            // The first edge-distance combo sits at y 32. Its header label sits at y 13.
            this.prefixNumCombo.Location = new System.Drawing.Point(493, 32);
            this.prefixNumCombo.Name = "cb_add_eDist_att";
            this.prefixNumCombo.Size = new System.Drawing.Size(144, 21);
            this.prefixNumCombo.TabIndex = 171;
            // 
            // partGroupThirdCombo
            // 
            this.structuresExtender.SetAttributeName(this.partGroupThirdCombo, null);
            // This combo is not registered with the extender, so its choice is not saved with the
            // attributes. Its only effect is through its SelectedIndexChanged handler.
            this.structuresExtender.SetAttributeTypeName(this.partGroupThirdCombo, null);
            this.structuresExtender.SetBindPropertyName(this.partGroupThirdCombo, null);
            this.partGroupThirdCombo.FormattingEnabled = true;
            // Index 0 is "None" and indexes 1 to 9 are single separator characters. Any handler
            // reading SelectedIndex must treat 0 as no separator.
            this.partGroupThirdCombo.Items.AddRange(new object[] {
            "None",
            "-",
            "_",
            ".",
            "/",
            ",",
            ";",
            ":",
            "+",
            "*"});
            // Sits in the lower block at y 280, below the grouping combo at y 224 and the combo at
            // y 253.
            this.partGroupThirdCombo.Location = new System.Drawing.Point(420, 280);
            this.partGroupThirdCombo.Name = "partGroupThirdCombo";
            this.partGroupThirdCombo.Size = new System.Drawing.Size(67, 21);
            this.partGroupThirdCombo.TabIndex = 170;
            // Runs OnSuffixThirdChanged on every change of selection, including changes made by
            // code.
            this.partGroupThirdCombo.SelectedIndexChanged += new System.EventHandler(this.OnSuffixThirdChanged);
            // 
            // partGroupThirdLabel
            // 
            this.structuresExtender.SetAttributeName(this.partGroupThirdLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.partGroupThirdLabel, null);
            this.partGroupThirdLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.partGroupThirdLabel, null);
            this.partGroupThirdLabel.Location = new System.Drawing.Point(333, 283);
            this.partGroupThirdLabel.Name = "partGroupThirdLabel";
            this.partGroupThirdLabel.Size = new System.Drawing.Size(72, 13);
            this.partGroupThirdLabel.TabIndex = 169;
            this.partGroupThirdLabel.Text = "Edge distance att.";
            // 
            // partGroupFirstCombo
            // 
            this.structuresExtender.SetAttributeName(this.partGroupFirstCombo, null);
            // Unregistered like the lower separator combo, with the same ten items. It sits in the
            // upper block at y 115.
            this.structuresExtender.SetAttributeTypeName(this.partGroupFirstCombo, null);
            this.structuresExtender.SetBindPropertyName(this.partGroupFirstCombo, null);
            this.partGroupFirstCombo.FormattingEnabled = true;
            this.partGroupFirstCombo.Items.AddRange(new object[] {
            "None",
            "-",
            "_",
            ".",
            "/",
            ",",
            ";",
            ":",
            "+",
            "*"});
            this.partGroupFirstCombo.Location = new System.Drawing.Point(420, 115);
            this.partGroupFirstCombo.Name = "partGroupFirstCombo";
            this.partGroupFirstCombo.Size = new System.Drawing.Size(67, 21);
            this.partGroupFirstCombo.TabIndex = 168;
            // Runs OnPrefixThirdChanged on every change of selection, including changes made by
            // code.
            this.partGroupFirstCombo.SelectedIndexChanged += new System.EventHandler(this.OnPrefixThirdChanged);
            // 
            // partGroupFirstLabel
            // 
            this.structuresExtender.SetAttributeName(this.partGroupFirstLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.partGroupFirstLabel, null);
            this.partGroupFirstLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.partGroupFirstLabel, null);
            this.partGroupFirstLabel.Location = new System.Drawing.Point(331, 120);
            this.partGroupFirstLabel.Name = "lbl_add_eDist";
            this.partGroupFirstLabel.Size = new System.Drawing.Size(72, 13);
            this.partGroupFirstLabel.TabIndex = 167;
            this.partGroupFirstLabel.Text = "Edge distance att.";
            // 
            // partLongGroupNumBox
            // 
            this.structuresExtender.SetAttributeName(this.partLongGroupNumBox, "part_long_group_num");
            // The box is hidden, yet it is bound as the string attribute "part_long_group_num".
            // The user cannot edit it, and whatever text other code writes into it is still saved
            // and restored with the attributes.
            this.structuresExtender.SetAttributeTypeName(this.partLongGroupNumBox, "System.String");
            this.structuresExtender.SetBindPropertyName(this.partLongGroupNumBox, "Text");
            this.partLongGroupNumBox.Location = new System.Drawing.Point(303, 308);
            this.partLongGroupNumBox.Name = "partLongGroupNumBox";
            this.partLongGroupNumBox.Size = new System.Drawing.Size(26, 20);
            this.partLongGroupNumBox.TabIndex = 165;
            // Hidden from the start. The position at (303, 308) and the 26-pixel width matter only
            // if other code makes it visible.
            this.partLongGroupNumBox.Visible = false;
            // 
            // partTranGroupNumBox
            // 
            this.structuresExtender.SetAttributeName(this.partTranGroupNumBox, "part_tran_group_num");
            // Hidden and bound in the same way, as the string attribute "part_tran_group_num".
            this.structuresExtender.SetAttributeTypeName(this.partTranGroupNumBox, "System.String");
            this.structuresExtender.SetBindPropertyName(this.partTranGroupNumBox, "Text");
            this.partTranGroupNumBox.Location = new System.Drawing.Point(303, 143);
            this.partTranGroupNumBox.Name = "partTranGroupNumBox";
            this.partTranGroupNumBox.Size = new System.Drawing.Size(26, 20);
            this.partTranGroupNumBox.TabIndex = 163;
            this.partTranGroupNumBox.Visible = false;
            // 
            // partGroupSecondCombo
            // 
            this.structuresExtender.SetAttributeName(this.partGroupSecondCombo, null);
            // An unregistered combo with eight items, 0 "None" through 7 "Position". It keeps no
            // saved state of its own.
            this.structuresExtender.SetAttributeTypeName(this.partGroupSecondCombo, null);
            this.structuresExtender.SetBindPropertyName(this.partGroupSecondCombo, null);
            this.partGroupSecondCombo.FormattingEnabled = true;
            // The eight items add "Phase" and "Position" to the six used by the grouping combos,
            // so an index of 6 or 7 is possible here but not in those.
            this.partGroupSecondCombo.Items.AddRange(new object[] {
            "None",
            "Name",
            "Profile",
            "Material",
            "Class",
            "Finish",
            "Phase",
            "Position"});
            this.partGroupSecondCombo.Location = new System.Drawing.Point(402, 253);
            // The runtime Name "cb_add_eDist_Tality" differs from the field name.
            this.partGroupSecondCombo.Name = "cb_add_eDist_Tality";
            this.partGroupSecondCombo.Size = new System.Drawing.Size(85, 21);
            this.partGroupSecondCombo.TabIndex = 162;
            // Runs OnSuffixSecondChanged on every change of selection, including changes made by
            // code.
            this.partGroupSecondCombo.SelectedIndexChanged += new System.EventHandler(this.OnSuffixSecondChanged);
            // 
            // partGroupSecondLabel
            // 
            this.structuresExtender.SetAttributeName(this.partGroupSecondLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.partGroupSecondLabel, null);
            this.partGroupSecondLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.partGroupSecondLabel, null);
            this.partGroupSecondLabel.Location = new System.Drawing.Point(335, 256);
            this.partGroupSecondLabel.Name = "label2";
            this.partGroupSecondLabel.Size = new System.Drawing.Size(61, 13);
            this.partGroupSecondLabel.TabIndex = 161;
            this.partGroupSecondLabel.Text = "Taliage";
            // 
            // partGroupFourthCombo
            // 
            this.structuresExtender.SetAttributeName(this.partGroupFourthCombo, null);
            // An unregistered combo with the same eight items as the one at y 253. It sits in the
            // upper block at y 88.
            this.structuresExtender.SetAttributeTypeName(this.partGroupFourthCombo, null);
            this.structuresExtender.SetBindPropertyName(this.partGroupFourthCombo, null);
            this.partGroupFourthCombo.FormattingEnabled = true;
            this.partGroupFourthCombo.Items.AddRange(new object[] {
            "None",
            "Name",
            "Profile",
            "Material",
            "Class",
            "Finish",
            "Phase",
            "Position"});
            this.partGroupFourthCombo.Location = new System.Drawing.Point(402, 88);
            this.partGroupFourthCombo.Name = "partGroupFourthCombo";
            this.partGroupFourthCombo.Size = new System.Drawing.Size(85, 21);
            this.partGroupFourthCombo.TabIndex = 160;
            // Runs OnPrefixSecondChanged on every change of selection, including changes made by
            // code.
            this.partGroupFourthCombo.SelectedIndexChanged += new System.EventHandler(this.OnPrefixSecondChanged);
            // 
            // partGroupFourthLabel
            // 
            this.structuresExtender.SetAttributeName(this.partGroupFourthLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.partGroupFourthLabel, null);
            this.partGroupFourthLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.partGroupFourthLabel, null);
            this.partGroupFourthLabel.Location = new System.Drawing.Point(335, 91);
            this.partGroupFourthLabel.Name = "partGroupFourthLabel";
            this.partGroupFourthLabel.Size = new System.Drawing.Size(61, 13);
            this.partGroupFourthLabel.TabIndex = 159;
            this.partGroupFourthLabel.Text = "Taliage";
            // 
            // partGroupFifthCombo
            // 
            this.structuresExtender.SetAttributeName(this.partGroupFifthCombo, null);
            // An unregistered combo with six items, 0 "None" to 5 "Finish". It has no "Phase" or
            // "Position".
            this.structuresExtender.SetAttributeTypeName(this.partGroupFifthCombo, null);
            this.structuresExtender.SetBindPropertyName(this.partGroupFifthCombo, null);
            this.partGroupFifthCombo.FormattingEnabled = true;
            this.partGroupFifthCombo.Items.AddRange(new object[] {
            "None",
            "Name",
            "Profile",
            "Material",
            "Class",
            "Finish"});
            this.partGroupFifthCombo.Location = new System.Drawing.Point(402, 224);
            this.partGroupFifthCombo.Name = "partGroupFifthCombo";
            this.partGroupFifthCombo.Size = new System.Drawing.Size(85, 21);
            this.partGroupFifthCombo.TabIndex = 158;
            // Runs OnSuffixFirstChanged on every change of selection, including changes made by
            // code.
            this.partGroupFifthCombo.SelectedIndexChanged += new System.EventHandler(this.OnSuffixFirstChanged);
            // 
            // partGroupFifthLabel
            // 
            this.structuresExtender.SetAttributeName(this.partGroupFifthLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.partGroupFifthLabel, null);
            this.partGroupFifthLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.partGroupFifthLabel, null);
            this.partGroupFifthLabel.Location = new System.Drawing.Point(335, 227);
            this.partGroupFifthLabel.Name = "partGroupFifthLabel";
            this.partGroupFifthLabel.Size = new System.Drawing.Size(53, 13);
            this.partGroupFifthLabel.TabIndex = 157;
            this.partGroupFifthLabel.Text = "Grouping";
            // 
            // partGroupSixthCombo
            // 
            this.structuresExtender.SetAttributeName(this.partGroupSixthCombo, null);
            // An unregistered combo with the same six items. It sits in the upper block at y 60.
            this.structuresExtender.SetAttributeTypeName(this.partGroupSixthCombo, null);
            this.structuresExtender.SetBindPropertyName(this.partGroupSixthCombo, null);
            this.partGroupSixthCombo.FormattingEnabled = true;
            this.partGroupSixthCombo.Items.AddRange(new object[] {
            "None",
            "Name",
            "Profile",
            "Material",
            "Class",
            "Finish"});
            this.partGroupSixthCombo.Location = new System.Drawing.Point(402, 60);
            this.partGroupSixthCombo.Name = "partGroupSixthCombo";
            this.partGroupSixthCombo.Size = new System.Drawing.Size(85, 21);
            this.partGroupSixthCombo.TabIndex = 156;
            // Runs OnPrefixFirstChanged on every change of selection, including changes made by
            // code.
            this.partGroupSixthCombo.SelectedIndexChanged += new System.EventHandler(this.OnPrefixFirstChanged);
            // 
            // partGroupSixthLabel
            // 
            this.structuresExtender.SetAttributeName(this.partGroupSixthLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.partGroupSixthLabel, null);
            this.partGroupSixthLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.partGroupSixthLabel, null);
            this.partGroupSixthLabel.Location = new System.Drawing.Point(335, 63);
            this.partGroupSixthLabel.Name = "partGroupSixthLabel";
            this.partGroupSixthLabel.Size = new System.Drawing.Size(53, 13);
            this.partGroupSixthLabel.TabIndex = 155;
            this.partGroupSixthLabel.Text = "Grouping";
            // 
            // suffixCheck
            // 
            this.structuresExtender.SetAttributeName(this.suffixCheck, "use_suffix");
            // Registered as the Int32 attribute "use_suffix". The items are listed "On" then
            // "Off", so a stored 0 means On and 1 means Off, the reverse of the Off/On combos on
            // the "Criterios" page.
            this.structuresExtender.SetAttributeTypeName(this.suffixCheck, "System.Int32");
            this.structuresExtender.SetBindPropertyName(this.suffixCheck, "SelectedIndex");
            this.suffixCheck.FormattingEnabled = true;
            // Swapping these two items would flip the meaning of every saved "use_suffix" value.
            this.suffixCheck.Items.AddRange(new object[] {
            "On",
            "Off"});
            this.suffixCheck.Location = new System.Drawing.Point(420, 196);
            this.suffixCheck.Name = "suffixCheck";
            this.suffixCheck.Size = new System.Drawing.Size(67, 21);
            this.suffixCheck.TabIndex = 153;
            // 
            // prefixStandardLabel
            // 
            this.structuresExtender.SetAttributeName(this.prefixStandardLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.prefixStandardLabel, null);
            this.prefixStandardLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.prefixStandardLabel, null);
            this.prefixStandardLabel.Location = new System.Drawing.Point(335, 199);
            this.prefixStandardLabel.Name = "prefixStandardLabel";
            this.prefixStandardLabel.Size = new System.Drawing.Size(60, 13);
            this.prefixStandardLabel.TabIndex = 152;
            // Labels the On/Off combo at x 420 on the y 196 row.
            this.prefixStandardLabel.Text = "Close";
            // 
            // addLongButton
            // 
            this.structuresExtender.SetAttributeName(this.addLongButton, null);
            this.structuresExtender.SetAttributeTypeName(this.addLongButton, null);
            this.structuresExtender.SetBindPropertyName(this.addLongButton, null);
            // The button shows only an icon. It is loaded from the resource key
            // "btn_add_eDist_attenuate_add.Image", which is also its runtime Name.
            this.addLongButton.Image = ((System.Drawing.Image)(resources.GetObject("btn_add_eDist_attenuate_add.Image")));
            // Sits at x 303, just right of the lower-right list box, which ends at 177 + 120 =
            // 297. It is the lower of two icon buttons stacked at y 225 and y 254.
            this.addLongButton.Location = new System.Drawing.Point(303, 254);
            this.addLongButton.Name = "btn_add_eDist_attenuate_add";
            this.addLongButton.Size = new System.Drawing.Size(24, 23);
            this.addLongButton.TabIndex = 151;
            this.addLongButton.UseVisualStyleBackColor = true;
            // Runs OnSuffixMoveDown when clicked.
            this.addLongButton.Click += new System.EventHandler(this.OnSuffixMoveDown);
            // 
            // addTranButton
            // 
            this.structuresExtender.SetAttributeName(this.addTranButton, null);
            this.structuresExtender.SetAttributeTypeName(this.addTranButton, null);
            this.structuresExtender.SetBindPropertyName(this.addTranButton, null);
            this.addTranButton.Image = ((System.Drawing.Image)(resources.GetObject("addTranButton.Image")));
            // The upper of the two icon buttons beside the lower-right list box.
            this.addTranButton.Location = new System.Drawing.Point(303, 225);
            this.addTranButton.Name = "addTranButton";
            this.addTranButton.Size = new System.Drawing.Size(24, 23);
            this.addTranButton.TabIndex = 150;
            this.addTranButton.UseVisualStyleBackColor = true;
            // Runs OnSuffixMoveUp when clicked.
            this.addTranButton.Click += new System.EventHandler(this.OnSuffixMoveUp);
            // 
            // removeLongButton
            // 
            this.structuresExtender.SetAttributeName(this.removeLongButton, null);
            this.structuresExtender.SetAttributeTypeName(this.removeLongButton, null);
            this.structuresExtender.SetBindPropertyName(this.removeLongButton, null);
            this.removeLongButton.Image = ((System.Drawing.Image)(resources.GetObject("removeLongButton.Image")));
            // Sits at x 147, in the gap between the lower-left list box, which ends at 14 + 127 =
            // 141, and the lower-right list box, which starts at 177.
            this.removeLongButton.Location = new System.Drawing.Point(147, 254);
            this.removeLongButton.Name = "removeLongButton";
            this.removeLongButton.Size = new System.Drawing.Size(24, 22);
            this.removeLongButton.TabIndex = 147;
            this.removeLongButton.UseVisualStyleBackColor = true;
            // Runs RemoveSuffixItem when clicked.
            this.removeLongButton.Click += new System.EventHandler(this.RemoveSuffixItem);
            // 
            // removeTranButton
            // 
            this.structuresExtender.SetAttributeName(this.removeTranButton, null);
            this.structuresExtender.SetAttributeTypeName(this.removeTranButton, null);
            this.structuresExtender.SetBindPropertyName(this.removeTranButton, null);
            this.removeTranButton.Image = ((System.Drawing.Image)(resources.GetObject("removeTranButton.Image")));
            // The upper of the two buttons between the lower pair of list boxes.
            this.removeTranButton.Location = new System.Drawing.Point(147, 225);
            this.removeTranButton.Name = "removeTranButton";
            this.removeTranButton.Size = new System.Drawing.Size(24, 22);
            this.removeTranButton.TabIndex = 146;
            this.removeTranButton.UseVisualStyleBackColor = true;
            // Runs AddSuffixPart when clicked.
            this.removeTranButton.Click += new System.EventHandler(this.AddSuffixPart);
            // 
            // gridItemsBox
            // 
            this.structuresExtender.SetAttributeName(this.gridItemsBox, null);
            this.structuresExtender.SetAttributeTypeName(this.gridItemsBox, null);
            this.structuresExtender.SetBindPropertyName(this.gridItemsBox, null);
            // An unregistered list box, so its items are not saved with the attributes. It holds
            // only what handlers put into it at run time.
            this.gridItemsBox.FormattingEnabled = true;
            this.gridItemsBox.Location = new System.Drawing.Point(177, 196);
            this.gridItemsBox.Name = "lb_dist_on_clickP";
            // By default a list box's height snaps to a whole number of item rows, so the height
            // actually shown can be slightly less than 134.
            this.gridItemsBox.Size = new System.Drawing.Size(120, 134);
            this.gridItemsBox.TabIndex = 145;
            // Also raised when code changes the selection, for example when the selected item is
            // removed.
            this.gridItemsBox.SelectedIndexChanged += new System.EventHandler(this.OnSuffixSelectionChanged);
            // A double-click runs OnSuffixTextChanged. A double-click also selects the clicked
            // item first, so the selection handler above runs before it.
            this.gridItemsBox.DoubleClick += new System.EventHandler(this.OnSuffixTextChanged);
            // 
            // transversalItemsBox
            // 
            this.structuresExtender.SetAttributeName(this.transversalItemsBox, null);
            this.structuresExtender.SetAttributeTypeName(this.transversalItemsBox, null);
            this.structuresExtender.SetBindPropertyName(this.transversalItemsBox, null);
            // An unregistered list box with no handlers. It serves as the left-hand list of the
            // lower pair, and any use of it happens in the button handlers.
            this.transversalItemsBox.FormattingEnabled = true;
            this.transversalItemsBox.Location = new System.Drawing.Point(14, 196);
            this.transversalItemsBox.Name = "lb_dist_on_clickM";
            this.transversalItemsBox.Size = new System.Drawing.Size(127, 134);
            this.transversalItemsBox.TabIndex = 144;
            // 
            // prefixCheck
            // 
            this.structuresExtender.SetAttributeName(this.prefixCheck, "shortCutRefAtt");
            // Registered as the Int32 attribute "shortCutRefAtt". As with "use_suffix", "On" is
            // listed first, so 0 means On and 1 means Off.
            this.structuresExtender.SetAttributeTypeName(this.prefixCheck, "System.Int32");
            this.structuresExtender.SetBindPropertyName(this.prefixCheck, "SelectedIndex");
            this.prefixCheck.FormattingEnabled = true;
            this.prefixCheck.Items.AddRange(new object[] {
            "On",
            "Off"});
            // Sits in the upper block at y 32, matching the lower block's On/Off combo at y 196.
            this.prefixCheck.Location = new System.Drawing.Point(420, 32);
            this.prefixCheck.Name = "cb_add_eDist";
            this.prefixCheck.Size = new System.Drawing.Size(67, 21);
            this.prefixCheck.TabIndex = 142;
            // 
            // prefixLabel
            // 
            this.structuresExtender.SetAttributeName(this.prefixLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.prefixLabel, null);
            this.prefixLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.prefixLabel, null);
            // The same text as the label at y 199, on the upper block's On/Off row.
            this.prefixLabel.Location = new System.Drawing.Point(335, 35);
            this.prefixLabel.Name = "prefixLabel";
            this.prefixLabel.Size = new System.Drawing.Size(60, 13);
            this.prefixLabel.TabIndex = 141;
            this.prefixLabel.Text = "Close";
            // 
            // moveLongUpButton
            // 
            this.structuresExtender.SetAttributeName(this.moveLongUpButton, null);
            this.structuresExtender.SetAttributeTypeName(this.moveLongUpButton, null);
            this.structuresExtender.SetBindPropertyName(this.moveLongUpButton, null);
            // Loaded from the resource key "btn_add_angle_remove.Image", which is also its runtime
            // Name, not its field name.
            this.moveLongUpButton.Image = ((System.Drawing.Image)(resources.GetObject("btn_add_angle_remove.Image")));
            // The lower of the two icon buttons just right of the upper-right list box, which ends
            // at 297.
            this.moveLongUpButton.Location = new System.Drawing.Point(303, 90);
            this.moveLongUpButton.Name = "btn_add_angle_remove";
            this.moveLongUpButton.Size = new System.Drawing.Size(24, 23);
            this.moveLongUpButton.TabIndex = 140;
            this.moveLongUpButton.UseVisualStyleBackColor = true;
            // Runs MoveItemDown when clicked.
            this.moveLongUpButton.Click += new System.EventHandler(this.MoveItemDown);
            // 
            // moveLongDownButton
            // 
            this.structuresExtender.SetAttributeName(this.moveLongDownButton, null);
            this.structuresExtender.SetAttributeTypeName(this.moveLongDownButton, null);
            this.structuresExtender.SetBindPropertyName(this.moveLongDownButton, null);
            // Loaded from the resource key "btn_add_angle_select.Image".
            this.moveLongDownButton.Image = ((System.Drawing.Image)(resources.GetObject("btn_add_angle_select.Image")));
            // The upper of the two buttons right of the upper-right list box, at y 61.
            this.moveLongDownButton.Location = new System.Drawing.Point(303, 61);
            this.moveLongDownButton.Name = "btn_add_angle_select";
            this.moveLongDownButton.Size = new System.Drawing.Size(24, 23);
            this.moveLongDownButton.TabIndex = 139;
            this.moveLongDownButton.UseVisualStyleBackColor = true;
            // Runs MoveItemUp when clicked.
            this.moveLongDownButton.Click += new System.EventHandler(this.MoveItemUp);
            // 
            // moveTranUpButton
            // 
            this.structuresExtender.SetAttributeName(this.moveTranUpButton, null);
            this.structuresExtender.SetAttributeTypeName(this.moveTranUpButton, null);
            this.structuresExtender.SetBindPropertyName(this.moveTranUpButton, null);
            // Loaded from the resource key "btn_add_angle_delete.Image".
            this.moveTranUpButton.Image = ((System.Drawing.Image)(resources.GetObject("btn_add_angle_delete.Image")));
            // The lower button in the gap between the upper pair of list boxes, at x 147.
            this.moveTranUpButton.Location = new System.Drawing.Point(147, 90);
            this.moveTranUpButton.Name = "btn_add_angle_delete";
            this.moveTranUpButton.Size = new System.Drawing.Size(24, 22);
            this.moveTranUpButton.TabIndex = 138;
            this.moveTranUpButton.UseVisualStyleBackColor = true;
            // Runs RemoveSelectedItem when clicked.
            this.moveTranUpButton.Click += new System.EventHandler(this.RemoveSelectedItem);
            // 
            // moveTranDownButton
            // 
            this.structuresExtender.SetAttributeName(this.moveTranDownButton, null);
            this.structuresExtender.SetAttributeTypeName(this.moveTranDownButton, null);
            this.structuresExtender.SetBindPropertyName(this.moveTranDownButton, null);
            // Loaded from the resource key "btn_add_angle_add.Image".
            this.moveTranDownButton.Image = ((System.Drawing.Image)(resources.GetObject("btn_add_angle_add.Image")));
            // The upper button in the gap between the upper list boxes.
            this.moveTranDownButton.Location = new System.Drawing.Point(147, 61);
            this.moveTranDownButton.Name = "btn_add_angle_add";
            this.moveTranDownButton.Size = new System.Drawing.Size(24, 22);
            this.moveTranDownButton.TabIndex = 137;
            this.moveTranDownButton.UseVisualStyleBackColor = true;
            // Runs AddSelectedItem when clicked.
            this.moveTranDownButton.Click += new System.EventHandler(this.AddSelectedItem);
            // 
            // longItemsBox
            // 
            this.structuresExtender.SetAttributeName(this.longItemsBox, null);
            this.structuresExtender.SetAttributeTypeName(this.longItemsBox, null);
            this.structuresExtender.SetBindPropertyName(this.longItemsBox, null);
            this.longItemsBox.FormattingEnabled = true;
            // The upper-right list box, at x 177 with width 120. It mirrors the lower-right box at
            // y 196.
            this.longItemsBox.Location = new System.Drawing.Point(177, 32);
            this.longItemsBox.Name = "tb_angle_on_click";
            this.longItemsBox.Size = new System.Drawing.Size(120, 134);
            this.longItemsBox.TabIndex = 136;
            // Runs OnPrefixSelectionChanged whenever the selection changes, including changes made
            // by code.
            this.longItemsBox.SelectedIndexChanged += new System.EventHandler(this.OnPrefixSelectionChanged);
            // Runs OnPrefixListChanged on a double-click, after the selection handler has run for
            // the clicked item.
            this.longItemsBox.DoubleClick += new System.EventHandler(this.OnPrefixListChanged);
            // 
            // partItemsBox
            // 
            this.structuresExtender.SetAttributeName(this.partItemsBox, null);
            this.structuresExtender.SetAttributeTypeName(this.partItemsBox, null);
            this.structuresExtender.SetBindPropertyName(this.partItemsBox, null);
            this.partItemsBox.FormattingEnabled = true;
            // The upper-left list box has no handlers and no binding. It only holds items placed
            // there by code.
            this.partItemsBox.Location = new System.Drawing.Point(14, 32);
            this.partItemsBox.Name = "tb_add_dist_angle";
            this.partItemsBox.Size = new System.Drawing.Size(127, 134);
            this.partItemsBox.TabIndex = 135;
            // 
            // partItemsLabel
            // 
            this.structuresExtender.SetAttributeName(this.partItemsLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.partItemsLabel, null);
            this.partItemsLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.partItemsLabel, null);
            // The header at x 174 sits over the upper-right list box, which starts at x 177.
            this.partItemsLabel.Location = new System.Drawing.Point(174, 13);
            this.partItemsLabel.Name = "lbl_add_angleColl";
            this.partItemsLabel.Size = new System.Drawing.Size(115, 13);
            this.partItemsLabel.TabIndex = 134;
            this.partItemsLabel.Text = "Point angle att. on click";
            // 
            // transversalItemsLabel
            // 
            this.structuresExtender.SetAttributeName(this.transversalItemsLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.transversalItemsLabel, null);
            this.transversalItemsLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.transversalItemsLabel, null);
            // The header at y 179 sits above the lower-left list box, which starts at y 196.
            this.transversalItemsLabel.Location = new System.Drawing.Point(11, 179);
            this.transversalItemsLabel.Name = "lbl_add_angleColl_att";
            this.transversalItemsLabel.Size = new System.Drawing.Size(55, 13);
            this.transversalItemsLabel.TabIndex = 132;
            this.transversalItemsLabel.Text = "Distance:";
            // 
            // longItemsLabel
            // 
            this.structuresExtender.SetAttributeName(this.longItemsLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.longItemsLabel, null);
            this.longItemsLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.longItemsLabel, null);
            // The header at y 13 sits above the upper-left list box, which starts at y 32.
            this.longItemsLabel.Location = new System.Drawing.Point(11, 13);
            this.longItemsLabel.Name = "longItemsLabel";
            this.longItemsLabel.Size = new System.Drawing.Size(55, 13);
            this.longItemsLabel.TabIndex = 131;
            this.longItemsLabel.Text = "Angle:";
            // 
            // prefixNumLabel
            // 
            this.structuresExtender.SetAttributeName(this.prefixNumLabel, null);
            this.structuresExtender.SetAttributeTypeName(this.prefixNumLabel, null);
            this.prefixNumLabel.AutoSize = true;
            this.structuresExtender.SetBindPropertyName(this.prefixNumLabel, null);
            // The header at y 107 labels the prefix combo at y 126.
            this.prefixNumLabel.Location = new System.Drawing.Point(490, 107);
            this.prefixNumLabel.Name = "prefixNumLabel";
            this.prefixNumLabel.Size = new System.Drawing.Size(102, 13);
            this.prefixNumLabel.TabIndex = 130;
            this.prefixNumLabel.Text = "Standard prefix";
            // 
            // prefixStandardCombo
            // 
            this.structuresExtender.SetAttributeName(this.prefixStandardCombo, "prefix_standard");
            this.structuresExtender.SetAttributeTypeName(this.prefixStandardCombo, "System.String");
            this.structuresExtender.SetBindPropertyName(this.prefixStandardCombo, "Text");
            this.prefixStandardCombo.FormattingEnabled = true;
            this.prefixStandardCombo.Location = new System.Drawing.Point(493, 126);
            this.prefixStandardCombo.Name = "prefixStandardCombo";
            this.prefixStandardCombo.Size = new System.Drawing.Size(144, 21);
            this.prefixStandardCombo.TabIndex = 129;
            // 
            // activateButton
            // 
            this.structuresExtender.SetAttributeName(this.activateButton, null);
            this.structuresExtender.SetAttributeTypeName(this.activateButton, null);
            this.structuresExtender.SetBindPropertyName(this.activateButton, null);
            // At x 474 with width 80, the button ends at 554, three pixels left of Create.
            this.activateButton.Location = new System.Drawing.Point(474, 485);
            this.activateButton.Name = "btn_close";
            this.activateButton.Size = new System.Drawing.Size(80, 25);
            this.activateButton.TabIndex = 27;
            // The caption reads "Close", but the only wiring is the ActivateMainWindow click
            // handler below. Nothing here sets the form's CancelButton or closes the form.
            this.activateButton.Text = "Close";
            this.activateButton.UseVisualStyleBackColor = true;
            // Runs ActivateMainWindow when clicked.
            this.activateButton.Click += new System.EventHandler(this.ActivateMainWindow);
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerReportsProgress = true;
            // Must be true for CancelAsync to work; with it false, CancelAsync throws
            // InvalidOperationException.
            this.backgroundWorker.WorkerSupportsCancellation = true;
            // DoWork runs on a thread-pool thread, not the UI thread. DimensionPartsInBackground
            // must therefore not read or write these controls directly; it has to pass data in
            // through the argument or out through progress and result.
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.DimensionPartsInBackground);
            // ProgressChanged is raised on the thread that started the worker. When the Create
            // click started it, that is the UI thread, which is what makes it safe for
            // UpdateProgressBar to set the bar's value (0 to 1000).
            this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.UpdateProgressBar);
            // RunWorkerCompleted is raised on the starting thread. An exception thrown in DoWork
            // shows up here in e.Error, and reading e.Result while e.Error is set throws.
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.HandleWorkCompleted);
            // 
            // refreshTimer
            // 
            this.refreshTimer.Tick += new System.EventHandler(this.LoadSettings);
            // 
            // MainDialog
            // 
            this.structuresExtender.SetAttributeName(this, null);
            this.structuresExtender.SetAttributeTypeName(this, null);
            // No automatic scaling, so every coordinate in this method is a fixed pixel position
            // whatever the display scaling.
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.structuresExtender.SetBindPropertyName(this, null);
            // The client area is 654 × 514. The outer size below is 670 × 553, so the border and
            // title bar take 16 pixels across and 39 down.
            this.ClientSize = new System.Drawing.Size(654, 514);
            // On the form, z-order follows Add order: the first control added is frontmost.
            // Docking is laid out from the backmost control forward.
            this.Controls.Add(this.activateButton);
            this.Controls.Add(this.runButton);
            this.Controls.Add(this.mainTabs);
            // Added after the tab control, the save/load bar is further back and so docks first,
            // taking the top 47 pixels. The tab control then docks below it. Reversing these two
            // Add calls would put the tabs above the bar.
            this.Controls.Add(this.saveLoad);
            this.Controls.Add(this.partTranLabel);
            this.Controls.Add(this.progressBar);
            // Loaded from the resource key "$this.Icon".
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            // Maximum and minimum size are equal, so the user cannot resize the window, and the
            // fixed pixel layout above stays valid.
            this.MaximumSize = new System.Drawing.Size(670, 553);
            this.MinimumSize = new System.Drawing.Size(670, 553);
            this.Name = "MainDialog";
            // The window title begins with a space.
            this.Text = " RenraVan_Form";
            // Each container resumes without an immediate layout pass, then PerformLayout runs one
            // pass over the settled children. The tab control resumes without PerformLayout, and
            // the form's own pass at the end covers it.
            this.partTab.ResumeLayout(false);
            this.partTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
            this.gridTab.ResumeLayout(false);
            this.gridTab.PerformLayout();
            this.mainTabs.ResumeLayout(false);
            this.advancedTab.ResumeLayout(false);
            this.advancedTab.PerformLayout();
            this.ResumeLayout(false);
            // The final form-level layout pass applies docking, which places the save/load bar and
            // the tab control.
            this.PerformLayout();

        }
        #endregion



        private System.Windows.Forms.Button runButton;
        private System.Windows.Forms.HelpProvider helpProvider;
        /// <summary>
        /// The save/load bar control from the platform's dialog library. It also raises
        /// AttributesLoaded, which is where the settings refresh starts.
        /// </summary>
        private SaveLoad saveLoad;
        private System.Windows.Forms.TabPage partTab;
        private System.Windows.Forms.Label versionLabel;
        private System.Windows.Forms.Label hintLabel;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.PictureBox logoPictureBox;
        private System.Windows.Forms.TabPage gridTab;
        /// <summary>
        /// Holds the Int32 "use_twp_topDim" code: 0 is "Same as above", 1 is "Always add".
        /// </summary>
        private System.Windows.Forms.ComboBox drawingLengthCheck;
        private System.Windows.Forms.Label drawingLengthLabel;
        /// <summary>
        /// A number box bound as Int32 to "topDim_layer01_ref". The text must hold a whole number.
        /// </summary>
        private System.Windows.Forms.TextBox partTranGroupNumBoxAlt;
        private System.Windows.Forms.TextBox partLongGroupNumField;
        private System.Windows.Forms.Label gridTranLabelAlt;
        private System.Windows.Forms.Label gridLongLabelAlt;
        private System.Windows.Forms.ComboBox partTranGroupLocationCombo;
        private System.Windows.Forms.ComboBox partTranGroupPropertyCombo;
        private System.Windows.Forms.ComboBox partLongGroupLocationCombo;
        private System.Windows.Forms.ComboBox partLongGroupPropertyCombo;
        private System.Windows.Forms.TextBox gridOffsetBox;
        private System.Windows.Forms.Label partTranEliminateValueLabel;
        private System.Windows.Forms.Label settingLabel;
        private System.Windows.Forms.ComboBox settingCombo;
        private System.Windows.Forms.ComboBox gridMaxDistanceCombo;
        private System.Windows.Forms.Label gridMaxDistanceLabel;
        private System.Windows.Forms.TextBox partOffsetBox;
        private System.Windows.Forms.TextBox partLineBox;
        private System.Windows.Forms.TextBox gridLineBox;
        private System.Windows.Forms.TextBox gridDimensionBox;
        private System.Windows.Forms.Label partTranLocationLabel;
        private System.Windows.Forms.Label partTranAlignLabel;
        private System.Windows.Forms.ComboBox partOffsetCombo;
        private System.Windows.Forms.ComboBox gridOffsetModeCombo;
        private System.Windows.Forms.Label partTranEliminateLabel;
        private System.Windows.Forms.ComboBox gridLineCombo;
        private System.Windows.Forms.ComboBox partLongEliminateCheck;
        private System.Windows.Forms.ComboBox gridDimensionCombo;
        private System.Windows.Forms.Label partTranConsiderLabel;
        private System.Windows.Forms.Label partTranGroupLabel;
        private System.Windows.Forms.ComboBox partLineModeCombo;
        private System.Windows.Forms.Label partTranPropertyLabel;
        private System.Windows.Forms.Label infoLabel;
        private System.Windows.Forms.ComboBox gridLongitudinalCheck;
        private System.Windows.Forms.ComboBox gridTranCheck;
        private System.Windows.Forms.ComboBox gridTranLocationCombo;
        private System.Windows.Forms.ComboBox gridLongLocationCombo;
        private System.Windows.Forms.ComboBox gridTranPropertyCombo;
        private System.Windows.Forms.ComboBox gridLongPropertyCombo;
        private System.Windows.Forms.Label gridLongLabel;
        private System.Windows.Forms.Label gridTranLabel;
        private System.Windows.Forms.ComboBox gridDimensionCheck;
        private System.Windows.Forms.ComboBox partLongitudinalCheck;
        private System.Windows.Forms.ComboBox partTranCheck;
        private System.Windows.Forms.Label partLongPropertyLabel;
        private System.Windows.Forms.Label partLongLocationLabel;
        private System.Windows.Forms.Label partLongAlignLabel;
        private System.Windows.Forms.ComboBox partTranLocationCombo;
        private System.Windows.Forms.ComboBox partLongLocationCombo;
        private System.Windows.Forms.ComboBox partTranPropertyCombo;
        private System.Windows.Forms.ComboBox partLongPropertyCombo;
        private System.Windows.Forms.Label partLongConsiderLabel;
        private System.Windows.Forms.Label partLongGroupLabel;
        private System.Windows.Forms.ComboBox partDimensionCheck;
        private System.Windows.Forms.Label partLongEliminateLabel;
        private System.Windows.Forms.Label partLongAlignBoxLabel;
        private System.Windows.Forms.TextBox gridMaxDistanceBox;
        private System.Windows.Forms.Label partTranLabel;
        /// <summary>
        /// Its range is 0 to 1000, set in the initialiser above, and it is updated from the
        /// worker's progress handler.
        /// </summary>
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.TabControl mainTabs;
        private System.Windows.Forms.TabPage advancedTab;
        private System.Windows.Forms.Label prefixLengthLabel;
        private System.Windows.Forms.ComboBox prefixLengthCombo;
        private System.Windows.Forms.Label suffixLabel;
        private System.Windows.Forms.ComboBox prefixNumCombo;
        private System.Windows.Forms.ComboBox partGroupThirdCombo;
        private System.Windows.Forms.Label partGroupThirdLabel;
        private System.Windows.Forms.ComboBox partGroupFirstCombo;
        private System.Windows.Forms.Label partGroupFirstLabel;
        /// <summary>
        /// Hidden, but still saved and loaded as the string attribute "part_long_group_num".
        /// </summary>
        private System.Windows.Forms.TextBox partLongGroupNumBox;
        /// <summary>
        /// Hidden, but still saved and loaded as the string attribute "part_tran_group_num".
        /// </summary>
        private System.Windows.Forms.TextBox partTranGroupNumBox;
        private System.Windows.Forms.ComboBox partGroupSecondCombo;
        private System.Windows.Forms.Label partGroupSecondLabel;
        private System.Windows.Forms.ComboBox partGroupFourthCombo;
        private System.Windows.Forms.Label partGroupFourthLabel;
        private System.Windows.Forms.ComboBox partGroupFifthCombo;
        private System.Windows.Forms.Label partGroupFifthLabel;
        private System.Windows.Forms.ComboBox partGroupSixthCombo;
        private System.Windows.Forms.Label partGroupSixthLabel;
        /// <summary>
        /// Its stored 0 means On and 1 means Off.
        /// </summary>
        private System.Windows.Forms.ComboBox suffixCheck;
        private System.Windows.Forms.Label prefixStandardLabel;
        private System.Windows.Forms.Button addLongButton;
        private System.Windows.Forms.Button addTranButton;
        private System.Windows.Forms.Button removeLongButton;
        private System.Windows.Forms.Button removeTranButton;
        /// <summary>
        /// The lower-right list. It is not saved with the attributes, and its selection and
        /// double-click events drive the suffix handlers.
        /// </summary>
        private System.Windows.Forms.ListBox gridItemsBox;
        private System.Windows.Forms.ListBox transversalItemsBox;
        /// <summary>
        /// Its stored 0 means On and 1 means Off, as for the suffix combo.
        /// </summary>
        private System.Windows.Forms.ComboBox prefixCheck;
        private System.Windows.Forms.Label prefixLabel;
        private System.Windows.Forms.Button moveLongUpButton;
        private System.Windows.Forms.Button moveLongDownButton;
        private System.Windows.Forms.Button moveTranUpButton;
        private System.Windows.Forms.Button moveTranDownButton;
        /// <summary>
        /// The upper-right list. It is not saved with the attributes, and its selection and
        /// double-click events drive the prefix handlers.
        /// </summary>
        private System.Windows.Forms.ListBox longItemsBox;
        private System.Windows.Forms.ListBox partItemsBox;
        private System.Windows.Forms.Label partItemsLabel;
        private System.Windows.Forms.Label transversalItemsLabel;
        private System.Windows.Forms.Label longItemsLabel;
        private System.Windows.Forms.Label prefixNumLabel;
        private System.Windows.Forms.ComboBox prefixStandardCombo;
        private System.Windows.Forms.Button activateButton;
        /// <summary>
        /// Runs the dimensioning work off the UI thread, reports progress and supports
        /// cancellation.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorker;
        /// <summary>
        /// Starts disabled. Its Tick runs LoadSettings on the UI thread, at the default 100 ms
        /// interval once enabled.
        /// </summary>
        private System.Windows.Forms.Timer refreshTimer;
    }
}
