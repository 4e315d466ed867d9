/*
 * Code-behind for the OPC UA configuration control. It wraps the given configuration in a view
 * model and binds to it. It handles two routed commands: Save, which is enabled only while
 * something has changed, and Configuration, which opens the basic settings dialog. Callers can
 * reload the tag permission items through RefreshData. Ticking a checkbox selects the tree item
 * that contains it.
 */
using LantaDex.RTDB.Config.Remoting.OPCUA.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace LantaDex.RTDB.Config.Remoting.OPCUA.View
{
    /// <summary>
    /// UAConfigurationView.xaml 的交互逻辑
    /// </summary>
    public partial class UAConfigurationView : UserControl
    {
        /// <summary>
        /// 保存命令
        /// </summary>
        public static ICommand SaveCommand = new RoutedUICommand();
        /// <summary>
        /// 基本配置命令
        /// </summary>
        public static ICommand ConfigurationCommand = new RoutedUICommand();
        /// <summary>
        /// 表示构造器
        /// </summary>
        /// <param name="uaConfiguration">OPC UA配置</param>
        public UAConfigurationView(UAConfiguration uaConfiguration)
        {
            ViewModel = new UAConfigurationViewMode(uaConfiguration);
            // The DataContext is assigned before InitializeComponent, so the bindings created
            // while the XAML loads already see the view model.
            DataContext = ViewModel;
            InitializeComponent();
        }

        /// <summary>
        /// 视图模块
        /// </summary>
        public UAConfigurationViewMode ViewModel { get; set; }

        private void SaveCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // CanExecute starts as false and is never set back, so Save stays disabled until the
            // configuration or the tag permissions report a change.
            if (ViewModel.IsChanged || ViewModel.TagPermission.IsTagPermissionChanged)
            {
                e.CanExecute = true;
            }
        }

        private void SaveCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ViewModel.Save();
        }

        private void ConfigurationCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void ConfigurationCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            OpcUABasicConfigurationView opcUABasicConfigurationView = new OpcUABasicConfigurationView(ViewModel);
            // The dialog is owned by the window that hosts this control, so it centres over that
            // window, and ShowDialog blocks until the user closes it.
            Window owner = Window.GetWindow(this);
            opcUABasicConfigurationView.Owner = owner;
            opcUABasicConfigurationView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            opcUABasicConfigurationView.ShowDialog();
        }


        /// <summary>
        /// 刷新
        /// </summary>
        public void RefreshData()
        {
            // The existing items are cleared before Update runs on the tag permission model.
            ViewModel.TagPermission.TagPermissionItemsViewModel.Clear();
            ViewModel.TagPermission.Update();
        }
        private void TextBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            // Senders that are not a TextBox are ignored.
            textBox?.SelectAll();

        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            var checkBox = sender as CheckBox;
            // IsChecked is a nullable bool, so both unchecked (false) and indeterminate (null)
            // skip the selection.
            if (checkBox.IsChecked == true)
            {
                DependencyObject dependencyObject = sender as DependencyObject ;
                // The loop walks up the visual tree from the checkbox until it reaches a
                // TreeViewItem or runs out of parents.
                while (dependencyObject != null && !(dependencyObject is TreeViewItem))
                {
                    dependencyObject = VisualTreeHelper.GetParent(dependencyObject);
                }
                var treeViewItem = dependencyObject as TreeViewItem;
                treeViewItem.IsSelected = true;
            }
        }
    }
}
