using System;

namespace LantaDex.ReportComponent.GridControl
{
    /// <summary>
    /// The style a cell of a grid control is drawn with: a copy of the model's style that drawing
    /// may change without touching the cell.
    /// </summary>
    public class GridRenderStyleInfo : GridStyleInfo
    {
        public GridRenderStyleInfo(GridControlBase grid, GridStyleInfo modelStyle)
            : base(modelStyle)
        {
            GridControl = grid;
            ModelStyle = modelStyle;
            Identity = new GridRenderStyleIdentity(modelStyle);
        }

        /// <summary>The grid control drawing the cell.</summary>
        public GridControlBase GridControl { get; private set; }

        /// <summary>The style of the cell in the model; writing it writes the cell.</summary>
        public GridStyleInfo ModelStyle { get; private set; }

        /// <summary>The editor of the cell's kind.</summary>
        public IGridCellRenderer CellRenderer
        {
            get { return GridControl.CellRenderers[CellType]; }
        }

        /// <summary>The cell.</summary>
        public RowColumnIndex CellRowColumnIndex
        {
            get { return new RowColumnIndex(ModelStyle.RowIndex, ModelStyle.ColumnIndex); }
        }

        /// <summary>
        /// The value as text, a formula with its "=".
        /// </summary>
        public string GetText(object value)
        {
            return value == null ? string.Empty : Convert.ToString(value, GetCulture(true));
        }

        private sealed class GridRenderStyleIdentity : StyleInfoIdentityBase
        {
            private readonly GridStyleInfo modelStyle;

            public GridRenderStyleIdentity(GridStyleInfo modelStyle)
            {
                this.modelStyle = modelStyle;
            }

            public override IStyleInfo[] GetBaseStyles(IStyleInfo thisStyleInfo)
            {
                return modelStyle.GetBaseStyles();
            }
        }
    }

    /// <summary>
    /// Gives the render styles of the cells of a grid control.
    /// </summary>
    public class GridRenderStyleInfoCollection
    {
        private readonly GridControlBase grid;

        public GridRenderStyleInfoCollection(GridControlBase grid)
        {
            this.grid = grid;
        }

        /// <summary>The style the cell is drawn with.</summary>
        public GridRenderStyleInfo GetRenderStyleInfo(int rowIndex, int columnIndex)
        {
            return grid.GetRenderStyleInfo(rowIndex, columnIndex);
        }
    }

    /// <summary>
    /// A cell about to be drawn.
    /// </summary>
    public class GridPrepareRenderCellEventArgs : EventArgs
    {
        public GridPrepareRenderCellEventArgs(int rowIndex, int columnIndex, GridRenderStyleInfo style)
        {
            Cell = new RowColumnIndex(rowIndex, columnIndex);
            Style = style;
        }

        public RowColumnIndex Cell { get; private set; }

        public GridRenderStyleInfo Style { get; private set; }
    }

    /// <summary>
    /// The selection changed.
    /// </summary>
    public class GridSelectionChangedEventArgs : EventArgs
    {
        public GridSelectionChangedEventArgs(GridRangeInfo range, GridSelectionReason reason)
        {
            Range = range;
            Reason = reason;
        }

        public GridRangeInfo Range { get; private set; }

        public GridSelectionReason Reason { get; private set; }
    }
}
