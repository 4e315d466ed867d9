/*
 * Declares the report data operations a report view relies on. They cover historical tables
 * queried from a bound template model or from explicit variable paths, system event, operation and
 * alarm queries over a time range, template listing, cell-to-variable rebinding, column statistics
 * and report content parsing. The contract also exposes a settable DataTable and an applet
 * service.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LantaDex.HMI.DataSources.Interface;
using LantaDex.ReportComponent.SerializeTemplate;

namespace LantaDex.HMI.Report.Interface
{
    public interface IDataLogic
    {
        IAppletService Service { get; }
        System.Data.DataTable Data { get; set; }

        DataTable GetTable(ModelObject reportBindModel, DateTime startTime, DateTime endTime, long intervalTime, string others);
        /// <summary>
        /// Takes the query targets from explicit path, type and unit strings instead of from a
        /// bound model.
        /// </summary>
        DataTable GetTable(DateTime startTime, DateTime endTime, long intervalTime, string variablePaths, string variableType, string others, string unit);
        void QuerySystemEvent(DateTime start, DateTime end);
        void QueryHistoryOperation(DateTime start, DateTime end, string opVarialbePath);
        void QueryAlarmData(DateTime start, DateTime end);
        string GetProjectReportTemplates();
        void ChangeVariablePath(List<ModelObject> reportBindModel, int rowIndex, int columnIndex, string variablePath);
        string GetDataColumnStaticsValue(DataTable dt, string columName, string functionName);
        List<ModelObject> ReplaceCellVariableToControl();
        void ParseReportContent(ModelObject mo);
        void ParseReportContent(List<ModelObject> reportBindModel);
        void Dispose();
    }
}
