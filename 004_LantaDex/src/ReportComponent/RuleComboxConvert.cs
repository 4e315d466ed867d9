/*
 * A binding converter that turns an int into a bool: null or zero gives false, and any other
 * number gives true.
 */
using System;
using System.Windows.Data;
using LantaDex.ReportComponent.Views;
using System.Windows;

namespace LantaDex.ReportComponent
{
    public class RuleComboxConvert : IValueConverter
    {

        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return false;
            }

            // The cast needs a boxed int, so other numeric types throw; for example, 3 maps to 1
            // and then to true.
            var i = (int)value == 0 ? 0 : 1;
            return i == 0 ? false : true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: writing back throws.
            throw new NotImplementedException();
        }

        #endregion
    }
}
