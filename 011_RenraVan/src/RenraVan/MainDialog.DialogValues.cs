/*
 * Holds the dialog's state and links its controls to the dimensioning settings. The constructor
 * fills both part-type lists from the AttributePartTypes enumeration. Before a run,
 * ReadDialogValues copies every control into the fields, and ReadDouble turns an empty or
 * malformed number into zero. Mark texts live in text boxes as codes joined by the separator:
 * AppendDimensionCode extends and saves them, and ParseDimensionText turns them back into list
 * rows. The event handlers keep the word type 1 list in step with its text box, and start the
 * timer or the background worker or return to the main window.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using Tekla.Structures;
using Tekla.Structures.Dialog;

using pelnovel;
using Model = Tekla.Structures.Model.Model;
using AttributePartTypes = pelnovel.Drawings.DrawingPartMark.AttributePartTypes;

namespace RenraVan
{
    public partial class MainDialog : ApplicationFormBase
    {
        #region Variables
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Created once in the constructor and shared by the whole dialog.
        /// </summary>
        private Model model;
        private Tekla.Structures.Drawing.DrawingHandler drawingHandler;
        /// <summary>
        /// The view being dimensioned; the formatting helpers read it.
        /// </summary>
        private Tekla.Structures.Drawing.View view;
        /// <summary>
        /// Created in the constructor for this program; supplies the translated part-type names for
        /// the lists and the rows.
        /// </summary>
        private CSLocalization localization;
        /// <summary>
        /// Separates the parts of a mark text; the first one joins them. The drawing part mark
        /// reads its item codes separated the same way.
        /// </summary>
        private string[] separator;

        private List<DimensionGroup> dimensions;
        private List<DimensionGroup> groupedDimensions;
        private List<NeighbourItem> longNeighbours;
        private List<NeighbourItem> tranNeighbours;
        private List<Tekla.Structures.Geometry3d.Line> gridLines;
        private List<Tekla.Structures.Geometry3d.Line> gridXLines;
        private List<Tekla.Structures.Geometry3d.Line> gridYLines;
        private double progressValue;
        /// <summary>
        /// The progress range of a run, shared out among the views.
        /// </summary>
        private double dimensionSpacing;
        /// <summary>
        /// The progress reported when all views are done.
        /// </summary>
        private double gridSpacingY;

        // Settings read from the dialog by ReadDialogValues
        private bool partDimension, partLongitudnial, partTransversal;
        private string partLongProperty, partTranProperty, partLongGroupProperty, partTranGroupProperty;
        private Constants.Location partLongLocation, partTranLocation, partLongGroupLocation, partTranGroupLocation;
        /// <summary>
        /// Each stays 0 when its box does not hold an integer, because int.TryParse sets its out
        /// value to 0 on failure.
        /// </summary>
        private int partLongGroupNum, partTranGroupNum;
        private bool partLongEliminateIdent, partTranEliminateIdent;
        private double partTranEliminValue;
        private Constants.ConsiderPlays partLongConsiderPlays, partTranConsiderPlays;
        private double partLongConsiderValue, partTranConsiderValue;
        private Constants.Align partLongAlign, partTranAlign;
        private double partLongAlignValue, partTranAlignValue;
        private bool gridDimension, gridLongitudnial, gridTransversal, gridCombine;
        private string gridLongProperty, gridTranProperty;
        private Constants.Location gridLongLocation, gridTranLocation;
        private double gridMaxDistance;
        private bool showDrawingLength;
        private string partFilter;
        private int prefixNumPos, prefixLengthPos;
        private bool createPrefix, createSuffix;
        private string prefixStandard;
        #endregion

        public MainDialog()
        {
            model = new Model();
            // The controls are created before the base form is initialised and before the item
            // lists below are filled, since both of those steps use them.
            InitializeControls();
            base.InitializeForm();
            localization = new CSLocalization("RenraVan");
            // Has a single entry: ";" joins the parts of a mark text, and Split uses the whole
            // array.
            separator = new string[] { ";" };

            // The row of a type is its code, as AddPartItem reads it.
            foreach (AttributePartTypes type in Enum.GetValues(typeof(AttributePartTypes)))
            {
                string name = localization.GetText(Drawings.GetPartTranslationValue(type));
                partItemsBox.Items.Add(name);
                transversalItemsBox.Items.Add(name);
            }
            // Each of these combos starts with only its standard entry.
            settingCombo.Items.Add(Constants.filterStandard);
            prefixStandardCombo.Items.Add(Constants.dimStandard);
        }

        #region Functions
        /// <summary>
        /// Reads the settings of the dialog into the fields the dimensioning uses.
        /// </summary>
        private void ReadDialogValues()
        {
            // In these lists row 1 counts as on, unlike the prefix and suffix lists further down,
            // where row 0 is on.
            partDimension = partDimensionCheck.SelectedIndex == 1;
            partLongitudnial = partLongitudinalCheck.SelectedIndex == 1;
            partTransversal = partTranCheck.SelectedIndex == 1;
            partLongProperty = partLongPropertyCombo.Text;
            partTranProperty = partTranPropertyCombo.Text;
            partLongLocation = Constants.GetLocation(partLongLocationCombo.SelectedIndex);
            partTranLocation = Constants.GetLocation(partTranLocationCombo.SelectedIndex);
            // A text that is not an integer, such as an empty box or "2.5", leaves the count at 0.
            int.TryParse(partLongGroupNumField.Text, out partLongGroupNum);
            int.TryParse(partTranGroupNumBoxAlt.Text, out partTranGroupNum);
            partLongGroupProperty = partLongGroupPropertyCombo.Text;
            partTranGroupProperty = partTranGroupPropertyCombo.Text;
            partLongGroupLocation = Constants.GetLocation(partLongGroupLocationCombo.SelectedIndex);
            partTranGroupLocation = Constants.GetLocation(partTranGroupLocationCombo.SelectedIndex);
            partLongEliminateIdent = partLongEliminateCheck.SelectedIndex == 1;
            partTranEliminateIdent = gridOffsetModeCombo.SelectedIndex == 1;
            // Read with the invariant culture, so "2.5" gives 2.5, while "2,5" fails and gives 0.
            partTranEliminValue = ReadDouble(gridOffsetBox);
            partLongConsiderPlays = Constants.GetConsiderPlays(gridDimensionCombo.SelectedIndex);
            partLongConsiderValue = ReadDouble(gridDimensionBox);
            partTranConsiderPlays = Constants.GetConsiderPlays(partLineModeCombo.SelectedIndex);
            partTranConsiderValue = ReadDouble(partLineBox);
            partLongAlign = Constants.GetAlign(gridLineCombo.SelectedIndex);
            partLongAlignValue = ReadDouble(gridLineBox);
            partTranAlign = Constants.GetAlign(partOffsetCombo.SelectedIndex);
            partTranAlignValue = ReadDouble(partOffsetBox);
            gridDimension = gridDimensionCheck.SelectedIndex == 1;
            gridLongitudnial = gridLongitudinalCheck.SelectedIndex == 1;
            gridTransversal = gridTranCheck.SelectedIndex == 1;
            gridLongProperty = gridLongPropertyCombo.Text;
            gridTranProperty = gridTranPropertyCombo.Text;
            gridLongLocation = Constants.GetLocation(gridLongLocationCombo.SelectedIndex);
            gridTranLocation = Constants.GetLocation(gridTranLocationCombo.SelectedIndex);
            gridCombine = gridMaxDistanceCombo.SelectedIndex == 1;
            gridMaxDistance = ReadDouble(gridMaxDistanceBox);
            showDrawingLength = drawingLengthCheck.SelectedIndex == 1;
            partFilter = settingCombo.Text;
            prefixNumPos = prefixNumCombo.SelectedIndex;
            prefixLengthPos = prefixLengthCombo.SelectedIndex;
            // These two lists read "On", "Off".
            createPrefix = prefixCheck.SelectedIndex == 0;
            createSuffix = suffixCheck.SelectedIndex == 0;
            prefixStandard = prefixStandardCombo.Text;
            // Both progress values start at the bar's maximum, so the range of a run and its end
            // value are the same; a Maximum of 100 gives 100 for each.
            dimensionSpacing = progressBar.Maximum;
            gridSpacingY = progressBar.Maximum;
        }

        /// <summary>
        /// A failed parse, for example an empty box, returns 0 because TryParse sets its out value
        /// to 0; "1e3" is read as 1000 because NumberStyles.Float allows exponents.
        /// </summary>
        private static double ReadDouble(TextBox box)
        {
            double value;
            double.TryParse(box.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
            return value;
        }

        /// <summary>
        /// Fills the list with one row per part of the box text, as AddPartItem adds them: the user
        /// value of symbol, UDA, text and template parts, the type name of the others.
        /// </summary>
        private void ParseDimensionText(ListBox list, TextBox box, int wordType)
        {
            // Cleared first, so the rows always mirror the current text and never collect rows
            // left from an earlier parse.
            list.Items.Clear();
            List<int> userValueTypes = new List<int>() {
                Drawings.GetPartCodeValue(AttributePartTypes.Symbol),
                Drawings.GetPartCodeValue(AttributePartTypes.UDA),
                Drawings.GetPartCodeValue(AttributePartTypes.Text),
                Drawings.GetPartCodeValue(AttributePartTypes.Template)
            };
            // Empty entries are dropped, so "a;;b" gives two rows, not three.
            foreach (string part in box.Text.Split(separator, StringSplitOptions.RemoveEmptyEntries))
            {
                // The leading digits form the part's code: "12abc" has code 12, and a part with no
                // leading digits fails TryParse and is shown as it stands.
                string digits = new string(part.TakeWhile(char.IsDigit).ToArray());
                int code;
                // For user-value codes the row is what follows the digits and the string that
                // ResourceStrings.anx(33076) returns. Math.Min keeps Substring in range, giving an
                // empty row for a part shorter than both. Every other code shows the translated
                // name of its type.
                if (!int.TryParse(digits, out code))
                    list.Items.Add(part);
                else if (userValueTypes.Contains(code))
                    list.Items.Add(part.Substring(Math.Min(part.Length, digits.Length + ResourceStrings.anx(33076).Length)));
                else
                    list.Items.Add(localization.GetText(Drawings.GetPartTranslationValue((AttributePartTypes)code)));
            }
        }

        /// <summary>
        /// Appends the part to the box text and saves it; a text longer than the attribute can hold
        /// is refused and false returned.
        /// </summary>
        private bool AppendDimensionCode(TextBox box, string code, int wordType)
        {
            // An empty box takes the code alone; otherwise the code is joined with the first
            // separator, so "1;2" plus "3" gives "1;2;3".
            string text = box.Text == "" ? code : box.Text + separator[0] + code;
            // The length check runs on the joined text before anything is written, so on refusal
            // the box and the saved settings stay unchanged.
            if (text.Length > Constants.MaxAttributeLength)
                return false;
            box.Text = text;
            // Saved only after the box holds the accepted text, so the settings never get a text
            // the box does not show.
            SaveTextToSettings(box, wordType);
            return true;
        }

        /// <summary>
        /// Shows or hides the format options of word type 1 (prefix) or 2 (suffix).
        /// </summary>
        private void SetGroupVisibility(int wordType, bool visible)
        {
            // Starts empty, so a word type other than 1 or 2 changes no control.
            Control[] controls = new Control[0];
            if (wordType == 1)
                controls = new Control[] { partGroupSixthCombo, partGroupSixthLabel, partGroupFourthCombo, partGroupFourthLabel, partGroupFirstCombo, partGroupFirstLabel };
            else if (wordType == 2)
                controls = new Control[] { partGroupFifthCombo, partGroupFifthLabel, partGroupSecondCombo, partGroupSecondLabel, partGroupThirdCombo, partGroupThirdLabel };
            foreach (Control control in controls)
                control.Visible = visible;
        }
        #endregion

        #region Events
        private void StartRefreshTimer(object sender, EventArgs e)
        {
            this.refreshTimer.Start();
        }

        private void ActivateMainWindow(object sender, EventArgs e)
        {
            // Brings the main application window forward and then closes this dialog.
            TeklaStructures.MainWindow.Activate();
            Close();
        }

        private void StartBackgroundWork(object sender, EventArgs e)
        {
            // The work runs on the background worker's thread, so the dialog keeps responding
            // meanwhile.
            this.backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Adds the part selected in partItemsBox to the word type 1 text.
        /// </summary>
        private void AddSelectedItem(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when no row is selected, so nothing is added in that case.
            if (this.partItemsBox.SelectedIndex > -1)
                AddPartItem(this.longItemsBox, this.partTranGroupNumBox, this.partItemsBox.SelectedIndex, 1);
        }

        private void RemoveSelectedItem(object sender, EventArgs e)
        {
            if (this.longItemsBox.Items.Count > 0 && this.longItemsBox.SelectedItems.Count > 0)
            {
                // The segment is removed from the text before the row is removed, while
                // SelectedIndex still points at it; after RemoveAt the index would refer to
                // another row or be -1.
                this.RemoveSegment(this.partTranGroupNumBox, this.longItemsBox.SelectedIndex, 1);
                this.longItemsBox.Items.RemoveAt(this.longItemsBox.SelectedIndex);
            }
        }

        private void MoveItemUp(object sender, EventArgs e)
        {
            if (this.longItemsBox.Items.Count > 0 && this.longItemsBox.SelectedItems.Count > 0)
            {
                // Calls the overload that takes the list, its text box and the word type, which
                // moves the row and its text segment together.
                MoveItemUp(this.longItemsBox, this.partTranGroupNumBox, 1);
            }
        }

        private void MoveItemDown(object sender, EventArgs e)
        {
            if (this.longItemsBox.Items.Count > 0 && this.longItemsBox.SelectedItems.Count > 0)
            {
                MoveItemDown(this.longItemsBox, this.partTranGroupNumBox, 1);
            }
        }
        #endregion
    }
}
