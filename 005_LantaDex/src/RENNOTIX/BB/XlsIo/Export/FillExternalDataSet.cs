/*
 * Writes the sheet's external data tables into an NPOI workbook, either all at once or one page at
 * a time. FillDataToSheet() renames each table to its block Id and returns the formatters without
 * applying them. The paged path needs CalculateMaxPages first, because it fills _takeNums with
 * rows per page for each block. FillDataToSheet(page) then slices each table and applies the
 * formatters to the sheet. Both paths go through FillDtToSheet, which finds each table's block by
 * TableName, so Workbook must be set before either fill call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DIAView.Common.Log;
using LantaDex.RENNOTIX.BB.Interface;
using LantaDex.IOC.BB.Model;
using LantaDex.ReportComponent.ExcelFormat;
using LantaDex.ReportComponent.ExcelExtension;
using NPOI.SS.UserModel;

// ReSharper disable once CheckNamespace
namespace LantaDex.RENNOTIX.BB.XlsIo.Export
{
    internal class FillExternalDataSet : IFillData
    {
        /// <summary>
        /// Maps a block Id to its rows per page. CalculateMaxPages fills it with Add, which throws
        /// on a duplicate Id or on a second call.
        /// </summary>
        private readonly Dictionary<string, int> _takeNums = new Dictionary<string, int>();

        public FillExternalDataSet(ExportSheetModel sheetModel)
        {
            SheetModel = sheetModel;
        }
        /// <summary>
        /// get or set workbook
        /// </summary>
        public IWorkbook Workbook { get; set; }

        public List<ComplexFormatter<DataRow>> FillDataToSheet()
        {
            return FillDtToSheet(SheetModel.ExternalDataSet.Select(w =>
            {
                // This renames the snapshot's own table, since FillDtToSheet finds the block
                // through TableName.
                w.DtStorage.TableName = w.Id;
                return w.DtStorage;
            }).ToList());
        }
        /// <summary>
        /// get or set date format
        /// </summary>
        public string DateFormat { get; set; }

        public int CalculateMaxPages(int pageRows)
        {
            List<ExternalDataModelExt> extData = SheetModel.ExternalDataSet;
            // When every table is empty, one page is reported and _takeNums stays empty, so a
            // paged fill writes nothing.
            if (!extData.Exists(w=>w.DtStorage.Rows.Count!=0))
            {
                return 1;
            }
            var rowsCount = new List<int>();
            foreach (var item in extData)
            {
                // Example: pageRows 100 and StartRow 11 give 89 rows per page, and 200 rows need
                // ceil(200/89) = 3 pages.
                var takeNum = pageRows - item.StartRow;
                _takeNums.Add(item.Id, takeNum);
                rowsCount.Add((int)Math.Ceiling(item.DtStorage.Rows.Count / (double)takeNum));
            }
            // The block with the most pages sets the page count.
            return rowsCount.Max();
        }

        public ExportSheetModel SheetModel { get; }

        public void FillDataToSheet(int page)
        {
            List<ExternalDataModelExt> extData = SheetModel.ExternalDataSet;
            var dts = new List<DataTable>();
            foreach (var take in _takeNums)
            {
                // Example: page 3 with 89 rows per page skips 178 rows, so 22 of 200 remain. A
                // block with no rows left is skipped, which also keeps CopyToDataTable from
                // receiving an empty sequence.
                var skip = (page - 1) * take.Value;
                var dt = extData.Find(w => w.Id == take.Key).DtStorage;
                var rowsCount = dt.Rows.Count;
                if (skip >= rowsCount)
                {
                    continue;
                }
                var newDt = dt.AsEnumerable().Skip(skip).Take(take.Value).CopyToDataTable();
                Logger.Debug("skip:" + skip + "-Take:" + take.Value);
                // CopyToDataTable returns a new, unnamed table, so the Id is set again for the
                // lookup in FillDtToSheet.
                newDt.TableName = take.Key;
                dts.Add(newDt);
            }
            var sheet = Workbook.GetSheet(SheetModel.SheetName);
            var formatters = FillDtToSheet(dts);
            foreach (var formatter in formatters)
            {
                formatter.Format(new SheetAdapter(sheet));
            }
        }

        

        private List<ComplexFormatter<DataRow>> FillDtToSheet(List<DataTable> ds)
        {
            Logger.Debug("FillExternalData Start");
            var datas = new List<ComplexFormatter<DataRow>>();
            var extDatas = SheetModel.ExternalDataSet;
            var sheet = Workbook.GetSheet(SheetModel.SheetName);
            foreach (var dt in ds)
            {
                var extData = extDatas.Find(w => w.Id == dt.TableName);
                if (dt == null || sheet == null || extData == null)
                    continue;
                // StartRow is 1-based. With a header, the header goes at zero-based StartRow-1 and
                // data starts just below it. Without a header, data starts at StartRow-1.
                int rowIndex = extData.IsShowHeader ? extData.StartRow : extData.StartRow - 1;
                var formatters = new List<EmbeddedFormatter<DataRow>>();
                int templateRow = extData.StartRow;
                // The style template row is StartRow unless style is inherited from a positive row
                // index. That index is clamped to Model.RowCount-1, so RowCount 20 and index 25
                // give 19.
                if (extData.IsInheritedStyle && extData.InheritedStyleRowIndex>0)
                {
                    templateRow = extData.InheritedStyleRowIndex;
                    if (templateRow >= SheetModel.Model.RowCount)
                        templateRow = SheetModel.Model.RowCount - 1;
                }
                for (var columnIndex = 0; columnIndex < dt.Columns.Count; ++columnIndex)
                {
                    // The lambda captures col, a copy made on each pass, so each formatter reads
                    // its own column rather than the loop's final value.
                    var col = columnIndex;
                    ICell targetCell = null;
                    string currentValue = string.Empty;
                    if (extData.IsShowHeader)//如果导出数据显示列名
                    {
                        IRow targetheaderRow = sheet.GetRow(extData.StartRow - 1) ?? sheet.CreateRow(extData.StartRow - 1);
                        var headerCell = targetheaderRow.GetCell(extData.StartColumn - 1 + col) ?? targetheaderRow.CreateCell(extData.StartColumn - 1 + col);
                        headerCell.SetCellValue(dt.Columns[columnIndex].ColumnName);
                    }

                    var targetRow = sheet.GetRow(templateRow - 1) ?? sheet.CreateRow(templateRow - 1);
                    targetCell = targetRow.GetCell(extData.StartColumn - 1 + col) ?? targetRow.CreateCell(extData.StartColumn - 1 + col);
                    //数据的第一个值为DateTime类型
                    if (dt.Rows.Count > 0 && dt.Rows[0][columnIndex].GetType() == typeof(DateTime))
                    {
                        
                        ExportUtil.CreateOldCellFormat(targetCell, Workbook, DateFormat);
                    }
                    // Without style inheritance, no template cell is passed, so the formatter has
                    // no style to copy.
                    if (!extData.IsInheritedStyle)
                        targetCell = null;
                    formatters.Add(new CellStyleFormatter<DataRow>(new Parameter { RowIndex = rowIndex, ColumnIndex = extData.StartColumn - 1 + col }, w => w[col], targetCell, templateRow - 1, currentValue, null));
                }
                var rows = dt.AsEnumerable().ToList();
                // Caps the rows at 65536, the sheet row limit of the .xls format. Example:
                // rowIndex 60000 with 10000 rows keeps 65536-60001 = 5535 rows.
                if (rowIndex + 1 + dt.Rows.Count > 65536)
                {
                    rows = dt.AsEnumerable().Take(65536 - (rowIndex + 1)).ToList();
                }
                // The columns span zero-based StartColumn-1 to StartColumn+Count-2. Example:
                // StartColumn 3 with 4 columns fills 2 to 5.
                var excels = new TableFormatter<DataRow>(new Parameter { RowIndex = rowIndex }, rows, false, extData.StartColumn + dt.Columns.Count - 2, extData.StartColumn - 1, Workbook, formatters.ToArray());
                datas.Add(excels);
            }
            return datas;
        }
    }
}
