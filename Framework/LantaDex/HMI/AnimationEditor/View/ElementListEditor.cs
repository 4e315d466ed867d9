using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace LantaDex.HMI.AnimationEditor.View
{
    /// <summary>
    /// A list of one kind of setting of the selected element (animations, actions...) with a button
    /// that removes the picked one.
    /// </summary>
    public abstract class ElementListEditor : UserControl
    {
        private readonly ListBox _list = new ListBox();
        private object _selectedObject;

        protected ElementListEditor()
        {
            var remove = new Button { Content = "Delete", Margin = new Thickness(0, 4, 0, 0), HorizontalAlignment = HorizontalAlignment.Right, MinWidth = 75 };
            remove.Click += (s, e) =>
            {
                if (_selectedObject != null && _list.SelectedItem != null)
                {
                    Remove(_selectedObject, _list.SelectedItem);
                    Refresh();
                }
            };
            var panel = new DockPanel { Margin = new Thickness(4) };
            DockPanel.SetDock(remove, Dock.Bottom);
            panel.Children.Add(remove);
            panel.Children.Add(_list);
            Content = panel;
        }

        /// <summary>
        /// The member of an item shown in the list (the item's text when null).
        /// </summary>
        protected string DisplayMember
        {
            get { return _list.DisplayMemberPath; }
            set { _list.DisplayMemberPath = value; }
        }

        /// <summary>
        /// The element whose settings are shown.
        /// </summary>
        public object SelectedObject
        {
            get { return _selectedObject; }
            set
            {
                _selectedObject = value;
                Refresh();
            }
        }

        /// <summary>
        /// Shows the element's current settings again.
        /// </summary>
        public void Refresh()
        {
            _list.ItemsSource = _selectedObject == null ? null : Items(_selectedObject);
        }

        /// <summary>
        /// The element's settings shown in the list (null when it has none of this kind).
        /// </summary>
        protected abstract IEnumerable Items(object element);

        /// <summary>
        /// Removes a setting from the element and tells the designer.
        /// </summary>
        protected abstract void Remove(object element, object item);
    }
}
