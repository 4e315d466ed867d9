/*
 * Builds an OEE sheet's output by binding the cells on the template's FirstDataIndex row to
 * DataRow columns, Excel formulas or the time column, and wrapping them in a TableFormatter.
 * FillDataToSheet() returns that formatter over all stored rows for the caller to apply, while
 * FillDataToSheet(int) takes one page of rows and formats the sheet itself. Rows per page come
 * from _takeNum, which only CalculateMaxPages sets, so it must run before any paged fill. Only the
 * single FirstDataIndex row is read for bindings, and template rows or cells missing from the
 * sheet are created there.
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
    /// Excel OEE報表
    /// </summary>
    internal class FillOeeData : IFillData
    {
        /// <summary>
        /// TableFormatter content's count
        /// </summary>
        private int _takeNum;


        /// <summary>
        /// Initializes a new instance of the <see cref="FillOeeData" /> class.
        /// </summary>
        /// <param name="sheetModel">The sheet model.</param>
        public FillOeeData(ExportSheetModel sheetModel)
        {
            this.SheetModel = sheetModel;
        }

        /// <summary>
        /// Gets or sets the work book.
        /// </summary>
        public IWorkbook Workbook { get; set; }

        /// <summary>
        /// Gets or sets the date format.
        /// </summary>
        public string DateFormat { get; set; }

        /// <summary>
        ///  Gets ExportSheetModel Object
        /// </summary>
        public ExportSheetModel SheetModel { get; }

        /// <summary>
        ///  Fill Data to Sheet On Production Summary
        /// </summary>
        /// <returns>ComplexFormatter collection</returns>
        public List<ComplexFormatter<DataRow>> FillDataToSheet()
        {
            System.Data.DataTable dt = SheetModel.DtStorage;
            // A null result, from a missing sheet or no data, becomes an empty list.
            TableFormatter<DataRow> table = this.FillDtToSheet(dt);
            List<ComplexFormatter<DataRow>> complexFormatter = new List<ComplexFormatter<DataRow>>();
            if (table != null)
            {
                complexFormatter.Add(table);
            }

            return complexFormatter;
        }

        /// <summary>
        /// Calculates the max pages.
        /// </summary>
        /// <param name="pageRows">The page rows.</param>
        /// <returns>Total Pages </returns>
        public int CalculateMaxPages(int pageRows)
        {
            int lastTemplateRow = SheetModel.Model.Cells.Select(x => x.RowIndex).Max();
            // Data rows per page after the template rows; pageRows 60 with template cells reaching
            // row 12 gives 48.
            this._takeNum = pageRows - lastTemplateRow;
            // Rounds up so a partial page counts: 100 rows at 48 per page give 2.08, so 3 pages.
            return (int)Math.Ceiling((double)SheetModel.DtStorage.Rows.Count / this._takeNum);
        }

        /// <summary>
        /// Dynamics the fill.
        /// </summary>
        /// <param name="page">The page.</param>
        public void FillDataToSheet(int page)
        {
            // Page numbers start at 1; page 2 with 48 rows per page skips the first 48 records.
            int skipFrom = (page - 1) * this._takeNum;
            System.Data.DataTable dtStorage = SheetModel.DtStorage;
            int totalRecords = dtStorage.Rows.Count;
            // A page beyond the last record leaves the sheet untouched.
            if (skipFrom < totalRecords)
            {
                // Copies just this page's rows into a new DataTable for FillDtToSheet.
                System.Data.DataTable dt = dtStorage.AsEnumerable().Skip(skipFrom).Take(this._takeNum).CopyToDataTable();
                TableFormatter<DataRow> table = this.FillDtToSheet(dt);
                SheetAdapter sheet = new SheetAdapter(Workbook.GetSheet(SheetModel.SheetName));
                if (table != null)
                {
                    // The paged path formats the sheet here rather than returning the formatter.
                    table.Format(sheet);
                }
            }
        }

        /// <summary>
        /// Fill DataTable To Sheet On Production Summary 
        /// </summary>
        /// <param name="dt">DataTable </param>
        /// <returns>TableFormatter </returns>
        private TableFormatter<DataRow> FillDtToSheet(System.Data.DataTable dt)
        {
            Logger.Debug("FillOeeData Start");
            ModelObject modelObject = SheetModel.Model;
            ISheet sheetFormat = Workbook.GetSheet(SheetModel.SheetName);
            // Any of these ends the fill with null.
            if (sheetFormat == null || dt == null || dt.Rows.Count == 0)
            {
                return null;
            }

            SheetAdapter adapter = new SheetAdapter(sheetFormat);
            /*check cell value*/
            int rowIndex = 1;
            // Template indexes are 1-based while NPOI's are 0-based, so every sheet and Parameter
            // index below subtracts one from this value.
            int dataIndex = modelObject.FirstDataIndex;
            NPOI.SS.UserModel.IRow rw = sheetFormat.GetRow(rowIndex);
            // Only this one template row supplies bindings, and it must hold at least one cell
            // because Max and Min further down throw on an empty list.
            var cells = modelObject.Cells.FindAll(wde => wde.RowIndex == dataIndex);
            List<EmbeddedFormatter<DataRow>> embeddedAr = new List<EmbeddedFormatter<DataRow>>();
            foreach (var cell in cells)
            {
                if (!string.IsNullOrEmpty(cell.Value))
                {
                    // Cells without a leading '=' or '#' are plain text and get no formatter.
                    if (cell.Value.StartsWith("=") || cell.Value.StartsWith("#"))
                    {
                        ICell templateCell = null;
                        NPOI.SS.UserModel.IRow sheetRow = sheetFormat.GetRow(dataIndex - 1);
                        // Creating the row and cell when absent means templateCell is never null
                        // for the formatters below, and the template sheet gains them as a side
                        // effect.
                        if (sheetRow == null)
                        {
                            sheetRow = sheetFormat.CreateRow(dataIndex - 1);
                        }
                        templateCell = sheetRow.GetCell(cell.ColumnIndex - 1);
                        if (templateCell == null)
                        {
                            templateCell = sheetRow.CreateCell(cell.ColumnIndex - 1);                            
                        }
                        // Checked before tag parsing, so a '#CALC' value is handed whole to the
                        // formula formatter with no column accessor; an '=CALC' value goes down
                        // the tag path instead.
                        if (cell.Value.StartsWith("#CALC"))//使用Excel公式計算欄位。
                        {
                            embeddedAr.Add(
                                new CellFormulaFromatter<DataRow>(new Parameter { RowIndex = dataIndex - 1, ColumnIndex = cell.ColumnIndex - 1 },
                                null, templateCell, cell.Value)
                            );
                        }
                        else
                        {
                            //Ex: cell.Value = "=LogChar-(Vm.CurGroup1.sal:Department) or  cell.Value = "#LogChar"
                            string cinfo = ParseHistoryVariableUtil.GetFieldFromTag(cell.Value.Substring(1));
                            // Both parts come from the tag with its leading marker removed.
                            string tinfo = ParseHistoryVariableUtil.GetFieldTypeFromTag(cell.Value.Substring(1));
                            //判斷是否為History欄位定義
                            if (ParseHistoryVariableUtil.IsContainTag(cell.Value.Substring(1)))
                            {
                                //Standard column.
                                if (tinfo.ToLower() == ConstStatic.TimeColumn.ToLower())
                                {
                                    // A time-type tag, matched ignoring case, binds to the time
                                    // column by name after DateFormat is applied to the template
                                    // cell.
                                    ExportUtil.CreateOldCellFormat(templateCell, Workbook, this.DateFormat);

                                    embeddedAr.Add(
                                                        new CellFormatter<DataRow>(new Parameter { RowIndex = dataIndex - 1, ColumnIndex = cell.ColumnIndex - 1 },
                                                        w => w[ConstStatic.TimeColumn], templateCell)
                                                        );
                                }
                                else//IOC defined column.
                                {
                                    // Keeps only the segment after the first colon, e.g. a field
                                    // 'x:Department' binds to 'Department'; any third segment is
                                    // dropped.
                                    if (cinfo.Contains(":"))
                                    {
                                        cinfo = cinfo.Split(':')[1];
                                    }
                                    // Unknown field names are skipped, so that template cell gets
                                    // no formatter.
                                    if (dt.Columns.Contains(cinfo))
                                    {
                                        embeddedAr.Add(
                                                            new CellFormatter<DataRow>(new Parameter { RowIndex = dataIndex - 1, ColumnIndex = cell.ColumnIndex - 1 },
                                                            w => w[cinfo], templateCell)
                                                            );
                                    }
                                }
                            }
                        }
                    }
                }
            }

            List<DataRow> dataRows = dt.AsEnumerable().ToList(); // May be modified
            // Caps output at 65536, the .xls row limit: from row 3, 70000 records are cut to
            // 65533.
            if (dataIndex + dt.Rows.Count > 65536)
            { //Rows over max limit
                dataRows = dt.AsEnumerable().Take(65536 - dataIndex).ToList();
            }

            // Starts at the binding row and spans its outermost bound columns, all in 0-based
            // form.
            return new TableFormatter<DataRow>(
                new Parameter { RowIndex = dataIndex - 1 },
                    dataRows,
                false,
                cells.Max(w => w.ColumnIndex) - 1,
                cells.Min(w => w.ColumnIndex) - 1,
                this.Workbook,
                embeddedAr.ToArray()
            )
            { DateFormat = this.DateFormat };
        }
    }
}
