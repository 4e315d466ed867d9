/*
 * Client-side applet for history storage groups. Start loads group, item and condition objects
 * from the project service into a HistGroupsStorageService and records the group names. It then
 * registers that service and a HistGroupsStorageCommand with the project's script interface. The
 * lookup, table and interval methods read this loaded object graph, while the tree and data
 * queries are forwarded through RPCInvoke under the HistRecordCmd command name. Every field except
 * _projectService is created in Start, so Start must run before any member that reads groups or
 * names.
 */
using LantaDex.HMI.ClientService.Helper;
using LantaDex.HMI.ClientService.Interface;
using LantaDex.HMI.ClientService.Loggers;
using LantaDex.HMI.ClientService.ProjectServiceReference;
using LantaDex.HMI.ClientService.Service;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Script = DIAView.Common.Script;
using DataMember = DIAView.Common.DataMember;

namespace LantaDex.HMI.ClientService.HistGroupStorage
{
    /// <summary>
    /// 历史数据记录器，服务端应用
    /// </summary>
    public class HistGroupStorageApplet : IServiceApplet, Core.HMI.DataInterface.IHistGroupsStorageApplet
    {
        /// <summary>
        /// Holds the loaded groups; Start registers it for scripts as HistRecord, and FindObject,
        /// the table, interval and type methods read its HistRecordGroupCollection.
        /// </summary>
        private HistGroupsStorageService _histGroupsStorageService;
        private HistGroupsStorageCommand _histGroupsStorageCommand;
        private readonly Service.ProjectService _projectService = Service.ProjectService.GetInstance();
        /// <summary>
        /// Names of the loaded groups in load order; Stop sets it to null.
        /// </summary>
        private List<string> _histGroupNames;
        public void Start()
        {
            var project = Project.GetInstance();
            _histGroupNames = new List<string>();
            _histGroupsStorageCommand = new HistGroupsStorageCommand(this);
            _histGroupsStorageService = new HistGroupsStorageService();
            // The collections and the service are created first because InitRootGroup fills both
            // _histGroupNames and the service's HistRecordGroupCollection.
            InitRootGroup();
            // Without a project instance nothing is registered, but the loaded groups still answer
            // this applet's own methods.
            if (project != null)
            {
                project.UserProgramInterface.RegisterProgramerObject("HistRecord", _histGroupsStorageService, Script.ScriptType.Object, "HistRecord", true);
                project.UserProgramInterface.RegisterProgramerObject("HistRecordCmd", _histGroupsStorageCommand, Script.ScriptType.Command, "HistRecord", true);
            }

        }

        /// <summary>
        /// 初始化主记录组
        /// </summary>
        private void InitRootGroup()
        {
            Dictionary<string, HistStorageGroup> hgpsDic = new Dictionary<string, HistStorageGroup>();
            // Fetches every object whose path starts with HistRecord followed by word characters
            // and dots; groups, items and conditions are then picked out by TypeName, taking the
            // first TransferItem of each type.
            var tranferItems = _projectService.GetObjects(new List<string> { @"HistRecord.[\w\.]*" });
            if (tranferItems == null) return;
            var hgps = tranferItems.ToList<TransferItem>().Find(w => w.TypeName == "HistStorageGroup");
            // Without any group there is nothing to attach children to, so loading stops; the same
            // early return after items means conditions are not read when no items exist.
            if (hgps == null || hgps.ObjectInfos.Length == 0) return;

            foreach (var hgpInfo in hgps.ObjectInfos)
            {
                // Groups are keyed by ObjectPath so that items and conditions can find their
                // parent; a duplicate ObjectPath makes Dictionary.Add throw.
                var histStorageGroup = DataConvert.DeserializeJsonToObject<HistStorageGroup>(hgpInfo);
                histStorageGroup.IsInited = true;
                hgpsDic.Add(histStorageGroup.ObjectPath, histStorageGroup);
                _histGroupNames.Add(histStorageGroup.Name);
                this._histGroupsStorageService.HistRecordGroupCollection.Add(histStorageGroup);

            }
            var histStorageItems = tranferItems.ToList<TransferItem>().Find(w => w.TypeName == "HistStorageItem");
            if (histStorageItems == null || histStorageItems.ObjectInfos.Length == 0) return;
            foreach (string hs in histStorageItems.ObjectInfos)
            {
                var histStorageItem = DataConvert.DeserializeJsonToObject<HistStorageItem>(hs);
                histStorageItem.IsInited = true;
                // The parent path is everything before the last dot, e.g. HistRecord.G1.Temp gives
                // HistRecord.G1; items whose parent group was not loaded are dropped.
                string path = histStorageItem.ObjectPath.Substring(0, histStorageItem.ObjectPath.LastIndexOf('.'));
                if (hgpsDic.ContainsKey(path))
                {
                    hgpsDic[path].ChildHistRecordItems.Add(histStorageItem);
                }
            }
            var hisTimeConditions = tranferItems.ToList<TransferItem>().Find(w => w.TypeName == "HistTimeCondition");

            if (hisTimeConditions == null || hisTimeConditions.ObjectInfos.Length == 0) return;
            foreach (var hcii in hisTimeConditions.ObjectInfos)
            {
                var histTimeCondition = DataConvert.DeserializeJsonToObject<HistCondition>(hcii);
                // The key is the first two segments, e.g. HistRecord.G1.Cond1 gives HistRecord.G1;
                // a path with fewer than two segments makes paths[1] throw
                // IndexOutOfRangeException.
                string[] paths = histTimeCondition.ObjectPath.Split('.');
                string key = paths[0] + "." + paths[1];
                {
                    //获取保存路径
                    if (hgpsDic.ContainsKey(key))
                    {
                        // Each match replaces ConditionItems with a one-element array, so when a
                        // group has several conditions only the last one listed is kept.
                        hgpsDic[key].HistConditions.ConditionItems = new List<HistCondition>() { histTimeCondition }.ToArray();
                    }
                }
            }

        }

        public void Stop()
        {
            // Only the name list is cleared; the loaded groups and the registered objects are left
            // as they are.
            _histGroupNames = null;
        }
        /// <summary>
        /// 修改属性值
        /// </summary>
        /// <param name="path">对象路径</param>
        /// <param name="pname">属性名称</param>
        /// <param name="value">属性值</param>
        public void SetPropertyValue(string path, string pname, object value)
        {
            // The path is resolved against groups and their items; an unknown path or property
            // name is ignored, while a value not assignable to the property's type makes
            // reflection throw.
            var obj = FindObject(path);
            obj?.GetType().GetProperty(pname)?.SetValue(obj, value);
        }

        private object FindObject(string path)
        {
            // Walks groups in collection order, checking each group's own path before its items,
            // and returns the first exact ObjectPath match or null.
            foreach (var hsg in _histGroupsStorageService.HistRecordGroupCollection)
            {
                if (hsg.ObjectPath == path)
                {
                    return hsg;
                }
                foreach (var item in hsg.ChildHistRecordItems)
                {
                    if (item.ObjectPath == path)
                    {
                        return item;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 返回所有数据记录方案组名称列表
        /// </summary>
        /// <returns></returns>
        public string[] GetAllHistGroupNames()
        {
            // Returns a new array, so callers cannot change the stored list; after Stop the list
            // is null and this call fails.
            return _histGroupNames.ToArray();
        }

        /// <summary>
        /// 获取存储组存储DataTable
        /// </summary>
        /// <returns></returns>
        public List<DataTable> GetHistGroupsStoragDtList()
        {
            List<DataTable> dataTables = new List<DataTable>();
            // Returns null rather than an empty list when no groups are loaded.
            if (_histGroupsStorageService == null || _histGroupsStorageService.HistRecordGroupCollection == null
                || _histGroupsStorageService.HistRecordGroupCollection.Count == 0) return null;
            foreach (var hisGps in _histGroupsStorageService.HistRecordGroupCollection)
            {
                // One table per group, named after the group, with one row per child item holding
                // its name, RealColName and expression as string columns.
                DataTable dataTable = new DataTable();
                dataTable.TableName = hisGps.Name;
                dataTable.Columns.Add("HistoryVariableName");
                dataTable.Columns.Add("ColumnName");
                dataTable.Columns.Add("Expression");
                foreach (var hisItems in hisGps.ChildHistRecordItems)
                {
                    var row = dataTable.NewRow();
                    row["HistoryVariableName"] = hisItems.Name;
                    row["ColumnName"] = hisItems.RealColName;
                    row["Expression"] = hisItems.Expression;
                    dataTable.Rows.Add(row);
                }
                dataTables.Add(dataTable);
            }
            return dataTables;
        }

        public List<int> GetHistGroupsStorageIntervalTimes()
        {
            List<int> intervalTimes = new List<int>();
            // The result runs parallel to HistRecordGroupCollection: each entry is the
            // IntervalTime of the group's first condition, or -1 when it has none, e.g. groups
            // with 500 and no condition give [500, -1].
            foreach (var hisGps in _histGroupsStorageService.HistRecordGroupCollection)
            {
                if (hisGps.HistConditions != null && hisGps.HistConditions.ConditionItems != null &&
                    hisGps.HistConditions.ConditionItems.Length > 0)
                {
                    intervalTimes.Add(hisGps.HistConditions.ConditionItems[0].IntervalTime);

                }
                else
                {
                    intervalTimes.Add(-1);
                }
            }

            return intervalTimes;
        }
        /// <summary>
        /// 获取存储组存储PropertyTree
        /// </summary>
        /// <returns></returns>
        public DataMember.PropertyTree GetHistGroupsStorageTree()
        {
            // The reply is cast directly, so any reply other than a PropertyTree or null throws
            // InvalidCastException.
            return (DataMember.PropertyTree)_projectService.RPCInvoke(Model.CommandName.HistRecordCmd.ToString(), "GetHistGroupsStorageTree", null);
        }

        public DataTable QueryRealTimeData(string histStorageGroupName)
        {
            var dataTableContainer = _projectService.RPCInvoke(Model.CommandName.HistRecordCmd.ToString(), "QueryRealTimeData", histStorageGroupName);
            // Any reply that is not a DataTableContainer, null included, yields null.
            if (dataTableContainer != null && dataTableContainer is DataTableContainer)
            {
                return (dataTableContainer as DataTableContainer).DataTable;
            }
            return null;
        }
        /// <summary>
        /// 按照记录数据组名 + 记录数据项名（,号隔开）+ 开始时间 + 结束时间 + 数据条数 + 是否降序（即按时间倒序）查询数据
        /// </summary>
        /// <param name="histStorageGroupName"></param>
        /// <param name="histStorageItemNames"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="rowsCount"></param>
        /// <returns></returns>
        public DataTable QueryWithStorageItemName(string histStorageGroupName, string histStorageItemNames, DateTime startTime, DateTime endTime, int rowsCount)
        {
            ProxyLogger.Debug("Get History Group Storage Start");
            // Arguments are passed positionally in this order; the trailing true is fixed here and
            // is not exposed to callers.
            var dataTableContainer = _projectService.RPCInvoke(Model.CommandName.HistRecordCmd.ToString(), "QueryWithStorageItemName",
                        histStorageGroupName, histStorageItemNames, startTime, endTime, rowsCount, true);
            ProxyLogger.Debug("Get History Group Storage End");
            if (dataTableContainer != null && dataTableContainer is DataTableContainer)
            {
                return (dataTableContainer as DataTableContainer).DataTable;
            }
            return null;
        }

        /// <summary>
        /// 获取存储组存储类型
        /// </summary>
        /// <param name="path">存储组的路径</param>
        /// <returns></returns>
        public string GetHsitGroupStorageType(string path)
        {
            if (!string.IsNullOrEmpty(path))
            {
                string[] ss = path.Split('.');
                // Only three-segment paths under HistRecord are accepted, e.g. HistRecord.G1.Temp;
                // group and item are matched by Name, not ObjectPath, and any miss returns null.
                if (ss.Length == 3 && ss[0] == "HistRecord" && _histGroupsStorageService.HistRecordGroupCollection != null)
                {
                    HistStorageGroup hisGroup = _histGroupsStorageService.HistRecordGroupCollection.Find(w => w.Name == ss[1]);
                    if (hisGroup != null)
                    {
                        HistStorageItem hisStorageItem = hisGroup.ChildHistRecordItems.Find(w => w.Name == ss[2]);
                        if (hisStorageItem != null)
                        {
                            return hisStorageItem.StoredValueTypeStr;
                        }
                    }
                }
            }
            return null;
        }
    }
}
