/*
 * Property bag that carries the data writer, interval unit, service factory and per-sheet query
 * times into a batch export.
 */
using DIAView.Common.Helpers;
using LantaDex.HMI.DataSources.Interface;
using LantaDex.HMI.Report.Interface;
using System.Collections.Generic;

namespace LantaDex.HMI.Report.Implement
{
    public class DataService:IDataService
    {
        public IGetData Data { get; set; }

        public string IntervalUnit { get; set; }

        public IServiceFactory ServiceFactory { get; set; }

        public Dictionary<int, QueryTime> Time { get; set; }
    }
}
