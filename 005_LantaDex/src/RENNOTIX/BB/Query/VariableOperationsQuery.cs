/*
 * Loads the history of operations on the configured variable paths within the sheet's query window
 * into the external data's table. The returned task is unstarted and must be started by the caller
 * once QueryTime is set.
 */
using LantaDex.HMI.Core.Common;
using LantaDex.IOC.BB.Model;
using LantaDex.RENNOTIX.BB.Interface;
using LantaDex.ReportComponent.ViewModel;
using System.Data;
using System.Threading.Tasks;

namespace LantaDex.RENNOTIX.BB.Query
{
    class VariableOperationsQuery : DataQueryBase
    {
        public VariableOperationsQuery(IReportDataService reportDataService, SheetModel sheetModel)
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
                DataTable dt = null;
                // ExternalData must be a VariableOperationsExternalDataModel; otherwise the cast
                // gives null and the next call faults the task.
                VariableOperationsExternalDataModel externalData = SheetModel.ExternalData as VariableOperationsExternalDataModel;

                dt = ReportDataService.Service.GetHistoryOperation(QueryTime.StartTime, QueryTime.EndTime,
                    externalData.OperateVarPaths, externalData.DateTimeFormat);

                // Passed through the base helper with argument 5. The null check below also covers
                // its result.
                dt = GetDateTimeTypeDataTable(dt, 5);

                if (dt == null)
                {
                    dt = new DataTable();
                }

                externalData.DtStorage = dt;
            });
        }
    }
}
