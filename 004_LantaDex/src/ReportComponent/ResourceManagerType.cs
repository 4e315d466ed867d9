using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Item templates built in code for the report's lists.
    /// </summary>
    public static class ResourceManagerType
    {
        /// <summary>
        /// A template showing the item itself as text.
        /// </summary>
        public static DataTemplate GetValueTemplate()
        {
            FrameworkElementFactory text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetBinding(TextBlock.TextProperty, new Binding());
            text.SetValue(FrameworkElement.MarginProperty, new Thickness(2, 1, 2, 1));
            return new DataTemplate { VisualTree = text };
        }
    }
}
