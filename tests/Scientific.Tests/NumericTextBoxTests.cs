/*
 * Exercises NumericTextBox under the invariant culture. A subclass reaches the protected
 * OnKeyPress, so typed keys can be tested without a window. Values are set through ValueDouble and
 * ValueInteger or through Text, and are read back both ways.
 */
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using BelriRen;
using Xunit;

namespace Scientific.Tests
{
    public class NumericTextBoxTests
    {
        private class TypedBox : NumericTextBox
        {
            public bool Type(char key)
            {
                var e = new KeyPressEventArgs(key);
                OnKeyPress(e);
                // A key counts as accepted when OnKeyPress leaves it unhandled.
                return !e.Handled;
            }
        }

        public NumericTextBoxTests()
        {
            // xUnit runs the constructor before each test, so ',' groups digits and '.' marks the
            // decimal in every expected string.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void DecimalAndIntegerInputReadBackAsNumbers()
        {
            var box = new TypedBox();
            box.Text = "1,234.5";
            Assert.Equal(1234.5, box.ValueDouble);

            box.ValueDouble = 2.456;
            // 2.456 is shown with two decimals, as 2.46, and then reads back as 2.46.
            Assert.Equal("2.46", box.Text);
            Assert.Equal(2.46, box.ValueDouble);

            // A set negative value reads back, and a bound listener hears the text change.
            int changes = 0;
            box.TextChanged += (sender, e) => changes++;
            box.ValueDouble = -2.5;
            Assert.Equal(-2.5, box.ValueDouble);
            // Setting the value raises exactly one TextChanged.
            Assert.Equal(1, changes);

            box.NumberType = NumericTextBox.NumberTypes.Integer;
            box.Text = "1,234";
            Assert.Equal(1234, box.ValueInteger);
            box.ValueInteger = 1234567;
            Assert.Equal("1,234,567", box.Text);
        }

        [Fact]
        public void NonNumbersAreRefused()
        {
            var box = new TypedBox();
            Assert.True(box.Type('7'));
            Assert.False(box.Type('a'));
            // '-' is refused as a typed key, although ParseDouble below accepts "-5".
            Assert.False(box.Type('-'));
            Assert.True(box.Type('.'));
            box.Text = "1.5";
            Assert.False(box.Type('.'));
            box.NumberType = NumericTextBox.NumberTypes.Integer;
            box.Text = string.Empty;
            Assert.False(box.Type('.'));
            Assert.Equal(-5.0, NumericTextBox.ParseDouble("-5"));
            // A decimal string does not parse as an integer, so it gives 0 instead of being
            // rounded.
            Assert.Equal(0, NumericTextBox.ParseInteger("1.5"));
        }
    }
}
