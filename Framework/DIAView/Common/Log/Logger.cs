using System;
using System.IO;
using System.Text;

namespace DIAView.Common.Log
{
    /// <summary>
    /// The suite's log: each entry is appended, with its time and level, to the log file of the running program.
    /// </summary>
    public static class Logger
    {
        private static readonly object SyncRoot = new object();

        /// <summary>
        /// The file the entries go to: Logs\&lt;program&gt;.log beside the program, unless set otherwise.
        /// </summary>
        public static string LogFile { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs",
            AppDomain.CurrentDomain.FriendlyName.Replace(".exe", string.Empty) + ".log");

        public static void Trace(string message) { Write("TRACE", message); }

        public static void Debug(string message) { Write("DEBUG", message); }

        public static void Info(string message) { Write("INFO", message); }

        public static void Warn(string message) { Write("WARN", message); }

        public static void Error(string message) { Write("ERROR", message); }

        public static void Fatal(string message) { Write("FATAL", message); }

        private static void Write(string level, string message)
        {
            try
            {
                lock (SyncRoot)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(LogFile));
                    File.AppendAllText(LogFile, string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}{3}",
                        DateTime.Now, level, message, Environment.NewLine), Encoding.UTF8);
                }
            }
            catch (IOException)
            {
                // A log that can't be written must not stop the program.
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
