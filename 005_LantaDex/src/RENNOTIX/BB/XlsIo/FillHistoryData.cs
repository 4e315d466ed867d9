/*
 * Turns a sheet's stored DataTable into Excel output. Tagged template cells are mapped to DataRow
 * columns and wrapped in a TableFormatter. FillDataToSheet() builds one formatter over every
 * stored row and hands it back for the caller to apply, while the paged FillDataToSheet(int)
 * slices the rows and formats the sheet itself. The paged path needs CalculateMaxPages to run
 * first, because that call is the only place _takeNum, the rows per page, is set. Both paths share
 * FillDtToSheet, which reads column bindings from the first template row that has cells at or
 * after FirstDataIndex.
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
    /// Excel 歷史趨勢</summary>
    internal class FillHistoryData : IFillData
    {
        /// <summary>
        /// TableFormatter content's count
        /// </summary>
        private int _takeNum;

        /// <summary>
        /// Initializes a new instance of the <see cref="FillHistoryData" /> class.
        /// </summary>
        /// <param name="sheetModel">The sheet model.</param>
        public FillHistoryData(ExportSheetModel sheetModel)
        {
            this.SheetModel = sheetModel;
        }

        /// <summary>
        /// Gets or sets the workbook.
        /// </summary>
        /// <value>
        /// The workbook.
        /// </value>
        public IWorkbook Workbook { get; set; }

        /// <summary>
        /// Gets or sets the date format.
        /// </summary>
        /// <value>
        /// The date format.
        /// </value>
        public string DateFormat { get; set; }

        /// <summary>
        ///  Gets ExportSheetModel Object
        /// </summary>
        public ExportSheetModel SheetModel { get; }

        /// <summary>
        ///  Fill Data to Sheet
        /// </summary>
        /// <returns>ComplexFormatter collection</returns>
        public List<ComplexFormatter<DataRow>> FillDataToSheet()
        {
            System.Data.DataTable dt = SheetModel.DtStorage;
            // A missing or empty table, or a sheet name not found in Workbook, makes FillDtToSheet
            // return null, so the caller then gets an empty list rather than a null one.
            TableFormatter<DataRow> table = this.FillDtToSheet(dt);
            List<ComplexFormatter<DataRow>> complexFormatter = new List<ComplexFormatter<DataRow>>();
            if (table != null)
            {
                complexFormatter.Add(table);
            }

            return complexFormatter;
        }

        /// <summary>
        /// Recalculate Excel "Max" or "Actual" Pages; Need recalculate while data off a page.
        /// </summary>
        /// <param name="pageRows">Lines of a page set at Excel Sheet </param>
        /// <returns>Total Pages </returns>
        public int CalculateMaxPages(int pageRows)
        {
            // This is the highest template row that has a cell. Cells must
            // be non-empty, or Max throws.
            int lastTemplateRow = SheetModel.Model.Cells.Select(x => x.RowIndex).Max();
            // Rows left on a page once the template rows are taken out; e.g. pageRows 50 and a
            // last template row of 10 give 40 data rows per page.
            this._takeNum = pageRows - lastTemplateRow;
            // Ceiling counts a partial last page: 95 rows at 40 per page give 2.375, rounded up to
            // 3 pages.
            return (int)Math.Ceiling((double)SheetModel.DtStorage.Rows.Count / this._takeNum);
        }

        /// <summary>
        /// Dynamic Fill Excel Data according to the setting of page
        /// </summary>
        /// <param name="page">Page No.</param>
        public void FillDataToSheet(int page)
        {
            // Pages are 1-based: with 40 rows per page, page 3 starts after 80 records and takes
            // the last 15 of 95.
            int skipFrom = (page - 1) * this._takeNum;
            System.Data.DataTable dtStorage = SheetModel.DtStorage;
            int totalRecords = dtStorage.Rows.Count;
            // A page past the data writes nothing, so asking for more pages than CalculateMaxPages
            // returned leaves the sheet as it is.
            if (skipFrom < totalRecords)
            {
                // The slice is copied into its own DataTable so FillDtToSheet sees only this
                // page's rows.
                System.Data.DataTable dt = dtStorage.AsEnumerable().Skip(skipFrom).Take(this._takeNum).CopyToDataTable();
                SheetAdapter sheet = new SheetAdapter(Workbook.GetSheet(SheetModel.SheetName));
                TableFormatter<DataRow> table = this.FillDtToSheet(dt);
                if (table != null)
                {
                    // Unlike the parameterless overload, this one applies the formatter to the
                    // sheet itself instead of returning it.
                    table.Format(sheet);
                }
            }
        }

        /// <summary>
        /// Fill DataTable to Sheet
        /// </summary>
        /// <param name="dt">DataTable</param>
        /// <returns>TableFormatter</returns>
        private TableFormatter<DataRow> FillDtToSheet(System.Data.DataTable dt)
        {
            Logger.Debug("FillHistoryData Start");
            ModelObject modelObject = SheetModel.Model;
            ISheet sheetFormat = Workbook.GetSheet(SheetModel.SheetName);
            // Each of these cases yields null, which both FillDataToSheet overloads treat as
            // nothing to write.
            if (sheetFormat == null || dt == null || dt.Rows.Count == 0)
            {
                return null;
            }

            // Bounds the search for the binding row; the model must hold at least one cell, since
            // Max throws on an empty sequence.
            int lastTemplateRow = modelObject.Cells.Select(x => x.RowIndex).Max();

            // The loop ends at the first row that holds any cell, because the return below sits
            // inside it, so later template rows are never read as bindings.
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
                        // Only values with a leading '=' or '#' are bindings; the marker is
                        // dropped before the tag is parsed, and plain text cells add no formatter.
                        if (cell.Value.StartsWith("=") || cell.Value.StartsWith("#"))
                        {
                            string cinfo = ParseHistoryVariableUtil.GetFieldFromTag(cell.Value.Substring(1));
                            string tinfo = ParseHistoryVariableUtil.GetFieldTypeFromTag(cell.Value.Substring(1));

                            ICell templateCell = null;
                            // Template coordinates are 1-based while NPOI rows and cells are
                            // 0-based, hence the minus one here and in every Parameter below;
                            // templateCell stays null when the sheet lacks that row.
                            IRow sheetRow = sheetFormat.GetRow(rowIndex - 1);
                            if (sheetRow != null)
                            {
                                templateCell = sheetRow.GetCell(cell.ColumnIndex - 1);
                            }

                            MultiLanguageUtil.GetResource("IOC_BB_HistoryTime");

                            //Add time column
                            if (ParseHistoryVariableUtil.IsContainTag(cell.Value.Substring(1)))
                            {
                                // The type part of the tag is compared with the time column name
                                // ignoring case, and the time column must also exist in the data.
                                if (tinfo.ToLower() == ConstStatic.TimeColumn.ToLower() && dt.Columns.Contains(ConstStatic.TimeColumn))
                                {
                                    // Sets up the template cell's format from DateFormat before
                                    // that cell is passed into the time column's formatter.
                                    ExportUtil.CreateOldCellFormat(templateCell, Workbook, this.DateFormat);

                                    embeddedAr.Add(
                                                        new CellFormatter<DataRow>(
                                                            new Parameter { RowIndex = rowIndex - 1, ColumnIndex = cell.ColumnIndex - 1 },
                                                            w => w[ConstStatic.TimeColumn], templateCell)
                                                        );
                                }
                                else
                                {
                                    // A field written as 'prefix:name' binds to the part after the
                                    // first colon; with more colons only the second segment is
                                    // kept, e.g. 'a:b:c' gives 'b'.
                                    if (cinfo.Contains(":"))
                                    {
                                        cinfo = cinfo.Split(':')[1];
                                    }
                                    // Fields absent from the data are skipped, leaving that
                                    // template cell without a formatter.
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
                // 65536 is the row limit of the .xls format; starting at row 5 with 70000 records,
                // only 65531 are kept.
                if (rowIndex + dt.Rows.Count > 65536)
                { //Rows over max limit
                    dataRows = dt.AsEnumerable().Take(65536 - rowIndex).ToList();
                }

                // The table starts at the binding row and spans its leftmost to rightmost cell,
                // both turned into 0-based columns.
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

            // Reached only when no row from FirstDataIndex to the last template row has cells.
            return null;
        }
    }
}
