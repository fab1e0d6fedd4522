/*
 * Code-behind for the SelectedAssemblyInfo user control; its constructor only loads the
 * XAML-defined content through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace FenraVik.AssemblyViewer.Views
{
    /// <summary>
    /// Логика взаимодействия для SelectedAssemblyInfo.xaml
    /// </summary>
    public partial class SelectedAssemblyInfo : UserControl
    {
        public SelectedAssemblyInfo()
        {
            InitializeComponent();
        }
    }
}
