using System;

namespace LantaDex.ReportComponent.GridControl
{
    /// <summary>
    /// The cell of a grid control that has the focus, and its editing state.
    /// </summary>
    public class GridCurrentCell
    {
        private readonly GridControlBase grid;
        private IGridCellRenderer renderer;

        public GridCurrentCell(GridControlBase grid)
        {
            this.grid = grid;
            RowIndex = -1;
            ColumnIndex = -1;
        }

        /// <summary>Row of the current cell; -1 when there is none.</summary>
        public int RowIndex { get; private set; }

        /// <summary>Column of the current cell; -1 when there is none.</summary>
        public int ColumnIndex { get; private set; }

        /// <summary>The current cell.</summary>
        public RowColumnIndex CellRowColumnIndex
        {
            get { return new RowColumnIndex(RowIndex, ColumnIndex); }
        }

        /// <summary>True when there is a current cell.</summary>
        public bool HasCurrentCell
        {
            get { return RowIndex >= 0 && ColumnIndex >= 0; }
        }

        /// <summary>True when the current cell is that cell.</summary>
        public bool HasCurrentCellAt(RowColumnIndex cell)
        {
            return HasCurrentCell && cell.RowIndex == RowIndex && cell.ColumnIndex == ColumnIndex;
        }

        /// <summary>True when the current cell is that cell.</summary>
        public bool HasCurrentCellAt(int rowIndex, int columnIndex)
        {
            return HasCurrentCellAt(new RowColumnIndex(rowIndex, columnIndex));
        }

        /// <summary>True while the current cell is edited.</summary>
        public bool IsEditing { get; private set; }

        /// <summary>True when the current cell was left.</summary>
        public bool IsInDeactivated { get; private set; }

        /// <summary>The grid has no filter cells; always false.</summary>
        public bool IsInDropDownFilterCell
        {
            get { return false; }
        }

        /// <summary>The renderer editing the current cell; null when there is no current cell.</summary>
        public IGridCellRenderer Renderer
        {
            get { return renderer; }
        }

        /// <summary>
        /// Makes the cell current, ending the edit of the previous one.
        /// </summary>
        public bool MoveTo(int rowIndex, int columnIndex)
        {
            if (IsEditing)
            {
                EndEdit();
            }
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;
            IsInDeactivated = false;
            GridStyleInfo style = grid.Model[rowIndex, columnIndex];
            GridCellModelBase cellModel = grid.Model.CellModels[style.CellType];
            renderer = cellModel != null ? cellModel.CreateRenderer() : null;
            GridCellRendererBase rendererBase = renderer as GridCellRendererBase;
            if (rendererBase != null)
            {
                rendererBase.Attach(grid, rowIndex, columnIndex);
            }
            grid.RaiseCurrentCellChanged();
            grid.RaiseCurrentCellActivated();
            return true;
        }

        /// <summary>
        /// Makes the cell current.
        /// </summary>
        public bool MoveTo(RowColumnIndex cell)
        {
            return MoveTo(cell.RowIndex, cell.ColumnIndex);
        }

        /// <summary>
        /// Makes the cell current.
        /// </summary>
        public bool MoveTo(int rowIndex, int columnIndex, GridSetCurrentCellOptions options)
        {
            return MoveTo(rowIndex, columnIndex);
        }

        /// <summary>
        /// Starts editing the current cell, unless it is read-only.
        /// </summary>
        public bool BeginEdit()
        {
            if (!HasCurrentCell)
            {
                return false;
            }
            GridStyleInfo style = grid.Model[RowIndex, ColumnIndex];
            if (style.ReadOnly && !grid.Model.IgnoreReadOnly)
            {
                return false;
            }
            if (renderer == null)
            {
                MoveTo(RowIndex, ColumnIndex);
            }
            if (!grid.RaiseCurrentCellStartEditing())
            {
                return false;
            }
            IsEditing = true;
            return true;
        }

        /// <summary>
        /// Ends editing and saves the edited text into the cell.
        /// </summary>
        public bool EndEdit()
        {
            if (!IsEditing)
            {
                return true;
            }
            IsEditing = false;
            GridCellRendererBase rendererBase = renderer as GridCellRendererBase;
            if (rendererBase != null)
            {
                rendererBase.SaveChanges();
            }
            grid.RaiseCurrentCellEditingComplete();
            return true;
        }

        /// <summary>
        /// Ends editing without saving.
        /// </summary>
        public void CancelEdit()
        {
            IsEditing = false;
        }

        /// <summary>
        /// Leaves the current cell, saving its edit.
        /// </summary>
        public bool Deactivate()
        {
            EndEdit();
            IsInDeactivated = true;
            RowIndex = -1;
            ColumnIndex = -1;
            renderer = null;
            return true;
        }

        /// <summary>
        /// Brings the current cell into view; the control keeps no scroll position of its own.
        /// </summary>
        public void ScrollInView()
        {
            grid.BringIntoView();
        }
    }
}
