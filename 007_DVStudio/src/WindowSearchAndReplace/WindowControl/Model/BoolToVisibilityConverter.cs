/*
 * Converts a bool to a WPF Visibility for bindings and back. True shows the element and false
 * collapses it, so it takes no layout space; a non-bool input falls back to Visible and a
 * non-Visibility input to true.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace DVStudio.WindowSearchAndReplace.WindowControl.Model
{
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class BoolToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!(value is bool))
            {
                return Visibility.Visible;
            }
            return (bool)value ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!(value is Visibility))
            {
                return true;
            }
            else
            {
                // Both Hidden and Collapsed map back to false.
                return (Visibility)value == Visibility.Visible ? true : false;
            }
        }
    }
}
