// Example: a form with a decimal and an integer NumericTextBox; the label shows the values read
// back from the controls.
using System;
using System.Drawing;
using System.Windows.Forms;
using BelriRen;

namespace NumericTextBoxExample
{
    public static class Program
    {
        /// <summary>
        /// Windows Forms needs its UI thread in a single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            var decimalBox = new NumericTextBox { Location = new Point(12, 12), Width = 160, DecimaPlaces = 2 };
            var integerBox = new NumericTextBox { Location = new Point(12, 44), Width = 160, NumberType = NumericTextBox.NumberTypes.Integer };
            var values = new Label { Location = new Point(12, 78), AutoSize = true };
            // show ignores sender and e and reads both boxes' current values, so it can also be
            // called directly with null.
            EventHandler show = (sender, e) => values.Text = "ValueDouble " + decimalBox.ValueDouble + ", ValueInteger " + integerBox.ValueInteger;
            // Refreshing on KeyUp updates the label after each key released in either box.
            decimalBox.KeyUp += (sender, e) => show(sender, e);
            integerBox.KeyUp += (sender, e) => show(sender, e);
            // Setting the values in code raises no KeyUp, so show is called once by hand to fill
            // the label before the form appears.
            decimalBox.ValueDouble = 1234.5;
            integerBox.ValueInteger = 42;
            show(null, EventArgs.Empty);

            var form = new Form { Text = "NumericTextBox", ClientSize = new Size(320, 110) };
            form.Controls.AddRange(new Control[] { decimalBox, integerBox, values });
            // Run shows the form and blocks until it is closed.
            Application.Run(form);
        }
    }
}
