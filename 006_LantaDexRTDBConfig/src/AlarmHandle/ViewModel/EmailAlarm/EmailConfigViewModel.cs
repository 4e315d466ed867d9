/*
 * Edits the email alarm adapter's settings on a detached copy and commits them on save. The
 * constructor takes the live EmailConfig and the email handler from the applet and clones the
 * config. The bound properties change only the clone, and TestMail sends with the clone's values,
 * so unsaved input can be tried. Save copies each field back onto the live config and then asks
 * the applet to save. If the view model is dropped without Save, the live config stays as it was.
 */
using System;
using System.Windows;
using LantaDex.RTDB.Config.Resources;
using Delta.Windows.ControlCommon;
using DIAView.Common.Helpers;
using SCADA.RTDB.Model.AlarmHandle;

namespace LantaDex.RTDB.Config.AlarmHandle.ViewModel.EmailAlarm
{
    //email 适配器配置模型
    public class EmailConfigViewModel : NotificationObject
    {
        private readonly AlarmHandleApplet _applet;

        private EmailConfig _config;

        private readonly EmailConfig _sourceConfig;

        private readonly EmailAlarmHandle _emailAlarmHandle;

        public EmailConfigViewModel(AlarmHandleApplet applet)
        {
            _applet = applet;
            // This must be assigned before CloneEmailConfig runs, because the clone reads its
            // values from here.
            _sourceConfig = applet.AlarmHandleGroup.EmailAlarmHandle.EmailConfig;
            _emailAlarmHandle = applet.AlarmHandleGroup.EmailAlarmHandle;
            CloneEmailConfig();
        }

        /// <summary>
        /// 克隆配置内容
        /// </summary>
        private void CloneEmailConfig()
        {
            // Copies the six fields that the properties and Save handle; any other EmailConfig
            // field keeps its default in the clone and is never written back.
            _config = new EmailConfig
            {
                LogonUserName = _sourceConfig.LogonUserName,
                Password = _sourceConfig.Password,
                Port = _sourceConfig.Port,
                ServerAddress = _sourceConfig.ServerAddress,
                SendInterval = _sourceConfig.SendInterval,
                IsSSLConect = _sourceConfig.IsSSLConect
            };
        }

        public void TestMail(string str = "")
        {
            // An empty argument, which is also the default, is replaced with the localized test
            // message.
            if (str == "")
                str = Resource.TestEmailPleaeNotReply;
            // Sends the test to the handler's own server address, so sender and recipient are the
            // same.
            var rtn = SendMail(_emailAlarmHandle.ServerEmailAddress, str);
            MessageBox.Show(rtn ? Resource.SendSuccess : Resource.SendFaildPleaseCheck, Resource.EmailTest,
                MessageBoxButton.OK);
        }

        /// <summary>
        /// 发送邮件
        /// </summary>
        /// <returns></returns>
        private bool SendMail(string toEmails, string emailText)
        {
            var sendMail = new SendMail
            {
                FromAddress = _emailAlarmHandle.ServerEmailAddress,//服务器地址
                MailPort = _config.Port,
                MailhostUsername = _config.LogonUserName,
                MailhostPassword = _config.Password,
                UseSSL = _config.IsSSLConect,
                MailHost = _config.ServerAddress,
            };
            try
            {
                // Any exception from sending, such as a connection, credential or address error,
                // is caught and reported as false, and the error detail is not kept.
                sendMail.SendMessage(_emailAlarmHandle.ServerEmailAddress, toEmails, "", Resource.AlarmHandle, emailText, "");
                return true;

            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// do save operation
        /// </summary>
        public void Save()
        {
            _sourceConfig.LogonUserName = _config.LogonUserName;
            _sourceConfig.Password = _config.Password;
            _sourceConfig.Port = _config.Port;
            _sourceConfig.ServerAddress = _config.ServerAddress;
            _sourceConfig.SendInterval = _config.SendInterval;
            _sourceConfig.IsSSLConect = _config.IsSSLConect;
            // The live config is updated field by field before OnSave, so the applet sees the new
            // values when it saves.
            _applet.OnSave();
        }

        public string UserName
        {
            get { return _config.LogonUserName; }
            set
            {
                _config.LogonUserName = value;
                RaisePropertyChanged(nameof(UserName));
            }
        }

        public string Password
        {
            get { return _config.Password; }
            set
            {
                _config.Password = value;
                RaisePropertyChanged(nameof(Password));
            }
        }

        public int Port
        {
            get { return _config.Port; }
            set
            {
                // A value outside 0 to 65534 is dropped without raising a change; for example,
                // entering 70000 leaves the previous port in place.
                if (value >= 0 && value < 65535)
                {
                    _config.Port = value;
                    RaisePropertyChanged(nameof(Port));
                }
            }
        }

        public string Host
        {
            get { return _config.ServerAddress; }
            set
            {
                _config.ServerAddress = value;
                RaisePropertyChanged(nameof(Host));
            }
        }

        public int Interval
        {
            get { return _config.SendInterval; }
            set
            {
                _config.SendInterval = value;
                RaisePropertyChanged(nameof(Interval));
            }
        }

        public bool Ssl
        {
            get { return _config.IsSSLConect; }
            set
            {
                _config.IsSSLConect = value;
                RaisePropertyChanged(nameof(Ssl));
            }
        }
    }
}
