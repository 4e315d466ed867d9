/*
 * Builds the alarm-handling configuration screen around one AlarmHandleViewModel. The constructor
 * makes the view model the DataContext, creates a child view for each alarm channel and puts it
 * into a named tab or group box, and points the email user grid at the view model's customer
 * collection. The email settings dialog opens modally on demand. Dispose detaches the data
 * contexts and disposes the audio format view, and Close just calls Dispose.
 */
using System;
using System.Windows;
using System.Windows.Input;
using LantaDex.RTDB.Config.AlarmHandle.View.IFTTTAlarm;
using LantaDex.RTDB.Config.AlarmHandle.View.PhoneAlarm;
using LantaDex.RTDB.Config.AlarmHandle.View.SoundAlarm;
using LantaDex.RTDB.Config.AlarmHandle.View.WechatAlarm;
using LantaDex.RTDB.Config.AlarmHandle.View.WindowAlarm;
using LantaDex.RTDB.Config.AlarmHandle.ViewModel;
using LantaDex.RTDB.Config.AlarmHandle.ViewModel.EmailAlarm;
using LantaDex.RTDB.Config.AlarmHandle.ViewModel.PhoneAlarm;
using LantaDex.RTDB.Config.AlarmHandle.ViewModel.SoundAlarm;
using LantaDex.RTDB.Config.AlarmHandle.ViewModel.WindowAlarm;
using SCADA.RTDB.Model.AlarmHandle;
using UserControl = System.Windows.Controls.UserControl;

namespace LantaDex.RTDB.Config.AlarmHandle.View
{
    /// <summary>
    /// AlarmHandleView.xaml 的交互逻辑
    /// </summary>
    public partial class AlarmHandleView : UserControl, IDisposable
    {

        /// <summary>
        /// Static commands with no text or gestures, shared by every instance of this view, so
        /// routing finds their handlers from whichever element raises them.
        /// </summary>
        public static RoutedUICommand AddCustomerCommand = new RoutedUICommand();
        public static RoutedUICommand InsertCustomerCommand = new RoutedUICommand();
        public static RoutedUICommand DeleteCustomerCommand = new RoutedUICommand();
        public static RoutedUICommand BatchAddCustomerCommand = new RoutedUICommand();
        public static RoutedUICommand ExportToExcelCommand = new RoutedUICommand();
        public static RoutedUICommand ImportFromExcelCommand = new RoutedUICommand();


        public static RoutedUICommand SelectAllCommand = new RoutedUICommand();
        public static RoutedUICommand SaveCommand = new RoutedUICommand();
        public static RoutedUICommand PrintCommand = new RoutedUICommand();
        public static RoutedUICommand PrintPreviewCommand = new RoutedUICommand();
        public static RoutedUICommand CopyCommand = new RoutedUICommand();
        public static RoutedUICommand CutCommand = new RoutedUICommand();
        public static RoutedUICommand PasteCommand = new RoutedUICommand();

        /// <summary>
        /// Kept apart from DataContext so AlarmAudioFormat and the email dialog still reach the
        /// view model after Dispose has cleared DataContext.
        /// </summary>
        private readonly AlarmHandleViewModel _alarmHandleViewModel;



        public AlarmHandleView(AlarmHandleViewModel viewModel)
        {
            _alarmHandleViewModel = viewModel;
            DataContext = viewModel;
            //声音文件格式选择控件
            AudioFormatView audioFormatView = new AudioFormatView(new AudioFormatViewModel(viewModel));


            // The named elements used below (SoundGroupBox, the tab items, UserDataGridControl)
            // exist only after InitializeComponent, so their content must be assigned after this
            // call.
            InitializeComponent();

            //声音文件格式
            SoundGroupBox.Content = audioFormatView;
            //手机报警
            PhoneAlarmTabItem.Content = new PhoneAlarmView(viewModel);
            //微信报警配置界面
            WechatAlarmTabItem.Content = new WechatAlarmView(viewModel);






            //IFTTT配置
            IFTTTAlarmTabItem.Content = new IFTTTAlarmView(viewModel);

            //弹窗报警
            AlarmWindowTabItem.Content = new WindowAlarmView(viewModel.Applet);


            UserDataGridControl.AlarmHandleViewModel = viewModel;
            // Tells the shared grid control that it is editing email alarm users.
            UserDataGridControl.UserType = Common.UserType.EmailAlarmUser;


            // Both the control's collection and the grid's ItemsSource point at the same
            // viewModel.Customers, so rows added or removed in the grid change the view model's
            // list directly.
            UserDataGridControl.CustomerViewModels = viewModel.Customers;
            UserDataGridControl.UserDatagrid.ItemsSource = viewModel.Customers;

        }

        public AlarmAudioFormat AlarmAudioFormat
        {
            // Reads through to the view model on each call and caches nothing.
            get { return _alarmHandleViewModel.AlarmAudioFormat; }
        }

        private void EmailConfigButton_Click(object sender, RoutedEventArgs e)
        {
            // Each click builds a fresh dialog view model from the Applet. Setting Owner to the
            // main window keeps the dialog in front of it, and ShowDialog blocks until the dialog
            // closes.
            var emailConfigWindow = new EmailConfig(new EmailConfigViewModel(_alarmHandleViewModel.Applet))
            {
                Owner = Application.Current.MainWindow
            };
            emailConfigWindow.ShowDialog();
        }


        public void Dispose()
        {
            DataContext = null;
            UserDataGridControl.DataContext = null;
            // The as cast returns null once Content has been cleared, so a second Dispose skips
            // the disposal.
            AudioFormatView audioFormatView = SoundGroupBox.Content as AudioFormatView;
            if (audioFormatView != null)
            {
                audioFormatView.Dispose();
            }
            SoundGroupBox.Content = null;

        }

        public void Close()
        {
            Dispose();
        }

        /// <summary>
        /// 邮件配置用户列表中增加用户
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddUser_OnClick(object sender, RoutedEventArgs e)
        {
            // Forwards the original sender and event args unchanged to the grid control.
            UserDataGridControl.AddCustomer(sender, e);
        }

        /// <summary>
        /// 邮件配置用户列表中移除用户
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Remove_OnClick(object sender, RoutedEventArgs e)
        {
            UserDataGridControl.DeleteCustomer(sender, e);
        }

        private void UIElement_OnMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Marking the right-button release handled stops it from bubbling on to ancestor
            // elements.
            e.Handled = true;
        }
    }
}
