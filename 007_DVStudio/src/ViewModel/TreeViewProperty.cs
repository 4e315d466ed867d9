/*
 * Attached boolean property that puts a TreeViewItem header into edit mode: setting it to true on
 * an item hides the header's TextBlock and shows, selects and focuses its TextBox, while setting
 * it to false changes nothing here.
 */
using System.Windows;
using System.Windows.Controls;

namespace DVStudio.ViewModel {
    public static class TreeViewProperty {
        public static void SetIsEdited(DependencyObject source, bool value) {
            source.SetValue(IsEditedProperty, value);
        }

        public static bool GetIsEdited(DependencyObject source) {
            return (bool)source.GetValue(IsEditedProperty);
        }

        // Attached property that switches a tree item header into edit mode.
        public static readonly DependencyProperty IsEditedProperty =
            DependencyProperty.RegisterAttached("IsEdited", typeof(bool), typeof(TreeViewProperty), new PropertyMetadata(false, OnIsEditedChange));

        /// <summary>
        /// Needs an applied template with a ContentPresenter named PART_Header whose content
        /// template holds elements named textBox and textBlock; if any is missing, a null access
        /// throws.
        /// </summary>
        static void OnIsEditedChange(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            // Only work for TreeViewItem
            TreeViewItem text = d as TreeViewItem;
            if (text != null) {
                if ((bool)e.NewValue) {
                    ContentPresenter cp = (ContentPresenter)text.Template.FindName("PART_Header", text);
                    TextBox textBox = (TextBox)cp.ContentTemplate.FindName("textBox", cp);
                    TextBlock textBlock = (TextBlock)cp.ContentTemplate.FindName("textBlock", cp);
                    textBlock.Visibility = Visibility.Collapsed;
                    textBox.Visibility = Visibility.Visible;
                    textBox.SelectAll();
                    textBox.Focus();
                }
            }
        }
    }
}
