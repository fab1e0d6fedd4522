/*
 * Modal dialog that asks for a user-defined attribute name and exposes it through UserAttribute
 * once the submit button is pressed.
 */
using System.Windows;

namespace FenraVik.GenericViewer
{
    public partial class InputUda : Window
    {
        private string _userAttribute;

        public InputUda()
        {
            InitializeComponent();
            UserAttribute = string.Empty;
        }

        public string UserAttribute
        {
            get => _userAttribute;
            private set => _userAttribute = value;
        }

        private void SubmitButton_Click(object sender, RoutedEventArgs e)
        {
            UserAttribute = attributeInput.Text;
            // Setting DialogResult to true closes a window opened with ShowDialog and makes that
            // call return true; closing any other way leaves UserAttribute empty.
            DialogResult = true;
        }
    }
}
