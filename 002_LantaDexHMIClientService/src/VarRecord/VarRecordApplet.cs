/*
 * Loads variable-record items and cycle rules from the project service at Start and keeps them in
 * two in-memory lists. It answers lookups against those lists by record name, variable path,
 * object path and rule name. Start must run first: the lists are created there and set to null by
 * Stop. Only GetVarRecords(string), GetVarType and GetVariablePathbyObjectPath check for a null
 * list. Start also registers each record item with the project's user program interface under
 * "VarRecord" as a global script object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LantaDex.HMI.ClientService.Helper;
using LantaDex.HMI.ClientService.Interface;
using LantaDex.HMI.ClientService.ProjectServiceReference;
using LantaDex.HMI.ClientService.Service;
using DIAView.Common.DataMember;
using DIAView.Common.Helpers;
using DIAView.Common.Interface;
using LantaDex.HMI.ClientService.Loggers;
using DIAView.Common.Script;
using PropertyTree = DIAView.Common.DataMember.PropertyTree;

namespace LantaDex.HMI.ClientService.VarRecord
{
    public class VarRecordApplet : IServiceApplet, Core.HMI.DataInterface.IVarRecordApplet
    {
        /// <summary>
        /// Service singleton, fetched once when the applet is constructed.
        /// </summary>
        private readonly Service.ProjectService _projectService = Service.ProjectService.GetInstance();

        /// <summary>
        /// 变量集合
        /// </summary>
        private List<VarRecordItem> _varRecordItems;
        /// <summary>
        /// 变量记录周期集合
        /// </summary>
        private List<CycleRule> _cycleRules;
        
        public void Start()
        {
            // Both lists are rebuilt on every Start, so a second Start discards what was loaded
            // before and reloads from the service.
            _varRecordItems = new List<VarRecordItem>();
            _cycleRules =new List<CycleRule>();
            // Requests objects whose path matches "VarRecord." followed by word characters and
            // dots. The answer comes back as TransferItems, each carrying a type name and a set of
            // JSON strings.
            var varRecords = _projectService.GetObjects(new List<string> { "VarRecord.[\\w\\.]*" }, null);
            InitVarRecord(varRecords);
            // Runs after loading so that every deserialized record item is registered.
            ReUserProgramInterface(_varRecordItems);
        }

        private void ReUserProgramInterface(List<VarRecordItem> varRecordItems)
        {
            // Without a project instance, registration is skipped but the loaded data stays
            // usable.
            Project project = Project.GetInstance();
            if (project != null)
            {
                foreach (var varRecordItem in varRecordItems)
                {
                    project.UserProgramInterface.RegisterProgramerObject("VarRecord", varRecordItem, ScriptType.Global, "VarRecordApplet", true);
                }
            }
        }

        /// <summary>
        /// 初始化变量 
        /// </summary>
        private void InitVarRecord(TransferItem[] varRecords)
        {
            // A null answer leaves both lists empty, not null.
            if(varRecords==null)
            {
                return;
            }
            foreach (TransferItem item in varRecords)
            {
                // Only the two type names "VarRecord" and "CycleRule" are read; any other
                // TransferItem is ignored. If the deserializer yields null, a null entry is added,
                // which GetVariablePathbyObjectPath tolerates.
                if (item.TypeName == "VarRecord")
                {
                    foreach (string strObjectInfo in item.ObjectInfos) 
                    {
                        VarRecordItem varRecordItem = DataConvert.DeserializeJsonToObject<VarRecordItem>(strObjectInfo);
                        _varRecordItems.Add(varRecordItem);
                    }
                }
                if (item.TypeName == "CycleRule")
                {
                    foreach (string strObjectInfo in item.ObjectInfos)
                    {
                        CycleRule cycleRule = DataConvert.DeserializeJsonToObject<CycleRule>(strObjectInfo);
                        _cycleRules.Add(cycleRule);
                    }
                }
            }            
        }

        public void Stop()
        {
            // After this, any query that doesn't check for a null list throws
            // NullReferenceException until Start runs again.
            _varRecordItems = null;
            _cycleRules = null;
        }

        /// <summary>
        /// 获取变量已绑定的所有规则集合
        /// </summary>
        public string GetAllRulesbyVar(string varPath)
        {
            // Matches on the record Name, not VariablePath, and takes the first match. It returns
            // the raw RuleName, which may be a comma-separated list of rules.
            VarRecordItem varRecordItem = _varRecordItems.Find(w => w.Name == varPath);
            if (varRecordItem != null)
            {
                return varRecordItem.RuleName;
            }
            return null;
        }

        /// <summary>
        /// 获取指定名称的记录规则。
        /// </summary>
        /// <param name="cycleName">规则名称</param>
        /// <returns></returns>
        public ICycleRule GetCycleRule(string cycleName)
        {
            // Uses exact, case-sensitive string equality and returns the first rule with that
            // name, or null.
            return _cycleRules.FirstOrDefault(cycleRule => cycleRule.Name == cycleName);
        }

        /// <summary>
        /// 获取记录规则。
        /// </summary>
        /// <param name="cycleNames"></param>
        /// <returns></returns>
        public List<ICycleRule> GetCycleRule(List<string> cycleNames)
        {
            List<ICycleRule> results = new List<ICycleRule>();
            foreach (var cycleRule in _cycleRules)
            {
                // Results follow the order of _cycleRules, not of cycleNames, and a name repeated
                // in cycleNames adds the rule again. For example, rules [A, B] with names [B, A,
                // A] give [A, A, B].
                results.AddRange(from cycleName in cycleNames
                    where cycleRule.Name == cycleName
                    select cycleRule);
            }
            return results;
        }

        /// <summary>
        /// Always returns null.
        /// </summary>
        public PropertyTree GetHistoryVariableTree()
        {
            return null;
        }
        /// <summary>
        /// 获取变量记录所有的记录周期。
        /// </summary>
        public List<string> GetRules()
        {
            // Names are returned in load order, and duplicates are kept.
            return _cycleRules.Select(cycleRule => cycleRule.Name).ToList();
        }

        public List<IVarRecord> GetVarRecords(string ruleName)
        {
            // Returns null rather than an empty list when nothing is loaded.
            if (_varRecordItems == null || _varRecordItems.Count == 0)
                return null;
            List<IVarRecord> records = new List<IVarRecord>();
            // A null or empty rule name returns every record.
            if (string.IsNullOrEmpty(ruleName))
                return _varRecordItems.Select(varRecord => (IVarRecord)varRecord).ToList();
            foreach (VarRecordItem varRecordItem in _varRecordItems)
            {
                // The split keeps spaces, so a RuleName of "A, B" matches "A" and " B" but not
                // "B".
                var ruleArray = varRecordItem.RuleName.Split(',');
                if (ruleArray.Contains(ruleName))
                {
                    records.Add(varRecordItem);
                }
            }
            return records;            
        }

        /// <summary>
        /// 获取记录变量的集合。
        /// </summary>
        /// <param name="recordsNames"></param>
        /// <returns></returns>
        public List<IVarRecord> GetVarRecords(List<string> recordsNames)
        {
            // Matches on Name, with the same ordering and duplicate behaviour as the list overload
            // of GetCycleRule.
            List<IVarRecord> results = new List<IVarRecord>();
            foreach (var varRecord in _varRecordItems)
            {
                results.AddRange(from recordName in recordsNames
                                 where varRecord.Name == recordName
                                 select varRecord);
            }
            return results;
        }

        public List<IVarRecord> GetVarRecordsByVarPath(List<string> varpaths)
        {
            // Matches on VariablePath, with the same ordering and duplicate behaviour as the list
            // overload of GetCycleRule.
            List<IVarRecord> results = new List<IVarRecord>();
            foreach (var varRecord in _varRecordItems)
            {
                results.AddRange(from varpath in varpaths
                                 where varRecord.VariablePath == varpath
                                 select varRecord);
            }
            return results;
        }

        /// <summary>
        /// 通过varpath得到唯一varRecord
        /// </summary>
        /// <param name="varpath"></param>
        /// <returns></returns>
        public IVarRecord GetVarRecordsByVarPath(string varpath)
        {
            // Returns the first record whose VariablePath equals the argument, or null.
            return _varRecordItems.FirstOrDefault(varRecordItem => varRecordItem.VariablePath == varpath);
        }

        /// <summary>
        /// 获取变量的类型
        /// </summary>
        /// <param name="varPath">查询参数</param>
        /// <returns>1 循环记录变量，0非循环记录变量，-1 非循环记录变量</returns>
        public int GetVarType(string varPath)
        {
            // Return codes: 0 when nothing is loaded, -1 when no record has that Name, 1 for
            // Linear storage and 0 for any other storage mode.
            if (_varRecordItems == null || _varRecordItems.Count == 0)
                return 0;
            VarRecordItem varrecord = _varRecordItems.Find(w => w.Name == varPath);
            if (varrecord == null)
                return -1;

            return varrecord.StorageMode == StorageMode.Linear ? 1 : 0;
        }

        public string GetVariablePathbyObjectPath(string objectpath)
        {
            if (_varRecordItems == null)
            {
                ProxyLogger.Warn("NullReferenceException. _varRecordItems is null");
                return null;
            }
            // A null entry only produces a warning; the ?. operator in the lookup below skips past
            // it.
            if (_varRecordItems.Any(it => it == null))
            {
                ProxyLogger.Warn("NullReferenceException. _varRecordItems has null item");
            }
            VarRecordItem varrecord = _varRecordItems.Find(w => w?.ObjectPath == objectpath);
            if (varrecord != null)
            {
                return varrecord.VariablePath;
            }
            return null;
        }
    }
}
