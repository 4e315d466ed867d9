using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using DIAView.Common.Log;

namespace LantaDex.HMI.ClientService.Helper
{
    /// <summary>
    /// DIAView.Server process.
    /// </summary>
    public static class ScadaServerHelper
    {
        /// <summary>
        /// Checks a process with the specified name exists.
        /// </summary>
        public static bool IsServerExist()
        {
            // Matches any running process with this name, given without the .exe extension, no
            // matter who started it.
            var processes = Process.GetProcessesByName("DIAViewServer");
            return (processes.Length > 0);
        }

        [DllImport("User32.dll")]
        // ReSharper disable once InconsistentNaming
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Looks only in the folder of the assembly running this code, not on the search path.
        /// </summary>
        public static bool IsServerFileExist()
        {
            var assemblyPath=Assembly.GetExecutingAssembly().Location;
            var path = Directory.GetParent(assemblyPath).FullName;
            var serverPath = Path.Combine(path, "DIAViewServer.exe");
            return File.Exists(serverPath);
        }
        /// <summary>
        /// 重新启动服务端
        /// </summary>
        /// <returns></returns>
        public static bool ReStartUpServer()
        {
            // The order matters: wait, kill, then pause five seconds so the killed process is gone
            // before StartUpServer checks. If it were still listed, StartUpServer would launch
            // nothing and still return true.
            CheckServerExist();
            StopServer();
            Thread.Sleep(5000);//等待五秒钟
            return StartUpServer();
        }

        private static void CheckServerExist()
        {
            // Makes ten passes, sleeping one second on each pass where the server is still found.
            // It waits at most about ten seconds and returns whether or not the process has
            // exited.
            var timer = 0;
            while (timer++ < 10)
            {
                if (Process.GetProcessesByName("DIAViewServer").Length > 0)
                {
                    Logger.Info("wait DIAViewServer exit");
                    Thread.Sleep(1000);
                }
            }
        }

        /// <summary>
        /// Try to terminate a process with the specified name. do not wait till exit
        /// </summary>
        public static bool StopServer()
        {
            // Only the first matching process is killed, and Kill returns without waiting for the
            // exit. The result is always true.
            var processes = Process.GetProcessesByName("DIAViewServer");
            // other process found
            if (processes.Length > 0)
            {
                processes[0].Kill();
            }
            return true;
        }

        /// <summary>
        /// 启动 DIAView服务端
        /// </summary>
        public static bool StartUpServer()
        {
            // Any exception, such as an executable that can't be found, yields false instead.
            try
            {
                // When the server is already running, nothing is started and true is returned.
                if (!(IsServerExist()))
                {
                    ProcessStartInfo startInfo;
                    var assemblyPath = Assembly.GetExecutingAssembly().Location;
                    var path = Directory.GetParent(assemblyPath).FullName;
                    var serverPath = Path.Combine(path, "DIAViewServer.exe");
                    if (File.Exists(serverPath))
                    {
                        startInfo = new ProcessStartInfo(serverPath);
                    }
                    else
                    {
                        // With no copy beside the assembly, the operating system is left to
                        // resolve the bare file name.
                        startInfo = new ProcessStartInfo("DIAViewServer.exe");
                    }
                    startInfo.Arguments = "StartHMI=True StartWebHMI=True ForceRunHMI";
                    Process.Start(startInfo);
                }
                return true;
            }
            catch (Exception )
            {
                return false;
            }
        }

        /// <summary>
        /// Stops the OPC UA server that runs beside the program (a process of its folder whose
        /// name holds "OPCUA"), so that a restarted server can take its port.
        /// </summary>
        public static void CloseOPCUAServer()
        {
            var path = Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName;
            foreach (var process in Process.GetProcesses())
            {
                try
                {
                    if (process.ProcessName.IndexOf("OPCUA", StringComparison.OrdinalIgnoreCase) >= 0
                        && string.Equals(Path.GetDirectoryName(process.MainModule.FileName), path, StringComparison.OrdinalIgnoreCase))
                    {
                        process.Kill();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Info("OPC UA server not stopped: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Polls up to times times, interval ms apart, until a process of that name exists (exist
        /// true) or none does (exist false); whether that state was reached.
        /// </summary>
        public static bool WaitProcessesByName(int times, int interval, string name, bool exist = true)
        {
            for (int i = 0; i < times; i++)
            {
                if ((Process.GetProcessesByName(name).Length > 0) == exist)
                {
                    return true;
                }
                Thread.Sleep(interval);
            }
            return false;
        }

        public static bool OneClickLogin()
        {
            // Returns false only when the executable is missing beside the assembly. A running
            // server is restarted; otherwise one is started.
            if (IsServerFileExist())
            {
                if (IsServerExist())
                {
                    return ReStartUpServer();
                }
                else
                {
                    return StartUpServer();
                }
            }
            return false;

        }
    }
}
