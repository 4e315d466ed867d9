using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace Delta.Windows.Tools.Controls
{
    /// <summary>
    /// A combo box that can keep several items selected (SelectedItems) when AllowMultiSelect.
    /// </summary>
    public class ComboBoxAdv : ComboBox
    {
        public static readonly DependencyProperty SelectedItemsProperty = DependencyProperty.Register("SelectedItems", typeof(IEnumerable), typeof(ComboBoxAdv),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Whether several items can be selected.
        /// </summary>
        public bool AllowMultiSelect { get; set; }

        /// <summary>
        /// The items selected.
        /// </summary>
        public IEnumerable SelectedItems
        {
            get { return (IEnumerable)GetValue(SelectedItemsProperty); }
            set { SetValue(SelectedItemsProperty, value); }
        }
    }
}
