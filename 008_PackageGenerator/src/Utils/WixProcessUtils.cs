using System;
using System.Diagnostics;
using System.IO;
using DIAView.Common.Log;

namespace PackageGenerator.Utils
{
    /// <summary>
    /// Runs the WiX tools.
    /// </summary>
    public static class WixProcessUtils
    {
        /// <summary>
        /// Runs the tool with the arguments in the folder and logs its output. Returns true when it
        /// succeeds; a tool that fails throws with its output.
        /// </summary>
        public static bool RunWixCommand(string exeFile, string arguments, string workingDirectory)
        {
            Logger.Info(exeFile + " " + arguments);
            ProcessStartInfo startInfo = new ProcessStartInfo(exeFile, arguments)
            {
                WorkingDirectory = workingDirectory,
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (Process process = Process.Start(startInfo))
            {
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd() + error.Result;
                process.WaitForExit();
                Logger.Info(output);
                if (process.ExitCode != 0)
                {
                    throw new Exception(Path.GetFileName(exeFile) + " failed (" + process.ExitCode + "): " + output);
                }
            }
            return true;
        }
    }
}
