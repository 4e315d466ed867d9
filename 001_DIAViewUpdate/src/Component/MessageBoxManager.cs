using System;
using System.Runtime.InteropServices;
using System.Text;

namespace DIAViewUpdate.Component
{
    /// <summary>
    /// Labels the buttons of the message boxes the update shows in English, as its messages are,
    /// whatever the language of Windows: between Register and Unregister, each message box the
    /// calling thread opens is relabelled as it opens.
    /// </summary>
    public static class MessageBoxManager
    {
        private delegate IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam);

        [StructLayout(LayoutKind.Sequential)]
        private struct CWPRETSTRUCT
        {
            public IntPtr lResult;
            public IntPtr lParam;
            public IntPtr wParam;
            public uint message;
            public IntPtr hwnd;
        }

        private const int WH_CALLWNDPROCRET = 12;
        private const uint WM_INITDIALOG = 0x0110;

        [DllImport("user32.dll")]
        private static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hInstance, int threadId);

        [DllImport("user32.dll")]
        private static extern bool UnhookWindowsHookEx(IntPtr idHook);

        [DllImport("user32.dll")]
        private static extern IntPtr CallNextHookEx(IntPtr idHook, int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern bool SetDlgItemText(IntPtr hDlg, int nIDDlgItem, string lpString);

        [DllImport("kernel32.dll")]
        private static extern int GetCurrentThreadId();

        /// <summary>
        /// Button ids of the message box (IDOK...IDNO) and their labels.
        /// </summary>
        private static readonly string[] Labels = { null, "OK", "Cancel", "Abort", "Retry", "Ignore", "Yes", "No" };

        private static readonly HookProc Proc = MessageBoxHookProc;

        [ThreadStatic]
        private static IntPtr hook;

        /// <summary>
        /// Starts relabelling the message boxes of the calling thread.
        /// </summary>
        public static void Register()
        {
            if (hook == IntPtr.Zero)
            {
                hook = SetWindowsHookEx(WH_CALLWNDPROCRET, Proc, IntPtr.Zero, GetCurrentThreadId());
            }
        }

        /// <summary>
        /// Stops relabelling the message boxes of the calling thread.
        /// </summary>
        public static void Unregister()
        {
            if (hook != IntPtr.Zero)
            {
                UnhookWindowsHookEx(hook);
                hook = IntPtr.Zero;
            }
        }

        private static IntPtr MessageBoxHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            if (nCode >= 0)
            {
                CWPRETSTRUCT msg = (CWPRETSTRUCT)Marshal.PtrToStructure(lParam, typeof(CWPRETSTRUCT));
                StringBuilder className = new StringBuilder(10);
                if (msg.message == WM_INITDIALOG && GetClassName(msg.hwnd, className, className.Capacity) > 0
                    && className.ToString() == "#32770")
                {
                    for (int id = 1; id < Labels.Length; id++)
                    {
                        SetDlgItemText(msg.hwnd, id, Labels[id]);
                    }
                }
            }
            return CallNextHookEx(hook, nCode, wParam, lParam);
        }
    }
}
