/*
 * Window shown while the client reconnects: it starts the shared ReConnectHelper, binds to it,
 * and, when a reconnect duration is configured, advances a progress bar once a second from a
 * BackgroundWorker. With the system-menu Close item removed, its two buttons raise Project's
 * Closed event with false or true.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using LantaDex.HMI.ClientService.Loggers;
using LantaDex.HMI.ClientService.Model;
using LantaDex.HMI.ClientService.Service;

namespace LantaDex.HMI.ClientService.Login
{
    /// <summary>
    /// ReConnectWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ReConnectWindow : Window
    {
        /// <summary>
        /// Win32 command and flag used with RemoveMenu to take the Close item off this window's
        /// system menu.
        /// </summary>
        private const uint SC_CLOSE = 0x0000F060;
        private const uint MF_BYCOMMAND = 0x00000000;

        [DllImport("USER32.DLL", EntryPoint = "GetSystemMenu", CharSet = CharSet.Unicode)]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, uint bRevert);

        [DllImport("USER32.DLL ", EntryPoint = "RemoveMenu", CharSet = CharSet.Unicode)]
        private static extern uint RemoveMenu(IntPtr hMenu, uint nPosition, uint wFlags);

        public ReConnectWindow()
        {
            // Copies the application's cultures to this window's dispatcher thread before
            // InitializeComponent loads the XAML.
            Dispatcher.Thread.CurrentCulture = Application.Current.Dispatcher.Thread.CurrentCulture;
            Dispatcher.Thread.CurrentUICulture = Application.Current.Dispatcher.Thread.CurrentUICulture;
            InitializeComponent();
            this.DataContext = ReConnectHelper.GetInstance(); 
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            //铁律：中断重连逻辑，退出登录过程时，不允许退出程序
            Close();
            Project.GetInstance().FireClosed(false);
        }
        BackgroundWorker _bw;
        private void ReConnectWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            ReConnectHelper.GetInstance().StartReconnect();
            // Needs the native window handle, which exists by the Loaded event; removing this item
            // also disables the title-bar close button.
            uint r = RemoveMenu(GetSystemMenu(new WindowInteropHelper(this).Handle, 0), SC_CLOSE, MF_BYCOMMAND);
            ProjectInfo projectInfo = Project.GetInstance().ProjectConfigInfo.Project;
            var info_t = ReConnectHelper.GetInstance().GetStartAndStopConnTime();
            if (projectInfo.HmiReconnectDuration > 0)
            {
                // Range is the helper's stop minus start time in seconds, so 30 s gives a maximum
                // of 30 and values 0 to 29, one per second.
                _progressBar.Maximum = (info_t.Item2 - info_t.Item1).TotalSeconds;
                _bw=new BackgroundWorker();
                //不可中断
                _bw.DoWork += bw_DoWork;
                _bw.ProgressChanged += bw_ProgressChanged;
                _bw.WorkerReportsProgress = true;
                _bw.RunWorkerAsync(_progressBar.Maximum);
            }
            
        }

        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            _progressBar.Value = e.ProgressPercentage;

        }

        /// <summary>
        /// Runs off the UI thread; the _bw check covers a window closed mid-run, after which the
        /// loop keeps sleeping up to maxValue without reporting.
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            var maxValue = (double)e.Argument;
            for (int i = 0; i < maxValue; i++)
            {
                if (_bw != null)
                {
                    _bw.ReportProgress(i);

                }
                Thread.Sleep(1000);
            }
        }
        
        private void ReConnectWindow_OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
         
            if (_bw != null)
            {
                _bw.DoWork -= this.bw_DoWork;
                _bw.ProgressChanged -= this.bw_ProgressChanged;
                _bw.Dispose();
                 _bw = null; 

            }
            // Drops the binding to the helper instance.
            this.DataContext = null;
            
        }

        private void Btn_close_OnClick(object sender, RoutedEventArgs e)
        {
            // Unlike the other button, this one does not call Close itself.
            Project.GetInstance().FireClosed(true);
        }
    }
}
