/*
 * A converter that shows an element when the bound bool is true and collapses it when false or
 * null.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace LantaDex.ReportComponent
{
    public class ShowOrderByComboxConvert : IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return Visibility.Collapsed;
            }
            // The cast requires a boxed bool, so any other type throws.
            return (bool)value ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: writing back throws.
            throw new NotImplementedException();
        }

        #endregion
    }
}
