using System;
using System.Runtime.InteropServices;

namespace UserProjectSetting
{
    /// <summary>
    /// Windows calls the tool makes.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Brings the window to the front, restoring it when minimised.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern void SwitchToThisWindow(IntPtr hWnd, bool fAltTab);
    }
}
