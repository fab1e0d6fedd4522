/*
 * One-way WPF converter that ignores the bound value and loads a DrawingImage from the application
 * resource whose relative URI is passed as the converter parameter.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

namespace FenraVik.PhaseVisualizer.Converters
{
    internal class FileToUIElementConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter, not the bound value, chooses the image, and a null parameter throws
            // here.
            string uriString = parameter.ToString();
            Assembly.GetExecutingAssembly().GetManifestResourceNames();
            var res = Application.GetResourceStream(new Uri(uriString, UriKind.Relative));
            if (res != null)
            {
                using (var stream = res.Stream)
                {
                    // The stream is disposed once the XAML is parsed; a resource that parses to
                    // anything other than a DrawingImage falls through to the exception below.
                    if (XamlReader.Load(stream) is DrawingImage image)
                        return image;
                }
            }

            throw new Exception("svg hiba");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
