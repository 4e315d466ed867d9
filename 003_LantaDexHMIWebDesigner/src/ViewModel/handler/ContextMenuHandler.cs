using CefSharp;

namespace LantaDex.HMI.WebDesigner.ViewModel.handler
{
    /// <summary>
    /// Removes the browser's own context menu: the editor page draws its own.
    /// </summary>
    public class ContextMenuHandler : IContextMenuHandler
    {
        /// <summary>
        /// Clears the menu before it shows.
        /// </summary>
        public void OnBeforeContextMenu(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IMenuModel model)
        {
            model.Clear();
        }
    }
}
