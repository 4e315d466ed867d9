using System.Collections.Generic;
using LantaDex.ReportComponent.Interfaces;

namespace LantaDex.ReportComponent.GridControl
{
    /// <summary>
    /// The cells of a grid bound to variables: text committed to a bound cell is handed to
    /// <see cref="VariableBinding"/> with the cell's variable path.
    /// </summary>
    public class GridBindingCell
    {
        private readonly Dictionary<RowColumnIndex, string> _cells = new Dictionary<RowColumnIndex, string>();

        public GridBindingCell(GridModel model)
        {
            model.CommittedCellInfo += Model_CommittedCellInfo;
        }

        /// <summary>Where committed values go; none are handed on while it is null.</summary>
        public IVariableChangeBinding VariableBinding { get; set; }

        /// <summary>
        /// Binds the cell (grid row and column) to the variable; a cell bound again takes the new path.
        /// </summary>
        public void RegisterCellToVariable(int rowIndex, int columnIndex, string variablePath)
        {
            _cells[new RowColumnIndex(rowIndex, columnIndex)] = variablePath;
        }

        /// <summary>Unbinds every cell.</summary>
        public void Clear()
        {
            _cells.Clear();
        }

        private void Model_CommittedCellInfo(object sender, GridCommitCellInfoEventArgs e)
        {
            string variablePath;
            if (VariableBinding != null && _cells.TryGetValue(e.Cell, out variablePath))
            {
                VariableBinding.NotifyHMIReport(e.Style.Text, variablePath);
            }
        }
    }
}
