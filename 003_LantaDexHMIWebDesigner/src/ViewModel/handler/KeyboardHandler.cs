using CefSharp;

namespace LantaDex.HMI.WebDesigner.ViewModel.handler
{
    /// <summary>
    /// Stops the browser keys that would reload the editor page and lose the open window (F5, Ctrl+R).
    /// </summary>
    public class KeyboardHandler : IKeyboardHandler
    {
        private const int VkF5 = 0x74;
        private const int VkR = 0x52;

        /// <summary>
        /// True for a reload key, which then does not reach the page.
        /// </summary>
        public bool OnPreKeyEvent(IWebBrowser chromiumWebBrowser, IBrowser browser, KeyType type, int windowsKeyCode, CefEventFlags modifiers)
        {
            if (type != KeyType.RawKeyDown)
            {
                return false;
            }
            return windowsKeyCode == VkF5 || (windowsKeyCode == VkR && (modifiers & CefEventFlags.ControlDown) != 0);
        }
    }
}
