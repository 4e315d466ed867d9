/*
 * Writes a DataTable from the sheet model's external data into a named sheet, one column per table
 * column starting at a configured row and column. Each column gets a formatter. It can take a
 * template cell's style, a date format for DateTime columns, and style rules matched by regex.
 * FillDataToSheet() builds one table formatter over all rows. The paged overload writes one slice,
 * and its slice size is set by CalculateMaxPages, which must run first. Workbook and DateFormat
 * must be set before either fill call.
 */
using System;
using System.Data;
using LantaDex.RENNOTIX.BB.Interface;
using LantaDex.IOC.BB.Model;
using System.Linq;
using System.Collections.Generic;
using NPOI.SS.UserModel;
using LantaDex.ReportComponent.ExcelFormat;
using LantaDex.ReportComponent.ExcelExtension;
using DIAView.Common.Log;
using LantaDex.RENNOTIX.BB.XlsIo.Export;

namespace LantaDex.RENNOTIX.BB.XlsIo
{
    /// <summary>
    /// Fills an existing sheet with external table data for export.
    /// </summary>
    internal class FillExternalData : IFillData
    {
        /// <summary>
        /// Rows per page. It stays 0 until CalculateMaxPages sets it.
        /// </summary>
        int _takeNum;
        public FillExternalData(ExportSheetModel sheetModel)
        {
            SheetModel = sheetModel;
        }
        /// <summary>
        /// Workbook
        /// </summary>
        public IWorkbook Workbook { get; set; }
        /// <summary>
        /// DateFormat
        /// </summary>
        public string DateFormat { get; set; }
        /// <summary>
        /// SheetModel
        /// </summary>
        public ExportSheetModel SheetModel { get; }
        /// <summary>
        /// FillDataToSheet Link the Excel datasource is complexFormatter
        /// </summary>
        public List<ComplexFormatter<DataRow>> FillDataToSheet()
        {
            // The whole table becomes one formatter. The list is empty when the table is null or
            // the sheet is missing.
            var dt = SheetModel.ExternalData.DtStorage;
            var table = FillDtToSheet(dt);
            List <ComplexFormatter < DataRow >> results= new List<ComplexFormatter<DataRow>>();
            if (table!=null)
            {
                results.Add(table);
            }
            return results;
        }
        /// <summary>
        /// Calculate external data used by page
        /// </summary>
        /// <param name="pageRows">max row per page</param>
        /// <returns></returns>
        public int CalculateMaxPages(int pageRows)
        {
            var dts = SheetModel.ExternalData;
            // The data starts at StartRow, so a page holds fewer rows than pageRows. For example,
            // pageRows 50 and StartRow 11 give 40 rows a page, and 95 rows need ceil(95/40) = 3
            // pages.
            _takeNum = pageRows - dts.StartRow + 1;
            return (int)Math.Ceiling(((double)dts.DtStorage.Rows.Count) / _takeNum);
        }

        public void FillDataToSheet(int page)
        {
            var i = page - 1;
            // Pages count from 1; page 3 with 40 rows a page skips 80 rows and takes at most 40,
            // here the last 15.
            var skip = i * _takeNum;
            var dts = SheetModel.ExternalData;
            var dt = dts.DtStorage;
            var total = dt.Rows.Count;
            if (skip >= total)
            {
                return;
            }
            // Only this slice is formatted, so each page rewrites the same target rows.
            var takeDt = dt.AsEnumerable().Skip(skip).Take(_takeNum).CopyToDataTable();
            Logger.Debug("skip:" + skip + "-Take:" + _takeNum);
            var sheet = new SheetAdapter(Workbook.GetSheet(SheetModel.SheetName));
            var tableFormatter = FillDtToSheet(takeDt);
            if (tableFormatter != null)
            {
                tableFormatter.Format(sheet);
            }
        }

        private TableFormatter<DataRow> FillDtToSheet(DataTable dt)
        {
            Logger.Debug("FillExternalData Start");
            var dts = SheetModel.ExternalData;
            ISheet sheet = Workbook.GetSheet(SheetModel.SheetName);
            if (dt != null && sheet is object)
            {
                int startRow;
                // The table's base row, as passed to TableFormatter. With a header, the column
                // names go into zero-based row StartRow-1 and the value is StartRow; without one
                // it is StartRow-1.
                int headerRow = dts.IsShowHeader ? dts.StartRow : dts.StartRow - 1;
                var epFormatters = new List<EmbeddedFormatter<DataRow>>();
                startRow = dts.StartRow;
                
                // startRow is the 1-based template row whose cells hold the styles to inherit. A
                // configured row past the model's row count is clamped to RowCount-1.
                if (dts.IsInheritedStyle && dts.InheritedStyleRowIndex > 0)
                {
                    startRow = dts.InheritedStyleRowIndex;
                    if (startRow >= SheetModel.Model.RowCount)
                       startRow = SheetModel.Model.RowCount - 1;
                }
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    // add define by closure
                    var idx = i;
                    ICell cyCell = null;
                    string dataFormat=string.Empty;
                    if (dts.IsShowHeader)
                    {
                        var headerXlsRow = sheet.GetRow(dts.StartRow - 1);
                        if (headerXlsRow == null)
                        {
                            headerXlsRow = sheet.CreateRow(dts.StartRow - 1);
                        }
                        var cyHeaderCell = headerXlsRow.GetCell(dts.StartColumn - 1 + idx);
                        if (cyHeaderCell == null)
                        {
                            cyHeaderCell = headerXlsRow.CreateCell(dts.StartColumn - 1 + idx);
                        }
                        cyHeaderCell.SetCellValue(dt.Columns[i].ColumnName);
                    }
                    
                    
                    var cyRow = sheet.GetRow(startRow-1);
                    if (cyRow == null)
                    {
                        cyRow = sheet.CreateRow(startRow - 1);
                    }
                    cyCell = cyRow.GetCell(dts.StartColumn - 1 + idx);
                    if (cyCell == null)
                    {
                        cyCell = cyRow.CreateCell(dts.StartColumn - 1 + idx);
                    }
                    // The column type is judged from the first row only; a DateTime there gives
                    // the template cell a new style in DateFormat.
                    if (dt.Rows.Count > 0 && (dt.Rows[0][i].GetType() == typeof(DateTime)))
                    {
                        ExportUtil.CreateOldCellFormat(cyCell, Workbook, DateFormat);
                    }
                    //not setting original type
                    if (!dts.IsInheritedStyle)
                    {
                        // Without style inheritance the formatter gets no template cell. The date
                        // format above has still been applied to the sheet's cell.
                        cyCell = null;
                    }
                    var columnNumber = dts.StartColumn + idx;
                    var regexParameter = GetRegexParameter(dts, columnNumber, cyCell, sheet);
                    // The lambda captures idx, a fresh copy per iteration, so each formatter reads
                    // its own column and not the final loop value.
                    epFormatters.Add(new CellStyleFormatter<DataRow>(
                        new Parameter { RowIndex = headerRow, ColumnIndex = columnNumber - 1 },
                        (row) => row[idx], cyCell, startRow - 1, dataFormat,regexParameter));
                }
                var rows = dt.AsEnumerable().ToList();
                // The .xls row limit of 65536 is respected by trimming rows. For example,
                // headerRow 9 leaves room for 65526 rows.
                if ((headerRow + 1 + dt.Rows.Count) > 65536)
                {
                    rows = dt.AsEnumerable().Take(65536 - (headerRow + 1)).ToList();
                }
                // The last column is passed zero-based: StartColumn 2 with 3 columns gives 3,
                // covering zero-based columns 1 to 3.
                return new TableFormatter<DataRow>(new Parameter { RowIndex = headerRow }, //header of table
                            rows,
                            false,//if false, each internal item formatter increase RowIndex automatic
                            dts.StartColumn + dt.Columns.Count - 2,//max index column should be set due to fix header
                            dts.StartColumn - 1, Workbook, epFormatters.ToArray());
            }
            return null;
        }
        /// <summary>
        /// 重新生成文规提取配置的 变换模式
        /// </summary>
        /// <param name="model">扩展配置表</param>
        /// <param name="colIndex">列索引</param>
        /// <param name="cyCell">单元格样式</param>
        /// <param name="sheet"></param>
        /// <returns></returns>
        private RegexParameter GetRegexParameter(ExternalDataModel model,int colIndex, ICell cyCell, ISheet sheet)
        {
            RegexParameter regexParameter = null;
            ICellStyle cellStyle = null;
            if (model.ColumnArray != null)
            {
                // ColumnArray holds 1-based column numbers. A column not listed gets null, meaning
                // no regex styling.
                var index = Array.IndexOf(model.ColumnArray, colIndex);
                if (index != -1)
                {
                    // Patterns are split on '#' and colours on '|', and pattern i is paired with
                    // colour entry i. Each colour list needs at least as many entries as there are
                    // patterns. For example, "^A#^B" with font colours "FF0000|0000FF" gives two
                    // styles.
                    var regexStrs = model.RegexStrs[index].Split('#');
                    var backgroundColors = model.BackgroundColors[index].Split('|');
                    var fontColors = model.FontColors[index].Split('|');
                    regexParameter = new RegexParameter();                        
                    for (int i = 0; i < regexStrs.Count();i++)
                    {
                        //cloned style 
                        cellStyle = sheet.Workbook.CreateCellStyle();
                        if (cyCell != null)
                        {
                            cellStyle.SetFont(cellStyle.GetFont(sheet.Workbook));
                            ExportUtil.CopyStyle(cellStyle, cyCell.CellStyle);
                        }

                        // Each pattern gets a new style built from the template's fields. A colour
                        // that is not hexadecimal leaves that part of the style unchanged.
                        ExportUtil.SetFontColor(cellStyle, sheet, fontColors[i]);
                        ExportUtil.SetBackgroundColor(cellStyle, sheet, backgroundColors[i]);
                        if (regexParameter.RegexStrs == null)
                        {
                            regexParameter.RegexStrs = new List<string>();
                        }
                        regexParameter.RegexStrs.Add(regexStrs[i]);
                        if (regexParameter.CellStyles == null)
                        {
                            regexParameter.CellStyles = new List<ICellStyle>();
                        }
                        regexParameter.CellStyles.Add(cellStyle);
                    }
                }
            }
            return regexParameter;
        }
    }
}
