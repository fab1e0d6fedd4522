namespace BelriRen
{
    /// <summary>
    /// Text box that accepts numeric input.
    /// </summary>
    public partial class NumericTextBox: System.Windows.Forms.TextBox
    {
        /// <summary>
        /// Enumerated number types
        /// </summary>
        public enum NumberTypes
        {
            /// <summary>
            /// A number is of the Decimal type
            /// </summary>
            Decimal,
            
            /// <summary>
            /// A number is of the Integer type
            /// </summary>
            Integer
        }
    }
}
