/*
 * Mirrors the server's variable tree on the client. Start fetches the root PropertyTree over RPC,
 * builds a VariableGroup hierarchy, and fills VariableMaps with one VariableProxy per variable
 * path; it then fetches each group's variable objects in one batch and attaches the typed variable
 * to its proxy and parent group. Lookups, type checks and value writes all read VariableMaps by
 * absolute path. Subscriptions go to DataCenter or SubPubScribeService, and realtime tables come
 * from the VariableProcessTask that Start registers. Start has to run first, because until then
 * the map is empty and the process task is unset. Persistence and e-signature settings are passed
 * through as RPC calls, and VariableBatchWriter collects variable writes so they reach the server
 * in one SetObjectValues call.
 */
using DIAView.Common.DataMember;
using DIAView.Common.Helpers;
using DIAView.Common.Interface;
using DIAView.Common.Log;
using DIAView.Common.Project;
using LantaDex.HMI.ClientService.Common;
using LantaDex.HMI.ClientService.Helper;
using LantaDex.HMI.ClientService.Interface;
using LantaDex.HMI.ClientService.Loggers;
using LantaDex.HMI.ClientService.Model;
using LantaDex.HMI.ClientService.Persistent;
using LantaDex.HMI.ClientService.ProjectServiceReference;
using LantaDex.HMI.ClientService.Service;
using LantaDex.HMI.ClientService.StructVariable;
using LantaDex.HMI.ClientService.Threads;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PropertyTree = DIAView.Common.DataMember.PropertyTree;
using ProjectService = LantaDex.HMI.ClientService.Service.ProjectService;

namespace LantaDex.HMI.ClientService.Variable
{
    /// <summary>
    /// Holds the client-side variable state that every member shares: the group tree, the
    /// path-to-proxy map, the persistent proxies and the process task.
    /// </summary>
    public class VariableApplet : IServiceApplet, ISynchronousVariable, Core.HMI.DataInterface.IVariableApplet
    {
        /// <summary>
        /// Cached singleton used for RPC calls and object fetches; some members call
        /// ProjectService.GetInstance() again instead of using this field.
        /// </summary>
        private readonly ProjectService _projectService = ProjectService.GetInstance();
        /// <summary>
        /// Stays null until Start has received a valid tree, and is what scripts see under the name
        /// "Var".
        /// </summary>
        public VariableGroup RootGroup { get; private set; }

        private VariableCommand _variableCommand;
        private UniqueIdMap _uniqueIdMap;
        /// <summary>
        /// Keys are absolute dotted paths, built from the parent group's AbsolutePath joined with
        /// the child name.
        /// </summary>
        private ConcurrentDictionary<string, VariableProxy> _variableMaps;
        private Dictionary<string, VariablePersistentProxy> _variablePersistents;
        private VariableProcessTask _varibleProcess;
        private PropertyTree _tree;

        public VariableCommand VariableCommand
        {
            get { return _variableCommand ?? (_variableCommand = new VariableCommand(this)); }
        }

        public UniqueIdMap UniqueIdMap
        {
            get { return _uniqueIdMap ?? (_uniqueIdMap = new UniqueIdMap()); }
            private set { _uniqueIdMap = value; }
        }

        public ConcurrentDictionary<string,VariableProxy> VariableMaps
        {
           // Created lazily with an ordinal case-insensitive comparer, so "Grp.Temp" and
           // "grp.TEMP" find the same proxy; the concurrent type allows lookups from other threads
           // while Start fills it.
           get { return _variableMaps ?? (_variableMaps = new ConcurrentDictionary<string, VariableProxy>(StringComparer.OrdinalIgnoreCase)); }
        }

        public Dictionary<string, VariablePersistentProxy> VariablePersistents
        {
            // Uses invariant-culture case-insensitive keys, so two incoming keys that differ only
            // in case collide on Add.
            get { return _variablePersistents ?? (_variablePersistents = new Dictionary<string, VariablePersistentProxy>(StringComparer.InvariantCultureIgnoreCase)); }
        }

        public void Start()
        {
            // InitRootGroup skips any path already present, so without this clear, proxies from an
            // earlier Start would survive a restart unchanged.
            VariableMaps.Clear();
            // A null result or a result that is not a PropertyTree ends Start early: RootGroup,
            // the "Var" registration and the process task then keep their previous state.
            var objValue = _projectService.RPCInvoke(CommandName.VarCmd.ToString(), "GetRootModeGroup");
            if (objValue == null) return;
            _tree = objValue as PropertyTree;
            if (_tree == null) return;

            // The root's UniqueIdentifier is not part of the tree, so it is read as a separate
            // property by the tree path and converted with PubConvert.ObjToInt.
            RootGroup = new VariableGroup { Name = _tree.Name, ParentGroup = null, UniqueIdentifier = PubConvert.ObjToInt(_projectService.GetObjectValue(_tree.Path, "UniqueIdentifier")) };
            InitRootGroup(_tree, RootGroup);
            // Registration runs after InitRootGroup, so scripts receive a RootGroup that is
            // already filled.
            ReUserProgramInterface();

            // A new process task is created and queued on every Start; GetVarRealtimeDt reads its
            // results.
            _varibleProcess = new VariableProcessTask();
            DataQueueManager.GetInstance().Add(_varibleProcess);
        }

        public void Stop()
        {
            // Disposes the whole DataQueueManager singleton, not only the task this applet added.
            DataQueueManager.GetInstance().Dispose();
        }

        /// <summary>
        /// Recursive. The leaf names in Children first become proxies and are fetched in one
        /// GetObjects call. Each ChildPage group is then fetched, deserialized, attached to
        /// rootGroup and descended into with its matching subtree.
        /// </summary>
        private void InitRootGroup(PropertyTree varTree, VariableGroup rootGroup)
        {
            ProxyLogger.Trace("###InitRootGroup Start");
            var objPaths = new List<string>();
            foreach (var objname in varTree.Children)
            {
                var objPath = string.Join(".", rootGroup.AbsolutePath, objname);
                // When a path appears twice, the first proxy is kept and the name is neither
                // re-added nor re-fetched.
                if (VariableMaps.ContainsKey(objPath))continue;
                var newVar = new VariableProxy { Name = objname, AbsolutePath = objPath, ParentGroup = rootGroup};
                VariableMaps.TryAdd(objPath, newVar);
                objPaths.Add(objPath);
            }

            if (objPaths.Count > 0)
            {
                // One round trip per group, covering all variables newly added at this level.
                var staticVarObjValue = _projectService.GetObjects(objPaths);
                InitVaraibleObject(staticVarObjValue, objPaths);
            }

            var groupPaths = varTree.ChildPage.Select(cg => cg.Path).ToList();
            if (groupPaths.Any())
            {
                foreach (var objValue in _projectService.GetObjects(groupPaths))
                {
                    foreach (var json in objValue.ObjectInfos)
                    {
                        // The JSON's TypeName decides the concrete type, so struct variables keep
                        // their StructVariable type inside the group tree.
                        var cvGroup = IsStructVariable(json) ? 
                        DataConvert.DeserializeJsonToObject<StructVariable.StructVariable>(json) as VariableGroup :
                        DataConvert.DeserializeJsonToObject<VariableGroup>(json);
                        rootGroup.ChildGroups.Add(cvGroup);
                        // The subtree is matched by Name; with duplicate names the first ChildPage
                        // wins, and First throws if no name matches.
                        InitRootGroup(
                            varTree.ChildPage.First(pt => pt.Name == cvGroup.Name),
                            cvGroup);
                    }
                }
            }

            ProxyLogger.Trace("###InitRootGroup End");
        }

        /// <summary>
        /// Returns false when TypeName is absent. For example, {"TypeName":"Ns.StructVariable"}
        /// gives true, while {"TypeName":"Ns.VariableGroup"} gives false. Malformed JSON makes
        /// JObject.Parse throw.
        /// </summary>
        private bool IsStructVariable(string obj)
        {
            var jo = JObject.Parse(obj);
            var typeName = jo["TypeName"];
            if (typeName == null)return false;
            return typeName.ToString().EndsWith("StructVariable");
        }

        /// <summary>
        /// Takes the first TransferItem whose TypeName matches and deserializes each object. An
        /// object is attached only when its ObjectPath already has a proxy from InitRootGroup;
        /// otherwise the mapped variable is dropped.
        /// </summary>
        private void FindVariableType<T>(TransferItem[] obj, string typeName,List<string> variableList,int dataType)where T:class ,ISerializableVariable
        {
            if (obj == null || obj.Length <= 0) return;
            var item = obj.ToList().Find(w => w.TypeName == typeName);
            if (item == null || item.ObjectInfos.Length <= 0) return;
            foreach (var json in item.ObjectInfos)
            {
                var sVariable = DataConvert.DeserializeJsonToObject<T>(json);
                // Objects that fail to deserialize or that have no ObjectPath are skipped
                // silently.
                if (sVariable == null || string.IsNullOrEmpty(sVariable.ObjectPath)) continue;
                sVariable.IsInited = true;
                var variable = sVariable.MapNewVariable();
                if (VariableMaps.ContainsKey(variable.ObjectPath))
                {
                    var value = VariableMaps[variable.ObjectPath];
                    // dataType is the code chosen by InitVaraibleObject: 0 for analog, 1 for
                    // digital, 2 for text.
                    value.DataType = dataType;
                    value.Variable = variable;
                    variable.ParentGroup = value.ParentGroup;
                    variable.UniqueIdentifier = variable.UniqueIdentifier;
                    // Gives the runtime variable a back-reference to this applet.
                    variable.SVariable = this;
                    // The group is taken from the proxy, so the variable lands in the group under
                    // which InitRootGroup first registered its path.
                    value.ParentGroup.ChildVariables.Add(variable);
                }
            }
        }

        /// <summary>
        /// Uses the same lookup as FindVariableType, but only flags each deserialized object as
        /// initialized; the objects are not stored after the loop.
        /// </summary>
        internal void UpdateVariableValue<T>(TransferItem[] obj, string typeName) where T : class, ISerializableVariable
        {
            if (obj == null || obj.Length <= 0) return;
            var item = obj.ToList().Find(w => w.TypeName == typeName);
            if (item == null || item.ObjectInfos.Length <= 0) return;
            foreach (var json in item.ObjectInfos)
            {
                var sVariable = DataConvert.DeserializeJsonToObject<T>(json);
                if (sVariable == null || string.IsNullOrEmpty(sVariable.ObjectPath)) continue;
                sVariable.IsInited = true;
            }
        }

        private void InitVaraibleObject(TransferItem[] obj, List<string> variableList)
        {
            if (obj == null || obj.Length <= 0) return;

            // Each call scans the same TransferItem array for one type name, so a batch can hold
            // items of all three kinds.
            FindVariableType<SerializableAnalogVariable>(obj, "AnalogVariable", variableList, 0);
            FindVariableType<SerializableDigitalVariable>(obj, "DigitalVariable", variableList, 1);
            FindVariableType<SerializableTextVariable>(obj, "TextVariable", variableList, 2);
        }

        private void ReUserProgramInterface()
        {
            var project = Project.GetInstance();
            if (project == null)return;
            // Removed first so that the registration after a restart replaces the old root group.
            if (project.UserProgramInterface.Contains("Var"))
            {
                project.UserProgramInterface.Remove("Var");
            }

            // Exposes the group tree as a variable object and VariableCommand as a command object,
            // both tagged "VariableApplet".
            project.UserProgramInterface.RegisterProgramerObject("Var", RootGroup, DIAView.Common.Script.ScriptType.Variable, "VariableApplet", true);
            project.UserProgramInterface.RegisterProgramerObject(CommandName.VarCmd.ToString(), VariableCommand, DIAView.Common.Script.ScriptType.Command, "VariableApplet", true);
           
        }

        /// <summary>
        /// 订阅和取值就写在这个函数里面
        /// </summary>
        public object GetCurrentData(string keypath)
        {
            // The subscription is added before any check, so even an empty or unknown path is
            // passed to DataCenter.
            DataCenter.GetInstance().AddSubscribe(keypath);
            if (null == VariableMaps || VariableMaps.Count == 0 || string.IsNullOrEmpty(keypath)) return null;
            // Returns null when the path has no proxy or the proxy has no mapped variable yet.
            return VariableMaps.ContainsKey(keypath) ? VariableMaps[keypath].Variable?.Value : null;
        }

        /// <summary>
        /// 外部传值，增加变量订阅
        /// </summary>
        public uint AddVaribleCache(string[] variablePath, bool isCurrent)
        {
            // The returned number is the subscription id that RemoveVaribleCache later takes.
            return SubPubScribeService.GetInstance().Subscrible(new List<string>(variablePath), isCurrent);
        }

        [Obsolete("Charts没有使用")]
        public int AddCurrentVariableCache(string variablepath)
        {
            // Subscribes only when ThreadServiceManager has no entry for the path; otherwise
            // returns -1. The uint id is cast to int.
            if (ThreadServiceManager.GetInstance().IsExistsForObject(variablepath.ToString()) == false)
            {
                return (int)SubPubScribeService.GetInstance().Subscrible(new List<string> { variablepath.ToString() }, true);
            }
            return -1;
        }

        /// <summary>
        /// 外部传值，取消变量订阅
        /// </summary>
        public void RemoveVaribleCache(uint id)
        {
            SubPubScribeService.GetInstance().RemoveSubScirble(id);
        }

        /// <summary>
        /// 接口，通过订阅的ID获取推送的DataTaTable
        /// </summary>
        public DataTable GetVarRealtimeDt(int id)
        {
            // The int id is cast to uint, so -1 becomes 4294967295. An empty or null result yields
            // null rather than an empty table.
            var items = _varibleProcess.FindItems((uint)id);
            if (items != null && items.Count > 0)
            {
                return DataTableToListHelper.ToDataTable(items);
            }
            return null;
        }

        /// <summary>
        /// 外部传值，增加变量订阅
        /// </summary>
        public int AddVaribleCache(string variablePath, bool iscurrent)
        {
            // The uint subscription id is cast to int for this interface.
            return (int)SubPubScribeService.GetInstance().Subscrible(new List<string> { variablePath }, iscurrent);
        }

        /// <summary>
        /// 获取变量ID号
        /// </summary>
        public int FindVarIdFromVarPath(string variablePath)
        {
            if (null == VariableMaps || VariableMaps.Count == 0 || string.IsNullOrEmpty(variablePath)) return 0;
            // Returns 0 for an empty map, an unknown path, a null proxy or a proxy without a
            // variable.
            return (VariableMaps.ContainsKey(variablePath) && VariableMaps[variablePath] != null) ? VariableMaps[variablePath].Variable?.UniqueIdentifier ?? 0 : 0;
        }

        /// <summary>
        /// 获取变量路径
        /// </summary>
        public string FindVarPathFromVarId(int varId)
        {
            // Linear scan over a snapshot of all proxies; the first match in enumeration order
            // wins, and negative ids return null right away.
            if (null == VariableMaps || VariableMaps.Count == 0 || (varId < 0)) return null;
            var var = VariableMaps.Values.ToList().Find(w => w != null
                && w.Variable != null
                && w.Variable.UniqueIdentifier == varId);
            if (var != null) return var.AbsolutePath;
            return null;
        }

        /// <summary>
        /// 获取NDTree
        /// </summary>
        public PropertyTree GetVariableTree()
        {
            return _tree;
        }

        public DataTable GetVarCurrentData(List<string> keypaths)
        {
            return null;
        }

        /// <summary>
        /// 通过变量路径获取变量
        /// </summary>
        public IVariable GetVariable(string path)
        {
            if (null == VariableMaps || VariableMaps.Count == 0 || string.IsNullOrEmpty(path)) return null;
            return (VariableMaps.ContainsKey(path) && VariableMaps[path] != null) ? VariableMaps[path].Variable : null;
        }

        /// <summary>
        /// 判断是否为模拟变量
        /// </summary>
        public bool IsAnalogVariable(string varpath)
        {
            if (null == VariableMaps || VariableMaps.Count == 0 || string.IsNullOrEmpty(varpath)) return false;
            return VariableMaps.ContainsKey(varpath) && (VariableMaps[varpath].Variable is AnalogVariable);
        }

        /// <summary>
        /// 判断是否为开关量变量
        /// </summary>
        public bool IsDigitalVariable(string varpath)
        {
            if (null == VariableMaps || VariableMaps.Count == 0 || string.IsNullOrEmpty(varpath)) return false;
            return VariableMaps.ContainsKey(varpath) && (VariableMaps[varpath].Variable is DigitalVariable);
        }

        /// <summary>
        /// 判断是否为文本变量
        /// </summary>
        public bool IsTextVariable(string varpath)
        {
            if (null == VariableMaps || VariableMaps.Count == 0 || string.IsNullOrEmpty(varpath)) return false;
            return VariableMaps.ContainsKey(varpath) && (VariableMaps[varpath].Variable is TextVariable);
        }

        public object ReAllVarInGroup(string groupAbsolutePath)
        {
            // The server's reply is passed back unchanged.
            return _projectService.RPCInvoke(CommandName.VarCmd.ToString(), "ReAllVarInGroup", new object[] { groupAbsolutePath });
        }

        public object SetPropertyData(string key, string path, string propertyName, object paramsobj)
        {
            return null;
        }

        /// <summary>
        /// 通过变量路径直接设置值
        /// </summary>
        public bool SetValue(string varPath, object value)
        {
            // Returns false only for an empty map or an empty path; an unknown path or a proxy
            // without a variable still returns true. The effect of assigning Value depends on the
            // variable's own setter.
            if (null == VariableMaps || VariableMaps.Count == 0 || string.IsNullOrEmpty(varPath)) return false;
            if (VariableMaps.ContainsKey(varPath))
            {
                var variable = VariableMaps[varPath].Variable;
                if (variable != null) variable.Value = value;
            }
            return true;
        }

        /// <summary>
        /// 通过变量路径设置值，并订阅该变量
        /// </summary>
        public bool SetVariableValue(string varPath, object value)
        {
            if (null == VariableMaps || VariableMaps.Count == 0 || string.IsNullOrEmpty(varPath)) return false;
            if (VariableMaps.ContainsKey(varPath))
            {
                // Unlike GetCurrentData, this subscribes only paths that are known to the map.
                DataCenter.GetInstance().AddSubscribe(varPath);
                var variable = VariableMaps[varPath].Variable;
                if (variable != null) variable.Value = value;
            }
            return true;
        }

        /// <summary>
        /// 通过变量路径批量设置值
        /// </summary>
        /// <param name="autoRefresh">是否自动刷新订阅数据，默认不刷新</param>
        public void BatchSetVariableValues(object[] varPaths, object[] values, bool autoRefresh)
        {
            // A null array on either side ends the call without a warning.
            if(null == varPaths || null == values) return;
            var varPathCount = varPaths.Length;
            var valueCount = values.Length;//可能所有变量都设置相同的值
            // Valid shapes: equal lengths, or one value for all paths. With 3 paths and 1 value,
            // all three get values[0]; with 3 paths and 2 values, the call warns and writes
            // nothing.
            if (varPathCount != valueCount && valueCount != 1)
            {
                Logger.Warn("【BatchSetVariableValues】variables length must be same as values length");
                return;
            }
            if(autoRefresh)
                DataCenter.GetInstance().AddSubscribe(varPaths.OfType<string>().ToList());
            var writer = new VariableBatchWriter();
            for (var i = 0; i < varPathCount; i++)
            {
                // Paths missing from VariableMaps and proxies without a variable are skipped and
                // leave no entry in the batch.
                if (!(VariableMaps?.ContainsKey(varPaths[i]?.ToString()) ?? false)) continue;

                var v = VariableMaps[varPaths[i].ToString()].Variable;
                if (v == null) continue;
                try
                {
                    var val = valueCount == 1 ? values[0] : values[i];
                    // The writer is attached only for this single assignment; the finally block
                    // detaches it even when the setter throws.
                    v.BatchWriter = writer; //设置到批量写
                    v.Value = val;
                }
                finally
                {
                    v.BatchWriter = null; //及时清理 避免影响单独设置
                }
            }
            // All collected messages go to the server in one call after the loop.
            writer.BatchWrite();
        }

        public void WriteValue(string varPath, string propertyName, object value)
        {
            // While the project is not connected, the write is dropped without notice.
            if (!Project.GetInstance().ConStatus) return;
            ProjectService.GetInstance().SetObjectValue(varPath, propertyName, value);
        }

        public object StartupValue(string objectPath)
        {
            return null;
        }

        /// <summary>
        /// Splits the path on dots, skips the first segment and walks ChildGroups by name. For
        /// example, "Root.Motor.Axis" starting at the root returns
        /// root.ChildGroups["Motor"].ChildGroups["Axis"] as a StructVariable, or null if that group
        /// is of another type.
        /// </summary>
        public StructVariable.StructVariable GetStructVariable(string path, VariableGroup parent)
        {
            var groups = path.Split(new[]{'.'}, StringSplitOptions.RemoveEmptyEntries);

            for (var i = 1; i < groups.Length; i++)
            {
                parent = parent.ChildGroups[groups[i]];
            }

            return parent as StructVariable.StructVariable;
        }

        public VariablePersistentCollection GetVariablePersistents()
        {
            try
            {
                // Any exception, a null reply or a reply that does not deserialize all come back
                // as null to the caller.
                var varPersistentStr = _projectService.RPCInvoke(CommandName.VarCmd.ToString(), "GetVariablePersistents");

                if (varPersistentStr == null) return null;

                return DataConvert.DeserializeJsonToObject<VariablePersistentCollection>(varPersistentStr.ToString());

            }
            catch (Exception)
            {
                return null;
            }
           
        }

        public bool SetVariablePersistents()
        {
            try
            {
                // The RPC reply is ignored; the result is false only when the call throws.
                ProjectService.GetInstance().RPCInvoke(CommandName.VarCmd.ToString(), "SetVariablePersistents");
                
            }
            catch (Exception )
            {
                return false;
            }
            return true;
        }

        public VariablePersistentStorageInformation GetRewriteInformation()
        {
            try
            {
                // Follows the same pattern as GetVariablePersistents: a null reply or any
                // exception gives null.
                var varPersistentStr = ProjectService.GetInstance().RPCInvoke(CommandName.VarCmd.ToString(), "GetRewriteInformation");
                if (varPersistentStr == null) return null;

                return DataConvert.DeserializeJsonToObject<VariablePersistentStorageInformation>(varPersistentStr.ToString());
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Sends the whole VariablePersistents dictionary to the server, wrapped in a collection
        /// with PersistentStatus "Run".
        /// </summary>
        private bool RestoreVariablePersistents()
        {
            if (VariablePersistents == null && VariablePersistents.Count == 0)
                return true;
            try
            {
                var strInformation = DataConvert.SerializeObject(new VariablePersistentCollection { PersistentStatus = "Run", AllVariablePersistents = VariablePersistents });
                // Skips the RPC when serialization produces an empty string, yet still returns
                // true.
                if (!string.IsNullOrEmpty(strInformation))
                    ProjectService.GetInstance().RPCInvoke(CommandName.VarCmd.ToString(), "RestoreVariablePersistents", new object[] { strInformation });
            }
            catch (Exception)
            {

                return false;
            }
            return true;
        }

        /// <summary>
        /// Null or empty input returns true and keeps the current entries. Otherwise the entries
        /// are replaced and pushed to the server. Input keys that differ only in case make Add
        /// throw, which gives false.
        /// </summary>
        public bool SetVariablePersistentProxys(Dictionary<string, VariablePersistentProxy> variablepersistents)
        {
            if (variablepersistents == null || variablepersistents.Count == 0)
                return true;
            try
            {

                VariablePersistents.Clear();
                foreach (var item in variablepersistents)
                {
                    VariablePersistents.Add(item.Key, item.Value);
                }
                return RestoreVariablePersistents();
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Returns false when the config cannot be read or the RPC returns something other than
        /// HmiSignConfig.
        /// </summary>
        public bool IsEsgn()
        {
            var eSignConfig = GetESignConfig();
            return eSignConfig?.EnableSignFunction ?? false;
        }

        private HmiSignConfig GetESignConfig()
        {
            try
            {
                // Copies only the two flags into a new instance, so later changes made through the
                // result don't touch the object the RPC returned.
                var eSignConfig = _projectService.RPCInvoke(CommandName.ESignCmd.ToString(), "GetESignConfig") as HmiSignConfig;
                return eSignConfig == null
                    ? null
                    : new HmiSignConfig
                    {
                        EnableSignFunction = eSignConfig.EnableSignFunction,
                        EnableStoreSignData = eSignConfig.EnableStoreSignData
                    };
            }
            catch (Exception e)
            {
                ProxyLogger.Warn("GetESignConfig Warn:" + e.ToString());
                // On failure the method returns a default-constructed config instead of null.
                return new HmiSignConfig {};
            }
        }
    }

    /// <summary>
    /// Event payload that carries one untyped value.
    /// </summary>
    public class ValueEventArgs : EventArgs
    {
        public object Value { get; set; }
    }

    /// <summary>
    /// Collects variable messages during one BatchSetVariableValues call and sends them together.
    /// Messages are never cleared, so each batch uses a new writer.
    /// </summary>
    public class VariableBatchWriter
    {
        private List<Message> Messages { get; }
        public VariableBatchWriter()
        {
            // 128 is only the initial capacity; the list grows past it.
            Messages = new List<Message>(128);
        }
        public void AddVariable(Message varMsg)
        {
            Messages.Add(varMsg);
        }

        public void BatchWrite()
        {
            // Sends nothing while disconnected or when no message was added; otherwise every
            // message is sent as its ToString form in one SetObjectValues call.
            if(Project.GetInstance().ConStatus && Messages.Count > 0)
                ProjectService.GetInstance().SetObjectValues(Messages.Select(it=>it.ToString()).ToList());
        }
    }
}
