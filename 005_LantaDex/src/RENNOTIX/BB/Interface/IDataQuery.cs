/*
 * Runs one asynchronous sheet query over its QueryTime through the report data service, with an
 * order index and a settable IsExceed flag.
 */
using System.Threading.Tasks;
using DIAView.Common.Helpers;
using LantaDex.ReportComponent.SerializeTemplate;
using LantaDex.ReportComponent.ViewModel;

namespace LantaDex.RENNOTIX.BB.Interface
{
    internal interface IDataQuery
    {
        IReportDataService ReportDataService { get; }
        SheetModel SheetModel { get; }
        QueryTime QueryTime { get; set; }
        int OrderIndex { get; set; }
        bool IsExceed { get; set; }

        Task QueryDataTask();
    }
}
