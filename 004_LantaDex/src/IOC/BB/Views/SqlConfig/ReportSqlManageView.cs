using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using LantaDex.IOC.BB.Resources;
using LantaDex.IOC.BB.ViewModel.SqlConfig;

namespace LantaDex.IOC.BB.Views.SqlConfig
{
    /// <summary>
    /// The report queries of the project: a row per query (name, SQL) with its edit, report links and
    /// delete; New adds a query, Save writes them all and closes.
    /// </summary>
    public class ReportSqlManageView : Window
    {
        public ReportSqlManageView(ReportSqlManageViewModel vm)
        {
            DataContext = ViewModel = vm;
            ViewModel.Saved += ViewModel_Saved;
            Title = Resource.SqlConfig_Manage;
            Width = 700;
            Height = 400;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            var grid = new DataGrid { AutoGenerateColumns = false, CanUserAddRows = false, IsReadOnly = true, ItemsSource = vm.Rows };
            grid.Columns.Add(new DataGridTextColumn { Header = Resource.SqlConfig_Name, Binding = new Binding("Name") });
            grid.Columns.Add(new DataGridTextColumn { Header = "SQL", Binding = new Binding("Sql"), Width = new DataGridLength(1, DataGridLengthUnitType.Star) });
            grid.Columns.Add(ButtonColumn(Resource.SqlConfig_Edit, "EditCommand"));
            grid.Columns.Add(ButtonColumn(Resource.SqlConfig_Reports, "RefReportCommand"));
            grid.Columns.Add(ButtonColumn(Resource.SqlConfig_Delete, "DeleteCommand"));
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(new Button { Content = Resource.SqlConfig_New, Command = vm.NewCommand, MinWidth = 75, Margin = new Thickness(4) });
            buttons.Children.Add(new Button { Content = Resource.SqlConfig_Save, Command = vm.SaveCommand, MinWidth = 75, Margin = new Thickness(4) });
            var panel = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            panel.Children.Add(buttons);
            panel.Children.Add(grid);
            Content = panel;
        }

        public ReportSqlManageViewModel ViewModel { get; }

        private void ViewModel_Saved(object sender, EventArgs e)
        {
            Close();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            ViewModel.Saved -= ViewModel_Saved;
            base.OnClosing(e);
        }

        // A column of buttons running the row's command of that name.
        private static DataGridTemplateColumn ButtonColumn(string text, string commandPath)
        {
            var button = new FrameworkElementFactory(typeof(Button));
            button.SetValue(ContentControl.ContentProperty, text);
            button.SetBinding(ButtonBase.CommandProperty, new Binding(commandPath));
            return new DataGridTemplateColumn { CellTemplate = new DataTemplate { VisualTree = button } };
        }
    }
}
