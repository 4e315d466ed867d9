/*
 * Sets up the studio process at startup. It launches the log and server manager executables when
 * they aren't running, applies a popup alignment override, configures window templates, report SQL
 * info, faceplate services and the report tool, then hands off to WPF startup. Unhandled
 * exceptions from the dispatcher and from other threads share one ten-second throttle. Those that
 * pass are logged, optionally shown to the user, and followed by saving all work through the main
 * view model on the UI thread. A separate helper can relaunch the executable elevated and exit
 * when not run as administrator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Windows;
using System.Windows.Threading;
using LantaDex.HMI.Core.Common;
using DIAView.Common.Service;
using DVStudio.Resources;
using DVStudio.ViewModel;
using System.Threading;
using LantaDex.HMI.WindowTemplate.Helpers;
using LantaDex.HMI.WindowTemplate;
using DVStudio.ViewModel.WindowTemplate;
using LantaDex.HMI.ExtendPropertyEditor.ViewModel.Faceplate;
using SCADA.HMI.Windows.HMIFaceplate.Variable;
using LantaDex.IOC.BB.Model.SqlConfig;
using DVStudio.WindowSearchAndReplace.Implement;
using LantaDex.HMI.Designer.Common;
using LantaDex.HMI.Designer.View;
using LantaDex.HMI.Report;

namespace DVStudio
{
    /// <summary> 
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        #region Fields (2)

        private const string ErrorPath = "InternalError.txt";
        /// <summary>
        /// Holds exception texts while they are being reported, so concurrent reports of the same
        /// text are not shown twice; guarded by lockObj.
        /// </summary>
        private readonly List<String> showedExMessage = new List<String>();
        /// <summary>
        /// Time of the last exception that passed the throttle, shared by both handlers; it starts
        /// at zero, so the first exception always passes.
        /// </summary>
        private TimeSpan tsPrevious;
        private readonly object lockObj = new object();
        #endregion Fields 

        #region Methods (7)

        // Private Methods (7) 

        /// <summary>
        /// 检查是否是管理员权限
        /// CheckAdministrator
        /// </summary>
        private void CheckAdministrator()
        {
            // Without the Administrator role, the executable is relaunched through the shell with
            // the "runas" verb to request elevation.
            WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            if (!principal.IsInRole(WindowsBuiltInRole.Administrator))
            {
                ProcessStartInfo processInfo = new ProcessStartInfo(
                   Assembly.GetExecutingAssembly().CodeBase);
                processInfo.UseShellExecute = true;
                processInfo.Verb = "runas";
                try
                {
                   Process.Start(processInfo);
                }
                catch (Exception ex)
                {
                    LantaDex.HMI.Core.Common.CoreLogger.Error(ex.ToString());
                }
                // The current process exits even when the elevated start failed, leaving only the
                // logged error.
                Environment.Exit(0);
            }
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            // The handlers are attached first, so exceptions raised by the remaining startup steps
            // already reach them.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            Application.Current.DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler(App_DispatcherUnhandledException);
            try
            {
                Process[] logServerProcess = System.Diagnostics.Process.GetProcessesByName("DiaView.LogServerManager");
                // Each manager executable in the base directory is started only if no process with
                // its name runs and the file exists; any failure is logged and startup continues.
                if (null == logServerProcess || 0 == logServerProcess.Length)
                {
                    string logServerCmd = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DiaView.LogServerManager.exe");
                    if (File.Exists(logServerCmd))
                    {
                        Process.Start(logServerCmd);
                    }
                }

                Process[] serveProcess = Process.GetProcessesByName("DIAViewServerManager");
                if (null == serveProcess || 0 == serveProcess.Length)
                {
                    string cmd = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DIAViewServerManager.exe");
                    if (File.Exists(cmd))
                    {
                        Process.Start(cmd);
                    }
                }
            }
            catch (Exception exp)
            {
                CoreLogger.Error(exp);
            }
            // These steps all run before base.OnStartup.
            FixPopupBug();
            UseWindowTemplate();
            UseReportSqlConfig();
            UseFaceplate();
            // The toolbox's report tool places 005's report element.
            HMIElementDesigner.RegisterTool(ToolEnum.ExtendReport, typeof(HMIReport));
            base.OnStartup(e);
        }

        private void UseFaceplate()
        {
            // Services added here are published in the application-wide container for later lookup
            // by type.
            ServiceContainer container = ApplicationServiceContainer.Current as ServiceContainer;
            container.AddService(typeof(IStructVariableService), new DevStructVariableService());//添加面板变量服务
            container.AddService(typeof(IFaceplateVarCrossRef), new FaceplateVarCrossRef());//添加面板变量查询服务
            // The signing comments the project's e-signature node edits.
            container.AddService(typeof(DIAView.ElectronicSignature.Repository.ISignCommentRepository), new DIAView.ElectronicSignature.Repository.SignCommentRepository());
        }

        private void UseWindowTemplate()
        {
            WindowTemplateOptions opt = WindowTemplateOptions.Instance;
            // Templates are stored under the user's Documents folder in "DIAView
            // Files\WindowTemplates".
            opt.StoreBasePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "DIAView Files", "WindowTemplates");
            opt.ReferenceSearch = new ImageReferenceSearch();
            opt.WindowExporter = new WindowExporter();
            opt.Applet = new TemplateWindowApplet();
            TemplateHelper.InstallSystemTemplatesAsync();
        }

        private void UseReportSqlConfig()
        {
            SqlConfigOptions.Instance.ReportInfoProvider = new DVStudio.ViewModel.SqlConfig.ReportInfoProvider();
        }
        /// <summary>
        /// 将未捕获的ui线程上异常记下
        /// Avoid Crash,捕获特定的异常处理，如资源回收等
        /// App_DispatcherUnhandledException
        /// </summary>
        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            var tsNow = new TimeSpan(DateTime.Now.Ticks);
            // Duration makes the gap absolute. For example, after an exception at 12:00:00, one at
            // 12:00:04 is only marked handled, while one at 12:00:12 is processed. Suppressed
            // exceptions don't move tsPrevious, so the window counts from the last processed one.
            var span = tsNow.Subtract(tsPrevious).Duration();
            if (span.TotalSeconds <= 10)
            {
                e.Handled = true;
                return;
            }
            tsPrevious = tsNow;
            string exceptionStr = Resource.ProgramErrorInfo + e.Exception.Message + "\r\n" + Resource.CallStackTrace + e.Exception.StackTrace;
            // For out-of-memory, the stack trace is dropped, no message box is shown, and a
            // collection is forced after saving.
            if (e.Exception is System.OutOfMemoryException || e.Exception.Message.Contains("0x80070008"))
            {
                exceptionStr = Resource.ProgramErrorInfo + e.Exception.Message;
                ProcessBeforeShut(exceptionStr, false);
                GC.Collect();
            }
            else if (e.Exception is System.ObjectDisposedException) { }
            else if (e.Exception is System.Threading.ThreadAbortException) { }
            else
            {
                ProcessBeforeShut(exceptionStr);
            }
            // Every dispatcher exception, including ignored ObjectDisposed and ThreadAbort ones,
            // is marked handled, so the application keeps running.
            e.Handled = true;
        }
        /// <summary>
        /// Current_s the domain_ unhandled exception.捕获非ui线程异常，后处理时防止发生其他各种异常
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="UnhandledExceptionEventArgs" /> instance containing the event data.</param>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            var tsNow = new TimeSpan(DateTime.Now.Ticks);
            var span = tsNow.Subtract(tsPrevious).Duration();
            // This handler can't mark the exception handled; it only reports and saves within the
            // same throttle as the dispatcher handler.
            if (span.TotalSeconds <= 10)
            {
                return;
            }
            tsPrevious = tsNow;
            if (e.ExceptionObject is OutOfMemoryException)
            {
                ProcessBeforeShut(e.ExceptionObject.ToString(), false);
            }
            else if (e.ExceptionObject is System.ObjectDisposedException) { }
            else if (e.ExceptionObject is System.Threading.ThreadAbortException) { }
            else
            {
                ProcessBeforeShut(e.ExceptionObject.ToString());
            }
        }

        /// <summary>
        /// 关于popup在主屏后面显示的兼容处理
        /// http://stackoverflow.com/questions/320786/wpf-popup-behind-adjacent-window
        /// </summary>
        private void FixPopupBug()
        {
            // When the system drops menus right-aligned, the private static field behind
            // MenuDropAlignment is set to false through reflection, so the property then reports
            // false.
            if (SystemParameters.MenuDropAlignment)
            {
                var t = typeof(SystemParameters).GetField("_menuDropAlignment",
                    System.Reflection.BindingFlags.NonPublic |
                    System.Reflection.BindingFlags.Static);
                t.SetValue(null, false);
            }
        }

        private void ProcessBeforeShut(string error, bool isShowTipWindow = true)
        {
            var path = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, ErrorPath);
            try
            {
                NotifyUser(error, isShowTipWindow);
            }
            catch (Exception e1)
            {
                // If notifying fails, that failure is appended to InternalError.txt in the base
                // directory instead, and the save still runs.
                System.IO.File.AppendAllText(path, e1.Message + Environment.NewLine + e1.StackTrace + Environment.NewLine);
            }
            // The save runs through the dispatcher so it happens on the UI thread even when called
            // from the non-UI exception handler; nothing is saved without a main window whose
            // DataContext is a MainViewModel.
            Dispatcher.Invoke(new Action(() =>
            {
                Window mainWindow = App.Current.MainWindow;
                MainViewModel vm = mainWindow == null ? null : mainWindow.DataContext as MainViewModel;
                if (vm != null)
                {
                    vm.SaveAll();
                }
            }));
        }

        /// <summary>
        /// Notifies the user.
        /// </summary>
        /// <param name="info">The information.</param>
        private void NotifyUser(string info, bool isShowTipWindow = true)
        {
            // Double-checked under the lock: if another thread recorded the same text between the
            // checks, this call returns without showing or logging.
            if (!showedExMessage.Contains(info))
            {
                lock (lockObj)
                {
                    if (showedExMessage.Contains(info))
                    {
                        return;
                    }
                    showedExMessage.Add(info);
                }
            }
            if (isShowTipWindow)
                MessageBox.Show(Resource.OperationException);
            CoreLogger.Error(info);
            // The text is removed after reporting, so the same error can be reported again later.
            if (showedExMessage.Contains(info))
            {
                lock (lockObj)
                {
                    if (showedExMessage.Contains(info))
                    {
                        showedExMessage.Remove(info);
                    }
                }
            }
        }
        #endregion Methods 

    }

}
