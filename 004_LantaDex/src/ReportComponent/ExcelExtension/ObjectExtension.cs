using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace LantaDex.ReportComponent.ExcelExtension
{
    /// <summary>
    /// Checks on values and elements that read as sentences.
    /// </summary>
    public static class ObjectExtension
    {
        /// <summary>
        /// Whether the text is null or empty.
        /// </summary>
        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// Whether the value is null or its type's default (an empty pair, a zero).
        /// </summary>
        public static bool IsNull<T>(this T value)
        {
            return value == null || EqualityComparer<T>.Default.Equals(value, default(T));
        }

        /// <summary>
        /// The element's parent in the visual tree (the logical one when it has none there).
        /// </summary>
        public static DependencyObject Parent(this DependencyObject element)
        {
            if (element is Visual || element is System.Windows.Media.Media3D.Visual3D)
            {
                DependencyObject parent = VisualTreeHelper.GetParent(element);
                if (parent != null)
                {
                    return parent;
                }
            }
            return LogicalTreeHelper.GetParent(element);
        }
    }
}
