/*
 * Turns a bound value into a localized level label by matching substrings of its text. The checks
 * run in order and the first match wins, so text containing both "Main" and the Part type name
 * gets the main-part label. Any value matching none of them gets the assembly label.
 */
using pelnovel.Loc;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Localization = pelnovel.Loc.Localization;

namespace FenraVik.AssemblyViewer.Converters
{
    public class ConvertToMain : IValueConverter
    {
        public object Convert(object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            if (value.ToString().Contains("Main"))
            {
                return Localization.GetText("Label_PartLevelPartMain");
            }
            if (value.ToString().Contains("Tekla.Structures.Model.Part"))
            {
                return Localization.GetText("Label_PartLevelPart"); ;
            }
            if (value.ToString().Contains("Secondary"))
            {
                return Localization.GetText("Label_PartLevelSeconderyPart");
            }

            return Localization.GetText("Label_AssemblyMain");
        }

        public object ConvertBack(object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            // Hands the label back as it is; the cast throws if the target value is not a string.
            return (string)value;
        }
    }
}
