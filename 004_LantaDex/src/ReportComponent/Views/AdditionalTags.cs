using System.Windows;

namespace LantaDex.ReportComponent.Views
{
    /// <summary>
    /// An attached tag that the children of an element inherit (a context menu's items see the
    /// menu's tag).
    /// </summary>
    public static class AdditionalTags
    {
        /// <summary>The inherited tag.</summary>
        public static readonly DependencyProperty InheritedTagProperty = DependencyProperty.RegisterAttached(
            "InheritedTag", typeof(object), typeof(AdditionalTags),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static object GetInheritedTag(DependencyObject element)
        {
            return element.GetValue(InheritedTagProperty);
        }

        public static void SetInheritedTag(DependencyObject element, object value)
        {
            element.SetValue(InheritedTagProperty, value);
        }
    }
}
