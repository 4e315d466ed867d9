using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace LantaDex.RTDB.Config.Common
{
    /// <summary>
    /// Builds the tool bars and columns of the configuration tables that have no XAML of their own.
    /// </summary>
    internal static class GridViewHelper
    {
        /// <summary>
        /// A table filling the rest of a dock panel below a tool bar.
        /// </summary>
        public static DockPanel Layout(ToolBar toolBar, DataGrid dataGrid)
        {
            var panel = new DockPanel();
            DockPanel.SetDock(toolBar, Dock.Top);
            panel.Children.Add(toolBar);
            panel.Children.Add(dataGrid);
            return panel;
        }

        /// <summary>
        /// A table of rows the user edits in place (no adding or deleting rows by the grid itself).
        /// </summary>
        public static DataGrid Grid()
        {
            var grid = new DataGrid
            {
                AutoGenerateColumns = false,
                CanUserAddRows = false,
                CanUserDeleteRows = false,
                SelectionMode = DataGridSelectionMode.Extended
            };
            grid.LoadingRow += (sender, e) => e.Row.Header = e.Row.GetIndex() + 1;
            return grid;
        }

        /// <summary>
        /// Adds a button running the action.
        /// </summary>
        public static Button Button(ToolBar toolBar, string text, Action action)
        {
            var button = new Button { Content = text, Margin = new Thickness(2, 0, 2, 0) };
            button.Click += (sender, e) => action();
            toolBar.Items.Add(button);
            return button;
        }

        /// <summary>
        /// A text column bound to the path.
        /// </summary>
        public static DataGridTextColumn Text(string header, string path, bool isReadOnly = false)
        {
            return new DataGridTextColumn
            {
                Header = header,
                IsReadOnly = isReadOnly,
                SortMemberPath = path,
                Binding = new Binding(path) { Mode = isReadOnly ? BindingMode.OneWay : BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.LostFocus }
            };
        }

        /// <summary>
        /// A column choosing the path's value from the items.
        /// </summary>
        public static DataGridComboBoxColumn Combo(string header, string path, IEnumerable items)
        {
            return new DataGridComboBoxColumn
            {
                Header = header,
                SortMemberPath = path,
                ItemsSource = items,
                SelectedItemBinding = new Binding(path) { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged }
            };
        }

        /// <summary>
        /// A check box column bound to the path.
        /// </summary>
        public static DataGridCheckBoxColumn Check(string header, string path)
        {
            return new DataGridCheckBoxColumn
            {
                Header = header,
                SortMemberPath = path,
                Binding = new Binding(path) { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged }
            };
        }
    }
}
