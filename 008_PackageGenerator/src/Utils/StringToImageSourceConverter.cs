/*
 * Converts a string file path into a WPF image for binding. Only a path ending in ".ico" (in any
 * case) yields a BitmapImage; empty, null or other paths give null, and converting back always
 * gives null.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace PackageGenerator.Utils
{
    public class StringToImageSourceConverter : IValueConverter
    {        
        public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            var avalue = (String)value;
            if (!String.IsNullOrEmpty(avalue))
            {
                if (System.IO.Path.GetExtension(avalue).Equals(".ico", StringComparison.OrdinalIgnoreCase))
                {
                    // The Uri constructor needs an absolute path or URI here, such as
                    // "C:\icons\app.ico"; a relative path throws.
                    return new BitmapImage(new Uri(avalue));
                }
                return null;
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
