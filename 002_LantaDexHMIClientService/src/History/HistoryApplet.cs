/*
 * Forwards history queries from the client to the project service by RPC and unwraps the replies.
 * Start stores the record command name in a static field and registers this applet's
 * HistoryDataAccess with the project's user program interface, which exposes string-based wrappers
 * of these queries to scripts. Every query calls ProjectService.RPCInvoke with that command name,
 * a remote method name and the arguments, then converts the reply. A DataTableContainer or
 * DataSetContainer is unwrapped, any other reply becomes null, and count queries turn a null reply
 * into 0. Queries depend on Start having run first, because the command name is null until then.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DIAView.Common.Script;
using LantaDex.HMI.ClientService.Interface;
using LantaDex.HMI.ClientService.Loggers;
using LantaDex.HMI.ClientService.Service;
using LantaDex.HMI.ClientService.Model;
using LantaDex.HMI.ClientService.ProjectServiceReference;

namespace LantaDex.HMI.ClientService.History
{
    public class HistoryApplet : IServiceApplet, Core.HMI.DataInterface.IHistoryApplet
    {  
        /// <summary>
        /// Static, so every HistoryApplet instance shares the value written by the most recent
        /// Start; it stays null until Start runs.
        /// </summary>
        private static string _commandName;                              //历史服务AppletID

        /// <summary>
        /// The shared ProjectService instance through which every RPC call in this class is made.
        /// </summary>
        private readonly Service.ProjectService _projectService = Service.ProjectService.GetInstance();

        private HistoryDataAccess _historyDataAccess;

        /// <summary>
        /// Created on first access and then reused; it holds a reference to this applet, so its
        /// script-facing methods call back into the query methods below.
        /// </summary>
        public HistoryDataAccess HistoryDataAccess
        {
            get { return _historyDataAccess ?? (_historyDataAccess = new HistoryDataAccess(this)); }
        }

        /// <summary>
        /// 开启数据记录服务
        /// </summary>
        public void Start()
        {
            var project = Project.GetInstance();
            // Must be assigned before registration and before any query, because every RPCInvoke
            // in this class passes it as the call target.
            _commandName = CommandName.RecordCmd.ToString();//记录历史数据应用
            // Registers the access object so that scripts can reach its ScriptVisible methods; the
            // remaining arguments are passed exactly as written.
            project.UserProgramInterface.RegisterProgramerObject(_commandName, HistoryDataAccess, ScriptType.RecordServcie, "VarRecord", true);
        }

        /// <summary>
        /// Does nothing, so the registration made in Start stays in place and _commandName keeps
        /// its value.
        /// </summary>
        public void Stop()
        {
        }

        #region Public Methods
   
        /// <summary>
        /// 获取历史记录服务器数据(使用规定格式的历史数据)
        /// </summary>
        /// <param name="recordNames">记录条件</param>
        /// <param name="startTime">起始时间</param>
        /// <param name="endTime">结束时间</param>
        /// <param name="intervalTime">抽取间隔</param>
        /// <param name="intervalUnit">间隔单位</param>
        /// <returns></returns>
        public DataTable GetHistoryData(List<string> recordNames, DateTime startTime, DateTime endTime, long intervalTime, string intervalUnit = "ms")
        {
            // The list is converted to an array before the call, so a null recordNames throws
            // NullReferenceException here. The unit defaults to "ms", and HistoryDataAccess relies
            // on that default for its interval queries.
            var result = _projectService.RPCInvoke(_commandName, "GetHistoryData", recordNames.ToArray(), startTime, endTime, intervalTime, intervalUnit);
            // A null reply, or a reply of any other type, yields null rather than an exception, so
            // callers must check the result for null.
            if (result == null || !(result is DataTableContainer))
            {
                return null;
            }

            return ((DataTableContainer)result).DataTable;
        }

        /// <summary>
        /// 获取历史数据
        /// </summary>
        /// <param name="recordNames"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="ruleName"></param>
        /// <param name="maxRows"></param>
        /// <param name="asc"></param>
        /// <returns></returns>
        public DataTable GetHistoryData(List<string> recordNames, DateTime startTime, DateTime endTime, string ruleName, int maxRows = -1,bool asc=true)
        {
            // Sends the same remote method name as the interval overload; only the argument list
            // differs, here a rule name, maxRows (default -1) and the sort flag, all passed
            // through unchanged.
            ProxyLogger.Debug("Get Period History Data Start");
            var result = _projectService.RPCInvoke(_commandName, "GetHistoryData", recordNames.ToArray(), startTime, endTime, ruleName, maxRows,asc);
            ProxyLogger.Debug("Get Period History Data End");
            return result == null || !(result is DataTableContainer) ? null : ((DataTableContainer)result).DataTable;
        }

        /// <summary>
        /// 获取历史数据集
        /// </summary>
        /// <param name="recordNames"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="maxRows"></param>
        /// <param name="asc"></param>
        /// <param name="isUsingMerge"></param>
        /// <returns></returns>
        public DataSet GetHistoryDataDs(List<string> recordNames, DateTime startTime, DateTime endTime, int maxRows = -1, bool asc = true, bool isUsingMerge =  false)
        {
            // Asks for a DataSet rather than a single table. isUsingMerge is sent as given, and
            // HistoryDataAccess.QueryOriginalHistoryData calls this method with false for one
            // record.
            ProxyLogger.Debug("Get Change History Data Start");
            var result = _projectService.RPCInvoke(_commandName, "GetHistoryDataDs", recordNames.ToArray(), startTime,
                                                   endTime, maxRows, asc,isUsingMerge);
            ProxyLogger.Debug("Get Change History Data End");
            // Only a DataSetContainer reply is unwrapped here; a DataTableContainer reply gives
            // null.
            return result == null || !(result is DataSetContainer) ? null : ((DataSetContainer)result).DataSet;

        }

        /// <summary>
        /// 查詢歷史報警
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="filter"></param>
        /// <param name="maxRows"></param>
        /// <param name="asc"></param>
        /// <returns></returns>
        public DataTable QueryHistoryAlarms(DateTime startTime, DateTime endTime, string filter, int maxRows = -1,bool asc=true)
        {
            // Alarm queries take a filter string instead of record names, and the two debug lines
            // bracket only the RPC call.
            ProxyLogger.Debug("Get History Alarms Start");
            var result =  _projectService.RPCInvoke(_commandName, "QueryHistoryAlarms", startTime, endTime, filter, maxRows, asc);
            ProxyLogger.Debug("Get History Alarms End");
            return result == null || !(result is DataTableContainer) ? null : ((DataTableContainer)result).DataTable;

        }

        /// <summary>
        /// 查询历史用户操作
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="filter"></param>
        /// <param name="maxRows"></param>
        /// <param name="asc"></param>
        /// <returns></returns>
        public DataTable QueryHistoryUserOperation(DateTime startTime, DateTime endTime, string filter, int maxRows = -1,bool asc=true)
        {
            // Follows the same pattern as QueryHistoryAlarms under a different remote method name,
            // without the debug logging.
            var result =  _projectService.RPCInvoke(_commandName, "QueryHistoryUserOperation", startTime, endTime, filter, maxRows,asc);
            return result == null || !(result is DataTableContainer) ? null : ((DataTableContainer)result).DataTable;
            
        }

        /// <summary>
        /// 查询历史操作
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="filter"></param>
        /// <param name="maxRows"></param>
        /// <param name="asc"></param>
        /// <returns></returns>
        public DataTable QueryHistoryOperations(DateTime startTime, DateTime endTime, string filter, int maxRows = -1,bool asc=true)
        {
            // This overload and the next one both send the remote name QueryHistoryOperations.
            // This one sends a filter string and an optional maxRows.
            var result = _projectService.RPCInvoke(_commandName, "QueryHistoryOperations", startTime, endTime, filter, maxRows,asc);
            return result == null || !(result is DataTableContainer) ? null : ((DataTableContainer)result).DataTable;
        }

        /// <summary>
        /// 查询历史操作
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="opGroupPaths"></param>
        /// <param name="count"></param>
        /// <param name="asc"></param>
        /// <returns></returns>
        public DataTable QueryHistoryOperations(DateTime startTime, DateTime endTime, string[] opGroupPaths, int count,bool asc=true)
        {
            // Sends an array of operation group paths and a required count in the places where the
            // other overload sends the filter and maxRows.
            var result = _projectService.RPCInvoke(_commandName, "QueryHistoryOperations", startTime, endTime, opGroupPaths, count,asc);
            return result == null || !(result is DataTableContainer) ? null : ((DataTableContainer)result).DataTable;
        }

        /// <summary>
        /// 查询历史事件
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="filter"></param>
        /// <param name="maxRows"></param>
        /// <param name="asc"></param>
        /// <returns></returns>
        public DataTable QueryHistorySystemEvents(DateTime startTime, DateTime endTime, string filter, int maxRows = -1,bool asc=true)
        {
            var result = _projectService.RPCInvoke(_commandName, "QueryHistorySystemEvents", startTime, endTime, filter, maxRows, asc);
            return result == null || !(result is DataTableContainer) ? null : ((DataTableContainer)result).DataTable;
        }       

        /// <summary>
        /// 查询历史操作记录
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="filter"></param>
        /// <param name="maxRows"></param>
        /// <param name="asc"></param>
        /// <returns></returns>
        public DataTable QueryHistoryOperationRecord(DateTime startTime, DateTime endTime, string filter, int maxRows = -1,bool asc=true)
        {
            var result =_projectService.RPCInvoke(_commandName, "QueryHistoryOperationRecord", startTime, endTime, filter, maxRows, asc);
            return result == null || !(result is DataTableContainer) ? null : ((DataTableContainer)result).DataTable;

        }

        /// <summary>
        /// 获得某个条件下的历史数据数量
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="tableName"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public int QueryHtDataCount(DateTime startTime, DateTime endTime, string tableName, string filter = "")
        {
            // Counts rows of the named table within the time range, with filter defaulting to an
            // empty string. A null reply gives 0; a non-null reply must be a boxed int, or the
            // cast throws InvalidCastException.
            var result = _projectService.RPCInvoke(_commandName, "QueryHtDataCount", startTime, endTime, tableName, filter);
            return result == null ? 0 : (int)result;
        }

        /// <summary>
        /// 查询趋势图内容
        /// </summary>
        /// <param name="graphsQueryModels"></param>
        /// <param name="recordNames"></param>
        /// <param name="cycleRuleName"></param>
        /// <param name="maxRows"></param>
        /// <returns></returns>
        public DataTable QueryGraphsComputeData(DataTable graphsQueryModels, List<string> recordNames, string cycleRuleName, int maxRows = -1)
        {
            // Before sending, the query model table is wrapped in a DataTableContainer, the same
            // wrapper the replies use. It goes out ahead of the record names array, the cycle rule
            // name and maxRows.
            var result =  _projectService.RPCInvoke(_commandName, "QueryGraphsComputeData",new DataTableContainer{DataTable = graphsQueryModels}, recordNames.ToArray(),cycleRuleName, maxRows);
            return result == null || !(result is DataTableContainer) ? null : ((DataTableContainer)result).DataTable;
        }

        /// <summary>
        /// 获取某一段时间历史数据的数量
        /// </summary>
        /// <param name="recordNames"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        public int QueryHtDataCount(List<string> recordNames, DateTime startTime, DateTime endTime)
        {
            ProxyLogger.Debug("QueryHtDataCount Start");
            // Shares the remote name QueryHtDataCount with the table-based overload but sends a
            // record name array first. HistoryDataAccess.QueryHtDataCount reaches the server
            // through this overload.
            var result = _projectService.RPCInvoke(_commandName, "QueryHtDataCount", recordNames.ToArray(), startTime, endTime);
            ProxyLogger.Debug("QueryHtDataCount End");
            return result == null ? 0 : (int)result;
        }

        /// <summary>
        /// 查询统计信息
        /// </summary>
        /// <param name="recordNames"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        public DataSet QueryStatisticData(List<string> recordNames, DateTime startTime, DateTime endTime)
        {
            ProxyLogger.Debug("QueryStatisticData Start");
            // Statistics come back as a DataSet, and HistoryDataAccess.QueryStatisticData keeps
            // only its first table.
            var result = _projectService.RPCInvoke(_commandName, "QueryStatisticData", recordNames.ToArray(), startTime,
                                                   endTime);
            ProxyLogger.Debug("QueryStatisticData End");
            return result == null || !(result is DataSetContainer) ? null : ((DataSetContainer)result).DataSet;
        }

        /// <summary>
        /// 查询统计信息
        /// </summary>
        /// <param name="recordNames"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        public DataSet QueryOriginalStatisticData(List<string> recordNames, DateTime startTime, DateTime endTime)
        {
            ProxyLogger.Debug("QueryOriginalStatisticData Start");
            // Has the same shape and null handling as QueryStatisticData, but targets the remote
            // method QueryOriginalStatisticData.
            var result = _projectService.RPCInvoke(_commandName, "QueryOriginalStatisticData", recordNames.ToArray(),
                                                   startTime, endTime);
            ProxyLogger.Debug("QueryOriginalStatisticData End");
            return result == null || !(result is DataSetContainer) ? null : ((DataSetContainer)result).DataSet;
        }

        /// <summary>
        /// 获取历史记录服务器数据(使用二段式独立有间隔的两个时间点查询数据)
        /// </summary>
        /// <param name="recordNames">记录条件</param>
        /// <param name="startTime">起始时间</param>
        /// <param name="endTime">结束时间</param>
        /// <param name="intervalTime">抽取间隔</param>
        /// <param name="intervalUnit">间隔单位 ms/sec/min/hour/day/month/year</param>
        /// <param name="samplingType">采样类型 0:Both 1:End 2:Start</param>
        /// <returns></returns>
        public DataSet GetHistoryIntervalData(List<string> recordNames, DateTime startTime, DateTime endTime, long intervalTime,string intervalUnit = "ms", int samplingType = 0)
        {
            // The unit and sampling type are sent unchanged. With the defaults the call sends "ms"
            // and 0, the same values that HistoryDataAccess.QueryHistoryIntervalData always
            // passes.
            var result = _projectService.RPCInvoke(_commandName, "GetHistoryIntervalData", recordNames.ToArray(), startTime, endTime, intervalTime, intervalUnit, samplingType);
            return result == null || !(result is DataSetContainer) ? null : ((DataSetContainer)result).DataSet;
        }

        #endregion
    }
}
