// Stand-in for CefSharp: the process-wide engine start-up (no Chromium runtime here).
using System.Collections.Generic;

namespace CefSharp
{
    /// <summary>
    /// Starts the browser engine once per process.
    /// </summary>
    public static class Cef
    {
        /// <summary>
        /// Whether Initialize has run.
        /// </summary>
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// Starts the engine with the given settings; a second call fails, as with the engine.
        /// </summary>
        public static bool Initialize(CefSettingsBase settings)
        {
            if (IsInitialized)
            {
                return false;
            }
            IsInitialized = true;
            return true;
        }

        /// <summary>
        /// Ends the engine (once, before the process exits).
        /// </summary>
        public static void Shutdown()
        {
            IsInitialized = false;
        }
    }

    /// <summary>
    /// Global settings of the engine binding.
    /// </summary>
    public static class CefSharpSettings
    {
        /// <summary>
        /// Whether bound objects may answer the page synchronously.
        /// </summary>
        public static bool WcfEnabled { get; set; }
    }

    /// <summary>
    /// Settings given to Cef.Initialize.
    /// </summary>
    public abstract class CefSettingsBase
    {
        /// <summary>
        /// How much the engine logs.
        /// </summary>
        public LogSeverity LogSeverity { get; set; }

        /// <summary>
        /// Command line switches passed to the engine.
        /// </summary>
        public IDictionary<string, string> CefCommandLineArgs { get; } = new Dictionary<string, string>();
    }

    /// <summary>
    /// Log level of the engine.
    /// </summary>
    public enum LogSeverity
    {
        Default,
        Verbose,
        Info,
        Warning,
        Error,
        Disable = 99
    }

    /// <summary>
    /// State of an optional engine feature.
    /// </summary>
    public enum CefState
    {
        Default,
        Enabled,
        Disabled
    }

    /// <summary>
    /// Settings of one browser.
    /// </summary>
    public class BrowserSettings
    {
        /// <summary>
        /// Creates the settings; autoDispose tells whether the browser disposes them.
        /// </summary>
        public BrowserSettings(bool autoDispose = false)
        {
            AutoDispose = autoDispose;
        }

        /// <summary>
        /// Whether the browser disposes the settings.
        /// </summary>
        public bool AutoDispose { get; }

        /// <summary>
        /// Whether WebGL is available to the page.
        /// </summary>
        public CefState WebGl { get; set; }
    }
}
