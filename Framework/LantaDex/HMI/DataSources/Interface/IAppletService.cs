using System;
using System.Data;
using DIAView.Common.ModelConfig.ValueType.History;

namespace LantaDex.HMI.DataSources.Interface
{
    /// <summary>
    /// The runtime's data for reports: history tables, alarms, operations, system events, and live
    /// values with their cache subscriptions.
    /// </summary>
    public interface IAppletService
    {
        /// <summary>The live data (project folder, variables) the queries are made for.</summary>
        DIAView.Common.Helpers.IGetData Data { get; set; }

        /// <summary>The project's databases.</summary>
        ICoreData CoreData { get; }

        /// <summary>Unit of the interval of the next history queries ("ms", "s", ...).</summary>
        void SetQueryUnit(string unit);

        /// <summary>Row order of the next queries (0 newest first, otherwise oldest first).</summary>
        void SetQueryOrder(int orderIndex);

        /// <summary>Time precision of the next history tables (0 ms, 1 s, 2 min, 3 h, 4 day, 5 year).</summary>
        void SetDateTimeFormat(int format);

        /// <summary>
        /// History of the comma-separated record names, by a cycle rule when one is named, else at the
        /// interval; types holds each record's value type, comma-separated.
        /// </summary>
        DataTable GetTable(DateTime startTime, DateTime endTime, long intervalTime, string variablePaths, string ruleName, string types);

        /// <summary>History alarms of the time range.</summary>
        DataTable GetAlarmData(DateTime startTime, DateTime endTime, string dateTimeFormat);

        /// <summary>System events of the time range.</summary>
        DataTable GetSystemEvent(DateTime startTime, DateTime endTime, string dateTimeFormat);

        /// <summary>Operations on the comma-separated variable paths (all for an empty list).</summary>
        DataTable GetHistoryOperation(DateTime startTime, DateTime endTime, string variablePaths, string dateTimeFormat);

        /// <summary>The project's report template names.</summary>
        string[] GetReportNames();

        /// <summary>The cycle rules a record is stored by, comma-separated, or null.</summary>
        string GetAllRulesbyVar(string recordName);

        /// <summary>The value type a record is stored with.</summary>
        VarType GetVarType(string recordName);

        /// <summary>The period of a cycle rule in milliseconds (0 for an unknown rule).</summary>
        double GetTotalMillonSeconds(string ruleName);

        /// <summary>A variable's current value, by path.</summary>
        object GetCurrentData(string variablePath);

        /// <summary>Writes a variable, by path.</summary>
        bool SetValue(string variablePath, object value);

        /// <summary>Subscribes a variable's changes; returns the subscription id (0 or -1 when refused).</summary>
        int AddCacheSubscribe(string variablePath);

        /// <summary>Ends a subscription.</summary>
        void RemoveCacheSubscribe(int id);

        /// <summary>The changes collected for a subscription, one row each.</summary>
        DataTable GetVarRealtimeDt(int id);
    }
}
