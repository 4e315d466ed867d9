using System.Windows;
using System.Windows.Media;

namespace LantaDex.ReportComponent.GridControl
{
    /// <summary>
    /// What the data grid asks of the grid control showing it.
    /// </summary>
    public partial class GridControlBase
    {
        /// <summary>The nearest element of type T holding the grid (null: none).</summary>
        public T FindParentElementOfType<T>() where T : DependencyObject
        {
            DependencyObject element = this;
            while ((element = (element is Visual ? VisualTreeHelper.GetParent(element) : null) ?? LogicalTreeHelper.GetParent(element)) != null)
            {
                if (element is T)
                {
                    return (T)element;
                }
            }
            return null;
        }

        /// <summary>True when the row and the column of the cell are shown.</summary>
        public bool IsCellVisible(RowColumnIndex cell)
        {
            return ScrollRows.GetVisibleLineAtLineIndex(cell.RowIndex) != null && ScrollColumns.GetVisibleLineAtLineIndex(cell.ColumnIndex) != null;
        }

        /// <summary>Scrolls the body so that the cell shows at its top left.</summary>
        public void ScrollCellInView(int rowIndex, int columnIndex, GridScrollCurrentCellReason reason)
        {
            if (ScrollRows.GetVisibleLineAtLineIndex(rowIndex) == null && rowIndex >= Model.HeaderRows)
            {
                ScrollRows.ScrollBar.Value = Model.RowHeights.GetTotal(Model.HeaderRows, rowIndex - 1);
            }
            if (ScrollColumns.GetVisibleLineAtLineIndex(columnIndex) == null && columnIndex >= Model.HeaderColumns)
            {
                ScrollColumns.ScrollBar.Value = Model.ColumnWidths.GetTotal(Model.HeaderColumns, columnIndex - 1);
            }
            InvalidateCells();
        }

        /// <summary>Asks for the cells of the range to be drawn again, at once when immediate.</summary>
        public void InvalidateCell(GridRangeInfo range, bool immediate)
        {
            InvalidateCell(range);
            if (immediate)
            {
                UpdateLayout();
            }
        }

        /// <summary>Asks whether a column may be dragged before another (see RaiseQueryAllowDragColumn).</summary>
        public bool RaiseGridDataQueryAllowDragColumn(int column, int insertBeforeColumn, GridQueryDragColumnHeaderReason reason, GridQueryDragColumnHeaderAction action)
        {
            return RaiseQueryAllowDragColumn(column, insertBeforeColumn, reason);
        }
    }
}
