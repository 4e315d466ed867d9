using System.Collections.Generic;
using LantaDex.ReportComponent.Interfaces;

namespace LantaDex.ReportComponent.GridControl
{
    /// <summary>
    /// The cells of a sheet bound to variables: text committed to a bound cell (by the grid model)
    /// is handed to <see cref="VariableBinding"/> with the cell's variable path.
    /// </summary>
    public class GridBindingCell
    {
        private readonly Dictionary<RowColumnIndex, string> _cells = new Dictionary<RowColumnIndex, string>();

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

        /// <summary>
        /// A cell's style was committed to the grid model: a bound cell's text goes to its variable.
        /// </summary>
        internal void CellCommitted(int rowIndex, int columnIndex, GridStyleInfo style)
        {
            string variablePath;
            if (VariableBinding != null && _cells.TryGetValue(new RowColumnIndex(rowIndex, columnIndex), out variablePath))
            {
                VariableBinding.NotifyHMIReport(style.Text, variablePath);
            }
        }
    }
}
