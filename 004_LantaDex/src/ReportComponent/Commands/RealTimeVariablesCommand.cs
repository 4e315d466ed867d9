/*
 * Lets the user pick a real-time variable and writes a formula that reads it into the current
 * cell. Before the picker opens, the active sheet is scanned. If the active model is not among the
 * tabs, or any checked string or formula cell uses a history function, a tip is shown and the
 * command ends. On confirmation the cell gets a #GetNumValue call with the chosen name, is
 * redrawn, and the control is marked changed.
 */
using LantaDex.IOC.BB.Helper;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.GridFormulas;
using LantaDex.ReportComponent.XlsIo;
using NPOI.SS.UserModel;
using System;
using System.Linq;
using System.Text;
using System.Windows;

namespace LantaDex.ReportComponent.Commands
{
    public class RealTimeVariablesCommand: CommandBase<DiaViewMainControl>
    {
        #region
        public RealTimeVariablesCommand(DiaViewMainControl excelEditorControl)
            : base(excelEditorControl)
        {

        }
        #endregion

        #region Private methods
        /// <summary>
        /// Returns true only when no checked cell uses a history function. CheckOriginConfict takes
        /// 1-based row and column numbers, hence the +1 on NPOI's 0-based indices, and only cells
        /// it accepts are examined. Formula cells get '=' prepended so both cell types share the
        /// prefix test, and that first character is removed before HistoryFunctionEngine is asked.
        /// Empty text, and text not starting with '=' or '#', is skipped.
        /// </summary>
        private bool LoadSheetForTag()
        {
            
            if (AssociatedControl.TabItems.IndexOf(AssociatedControl.ActiveModel) <= -1)
            {
                return false;
            }

            var sheetModel = AssociatedControl.ActiveModel;
            
            var sheets = sheetModel.Sheet;
            // Enumerating the sheet yields its rows, which are cast to IRow to reach their cells.
            foreach (var sh in sheets)
            {
                foreach (var cell in ((IRow)sh).Cells)
                {
                    if (SubReportRangeVerification.CheckOriginConfict(cell.RowIndex+1, cell.ColumnIndex+1, sheetModel.ModelObject.SubReportTemplates))
                    {
                        if (cell.CellType == CellType.String || cell.CellType == CellType.Formula)
                        {
                            string formula = "";
                            if (cell.CellType == CellType.String)
                            {
                                formula = cell.StringCellValue;
                            }
                            else if (cell.CellType == CellType.Formula)
                            {
                                formula = "=" + cell.CellFormula;
                            }
                            if (string.IsNullOrEmpty(formula))
                            {
                                continue;
                            }
                            if (formula.StartsWith("=") || formula.StartsWith("#"))
                            {
                                if (HistoryFunctionEngine.GetInstance().IsContainFunc(formula.Substring(1)))
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }

            return true;
        }
        #endregion

        #region Protected methods

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void ExecuteCommand(object parameter)
        {
            if (!LoadSheetForTag())
            {
                MessageBox.Show(GetResource("IOC_BB_HistoryAddToRealTime"), GetResource("IOC_BB_TipCaption"));
                return;
            }
            RealTimeVariableWindow mainWin = new RealTimeVariableWindow(this.AssociatedControl.GetRealTimeVariableSource(), this.AssociatedControl);
            bool? result = mainWin.ShowDialog();
            if (result == true)
            {
                // Row 0 and column 0 are header cells and are never written; returning there also
                // skips the base call.
                if (this.AssociatedControl.ActiveGrid.CurrentCell !=null)
                {
                    if (this.AssociatedControl.ActiveGrid.CurrentCell.RowIndex == 0 || this.AssociatedControl.ActiveGrid.CurrentCell.ColumnIndex == 0)
                    {
                        return;
                    }
                    var currentCell = this.AssociatedControl.ActiveGrid.CurrentCell;
                    // For a variable named Tank1 the cell value becomes #GetNumValue("Tank1").
                    this.AssociatedControl.ActiveGrid.Model[currentCell.RowIndex, currentCell.ColumnIndex].CellValue = "#GetNumValue(\"" + mainWin.SelectVariable + "\")";
                    this.AssociatedControl.ActiveGrid.Model.InvalidateCell(GridRangeInfo.Cell(currentCell.RowIndex, currentCell.ColumnIndex));
                    AssociatedControl.IsChange = true;
                }
            }
            base.ExecuteCommand(parameter);
        }
        #endregion
        /// <summary>
        /// An application-level resource with this key wins; otherwise the resource manager's
        /// string is returned.
        /// </summary>
        internal string GetResource(string keyName)
        {
            if (Application.Current.Resources != null && Application.Current.Resources.Contains(keyName))
            {
                return Application.Current.Resources[keyName].ToString();
            }
            return LantaDex.IOC.BB.Resources.Resource.ResourceManager.GetString(keyName);
        }
    }
}
