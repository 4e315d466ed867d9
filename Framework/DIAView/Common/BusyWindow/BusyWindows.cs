using System;
using System.Windows;
using System.Windows.Controls;
using DIAView.Common.BusyWindow.Enum;

namespace DIAView.Common.BusyWindow
{
    /// <summary>
    /// A small window that tells the user a long task is running: its header and a moving bar.
    /// </summary>
    public class BusyWindows : Window
    {
        public BusyWindows(bool isBusy, string header, AnimationTypes animationType)
        {
            AnimationType = animationType;
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            var panel = new StackPanel { Margin = new Thickness(16), MinWidth = 240 };
            panel.Children.Add(new TextBlock { Text = header ?? string.Empty, Margin = new Thickness(0, 0, 0, 8) });
            panel.Children.Add(new ProgressBar { IsIndeterminate = isBusy, Height = 12 });
            Content = panel;
        }

        /// <summary>
        /// The animation asked for.
        /// </summary>
        public AnimationTypes AnimationType { get; }
    }

    /// <summary>
    /// The busy window of the main window, shown while a task runs.
    /// </summary>
    public static class BusyIndicator
    {
        private static BusyWindows _window;

        /// <summary>
        /// Shows the busy window (modeless) over the main window.
        /// </summary>
        public static void ShowBusyIndicator(string header = "")
        {
            OpenBusyIndicator(true, header, AnimationTypes.DoubleBounce);
        }

        /// <summary>
        /// Shows the busy window (modeless) over the main window, with that animation.
        /// </summary>
        public static void OpenBusyIndicator(bool isBusy, string header, AnimationTypes animationType)
        {
            CloseBusyIndicator();
            _window = new BusyWindows(isBusy, header, animationType);
            if (Application.Current != null && Application.Current.MainWindow != null && Application.Current.MainWindow.IsVisible)
            {
                _window.Owner = Application.Current.MainWindow;
            }
            _window.Show();
        }

        /// <summary>
        /// Closes the busy window.
        /// </summary>
        public static void CloseBusyIndicator()
        {
            if (_window != null)
            {
                _window.Close();
                _window = null;
            }
        }

        /// <summary>
        /// Closes the busy window once the work queued before it is done.
        /// </summary>
        public static void EndCloseBusyIndicator()
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null)
            {
                CloseBusyIndicator();
                return;
            }
            dispatcher.BeginInvoke(new Action(CloseBusyIndicator), System.Windows.Threading.DispatcherPriority.Background);
        }

        /// <summary>
        /// Shows the busy window with that header, runs the action (on the UI thread, once the window is drawn),
        /// then closes the window.
        /// </summary>
        public static void BusyIndicatorWindow(Action action, string header)
        {
            ShowBusyIndicator(header);
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null)
            {
                try
                {
                    action();
                }
                finally
                {
                    CloseBusyIndicator();
                }
                return;
            }
            dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    action();
                }
                finally
                {
                    CloseBusyIndicator();
                }
            }), System.Windows.Threading.DispatcherPriority.Background);
        }
    }
}
