using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace LantaDex.ReportComponent.GridControl
{
    /// <summary>
    /// The grid control: shows a GridModel. It keeps the model, the current cell and the
    /// selection, and raises the grid events; the drawing is left to WPF's control template.
    /// </summary>
    public partial class GridControlBase : Control
    {
        private GridModel model;

        public GridControlBase()
        {
            Model = new GridModel();
            CurrentCell = new GridCurrentCell(this);
            RenderStyles = new GridRenderStyleInfoCollection(this);
            HeaderBackgroundBrush = new SolidColorBrush(Color.FromRgb(0xF0, 0xF0, 0xF0));
        }

        #region Model

        /// <summary>The model shown; setting it shows another model.</summary>
        public GridModel Model
        {
            get { return model; }
            set
            {
                if (model == value)
                {
                    return;
                }
                if (model != null)
                {
                    model.QueryCellInfo -= Model_QueryCellInfo;
                    model.CellsInvalidated -= Model_CellsInvalidated;
                }
                model = value ?? new GridModel();
                model.QueryCellInfo += Model_QueryCellInfo;
                model.CellsInvalidated += Model_CellsInvalidated;
                InvalidateVisual();
            }
        }

        /// <summary>The row sizes of the model.</summary>
        public GridLineSizeCollection RowHeights
        {
            get { return Model.RowHeights; }
        }

        /// <summary>The column sizes of the model.</summary>
        public GridLineSizeCollection ColumnWidths
        {
            get { return Model.ColumnWidths; }
        }

        /// <summary>Rows of the model, the header included.</summary>
        public int RowCount
        {
            get { return Model.RowCount; }
        }

        /// <summary>Columns of the model, the header included.</summary>
        public int ColumnCount
        {
            get { return Model.ColumnCount; }
        }

        /// <summary>The brush of the header cells.</summary>
        public Brush HeaderBackgroundBrush { get; set; }

        private void Model_QueryCellInfo(object sender, GridQueryCellInfoEventArgs e)
        {
            OnQueryCellInfo(e);
        }

        private void Model_CellsInvalidated(object sender, GridRangeEventArgs e)
        {
            InvalidateVisual();
        }

        /// <summary>
        /// Fills the style of a cell being read; the base does nothing.
        /// </summary>
        protected virtual void OnQueryCellInfo(GridQueryCellInfoEventArgs e)
        {
        }

        /// <summary>
        /// Adjusts the style of a cell about to be drawn; the base does nothing.
        /// </summary>
        protected virtual void OnPrepareRenderCell(GridPrepareRenderCellEventArgs e)
        {
        }

        /// <summary>
        /// The style a cell is drawn with: the model's style, adjusted by OnPrepareRenderCell.
        /// </summary>
        public GridRenderStyleInfo GetRenderStyleInfo(int rowIndex, int columnIndex)
        {
            GridRenderStyleInfo style = new GridRenderStyleInfo(this, Model[rowIndex, columnIndex]);
            OnPrepareRenderCell(new GridPrepareRenderCellEventArgs(rowIndex, columnIndex, style));
            return style;
        }

        /// <summary>
        /// The style a cell is drawn with.
        /// </summary>
        public GridRenderStyleInfo GetRenderStyleInfo(RowColumnIndex cell)
        {
            return GetRenderStyleInfo(cell.RowIndex, cell.ColumnIndex);
        }

        /// <summary>The styles cells are drawn with.</summary>
        public GridRenderStyleInfoCollection RenderStyles { get; private set; }

        #endregion

        #region Current cell and selection

        /// <summary>The current cell.</summary>
        public GridCurrentCell CurrentCell { get; private set; }

        /// <summary>Raised when the selection changed.</summary>
        public event EventHandler<GridSelectionChangedEventArgs> SelectionChanged;

        /// <summary>
        /// Selects a range and tells OnSelectionChanged.
        /// </summary>
        public void SelectRange(GridRangeInfo range, GridSelectionReason reason)
        {
            Model.SelectedRanges.Clear();
            if (range != null && !range.IsEmpty)
            {
                Model.SelectedRanges.Add(range);
            }
            OnSelectionChanged(new GridSelectionChangedEventArgs(range, reason));
        }

        /// <summary>
        /// Called after the selection changed; raises SelectionChanged.
        /// </summary>
        protected virtual void OnSelectionChanged(GridSelectionChangedEventArgs e)
        {
            EventHandler<GridSelectionChangedEventArgs> handler = SelectionChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>Raised after the current cell's edit was saved.</summary>
        public event GridRoutedEventHandler CurrentCellEditingComplete;

        /// <summary>
        /// Called after the current cell's edit was saved; raises CurrentCellEditingComplete.
        /// </summary>
        protected virtual void OnCurrentCellEditingComplete(DeltaRoutedEventArgs e)
        {
            GridRoutedEventHandler handler = CurrentCellEditingComplete;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        internal void RaiseCurrentCellEditingComplete()
        {
            OnCurrentCellEditingComplete(new DeltaRoutedEventArgs());
        }

        #endregion

        #region Drawing

        /// <summary>
        /// Asks for the cells of the range to be drawn again.
        /// </summary>
        public void InvalidateCell(GridRangeInfo range)
        {
            InvalidateVisual();
        }

        /// <summary>
        /// Asks for a cell to be drawn again.
        /// </summary>
        public void InvalidateCell(RowColumnIndex cell)
        {
            InvalidateVisual();
        }

        #endregion
    }
}
