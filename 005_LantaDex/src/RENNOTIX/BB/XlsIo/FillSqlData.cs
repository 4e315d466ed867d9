/*
 * Writes SQL query results from the sheet model's DataSet into a named sheet of an NPOI workbook.
 * Each DataTable is placed where the SQL config with the same name says. FillDtToSheet turns the
 * tables into TableFormatters with one CellFormatter per column. FillDataToSheet() returns those
 * formatters for the full data set without applying them. The paged path needs CalculateMaxPages
 * first, to record rows per page in _takeNums; FillDataToSheet(page) then slices each table and
 * applies the formatters to the sheet directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LantaDex.RENNOTIX.BB.Interface;
using NPOI.SS.UserModel;
using System.Data;
using LantaDex.ReportComponent.ExcelExtension;
using LantaDex.ReportComponent.ExcelFormat;
using LantaDex.RENNOTIX.BB.XlsIo.Export;

namespace LantaDex.RENNOTIX.BB.XlsIo
{
    class FillSqlData : IFillData
    {
        /// <summary>
        /// Table name to data rows per page; filled only by CalculateMaxPages and read by
        /// FillDataToSheet(int), which writes nothing while it is empty.
        /// </summary>
        private Dictionary<string, int> _takeNums = new Dictionary<string, int>();
        public FillSqlData(ExportSheetModel sheetModel)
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
        /// Returns one TableFormatter per table that has a matching config; a null DataSet or
        /// missing sheet gives an empty list. Header text and date formats land in the template
        /// cells here, even if the formatters are never applied.
        /// </summary>
        private List<ComplexFormatter<DataRow>> FillDtToSheet(DataSet ds)
        {
            DIAView.Common.Log.Logger.Debug("FillSqlData Start");
            List<ComplexFormatter<DataRow>> dataList = new List<ComplexFormatter<DataRow>>();
            List<ExportSqlConfig> models = SheetModel.SqlConfigs;
            var sheet = Workbook.GetSheet(SheetModel.SheetName);
            if (ds != null && sheet != null)
            {
                foreach (DataTable dt in ds.Tables)
                {
                    var submodel = models.Find(x => x.SqlConfigName == dt.TableName);
                    if (submodel != null)
                    {
                        // Config positions are 1-based. With RowIndex 5 and headers shown, headers
                        // go on 0-based row 4 and data starts at row 5; without headers, data
                        // starts at row 4.
                        int rowindex = submodel.IsShowColumnName ? submodel.RowIndex : submodel.RowIndex - 1;
                        var cellformatters = new List<EmbeddedFormatter<DataRow>>();

                        for (var j = 0; j < dt.Columns.Count; j++)
                        {
                            // Copies j so each row => row[colIndex] lambda keeps its own column,
                            // since a for-loop variable is shared across iterations.
                            var colIndex = j;
                            ICell templateCell = null;

                            var sheetRow = sheet.GetRow(submodel.RowIndex - 1);
                            if (sheetRow == null)
                            {
                                sheetRow = sheet.CreateRow(submodel.RowIndex - 1);
                            }
                            templateCell = sheetRow.GetCell(submodel.ColumnIndex - 1 + colIndex);
                            if (templateCell == null)
                            {
                                templateCell = sheetRow.CreateCell(submodel.ColumnIndex - 1 + colIndex);
                            }

                            if (submodel.IsShowColumnName)
                            {
                                templateCell.SetCellValue(dt.Columns[j].ColumnName);
                            }
                            // Only the first data row decides whether a column gets the date
                            // format, so an empty table gets none.
                            if (dt.Rows.Count > 0 && dt.Rows[0][j].GetType() == typeof(DateTime))
                            {
                                ExportUtil.CreateOldCellFormat(templateCell, Workbook, DateFormat);
                            }

                            cellformatters.Add(new CellFormatter<DataRow>(new Parameter()
                            {
                                RowIndex = rowindex,
                                ColumnIndex = submodel.ColumnIndex - 1 + colIndex,
                            }, row => row[colIndex], templateCell));
                        }
                        var listDt = dt.AsEnumerable().ToList();
                        // Keeps the data within the 65536-row .xls limit: with rowindex 9 and
                        // 70000 rows, 65536 - 10 = 65526 rows are kept.
                        if ((rowindex + 1 + dt.Rows.Count) > 65536)
                        {
                            listDt = dt.AsEnumerable().Take(65536 - (rowindex + 1)).ToList();
                        }
                        // The last and first columns are 0-based: ColumnIndex 3 with four columns
                        // spans columns 2 to 5.
                        var formatter = new TableFormatter<DataRow>(new Parameter()
                        {
                            RowIndex = rowindex
                        }, listDt, false, submodel.ColumnIndex + dt.Columns.Count - 2, submodel.ColumnIndex - 1, Workbook, cellformatters.ToArray());
                        dataList.Add(formatter);
                    }
                }
            }
            return dataList;
        }

        public List<ComplexFormatter<DataRow>> FillDataToSheet()
        {
            DataSet ds = SheetModel.DsStorage;

            return FillDtToSheet(ds);
        }

        /// <summary>
        /// Rows per page are pageRows minus the config's RowIndex, so 50 - 10 = 40, and 95 rows
        /// need ceil(95 / 40) = 3 pages. The largest count over all tables is returned.
        /// Dictionary.Add throws on a repeated name, so this runs once per instance.
        /// </summary>
        public int CalculateMaxPages(int pageRows)
        {
            List<ExportSqlConfig> models = SheetModel.SqlConfigs;
            DataSet ds = SheetModel.DsStorage;
            if (ds.Tables.Count == 0)
            {
                return 1;
            }
            List<int> pageCounts = new List<int>() { };
            foreach (DataTable dt in ds.Tables)
            {
                var submodel = models.Find(x => x.SqlConfigName == dt.TableName);
                int takeNum = pageRows - submodel.RowIndex;

                _takeNums.Add(submodel.SqlConfigName, takeNum);

                pageCounts.Add((int)Math.Ceiling(((double)dt.Rows.Count / takeNum)));
            }
            return pageCounts.Max();
        }

        /// <summary>
        /// Pages are 1-based: page 3 at 40 rows skips 80 and takes up to 40. Each slice keeps its
        /// table's name so FillDtToSheet can match its config, and the formatters are applied at
        /// once.
        /// </summary>
        public void FillDataToSheet(int page)
        {
            DataSet ds = SheetModel.DsStorage;
            DataSet subds = new DataSet();
            foreach (KeyValuePair<string, int> item in _takeNums)
            {
                int takeNum = item.Value;
                int skipNum = (page - 1) * takeNum;
                DataTable dt = ds.Tables[item.Key];
                DataTable subdt;
                int count = dt.Rows.Count;
                // Tables exhausted before this page are left out, which also keeps CopyToDataTable
                // off an empty sequence, where it throws.
                if (skipNum < count)
                {
                    subdt = dt.AsEnumerable().Skip(skipNum).Take(takeNum).CopyToDataTable();
                    DIAView.Common.Log.Logger.Debug("skip:" + skipNum .ToString() + "-Take:" + takeNum);
                    subdt.TableName = item.Key;
                    subds.Tables.Add(subdt);
                }
            }

            var sheet = Workbook.GetSheet(SheetModel.SheetName);

            List<ComplexFormatter<DataRow>> subformatters = FillDtToSheet(subds);
            foreach (ComplexFormatter<DataRow> item in subformatters)
            {
                ReportComponent.ExcelExtension.SheetAdapter sheetAdapter = new ReportComponent.ExcelExtension.SheetAdapter(sheet);
                item.Format(sheetAdapter);
            }
        }
    }
}
