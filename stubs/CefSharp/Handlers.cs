// Stand-in for CefSharp: the handler interfaces a browser control asks before it shows a menu,
// opens a popup or passes on a key.
using System;

namespace CefSharp
{
    /// <summary>
    /// Decides the context menu of a page.
    /// </summary>
    public interface IContextMenuHandler
    {
        /// <summary>
        /// Called before the menu shows; the handler may change or clear the model.
        /// </summary>
        void OnBeforeContextMenu(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IMenuModel model);
    }

    /// <summary>
    /// The items of a context menu.
    /// </summary>
    public interface IMenuModel
    {
        /// <summary>
        /// The number of items.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Removes every item.
        /// </summary>
        bool Clear();
    }

    /// <summary>
    /// Decides on popups a page opens.
    /// </summary>
    public interface ILifeSpanHandler
    {
        /// <summary>
        /// Called before a popup opens; true cancels it.
        /// </summary>
        bool OnBeforePopup(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, string targetUrl);
    }

    /// <summary>
    /// Sees the keys before the page.
    /// </summary>
    public interface IKeyboardHandler
    {
        /// <summary>
        /// Called before the page gets a key; true stops it there.
        /// </summary>
        bool OnPreKeyEvent(IWebBrowser chromiumWebBrowser, IBrowser browser, KeyType type, int windowsKeyCode, CefEventFlags modifiers);
    }

    /// <summary>
    /// Kind of a key event.
    /// </summary>
    public enum KeyType
    {
        RawKeyDown,
        KeyUp,
        Char
    }

    /// <summary>
    /// Modifier keys of an event.
    /// </summary>
    [Flags]
    public enum CefEventFlags
    {
        None = 0,
        ShiftDown = 2,
        ControlDown = 4,
        AltDown = 8
    }
}
