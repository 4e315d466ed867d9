/*
 * Ties a grid to an NPOI worksheet. On attach it sizes the grid from the sheet, copies merged
 * regions and publishes the resulting row and column counts to the view model. After that it
 * replays grid row and column inserts and removes on the sheet, shifted by one because grid row 0
 * and column 0 are headers while sheet indexes start at 0. Cell content is pulled on demand. Each
 * queried data cell is created in the sheet if absent and imported into the grid, and a formula is
 * parsed into a formula tag, with undo suspended throughout. The counter stops a second attach
 * from importing and hooking events again until a detach.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Media.Imaging;
using DIAView.Common.Log;
using LantaDex.ReportComponent.Commands;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.GridFormulas;
using LantaDex.ReportComponent.XlsIo;
using NPOI.SS.UserModel;

namespace LantaDex.ReportComponent
{
    /// <summary>
    ///     This behaviour class is used for provide grid the feature to support query cell info event
    /// </summary>
    internal class GridCellImportingBehavior : Behavior<DiaViewSpreadsheet>
    {
        /// <summary>
        /// from excel
        /// </summary>
        private ISheet _sheet;

        /// <summary>
        /// from excel
        /// </summary>
        private string _sheetName;

        /// <summary>
        /// 本地控件
        /// </summary>
        private ReportComponent.ViewModel.SheetModel _model;

        public string SheetName
        {
            get
            {
                return _sheetName;
            }
        }

        /// <summary>
        /// OnAttached only imports and subscribes while this is 0, and OnDetaching lowers it, so
        /// the same instance can be attached again after a detach.
        /// </summary>
        private int _counter;

        public GridCellImportingBehavior(ISheet sheet, ReportComponent.ViewModel.SheetModel model)
        {
            _sheet = sheet;
            _sheetName = model.SheetName;
            _model = model;
        }

        protected override void OnAttached()
        {
            if (_sheet != null && _counter == 0)
            {
                _counter++;
                GridModel gridmodel = this.AssociatedObject.Model;
                // Clears the grid's undo history before the sheet is imported into it.
                gridmodel.CommandStack.Clear();

                LantaDex.IOC.BB.XlsIo.Import.ISheetImport.RowCountImport(_sheet, gridmodel);
                LantaDex.IOC.BB.XlsIo.Import.ISheetImport.CopyMergesToGrid(_sheet, gridmodel);

                // Read after RowCountImport, so the view model gets the grid size the sheet
                // produced.
                _model.Control.ViewModel.RowCount = new ReportComponent.ViewModel.RowNumber() { Count = gridmodel.RowCount };
                _model.Control.ViewModel.ColumnCount = new ReportComponent.ViewModel.ColumnNumber() { Count = gridmodel.ColumnCount };
                 
                gridmodel.RowsRemoved += Model_RowsRemoved;
                gridmodel.RowsInserted += Model_RowsInserted;
                gridmodel.ColumnsInserted += Model_ColumnsInserted;
                gridmodel.ColumnsRemoved += Model_ColumnsRemoved;
                gridmodel.QueryCellInfo += Model_QueryCellInfo;
            }
        }

        private void Model_RowsRemoved(object sender, GridRangeRemovedEventArgs e)
        {
            if (_sheet != null)
            {
                // Grid index 1 maps to sheet row 0; RemoveAt 0 is the header row, which has no
                // sheet row, so nothing is removed.
                if (e.RemoveAt - 1 < 0)  //首行不可删除
                {
                    return;
                }

                // For RemoveAt 3 and Count 2, the arguments are 2 and 3.
                ExcelExtension.SheetExtend.RemoveRows(_sheet, e.RemoveAt - 1, e.RemoveAt + e.Count-2);
                Logger.Debug("Count:" + (_sheet.LastRowNum + 1));
            }
        }

        private void Model_RowsInserted(object sender, GridRangeInsertedEventArgs e)
        {
            if (_sheet != null)
            {
                if (e.InsertAt - 1 < 0)  //首行前不可插入
                {
                    return;
                }

                // Inserts Count rows at the sheet index one below the grid index, e.g. InsertAt 5
                // and Count 2 insert 2 rows at sheet row 4.
                ExcelExtension.SheetExtend.InsertRows(_sheet, e.InsertAt - 1,e.Count);
                Logger.Debug("Index:"+(e.InsertAt-1)+"Count:"+e.Count);
                Logger.Debug("Count:" + (_sheet.LastRowNum + 1));
            }
        }

        private void Model_ColumnsInserted(object sender, GridRangeInsertedEventArgs e)
        {
            if (_sheet != null)
            {
                if (e.InsertAt - 1 < 0) //首列前不可插入
                {
                    return;
                }

                ExcelExtension.SheetExtend.InsertColumn(_sheet, e.InsertAt - 1, e.Count);
                Logger.Debug("Count:"+_sheet.GetRow(0).LastCellNum);
            }
        }

        private void Model_ColumnsRemoved(object sender, GridRangeRemovedEventArgs e)
        {
            if (_sheet != null)
            {
                if (e.RemoveAt - 1 < 0) //首列不可删除
                {
                    return;
                }

                int lastColIndex = e.RemoveAt + e.Count - 2;//GridRangeInfo计数从0计所以excel列索引-1

                // Removes from the highest index down. For RemoveAt 3 and Count 2, sheet columns 3
                // and then 2 are removed. If a removal shifts later columns left, no column still
                // due for removal is moved.
                for (int i = lastColIndex; i >= e.RemoveAt - 1; i--)
                {
                    ExcelExtension.SheetExtend.RemoveColumn(_sheet, i);
                }
                Logger.Debug("Count:" + _sheet.GetRow(0).LastCellNum);
            }
        }

        private void Model_QueryCellInfo(object sender, GridQueryCellInfoEventArgs e)
        {
            if (_sheet == null)
            {
                return;
            }

            // Header row and column have no sheet cell, and a cell already holding an image is
            // left as it is.
            if (e.Cell.RowIndex <= 0 || e.Cell.ColumnIndex <= 0)
            {
                return;
            }

            if (e.Style.CellValue is BitmapImage)
            {
                return;
            }

            var girdModel = sender as GridModel;
            // Filling a cell from the sheet writes into the grid, and suspending undo keeps those
            // writes out of the undo history.
            girdModel.CommandStack.SuspendUndo = true;
            try{
                if (_sheet != null)
                {
                    int excelColIndex = e.Cell.ColumnIndex - 1;
                    // Sheet indexes are one less than grid indexes. A missing row or cell is
                    // created so the importer always gets a cell, which means querying an empty
                    // area adds empty cells to the sheet.
                    IRow excelRow = _sheet.GetRow(e.Cell.RowIndex-1);
                    if (excelRow == null)
                    {
                        excelRow = _sheet.CreateRow(e.Cell.RowIndex-1);
                    }

                    var excelCell = excelRow.GetCell(excelColIndex);
                    if (excelCell == null)
                    {   
                        excelCell = excelRow.CreateCell(excelColIndex);
                    }

                    ImportExcelToGrid.ImportFromExcelToVirtualGrid(this._model.Control.Workbook,girdModel, excelCell, e.Cell.RowIndex, e.Cell.ColumnIndex);//从excel表格导入到grid虚拟格子
                    // For a formula cell whose style text begins with '=', the rest is parsed with
                    // the context cell set to this cell's grid address (the letter label of the
                    // column index plus the row number). A parse failure still yields a tag,
                    // holding the exception message.
                    if (girdModel != null && excelCell.CellType == CellType.Formula)
                    {
                        string formula = e.Style.Text;
                        if (formula.Length > 0 && formula[0] == '=')
                        {
                            formula = formula.Substring(1);
                            try
                            {
                                girdModel.FormulaEngine.FormulaContextCell = GridRangeInfo.GetAlphaLabel(e.Cell.ColumnIndex) + e.Cell.RowIndex.ToString();
                                e.Style.FormulaTag = new GridFormulaTag(girdModel.FormulaEngine.Parse(formula), null, e.Cell.RowIndex, e.Cell.ColumnIndex);
                            }
                            catch (Exception exc)
                            {
                                e.Style.FormulaTag = new GridFormulaTag(exc.Message, exc.Message, e.Cell.RowIndex, e.Cell.ColumnIndex);
                            }
                        }
                    }
                    // Writes the filled style back into the grid's data store at the same cell.
                    girdModel.Data[e.Cell.RowIndex, e.Cell.ColumnIndex] = e.Style.Store;
                }
            }
            catch{ }
            // Also reached after the catch-all swallows an exception, so undo is always turned
            // back on.
            girdModel.CommandStack.SuspendUndo = false;
        }

        protected override void OnDetaching()
        {
            // Lowers the counter and unsubscribes the same five handlers OnAttached added, so a
            // later attach imports and subscribes again.
            if (this.AssociatedObject == null)
            {
                return;
            }
            _counter--;
            var model = this.AssociatedObject.Model;
            model.QueryCellInfo -= Model_QueryCellInfo;
            model.RowsRemoved -= Model_RowsRemoved;
            model.RowsInserted -= Model_RowsInserted;
            model.ColumnsInserted -= Model_ColumnsInserted;
            model.ColumnsRemoved -= Model_ColumnsRemoved;
        }
    }
}
