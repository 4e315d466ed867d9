/*
 * Builds and runs the data queries behind each report sheet. SetQueryInstances must run first: it
 * rebuilds a map from sheet id to query objects chosen by the type flags set by ParseTemplateType.
 * SetQueryTime then assigns times and order to the stored queries. GetQueryTasks gathers their
 * tasks, separating the requested sheet from the rest, and IsExceed asks whether any of them
 * reported exceeding. The Get...Task methods build one-off queries that are never stored, so
 * SetQueryTime and IsExceed do not see them.
 */
extern alias ns2;
using LantaDex.RENNOTIX.BB.Interface;
using LantaDex.RENNOTIX.BB.Query;
using LantaDex.ReportComponent.SerializeTemplate;
using LantaDex.ReportComponent.ViewModel;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using DIAView.Common.Helpers;
using LantaDex.IOC.BB.Model.SqlConfig;

namespace LantaDex.RENNOTIX.BB.Manager
{
    /// <summary>
    /// 查询数据管理类
    /// </summary>
    class QueryDataManager
    {
        /// <summary>
        /// Sheet id to the queries for that sheet; rebuilt from scratch by SetQueryInstances.
        /// </summary>
        private Dictionary<string, List<IDataQuery>> _dataQueriesDic = new Dictionary<string, List<IDataQuery>>();
        private IReportDataService _reportDataService;
        private HMIClientSqlManager _sqlManager;
        
        private Dispatcher _dispatcher;
        /// <summary>
        /// Initializes a new instance of the <see cref="QueryDataManager"/> class.
        /// </summary>
        public QueryDataManager(IReportDataService reportDataService, HMIClientSqlManager sqlManager, Dispatcher dispatcher)
        {
            _reportDataService = reportDataService;
            _sqlManager = sqlManager;
            _dispatcher = dispatcher;
        }

        /// <summary>
        /// Sets the query instances.
        /// </summary>
        /// <param name="sheetModels">The sheet models.</param>
        public void SetQueryInstances(List<SheetModel> sheetModels)
        {
            _dataQueriesDic.Clear();

            var allSqlConfigs = new List<HmiClientReportSqlConfig>();
            // Without a SQL manager the list stays empty, so SQL sheets get no configs from here.
            if (_sqlManager != null) allSqlConfigs = _sqlManager.GetSqlConfigs();
            foreach (var item in sheetModels)
            {
                var queryList = new List<IDataQuery>();
                var model = item.ModelObject;
                var type = model.Type;
                // History, OEE and ReportSetup are tested in this order and at most one of them
                // adds a query.
                if ((type & (int)ReportTemplateType.History) == (int)ReportTemplateType.History)
                {
                    //历史数据查询
                    queryList.Add(new HistoryDataQuery(_reportDataService, item));
                }
                else if ((type & (int)ReportTemplateType.OEE) == (int)ReportTemplateType.OEE)
                {
                    //OEE数据数查询
                    queryList.Add(new OEEDataQuery(_reportDataService, item));
                }
                else if ((type & (int)ReportTemplateType.ReportSetup) == (int)ReportTemplateType.ReportSetup)
                {
                    //报表向导类型
                    queryList.Add(new ReportWizardDataQuery(_reportDataService, item,this._dispatcher));
                }
                // Tested separately, so a sheet can carry both a base query and a SQL query.
                if((type & (int)ReportTemplateType.Sql) ==(int)ReportTemplateType.Sql)
                {
                    // Configs already on the sheet are kept; only null is replaced, and an empty
                    // list is left as is.
                    if(item.SqlConfigs == null)
                    {
                        item.SqlConfigs = allSqlConfigs.FindAll(x => x.SheetId == model.SheetId);
                    }
                    // Sql report
                    queryList.Add(new SqlDataQuery(_reportDataService, item));
                }

                // Dictionary.Add throws ArgumentException if two sheet models share a SheetId.
                _dataQueriesDic.Add(model.SheetId, queryList);
            }
        }

        /// <summary>
        /// Sets the query time.
        /// </summary>
        /// <param name="queryTimesDic">The query times dic.</param>
        public void SetQueryTime(Dictionary<int, QueryTime> queryTimesDic,int orderIndex)
        {
            foreach (var queries in _dataQueriesDic.Values)
            {
                foreach (var query in queries)
                {
                    // Matched by sheet index, not id; queries whose index is missing from the
                    // dictionary keep their earlier time and order.
                    var index = query.SheetModel.SheetIndex;
                    if (queryTimesDic.ContainsKey(index))
                    {
                        query.QueryTime = queryTimesDic[index];
                        query.OrderIndex = orderIndex;

                    }
                }
            }
        }

        /// <summary>
        /// Gets the query tasks.
        /// </summary>
        /// <param name="sheetId">The sheet identifier.</param>
        /// <returns></returns>
        public List<Task> GetQueryTasks(string sheetId,ref List<Task> otherTasks)
        {
            // Tasks of the requested sheet are returned; all other sheets' tasks are appended to
            // the caller's otherTasks list.
            var tasks = new List<Task>();
            foreach (var item in _dataQueriesDic)
            {
                if (item.Key == sheetId)
                {
                    foreach (var query in item.Value)
                    {
                        tasks.Add(query.QueryDataTask());
                    }
                }
                else
                {
                    foreach (var query in item.Value)
                    {
                        otherTasks.Add(query.QueryDataTask());
                    }
                }
            }
            return tasks;
        }

        /// <summary>
        /// 获取历史数据
        /// </summary>
        /// <param name="sheetModel">The sheet model.</param>
        /// <param name="queryTime">The query time.</param>
        /// <returns></returns>
        public Task GetHistoryDataQuery(SheetModel sheetModel, QueryTime queryTime, int orderIndex)
        {
            // Only the history and external-variable helpers set OrderIndex; the alarm, operations
            // and system-event helpers below leave it unset.
            var query = new HistoryDataQuery(_reportDataService, sheetModel) { QueryTime = queryTime, OrderIndex = orderIndex };
            return query.QueryDataTask();
        }
        /// <summary>
        /// 获取事件记录数据
        /// </summary>
        /// <param name="sheetModel">The sheet model.</param>
        /// <param name="queryTime">The query time.</param>
        /// <returns></returns>
        public Task GetQueryAlarmTask(SheetModel sheetModel, QueryTime queryTime)
        {
            var query = new AlarmDataQuery(_reportDataService, sheetModel) { QueryTime = queryTime };
            return query.QueryDataTask();
        }

        /// <summary>
        /// 获取操作动作数据
        /// </summary>
        /// <param name="sheetModel">The sheet model.</param>
        /// <param name="queryTime">The query time.</param>
        /// <returns></returns>
        public Task GetQueryVarOperationsTask(SheetModel sheetModel, QueryTime queryTime)
        {
            var query = new VariableOperationsQuery(_reportDataService, sheetModel) { QueryTime = queryTime };
            return query.QueryDataTask();
        }

        /// <summary>
        /// 获取系统事件数据
        /// </summary>
        /// <param name="sheetModel">The sheet model.</param>
        /// <param name="queryTime">The query time.</param>
        /// <returns></returns>
        public Task GetQuerySystemEventTask(SheetModel sheetModel, QueryTime queryTime)
        {
            var query = new SystemEventDataQuery(_reportDataService, sheetModel) { QueryTime = queryTime };
            return query.QueryDataTask();
        }

        /// <summary>
        /// Gets the query external variables task.
        /// </summary>
        /// <param name="sheetModel">The sheet model.</param>
        /// <param name="queryTime">The query time.</param>
        /// <returns></returns>
        public Task GetQueryExternalVariablesTask(SheetModel sheetModel, QueryTime queryTime, int orderIndex)
        {
            var query = new ExternalVariablesQuery(_reportDataService, sheetModel) { QueryTime = queryTime, OrderIndex = orderIndex };
            return query.QueryDataTask();
        }

        /// <summary>
        /// Determines whether this instance is exceed.
        /// </summary>
        /// <returns></returns>
        public bool IsExceed()
        {
            // True if any stored query reports IsExceed; an empty map gives false.
            return _dataQueriesDic.Values.ToList().Exists(q => q.Exists(d => d.IsExceed));
        }
    }

}
