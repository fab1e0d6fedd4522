/*
 * A TextBox subclass that holds either a double or an int, picked by NumberType, and keeps it in
 * step with the displayed text. Key presses are filtered by IsValidInput, every text change is
 * reparsed into the active field, and UpdateText writes the field back as formatted text when a
 * value is assigned or focus leaves. Parsing uses Application.CurrentCulture, so separators follow
 * that culture.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.ComponentModel;

namespace BelriRen
{
    public class NumericTextBox : TextBox
    {
        //'============================================================================'
        //' Main purpose is that textbox will allow only those text that are number.    '
        //' Depening on value NumberType it allow to input number aas decimela number   '
        //' or integer.                                                                 '
        //'============================================================================'

        public enum NumberTypes { Decimal, Integer }

        /// <summary>
        /// DecimaPlaces is appended to this in UpdateText, so 2 places gives the format "N2".
        /// </summary>
        private const string decimalDefaultFormat = "N";
        /// <summary>
        /// Groups thousands and shows no decimals, e.g. 1234567 becomes "1,234,567" with a comma
        /// group separator.
        /// </summary>
        private const string integerDefaultFormat = "#,##0";
        /// <summary>
        /// Only the field matching NumberType is updated from the text; the other keeps its last
        /// value.
        /// </summary>
        private double _valueDouble;
        private int _valueInteger;
        private NumberTypes _numberType;
        private int _decimalPlaces;

        /// <summary>
        /// Text stays empty here until a value is assigned or focus leaves, since UpdateText is not
        /// called.
        /// </summary>
        public NumericTextBox()
            : base()
        {
            DecimaPlaces = 2;
            _valueDouble = 0.0;
            _valueInteger = 0;
            this.NumberType = NumberTypes.Decimal;
            return;
        }

        /// <summary>
        /// Changing this does not reformat the text; it applies at the next UpdateText, and below 1
        /// it blocks typing the decimal separator.
        /// </summary>
        [System.ComponentModel.DefaultValue(2), System.ComponentModel.Description("Used on selected types"), System.ComponentModel.Category("Number data")]
        public int DecimaPlaces
        {
            get
            {
                return _decimalPlaces;
            }
            set
            {
                _decimalPlaces = value;
                return;
            }
        }

        /// <summary>
        /// Switching type neither reparses nor reformats the current text.
        /// </summary>
        [System.ComponentModel.Category("Number data"), System.ComponentModel.Description("Number type"), System.ComponentModel.DefaultValue(NumberTypes.Decimal)]
        public NumberTypes NumberType
        {
            get
            {
                return _numberType;
            }
            set
            {
                _numberType = value;
                return;
            }
        }


        [System.ComponentModel.DefaultValue(0.0), System.ComponentModel.Category("Number data"), System.ComponentModel.Description("Value double")]
        public double ValueDouble
        {
            get
            {
                return _valueDouble;
            }
            // UpdateText sets Text, which reparses it into _valueDouble, so the stored value is
            // rounded to the display: 3.14159 with 2 places becomes "3.14" and then 3.14.
            set
            {
                try
                {
                    _valueDouble = value;
                }
                catch
                {
                    _valueDouble = 0;
                }
                UpdateText();
                return;
            }
        }

        [System.ComponentModel.Description("Value integer"), System.ComponentModel.DefaultValue(0), System.ComponentModel.Category("Number data")]
        public int ValueInteger
        {
            get
            {
                return _valueInteger;
            }
            // Formats with "#,##0", and OnTextChanged reparses that text back into _valueInteger.
            set
            {
                try
                {
                    _valueInteger = value;
                }
                catch
                {
                    _valueInteger = 0;
                }
                UpdateText();
                return;
            }
        }

        /// <summary>
        /// No sign or whitespace is allowed, so "-5", " 5" or "" all yield 0; "1,234.50" gives
        /// 1234.5 with comma grouping and a dot separator.
        /// </summary>
        public static double ParseDouble(string text)
        {
            double value;
            if (!double.TryParse(text, NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands, Application.CurrentCulture.NumberFormat, out value))
            {
                value = 0;
            }
            return value;
        }

        /// <summary>
        /// Only digits and group separators parse, so "1,234" gives 1234 while "12.0" gives 0.
        /// </summary>
        public static int ParseInteger(string text)
        {
            int value;
            if (!int.TryParse(text, NumberStyles.AllowThousands, Application.CurrentCulture.NumberFormat, out value))
            {
                value = 0;
            }
            return value;
        }

        /// <exclude />
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Setting Handled drops the keystroke so it never reaches the text.
            e.Handled = !this.IsValidInput(this, e.KeyChar);
            return;
        }

        /// <exclude />
        protected override void OnLeave(EventArgs e)
        {
            // Reformats typed text on leaving, e.g. "1234.5" becomes "1,234.50" with 2 places.
            UpdateText();
            return;
        }

        /// <exclude />
        protected override void OnTextChanged(EventArgs e)
        {
            // Runs for each edit, including the text that UpdateText sets.
            switch (NumberType)
            {
                case NumberTypes.Decimal:
                    _valueDouble = ParseDouble(this.Text);
                    break;
                case NumberTypes.Integer:
                    _valueInteger = ParseInteger(this.Text);
                    break;
            }
            return;
        }

        private bool IsValidInput(TextBoxBase textbox, char keyChar)
        {

            char decimalSeparator;
            // Convert.ToChar needs a separator of exactly one character and throws for any other
            // length.
            decimalSeparator = Convert.ToChar(Application.CurrentCulture.NumberFormat.NumberDecimalSeparator);

            ///' allow backspace
            if (keyChar == '\b')
            {
                return true;
            }

            switch (NumberType)
            {
                case NumberTypes.Decimal:
                    // With zero places only digits and control keys get through.
                    if (DecimaPlaces < 1 && keyChar == decimalSeparator)
                    {
                        return false;
                    }
                    // Control characters such as Ctrl+C pass, but the group separator is refused
                    // even though parsing accepts it.
                    if (!char.IsControl(keyChar) && !char.IsDigit(keyChar) && keyChar != decimalSeparator)
                    {
                        return false;
                    }
                    break;
                case NumberTypes.Integer:
                    // The decimal separator is refused here, so the check below only affects
                    // decimal mode.
                    if (!char.IsControl(keyChar) && !char.IsDigit(keyChar))
                    {
                        return false;
                    }
                    break;
            }

            ///' restricts the input to one format separator
            if (keyChar == decimalSeparator && textbox.Text.IndexOf(decimalSeparator) > -1)
            {
                // The whole Text is searched, so typing a separator over a selection that already
                // contains one is refused as well.
                return false;
            }
            return true;
        }

        private void UpdateText()
        {
            switch (NumberType)
            {
                case NumberTypes.Decimal:
                    this.Text = _valueDouble.ToString(decimalDefaultFormat + DecimaPlaces.ToString());
                    break;
                default:
                    this.Text = _valueInteger.ToString(integerDefaultFormat);
                    break;
            }
            return;
        }
    }
}
