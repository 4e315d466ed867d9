using System.Windows.Controls;
using LantaDex.ReportComponent.GridControl;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Joins the formula bar to a grid: it shows the current cell's text (a formula with its
    /// "="), and text typed there and confirmed with Enter goes into the cell.
    /// </summary>
    public class GridTextBoxBinder
    {
        private GridControlBase grid;
        private TextBox textBox;

        /// <summary>
        /// Joins the text box to the grid.
        /// </summary>
        public void Wire(GridControlBase grid, TextBox textBox)
        {
            Unwire();
            this.grid = grid;
            this.textBox = textBox;
            grid.CurrentCellChanged += Grid_CurrentCellChanged;
            grid.CurrentCellEditingComplete += Grid_CurrentCellChanged;
            textBox.KeyDown += TextBox_KeyDown;
            Show();
        }

        /// <summary>
        /// Lets go of the grid and the text box.
        /// </summary>
        public void Unwire()
        {
            if (grid != null)
            {
                grid.CurrentCellChanged -= Grid_CurrentCellChanged;
                grid.CurrentCellEditingComplete -= Grid_CurrentCellChanged;
            }
            if (textBox != null)
            {
                textBox.KeyDown -= TextBox_KeyDown;
            }
            grid = null;
            textBox = null;
        }

        private void Grid_CurrentCellChanged(object sender, DeltaRoutedEventArgs args)
        {
            Show();
        }

        private void Show()
        {
            if (grid == null || textBox == null)
            {
                return;
            }
            GridCurrentCell cell = grid.CurrentCell;
            textBox.Text = cell.HasCurrentCell ? grid.Model[cell.RowIndex, cell.ColumnIndex].Text : string.Empty;
        }

        private void TextBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key != System.Windows.Input.Key.Enter || grid == null || !grid.CurrentCell.HasCurrentCell)
            {
                return;
            }
            GridCurrentCell cell = grid.CurrentCell;
            GridStyleInfo style = grid.Model[cell.RowIndex, cell.ColumnIndex];
            if (!style.ReadOnly || grid.Model.IgnoreReadOnly)
            {
                grid.Model.ApplyCellText(style, textBox.Text);
                grid.InvalidateCell(GridRangeInfo.Cell(cell.RowIndex, cell.ColumnIndex));
            }
            e.Handled = true;
        }
    }

    /// <summary>
    /// Shows the name of the grid's current cell (e.g. "B3") in a text box.
    /// </summary>
    public class GridTextBoxInfoBinder
    {
        private GridControlBase grid;
        private TextBox textBox;

        /// <summary>
        /// Joins the text box to the grid.
        /// </summary>
        public void Wire(GridControlBase grid, TextBox textBox)
        {
            Unwire();
            this.grid = grid;
            this.textBox = textBox;
            grid.CurrentCellChanged += Grid_CurrentCellChanged;
            Show();
        }

        /// <summary>
        /// Lets go of the grid and the text box.
        /// </summary>
        public void Unwire()
        {
            if (grid != null)
            {
                grid.CurrentCellChanged -= Grid_CurrentCellChanged;
            }
            grid = null;
            textBox = null;
        }

        private void Grid_CurrentCellChanged(object sender, DeltaRoutedEventArgs args)
        {
            Show();
        }

        private void Show()
        {
            if (grid == null || textBox == null)
            {
                return;
            }
            GridCurrentCell cell = grid.CurrentCell;
            textBox.Text = cell.HasCurrentCell && cell.RowIndex > 0 && cell.ColumnIndex > 0
                ? GridRangeInfo.GetAlphaLabel(cell.ColumnIndex) + cell.RowIndex
                : string.Empty;
        }
    }
}
