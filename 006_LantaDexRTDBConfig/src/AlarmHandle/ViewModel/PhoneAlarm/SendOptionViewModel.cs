/*
 * Lets the user edit the send options of the phone alarm device. The constructor finds the shared
 * SendOption object through the applet's phone alarm handle and device, and Init copies each value
 * into a bindable property. Edits stay in the view model until Save writes all seven values back
 * onto that same config object. Nothing is persisted here, and Save has to be called for an edit
 * to reach the config.
 */
using SCADA.RTDB.Model.AlarmHandle;
using Delta.Windows.ControlCommon;

namespace LantaDex.RTDB.Config.AlarmHandle.ViewModel.PhoneAlarm
{
    public class SendOptionViewModel : NotificationObject
    {
        /// <summary>
        /// These initial values are always replaced by Init during construction, so the config's
        /// values are what the UI shows.
        /// </summary>
        private bool _isGrouping = false;/*分批發送*/
        private int _sleepTime = 50;/*發送間隔*/
        private int _sendDataLength = 10;/*每批數量*/
        private int _maxRetryCount = 1;/*重試次數*/
        private bool _combiningMessage = true;/*合併訊息*/
        private SendMode _messageSendMode = SendMode.BinaryMode;/*訊息傳輸模式*/
        /// <summary>
        /// Waiting limit copied to and from SendOption.MaxWaitTime; this class does not use it in
        /// any other way.
        /// </summary>
        private int _maxWaitTime = 14;


        private readonly AlarmHandleApplet _alarmHandleApplet;
        /// <summary>
        /// A shared reference, not a copy, so Save changes the object the applet holds.
        /// </summary>
        private readonly SendOption _sendOptionConfig;

        public bool IsGrouping
        {
            get
            {
                return _isGrouping;
            }
            // Every setter here notifies on each assignment, even when the value is unchanged, and
            // none checks ranges.
            set
            {
                _isGrouping = value;
                RaisePropertyChanged(() => IsGrouping);
            }
        }
        public int SleepTime
        {
            get
            {
                return _sleepTime;
            }
            set
            {
                _sleepTime = value;
                RaisePropertyChanged(() => SleepTime);
            }
        }

        public int SendDataLength
        {
            get
            {
                return _sendDataLength;
            }
            set
            {
                _sendDataLength = value;
                RaisePropertyChanged(() => SendDataLength);
            }
        }

        public int MaxRetryCount
        {
            get
            {
                return _maxRetryCount;
            }
            set
            {
                _maxRetryCount = value;
                RaisePropertyChanged(() => MaxRetryCount);
            }
        }

        public bool CombiningMessage
        {
            get
            {
                return _combiningMessage;
            }
            set
            {
                _combiningMessage = value;
                RaisePropertyChanged(() => CombiningMessage);
            }
        }

        public SendMode MessageSendMode
        {
            get
            {
                return _messageSendMode;
            }
            set
            {
                _messageSendMode = value;
                RaisePropertyChanged(() => MessageSendMode);
            }
        }

        public int MaxWaitTime
        {
            get
            {
                return _maxWaitTime;
            }
            set
            {
                _maxWaitTime = value;
                RaisePropertyChanged(() => MaxWaitTime);
            }
        }

        public SendOptionViewModel(AlarmHandleApplet alarmHandleApplet)
        {
            _alarmHandleApplet = alarmHandleApplet;
            // The applet, its AlarmHandleGroup, PhoneAlarmHandle and PhoneDevice must all be
            // non-null at construction, or this line throws.
            _sendOptionConfig = (_alarmHandleApplet.AlarmHandleGroup.PhoneAlarmHandle).PhoneDevice.SendOptionConfig;
            Init();
        }

        private void Init()
        {
            // Goes through the property setters, so each copied value raises its own change
            // notification.
            IsGrouping = _sendOptionConfig.IsGrouping;
            SleepTime = _sendOptionConfig.SleepTime;
            SendDataLength = _sendOptionConfig.SendDataLength;
            MaxRetryCount = _sendOptionConfig.MaxRetryCount;
            CombiningMessage = _sendOptionConfig.CombiningMessage;
            MessageSendMode = _sendOptionConfig.MessageSendMode;
            MaxWaitTime = _sendOptionConfig.MaxWaitTime;
        }

        public void Save()
        {
            // The exact reverse of Init: each property is written back unchanged onto the shared
            // config object.
            _sendOptionConfig.IsGrouping = IsGrouping;
            _sendOptionConfig.SleepTime = SleepTime;
            _sendOptionConfig.SendDataLength = SendDataLength;
            _sendOptionConfig.MaxRetryCount = MaxRetryCount;
            _sendOptionConfig.CombiningMessage = CombiningMessage;
            _sendOptionConfig.MessageSendMode = MessageSendMode;
            _sendOptionConfig.MaxWaitTime = MaxWaitTime;
        }
    }
}
