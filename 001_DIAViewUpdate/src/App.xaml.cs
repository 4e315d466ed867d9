/*
 * Guards the start of the updater. It makes sure the process runs as administrator by relaunching
 * itself through UAC, makes sure no other copy is running, finds the installed DIAView, and checks
 * that its version can take this update. Each failed check ends the process through KillSelf,
 * after a warning box and an event-log entry where one applies. The checks run in that order, so a
 * copy that is not elevated exits before the single-instance wait.
 */
using DIAViewUpdate.Component;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using System.Windows;

namespace DIAViewUpdate
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            try
            {
                // 检查当前程序启动用户是否管理员账户
                CheckAdministrator();

                // 检查是否已经有一个安装包在执行
                if (!RunSingle())
                {
                    KillSelf();
                    return;
                }

                Component.MessageBoxManager.Register();

                // 搜索DIAView
                DIAViewInfo view = InstallerHelper.SearchDIAView();
                if (view == null)
                {
                    // 如果未搜索到DIAView ,则不可继续安装
                    string msg = "Unable to install the current update. Please verify if the software is already installed.";
                    MessageBox.Show(msg, "DIAView 4.1.1 Update", MessageBoxButton.OK, MessageBoxImage.Warning);
                    
                    InstallerHelper.WriteLog(msg, EventLogEntryType.Information);
                    KillSelf();
                }

                // 版本检查
                if (!(InstallerHelper.CommpareVersion(view.Version, "4.1.1") > 0 && view.Version.StartsWith("4.1")))
                {
                    string msg = "The current update cannot be installed as it is not compatible with the current version [" + view.Version + "] of DIAView.";
                    MessageBox.Show(msg, "DIAView 4.1.1 Update", MessageBoxButton.OK, MessageBoxImage.Warning);
                    InstallerHelper.WriteLog(msg, EventLogEntryType.Information);
                    KillSelf();
                }


                Component.MessageBoxManager.Unregister();
            }
            catch (Exception exc)
            {
                // Any exception raised by the checks is logged as an error and ends the process.
                InstallerHelper.WriteLog(exc.Message,EventLogEntryType.Error);
                KillSelf();
            }

        }

        private void CheckAdministrator()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            bool bAdmin = principal.IsInRole(WindowsBuiltInRole.Administrator);
            // When not elevated, starts a new process with the "runas" verb, which makes the
            // Windows shell show the UAC prompt, and passes the full current command line as
            // arguments. This copy then exits with code 0 whether the launch succeeded or threw,
            // for example because the prompt was declined.
            if (!bAdmin)
            {
                try
                {
                    // 创建启动对象
                    ProcessStartInfo startInfo = new ProcessStartInfo();

                    // 设置运行文件
                    Assembly assembly=Assembly.GetExecutingAssembly();
                    string programeFileName=assembly.Location;
                    // Only the file name of the executing assembly is set, without its directory.
                    startInfo.FileName = Path.GetFileName(programeFileName);

                    // 设置启动参数
                    startInfo.Arguments = Environment.CommandLine;

                    // 设置启动动作,确保以管理员身份运行
                    startInfo.Verb = "runas";

                    // 如果不是管理员，则启动UAC
                    Process.Start(startInfo);

                    // 退出
                    Environment.Exit(0);
                }
                catch (Exception)
                {
                    Environment.Exit(0);
                }
            }
        }

        /// <summary>
        /// 判断当前是否已经启动
        /// </summary>
        public static Process RunningInstance()
        {
            // Lists processes with the same name as this one and skips this process by Id. It
            // returns the first other one only when the executing assembly's location, with "/"
            // replaced by "//", equals this process's main module file name; otherwise it returns
            // null.
            Process currentProcess = Process.GetCurrentProcess();
            Process[] processes = Process.GetProcessesByName(currentProcess.ProcessName);
            foreach (Process process in processes)
            {
                if (process.Id != currentProcess.Id)
                {
                    if (Assembly.GetExecutingAssembly().Location.Replace("/", "//") == currentProcess.MainModule.FileName)
                        return process;
                }
            }
            return null;
        }

        private bool RunSingle()
        {
            //为程序运行实例计数，最多不超过1个
            for (int i = 0; i < 2; i++)
            {
                //如果有实例，则等待2秒钟，等待当前实例退出，例如升级的过程需要等待2秒
                if (RunningInstance() != null)
                {
                    // Each of the two passes sleeps 2000 ms while another instance is found, so a
                    // copy that is still exiting gets up to 4 seconds before the final check
                    // rejects this start.
                    Thread.Sleep(2000);
                }
            }

            if (RunningInstance() != null)
            {
                //如果有实例，则退出
                return false;
            }

            //没有实例，则继续后面的初始化工作
            return true;
        }


        private void KillSelf()
        {
            try
            {
                // Logged before Kill because Kill ends the process at once; if Kill throws,
                // Environment.Exit is the fallback.
                InstallerHelper.WriteLog("kill self",EventLogEntryType.Error);
                Process.GetCurrentProcess().Kill();
            }
            catch(Exception)
            {
                InstallerHelper.WriteLog("kill self Exit", EventLogEntryType.Error);
                Environment.Exit(0);
            }
        }
    }
}
