/*
 * Binding converter that collapses an element when the bound value's text contains the Tekla Part
 * type name or "Secondary", and keeps it visible otherwise. Collapsed also frees the element's
 * layout space. ConvertBack throws, so bindings must be one-way.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace FenraVik.AssemblyViewer.Converters
{
    public class VisibilityConverter : IValueConverter
    {
        public object Convert(object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            if (value.ToString().Contains("Tekla.Structures.Model.Part")
               || value.ToString().Contains("Secondary"))
            {
                return Visibility.Collapsed;
            }

            return Visibility.Visible;
        }

        public object ConvertBack(object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
