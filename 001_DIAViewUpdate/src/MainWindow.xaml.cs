/*
 * Progress window that runs the patch install. On load it hands Update to a worker thread, which
 * asks the user to close applications holding DIAView files, backs up the files named in the
 * embedded patch zip, extracts the patch over the install folder and records the new version. The
 * worker reports through UpdateState, which posts to the UI thread, and a timer moves the bar
 * toward the posted target one step at a time. The lock, the cancellation token and the
 * isProcess/isSuccess flags are shared with the Cancel button, the close confirmation and the
 * finish handlers.
 */
using DIAViewUpdate.Component;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace DIAViewUpdate
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window, System.ComponentModel.INotifyPropertyChanged
    {
        private readonly DispatcherTimer timer;
        private CancellationTokenSource source;
        /// <summary>
        /// Held around progress reports, the version write, the whole of Cancel and the
        /// close-confirmation box, so these steps take turns across threads.
        /// </summary>
        private object lockObject = new object();
        /// <summary>
        /// Set by every finish path; once true, Cancel skips the rollback and Window_Closing no
        /// longer asks for confirmation.
        /// </summary>
        bool isSuccess = false;
        /// <summary>
        /// True while Update is running; together with isSuccess it decides whether closing the
        /// window needs confirmation.
        /// </summary>
        bool isProcess = false;
        /// <summary>
        /// Target written by UpdateState. It raises no change notification; the bar follows
        /// CurrentProcessValue, which Timer_Tick moves toward this target.
        /// </summary>
        public double ProcessValue { get; set; }
        private double currentProccessValue = 0;

        public double CurrentProcessValue
        {
            get { return currentProccessValue; }
            set
            {
                currentProccessValue = value;
                NotifyPropertyChanged();
            }
        }
        private string statusContent = string.Empty;
        /// <summary>
        /// 控制底部状态字符
        /// </summary>
        public string StatusContent
        {
            get { return statusContent; }
            set { statusContent = value; NotifyPropertyChanged(); }
        }

        public MainWindow()
        {
            InitializeComponent();
            this.DataContext = this;
            source = new CancellationTokenSource();

            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromSeconds(0.01);
            timer.Tick += Timer_Tick;
            timer.Start();
 

        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // Raises the shown value by 1 per tick until it reaches the target and never lowers
            // it. For example, a target of 50 from 15 takes 35 ticks, and a later target of 15
            // after 31 leaves the bar at 31. The timer stops for good at 100.
            if (CurrentProcessValue<ProcessValue)
                CurrentProcessValue+=1;

            if (CurrentProcessValue >= 100)
            {
                timer.Stop();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Update blocks on message boxes, sleeps and file copying, so it runs on a worker
            // thread and touches the UI only through the dispatcher.
            Task.Run(() =>
            {
                Update();
            });
        }

        public void Update()
        {
            isProcess = true;
            UpdateState(1, "Initialize");
            UpdateState(10, "Search DIAView info");

            // 搜索DIAView
            DIAViewInfo view = InstallerHelper.SearchDIAView();
            bool flag = true;
            int process = 5;
          
            UpdateState(11 + process, "Check DIAView App");

            Component.MessageBoxManager.Register();
            //
            // 检查应用程序是否已经打开,检查当前应用是否打开,打开的话返回应用名字，否则返回null
            // 如果打开则弹出对话框告知用户关闭相关应用程序然后重新安装
            //
            while (flag)
            {
                // The step grows by 5 per pass and is capped at 20, so the "Close DIAView App"
                // status targets 21, 26, then 31 on every later pass.
                process += 5;
                if (process >= 20)
                {
                    process = 20;
                }
                // Repeats until CheckSoftware returns an empty list. OK kills the listed
                // applications and checks again; Cancel ends the run through FinisedByAppCheck on
                // the UI thread and returns.
                List<String> list = InstallerHelper.CheckSoftware();
                if (list.Count > 0)
                {
                    string appName = list.Aggregate((a, b) => "," + a + "," + b).Trim(',');
                    appName = string.Format("The following applications are currently accessing files that need to be updated by this setup. You can choose to terminate these applications and proceed with the setup by clicking OK, or exit by clicking Cancel.[{0}]",appName, MessageBoxButton.OK, MessageBoxImage.Warning);
                    var result = MessageBox.Show(appName, "DIAView 4.1.1 Update", MessageBoxButton.OKCancel);
                    if (result == MessageBoxResult.OK)
                    {
                        UpdateState(11 + process, "Close DIAView App");
                        InstallerHelper.Kill(list);
                    }
                    else
                    {
                        Dispatcher.Invoke(DispatcherPriority.Send, new Action(
                            () =>
                            {
                                FinisedByAppCheck();
                            }));
                        return;
                    }
                }
                else
                {
                    break;
                }
            }
            Thread.Sleep(1);
           
            // Names of the files in the embedded patch zip. The same list drives the backup here
            // and the restore in Cancel, so only files the patch replaces are saved and put back.
            List<string> files = ZipHelper.GetZipResourceFileNames("DIAViewUpdate.patch.zip");
            try
            {
                // Backup and extraction run only when DIAView was found and CommpareVersion
                // reports its version above "4.1.1".
                if (view != null && InstallerHelper.CommpareVersion(view.Version, "4.1.1") > 0)
                {
                    UpdateState(15, "Back up file");
                    // 备份
                    InstallerHelper.BackFile(view.InstallPath, InstallerHelper.BackUpPath, files, source.Token, (p, d) =>
                    {
                        // Taking the lock for each report means the worker waits here while Cancel
                        // or the close-confirmation box holds it.
                        Monitor.Enter(lockObject);
                        // The backup percent d maps into 15-50 with integer division; for example,
                        // d = 50 gives 15 + 1750 / 100 = 32.
                        UpdateState(15 + 35 * d / 100, "Back up file " + p );
                        Monitor.Exit((lockObject));
                    });

                    if (!source.IsCancellationRequested)
                    {
                        Monitor.Enter(lockObject);
                        UpdateState(50, "Install patch file");
                        Monitor.Exit((lockObject));
                    }
                    
                    // 还原
                    ZipHelper.ExtractZipResourceFile("DIAViewUpdate.patch.zip", view.InstallPath, source.Token, (p, d) =>
                    {
                        Monitor.Enter(lockObject);
                        // Extraction maps into 50-100; for example, d = 50 gives 75.
                        UpdateState(50 + 50 * d / 100, "Install patch file "+p);
                        Monitor.Exit((lockObject));
                    });

                    if (!source.IsCancellationRequested)
                    {
                        Monitor.Enter(lockObject);
                        UpdateState(100, "Install patch file finished");
                        Monitor.Exit((lockObject));
                    }
                }

                // The version write runs under the lock Cancel takes; the success dialog is queued.
                // Cancellation is checked again on the UI thread, so a cancel that got in first
                // suppresses the success dialog.
                lock (lockObject)
                {
                    if (!source.IsCancellationRequested)
                    {
                        InstallerHelper.UpdateVersion("4.1.1");
                        Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(
                        () =>
                        {
                            if (!source.IsCancellationRequested)
                            {
                                FinisedByInstallSuccess();
                            }
                        }));
                    }
                  
                }

            }
            catch (Exception exc)
            {
                // Runs on the UI thread: the token is cancelled, the error is shown, and
                // Button_Click rolls back and closes. isSuccess is set only afterwards, so the
                // isSuccess check in Cancel does not skip the restore.
                Dispatcher.Invoke(DispatcherPriority.Send, new Action(
                       () =>
                       {
                           source.Cancel();
                           MessageBox.Show(exc.Message, "DIAView 4.1.1 Update");
                           Button_Click(null, null);
                           isSuccess = true;
                           isProcess = false;
                       }));
            }
            finally
            {

                // Releases the MessageBoxManager registration taken before the application check.
                Component.MessageBoxManager.Unregister();
            }
        
        }

        //
        // 更新当前配置安装状态
        //
        public void UpdateState(int? value,string status)
        {
            // Posted at Send priority without waiting, so the worker is not held up by the UI. A
            // null value changes only the status text and leaves the target alone.
            this.Dispatcher.BeginInvoke(
                    DispatcherPriority.Send,
                    new Action(
                        () =>
                        {
                            StatusContent = status;
                            if (value != null)
                            {
                                ProcessValue = (int)value;
                            }
                        }
                        )
                    );
        }

        //
        // 用户点击取消按钮取消安装
        //
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Cancel ends by setting isSuccess, so the Close that follows passes Window_Closing
            // without a confirmation box.
            Cancel();
            Close();
            InstallerHelper.WriteLog("Close By Cancel", EventLogEntryType.Information);
        }

        //
        // 取消以后需要回滚
        //
        private void Cancel()
        {
            lock (lockObject)
            {
                // After any finish path has run, isSuccess is true and the rollback is skipped.
                if (isSuccess)
                {
                    return;
                }
                // Signals the token passed to the backup and extraction calls, and keeps the
                // worker from writing the version or showing the success window.
                source.Cancel();

                UpdateState(null, "Install failed");
                Thread.Sleep(2);
                UpdateState(null, "Restore file");
                // 搜索DIAView
                DIAViewInfo view = InstallerHelper.SearchDIAView();
                List<string> files = ZipHelper.GetZipResourceFileNames("DIAViewUpdate.patch.zip");
                // Restores the patch's files from the backup folder into the install folder on the
                // UI thread, which stays blocked until this ends.
                InstallerHelper.RestoreFile(InstallerHelper.BackUpPath, view.InstallPath, files, (p, i) =>
                {
                    UpdateState(null, "Restore file " + p);
                });
                FinisedByCancel();
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged([CallerMemberName]string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        //
        // 弹出失败页面
        //
        private void ShowFailedDialog()
        {
            Failed f = new Failed();
            f.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            f.ShowDialog();
        }

        //
        // 弹出成功页面
        //
        private void ShowSuccessDialog()
        {
            Success s =  new Success();
            s.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            s.ShowDialog();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Only an unfinished run asks for confirmation. The lock is held while the box is
            // open, so worker progress reports wait until the user answers.
            if (isProcess && !isSuccess)
            {
                Monitor.Enter(lockObject);
                Component.MessageBoxManager.Register();
                var message = ("The installation program is running. Closing it will affect the system's integrity.if want to close,Click OK button");
                var result = MessageBox.Show(message, "DIAView 4.1.1 Update", MessageBoxButton.OKCancel);
                if (result == MessageBoxResult.OK)
                {
                    e.Cancel = false;
                }
                else
                {
                    e.Cancel = true;
                }
                Component.MessageBoxManager.Unregister();
                Monitor.Exit(lockObject);
            }
        }

        private void FinisedByAppCheck()
        {
            // Flags are set before Close so Window_Closing does not ask for confirmation. Hide
            // keeps this window out of sight while the modal Failed window is open.
            isProcess = false;
            isSuccess = true;
            Hide();
            ShowFailedDialog();
            InstallerHelper.WriteLog("Finised By App Check", EventLogEntryType.Information);
            Close();
            InstallerHelper.WriteLog("Close By App Check", EventLogEntryType.Information);
        }
        private void FinisedByInstallSuccess()
        {
            isSuccess = true;
            isProcess = false;
            Hide();
            ShowSuccessDialog();
            InstallerHelper.WriteLog("Finised By Install Success", EventLogEntryType.Information);
            Close();
            InstallerHelper.WriteLog("Close By Install Success", EventLogEntryType.Information);
        }

        private void FinisedByCancel()
        {
            // Unlike the other finish paths, this does not close the window; Button_Click does
            // that after Cancel returns.
            Hide();
            isSuccess = true;
            isProcess = false;
            ShowFailedDialog();
            InstallerHelper.WriteLog("Finised By Cancel", EventLogEntryType.Information);
        }
    }
}
