using System.Windows;
using System.Windows.Controls;

namespace DVStudio.View
{
    /// <summary>
    /// The small bar shown at the top of the screen in full-screen mode; its button leaves the mode
    /// (the main window's full-screen command, which toggles).
    /// </summary>
    public class FullScreenModeBar : Window
    {
        public FullScreenModeBar()
        {
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            SizeToContent = SizeToContent.WidthAndHeight;
            ShowInTaskbar = false;
            Topmost = true;
            WindowStartupLocation = WindowStartupLocation.Manual;
            Top = 0;
            Loaded += (s, e) => Left = (SystemParameters.PrimaryScreenWidth - ActualWidth) / 2;
            var exit = new Button { Content = DVStudio.Resources.Resource.FullScreenModeBarExit, Padding = new Thickness(8, 2, 8, 2), Command = MainWindow.FullScreenModeCommand };
            Activated += (s, e) => exit.CommandTarget = Owner;
            Content = exit;
        }
    }
}
