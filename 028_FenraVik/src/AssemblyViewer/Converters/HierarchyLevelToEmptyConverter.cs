/*
 * Binding converter that blanks the display for parts: if the value's text contains the Part type
 * name or "Secondary" it returns an empty string, and otherwise it returns the original object
 * unchanged, not its text. ConvertBack throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace FenraVik.AssemblyViewer.Converters
{
    public class HierarchyLevelToEmptyConverter : IValueConverter
    {
        public object Convert(object value, 
            Type targetType, 
            object parameter, 
            CultureInfo culture)
        {
            if (value.ToString().Contains("Tekla.Structures.Model.Part")
               || value.ToString().Contains("Secondary"))
            {
                return string.Empty;
            }
            return value;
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
