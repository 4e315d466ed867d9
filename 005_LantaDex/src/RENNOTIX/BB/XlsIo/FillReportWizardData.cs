/*
 * Fills a report wizard sheet by reading bindings from the first template row with cells at or
 * after FirstDataIndex. Tagged cells become per-column formatters, which are wrapped with the data
 * rows in one TableFormatter. The parameterless FillDataToSheet returns that formatter over all
 * stored rows, while FillDataToSheet(int) formats one page straight into the named sheet. Paging
 * uses _takeNum, set only by CalculateMaxPages, so that method has to be called before any page is
 * filled.
 */
using DIAView.Common.Log;
using LantaDex.RENNOTIX.BB.Interface;
using LantaDex.RENNOTIX.BB.XlsIo.Export;
using LantaDex.ReportComponent.ExcelExtension;
using LantaDex.ReportComponent.ExcelFormat;
using LantaDex.ReportComponent.Helper;
using LantaDex.ReportComponent.SerializeTemplate;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using NPOI.SS.UserModel;

namespace LantaDex.RENNOTIX.BB.XlsIo
{
    /// <summary>
    /// Excel啟動精靈(Report)
    /// </summary>
    internal class FillReportWizardData : IFillData
    {
        /// <summary>
        /// TableFormatter content's count
        /// </summary>
        private int _takeNum;

        /// <summary>
        /// Keeps the sheet model; Workbook and DateFormat are set afterwards through their
        /// properties, and Workbook must be set before any fill because every path looks up the
        /// sheet in it.
        /// </summary>
        public FillReportWizardData(ExportSheetModel sheetModel)
        {
            this.SheetModel = sheetModel;
        }

        /// <summary>
        /// 取得及設定 Excel 作業簿
        /// </summary>
        public NPOI.SS.UserModel.IWorkbook Workbook { get; set; }

        /// <summary>
        /// 取得及設定時間格式
        /// </summary>
        public string DateFormat { get; set; }

        /// <summary>
        /// 取得 ExportSheetModel 物件
        /// </summary>
        public ExportSheetModel SheetModel { get; }

        /// <summary>
        /// Fill Data to Sheet
        /// </summary>
        /// <returns>ComplexFormatter 集合</returns>
        public List<ComplexFormatter<DataRow>> FillDataToSheet()
        {
            System.Data.DataTable dt = SheetModel.DtStorage;
            // Null from FillDtToSheet, meaning no sheet or no rows, leaves the list empty.
            TableFormatter<DataRow> table = this.FillDtToSheet(dt);
            List<ComplexFormatter<DataRow>> complexFormatter = new List<ComplexFormatter<DataRow>>();
            if (table != null)
            {
                complexFormatter.Add(table);
            }

            return complexFormatter;
        }


        /// <summary>
        /// 重新計算 Excel "最大" 或 "實際" 頁數; 在資料超過指定時才需要重新計算
        /// </summary>
        /// <param name="pageRows">一頁顯示的行數</param>
        /// <returns>總頁數</returns>
        public int CalculateMaxPages(int pageRows)
        {
            // This is the last template row that holds a cell. Cells must not be
            // empty, since Max throws on an empty sequence.
            int lastTemplateRow = SheetModel.Model.Cells.Select(x => x.RowIndex).Max();
            // What a page holds once template rows are subtracted: 40-row pages with cells up to
            // row 8 leave 32 data rows.
            this._takeNum = pageRows - lastTemplateRow;
            // Rounded up, so 70 rows at 32 per page make 3 pages.
            return (int)Math.Ceiling((double)SheetModel.DtStorage.Rows.Count / this._takeNum);
        }

        /// <summary>
        /// 依據第多少頁的設定動態接續 Fill Excel 資料
        /// </summary>
        /// <param name="page">要 Fill 的頁數</param>
        public void FillDataToSheet(int page)
        {
            // Page 1 starts at record 0; page 3 at 32 per page starts at record 64 and holds the
            // remaining 6 of 70.
            int skipFrom = (page - 1) * this._takeNum;
            System.Data.DataTable dtStorage = SheetModel.DtStorage;
            int totalRecords = dtStorage.Rows.Count;
            // Pages past the data write nothing.
            if (skipFrom < totalRecords)
            {
                // This page's slice is copied into a fresh DataTable before formatting.
                System.Data.DataTable dt = dtStorage.AsEnumerable().Skip(skipFrom).Take(this._takeNum).CopyToDataTable();
                TableFormatter<DataRow> table = this.FillDtToSheet(dt);
                SheetAdapter sheet = new SheetAdapter(Workbook.GetSheet(SheetModel.SheetName));
                if (table != null)
                {
                    // Formats into the sheet directly, unlike the overload that returns the
                    // formatter.
                    table.Format(sheet);
                }
            }
        }

        /// <summary>
        /// Fill 資料來源(DataTable) 至 Excel(Sheet)
        /// </summary>
        /// <param name="dt">資料來源(DataTable)</param>
        /// <returns>Table</returns>
        private TableFormatter<DataRow> FillDtToSheet(System.Data.DataTable dt)
        {
            Logger.Debug("FillReportWizardData Start");
            ModelObject modelObject = SheetModel.Model;
            ISheet sheetFormat = Workbook.GetSheet(SheetModel.SheetName);
            // These cases return null, which callers read as nothing to fill.
            if (sheetFormat == null || dt == null || dt.Rows.Count == 0)
            {
                return null;
            }

            SheetAdapter adapter = new SheetAdapter(sheetFormat);
            // Upper bound for the binding-row search; requires the model to hold cells.
            int lastTemplateRow = modelObject.Cells.Select(x => x.RowIndex).Max();

            // Returns on the first row with cells, so at most one template row ever supplies
            // bindings.
            for (int rowIndex = modelObject.FirstDataIndex; rowIndex <= lastTemplateRow; rowIndex++)
            {
                var cells = modelObject.Cells.FindAll(wde => wde.RowIndex == rowIndex);

                if (cells.Count == 0)
                {
                    continue;
                }

                List<EmbeddedFormatter<DataRow>> embeddedAr = new List<EmbeddedFormatter<DataRow>>();

                foreach (var cell in cells)
                {
                    if (!string.IsNullOrEmpty(cell.Value))
                    {
                        // A leading '=' or '#' marks a binding; text without one is left alone.
                        if (cell.Value.StartsWith("=") || cell.Value.StartsWith("#"))
                        {
                            string cinfo = ParseHistoryVariableUtil.GetFieldFromTag(cell.Value.Substring(1));
                            string tinfo = ParseHistoryVariableUtil.GetFieldTypeFromTag(cell.Value.Substring(1));

                            NPOI.SS.UserModel.ICell templateCell = null;
                            // Sheet indexes are the template's 1-based ones minus one; if the row
                            // does not exist, templateCell is passed on as null.
                            NPOI.SS.UserModel.IRow sheetRow = sheetFormat.GetRow(rowIndex - 1);
                            if (sheetRow != null)
                            {
                                templateCell = sheetRow.GetCell(cell.ColumnIndex - 1);
                            }

                            MultiLanguageUtil.GetResource("IOC_BB_HistoryTime");

                            //Add time column
                            if (ParseHistoryVariableUtil.IsContainTag(cell.Value.Substring(1)))
                            {
                                // The time column is bound only when the tag type names it,
                                // ignoring case, and the data holds it.
                                if (tinfo.ToLower() == ConstStatic.TimeColumn.ToLower() && dt.Columns.Contains(ConstStatic.TimeColumn))
                                {
                                    ExportUtil.CreateOldCellFormat(templateCell, Workbook, this.DateFormat);

                                    embeddedAr.Add(
                                                        new CellFormatter<DataRow>(
                                                            new Parameter { RowIndex = rowIndex - 1, ColumnIndex = cell.ColumnIndex - 1 },
                                                            w => w[ConstStatic.TimeColumn], templateCell)
                                                        );
                                }
                                else
                                {
                                    // Uses only what follows the first colon, e.g. 'x:Speed' binds
                                    // to 'Speed'.
                                    if (cinfo.Contains(":"))
                                    {
                                        cinfo = cinfo.Split(':')[1];
                                    }
                                    // A field the data lacks gets no formatter.
                                    if (dt.Columns.Contains(cinfo))
                                    {
                                        embeddedAr.Add(
                                                            new CellFormatter<DataRow>(new Parameter { RowIndex = rowIndex - 1, ColumnIndex = cell.ColumnIndex - 1 },
                                                            w => w[cinfo], templateCell)
                                                        );
                                    }
                                }
                            }
                        }
                    }
                }

                List<DataRow> dataRows = dt.AsEnumerable().ToList(); // May be modified
                // Applies the 65536-row .xls limit: starting at row 10, 66000 records shrink to
                // 65526.
                if (rowIndex + dt.Rows.Count > 65536)
                { //Rows over max limit
                    dataRows = dt.AsEnumerable().Take(65536 - rowIndex).ToList();
                }

                // Anchored at the binding row, spanning its lowest to highest cell column, all in
                // 0-based indexes.
                return new TableFormatter<DataRow>(
                    new Parameter { RowIndex = rowIndex - 1 },
                        dataRows,
                    false,
                    cells.Max(w => w.ColumnIndex) - 1,
                    cells.Min(w => w.ColumnIndex) - 1,
                    this.Workbook,
                    embeddedAr.ToArray()
                )
                { DateFormat = this.DateFormat };
            }
            // Reached only when no template row in range holds a cell.
            return null;
        }
    
    }
}
