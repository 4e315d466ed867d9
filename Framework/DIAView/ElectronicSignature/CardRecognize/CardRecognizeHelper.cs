using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace DIAView.ElectronicSignature.CardRecognize
{
    /// <summary>
    /// A user and the number of the card they sign in with.
    /// </summary>
    public class UserCardModel
    {
        public int UserId { get; set; }

        public string UserName { get; set; }

        /// <summary>
        /// The text of the user's type.
        /// </summary>
        public string UserType { get; set; }

        public string CardNo { get; set; }
    }

    /// <summary>
    /// The card sign-in settings window.
    /// </summary>
    public static class CardRecognizeHelper
    {
        /// <summary>
        /// Shows whether card sign-in is on, the reader's port, and each user's card number (typed in: the reader
        /// itself is a device outside the designer); true when OK kept changes.
        /// </summary>
        public static bool ShowConfigWindow(Window owner, UserLoginEquipmentInfo info, List<UserCardModel> users, Dictionary<int, string> codesAndUserNames, bool isDesign)
        {
            var enabled = new CheckBox { Content = "Card sign-in", IsChecked = info.IsEnabled, Margin = new Thickness(5) };
            var port = new TextBox { Text = info.PortName, Width = 120, Margin = new Thickness(5) };
            var baud = new TextBox { Text = info.BaudRate.ToString(), Width = 120, Margin = new Thickness(5) };
            var grid = new DataGrid { AutoGenerateColumns = false, CanUserAddRows = false, ItemsSource = users, Height = 250, Margin = new Thickness(5) };
            grid.Columns.Add(new DataGridTextColumn { Header = "User", Binding = new Binding("UserName"), IsReadOnly = true });
            grid.Columns.Add(new DataGridTextColumn { Header = "Type", Binding = new Binding("UserType"), IsReadOnly = true });
            grid.Columns.Add(new DataGridTextColumn { Header = "Card", Binding = new Binding("CardNo") { Mode = BindingMode.TwoWay } });
            var window = new Window { Owner = owner, Title = "Card", SizeToContent = SizeToContent.WidthAndHeight, WindowStartupLocation = WindowStartupLocation.CenterOwner };
            var ok = new Button { Content = "OK", MinWidth = 75, IsDefault = true, Margin = new Thickness(5) };
            ok.Click += (sender, e) =>
            {
                grid.CommitEdit(DataGridEditingUnit.Row, true);
                window.DialogResult = true;
            };
            var cancel = new Button { Content = "Cancel", MinWidth = 75, IsCancel = true, Margin = new Thickness(5) };
            var row = new StackPanel { Orientation = Orientation.Horizontal };
            row.Children.Add(enabled);
            row.Children.Add(new TextBlock { Text = "Port", VerticalAlignment = VerticalAlignment.Center });
            row.Children.Add(port);
            row.Children.Add(new TextBlock { Text = "Baud rate", VerticalAlignment = VerticalAlignment.Center });
            row.Children.Add(baud);
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            var panel = new StackPanel();
            panel.Children.Add(row);
            panel.Children.Add(grid);
            panel.Children.Add(buttons);
            window.Content = panel;
            if (window.ShowDialog() != true)
            {
                return false;
            }
            info.IsEnabled = enabled.IsChecked == true;
            info.PortName = port.Text;
            int rate;
            if (int.TryParse(baud.Text, out rate))
            {
                info.BaudRate = rate;
            }
            return true;
        }
    }
}
