/*
 * Keeps the grid and the NPOI sheet behind it in step while a report runs. QueryCellInfo loads
 * each cell's content and style from the sheet cell at the same position and turns sheet formulas
 * into parsed formula tags. Cells with no sheet cell are reset to a default style.
 * CommittedCellInfo pushes edits back into the sheet, and mouse resizing of rows and columns is
 * copied into the sheet's heights and widths. Grid indices start at 1 with headers at 0, while
 * sheet indices start at 0, which is why positions are shifted by one.
 */
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.GridFormulas;
using NPOI.SS.UserModel;
using System;
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using FontFamily = System.Windows.Media.FontFamily;
using VerticalAlignment = System.Windows.VerticalAlignment;

namespace LantaDex.ReportComponent.XlsIo
{

    /// <summary>
    /// 运行时才需要事件
    /// </summary>
    internal class RunTimeBasicBehavior : Behavior<DiaViewSpreadsheet>
    {
        LantaDex.ReportComponent.ViewModel.SheetModel _sheetModel;

        ISheet _sheet;
        GridModel _gridModel;
        GridModelExport _export;
        PdfUnitConvertor _univconv = new PdfUnitConvertor();
        public RunTimeBasicBehavior(LantaDex.ReportComponent.ViewModel.SheetModel sheetModel)
            : base()
        {
            _sheetModel = sheetModel;
            _sheet = sheetModel.Sheet;
            _gridModel = sheetModel.Model;
            // One exporter bound to the control's workbook is reused for every committed edit.
            _export = new GridModelExport(sheetModel.Control.Workbook);
        }


        protected override void OnAttached()
        {
            this.AssociatedObject.ResizingRows += new GridResizingRowsEventHandler(
            AssociatedObject_ResizingRows);
            this.AssociatedObject.ResizingColumns += new GridResizingColumnsEventHandler(
            AssociatedObject_ResizingColumns);
            this.AssociatedObject.Model.QueryCellInfo += new GridQueryCellInfoEventHandler(AssociatedObject_QueryCellInfo);
            this.AssociatedObject.Model.CommittedCellInfo += new GridCommitCellInfoEventHandler(Model_CommittedCellInfo);
        }

        void Model_CommittedCellInfo(object sender, GridCommitCellInfoEventArgs e)
        {
            if (_sheet == null)
                return;
            GridModel grid = sender as GridModel;
            // Grid row and column indices are one higher than the sheet's, so row 1 of the grid is
            // sheet row 0.
            IRow row = _sheet.GetRow(e.Cell.RowIndex - 1);
            if (row == null)
                row = _sheet.CreateRow(e.Cell.RowIndex - 1);
            // A missing row or cell is created so that the edit always reaches the sheet.
            ICell cell = row.GetCell(e.Cell.ColumnIndex - 1);
            if (cell == null)
                cell = row.CreateCell(e.Cell.ColumnIndex - 1);
            _export.SetSheetCell(e.Style, cell, _sheet, grid, true, true);
        }

        void AssociatedObject_QueryCellInfo(object sender, GridQueryCellInfoEventArgs e)
        {
            if (e.Cell.RowIndex <= 0 || e.Cell.ColumnIndex <= 0)
                return;

            int colIndex = (e.Cell).ColumnIndex;
            int rowIndex = e.Cell.RowIndex;
            object obj = e.Style.CellValue;
            // Image values are logged and left alone, so the sheet load below does not overwrite
            // them.
            if (obj is BitmapImage)
            {
                DIAView.Common.Log.Logger.Debug("Row=" + rowIndex.ToString() + ":Column=" + colIndex.ToString() + "Is BitmapImage");
                return;
            }
            if (_sheetModel.Sheet != null)
            {
                IRow row = _sheetModel.Sheet.GetRow(rowIndex - 1);
                if (row != null)
                {
                    ICell cell = row.GetCell(colIndex - 1);
                    if (cell != null)
                    {
                        // The sheet cell's content and style are imported into the grid model at
                        // the same position before any formula handling.
                        ImportExcelToGrid.ImportFromExcelToVirtualGrid(_sheetModel.Control.Workbook, _gridModel, cell, rowIndex, colIndex);
                        if (_gridModel != null && cell.CellType == CellType.Formula)
                        {
                            string cellText = e.Style.Text;
                            // Only text beginning with "=" is parsed as a formula, and the "=" is
                            // stripped before parsing.
                            if (cellText.Length > 0 && cellText[0] == '=')
                            {
                                cellText = cellText.Substring(1);
                                try
                                {
                                    // The context cell is set to the A1-style label of the cell
                                    // being parsed, so the formula engine knows which cell the
                                    // formula belongs to.
                                    _gridModel.FormulaEngine.FormulaContextCell = GridRangeInfo.GetAlphaLabel(colIndex) + rowIndex.ToString();
                                    e.Style.FormulaTag = new GridFormulaTag(_gridModel.FormulaEngine.Parse(cellText), null, rowIndex, colIndex);
                                }
                                catch (Exception ex)
                                {
                                    // A parse failure does not propagate; the exception message is
                                    // stored in the formula tag instead.
                                    e.Style.FormulaTag = new GridFormulaTag(ex.Message, ex.Message, rowIndex, colIndex);
                                }
                            }
                        }
                        // The event style's store is written into the model's data array, and the
                        // method returns so the default style below is not applied.
                        _gridModel.Data[rowIndex, colIndex] = e.Style.Store;
                        return;
                    }
                }
            }
            // Reached for cells whose sheet, row or cell is missing: the style is reset and any
            // stored data is cleared if present.
            SetDefaultStyle(_gridModel[rowIndex, colIndex]);
            _gridModel.Data[rowIndex, colIndex]?.Clear();
        }

        protected override void OnDetaching()
        {
            this.AssociatedObject.ResizingRows -= new GridResizingRowsEventHandler(AssociatedObject_ResizingRows);
            this.AssociatedObject.ResizingColumns -= new GridResizingColumnsEventHandler(AssociatedObject_ResizingColumns);
            this.AssociatedObject.Model.QueryCellInfo -= new GridQueryCellInfoEventHandler(AssociatedObject_QueryCellInfo);
            this.AssociatedObject.Model.CommittedCellInfo -= new GridCommitCellInfoEventHandler(Model_CommittedCellInfo);
        }

        private void AssociatedObject_ResizingColumns(Object sender,GridResizingColumnsEventArgs args)
        {
            // Only mouse-drag resizing is copied to the sheet; the header column at index 0 is
            // skipped.
            if (args.Reason == GridResizeCellsReason.MouseMove)
            {
                if (args.Columns.IsCols)
                {
                    // The pixel width is converted to sheet width units and truncated to an
                    // integer before it is stored.
                    double colWidth = LantaDex.IOC.BB.Helper.MSExcelUtil.pixel2WidthUnits(args.Width);
                    if (args.Columns.Left < 1)
                        return;
                    _sheet.SetColumnWidth(args.Columns.Left - 1, (int)colWidth);
                }
            }
        }

        private void AssociatedObject_ResizingRows(object sender, GridResizingRowsEventArgs args)
        {
            if (args.Reason == GridResizeCellsReason.MouseMove)
            {
                if (args.Rows.IsRows)
                {
                    // The header row is skipped. A missing sheet row is created, and its height is
                    // stored in points converted from the dragged pixel height.
                    if (args.Rows.Top < 1)
                        return;
                    (_sheet.GetRow(args.Rows.Top - 1) ?? _sheet.CreateRow(args.Rows.Top - 1)).HeightInPoints = _univconv.ConvertFromPixels((float)args.Height, PdfGraphicsUnit.Point);
                }
            }
        }

        /// <summary>
        /// 默认格式
        /// </summary>
        /// <param name="style"></param>
        private void SetDefaultStyle(GridStyleInfo style)
        {
            // Default look for cells without sheet data: 10 pt Arial in normal weight, left and
            // vertically centred on white, no trimming or wrapping, and empty text.
            style.Foreground = SystemColors.ControlTextBrush;
            style.Background = Brushes.White;
            style.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            style.VerticalAlignment = VerticalAlignment.Center;
            style.Font.FontFamily = new FontFamily("Arial");
            style.Font.FontSize = 10;
            style.Font.FontWeight = FontWeights.Normal;
            style.Font.FontStyle = FontStyles.Normal;
            style.TextTrimming = TextTrimming.None;
            style.TextWrapping = TextWrapping.NoWrap;
            style.Text = string.Empty;
        }
    }

}
