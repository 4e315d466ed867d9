/*
 * Base for report data queries: it keeps the report data service and sheet model given at
 * construction, plus query time, order and exceed flags that are set later. It also has a helper
 * that retypes chosen columns of a DataTable as DateTime. QueryDataTask returns null unless a
 * subclass overrides it.
 */
using LantaDex.HMI.Core.Common;
using LantaDex.RENNOTIX.BB.Interface;
using LantaDex.ReportComponent.ViewModel;
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace LantaDex.RENNOTIX.BB.Query
{
    abstract class DataQueryBase : IDataQuery
    {
        public DataQueryBase(IReportDataService reportDataService, SheetModel sheetModel)
        {
            ReportDataService = reportDataService;
            SheetModel = sheetModel;
        }
        public IReportDataService ReportDataService { get; }
        public LantaDex.ReportComponent.ViewModel.SheetModel SheetModel { get; }
        public DIAView.Common.Helpers.QueryTime QueryTime { get; set; }
        public int OrderIndex { get; set; }
        public bool IsExceed { get; set; }
        public virtual Task QueryDataTask() { return null; }

        /// <summary>
        /// Returns null for a null or row-less source, and returns the source itself when no
        /// indexes are given. Otherwise it builds a new table with the same column names. The
        /// listed zero-based positions are typed DateTime and the rest keep DataColumn's default
        /// string type. Positions past the last column never match, so they are ignored.
        /// </summary>
        protected DataTable GetDateTimeTypeDataTable(DataTable dtSource, params int[] indexes)
        {
            if (dtSource == null || dtSource.Rows.Count == 0)
                return null;
            if (indexes == null || indexes.Length == 0)
                return dtSource;
            DataTable dt = new DataTable();
            try
            {
                int columnsCount = dtSource.Columns.Count;
                int index = 0;
                foreach (DataColumn column in dtSource.Columns)
                {
                    if (indexes.Contains(index))
                        dt.Columns.Add(new DataColumn(column.ColumnName, typeof(DateTime)));
                    else
                        dt.Columns.Add(new DataColumn(column.ColumnName));
                    index++;
                }
                for (int i = 0; i < dtSource.Rows.Count; i++)
				{
                    DataRow row = dtSource.Rows[i];
                    DataRow newRow = dt.NewRow();
                    for (int j = 0; j < columnsCount; j++)
					{
                        if (indexes.Contains(j) && row[j] != null)
                        {
                            // Text that fails to parse leaves the new cell DBNull, and the row is
                            // still added.
                            if (DateTime.TryParse(row[j].ToString(), out DateTime dTime))
                            {
                                newRow[j] = dTime;
                            }
                        }
                        else
                        {
                            newRow[j] = row[j];
                        }
                    }
                    dt.Rows.Add(newRow);
                }
                return dt;
            }
            catch (Exception e)
            {
                // On any failure the unchanged source is returned instead of a partial table.
                CoreLogger.Error(e.Message);
                return dtSource;
            }
        }
    }
}
