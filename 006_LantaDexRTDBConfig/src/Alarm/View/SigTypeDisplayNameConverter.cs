/*
 * Turns a SignConfirmType value into its description by looking it up in ConfirmTypeItem.Items,
 * for one-way display binding.
 */
using System;
using System.Globalization;
using System.Windows.Data; 
using DIAView.ElectronicSignature;  
using SCADA.RTDB.Framework;

namespace LantaDex.RTDB.Config.Alarm.View
{
    public class SigTypeDisplayNameConverter : IValueConverter
    {
        /// <inheritdoc />
        /// <summary>
        /// 值转换，将电子签名确认类型值转换为显示名称，
        /// 保存时不需要转换,直接保存显示名称
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var project = ProjectManager.CreateInstance().CurrentProject;
            // With no open project or a null value, the binding gets null.
            if (value == null || project == null) return null;
            // The unboxing cast requires a boxed SignConfirmType and throws for any other type.
            var sigTypeFlags = (SignConfirmType)value;
            var item = ConfirmTypeItem.Items.Find(p => p.ConfirmType == sigTypeFlags);
            if (item != null)
            {
              return   item.Description;
            }
            // A value that has no matching item shows as empty text.
            return string.Empty;
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returning null means nothing is converted back.
            return null;
        }
    }
}
