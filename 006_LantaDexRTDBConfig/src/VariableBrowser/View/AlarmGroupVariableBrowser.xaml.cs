/*
 * Tree dialog for choosing alarm groups by check boxes, backed by an AlarmGroupVariableViewModel.
 * A click on a check box finds the tree item it belongs to and pushes the new state down to all
 * descendants of a group. It then walks up the ancestors and clears any whose children are not all
 * checked. Submit reads the chosen path string from the view model into AlarmGroup and closes the
 * dialog.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using LantaDex.RTDB.Config.AlarmHandle.ViewModel.Common;
using LantaDex.RTDB.Config.Resources;
using LantaDex.RTDB.Config.VariableBrowser.ViewModel;

namespace LantaDex.RTDB.Config.VariableBrowser.View
{
    public partial class AlarmGroupVariableBrowser : Window, IDisposable
    {
        public String AlarmGroup { get; set; }

        private readonly AlarmGroupVariableViewModel _alarmGroupsViewModel;

        public AlarmGroupVariableBrowser(AlarmGroupVariableViewModel alarmGroupsViewModel)
        {
            _alarmGroupsViewModel = alarmGroupsViewModel;
            DataContext = _alarmGroupsViewModel;
            InitializeComponent();
        }
        private void MouseDoubleClick_OnHandler(object sender, MouseButtonEventArgs e)
        {
        }

        private void CheckBox_OnClick(object sender, RoutedEventArgs e)
        {
            // The click source is an element inside the item template, so the visual parents are
            // walked up to the owning TreeViewItem.
            var item = VisualUpwardSearch<TreeViewItem>(e.OriginalSource as DependencyObject) as TreeViewItem;
            if (item != null)
            {
                var root = item.Header as ViewModelBase;
                if (root != null)
                {
                    var ischecked = root.IsChecked;
                    // Only groups propagate; a leaf changes just itself before the ancestor pass.
                    if (root.IsGroup)// root is group
                    {
                        CheckAll(root, ischecked);
                    }
                }
                // Runs for leaves and groups alike; a null root ends the loop at once.
                CheckParent(root);
            }
        }
        public void CheckParent(ViewModelBase node)
        {
            for (var vm = node; vm != null && vm.Parent != null; vm = vm.Parent)
            {
                // Compares the total child count with the checked count. With 3 children of which
                // 2 are checked, the parent is set to unchecked.
                var allChildrenChecked = vm.Parent.Children.Count() == vm.Parent.Children.Where(p => p.IsChecked).Count();
                // Only ever clears a parent; it never sets one to checked, and the walk continues
                // upward either way.
                if (!allChildrenChecked)
                    vm.Parent.IsChecked = allChildrenChecked;
            }
        }
        private void CheckAll(ViewModelBase parnetnode, bool ischecked)
        {
            foreach (var node in parnetnode.Children)
            {
                node.IsChecked = ischecked;
                if (node.IsGroup)
                {
                    // Recursion reaches every nested group, so a whole subtree takes the clicked
                    // state.
                    CheckAll(node, ischecked);
                }
            }
        }

        private static DependencyObject VisualUpwardSearch<T>(DependencyObject source)
        {
            // Matches the exact type only, not subclasses, and returns null when the tree root is
            // passed without a match.
            while (source != null && source.GetType() != typeof(T))
                source = VisualTreeHelper.GetParent(source);

            return source;
        }

        private void Submit_OnClick(object sender, RoutedEventArgs e)
        {
            // The selection is read from the view model, not from the tree controls.
            AlarmGroup = _alarmGroupsViewModel.GetPathString();
            DialogResult = true;
        }

        public void Dispose()
        {
            DataContext = null;
        }

        private void AlarmGroupsView_OnClosed(object sender, EventArgs e)
        {
            Dispose();
        }
    }
}
