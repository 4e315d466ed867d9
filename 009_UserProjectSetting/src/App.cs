using DIAView.Common.Helpers;
using DIAView.Common.Log;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Threading;

namespace UserProjectSetting
{
    /// <summary>
    /// App.xaml 的互動邏輯
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            Logger.Info("Startup");

            // Set the UI culture before StartCheck, so the message boxes it may show use that
            // culture's resources.
            DefaultUiCultureSettingHelper.SetDefaultUiCulture("");

            // 確保同時間只有一隻程式在執行
            if (!this.StartCheck())
            {
                this.Shutdown();
                return;
            }

            MainWindow window = new MainWindow(new MainWindowViewModel());
            window.Show();
        }

        /// <summary>
        /// 啟動前先檢查是否滿足 1.當同一個 process 有兩個以上運作 2.DVStudio 正在開啟 3.DIAViewServer 正在執行
        /// </summary>
        private bool StartCheck()
        {
            try
            {
                //強制不允許開啟兩個以上的 UserSetting
                Process currProcess = Process.GetCurrentProcess();
                //找出同名稱的所有處理程序
                foreach (Process itemProcess in Process.GetProcessesByName(currProcess.ProcessName))
                {
                    //判斷是否為自己本身
                    if (itemProcess.Id != currProcess.Id)
                    {
                        //已有另一個相同的應用程式在執行
                        //###最小化時###，則強制回復
                        NativeMethods.SwitchToThisWindow(itemProcess.MainWindowHandle, true);
                        // Another instance is already running. Its window is brought forward and
                        // this one shuts down without showing a message.
                        return false;
                    }
                }

                //若 DV Studio 狀態正常則要求修改 Profile 應先關閉其工具
                if (ProcessHelper.IsStarted("DVStudio"))
                {
                    // Throwing sends the resource message to the catch's MessageBox, so every
                    // blocking condition ends the same way.
                    throw new Exception(UserProjectSetting.Resources.Resource.Message_DVStudioRunning);
                }

                //檢查 DIAView Server 是否已啟動
                if (ProcessHelper.IsStarted("DIAViewServer"))
                {
                    throw new Exception(UserProjectSetting.Resources.Resource.Message_DIAViewServerRunning);
                }

                return true;
            }
            catch (Exception error)
            {
                // Any failure during the checks, including process queries, stops startup.
                MessageBox.Show(error.Message);
                return false;
            }
        }

        private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            MessageBox.Show(e.Exception.ToString());
            Logger.Error("Error occur in ProfileSettingTool:" + e.Exception?.ToString());
            // Marking the exception handled keeps the application running after the error is shown
            // and logged.
            e.Handled = true;
        }

        private void Application_Exit(object sender, ExitEventArgs e)
        {
            Logger.Info("Exit");
        }
    }
}
