/*
 * Opens the history-data window for the active sheet and, if the user confirms, writes the
 * expression built there into the current cell. First, LoadSheetForTag scans the sheet's cells and
 * collects the fields of history functions into _variblePaths, which are handed to the window. The
 * scan refuses the sheet when it is not in the tab list or when it holds a real-time function
 * whose object field is not "Image". In that case only a message is shown.
 */
using System.Linq;
using System.Windows;
using LantaDex.IOC.BB.Helper;
using LantaDex.ReportComponent.ViewModel;
using LantaDex.ReportComponent.GridFormulas;
using LantaDex.ReportComponent.Views;
using LantaDex.ReportComponent.GridControl;

using LantaDex.ReportComponent.Helper;
using System;
using NPOI.SS.UserModel;
using System.Collections.Generic;

namespace LantaDex.ReportComponent.Commands
{
	public class HistoryDataCommand : CommandBase<DiaViewMainControl>
	{
        /// <summary>
        /// Field paths taken from history functions in the sheet. LoadSheetForTag fills this list
        /// and the window receives it.
        /// </summary>
        List<string> _variblePaths = new List<string>(); //所有标签

        public HistoryDataCommand(DiaViewMainControl excelEditorControl) : base(excelEditorControl)
		{
		}

        /// <summary>
        /// Walks every NPOI row and cell of the active sheet. It returns false as soon as a
        /// disallowed real-time function is met, and true after a full scan.
        /// </summary>
        bool LoadSheetForTag()
        {
            if (this.AssociatedControl.TabItems.IndexOf(this.AssociatedControl.ActiveModel) > -1)
            {
                var sheetModel = this.AssociatedControl.ActiveModel;
                foreach (NPOI.SS.UserModel.IRow row in (sheetModel.Sheet))
                {
                    foreach (ICell c in row.Cells)
                    {
                        // NPOI indexes are 0-based while the grid uses row 0 and column 0 for
                        // headers, hence the +1. Only cells for which CheckOriginConfict returns
                        // true are examined further.
                        if (SubReportRangeVerification.CheckOriginConfict(c.RowIndex + 1, c.ColumnIndex + 1, sheetModel.ModelObject.SubReportTemplates))
                        {
                            if (c.CellType == CellType.String || c.CellType == CellType.Formula)
                            {
                                string cellValue = "";
                                if (c.CellType == NPOI.SS.UserModel.CellType.String)
                                {
                                    cellValue = c.StringCellValue;
                                }
                                else if (c.CellType == NPOI.SS.UserModel.CellType.Formula)
                                {
                                    // NPOI returns a formula without its leading '=', so one is
                                    // added to treat it like typed text.
                                    cellValue = '=' + c.CellFormula;
                                }
                                if (!string.IsNullOrEmpty(cellValue))
                                {
                                    if (cellValue.StartsWith("=") || cellValue.StartsWith("#"))
                                    {
                                        // The first character, '=' or '#', is stripped before
                                        // testing. History functions are checked first, so text
                                        // matching both engines counts as history.
                                        if (HistoryFunctionEngine.GetInstance().IsContainFunc(cellValue.Substring(1)))
                                        {
                                            string s = HistoryFunctionEngine.GetInstance().GetField(cellValue.Substring(1));
                                            _variblePaths.Add(s);
                                        }
                                        else if (RTVFunctionEngine.GetInstance().IsContainFuncs(cellValue.Substring(1)))
                                        {
                                            //#RTV(标签名,报表中的列名/条件,实时数据库中的列名)
                                            var field = RTVFunctionEngine.GetInstance().GetObjectField(cellValue.Substring(1));
                                            // A real-time function with any object field other
                                            // than "Image" ends the scan with false.
                                            if (field != "Image")
                                                return false;
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
                return true;
            }
            return false;
        }

		protected override void ExecuteCommand(object parameter)
		{
            // The scan runs before base.ExecuteCommand, so a refused sheet skips the base step as
            // well.
            if (!this.LoadSheetForTag())
            {
                System.Windows.MessageBox.Show(GetResource("IOC_BB_RealTimeAddToHistory"), GetResource("IOC_BB_TipCaption"));
                return;
            }
			base.ExecuteCommand(parameter);
            
            var window = new LantaDexHistoryDataWindow(AssociatedControl, _variblePaths, false);
			if (window.ShowDialog() == true)
            {
                if (this.AssociatedControl.ActiveGrid.CurrentCell != null)
                {
                    var rowIndex = this.AssociatedControl.ActiveGrid.CurrentCell.RowIndex;
                    var columnIndex = this.AssociatedControl.ActiveGrid.CurrentCell.ColumnIndex;
                    this.AssociatedControl.ActiveGrid.Model[rowIndex, columnIndex].CellValue = window.Expression;
					// The cell is invalidated so the new expression is redrawn at once.
					this.AssociatedControl.ActiveGrid.Model.InvalidateCell(GridRangeInfo.Cell(rowIndex, columnIndex));
                    this.AssociatedControl.IsChange = true;
				}

			} 
		}
         internal string GetResource(string keyName)
        {
            if (Application.Current.Resources != null && Application.Current.Resources.Contains(keyName))
            {
                return Application.Current.Resources[keyName].ToString();
            }
            else
            {
                return LantaDex.IOC.BB.Resources.Resource.ResourceManager.GetString(keyName);
            }
        }
    }
}
