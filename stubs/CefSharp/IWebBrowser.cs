// Stand-in for CefSharp: the browser interfaces the designer calls; no page is rendered or run.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CefSharp
{
    /// <summary>
    /// A browser control.
    /// </summary>
    public interface IWebBrowser : IDisposable
    {
        /// <summary>
        /// Raised when a frame has finished loading.
        /// </summary>
        event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;

        /// <summary>
        /// The address shown.
        /// </summary>
        string Address { get; }

        /// <summary>
        /// Whether the underlying browser exists.
        /// </summary>
        bool IsBrowserInitialized { get; }

        /// <summary>
        /// Objects exposed to the page's script.
        /// </summary>
        IJavascriptObjectRepository JavascriptObjectRepository { get; }

        /// <summary>
        /// The underlying browser.
        /// </summary>
        IBrowser GetBrowser();
    }

    /// <summary>
    /// The underlying browser of a control.
    /// </summary>
    public interface IBrowser
    {
        /// <summary>
        /// The host of the browser.
        /// </summary>
        IBrowserHost GetHost();

        /// <summary>
        /// The frame that has the focus.
        /// </summary>
        IFrame GetFocusedFrame();

        /// <summary>
        /// Closes the browser; forceClose skips the page's unload handlers.
        /// </summary>
        void CloseBrowser(bool forceClose);

        /// <summary>
        /// Whether the browser has been closed.
        /// </summary>
        bool IsDisposed { get; }
    }

    /// <summary>
    /// The host side of a browser.
    /// </summary>
    public interface IBrowserHost
    {
        /// <summary>
        /// Tells the browser its window is moving or resizing.
        /// </summary>
        void NotifyMoveOrResizeStarted();

        /// <summary>
        /// Sets the zoom level (0 is 100%).
        /// </summary>
        void SetZoomLevel(double zoomLevel);

        /// <summary>
        /// Opens the developer tools.
        /// </summary>
        void ShowDevTools();

        /// <summary>
        /// Closes the developer tools.
        /// </summary>
        void CloseDevTools();
    }

    /// <summary>
    /// A frame of a page.
    /// </summary>
    public interface IFrame
    {
        /// <summary>
        /// Queues a script in the frame, without waiting for a result.
        /// </summary>
        void ExecuteJavaScriptAsync(string code);

        /// <summary>
        /// Runs a script in the frame and gives its result.
        /// </summary>
        Task<JavascriptResponse> EvaluateScriptAsync(string script);
    }

    /// <summary>
    /// Objects that the page's script can call.
    /// </summary>
    public interface IJavascriptObjectRepository
    {
        /// <summary>
        /// Settings of the repository.
        /// </summary>
        JavascriptBindingSettings Settings { get; }

        /// <summary>
        /// Exposes an object to the page under a name.
        /// </summary>
        void Register(string name, object objectToBind, bool isAsync, BindingOptions options);

        /// <summary>
        /// Whether an object is registered under the name.
        /// </summary>
        bool IsBound(string name);
    }

    /// <summary>
    /// Settings of the script binding.
    /// </summary>
    public class JavascriptBindingSettings
    {
        /// <summary>
        /// Whether objects are exposed without an explicit bind from the page.
        /// </summary>
        public bool LegacyBindingEnabled { get; set; }
    }

    /// <summary>
    /// Options of a bound object.
    /// </summary>
    public class BindingOptions
    {
        /// <summary>
        /// The default options.
        /// </summary>
        public static BindingOptions DefaultBinder => new BindingOptions();
    }

    /// <summary>
    /// The objects registered with a browser, kept by name.
    /// </summary>
    public class JavascriptObjectRepository : IJavascriptObjectRepository
    {
        private readonly Dictionary<string, object> _objects = new Dictionary<string, object>();

        /// <summary>
        /// Settings of the repository.
        /// </summary>
        public JavascriptBindingSettings Settings { get; } = new JavascriptBindingSettings();

        /// <summary>
        /// Exposes an object to the page under a name; a name is registered once.
        /// </summary>
        public void Register(string name, object objectToBind, bool isAsync, BindingOptions options)
        {
            if (_objects.ContainsKey(name))
            {
                throw new ArgumentException("Object already bound: " + name);
            }
            _objects.Add(name, objectToBind);
        }

        /// <summary>
        /// Whether an object is registered under the name.
        /// </summary>
        public bool IsBound(string name)
        {
            return _objects.ContainsKey(name);
        }
    }

    /// <summary>
    /// The result of a script run in a frame.
    /// </summary>
    public class JavascriptResponse
    {
        /// <summary>
        /// Whether the script ran.
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// The error text when it did not.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// The value the script gave.
        /// </summary>
        public object Result { get; set; }
    }

    /// <summary>
    /// Data of the FrameLoadEnd event.
    /// </summary>
    public class FrameLoadEndEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the data of a finished load.
        /// </summary>
        public FrameLoadEndEventArgs(IBrowser browser, IFrame frame, int httpStatusCode, string url)
        {
            Browser = browser;
            Frame = frame;
            HttpStatusCode = httpStatusCode;
            Url = url;
        }

        /// <summary>
        /// The browser.
        /// </summary>
        public IBrowser Browser { get; }

        /// <summary>
        /// The frame that loaded.
        /// </summary>
        public IFrame Frame { get; }

        /// <summary>
        /// The HTTP status of the load.
        /// </summary>
        public int HttpStatusCode { get; }

        /// <summary>
        /// The address loaded.
        /// </summary>
        public string Url { get; }
    }

    /// <summary>
    /// Script helpers of a browser control.
    /// </summary>
    public static class WebBrowserExtensions
    {
        /// <summary>
        /// Queues a call of the named script function with the given arguments in the focused frame.
        /// </summary>
        public static void ExecuteScriptAsync(this IWebBrowser browser, string methodName, params object[] args)
        {
            browser.GetBrowser().GetFocusedFrame().ExecuteJavaScriptAsync(GetScriptForJavascriptMethodWithArgs(methodName, args));
        }

        /// <summary>
        /// The focused frame of the control's browser.
        /// </summary>
        public static IFrame GetFocusedFrame(this IWebBrowser browser)
        {
            return browser.GetBrowser().GetFocusedFrame();
        }

        /// <summary>
        /// Opens the developer tools.
        /// </summary>
        public static void ShowDevTools(this IWebBrowser browser)
        {
            browser.GetBrowser().GetHost().ShowDevTools();
        }

        /// <summary>
        /// Closes the developer tools.
        /// </summary>
        public static void CloseDevTools(this IWebBrowser browser)
        {
            browser.GetBrowser().GetHost().CloseDevTools();
        }

        /// <summary>
        /// Writes a call such as f("a", true, 2) from the function name and the arguments.
        /// </summary>
        public static string GetScriptForJavascriptMethodWithArgs(string methodName, object[] args)
        {
            var parts = new List<string>();
            foreach (var arg in args ?? new object[0])
            {
                if (arg == null)
                {
                    parts.Add("null");
                }
                else if (arg is string)
                {
                    parts.Add("\"" + ((string)arg).Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\r", "\\r") + "\"");
                }
                else if (arg is bool)
                {
                    parts.Add((bool)arg ? "true" : "false");
                }
                else
                {
                    parts.Add(Convert.ToString(arg, System.Globalization.CultureInfo.InvariantCulture));
                }
            }
            return methodName + "(" + string.Join(", ", parts) + ");";
        }
    }
}
