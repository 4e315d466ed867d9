using CefSharp;

namespace LantaDex.HMI.WebDesigner.ViewModel.handler
{
    /// <summary>
    /// Keeps the editor page from opening popup windows.
    /// </summary>
    public class LifeSpanHandler : ILifeSpanHandler
    {
        /// <summary>
        /// Cancels every popup.
        /// </summary>
        public bool OnBeforePopup(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, string targetUrl)
        {
            return true;
        }
    }
}
