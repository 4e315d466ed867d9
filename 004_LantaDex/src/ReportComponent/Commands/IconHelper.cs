/*
 * Removes the icon from a WPF window's title bar by changing the window's Win32 extended style and
 * refreshing its frame.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;
using System.Windows.Interop;

namespace LantaDex.ReportComponent.Commands
{
    public static class IconHelper
    {
        const int GWL_EXSTYLE = -20;
        /// <summary>
        /// Adding WS_EX_DLGMODALFRAME to the extended style draws the window frame without a system
        /// icon.
        /// </summary>
        const int WS_EX_DLGMODALFRAME = 0x0001;
        const int SWP_NOSIZE = 0x0001;
        const int SWP_NOMOVE = 0x0002;
        const int SWP_NOZORDER = 0x0004;
        /// <summary>
        /// FRAMECHANGED makes the window recompute its non-client area. NOMOVE, NOSIZE and NOZORDER
        /// make SetWindowPos ignore its zero position, size and insert-after arguments.
        /// </summary>
        const int SWP_FRAMECHANGED = 0x0020;
        const uint WM_SETICON = 0x0080;

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hwnd, int index);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hwnd, int index, int newStyle);

        [DllImport("user32.dll")]
        private static extern bool SetWindowPos(IntPtr hwnd, IntPtr hwndInsertAfter, int x, int y, int width, int height, uint flags);

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hwnd, UInt32 msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// The handle is IntPtr.Zero until the window's HWND exists, so this only works once the
        /// window's source is initialized.
        /// </summary>
        public static void RemoveIcon(Window window)
        {
            //Get the Window Handle
            IntPtr hwnd = new WindowInteropHelper(window).Handle;

            //Change Extended Window Style to No Icon
            int extendedStyle = GetWindowLong(hwnd, GWL_EXSTYLE);
            // The current extended style is read and ORed with the flag, so the window's other
            // extended styles are kept.
            SetWindowLong(hwnd, GWL_EXSTYLE, extendedStyle | WS_EX_DLGMODALFRAME);

            //Update the window’s non-client area to reflect the changes
            SetWindowPos(hwnd, IntPtr.Zero, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE | SWP_NOZORDER | SWP_FRAMECHANGED);
        }
    }
}
