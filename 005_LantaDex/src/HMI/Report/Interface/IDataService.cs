/*
 * Groups what a report data source needs: a data getter, a service factory, an interval unit and
 * query times keyed by integer.
 */
using DIAView.Common.Helpers;
using LantaDex.HMI.DataSources.Interface;
using System.Collections.Generic;

namespace LantaDex.HMI.Report.Interface
{
    public interface IDataService
    {
        IGetData Data { get; set; }
        IServiceFactory ServiceFactory { get; set; }
        string IntervalUnit { get; set; }
        Dictionary<int, QueryTime> Time { get; set; }
    }
}
