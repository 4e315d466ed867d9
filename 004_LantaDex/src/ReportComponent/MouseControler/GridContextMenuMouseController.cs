/*
 * Claims right-button clicks on a grid when the cell under the pointer falls inside the current
 * selection. HitTest returns 1 for such a click and 0 for any other button or position. Its range
 * test widens whole-column, whole-row and whole-table selections to the grid's full row and column
 * counts before comparing. The mouse event handlers do nothing, so the controller only answers hit
 * tests and reports a cursor.
 */
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.Interfaces;
using System;
using System.Windows;
using System.Windows.Input;

namespace LantaDex.ReportComponent.MouseControler
{
    internal class GridContextMenuMouseController : IMouseController, IDisposable
    {
        private GridControlBase _grid;
        private Cursor _cursor;

        public GridContextMenuMouseController(GridControlBase grid)
        {
            _grid = grid;
        }

        #region IMouseController Members

        public string Name
        {
            get
            {
                return "GridContextMenuMouseController";
            }
        }

        public Cursor Cursor
        {
            get
            {
                // The grid's per-cell cursor wins unless it is the default Arrow; then the cursor
                // stored through the setter is returned, which is null until something assigns it.
                Cursor cursor = _grid.RaiseGridCellCursor();
                if (cursor == System.Windows.Input.Cursors.Arrow)
                    return _cursor;
                else
                    return cursor;
            }
            set { _cursor = value; }
        }

        public bool SupportsCancelMouseCapture
        {
            get { return false; }
        }

        public bool SupportsMouseTracking
        {
            get { return false; }
        }

        /// <summary>
        /// 鼠标右键打开菜单选项
        /// </summary>
        /// <param name="mouseEventArgs"></param>
        /// <param name="controller"></param>
        /// <returns></returns>
        public int HitTest(MouseControllerEventArgs mouseEventArgs, IMouseController controller)
        {
            if (mouseEventArgs.Button == System.Windows.Input.MouseButton.Right)
            {
                Point location = mouseEventArgs.Location;
                GridRangeInfo ranges = _grid.Model.SelectedCells;
                // An empty or missing selection ends the check before the point is converted to a
                // cell index.
                if (ranges == null || ranges.IsEmpty)
                    return 0;
                // The pixel location is mapped to a row and column index, which is then tested
                // against SelectedRanges rather than SelectedCells.
                RowColumnIndex index = _grid.PointToCellRowColumnIndex(location);
                if (IsPositionInRanges(index, _grid))
                    return 1;
            }
            return 0;
        }

        /// <summary>
        /// These handlers are empty, so mouse down, move, up and hover events change no state here.
        /// </summary>
        public void CancelMode() { }

        public void MouseDown(MouseControllerEventArgs e) { }

        public void MouseHover(MouseControllerEventArgs e) { }

        public void MouseHoverEnter(MouseEventArgs e) { }

        public void MouseHoverLeave(MouseEventArgs e) { }

        public void MouseMove(MouseControllerEventArgs e) { }

        public void MouseUp(MouseControllerEventArgs e) { }

        public void RestoreMode() { }




        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion

        /// <summary>
        /// 检查当前位置，是否是在选择选择范围内
        /// </summary>
        /// <param name="index"></param>
        /// <param name="control"></param>
        /// <returns></returns>
        private bool IsPositionInRanges(RowColumnIndex index, GridControlBase control)
        {
            int row = index.RowIndex;
            int col = index.ColumnIndex;

            // Returns true on the first range that contains the cell, and false if none does or
            // the collection is empty.
            foreach (GridRangeInfo r in control.Model.SelectedRanges)
            {
                int Top = r.Top;
                int Bottom = r.Bottom;
                int Left = r.Left;
                int Right = r.Right;
                // Example: a column selection with Left 2 and Right 3 spans rows 0 to RowCount -
                // 1, so cell (10, 3) matches when RowCount is greater than 10.
                if (r.IsCols)
                {
                    Top = 0;
                    Bottom = control.Model.RowCount - 1;
                }
                else if (r.IsRows)
                {
                    Left = 0;
                    Right = control.Model.ColumnCount - 1;
                }
                else if (r.IsTable)
                {
                    Top = 0;
                    Bottom = control.Model.RowCount - 1;
                    Left = 0;
                    Right = control.Model.ColumnCount - 1;
                }
                if (row >= Top && row <= Bottom && col >= Left && col <= Right)
                    return true;
            }
            return false;
        }
    }
}
