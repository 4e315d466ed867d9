using System;
using DIAView.Common.Log;
using LantaDex.HMI.ClientService.Service;

namespace LantaDex.HMI.ClientService.Loggers
{
    /// <summary>
    /// Static wrappers over Logger. The exception overloads of Error and Fatal log the text built
    /// by GetExceptionInfo.
    /// </summary>
    public class ProxyLogger
    {
        private const string Designsign = "HMIClient:";
        private const string DesignsignMessage = "Message:";
        private const string DesignsignSource = "Source:";
        private const string DesignsignStackTrace = "StackTrace:";
        /// <summary>
        /// Trace 日志等级
        /// </summary>
        /// <param name="message">message</param>
        public static void Trace(string message)
        {
            Logger.Trace(message);
        }

        /// <summary>
        /// Debug 日志等级
        /// </summary>
        /// <param name="message">message</param>
        public static void Debug(string message)
        {
            Logger.Debug(message);
        }

        /// <summary>
        /// Info 日志等级
        /// </summary>
        /// <param name="message">message</param>

        public static void Info(string message)
        {
            Logger.Info(message);
        }
        /// <summary>
        /// Warn 日志等级
        /// </summary>
        /// <param name="message"></param>

        public static void Warn(string message)
        {
            Logger.Warn(message);
        }
        /// <summary>
        /// Error 日志等级
        /// </summary>
        /// <param name="exception"></param>

        public static void Error(Exception exception)
        {
            Logger.Error(GetExceptionInfo(exception));
        }
        /// <summary>
        /// Error 日志等级
        /// </summary>
        /// <param name="message"></param>

        public static void Error(string message)
        {
            Logger.Error(message);
        }
        /// <summary>
        /// Fatal 日志等级
        /// </summary>
        /// <param name="exception"></param>

        public static void Fatal(Exception exception)
        {
            Logger.Fatal(GetExceptionInfo(exception));
        }

        /// <summary>
        /// Fatal 日志等级
        /// </summary>
        /// <param name="message"></param>
        public static void Fatal(string message)
        {
            Logger.Fatal(message);
        }

        /// <summary>
        /// An instance method that is called explicitly. It reports "Dispose" through the project's
        /// HmiLogger.
        /// </summary>
        public void Dispose()
        {
            Project.GetInstance().HmiLogger("Dispose", null, true);
        }
        public static string GetExceptionInfo(Exception ex)
        {
            // Example output: "HMIClient:Message:Timeout", then "Source:App", then
            // "StackTrace:..." on separate lines. A null exception throws here. An exception that
            // was never thrown has a null StackTrace, so nothing follows that label.
            return Designsign + DesignsignMessage + ex.Message + Environment.NewLine + DesignsignSource + ex.Source + Environment.NewLine + DesignsignStackTrace + ex.StackTrace;
        }
    }
}
