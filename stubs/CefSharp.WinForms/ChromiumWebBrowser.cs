// Stand-in for CefSharp.WinForms: the browser control. No browser engine runs here: the control
// keeps its address, settings, handlers and bound objects, reports the page loaded once its window
// exists, drops queued scripts and answers evaluated scripts with a failure.
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CefSharp.WinForms
{
    /// <summary>
    /// Settings of the engine for Windows Forms.
    /// </summary>
    public class CefSettings : CefSettingsBase
    {
    }

    /// <summary>
    /// A browser shown in a Windows Forms control.
    /// </summary>
    public class ChromiumWebBrowser : Control, IWebBrowser
    {
        private readonly StandInBrowser _browser = new StandInBrowser();

        /// <summary>
        /// Creates the control showing the given address.
        /// </summary>
        public ChromiumWebBrowser(string address)
        {
            Address = address;
        }

        /// <summary>
        /// Raised when a frame has finished loading.
        /// </summary>
        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;

        /// <summary>
        /// The address shown.
        /// </summary>
        public string Address { get; private set; }

        /// <summary>
        /// Settings of this browser.
        /// </summary>
        public BrowserSettings BrowserSettings { get; set; }

        /// <summary>
        /// Decides the context menu.
        /// </summary>
        public IContextMenuHandler MenuHandler { get; set; }

        /// <summary>
        /// Decides on popups.
        /// </summary>
        public ILifeSpanHandler LifeSpanHandler { get; set; }

        /// <summary>
        /// Sees the keys before the page.
        /// </summary>
        public IKeyboardHandler KeyboardHandler { get; set; }

        /// <summary>
        /// Objects exposed to the page's script.
        /// </summary>
        public IJavascriptObjectRepository JavascriptObjectRepository { get; } = new JavascriptObjectRepository();

        /// <summary>
        /// Whether the underlying browser exists (once the control's window is created).
        /// </summary>
        public bool IsBrowserInitialized { get; private set; }

        /// <summary>
        /// The underlying browser.
        /// </summary>
        public IBrowser GetBrowser()
        {
            return _browser;
        }

        /// <summary>
        /// Creates the browser with the window and reports the page loaded.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (!IsBrowserInitialized)
            {
                IsBrowserInitialized = true;
                FrameLoadEnd?.Invoke(this, new FrameLoadEndEventArgs(_browser, _browser.GetFocusedFrame(), 200, Address));
            }
        }

        /// <summary>
        /// The browser behind the control, with no engine.
        /// </summary>
        private class StandInBrowser : IBrowser, IBrowserHost, IFrame
        {
            public bool IsDisposed { get; private set; }

            public IBrowserHost GetHost()
            {
                return this;
            }

            public IFrame GetFocusedFrame()
            {
                return this;
            }

            public void CloseBrowser(bool forceClose)
            {
                IsDisposed = true;
            }

            public void NotifyMoveOrResizeStarted()
            {
            }

            public void SetZoomLevel(double zoomLevel)
            {
            }

            public void ShowDevTools()
            {
            }

            public void CloseDevTools()
            {
            }

            public void ExecuteJavaScriptAsync(string code)
            {
            }

            public Task<JavascriptResponse> EvaluateScriptAsync(string script)
            {
                return Task.FromResult(new JavascriptResponse { Success = false, Message = "No browser engine runs the page." });
            }
        }
    }
}
