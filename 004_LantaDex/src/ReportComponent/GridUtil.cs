using System.ComponentModel;
using System.Globalization;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Helpers for the grid.
    /// </summary>
    public static class GridUtil
    {
        /// <summary>
        /// A value of type T read from its XAML text form (e.g. "#F7D594" for a Color).
        /// </summary>
        public static T GetXamlConvertedValue<T>(this string value)
        {
            return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromString(null, CultureInfo.InvariantCulture, value);
        }
    }
}
