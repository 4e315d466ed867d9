/*
 * WPF value converters for variable rows. IsStructTypeConverter treats any type name other than
 * the analog, digital and text variable class names as a struct. StructToVisConverter turns that
 * flag into a Visibility.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using LantaDex.RTDB.Config.Resources;
using SCADA.RTDB.Model;
using SCADA.RTDB.Model.Variable;

namespace LantaDex.RTDB.Config.Converters
{
    public class IsStructTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Compares the simple class names with value; a null or non-string value matches none
            // and yields true.
            if (typeof(AnalogVariable).Name.Equals(value) || typeof(DigitalVariable).Name.Equals(value)
                                                           || typeof(TextVariable).Name.Equals(value))
            {
                return false;
            }
            return true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value is passed back unchanged.
            return value;
        }
    }

    class StructToVisConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Both value and the converter parameter are cast to bool, so a null or string
            // parameter throws here.
            var isStruct = (bool)value;
            var isInvert = (bool)parameter;
            // With parameter true, structs are shown and others collapsed; with false it is the
            // reverse.
            if (isInvert)
            {
                return isStruct ? Visibility.Visible : Visibility.Collapsed;
            }
            else
            {
                return isStruct ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
