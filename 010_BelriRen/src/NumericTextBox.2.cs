namespace BelriRen
{
    using System;
    using System.Globalization;
    using System.Windows.Forms;

    /// <summary>
    /// Text box that accepts numeric input.
    /// </summary>
    public partial class NumericTextBox: System.Windows.Forms.TextBox
    {
        /// <summary>
        /// Number is formatted differently depending whether it
        /// is an integre or contains decimals.
        /// </summary>
        private const string FormatNumber = "N";
        
        /// <summary>
        /// Format string to be used on the integers.
        /// </summary>
        private const string FormatInteger = "#,##0";

        /// <summary>
        /// Value double
        /// </summary>
        private double valueDouble;

        /// <summary>
        /// Value integer
        /// </summary>
        private int valueInteger;
        
        /// <summary>
        /// Decima places
        /// </summary>
        private int decimaPlaces;
        
        /// <summary>
        /// Type of the numeric value
        /// </summary>
        private NumberTypes numberType;

        /// <summary>
        /// Initializes a new instance of the NumericTextBox class.
        /// </summary>
        public NumericTextBox()
            : base()
        {
            this.DecimaPlaces = 2;
            this.valueDouble = 0.0;
            this.valueInteger = 0;
            // NumberType is set last. Nothing here writes Text, so no parse or reformat runs
            // during construction.
            this.NumberType = NumberTypes.Decimal;
        }

        /// <summary>
        /// Gets or sets the decima places.
        /// </summary>
        /// <value>The decima places.</value>
        [System.ComponentModel.Category("Number data")]
        [System.ComponentModel.Description("Used on selected types")]
        [System.ComponentModel.DefaultValue(2)]
        public int DecimaPlaces
        {
            get
            {
                return this.decimaPlaces;
            }
            
            set
            {
                this.decimaPlaces = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of the number.
        /// </summary>
        /// <value>The type of the number.</value>
        [System.ComponentModel.DefaultValue(NumberTypes.Decimal)]
        [System.ComponentModel.Description("Number type")]
        [System.ComponentModel.Category("Number data")]
        public NumberTypes NumberType
        {
            get
            {
                return this.numberType;
            }
            
            set
            {
                this.numberType = value;
            }
        }

        /// <summary>
        /// Gets or sets the value double.
        /// </summary>
        /// <value>The value double.</value>
        [System.ComponentModel.Category("Number data")]
        [System.ComponentModel.Description("Value double")]
        [System.ComponentModel.DefaultValue(0d)]
        public double ValueDouble
        {
            get
            {
                return this.valueDouble;
            }

            set
            {
                try
                {
                    this.valueDouble = value;
                }
                catch
                {
                    this.valueDouble = 0;
                }

                // Reformatting here writes Text, which re-parses it through OnTextChanged. A value
                // with more decimals than DecimaPlaces is therefore rounded as soon as it is set.
                this.Checkout();
            }
        }

        /// <summary>
        /// Gets or sets the value integer.
        /// </summary>
        /// <value>The value integer.</value>
        [System.ComponentModel.Category("Number data")]
        [System.ComponentModel.DefaultValue(0)]
        [System.ComponentModel.Description("Value integer")]
        public int ValueInteger
        {
            get
            {
                return this.valueInteger;
            }

            set
            {
                try
                {
                    this.valueInteger = value;
                }
                catch
                {
                    this.valueInteger = 0;
                }

                // Writes Text only when NumberType is Integer. Otherwise Checkout shows
                // valueDouble, and the re-parse overwrites valueDouble from that text.
                this.Checkout();
            }
        }

        /// <summary>
        /// Returns the double presentation of the string.
        /// If the transformation fails this will return 0.0
        /// </summary>
        /// <param name="text">String to be parsed</param>
        /// <returns>Double presentation of the string</returns>
        public static double ParseDouble(string text)
        {
            double result;
            // Only the decimal point, group separators and a leading sign are allowed, with no
            // surrounding white space, so " 5" reads as 0.0, as does empty text.
            bool success = System.Double.TryParse(
                text, 
                System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands | System.Globalization.NumberStyles.AllowLeadingSign, 
                Application.CurrentCulture.NumberFormat,
                out result);

            if (!success)
            {
                result = 0.0;
            }

            return result;
        }

        /// <summary>
        /// Parses an int from string.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>Integer presentation of the string</returns>
        public static int ParseInteger(string text)
        {
            int result;
            // Only group separators and a leading sign are allowed, so "1.5" and empty text read as 0.
            bool success = System.Int32.TryParse(
                text,
                System.Globalization.NumberStyles.AllowThousands | System.Globalization.NumberStyles.AllowLeadingSign,
                Application.CurrentCulture.NumberFormat,
                out result);

            if (!success)
            {
                result = 0;
            }

            return result;
        }

        /// <summary>
        /// OnKeyPress.
        /// </summary>
        /// <param name="e">A <see cref="KeyPressEventArgs"/> that contains the event data.</param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Setting Handled to true stops the character from reaching the text. Control
            // characters pass, so Backspace and clipboard shortcuts still work; pasted text is not
            // checked here.
            e.Handled = !IsValidInput(this, e.KeyChar);
            base.OnKeyPress(e);
        }

        /// <summary>
        /// Checkouts this instance.
        /// This will reformat the numbers.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            // Reformats on leaving the box. The new Text goes back through OnTextChanged, so the
            // kept value matches what is displayed.
            this.Checkout();
            base.OnLeave(e);
        }

        /// <summary>
        /// OnTextChange.
        /// </summary>
        /// <param name="e">A <see cref="System.EventArgs"/> that contains the event data.</param>
        protected override void OnTextChanged(EventArgs e)
        {
            // Only the field for the current type is refreshed. The other field keeps its last
            // value until that type is chosen again.
            switch (this.NumberType)
            {
                case NumberTypes.Decimal:
                    this.valueDouble = ParseDouble(this.Text);
                    break;
                case NumberTypes.Integer:
                    this.valueInteger = ParseInteger(this.Text);
                    break;
            }

            base.OnTextChanged(e);
        }

        /// <summary>
        /// Checks a character input if it is valid.
        /// </summary>
        /// <param name="textBox">A textbox where the key press was made on.</param>
        /// <param name="keyChar">A character that was pressed/typed.</param>
        /// <returns>True or false</returns>
        private bool IsValidInput(TextBoxBase textBox, char keyChar)
        {
            bool valid = true;

            // Convert.ToChar throws if the culture's decimal separator is not exactly one
            // character long.
            char decSymbol 
                    = Convert.ToChar(Application.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            
            var decChar = decSymbol;

            // a decimal separator needs a decimal type with decimal places
            if (keyChar == decChar)
            {
                // A separator is refused for integers and when no decimal places are shown,
                // because Checkout would drop the fraction anyway.
                if (NumberType == NumberTypes.Integer || DecimaPlaces < 1)
                {
                    return false; // not valid
                }
            }

            // it has to be a number or a decimal separator
            if (!char.IsControl(keyChar) &&
                !char.IsDigit(keyChar) && 
                !(keyChar == decChar))
            {
                return false; // not valid
            }
            
            // and it must not be double
            if (keyChar == decChar && textBox.Text.IndexOf(decChar) > -1)
            {
                return false; // not valid
            }

            return valid;
        }

        /// <summary>
        /// Reformats the number so that the value is displayed correctly.
        /// </summary>
        private void Checkout()
        {
            switch (this.NumberType)
            {
                case NumberTypes.Decimal:
                    // Formats with the "N" specifier plus the place count, so 1234.5 with 2 places
                    // shows as "1,234.50" in a culture using comma grouping. Setting Text raises
                    // OnTextChanged, which re-parses the shown text, so the stored value becomes
                    // the rounded figure (1234.567 with 2 places is kept as 1234.57).
                    this.Text = this.valueDouble.ToString(FormatNumber + this.DecimaPlaces.ToString());
                    break;
                default:
                    // Whole numbers get grouping and no decimals, e.g. 1234567 shows as
                    // "1,234,567". Any NumberType other than Decimal takes this branch.
                    this.Text = this.valueInteger.ToString(FormatInteger);
                    break;
            }
        }
    }
}
