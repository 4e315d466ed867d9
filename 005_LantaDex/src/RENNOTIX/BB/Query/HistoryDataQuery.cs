/*
 * Fetches a sheet's historical data table for its query window and stores it on the sheet. It also
 * flags when the row count reaches a limit. QueryDataTask returns an unstarted task, so the caller
 * must start it after QueryTime is set.
 */
using LantaDex.HMI.Core.Common;
using LantaDex.IOC.BB.Model;
using LantaDex.RENNOTIX.BB.Interface;
using LantaDex.ReportComponent.ViewModel;
using System.Data;
using System.Threading.Tasks;

namespace LantaDex.RENNOTIX.BB.Query
{
    class HistoryDataQuery : DataQueryBase
    {
        public HistoryDataQuery(IReportDataService reportDataService, SheetModel sheetModel)
            : base(reportDataService, sheetModel)
        {

        }

        public override Task QueryDataTask()
        {
            return new Task(() =>
            {
                // Without a time window nothing is fetched, and DtStorage keeps its earlier value.
                if (QueryTime == null)
                {
                    CoreLogger.Warn(SheetModel.SheetName + ":QueryTime is null");
                    return;
                }
                DataTable dt = null;
                dt = ReportDataService.GetTable(SheetModel.ModelObject, QueryTime.StartTime, QueryTime.EndTime,QueryTime.InternelTime, QueryTime.RuleName,OrderIndex);

                if (dt == null)
                {
                    dt = new DataTable();
                }

                // The limit is inclusive: 65535 rows sets IsExceed, while 65534 rows clears it.
                IsExceed = dt.Rows.Count >= 65535;

                SheetModel.DtStorage = dt;
            });
        }
    }
}
