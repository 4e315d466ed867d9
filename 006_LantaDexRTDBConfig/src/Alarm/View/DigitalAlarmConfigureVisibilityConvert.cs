/*
 * Maps a bound value to Visibility for the digital alarm view, hiding the element only when the
 * value's string form is exactly False and showing it for anything else.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace LantaDex.RTDB.Config.Alarm.View
{
    public class DigitalAlarmConfigureVisibilityConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value.ToString() == "False" ? Visibility.Hidden : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
