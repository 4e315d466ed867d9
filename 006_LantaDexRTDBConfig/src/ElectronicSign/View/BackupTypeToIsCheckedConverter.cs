/*
 * Converts between a trigger-type value and a radio-button style check state. The forward
 * direction compares the string forms of the value and the parameter. The reverse direction yields
 * the parameter, parsed as TaskTriggerType, only when the incoming flag parses as true.
 */
using DIAView.Common.Interface;
using System;
using System.Globalization;
using System.Windows.Data;

namespace LantaDex.RTDB.Config.ElectronicSign.View
{
    public class BackupTypeToIsCheckedConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null on either side compares as a null string, so a null value matches only a null
            // parameter. For example, value Daily with parameter "Daily" gives true.
            return (value != null ? value.ToString() : null) == (parameter != null ? parameter.ToString() : null);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool isCheckNow;
            TaskTriggerType taskTriggerType;
            if (bool.TryParse(value + "", out isCheckNow) && Enum.TryParse(parameter + "", out taskTriggerType))
            {
                if (isCheckNow)
                {
                    return taskTriggerType;
                }
            }
            // An unchecked flag, an unparsable flag or an unknown parameter hands back the
            // incoming value itself, not a trigger type.
            return value;
        }

        #endregion
    }
}
