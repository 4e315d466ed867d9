/*
 * A WPF window for testing a phone alarm device. It builds a port manager from the alarm handle's
 * device settings and runs connection tests and test SMS sends on background tasks. It shows the
 * manager's progress messages in a status box. Both test buttons are disabled when a test starts
 * and are re-enabled only when a message flagged as the end arrives. Closing the window
 * unsubscribes from the manager and disposes it.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using LantaDex.RTDB.Config.AlarmHandle.ViewModel;
using LantaDex.RTDB.Config.Resources;
using SCADA.RTDB.Model.AlarmHandle;

namespace LantaDex.RTDB.Config.AlarmHandle.View.PhoneAlarm
{
    /// <summary>
    ///     PhoneAlarmTest.xaml 的交互逻辑
    /// </summary>
    public partial class PhoneAlarmTest : IDisposable
    {
        private readonly PhoneAlarmHandle _phoneAlarmHandle;
        private readonly AlarmHandleViewModel _alarmHandleViewModel;
        /// <summary>
        /// Created and owned by this window and released in Dispose; all device traffic for both
        /// tests goes through it.
        /// </summary>
        private readonly PhoneDevicePortManager _phoneDevicePortManager;

        public PhoneAlarmTest(PhoneAlarmHandle phoneAlarmHandle, AlarmHandleViewModel alarmHandleViewModel)
        {
            _alarmHandleViewModel = alarmHandleViewModel;
            _phoneAlarmHandle = phoneAlarmHandle;
            InitializeComponent();
            // The manager is built only after InitializeComponent, so the status box and buttons
            // exist before any event can arrive.
            _phoneDevicePortManager = new PhoneDevicePortManager(phoneAlarmHandle.PhoneDevice.AdvancedConfig, phoneAlarmHandle.PhoneDevice.SendOptionConfig);
            _phoneDevicePortManager.PhoneAlarmEvent += _alarmHandleViewModel_PhoneAlarmEvent;
        }

        /// <summary>
        ///     电话报警消息触发事件
        /// </summary>
        private void _alarmHandleViewModel_PhoneAlarmEvent(object sender, EventMes e)
        {
            MyDel del = RenderInfo;
            // The manager's events may be raised on the background task threads, so rendering is
            // queued to the dispatcher asynchronously and controls are touched only on the UI
            // thread.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, del, e);
        }

        private void RenderInfo(EventMes e)
        {
            string myMessage = e.Message;
            // At most one command is replaced per message, the first match in this order;
            // "AT+CGMM\r" does not contain "AT\r", so it falls through to its own branch.
            if (myMessage.Contains("AT\r"))
            {
                myMessage = myMessage.Replace("AT\r", Resource.ConnectDevice);
            }
            else if (myMessage.Contains("AT+CGMM\r"))
            {
                myMessage = myMessage.Replace("AT+CGMM\r", Resource.QueryDeviceModel);
            }
            else if (myMessage.Contains("AT+CGMI\r"))
            {
                myMessage = myMessage.Replace("AT+CGMI\r", Resource.QueryDeviceManufacturerInfo);
            }
            else if (myMessage.Contains("AT+CSCA?\r"))
            {
                myMessage = myMessage.Replace("AT+CSCA?\r", Resource.QueryDeviceMessageCenterNumber);
            }
            // The translated text is written back into the event object before it is appended.
            e.Message = myMessage;
            StatusTextBox.Text += e.Message;
            if (!e.IsEnd) return;
            // If the test ended without producing any text, the end flag's port state picks which
            // fallback message to show.
            if (string.IsNullOrEmpty(StatusTextBox.Text))
            {
                StatusTextBox.Text = e.IsPortOpened ? Resource.PortOpenedCannotReadReturnValue : Resource.CannotOpenPort;
            }
            // Re-enabling happens only on the end message, so a test that never reports an end
            // leaves both buttons disabled.
            ConnecTestButton.IsEnabled = true;
            SendTestButton.IsEnabled = true;
        }

        private delegate void MyDel(EventMes value);


        private void TestConnection_OnClick(object sender, RoutedEventArgs e)
        {
            SendTestButton.IsEnabled = false;
            ConnecTestButton.IsEnabled = false;
            // The status box is cleared so that a later empty check reflects only this run's
            // output.
            StatusTextBox.Text = string.Empty;
            Task.Factory.StartNew(() =>
            {
                _phoneDevicePortManager.TestConnection();
            });
        }

        private void PhoneAlarmTest_OnClosed(object sender, EventArgs e)
        {
            Dispose();
        }

        /// <summary>
        /// Called from the Closed handler; unsubscribing first stops late events from rendering
        /// into a closed window.
        /// </summary>
        public void Dispose()
        {
            //取消注册事件
            _phoneDevicePortManager.PhoneAlarmEvent -= _alarmHandleViewModel_PhoneAlarmEvent;
            _phoneDevicePortManager.Dispose();
        }

        /// <summary>
        /// 发送消息：短信测试
        /// </summary>
        private void SendMesTest_OnClick(object sender, RoutedEventArgs e)
        {
            StatusTextBox.Text = string.Empty;
            if (string.IsNullOrEmpty(PhoneNumberTextBox.Text))
            {
                StatusTextBox.Text = Resource.TargetNumberNull;
            }
            else if (string.IsNullOrEmpty(MessageTextBox.Text))
            {
                StatusTextBox.Text = Resource.SendMessageNull;
            }
            else
            {
                SendTestButton.IsEnabled = false;
                ConnecTestButton.IsEnabled = false;
                // Dashes and spaces are stripped, for example "12-34 5" becomes "12345", and the
                // cleaned number is shown back to the user.
                string targetNum = PhoneNumberTextBox.Text.Trim().Replace("-", "").Replace(" ", "");
                PhoneNumberTextBox.Text = targetNum;
                string sendMes = MessageTextBox.Text.Trim();

                // The locals are captured before the task starts, so the background send never
                // reads the text boxes.
                Task.Factory.StartNew(() => _phoneDevicePortManager.SendMessage(targetNum, sendMes,
                    _phoneAlarmHandle.PhoneDevice.MessageCenter));
            }
        }
    }
}
