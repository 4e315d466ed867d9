/*
 * Runs the login dialog that connects to a server by IP address or machine name, port and
 * password. At construction, saved entries are read from serviceRecord.xml into recordList and
 * offered in the ServiceIp list. After each successful login that passes validation, the list is
 * rewritten with the password protected for the current Windows user. A login click validates the
 * inputs and hands them to a BackgroundWorker: DoWork calls LoginManager.Login, progress steps
 * update the label, and completion either saves the entry and closes with a true result or shows
 * the error panel. The one-click path instead calls ScadaServerHelper.OneClickLogin on the UI
 * thread, and both paths can write or delete autologin.xml.
 */
using LantaDex.HMI.ClientService.Common;
using LantaDex.HMI.ClientService.Helper;
using LantaDex.HMI.ClientService.Loggers;
using LantaDex.HMI.ClientService.Resources;
using LantaDex.HMI.ClientService.Service;
using DIAView.Common;
using DIAView.Common.BusyWindow.Enum;
using DIAView.Common.Helpers;
using DIAView.Common.Log;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml.Serialization;

namespace LantaDex.HMI.ClientService.Login
{
    /// <summary>
    /// LoginWindow.xaml 的交互逻辑
    /// </summary>
    public partial class LoginWindow : Window
    {

        /// <summary>
        /// One saved server entry, written as attributes of one XML element in serviceRecord.xml;
        /// password holds the protected base64 text from ProtectPassword, not what was typed.
        /// </summary>
        public class ServiceRecord
        {
            /// <summary>
            /// 远程登录ip
            /// </summary>
            [XmlAttribute("ip")]
            public string ip { get; set; }
            /// <summary>
            /// 远程登录端口
            /// </summary>
            [XmlAttribute("port")]
            public string port { get; set; }
            /// <summary>
            /// 登录密码
            /// </summary>
            [XmlAttribute("password")]
            public string password { get; set; }
            /// <summary>
            /// 是否记住密码
            /// </summary>
            [XmlAttribute("ischecked")]
            public bool ischecked { get; set; }

        }
        /// <summary>
        /// Content of autologin.xml. XmlSerializer leaves out an attribute whose value equals its
        /// DefaultValue, so a one-click config carries only isoneclick, and a normal auto-login
        /// config carries ip, port and password without isoneclick.
        /// </summary>
        public class AutoLoginConfig
        {
            /// <summary>
            /// ip
            /// </summary>
            [XmlAttribute("ip"),DefaultValue((string)null)]
            public string ip { get; set; }
            /// <summary>
            /// port
            /// </summary>
            [XmlAttribute("port"),DefaultValue((string)null)]
            public string port { get; set; }
            /// <summary>
            /// 密码
            /// </summary>
            [XmlAttribute("password"), DefaultValue((string)null)]
            public string password { get; set; }
            /// <summary>
            /// 是否一键登录
            /// </summary>
            [XmlAttribute("isoneclick"), DefaultValue(false)]
            public bool isoneclick { get; set; }
        }
        /// <summary>
        /// Proxy settings passed unchanged to every login attempt through AsyncClass.
        /// </summary>
        public WebProxyInfo _proxyInfo = new WebProxyInfo();

        /// <summary>
        /// Saved entries in file order. ServiceIp items are added in the same order, so a combo
        /// index addresses the matching record. A successful login appends its entry at the end, so
        /// the last record is the most recent one.
        /// </summary>
        private List<ServiceRecord> recordList = new List<ServiceRecord>();
        /// <summary>
        /// Both paths sit in the application's base directory; CancelAutoLogin builds the same
        /// autologin.xml path again.
        /// </summary>
        public readonly string _documentPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "serviceRecord.xml");
        public readonly string _autoLoginFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "autologin.xml");
        #region 正则表达式
        private string ipReg = @"^(\d{1,2}|1\d\d|2[0-4]\d|25[0-5])\.(\d{1,2}|1\d\d|2[0-4]\d|25[0-5])\.(\d{1,2}|1\d\d|2[0-4]\d|25[0-5])\.(\d{1,2}|1\d\d|2[0-4]\d|25[0-5])$";
        /// <summary>
        /// Accepts four or more ASCII letters or digits, such as "localhost"; "PC1" is too short,
        /// and names with '-' or '.' fail.
        /// </summary>
        private string machineReg = @"^[A-Za-z0-9]{4,}$";
        /// <summary>
        /// Digits only and not all zeros, or the empty string: "9002" and "" match, while "0" and
        /// "90a" do not.
        /// </summary>
        private string portReg = @"(^[0-9]*[1-9][0-9]*$)|(^$)";
        #endregion



        /// <summary>
        /// 构造函数
        /// </summary>
        public LoginWindow()
        {
            InitializeComponent();
            // Cleared before UserInfoRead fills the list, so the items line up one to one with
            // recordList.
            this.ServiceIp.Items.Clear();
            UserInfoRead(_documentPath);
            // Looked up by key in the window resources; btnLogin_Click starts it, and DoWork
            // reports progress through this same instance.
            _backgroundWorker = this.FindResource("backgroundWorker") as System.ComponentModel.BackgroundWorker;
            LoginError.IsEnabled = false;
            // Without the server file, the one-click path cannot run; oneclickLogin_Click still
            // checks the file again itself.
            if (!ScadaServerHelper.IsServerFileExist())
            {
                OneClickLoginBtn.IsEnabled = false;
            }
        }
        #region 读取本地登录服务记录
        /// <summary>
        /// Loads the saved records, drops invalid ones, lists their IPs, and fills the fields from
        /// the last record. A missing file or any exception, such as a malformed file, leads to
        /// DefaultSetting.
        /// </summary>
        private void UserInfoRead(string path)
        {
            try
            {
                if (!File.Exists(path))
                {
                    DefaultSetting();
                }
                else
                {
                    // UTF-16 to match the encoding that UserInfoWrite uses.
                    using (StreamReader sr = new StreamReader(path, Encoding.Unicode))
                    {
                        XmlSerializer xmlserializer = new XmlSerializer(typeof(List<ServiceRecord>));
                        recordList = xmlserializer.Deserialize(sr) as List<ServiceRecord>;
                        for (int i = 0; i < recordList.Count; i++)
                        {
                            // A record is kept if its ip matches either the IP or the machine
                            // pattern and its port matches portReg. A null ip or port makes
                            // Regex.IsMatch throw, which ends in the catch.
                            if (!(Regex.IsMatch(recordList[i].ip, ipReg) || Regex.IsMatch(recordList[i].ip, machineReg)) || !Regex.IsMatch(recordList[i].port, portReg))
                            {
                                recordList.RemoveAt(i);
                                // After RemoveAt, the next record shifts into index i, so stepping
                                // back keeps it from being skipped.
                                i--;
                            }
                        }
                        foreach (ServiceRecord record in recordList)
                        {
                            ServiceIp.Items.Add(record.ip);
                        }
                        // If every record was removed, Last() throws on the empty list, and the
                        // catch applies the defaults.
                        ServiceIp.Text = recordList.Last().ip;
                        ServicePort.Text = recordList.Last().port;
                        PassWord.Password = UnprotectPassword(recordList.Last().password);
                        chkPassword.IsChecked = recordList.Last().ischecked;
                        sr.Close();

                    }
                }
            }
            catch (Exception ex)
            {
                // Fields may already be partly filled from the file, and the defaults overwrite
                // them.
                DefaultSetting();
                ProxyLogger.Error(ex);
            }
        }
        #endregion
        #region 写入配置文件到本地
        private void UserInfoWrite(string path)
        {
            try
            {
                // FileMode.Create truncates an existing file, so the whole recordList replaces the
                // previous contents. Write errors are only logged.
                using (FileStream fileStream = new FileStream(path, FileMode.Create))
                {
                    using (StreamWriter sw = new StreamWriter(fileStream, Encoding.Unicode))
                    {
                        XmlSerializer xmlserializer = new XmlSerializer(typeof(List<ServiceRecord>));
                        xmlserializer.Serialize(sw, recordList);
                        sw.Flush();
                        sw.Close();
                    }
                    fileStream.Close();
                }
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
            }
        }
        #endregion
        #region 写入配置文件到本地
        /// <summary>
        /// Replaces autologin.xml with the given config, in the same UTF-16 XML form as the service
        /// records.
        /// </summary>
        private void AutoLoginWriteInFile(AutoLoginConfig config)
        {
            try
            {
                using (FileStream fileStream = new FileStream(_autoLoginFilePath, FileMode.Create))
                {
                    using (StreamWriter sw = new StreamWriter(fileStream, Encoding.Unicode))
                    {
                        XmlSerializer xmlserializer = new XmlSerializer(typeof(AutoLoginConfig));
                        xmlserializer.Serialize(sw, config);
                        sw.Flush();
                        sw.Close();
                    }
                    fileStream.Close();
                }
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
            }
        }
        #endregion
        #region 保存的密码
        /// <summary>
        /// The password as saved to serviceRecord.xml: protected for the current Windows user, in
        /// base64.
        /// </summary>
        private static string ProtectPassword(string password)
        {
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null, DataProtectionScope.CurrentUser));
        }

        /// <summary>
        /// The password saved by ProtectPassword; empty for one that does not unprotect, such as one
        /// saved before as plain text, so the user types it again.
        /// </summary>
        private static string UnprotectPassword(string saved)
        {
            try
            {
                // Text that is not base64 fails in FromBase64String, and data protected by another
                // Windows user or machine fails in Unprotect. Both land in the catch below.
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(saved), null, DataProtectionScope.CurrentUser));
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
        #endregion
        /// <summary>
        /// 默认设置
        /// </summary>
        private void DefaultSetting()
        {
            // Used when no saved record can be shown.
            ServiceIp.Text = "localhost";
            ServicePort.Text = "9002";
            PassWord.Password = "admin";
            chkPassword.IsChecked = false;
        }
        /// <summary>
        /// 登录按钮事件响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLogin_Click(object sender, RoutedEventArgs e)
        {
            // Snapshots the inputs into properties; the completion handler later validates and
            // saves these values rather than the live controls.
            IP = ServiceIp.Text;
            Port = ServicePort.Text;
            UserPassword = PassWord.Password;
            IsChecked = chkPassword.IsChecked.GetValueOrDefault();

            // The IP field must match the dotted-address pattern or the machine-name pattern,
            // otherwise login stops here.
            if (!Regex.IsMatch(IP, ipReg) && !Regex.IsMatch(IP, machineReg))
            {
                MessageBox.Show(Resource.ErrorServerIP);
                ServiceIp.Focus();
                return;
            }
            string ip = IP;
            // The port check below is skipped when the address is judged local, so a local login
            // can proceed with any port text.
            ClientHelper.IsLocalServer = ClientHelper.IsLocalIp(ref ip);
            if (!ClientHelper.IsLocalServer && !Regex.IsMatch(Port, portReg))
            {
                MessageBox.Show(Resource.ErrorServerPort);
                ServicePort.Focus();
                return;
            }
            // Disables the login button while the worker runs, so RunWorkerAsync is not called
            // again on a busy worker.
            LoginError.IsEnabled = false;
            LoginBtn.IsEnabled = false;
            LogGrid.Visibility = Visibility.Collapsed;

            sp1.Visibility = Visibility.Visible;
            ProgressBar1.Value = 0;
            // The worker gets its own snapshot object, which DoWork fills with the outcome and
            // returns through e.Result.
            AsyncClass async = new AsyncClass() { Ip = IP, Port = Port, Password = UserPassword, ProxyInfo = _proxyInfo };
            Logger.Trace("### Start Login Time:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
            _backgroundWorker.RunWorkerAsync(async);
        }


        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            LoginError.IsEnabled = false;
            ProgressBar1.Value = 0;
            Label1.Text = "";
        }

        /// <summary>
        /// Writes or removes the one-click auto-login file first, then hides this window behind a
        /// busy indicator while OneClickLogin runs synchronously on the UI thread.
        /// </summary>
        private void oneclickLogin_Click(object sender, RoutedEventArgs e)
        {
            if (ScadaServerHelper.IsServerFileExist())
            {
                if (autoLogin.IsChecked==true)
                {
                    AutoLoginWriteInFile(new AutoLoginConfig(){isoneclick=true});
                }
                else
                {
                    CancelAutoLogin();
                }
                this.Hide();
                BusyLoading busyLoading = new DIAView.Common.Helpers.BusyLoading();
                var closeAct = busyLoading.OpenBusyIndicator(new System.Resources.ResourceManager(typeof(Core.Resources.Resource)).GetString("StartRunning"), null, AnimationTypes.DiaView, null);
                // On success, isSuccess is set before Close so that OnClosing reports a true
                // DialogResult; on failure the window is shown again.
                if (ScadaServerHelper.OneClickLogin())
                {
                    isSuccess = true;
                    this.Close();
                }
                else
                {//!-登录失败回到登陆界面
                    this.Show();
                }
                // The indicator stays up for two more seconds before its close action runs, in
                // both the success and failure cases.
                Thread.Sleep(2000);
                closeAct();
            }

        }

        /// <summary>
        /// 取消自动登录
        /// </summary>
        void CancelAutoLogin()
        {
            // Deleting only when the file exists avoids an exception when no auto-login was saved.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "autologin.xml");
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {

            // Every close, including one from the window's close button, reports whether a login
            // succeeded.
            DialogResult = isSuccess;

        }
        private void ServiceIp_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A negative index means nothing is selected, so the IP text is cleared and no record
            // is loaded.
            if (ServiceIp.SelectedIndex < 0)
            {
                ServiceIp.Text = ""; return;
            }
            // The fields are filled only when the current text equals some saved ip; the values
            // are then taken from recordList at the selected index.
            for (int i = 0; i < recordList.Count; i++)
            {
                if (ServiceIp.Text == recordList[i].ip)
                {
                    ServiceIp.Text = recordList[ServiceIp.SelectedIndex].ip;
                    ServicePort.Text = recordList[ServiceIp.SelectedIndex].port;
                    PassWord.Password = UnprotectPassword(recordList[ServiceIp.SelectedIndex].password);
                    chkPassword.IsChecked = recordList[ServiceIp.SelectedIndex].ischecked;
                }
            }
        }

        public string IP
        {
            get;
            set;
        }
        public string Port { get; set; }
        public string UserPassword { get; set; }
        public string UserName { get; set; }
        public bool IsChecked { get; set; }
        public bool IsEnable { get; set; }
        /// <summary>
        /// Holds the last failure text that Hyperlink_Click displays.
        /// </summary>
        private string ErrorMessage;

        /// <summary>
        /// 新建一个backgroundworker进行异步操作
        /// </summary>
        private System.ComponentModel.BackgroundWorker _backgroundWorker;
        /// <summary>
        /// Set by either login path and read by OnClosing.
        /// </summary>
        private bool isSuccess = false;
        /// <summary>
        /// Runs on the worker thread. A new LoginManager is created for each attempt and is given
        /// the worker so it can report progress steps. An exception here reaches RunWorkerCompleted
        /// as e.Error.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            LoginManager _loginManager = new LoginManager();
            string message = string.Empty;
            //完成异步操作
            AsyncClass arg = (AsyncClass)e.Argument;
            arg.LoginIsSucess = _loginManager.Login(arg.Ip, arg.Port, arg.Password, out message, _backgroundWorker, arg.ProxyInfo);
            //登录的错误信息
            arg.LoginErrorMessage = message;
            e.Result = arg;
        }

        private void backgroundWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            ProgressBar1.Value = e.ProgressPercentage;
            // Steps 0 to 4 each have their own label text; any other percentage moves the bar but
            // leaves the label unchanged.
            switch (e.ProgressPercentage)
            {
                case 0:
                    {
                        Label1.Text = Resource.LoginWin_LoginToolTip;
                        break;
                    }
                case 1:
                    {
                        Label1.Text = Resource.LoginWin_LoginToolTip1;
                        break;
                    }
                case 2:
                    {
                        Label1.Text = Resource.LoginWin_LoginToolTip2;
                        break;
                    }
                case 3:
                    {
                        Label1.Text = Resource.LoginWin_LoginToolTip3;
                        break;
                    }
                case 4:
                    {
                        Label1.Text = Resource.LoginWin_LoginToolTip4;
                        break;
                    }
            }
        }
        /// <summary>
        /// Stores the message for the error link and switches from the progress panel back to the
        /// login panel with the login button enabled.
        /// </summary>
        private void LoginWindowHandleString(string message)
        {
            ErrorMessage = message;
            this.LogGrid.Visibility = Visibility.Visible;
            this.LoginBtn.IsEnabled = true;
            this.sp1.Visibility = Visibility.Collapsed;
            this.LoginError.IsEnabled = true;
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // e.Error is set only when DoWork threw; Login returning false is handled in the else
            // branch below.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "Error", MessageBoxButton.YesNo, MessageBoxImage.Hand);
                LoginWindowHandleString(e.Error.Message);
            }
            else
            {
                AsyncClass arg = (AsyncClass)e.Result;
                isSuccess = arg.LoginIsSucess;
                if (isSuccess)
                {
                    ProgressBar1.Value = 100;
                    // Inputs are checked again because a local login skipped the port check. A
                    // local login with port "abc" still succeeds here, but neither autologin.xml
                    // nor serviceRecord.xml is touched.
                    if (Regex.IsMatch(IP, ipReg) || Regex.IsMatch(IP, machineReg))
                    {
                        if (Regex.IsMatch(Port, portReg))
                        {
                            // A null (indeterminate) checkbox counts as unchecked and removes any
                            // saved auto-login.
                            if (autoLogin.IsChecked.HasValue)
                            {
                                if (autoLogin.IsChecked.Value)
                                {
                                    AutoLoginWriteInFile(new AutoLoginConfig() { ip = IP, isoneclick = false, password = UserPassword, port = Port });
                                }
                                else
                                {
                                    CancelAutoLogin();
                                }
                            }
                            else
                            {
                                CancelAutoLogin();
                            }
                            // Without "remember password", the record stores the protected form of
                            // an empty string, which UnprotectPassword later turns back into an
                            // empty field.
                            if (!IsChecked)
                            {
                                UserPassword = "";
                            }
                            // An older record with the same ip is removed before the new one is
                            // appended, so the entry moves to the end and becomes the one shown at
                            // the next start.
                            if (ServiceIp.Items.Contains(IP))
                            {
                                for (int i = 0; i < recordList.Count; i++)
                                {
                                    if (recordList[i].ip == IP)
                                    {
                                        recordList.RemoveAt(i);
                                    }
                                }
                            }
                            recordList.Add(new ServiceRecord() { ip = IP, ischecked = IsChecked, password = ProtectPassword(UserPassword), port = Port });
                            UserInfoWrite(_documentPath);
                        }
                    }
                     
                    // Closes the dialog with a true result whenever the login succeeded, whether
                    // or not the entry was saved.
                    DialogResult = true;
                }
                else
                {                  
                    // The message from Login is kept for the error link and the login panel is
                    // shown again.
                    LoginWindowHandleString(arg.LoginErrorMessage);
                    
                }
            }

        }
        /// <summary>
        /// 异步中间属性类
        /// </summary>
        public class AsyncClass
        {

            /// <summary>
            /// IP地址
            /// </summary>
            public string Ip { get; set; }

            /// <summary>
            /// 端口号
            /// </summary>
            public string Port { get; set; }

            /// <summary>
            /// 密码
            /// </summary>
            public string Password { get; set; }

            /// <summary>
            /// 代理
            /// </summary>
            public WebProxyInfo ProxyInfo { get; set; }

            /// <summary>
            /// 是否登录成功
            /// </summary>
            public bool LoginIsSucess { get; set; }
            /// <summary>
            /// 返回错误的信息
            /// </summary>
            public string LoginErrorMessage { get; set; }

        }

        /// <summary>
        /// Shows the message stored by LoginWindowHandleString; before any failure it is null.
        /// </summary>
        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show(this.ErrorMessage, Resource.LoginError, MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }
    }
}
