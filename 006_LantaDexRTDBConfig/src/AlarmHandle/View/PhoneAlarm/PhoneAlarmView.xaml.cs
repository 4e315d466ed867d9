/*
 * Code-behind for the phone alarm panel. It wires the shared alarm view model and the phone user
 * list into the embedded user grid, as the IFTTT and WeChat panels do. It also opens two modal
 * dialogs, owned by the main window, for advanced settings and connection testing. Dispose clears
 * the DataContext.
 */
using System;
using LantaDex.RTDB.Config.AlarmHandle.ViewModel;
using System.Windows;
using System.Windows.Controls;
namespace LantaDex.RTDB.Config.AlarmHandle.View.PhoneAlarm
{
    /// <summary>
    /// PhoneAlarmView.xaml 的交互逻辑
    /// </summary>
    public partial class PhoneAlarmView :  UserControl, IDisposable
    {
        /// <summary>
        /// The two dialog handlers use this stored reference instead of reading DataContext, which
        /// Dispose sets to null.
        /// </summary>
        private readonly AlarmHandleViewModel _alarmHandleViewModel;

        public PhoneAlarmView(AlarmHandleViewModel viewModel)
        {
            _alarmHandleViewModel = viewModel;
            this.DataContext = viewModel;
            InitializeComponent();
            this.UserDataGridControl.AlarmHandleViewModel = viewModel;
            this.UserDataGridControl.UserType = Common.UserType.PhoneAlarmUser;
            this.UserDataGridControl.CustomerViewModels = viewModel.PhoneAlarmUsers;
            this.UserDataGridControl.UserDatagrid.ItemsSource = viewModel.PhoneAlarmUsers;
        }

        private void AdvanceConfig_OnClick(object sender, RoutedEventArgs e)
        {
            // ShowDialog blocks until the dialog closes. Owner keeps the dialog in front of the
            // main window.
            var acw = new AdvancedConfig(this._alarmHandleViewModel.Applet){Owner = Application.Current.MainWindow};
            acw.ShowDialog();
        }
        private void TestConnection_OnClick(object sender, RoutedEventArgs e)
        {
            // The test dialog receives both the phone alarm handle and the whole view model.
            var acw = new PhoneAlarmTest(this._alarmHandleViewModel.Applet.AlarmHandleGroup.PhoneAlarmHandle,this._alarmHandleViewModel){Owner = Application.Current.MainWindow};
            acw.ShowDialog();
        }

        private void AddUser_OnClick(object sender, RoutedEventArgs e)
        {
            this.UserDataGridControl.AddCustomer(sender,e);
        }

        private void Remove_OnClick(object sender, RoutedEventArgs e)
        {
            this.UserDataGridControl.DeleteCustomer(sender, e);
        }

        public void Dispose()
        {
            this.DataContext = null;
        }
    }
}
