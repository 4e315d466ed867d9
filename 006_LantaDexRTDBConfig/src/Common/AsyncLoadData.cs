using System.Windows;
using System.Windows.Controls;

namespace LantaDex.RTDB.Config.Common
{
    /// <summary>
    /// A small progress window shown while work runs on another thread: a bar of a given number of
    /// steps and a label naming the current step. The caller moves both and closes the window.
    /// </summary>
    public class AsyncLoadData : Window
    {
        /// <summary>
        /// A bar from 0 to maximum steps.
        /// </summary>
        public AsyncLoadData(int maximum)
        {
            Bar = new ProgressBar { Minimum = 0, Maximum = maximum, Height = 20, Margin = new Thickness(10, 10, 10, 4) };
            ProgressLabel = new Label { Margin = new Thickness(10, 0, 10, 10) };
            var panel = new StackPanel();
            panel.Children.Add(Bar);
            panel.Children.Add(ProgressLabel);
            Content = panel;
            Width = 360;
            SizeToContent = SizeToContent.Height;
            ResizeMode = ResizeMode.NoResize;
            WindowStyle = WindowStyle.ToolWindow;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ShowInTaskbar = false;
        }

        /// <summary>
        /// The progress bar (Value is the step reached).
        /// </summary>
        public ProgressBar Bar { get; }

        /// <summary>
        /// The text of the current step.
        /// </summary>
        public Label ProgressLabel { get; }
    }
}
