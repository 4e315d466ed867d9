using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace DIAView.Common.Helpers
{
    /// <summary>
    /// The shared behaviour of the configuration grids: row numbers in the row headers, refresh, sorting and
    /// the width of the last column.
    /// </summary>
    public static class DataGridCustomStyles
    {
        /// <summary>
        /// Writes each realized row's number (from 1) in its header.
        /// </summary>
        public static void RefreshDataGridRowNumbers(this DataGrid dataGrid)
        {
            if (dataGrid == null)
            {
                return;
            }
            for (int i = 0; i < dataGrid.Items.Count; i++)
            {
                var row = dataGrid.ItemContainerGenerator.ContainerFromIndex(i) as DataGridRow;
                if (row != null)
                {
                    row.Header = (i + 1).ToString();
                }
            }
        }

        /// <summary>
        /// Rebuilds the grid's rows from its items, then numbers them.
        /// </summary>
        public static void Refresh(this DataGrid dataGrid)
        {
            if (dataGrid == null)
            {
                return;
            }
            var editable = (IEditableCollectionView)dataGrid.Items;
            if (editable.IsEditingItem || editable.IsAddingNew)
            {
                dataGrid.CommitEdit(DataGridEditingUnit.Row, true);
            }
            dataGrid.Items.Refresh();
            dataGrid.UpdateLayout();
            RefreshDataGridRowNumbers(dataGrid);
        }

        /// <summary>
        /// Sorts the grid on the clicked column (ascending, then descending) and numbers the rows again.
        /// </summary>
        public static void Sorting(DataGrid dataGrid, DataGridSortingEventArgs e)
        {
            if (dataGrid == null || e == null || e.Column == null)
            {
                return;
            }
            string path = e.Column.SortMemberPath;
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            e.Handled = true;
            var direction = e.Column.SortDirection != ListSortDirection.Ascending
                ? ListSortDirection.Ascending : ListSortDirection.Descending;
            foreach (var column in dataGrid.Columns.Where(c => c != e.Column))
            {
                column.SortDirection = null;
            }
            e.Column.SortDirection = direction;
            var view = CollectionViewSource.GetDefaultView(dataGrid.ItemsSource ?? dataGrid.Items);
            if (view != null)
            {
                using (view.DeferRefresh())
                {
                    view.SortDescriptions.Clear();
                    view.SortDescriptions.Add(new SortDescription(path, direction));
                }
            }
            RefreshDataGridRowNumbers(dataGrid);
        }

        /// <summary>
        /// Lets the last visible column fill the rest of the grid's width.
        /// </summary>
        public static void UpdateLastColumnWidth(DataGrid dataGrid)
        {
            var last = dataGrid?.Columns.Where(c => c.Visibility == Visibility.Visible).OrderBy(c => c.DisplayIndex).LastOrDefault();
            if (last != null)
            {
                last.MinWidth = Math.Max(last.MinWidth, last.ActualWidth);
                last.Width = new DataGridLength(1, DataGridLengthUnitType.Star);
            }
        }

        /// <summary>
        /// The nearest element of that type around the given one in the visual tree (the element itself, or one of
        /// its parents); null when there is none.
        /// </summary>
        public static object FindDescendant(object element, Type type)
        {
            var current = element as DependencyObject;
            while (current != null && !type.IsInstanceOfType(current))
            {
                current = current is Visual ? VisualTreeHelper.GetParent(current) : LogicalTreeHelper.GetParent(current);
            }
            return current;
        }
    }
}
