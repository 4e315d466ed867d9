using System.Diagnostics;

namespace DIAView.Common.Log
{
    /// <summary>
    /// The calling code's stack, for log entries.
    /// </summary>
    public static class StackTraceHelper
    {
        /// <summary>
        /// The stack of the caller, without this method's frame.
        /// </summary>
        public static string GetStackTrace()
        {
            return new StackTrace(1, false).ToString();
        }
    }
}
