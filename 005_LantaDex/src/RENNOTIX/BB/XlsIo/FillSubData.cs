/*
 * Writes sub-report data from the sheet model's SubDsStorage into a named sheet, with the layout
 * taken from the template's SubReportTemplates, matched to each DataTable by name. On the
 * template's first data row, a cell value starting with '=' or '#' is a tag naming a column of the
 * table. FillDtToSheet maps each such tag to a CellFormatter and groups the cells of one table
 * into a TableFormatter. As in the SQL variant, CalculateMaxPages must run before
 * FillDataToSheet(int), which slices each table by page and applies the formatters to the sheet.
 */
using LantaDex.RENNOTIX.BB.Interface;
using LantaDex.RENNOTIX.BB.XlsIo.Export;
using LantaDex.ReportComponent.ExcelExtension;
using LantaDex.ReportComponent.ExcelFormat;
using LantaDex.ReportComponent.Helper;
using LantaDex.ReportComponent.SerializeTemplate;
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace LantaDex.RENNOTIX.BB.XlsIo
{
    class FillSubData : IFillData
    {
        /// <summary>
        /// Sub-report name to data rows per page, filled by CalculateMaxPages and read by
        /// FillDataToSheet(int).
        /// </summary>
        private Dictionary<string, int> _takeNums = new Dictionary<string, int>();
        public FillSubData(ExportSheetModel sheetModel)
        {
            SheetModel = sheetModel;
        }
        public IWorkbook Workbook
        {
            get;
            set;
        }
        public string DateFormat
        {
            get;
            set;
        }
        public ExportSheetModel SheetModel
        {
            get;
        }
        /// <summary>
        /// Returns one TableFormatter per table whose sub-report has tag cells on its first data
        /// row. Tables without a template, or without such cells, are skipped.
        /// </summary>
        private List<ComplexFormatter<DataRow>> FillDtToSheet(DataSet ds)
        {
            DIAView.Common.Log.Logger.Debug("FillSubData Start");
            List<ComplexFormatter<DataRow>> dataList = new List<ComplexFormatter<DataRow>>();
            ModelObject model = SheetModel.Model;

            var sheet = Workbook.GetSheet(SheetModel.SheetName);
            if (ds != null && sheet != null)
            {
                foreach (DataTable subDt in ds.Tables)
                {
                    SheetAdapter sheetAdapter = new SheetAdapter(sheet);

                    var submodel = model.SubReportTemplates.Find(x => x.SubReportName == subDt.TableName);
                    if (submodel != null)
                    {
                        // FirstDataIndex and cell RowIndex share the same 1-based numbering, so
                        // only the template's data row is used.
                        var cells = submodel.Cells.FindAll(w => (w.RowIndex == submodel.FirstDataIndex) && !string.IsNullOrEmpty(w.Value));

                        // The check also keeps the Max and Min calls below off an empty list,
                        // where they would throw.
                        if (cells.Count != 0)
                        {
                            var cellformatters = new List<EmbeddedFormatter<DataRow>>();


                            foreach (var cell in cells)
                            {
                                if (!string.IsNullOrEmpty(cell.Value))
                                {
                                    // The first character is stripped before parsing, so "=x" and
                                    // "#x" are read alike. Other non-empty values get no
                                    // formatter.
                                    if (cell.Value.StartsWith("=") || cell.Value.StartsWith("#"))
                                    {

                                        var realTimeName = ParseHistoryVariableUtil.GetFieldFromTag(cell.Value.Substring(1));
                                        var realTimeType = ParseHistoryVariableUtil.GetFieldTypeFromTag(cell.Value.Substring(1));

                                        ICell templateCell = null;

                                        // The template cell stays null when the sheet has no such
                                        // row.
                                        var sheetRow = sheet.GetRow(cell.RowIndex - 1);
                                        if (sheetRow != null)
                                        {
                                            templateCell = sheetRow.GetCell(cell.ColumnIndex - 1);
                                        }
                                        var historyTimeHead = MultiLanguageUtil.GetResource("IOC_BB_HistoryTime");
                                        if (ParseHistoryVariableUtil.IsContainTag(cell.Value.Substring(1)))
                                        {
                                            // A tag whose type matches the time column, compared
                                            // case-insensitively, is written from that column with
                                            // the date format, but only if the table has it.
                                            if (realTimeType.ToLower() == ConstStatic.TimeColumn.ToLower() && subDt.Columns.Contains(ConstStatic.TimeColumn))
                                            {
                                                ExportUtil.CreateOldCellFormat(templateCell, Workbook, DateFormat);
                                                cellformatters.Add(new CellFormatter<DataRow>(new Parameter()
                                                {
                                                    RowIndex = cell.RowIndex - 1,
                                                    ColumnIndex = cell.ColumnIndex - 1,
                                                }, row => row[ConstStatic.TimeColumn], templateCell));
                                            }
                                            else
                                            {
                                                // For a name such as "a:b", only the part after the
                                                // first colon, "b", is used as the column name.
                                                if (realTimeName.Contains(":"))
                                                {
                                                    realTimeName = realTimeName.Split(':')[1];
                                                }
                                                // A tag naming a column the table lacks gets no
                                                // formatter, so that sheet cell is left unwritten.
                                                if (subDt.Columns.Contains(realTimeName))
                                                {
                                                    cellformatters.Add(new CellFormatter<DataRow>(new Parameter()
                                                    {
                                                        RowIndex = cell.RowIndex - 1,
                                                        ColumnIndex = cell.ColumnIndex - 1,
                                                    }, row => row[realTimeName], templateCell));
                                                }
                                            }

                                        }
                                    }
                                }
                            }
                            
                            var listDt = subDt.AsEnumerable().ToList();
                            // With FirstDataIndex 5 and 70000 rows, 65536 - 5 = 65531 rows are
                            // kept, which stays within the 65536-row .xls limit.
                            if ((submodel.FirstDataIndex + subDt.Rows.Count) > 65536)
                            {
                                listDt = subDt.AsEnumerable().Take(65536 - submodel.FirstDataIndex).ToList();
                            }
                            // The column span covers the leftmost to rightmost tag cell, including
                            // cells that got no formatter. The DateFormat is passed on to the
                            // table formatter as well.
                            var formatter = new TableFormatter<DataRow>(new Parameter()
                            {
                                RowIndex = submodel.FirstDataIndex - 1
                            }, listDt, false, cells.Max(w => w.ColumnIndex) - 1, cells.Min(w => w.ColumnIndex) - 1, Workbook, cellformatters.ToArray())
                            {
                                DateFormat = DateFormat
                            };

                            dataList.Add(formatter);
                        }
                    }
                }
            }
            return dataList;
        }

        public List<ComplexFormatter<DataRow>> FillDataToSheet()
        {
            DataSet ds = SheetModel.SubDsStorage;

            return FillDtToSheet(ds);
        }

        /// <summary>
        /// Rows per page are pageRows minus the highest RowIndex of any template cell, not only the
        /// data row. Pages per table are ceil(rows / takeNum): pageRows 50 with cells up to row 12
        /// gives 38, so 100 rows need 3 pages. Repeating a name makes Dictionary.Add throw.
        /// </summary>
        public int CalculateMaxPages(int pageRows)
        {
            List<ModelObject> models = SheetModel.Model.SubReportTemplates;
            DataSet ds = SheetModel.SubDsStorage;
            if (ds.Tables.Count == 0)
            {
                return 1;
            }
            List<int> pageCounts = new List<int>() { };
            foreach (DataTable dt in ds.Tables)
            {
                var submodel = models.Find(x => x.SubReportName == dt.TableName);
                int firstrow = submodel.Cells.Select(x => x.RowIndex).Max();
                int takeNum = pageRows - firstrow;

                _takeNums.Add(submodel.SubReportName, takeNum);

                pageCounts.Add((int)Math.Ceiling(((double)dt.Rows.Count / takeNum)));
            }
            return pageCounts.Max();
        }

        /// <summary>
        /// Pages are 1-based. Each slice keeps its table's name so FillDtToSheet finds the same
        /// sub-report, and the formatters are applied to the sheet immediately.
        /// </summary>
        public void FillDataToSheet(int page)
        {
            DataSet ds = SheetModel.SubDsStorage;
            DataSet subds = new DataSet();
            foreach (KeyValuePair<string, int> item in _takeNums)
            {
                int takeNum = item.Value;
                int skipNum = (page - 1) * takeNum;
                DataTable dt = ds.Tables[item.Key];
                DataTable subdt;
                int count = dt.Rows.Count;
                // Leaves out tables already exhausted before this page, which also keeps
                // CopyToDataTable off an empty sequence.
                if (skipNum < count)
                {
                    subdt = dt.AsEnumerable().Skip(skipNum).Take(takeNum).CopyToDataTable();
                    subdt.TableName = item.Key;
                    subds.Tables.Add(subdt);
                }
            }

            var sheet = Workbook.GetSheet(SheetModel.SheetName);

            List<ComplexFormatter<DataRow>> subformatters = FillDtToSheet(subds);
            foreach (ComplexFormatter<DataRow> item in subformatters)
            {
               SheetAdapter sheetAdapter = new SheetAdapter(sheet);
                item.Format(sheetAdapter);
            }
        }
    }
}
