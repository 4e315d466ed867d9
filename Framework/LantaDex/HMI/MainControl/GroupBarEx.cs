using System.Windows;
using System.Windows.Controls;

namespace LantaDex.HMI.MainControl
{
    /// <summary>
    /// A bar of entry groups (the toolbox and the shape library): it keeps one selected entry and
    /// raises SelectedItemChanged when it changes.
    /// </summary>
    public class GroupBarEx : ItemsControl
    {
        /// <summary>
        /// The selected entry.
        /// </summary>
        public static readonly DependencyProperty SelectedObjectProperty =
            DependencyProperty.Register("SelectedObject", typeof(object), typeof(GroupBarEx),
                new PropertyMetadata(null, OnSelectedObjectChanged));

        /// <summary>
        /// Raised when another entry is selected.
        /// </summary>
        public static readonly RoutedEvent SelectedItemChangedEvent =
            EventManager.RegisterRoutedEvent("SelectedItemChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(GroupBarEx));

        /// <summary>
        /// The selected entry.
        /// </summary>
        public object SelectedObject
        {
            get { return GetValue(SelectedObjectProperty); }
            set { SetValue(SelectedObjectProperty, value); }
        }

        /// <summary>
        /// The selected entry as an element (null when none, or when it is not an element).
        /// </summary>
        public FrameworkElement SelectedItem
        {
            get { return SelectedObject as FrameworkElement; }
        }

        /// <summary>
        /// Raised when another entry is selected.
        /// </summary>
        public event RoutedEventHandler SelectedItemChanged
        {
            add { AddHandler(SelectedItemChangedEvent, value); }
            remove { RemoveHandler(SelectedItemChangedEvent, value); }
        }

        private static void OnSelectedObjectChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var oldItem = e.OldValue as GroupViewItemEx;
            if (oldItem != null)
            {
                oldItem.IsSelected = false;
            }
            var newItem = e.NewValue as GroupViewItemEx;
            if (newItem != null)
            {
                newItem.IsSelected = true;
            }
            var bar = (GroupBarEx)d;
            bar.RaiseEvent(new RoutedEventArgs(SelectedItemChangedEvent, bar));
        }
    }
}
