/*
 * Lets the user tick alarm groups in a tree and writes the resulting path string into a
 * CustomerViewModel. The tree binds to AlarmGroupsViewModel. Ticking the parentless root node
 * captioned "Alarm" cascades its state to every descendant. Submit takes the string from
 * GetPathString, stores it in AlarmGroup and closes the window, and closing clears the
 * DataContext.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using LantaDex.RTDB.Config.AlarmHandle.ViewModel.Common;
using LantaDex.RTDB.Config.AlarmHandle.ViewModel.SoundAlarm;
using SCADA.RTDB.Model.AlarmHandle;


namespace LantaDex.RTDB.Config.AlarmHandle.View.SoundAlarm
{
    /// <summary>
    /// AlarmGroupsView.xaml 的交互逻辑
    /// </summary>
    public partial class AlarmGroupsView : IDisposable
    {
        private readonly AlarmGroupsViewModel _alarmGroupsViewModel;
        private readonly CustomerViewModel _customerViewModel;

        public AlarmGroupsView( AlarmGroupsViewModel alarmGroupsViewModel, CustomerViewModel customerViewModel )
        {
            _alarmGroupsViewModel = alarmGroupsViewModel;
            DataContext = _alarmGroupsViewModel;
            _customerViewModel = customerViewModel;
            InitializeComponent();
        }

        private void MouseDoubleClick_OnHandler( object sender, System.Windows.Input.MouseButtonEventArgs e )
        {

        }

        private void CheckBox_OnClick( object sender, RoutedEventArgs e )
        {
            // The click's original source can be an element inside the item, so the search climbs
            // to the containing TreeViewItem to reach the node's view model.
            var treeViewItem = VisualUpwardSearch<TreeViewItem>( e.OriginalSource as DependencyObject ) as TreeViewItem;
            if ( treeViewItem != null )
            {
                var viewModel = treeViewItem.Header as ViewModelBase;
                if ( viewModel != null )
                {
                    bool isChecked = viewModel.IsChecked;
                    // Only the parentless "Alarm" root cascades; other nodes change individually.
                    if ( viewModel.Caption == "Alarm" && viewModel.Parent == null )
                    {
                        CheckAll( viewModel, isChecked );
                    }
                }
            }
        }

        /// <summary>
        /// Recursive and depth-first, so nodes at any depth below the root receive its state.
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

        /// <summary>
        /// Exact type match only; returns null when no ancestor's type is T.
        /// </summary>
        private static DependencyObject VisualUpwardSearch<T>( DependencyObject source )
        {
            while ( source != null && source.GetType() != typeof( T ) )
            {
                source = System.Windows.Media.VisualTreeHelper.GetParent( source );
            }

            return source;
        }

        private void Submit_OnClick( object sender, RoutedEventArgs e )
        {
            // Unlike the single-group picker, the value comes from GetPathString on the groups
            // view model rather than from the selected item.
            _customerViewModel.AlarmGroup = _alarmGroupsViewModel.GetPathString();
            AlarmGroupWindow.Close();
        }

        public void Dispose()
        {
            DataContext = null;
        }

        private void AlarmGroupsView_OnClosed( object sender, EventArgs e )
        {
            Dispose();
        }
    }
}
