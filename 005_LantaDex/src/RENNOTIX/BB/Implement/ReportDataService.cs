/*
 * Fetches report data as DataTables through the applet service. Both GetTable overloads push query
 * settings onto the shared service before querying and log the elapsed time in milliseconds. The
 * first overload builds its variable lists from a bound template model and names the result after
 * the sheet. The second takes ready-made strings, also sets the unit, and returns the service's
 * table unchanged.
 */
extern alias ns2;
using System.Collections.Generic;
using System;
using System.Linq;
using LantaDex.RENNOTIX.BB.Interface;
using ns2::LantaDex.HMI.DataSources.Interface;
using LantaDex.HMI.DataSources.Applet;
using System.Data;
using LantaDex.ReportComponent.SerializeTemplate;
using LantaDex.HMI.Core.Common;

namespace LantaDex.RENNOTIX.BB.Implement
{
    /// <summary>
    /// 报表数据服务
    /// </summary>
    class ReportDataService : IReportDataService
    {
        private IAppletService _service;
        public IAppletService Service
        {
            get
            {
                // Created from the service factory on first access and reused for every later
                // call.
                return _service ??(_service = ServiceFactory.GetServiceFactory().GetAppletService());
            }
        }

        public DataTable GetTable(ModelObject reportBindModel, DateTime startTime, DateTime endTime, long intervalTime, string others, int orderIndex)
        {
            if (reportBindModel == null)
            {
                return null;
            }
            DateTime start = DateTime.Now;
            CoreLogger.Trace("### HMI GetTable Start");
            // The order is stored as state on the service rather than passed with the query, so it
            // must be set before GetTable.
            Service.SetQueryOrder(orderIndex);
            // Conditions and Types are each joined with commas, e.g. ["a","b"] becomes "a,b".
            var conditions = new List<string>(reportBindModel.Conditions);
            var variablesType = new List<string>(reportBindModel.Types);
            var table = Service.GetTable(startTime, endTime,
                intervalTime,
                string.Join(",", conditions.ToArray()),
                others,
                string.Join(",", variablesType.ToArray()));
            CoreLogger.Trace("### HMI GetTable End" + (DateTime.Now - start).TotalMilliseconds.ToString() + "ms");
            if(table == null)
            {
                return null;
            }
            // Naming the table after the sheet lets callers tell result tables apart.
            table.TableName = reportBindModel.SheetName;
            return table;
        }

        /// <summary>
        /// Unlike the first overload, this does not rename the table and returns a null result as
        /// is.
        /// </summary>
        public DataTable GetTable(DateTime startTime, DateTime endTime, long intervalTime, string variablePaths, string variableType, string others, string unit, int orderIndex)
        {
            DateTime start = DateTime.Now;
            CoreLogger.Trace("### HMI GetTable Start");
            Service.SetQueryOrder(orderIndex);
            Service.SetQueryUnit(unit);
            var table = Service.GetTable(startTime, endTime,
                intervalTime,
                variablePaths,
                others,
                variableType);
            CoreLogger.Trace("### HMI GetTable End" + (DateTime.Now - start).TotalMilliseconds.ToString() + "ms");
            return table;
        }
    }
}
