using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using LantaDex.RTDB.Config.Remoting.Mqtt.ViewModel;

namespace LantaDex.RTDB.Config.Remoting.Mqtt.View
{
    /// <summary>
    /// The dialog of an MQTT client: its broker, identity, topic and credentials, bound to the view
    /// model; the view model's Save and Cancel close it (true once saved).
    /// </summary>
    public class MqttClientConfigView : Window
    {
        private static readonly string[] Fields =
        {
            "ProfileName", "BrokerAddress", "BrokerPort", "ClientId", "ConnectTimeout", "KeepAlive", "Topic",
            "PublishInterval", "UserName", "Password"
        };

        public MqttClientConfigView(MqttClientConfigViewModel viewModel)
        {
            DataContext = viewModel;
            Title = "MQTT";
            Width = 420;
            SizeToContent = SizeToContent.Height;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            viewModel.RequsetClose = reason =>
            {
                DialogResult = reason == CloseWindowReasonCode.Save;
                return true;
            };
            var grid = new Grid { Margin = new Thickness(8) };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            int row = 0;
            var enable = new CheckBox { Content = "Enable", Margin = new Thickness(2) };
            enable.SetBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, new Binding("Enable"));
            AddRow(grid, row++, null, enable);
            foreach (string field in Fields)
            {
                var box = new TextBox { Margin = new Thickness(2) };
                box.SetBinding(TextBox.TextProperty, new Binding(field) { ValidatesOnDataErrors = true });
                AddRow(grid, row++, field, box);
            }
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(new Button { Content = "Test", MinWidth = 75, Margin = new Thickness(4), Command = viewModel.ConnetTestCommand });
            buttons.Children.Add(new Button { Content = "OK", MinWidth = 75, Margin = new Thickness(4), IsDefault = true, Command = viewModel.SaveCommand });
            buttons.Children.Add(new Button { Content = "Cancel", MinWidth = 75, Margin = new Thickness(4), IsCancel = true, Command = viewModel.CancelCommand });
            AddRow(grid, row, null, buttons);
            Content = grid;
        }

        private static void AddRow(Grid grid, int row, string label, UIElement element)
        {
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            if (label != null)
            {
                var text = new TextBlock { Text = label, Margin = new Thickness(2, 2, 8, 2), VerticalAlignment = VerticalAlignment.Center };
                Grid.SetRow(text, row);
                grid.Children.Add(text);
            }
            Grid.SetRow(element, row);
            Grid.SetColumn(element, 1);
            grid.Children.Add(element);
        }
    }
}
