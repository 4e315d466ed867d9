using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace DIAView.Common.Helpers
{
    /// <summary>
    /// Helpers for the suite's programs that check for or start one another.
    /// </summary>
    public static class ProcessHelper
    {
        [DllImport("user32.dll")]
        private static extern void SwitchToThisWindow(IntPtr hWnd, bool fAltTab);

        /// <summary>
        /// True when a process of this name (without ".exe") runs.
        /// </summary>
        public static bool IsStarted(string processName)
        {
            return Process.GetProcessesByName(processName).Length > 0;
        }

        /// <summary>
        /// Brings the running copy of the program to the front, or starts it with the arguments
        /// when none runs. An empty working directory means the program's own folder.
        /// </summary>
        public static void StartProcessIfAlreadyRunBackToFront(string fileName, string workingDirectory, string arguments)
        {
            foreach (Process process in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(fileName)))
            {
                if (process.MainWindowHandle != IntPtr.Zero)
                {
                    SwitchToThisWindow(process.MainWindowHandle, true);
                    return;
                }
            }

            ProcessStartInfo startInfo = new ProcessStartInfo(fileName, arguments);
            startInfo.WorkingDirectory = string.IsNullOrEmpty(workingDirectory) ? Path.GetDirectoryName(Path.GetFullPath(fileName)) : workingDirectory;
            Process.Start(startInfo);
        }
    }
}
