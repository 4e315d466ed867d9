using System;
using System.Windows;
using DIAView.Common.BusyWindow.Enum;

namespace DIAView.Common.Helpers
{
    /// <summary>
    /// A busy window shown while a long task runs.
    /// </summary>
    public class BusyLoading
    {
        /// <summary>
        /// Shows a window with <paramref name="message"/> over <paramref name="owner"/> and returns the action that
        /// closes it.
        /// </summary>
        public Action OpenBusyIndicator(string message, Window owner = null, AnimationTypes spinner = AnimationTypes.DoubleBounce, Action cancel = null)
        {
            var window = new Window
            {
                Content = message,
                Owner = owner,
                Tag = spinner,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStyle = WindowStyle.None,
                ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false,
                WindowStartupLocation = owner == null ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner
            };
            if (cancel != null)
            {
                window.Closed += (sender, args) => cancel();
            }

            window.Show();
            return () => window.Dispatcher.Invoke(new Action(window.Close));
        }

        /// <summary>
        /// Runs the action off the UI thread while a window with the message shows over the owner; returns when it ends.
        /// </summary>
        public static void Open(string message, Window owner, Action action)
        {
            var window = new Window
            {
                Content = message,
                Owner = owner,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStyle = WindowStyle.None,
                ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false,
                WindowStartupLocation = owner == null ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner
            };
            System.Threading.Tasks.Task.Run(action).ContinueWith(t => window.Dispatcher.BeginInvoke(new Action(window.Close)));
            window.ShowDialog();
        }
    }
}
