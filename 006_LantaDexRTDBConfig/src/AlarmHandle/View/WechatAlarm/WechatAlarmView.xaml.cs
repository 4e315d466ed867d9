/*
 * Code-behind for the WeChat alarm panel. It binds the shared alarm view model and gives the
 * WeChat user list to the embedded user grid. Adding and removing users is handed to that grid.
 */
using LantaDex.RTDB.Config.AlarmHandle.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace LantaDex.RTDB.Config.AlarmHandle.View.WechatAlarm
{
    /// <summary>
    /// WechatAlarmView.xaml 的交互逻辑
    /// </summary>
    public partial class WechatAlarmView : UserControl
    {
        private readonly AlarmHandleViewModel _alarmHandleViewModel;

        /// <summary>
        /// InitializeComponent must run before the grid settings, because UserDataGridControl comes
        /// from the loaded XAML. UserType tells the shared grid control which user list it is
        /// editing.
        /// </summary>
        public WechatAlarmView(AlarmHandleViewModel viewModel)
        {
            _alarmHandleViewModel = viewModel;
            this.DataContext = viewModel;
            InitializeComponent();
            this.UserDataGridControl.AlarmHandleViewModel = viewModel;
            this.UserDataGridControl.UserType = Common.UserType.WechatAlarmUser;
            this.UserDataGridControl.CustomerViewModels = viewModel.WeChatAlarmUsers;
            this.UserDataGridControl.UserDatagrid.ItemsSource = viewModel.WeChatAlarmUsers;
        }


        private void TestConnection_OnClick(object sender, RoutedEventArgs e)
        {
        }

       
        /// <summary>
        /// The grid keeps both sender and event args, so it can act as if its own button had been
        /// clicked.
        /// </summary>
        private void AddUser_OnClick(object sender, RoutedEventArgs e)
        {
            this.UserDataGridControl.AddCustomer(sender, e);
        }

        private void Remove_OnClick(object sender, RoutedEventArgs e)
        {
            this.UserDataGridControl.DeleteCustomer(sender, e);
        }
    }
}
