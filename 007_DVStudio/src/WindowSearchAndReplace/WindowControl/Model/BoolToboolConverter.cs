/*
 * Inverts a bool in both binding directions, so a control can bind to the opposite of a flag; a
 * null value passes through unchanged either way.
 */
using System;
using System.Windows.Data;

namespace DVStudio.WindowSearchAndReplace.WindowControl.Model
{
    [ValueConversion(typeof(bool), typeof(bool))]
    public class BoolToboolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // For example, true becomes false here, and ConvertBack turns it back into true.
                return !(bool)value;
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                return !(bool)value;
            }
            return value;
        }
    }
}
