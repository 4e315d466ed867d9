/*
 * Converts between a semicolon-separated filter string of key=value pairs and the value of the one
 * key named by the converter parameter. Convert remembers the whole string in Filter so that
 * ConvertBack can hand it back when given null.
 */
using System;
using System.Linq;
using System.Windows.Data;

namespace LantaDex.RTDB.Config.VariableBrowser.View
{
    /// <summary>
    /// 筛选查询字符串和filter筛选实体之间的转换
    /// </summary>
    public class FilterToStringConvert : IValueConverter
    {
        /// <summary>
        /// Overwritten on every Convert call, including with the empty string when the bound value
        /// is null.
        /// </summary>
        public string Filter { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                value = string.Empty;

            Filter = value.ToString();

            string para = parameter.ToString();

            if (string.IsNullOrEmpty(value.ToString()))
            {
                return string.Empty;
            }
            // The parameter must not be null. With "Name=abc;Type=int" and parameter "Type", this
            // matches "Type=int". Because "=" is part of the prefix, the key "Ty" matches nothing.
            var target = value.ToString().Split(';').FirstOrDefault(m => m.StartsWith(para + "="));
            if (string.IsNullOrEmpty(target))
            {
                return string.Empty;
            }

            // Only the text between the first and second '=' is returned, so "Type=a=b" gives "a".
            return target.Split('=')[1];
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <returns>
        /// 绑定类的原始值.
        /// </returns>
        /// <param name="value">绑定类的类型，TwoWay时为绑定参数值.</param><param name="targetType">绑定参数的类型.</param><param name="parameter">自定义常量.尽量不要用null值.</param><param name="culture">要用在转换器中的区域性.</param>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return Filter;
            }
            var para = parameter.ToString();
            // Builds a single "key=value" pair rather than the whole filter string.
            return para + "=" + value;
        }
    }
}
