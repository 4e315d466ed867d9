using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using LantaDex.RTDB.Config.Remoting.OPCUA.ViewModel;
using LantaDex.RTDB.Config.Resources;

namespace LantaDex.RTDB.Config.Remoting.OPCUA.View
{
    /// <summary>
    /// The connection settings of the OPC UA server: port, anonymous access, user and security policy.
    /// </summary>
    public class OpcUABasicConfigurationView : Window
    {
        public OpcUABasicConfigurationView(UAConfigurationViewMode viewModel)
        {
            DataContext = viewModel;
            Title = Resource.OpcUa;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            var grid = new Grid { Margin = new Thickness(10) };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(200) });
            AddRow(grid, Resource.Port, new TextBox(), TextBox.TextProperty, "Port");
            AddRow(grid, Resource.Anonymous, new CheckBox(), CheckBox.IsCheckedProperty, "AllowAnonymous");
            AddRow(grid, Resource.User, new TextBox(), TextBox.TextProperty, "UserName");
            AddRow(grid, Resource.Password, new TextBox(), TextBox.TextProperty, "Password");
            AddRow(grid, Resource.SecurityPolicy, new ComboBox { ItemsSource = new[] { "None", "Basic128Rsa15", "Basic256", "Basic256Sha256" } }, ComboBox.SelectedItemProperty, "SecurityPolicy");
            var ok = new Button { Content = Resource.OK, MinWidth = 75, IsDefault = true, Margin = new Thickness(0, 8, 5, 0) };
            ok.Click += (sender, e) =>
            {
                viewModel.IsChanged = true;
                DialogResult = true;
            };
            var cancel = new Button { Content = Resource.Cancel, MinWidth = 75, IsCancel = true, Margin = new Thickness(0, 8, 0, 0) };
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            var panel = new StackPanel();
            panel.Children.Add(grid);
            panel.Children.Add(buttons);
            Content = panel;
        }

        private static void AddRow(Grid grid, string label, FrameworkElement editor, DependencyProperty property, string path)
        {
            int row = grid.RowDefinitions.Count;
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            var text = new TextBlock { Text = label, Margin = new Thickness(0, 3, 10, 3), VerticalAlignment = VerticalAlignment.Center };
            editor.Margin = new Thickness(0, 3, 0, 3);
            editor.SetBinding(property, new Binding(path) { Mode = BindingMode.TwoWay });
            Grid.SetRow(text, row);
            Grid.SetRow(editor, row);
            Grid.SetColumn(editor, 1);
            grid.Children.Add(text);
            grid.Children.Add(editor);
        }
    }
}
