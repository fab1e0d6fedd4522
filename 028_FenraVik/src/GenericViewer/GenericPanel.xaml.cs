/*
 * Code-behind for a WPF user control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace FenraVik.GenericViewer
{
    public partial class GenericPanel : UserControl
    {
        public GenericPanel()
        {
            InitializeComponent();
        }
    }
}
