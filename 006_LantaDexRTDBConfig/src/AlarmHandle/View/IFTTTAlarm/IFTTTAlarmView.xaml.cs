/*
 * Code-behind for the IFTTT alarm panel. It binds the panel to the shared alarm view model and
 * hands the IFTTT user list to the embedded user grid. The Add and Remove buttons pass straight
 * through to that grid.
 */
using LantaDex.RTDB.Config.AlarmHandle.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace LantaDex.RTDB.Config.AlarmHandle.View.IFTTTAlarm
{
    /// <summary>
    /// IFTTTAlarmView.xaml 的交互逻辑
    /// </summary>
    public partial class IFTTTAlarmView : UserControl
    {
        private readonly AlarmHandleViewModel _alarmHandleViewModel;

        /// <summary>
        /// DataContext is set before InitializeComponent so XAML bindings resolve on first load.
        /// The grid settings must follow InitializeComponent, because UserDataGridControl exists
        /// only once the XAML is loaded. The grid's CustomerViewModels and ItemsSource are both set
        /// from IFTTTAlarmUsers.
        /// </summary>
        public IFTTTAlarmView(AlarmHandleViewModel viewModel)
        {
            _alarmHandleViewModel = viewModel;
            this.DataContext = viewModel;
            InitializeComponent();
            this.UserDataGridControl.AlarmHandleViewModel = viewModel;
            this.UserDataGridControl.UserType = Common.UserType.IFTTTAlarmUser;
            this.UserDataGridControl.CustomerViewModels = viewModel.IFTTTAlarmUsers;
            this.UserDataGridControl.UserDatagrid.ItemsSource = viewModel.IFTTTAlarmUsers;
        }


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
