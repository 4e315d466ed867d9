/*
 * Loads system events for the sheet's query window, using the external data's date-time format.
 * The result goes into the external data's DtStorage, not the sheet's own. The returned task is
 * unstarted and must be started by the caller.
 */
using LantaDex.HMI.Core.Common;
using LantaDex.IOC.BB.Model;
using LantaDex.RENNOTIX.BB.Interface;
using LantaDex.ReportComponent.ViewModel;
using System.Data;
using System.Threading.Tasks;

namespace LantaDex.RENNOTIX.BB.Query
{
    class SystemEventDataQuery : DataQueryBase
    {
        public SystemEventDataQuery(IReportDataService reportDataServic, SheetModel sheetModel)
            : base(reportDataServic, sheetModel)
        {

        }

        public override Task QueryDataTask()
        {
            return new Task(() =>
            {
                if (QueryTime == null)
                {
                    CoreLogger.Warn(SheetModel.SheetName + ":QueryTime is null");
                    return;
                }

                DataTable dt = null;
                ExternalDataModel externalData = SheetModel.ExternalData;

                dt = ReportDataService.Service.GetSystemEvent(QueryTime.StartTime, QueryTime.EndTime, externalData.DateTimeFormat);

                // The raw table is replaced by the base helper's result, called with argument 0. A
                // null from either call ends as an empty table below.
                dt = GetDateTimeTypeDataTable(dt, 0);

                if (dt == null)
                {
                    dt = new DataTable();
                }

                externalData.DtStorage = dt;
            });
        }
    }
}
