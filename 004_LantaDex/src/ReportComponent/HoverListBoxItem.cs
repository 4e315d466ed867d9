using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// An item of a HoverListBox: highlighted while the mouse is over it, and closing the
    /// drop-down when clicked.
    /// </summary>
    public class HoverListBoxItem : ListBoxItem
    {
        public static readonly DependencyProperty IsHighlightedProperty = DependencyProperty.Register("IsHighlighted", typeof(bool), typeof(HoverListBoxItem));

        /// <summary>True while the item is highlighted.</summary>
        public bool IsHighlighted
        {
            get { return (bool)GetValue(IsHighlightedProperty); }
            set { SetValue(IsHighlightedProperty, value); }
        }

        internal void SetIsHighlighted(bool value)
        {
            IsHighlighted = value;
        }

        private HoverListBox Owner
        {
            get { return ItemsControl.ItemsControlFromItemContainer(this) as HoverListBox; }
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            if (Owner != null)
            {
                Owner.NotifyListBoxItemEnter(this);
            }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (Owner != null)
            {
                Owner.NotifyListBoxItemMouseUp(this);
            }
        }
    }

    /// <summary>
    /// The drop-down of a combo box cell: a popup holding a HoverListBox.
    /// </summary>
    public class GridCellComboBoxDropDown : Popup
    {
        /// <summary>Closes the drop-down.</summary>
        public void Close()
        {
            IsOpen = false;
        }
    }
}
