using System;
using System.Windows;
using System.Windows.Controls;

namespace DVStudio.View
{
    /// <summary>
    /// Asks for a name: the text starts as the default name; OK is refused while the validation
    /// gives a message (shown under the text), and closes the dialog with true otherwise.
    /// </summary>
    public class NameWindow : Window
    {
        private readonly TextBox _nameBox;
        private readonly TextBlock _message;
        private readonly Func<string, string> _validate;

        public NameWindow(string title, string defaultName, Func<string, string> validate)
        {
            _validate = validate;
            Title = title;
            Width = 320;
            SizeToContent = SizeToContent.Height;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Owner = Application.Current?.MainWindow;
            _nameBox = new TextBox { Text = defaultName, Margin = new Thickness(4) };
            _message = new TextBlock { Foreground = System.Windows.Media.Brushes.Red, Margin = new Thickness(4), TextWrapping = TextWrapping.Wrap };
            var ok = new Button { Content = DVStudio.Resources.Resource.ButtonOK, MinWidth = 75, Margin = new Thickness(4), IsDefault = true };
            ok.Click += OnOk;
            var cancel = new Button { Content = DVStudio.Resources.Resource.ButtonCancel, MinWidth = 75, Margin = new Thickness(4), IsCancel = true };
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            var panel = new StackPanel { Margin = new Thickness(8) };
            panel.Children.Add(_nameBox);
            panel.Children.Add(_message);
            panel.Children.Add(buttons);
            Content = panel;
            Loaded += (s, e) => { _nameBox.Focus(); _nameBox.SelectAll(); };
        }

        /// <summary>
        /// The name entered (valid once the dialog closed with true).
        /// </summary>
        public new string Name
        {
            get { return _nameBox.Text.Trim(); }
        }

        private void OnOk(object sender, RoutedEventArgs e)
        {
            string message = _validate == null ? null : _validate(Name);
            if (!string.IsNullOrEmpty(message))
            {
                _message.Text = message;
                return;
            }
            DialogResult = true;
        }
    }
}
