using System;
using System.Configuration;
using System.Diagnostics;

namespace DIAView.Common.Log
{
    /// <summary>
    /// Times one operation and logs its steps with the time elapsed; the entries are written only when the
    /// appSetting "StopwatchLogEnable" is "1" or "true".
    /// </summary>
    public class StopwatchLogger : IDisposable
    {
        private readonly Stopwatch _stopwatch = Stopwatch.StartNew();
        private readonly string _title;
        private readonly string _category;

        /// <summary>
        /// Starts the clock and logs <paramref name="startMessage"/>.
        /// </summary>
        public StopwatchLogger(string title, string category, string startMessage)
        {
            _title = title;
            _category = category;
            Log(startMessage, title);
        }

        /// <summary>
        /// The timed entries are written.
        /// </summary>
        public static bool StopwatchLogEnable
        {
            get
            {
                var setting = ConfigurationManager.AppSettings["StopwatchLogEnable"];
                return setting == "1" || string.Equals(setting, "true", StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Logs a step, with the time elapsed since the start when <paramref name="withElapsed"/>.
        /// </summary>
        public void Log(string message, string title, bool withElapsed = true)
        {
            if (!StopwatchLogEnable)
            {
                return;
            }

            Logger.Trace(withElapsed
                ? string.Format("[{0}][{1}] {2} ({3} ms)", _category, title ?? _title, message, _stopwatch.ElapsedMilliseconds)
                : string.Format("[{0}][{1}] {2}", _category, title ?? _title, message));
        }

        public void Dispose()
        {
            _stopwatch.Stop();
            Log("end", _title);
        }
    }
}
