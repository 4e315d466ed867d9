using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DIAView.Common.ModelConfig.ValueType.History;
using LantaDex.HMI.Core.Core;
using LantaDex.HMI.Core.HMI.DataInterface;
using LantaDex.HMI.DataSources.Interface;

namespace LantaDex.HMI.DataSources.Applet
{
    /// <summary>
    /// Answers the reports' queries through the client library's applets held by
    /// <see cref="HmiManager.DataManager"/>. A query whose applet was not handed over gives null.
    /// </summary>
    public class AppletService : IAppletService
    {
        private string _queryUnit = "ms";
        private bool _asc = true;
        private ICoreData _coreData;

        private static DataManager Applets
        {
            get { return HmiManager.GetInstance().DataManager; }
        }

        public DIAView.Common.Helpers.IGetData Data { get; set; }

        public ICoreData CoreData
        {
            get { return _coreData ?? (_coreData = new CoreData()); }
        }

        /// <summary>
        /// Time precision asked for the history tables (0 ms ... 5 year); the server formats by it.
        /// </summary>
        public int DateTimeFormat { get; private set; }

        public void SetQueryUnit(string unit)
        {
            _queryUnit = string.IsNullOrEmpty(unit) ? "ms" : unit;
        }

        public void SetQueryOrder(int orderIndex)
        {
            _asc = orderIndex != 0;
        }

        public void SetDateTimeFormat(int format)
        {
            DateTimeFormat = format;
        }

        public DataTable GetTable(DateTime startTime, DateTime endTime, long intervalTime, string variablePaths, string ruleName, string types)
        {
            var history = Applets.IHistoryApplet;
            if (history == null || string.IsNullOrEmpty(variablePaths))
            {
                return null;
            }

            var names = variablePaths.Split(',').ToList();
            return string.IsNullOrEmpty(ruleName)
                ? history.GetHistoryData(names, startTime, endTime, intervalTime, _queryUnit)
                : history.GetHistoryData(names, startTime, endTime, ruleName, -1, _asc);
        }

        public DataTable GetAlarmData(DateTime startTime, DateTime endTime, string dateTimeFormat)
        {
            return Applets.IHistoryApplet?.QueryHistoryAlarms(startTime, endTime, string.Empty, -1, _asc);
        }

        public DataTable GetSystemEvent(DateTime startTime, DateTime endTime, string dateTimeFormat)
        {
            return Applets.IHistoryApplet?.QueryHistorySystemEvents(startTime, endTime, string.Empty, -1, _asc);
        }

        public DataTable GetHistoryOperation(DateTime startTime, DateTime endTime, string variablePaths, string dateTimeFormat)
        {
            var paths = string.IsNullOrEmpty(variablePaths) ? new string[0] : variablePaths.Split(',');
            return Applets.IHistoryApplet?.QueryHistoryOperations(startTime, endTime, paths, -1, _asc);
        }

        public string[] GetReportNames()
        {
            return Applets.IReportApplet?.GetReportNames();
        }

        public string GetAllRulesbyVar(string recordName)
        {
            return Applets.IVarRecordApplet?.GetAllRulesbyVar(recordName);
        }

        public VarType GetVarType(string recordName)
        {
            var record = Applets.IVarRecordApplet?.GetVarRecords(string.Empty)?.FirstOrDefault(r => r.Name == recordName);
            var variables = Applets.IVariableApplet;
            if (record == null || variables == null)
            {
                return VarType.DOUBLE;
            }

            if (variables.IsDigitalVariable(record.VariablePath))
            {
                return VarType.BOOL;
            }

            return variables.IsTextVariable(record.VariablePath) ? VarType.STRING : VarType.DOUBLE;
        }

        public double GetTotalMillonSeconds(string ruleName)
        {
            var rule = Applets.IVarRecordApplet?.GetCycleRule(ruleName);
            return rule == null ? 0 : rule.GetIntervalTime();
        }

        public object GetCurrentData(string variablePath)
        {
            return Applets.IVariableApplet?.GetCurrentData(variablePath);
        }

        public bool SetValue(string variablePath, object value)
        {
            var variables = Applets.IVariableApplet;
            return variables != null && variables.SetValue(variablePath, value);
        }

        public int AddCacheSubscribe(string variablePath)
        {
            var variables = Applets.IVariableApplet;
            return variables == null ? -1 : variables.AddVaribleCache(variablePath, false);
        }

        public void RemoveCacheSubscribe(int id)
        {
            Applets.IVariableApplet?.RemoveVaribleCache((uint)id);
        }

        public DataTable GetVarRealtimeDt(int id)
        {
            return Applets.IVariableApplet?.GetVarRealtimeDt(id);
        }
    }
}
