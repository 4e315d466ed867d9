/*
 * Rebuilds a sheet's DataSet by running each selected SQL configuration and adding one named table
 * per configuration. Unlike the time-based queries, it needs no QueryTime. The returned task is
 * unstarted and must be started by the caller.
 */
using LantaDex.HMI.Core.Common;
using LantaDex.RENNOTIX.BB.Interface;
using LantaDex.ReportComponent.ViewModel;
using System;
using System.Data;
using System.Threading.Tasks;

namespace LantaDex.RENNOTIX.BB.Query
{
    class SqlDataQuery : DataQueryBase
    {
        public SqlDataQuery(IReportDataService reportDataService, SheetModel sheetModel)
            : base(reportDataService, sheetModel)
        {

        }

        public override Task QueryDataTask()
        {
            return new Task(() =>
            {
                // Clearing first means each run replaces the previous tables instead of appending
                // to them.
                SheetModel.DsStorage.Tables.Clear();

                foreach (var item in SheetModel.SqlConfigs) 
                {
                    DataTable dt = null;
                    // Unselected entries are not executed but still get an empty table below, so
                    // the DataSet holds one table per configuration, in list order.
                    if (item.IsSelected)
                    {
                        string tableDescription = item.SqlConfig.DataAccess;
                        // Line breaks are removed before the statement is logged and executed.
                        string sql = item.SqlConfig.Sql.Replace("\n","");
                        sql = sql.Replace("\r","");
                        CoreLogger.Trace("SQL:" + sql);
                        dt = ReportDataService.Service.CoreData.ExecuteSqlByDbAccess(tableDescription, sql);
                    }
                    
                    if (dt == null)
                    {
                        dt = new DataTable();
                    }
                    dt.TableName = item.SqlConfig.Name;

                    SheetModel.DsStorage.Tables.Add(dt);
                }

            });     
        }
    }
}
