using DIAView.Common.Log;

namespace LantaDex.HMI.Core.Common
{
    /// <summary>
    /// The HMI libraries' log: writes through the suite's logger; an exception is logged with its stack.
    /// </summary>
    public static class CoreLogger
    {
        /// <summary>
        /// Logs a trace entry.
        /// </summary>
        public static void Trace(object message) { Logger.Trace(Text(message)); }

        /// <summary>
        /// Logs an information entry.
        /// </summary>
        public static void Info(object message) { Logger.Info(Text(message)); }

        /// <summary>
        /// Logs a warning.
        /// </summary>
        public static void Warn(object message) { Logger.Warn(Text(message)); }

        /// <summary>
        /// Logs an error.
        /// </summary>
        public static void Error(object message) { Logger.Error(Text(message)); }

        private static string Text(object message)
        {
            return message == null ? string.Empty : message.ToString();
        }
    }
}
