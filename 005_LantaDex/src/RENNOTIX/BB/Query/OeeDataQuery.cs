/*
 * Fetches a sheet's OEE data table for its query window and stores it on the sheet, refusing
 * results that are too large. The returned task is created unstarted, so the caller must start it
 * after QueryTime is set.
 */
using LantaDex.HMI.Core.Common;
using LantaDex.IOC.BB.Resources;
using LantaDex.RENNOTIX.BB.Interface;
using LantaDex.ReportComponent.ViewModel;
using System.Data;
using System.Threading.Tasks;
using System.Windows;

namespace LantaDex.RENNOTIX.BB.Query
{
    class OEEDataQuery : DataQueryBase
    {
        public OEEDataQuery(IReportDataService reportDataService, SheetModel sheetModel)
            : base(reportDataService, sheetModel)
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
                DataTable dt = ReportDataService.GetTable(SheetModel.ModelObject, QueryTime.StartTime, QueryTime.EndTime, QueryTime.InternelTime, QueryTime.RuleName, OrderIndex);

                // A null result becomes an empty table, so the size check below never sees null.
                if (dt == null)
                {
                    dt = new DataTable();
                }

                // Exactly 10000 rows is still stored. At 10001 rows the code logs, shows the
                // message and leaves DtStorage unchanged.
                if (dt.Rows.Count > 10000)
                {
                    CoreLogger.Warn(SheetModel.SheetName + ":More than 10,000");
                    MessageBox.Show(Resource.OeeDataFull);
                    return;
                }
                SheetModel.DtStorage = dt;
            });
        }
    }
}
