/*
 * Returns a DataTable for a time range and interval, from either a bound template model or
 * explicit path, type and unit strings, plus an order index.
 */
using LantaDex.HMI.DataSources.Interface;
using LantaDex.ReportComponent.SerializeTemplate;
using System;
using System.Data;

namespace LantaDex.RENNOTIX.BB.Interface
{
    interface IReportDataService
    {
        IAppletService Service { get; }
        DataTable GetTable(ModelObject reportBindModel, DateTime startTime, DateTime endTime, long intervalTime, string others, int orderIndex);
        DataTable GetTable(DateTime startTime, DateTime endTime, long intervalTime, string variablePaths, string variableType, string others, string unit, int orderIndex);
    }
}
