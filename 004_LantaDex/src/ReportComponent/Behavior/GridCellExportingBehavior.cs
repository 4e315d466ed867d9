/*
 * Mirrors spreadsheet edits onto an NPOI sheet: committed values and formats, unmerges, and row
 * and column resizes are written into _sheet. Resizes are also recorded in the ModelObject's
 * ColumnWidth and RowHeight lists. Grid indices are 1-based, with row and column 0 as headers, so
 * each sheet access subtracts one. It also handles ParseCommonFormats, so text typed into
 * date-formatted cells is shown in the cell's own format. A counter stops a repeated attach from
 * hooking handlers twice, and every attach turns on the grid's undo stack.
 */
using LantaDex.IOC.BB.Helper;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.SerializeTemplate;
using LantaDex.ReportComponent.ViewModel;
using LantaDex.ReportComponent.XlsIo;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using System;
using System.Windows.Interactivity;
using LantaDex.IOC.BB.CellDataFormat;

namespace LantaDex.ReportComponent.Behavior
{
    class GridCellExportingBehavior : Behavior<DiaViewSpreadsheet>
    {
        /// <summary>
        /// Can be null when several sheets are in use; most handlers then do nothing.
        /// </summary>
        ISheet _sheet;
        string _sheetName;
        GridModelExport export;
        /// <summary>
        /// Receives the ColumnWidth and RowHeight records made while resizing.
        /// </summary>
        ModelObject _modeObj;
        /// <summary>
        /// 0 means the handlers are not hooked. OnAttached raises it to 1 when hooking, and
        /// OnDetaching lowers it.
        /// </summary>
        int _counter;

        public string SheetName
        {
            get { return _sheetName; }
        }

        public GridCellExportingBehavior(ISheet sheet, SheetModel model)
            : base()
        {
            _sheet = sheet;
            _sheetName = model.SheetName;
            _modeObj = model.ModelObject;
            // Its unit converter turns pixel heights into points for the sheet's rows.
            export = new GridModelExport(model.Control.Workbook);
        }

        protected override void OnAttached()
        {
            if (_counter == 0)
            {
                //规避因重复添加而导致问题，针对Excel批量导入模型时。
                this.AssociatedObject.Model.CommittedCellInfo += Model_CommittedCellInfo;
                this.AssociatedObject.Model.OnNotifyUnMergeCell += Model_OnNotifyUnMergeCell;
                this.AssociatedObject.ResizingRows += AssociatedObject_ResizingRows;
                this.AssociatedObject.Model.OnDoubleClickWrap += AssociatedObject_OnDoubleClickWrap;
                this.AssociatedObject.ResizingColumns += AssociatedObject_ResizingColumns;
                this.AssociatedObject.Model.ParseCommonFormats += Model_ParseCommonFormats;
                _counter++;
            }
            //激活撤销命令
            this.AssociatedObject.Model.CommandStack.Enabled = true;
        }

        /// <summary>
        /// Sets Handled for General formats, leaving the text as it is. For date formats it does
        /// the same only when the text parses as a DateTime, and then CellValue becomes that date
        /// in the cell's format. Other format types, empty text and cells without a format are left
        /// to later handlers.
        /// </summary>
        void Model_ParseCommonFormats(object sender, LantaDex.ReportComponent.GridControl.GridCellTextEventArgs e)
        {
            // Another subscriber has already parsed this text.
            if (e.Handled)
                return;
            {
                //如果数据为空则不解析
                if (e.Text == "" || e.Text == null)
                    return;
                //如果没有设置单元格格式则退出
                if (string.IsNullOrEmpty(e.Style.Format))
                    return;

                // The format string alone decides which branch below runs.
                var type = CellDataFormatter.GetDataFormatType(e.Style.Format);
                switch (type)
                {
                    case LantaDex.IOC.BB.Model.MenuConfig.CellFormatEnum.GeneralType:
                        e.Handled = true;
                        break;
                    case LantaDex.IOC.BB.Model.MenuConfig.CellFormatEnum.DateTimeType:
                        DateTime date;
                        //如果数据无法解析为时间则退出
                        if (!DateTime.TryParse(e.Text, out date))
                            return;
                        else
                        {
                            e.Style.CellValue = CellDataFormatter.Format(date, e.Style.Format);
                            e.Handled = true;
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// A wrap double-click reports a new pixel height for a grid row. It is converted to points
        /// and set on sheet row row - 1, and rows the sheet does not have are skipped.
        /// </summary>
        void AssociatedObject_OnDoubleClickWrap(int row, double height)
        {
            if (this._sheet != null)
            {
                IRow trow = _sheet.GetRow(row - 1);
                if (trow != null)
                {
                    trow.HeightInPoints = this.export.univconv.ConvertFromPixels((float)height, PdfGraphicsUnit.Point);
                }
            }
        }

        /// <summary>
        /// Removes any merged region whose four edges match info after shifting it from 1-based to
        /// 0-based. The loop runs backwards so each removal leaves the remaining indices unchanged.
        /// </summary>
        void Model_OnNotifyUnMergeCell(GridRangeInfo info)
        {
            if (_sheet != null)
            {
                for (int i = _sheet.NumMergedRegions - 1; i >= 0; i--)
                {
                    var mergedRegion = _sheet.GetMergedRegion(i);
                    if (mergedRegion != null)
                    {
                        if (mergedRegion.FirstRow == info.Top - 1 && mergedRegion.FirstColumn == info.Left - 1 && mergedRegion.LastColumn == info.Right - 1 && mergedRegion.LastRow == info.Bottom - 1)
                        {
                            _sheet.RemoveMergedRegion(i);
                        }
                    }
                }
            }
        }

        void AssociatedObject_ResizingColumns(object sender, GridResizingColumnsEventArgs args)
        {
            if (args.Reason == GridResizeCellsReason.MouseMove)
            {
                if (args.Columns.IsCols)
                {
                    // Drops any earlier record for this column so the list keeps one width per
                    // column. The record is made even for column 0, before the guard below.
                    var old = _modeObj.ColumnWidth.Find(w => w.ColumnIndex == args.Columns.Left);
                    if (old != null)
                    {
                        _modeObj.ColumnWidth.Remove(old);
                    }
                    _modeObj.ColumnWidth.Add(new ColumnWidthInfo() { ColumnIndex = args.Columns.Left, Width = args.Width });
                    // Converts pixels to Excel width units; the cast to Int32 then cuts off any
                    // fraction.
                    double width = MSExcelUtil.pixel2WidthUnits(args.Width);
                    if (args.Columns.Left < 1)//起始行、列必须大于1  
                    {
                        return;
                    }
                    // The sheet column is the grid column minus one.
                    _sheet.SetColumnWidth(args.Columns.Left - 1, (Int32)width);
                }
            }
        }

        void AssociatedObject_ResizingRows(object sender, GridResizingRowsEventArgs args)
        {
            if (args.Reason == GridResizeCellsReason.MouseMove)
            {
                if (args.Rows.IsRows)
                {
                    // Keeps one height record per row, made before the row-0 guard, the same as
                    // for columns.
                    var old = _modeObj.RowHeight.Find(w => w.RowIndex == args.Rows.Top);
                    if (old != null)
                    {
                        _modeObj.RowHeight.Remove(old);
                    }
                    _modeObj.RowHeight.Add(new RowHeightInfo() { RowIndex = args.Rows.Top, Height = args.Height });
                    if (args.Rows.Top < 1)//起始行、列必须大于1 
                    {
                        return;
                    }
                    // Rows that do not exist in the sheet are not created just to resize them.
                    IRow tmpRow = _sheet.GetRow(args.Rows.Top - 1);
                    if (tmpRow != null)
                    {
                        tmpRow.HeightInPoints = this.export.univconv.ConvertFromPixels((float)args.Height, PdfGraphicsUnit.Point);
                    }
                }
            }
        }

        void Model_CommittedCellInfo(object sender, GridCommitCellInfoEventArgs e)
        {
            if (_sheet == null)
            {
                return;//多表时sheet为null
            }
            GridModel model = sender as GridModel;
            // The sheet row is created if missing, but a missing cell is not, so no value is
            // written there.
            IRow row = _sheet.GetRow(e.Cell.RowIndex - 1);
            if (row == null)
            {
                row = _sheet.CreateRow(e.Cell.RowIndex - 1);
            }
            ICell cell = row.GetCell(e.Cell.ColumnIndex - 1);
            //单元格已定义且已合并的区域无法获取和设置值
            if (cell == null)
            {
                return;
            }
            // A change to the Format property alone applies the format to the cell first. String
            // cells whose text parses as a DateTime are then rewritten in that format. Every other
            // kind of change goes through SetSheetCell with its last flag true.
            if (ReferenceEquals(e.Sip, GridStyleInfoStore.FormatProperty))
            {
                GridStyleInfo styleInfo = e.Style;
                if (styleInfo.Format != null)
                {
                    //先设置单元格格式
                    export.SetSheetCell(styleInfo, cell, _sheet, model, true, false);
                    //二次格式化数据（en-GB时间显示有bug）
                    var text = styleInfo.FormattedText;
                    DateTime date;
                    if (cell.CellType == CellType.String
                        && !string.IsNullOrEmpty(text)
                        && DateTime.TryParse(text, out date))
                    {
                        cell.SetCellValue(CellDataFormatter.Format(date, styleInfo.Format));
                    }
                }
            }
            else
            {
                export.SetSheetCell(e.Style, cell, _sheet, model, true, true);
            }
        }

        protected override void OnDetaching()
        {
            // Nothing was hooked if the behavior is not attached.
            if (this.AssociatedObject == null) { return; }
            _counter--;
            this.AssociatedObject.Model.CommittedCellInfo -= Model_CommittedCellInfo;
            this.AssociatedObject.Model.OnNotifyUnMergeCell -= Model_OnNotifyUnMergeCell;
            this.AssociatedObject.ResizingRows -= AssociatedObject_ResizingRows;
            this.AssociatedObject.ResizingColumns -= AssociatedObject_ResizingColumns;
            this.AssociatedObject.Model.OnDoubleClickWrap -= this.AssociatedObject_OnDoubleClickWrap;
        }
    }
}
