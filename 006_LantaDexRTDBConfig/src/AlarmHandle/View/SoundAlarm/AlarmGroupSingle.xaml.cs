/*
 * Lets the user pick one alarm group from a tree and hands its path back to an
 * AudioAlarmGroupViewModel. The tree binds to AlarmGroupsViewModel. Double-clicking a node that is
 * not expanded, or pressing submit with a node selected, writes that node's ParentPath to
 * AlarmGroupName and closes the window. Ticking the parentless root node captioned "Alarm" sets
 * the same check state on every node below it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using LantaDex.RTDB.Config.AlarmHandle.ViewModel.Common;
using LantaDex.RTDB.Config.AlarmHandle.ViewModel.SoundAlarm;

namespace LantaDex.RTDB.Config.AlarmHandle.View.SoundAlarm
{
    /// <summary>
    /// AlarmGroupSingle.xaml 的交互逻辑
    /// </summary>
    public partial class AlarmGroupSingle : IDisposable
    {
        readonly AlarmGroupsViewModel _alarmGroupsViewModel;
        readonly AudioAlarmGroupViewModel _alarmGroupViewModel;

        public AlarmGroupSingle( AlarmGroupsViewModel alarmGroupsViewModel, AudioAlarmGroupViewModel alarmGroupViewModel )
        {
            _alarmGroupsViewModel = alarmGroupsViewModel;
            DataContext = _alarmGroupsViewModel;
            _alarmGroupViewModel = alarmGroupViewModel;
            InitializeComponent();
        }

        /// <summary>
        /// Walks visual parents from source until one's runtime type is exactly T; a derived type
        /// does not match, and null is returned once the top of the tree is passed.
        /// </summary>
        private static DependencyObject VisualUpwardSearch<T>( DependencyObject source )
        {
            while ( source != null && source.GetType() != typeof( T ) )
            {
                source = VisualTreeHelper.GetParent( source );
            }

            return source;
        }

        private void CheckBox_OnClick( object sender, RoutedEventArgs e )
        {
            var treeViewItem = VisualUpwardSearch<TreeViewItem>( e.OriginalSource as DependencyObject ) as TreeViewItem;
            if ( treeViewItem != null )
            {
                var viewModel = treeViewItem.Header as ViewModelBase;
                if ( viewModel != null )
                {
                    bool isChecked = viewModel.IsChecked;
                    // Only the parentless "Alarm" root cascades; ticking any other node changes
                    // that node alone.
                    if ( viewModel.Caption == "Alarm" && viewModel.Parent == null )
                    {
                        CheckAll( viewModel, isChecked );
                    }
                }
            }
        }

        /// <summary>
        /// Recursive and depth-first, so every descendant at any depth receives the root's state.
        /// </summary>
        private void CheckAll( ViewModelBase parnetnode, bool ischecked )
        {
            foreach ( ViewModelBase node in parnetnode.Children )
            {
                node.IsChecked = ischecked;
                if ( node.Children.Count > 0 )
                {
                    CheckAll( node, ischecked );
                }
            }
        }

        private void MouseDoubleClick_OnHandler( object sender, MouseButtonEventArgs e )
        {
            var treeViewItem = sender as TreeViewItem;
            if ( treeViewItem != null )
            {
                var viewModel = treeViewItem.Header as ViewModelBase;
                // Only a node that is not expanded is taken as the choice.
                if ( viewModel != null && !viewModel.IsExpanded )
                {
                    _alarmGroupViewModel.AlarmGroupName = viewModel.ParentPath;
                    AlarmGroupWindow.Close();
                }
            }
        }

        private void Submit_OnClick( object sender, RoutedEventArgs e )
        {
            // With nothing selected, or a selection that is not a ViewModelBase, the window stays
            // open.
            if ( AlarmGroupTreeView.SelectedItem is ViewModelBase viewModel )
            {
                _alarmGroupViewModel.AlarmGroupName = viewModel.ParentPath;
                AlarmGroupWindow.Close();
            }
        }

        public void Dispose()
        {
            // Clearing DataContext detaches the bindings from the shared groups view model.
            DataContext = null;
        }

        private void AlarmGroupSingle_OnClosed( object sender, EventArgs e )
        {
            Dispose();
        }
    }
}
