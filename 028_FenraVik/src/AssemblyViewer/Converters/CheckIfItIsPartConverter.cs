/*
 * Binding converter that returns false when the bound value's text contains the Tekla Part type
 * name and true for anything else. A null value makes ToString throw, and ConvertBack throws, so
 * it only suits one-way bindings.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace FenraVik.AssemblyViewer.Converters
{
    public class CheckIfItIsPartConverter : IValueConverter
    {
        public object Convert(object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            if (value.ToString().Contains("Tekla.Structures.Model.Part"))
            {
                return false;
            }
            return true;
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
