using System.Windows;
using System.Windows.Controls;

namespace LantaDex.IOC.BB.Views
{
    /// <summary>
    /// Asks the user to confirm a message: OK sets WindowResult to true, Cancel or closing to false.
    /// </summary>
    public class ResetAlarmWindow : Window
    {
        public ResetAlarmWindow(string message)
        {
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            WindowResult = false;

            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            Button ok = new Button { Content = "OK", MinWidth = 75, Margin = new Thickness(0, 0, 8, 0), IsDefault = true };
            Button cancel = new Button { Content = "Cancel", MinWidth = 75, IsCancel = true };
            ok.Click += (s, e) => { WindowResult = true; Close(); };
            cancel.Click += (s, e) => { WindowResult = false; Close(); };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);

            StackPanel panel = new StackPanel { Margin = new Thickness(16) };
            panel.Children.Add(new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap, MaxWidth = 360, Margin = new Thickness(0, 0, 0, 16) });
            panel.Children.Add(buttons);
            Content = panel;
        }

        /// <summary>True when the user confirmed.</summary>
        public bool WindowResult { get; private set; }
    }
}
