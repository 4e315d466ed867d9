/*
 * A WPF value converter that inverts a flag into visibility: true hides the element, and false
 * shows it.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace LantaDex.ReportComponent
{
    public class InverseVisiableConvert : System.Windows.Data.IValueConverter
    {

        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                // With no value there is nothing to test, so the element stays collapsed.
                return System.Windows.Visibility.Collapsed;
            }

            // The value is parsed from its string form, so a boxed bool or text such as "true"
            // works, while any other text makes bool.Parse throw.
            return bool.Parse(value.ToString()) ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: any binding that writes back fails.
            throw new NotImplementedException();
        }

        #endregion
    }
}
