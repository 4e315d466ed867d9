using LantaDex.RTDB.Config.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace LantaDex.RTDB.Config.ProjectConfig.View
{
    /// <summary>
    /// The web server page of the project configuration (its data context is a WebConfigParameter).
    /// </summary>
    public class WebConfig : UserControl
    {
        public WebConfig()
        {
            var grid = new Grid { Margin = new Thickness(10) };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(200) });
            AddRow(grid, Resource.StartWebServer, new CheckBox(), CheckBox.IsCheckedProperty, "IsStartWebServer");
            AddRow(grid, Resource.IpAddress, new TextBox(), TextBox.TextProperty, "WebIP");
            AddRow(grid, Resource.Port, new TextBox(), TextBox.TextProperty, "WebPort");
            AddRow(grid, Resource.Https, new CheckBox(), CheckBox.IsCheckedProperty, "IsSupportWebHttps");
            Content = grid;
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
