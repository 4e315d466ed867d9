/*
 * A WPF value converter that binds one bit of an integer flag field to a bool, with the converter
 * parameter giving a 1-based bit number. Convert reports whether that bit is set and also keeps
 * the integer in _flagValue. ConvertBack sets or clears that bit in the kept value, so it depends
 * on an earlier Convert call.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace LantaDex.RTDB.Config.UserScripts.View
{
    public class FlagConvert : IValueConverter
    {
        int _flagValue;
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int intValue;
            Int32.TryParse(value.ToString(), out intValue);
            _flagValue = intValue;
            int number;
            Int32.TryParse(parameter.ToString(), out number);
            // Parameter 3 gives the mask 0x04, so a value of 5 (binary 101) converts to true.
            return (intValue & (0x01 << (number - 1))) > 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool isContain;
            Boolean.TryParse(value.ToString(), out isContain);
            int number;
            Int32.TryParse(parameter.ToString(), out number);
            if (isContain)
            {
                _flagValue |= (0x01 << (number - 1));
            }
            else
            {
                // Clears only the chosen bit. For example, a kept value of 5 with parameter 3
                // becomes 1.
                _flagValue &= ~(0x01 << (number - 1));
            }
            return _flagValue;
        }
    }
}
