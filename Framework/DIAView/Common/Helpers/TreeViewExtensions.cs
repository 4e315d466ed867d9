using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DIAView.Common.Helpers
{
    /// <summary>
    /// Multiple selection for a tree view: a click selects one item, a click with Ctrl held (or
    /// while IsPressControl is set) adds the item to the selection.
    /// </summary>
    public static class TreeViewExtensions
    {
        /// <summary>
        /// While true, a newly selected item is added to the selection as with Ctrl held.
        /// </summary>
        public static readonly DependencyProperty IsPressControlProperty = DependencyProperty.RegisterAttached(
            "IsPressControl", typeof(bool), typeof(TreeViewExtensions), new PropertyMetadata(false));

        private static readonly DependencyProperty SelectedItemsProperty = DependencyProperty.RegisterAttached(
            "SelectedItems", typeof(IList), typeof(TreeViewExtensions), new PropertyMetadata(null));

        static TreeViewExtensions()
        {
            EventManager.RegisterClassHandler(typeof(TreeView), TreeView.SelectedItemChangedEvent,
                new RoutedPropertyChangedEventHandler<object>(OnSelectedItemChanged));
        }

        /// <summary>
        /// Whether a new selection adds to the old one.
        /// </summary>
        public static bool GetIsPressControl(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsPressControlProperty);
        }

        /// <summary>
        /// Sets whether a new selection adds to the old one.
        /// </summary>
        public static void SetIsPressControl(DependencyObject obj, bool value)
        {
            obj.SetValue(IsPressControlProperty, value);
        }

        /// <summary>
        /// The items selected in the tree, in the order they were selected.
        /// </summary>
        public static IList GetSelectedItems(this TreeView treeView)
        {
            var items = (IList)treeView.GetValue(SelectedItemsProperty);
            if (items == null)
            {
                items = new List<object>();
                if (treeView.SelectedItem != null)
                {
                    items.Add(treeView.SelectedItem);
                }
                treeView.SetValue(SelectedItemsProperty, items);
            }
            return items;
        }

        private static void OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var treeView = (TreeView)sender;
            IList items = GetSelectedItems(treeView);
            bool add = GetIsPressControl(treeView) || (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;
            if (!add)
            {
                items.Clear();
            }
            if (e.NewValue != null && !items.Contains(e.NewValue))
            {
                items.Add(e.NewValue);
            }
        }
    }
}
