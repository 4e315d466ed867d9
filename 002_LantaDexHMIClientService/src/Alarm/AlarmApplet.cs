/*
 * Keeps a client-side mirror of the server's alarm configuration and answers alarm queries, mostly
 * by forwarding them as RPC calls to the project service. Start fetches the root alarm tree and
 * walks it recursively to build a group hierarchy and three lookup maps: path to proxy, path to
 * group, and id to alarm. It then fetches group ids, queues an AlarmProcessTask, exposes the root
 * group, command and audio config to user scripts, and starts a background worker that polls alarm
 * counts. AddSubscribe opens one server subscription and hands out incrementing local ids after
 * that. Stop removes the subscription, cancels the poller and drops the maps, so Start must run
 * before the lookups return data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DIAView.Common.DataMember;
using DIAView.Common.Interface;
using DIAView.Common.Script;
using LantaDex.HMI.ClientService.Interface;
using LantaDex.HMI.ClientService.Service;
using System.Data;
using System.Collections.Concurrent;
using LantaDex.HMI.ClientService.ProjectServiceReference;
using LantaDex.HMI.ClientService.Model;
using LantaDex.HMI.ClientService.Helper;
using LantaDex.HMI.ClientService.Loggers;
using System.Threading;
using System.Runtime.Serialization.Json;
using DIAView.Common;
using DIAView.Common.Log;
using DIAView.Common.Helpers;
using System.ComponentModel;
using LantaDex.HMI.ClientService.Threads;
using PropertyTree = DIAView.Common.DataMember.PropertyTree;

namespace LantaDex.HMI.ClientService.Alarm
{
    public class AlarmApplet : IServiceApplet, ISynchronousAlarmValue, Core.HMI.DataInterface.IAlarmApplet
    {
        /// <summary>
        /// Singleton through which every RPC, GetObjects call and alarm-tree request in this class
        /// is sent.
        /// </summary>
        readonly Service.ProjectService _projectService = Service.ProjectService.GetInstance();
        private AlarmCommand _alarmCommand;
        private AlarmGroup _parentGroup;
        /// <summary>
        /// Keyed by a full dotted alarm path, built as group AbsolutePath + "." + child name. Each
        /// proxy is created during the tree walk before its alarm object is known, and
        /// FindAlarmType fills in Alarm later.
        /// </summary>
        private ConcurrentDictionary<string, AlarmProxy> _alarmMaps;
        /// <summary>
        /// Keyed by group AbsolutePath. It holds every group reached by InitRootGroup, including
        /// the root, and is the key source for GetGroupPathsIds and the per-group count polling.
        /// </summary>
        private ConcurrentDictionary<string, AlarmGroup> _alarmGroupMaps;
        /// <summary>
        /// Keyed by the alarm's UniqueIdentifier. If two alarms share an id, TryAdd keeps the first
        /// one.
        /// </summary>
        private ConcurrentDictionary<int, AlarmBase> _alarmIdMaps;
        private AlarmProcessTask _alarmProcessTask;
        /// <summary>
        /// Polls alarm counts in the background. Stop swaps it for a new instance so that a later
        /// Start can call RunWorkerAsync while the old worker may still be finishing a pass.
        /// </summary>
        BackgroundWorker _countSyncWorker;

        private AudioAlarmConfig _alarmConfig;
        private WindowAlarmHandle _alarmWindowConfig;

        PropertyTree _alarmTree;
        /// <summary>
        /// Local subscription counter handed out by AddSubscribe. Zero means no server subscription
        /// has been made yet.
        /// </summary>
        uint _subscribleId;
        /// <summary>
        /// Id returned by the server when subscribing to "Alarms". Resubscription and removal both
        /// use this id, not the local counter.
        /// </summary>
        uint _firstSubscribeId;
        /// <summary>
        /// Static, so these locks are shared by every AlarmApplet instance, not just this one.
        /// </summary>
        static Object LockAck = new object();
        static Object LockAlarm = new object();
        int _ackedAlarmCount;
        int _alarmCount;

        /// <summary>
        /// Only wires up the worker; nothing runs until Start calls RunWorkerAsync.
        /// </summary>
        public AlarmApplet()
        {
            _countSyncWorker = new BackgroundWorker();
            _countSyncWorker.WorkerSupportsCancellation = true;
            _countSyncWorker.DoWork += _countSyncWorker_DoWork;
        }

        /// <summary>
        /// Each pass refreshes all counts and then sleeps 800 ms. Cancellation is checked only
        /// between passes, so a slow RPC delays the stop. An exception thrown by UpdateAlarmCount
        /// ends DoWork, and polling stays off until a new worker is started.
        /// </summary>
        private void _countSyncWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var bw = (BackgroundWorker)sender;
            while (true)
            {
                if (bw.CancellationPending)
                {
                    return;
                }
                UpdateAlarmCount();
                Thread.Sleep(800);
            }
        }

        /// <summary>
        /// Creates the map on first access so that InitRootGroup can use it; Start still replaces
        /// it with a fresh map.
        /// </summary>
        public ConcurrentDictionary<string, AlarmProxy> AlarmMaps
        {
            get
            {
                return _alarmMaps ?? (_alarmMaps = new ConcurrentDictionary<string, AlarmProxy>());
            }
        }

        public void Start()
        {
            // If the RPC returns null or something that is not a PropertyTree, Start returns
            // before the maps, the process task and the poller exist. Null-checking lookups then
            // return their defaults.
            var result = _projectService.RPCInvoke(CommandName.AlarmCmd.ToString(), "GetRootModeGroup", null);
            if (result == null)
            {
                return;
            }

            this._subscribleId = 0;
            _alarmTree = result as PropertyTree;
            if (_alarmTree == null)
            {
                return;
            }
            // Fresh maps on each Start, so a restart after Stop does not keep stale entries.
            _alarmMaps = new ConcurrentDictionary<string, AlarmProxy>();
            _alarmGroupMaps = new ConcurrentDictionary<string, AlarmGroup>();
            _alarmIdMaps = new ConcurrentDictionary<int, AlarmBase>();
            _parentGroup = new AlarmGroup();

            _alarmConfig = new AudioAlarmConfig(this);
            _alarmCommand = new AlarmCommand(this);

            _parentGroup.Name = _alarmTree.Name;
            _parentGroup.ParentGroup = null;
            // The tree walk must come first because GetGroupPathsIds reads the keys of
            // _alarmGroupMaps, which only the walk fills.
            InitRootGroup(_alarmTree, _parentGroup);
            GetGroupPathsIds();
            // The process task is created only after the maps exist and is handed to the shared
            // data queue manager to run.
            _alarmProcessTask = new AlarmProcessTask(this);
            DataQueueManager.GetInstance().Add(_alarmProcessTask);

            Project project = LantaDex.HMI.ClientService.Service.Project.GetInstance();
            if (project != null)
            {
                // Scripts see the root group under the property name "Alarm" and the command
                // object as callable functions, all in the "Alarm" category.
                project.UserProgramInterface.RegisterProgramerObject("Alarm", _parentGroup, ScriptType.Property, "Alarm", true);
                project.UserProgramInterface.RegisterProgramerObject("AlarmCmd", _alarmCommand, ScriptType.Function, "Alarm", true);
                project.UserProgramInterface.RegisterProgramerObject("AudioAlarmConfig", _alarmConfig, ScriptType.Property, "Alarm", true);
            }
            //后台线程同步报警总数和已确认数
            _countSyncWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Loads the current alarms from the "Alarms" object, using only the first ObjectInfos
        /// entry of the first result, which holds a JSON list of AlarmItem. Each item goes to the
        /// process task and updates the analog trigger time.
        /// </summary>
        void SynCurrentAlarms()
        {

            var result = _projectService.GetObjects(new List<string>() { "Alarms" }, null);
            if (result.Length == 0)
            {
                return;
            }
            var item = result[0];
            if (item.ObjectInfos.Length == 0)
            {
                return;
            }
            var list = DataConvert.DeserializeJsonToObject<List<AlarmItem>>(item.ObjectInfos[0]);
            foreach (var alarmItem in list)
            {
                _alarmProcessTask.AddItems(alarmItem);
                SetAlarmTrigerTime(alarmItem.AlarmId, alarmItem);
            }
        }
        /// <summary>
        /// Applies only to ids already in _alarmIdMaps whose alarm is an AnalogAlarm.
        /// LastTriggerTime becomes the later of trigger and recover time: trigger 10:00 and recover
        /// 10:05 gives 10:05, and equal times give the trigger time.
        /// </summary>
        private void SetAlarmTrigerTime(int id, AlarmItem item)
        {
            if (_alarmIdMaps.ContainsKey(id))
            {
                var alarmBase = _alarmIdMaps[id];
                if (alarmBase != null && alarmBase is AnalogAlarm)
                {
                    (alarmBase as AnalogAlarm).LastTriggerTime = DateTime.Compare(item.TriggerTime, item.RecoverTime) >= 0? item.TriggerTime : item.RecoverTime;
                }
            }
        }

        /// <summary>
        /// 获取指定报警的报警定制显示
        /// </summary>
        /// <param name="cat"></param>
        /// <param name="name"></param>
        /// <param name="isrecovery"></param>
        /// <returns></returns>
        public string GetUserCustomContent(int cat, object name, bool isrecovery)
        {
            try
            {
                // Arguments go in the order cat, name, isrecovery, and the reply is returned via
                // ToString. A null reply and a failed call both come back as null, so callers
                // cannot tell them apart.
                var result = _projectService.RPCInvoke(CommandName.AudioAlarmConfig.ToString(), "GetUserCustomContent", new object[] { cat, name, isrecovery });
                return result == null ? null : result.ToString();
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
                return null;
            }
        }


        public string SetUserCustomContent(int cat, object name, bool isrecovery, string newValue, bool isloop)
        {
            try
            {
                // Same pattern as GetUserCustomContent, with newValue and isloop added to the
                // argument list. Failures are logged and return null.
                var result = _projectService.RPCInvoke(CommandName.AudioAlarmConfig.ToString(), "SetUserCustomContent", new object[] { cat, name, isrecovery, newValue, isloop });
                return result == null ? null : result.ToString();
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
                return null;
            }
        }
        public void AddAlarmHandleSubscribe()
        {
            // Asks the data center to subscribe to "WindowAlarmConfig" updates;
            // GetAlarmWindowConfig calls this before its first fetch.
            DataCenter.GetInstance().AddSubscribe("WindowAlarmConfig");
        }
        public WindowAlarmHandle GetAlarmWindowConfig()
        {
            // Built once and cached. Later calls return the cached object even if the first RPC
            // returned null, in which case it keeps its constructor defaults.
            if (_alarmWindowConfig == null) 
            {
                AddAlarmHandleSubscribe();
                _alarmWindowConfig = new WindowAlarmHandle(this);
                var jsonStr = _projectService.RPCInvoke(CommandName.AlarmHandleCmd.ToString(), "GetWindowAlarmConfig", new object[] { });
                if (jsonStr != null)
                {
                    // If the JSON deserializes to null, Enable falls back to false and
                    // WindowAlarmList to an empty list, so the list is never null after this
                    // branch.
                    var alarmWindowConfig = JsonHelper.JsonDeserialize<WindowAlarmHandle>(jsonStr.ToString());
                    this._alarmWindowConfig.Enable = (alarmWindowConfig?.Enable).GetValueOrDefault();
                    this._alarmWindowConfig.WindowAlarmList = (alarmWindowConfig?.WindowAlarmList)?? new List<WindowAlarmItem>();
                }
            }
            return _alarmWindowConfig;
        }

        public bool RecheckAlarm(string alarmPaths)
        {
            try
            {
                // A null reply gives false. A non-bool reply makes the cast throw, and the catch
                // turns that into false as well.
                var result = _projectService.RPCInvoke(CommandName.AlarmCmd.ToString(), "RecheckAlarm", new object[] { alarmPaths });
                return result == null ? false : (bool)result;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
                return false;
            }
        }

        public void Stop()
        {
            // A server subscription exists only if AddSubscribe ran. RemoveAlarmSubscribe removes
            // the one held in _firstSubscribeId.
            if (_subscribleId > 0)
            {
                RemoveAlarmSubscribe(this._subscribleId);
            }

            // CancelAsync only sets a flag; the old worker exits at its next check, after at most
            // one more poll pass.
            _countSyncWorker.CancelAsync();
            _countSyncWorker = new BackgroundWorker();
            _countSyncWorker.WorkerSupportsCancellation = true;
            _countSyncWorker.DoWork += _countSyncWorker_DoWork;

            // _subscribleId is not reset here; Start resets it to zero. After this, the lookup
            // methods see null maps and return null or -1.
            _alarmGroupMaps = null;
            _alarmIdMaps = null;
            _alarmMaps = null;
            
        }

        /// <summary>
        /// Fetches the server objects for every known group path and copies each returned group's
        /// UniqueIdentifier onto the local group with the same ObjectPath. GetAlarmGroupPath and
        /// GetAlarmGroupId depend on these ids. Only the first result item's ObjectInfos are read.
        /// </summary>
        private void GetGroupPathsIds()
        {
            if(_alarmGroupMaps == null || _alarmGroupMaps.Count == 0)
            {
                return ;
            }
            var paths = _alarmGroupMaps.Keys.ToList();
            if(paths.Count == 0)
            {
                return;
            }
            var result = _projectService.GetObjects(paths);
            if(result.Length == 0)
            {
                return ;
            }
            foreach(var path in result[0].ObjectInfos)
            {
                AlarmGroup alarmGroup = DataConvert.DeserializeJsonToObject<AlarmGroup>(path);
                if (_alarmGroupMaps.ContainsKey(alarmGroup.ObjectPath))
                {
                    _alarmGroupMaps[alarmGroup.ObjectPath].UniqueIdentifier = alarmGroup.UniqueIdentifier;
                }
            }
        }

        /// <summary>
        /// Recursively mirrors the tree: it registers the group, creates a proxy per direct child
        /// name, fetches those alarms in one batch, then recurses into ChildPage. For example,
        /// AbsolutePath "A" with children "T1" and "T2" yields proxy keys "A.T1" and "A.T2" and a
        /// single GetObjects call for both.
        /// </summary>
        private void InitRootGroup(PropertyTree alarmTree, AlarmGroup alarmGroup)
        {
            // On a duplicate path the first group registered is kept.
            if (!_alarmGroupMaps.ContainsKey(alarmGroup.AbsolutePath))
            {
                _alarmGroupMaps.TryAdd(alarmGroup.AbsolutePath, alarmGroup);
            }
            // A null tree still gets its group registered; only the child scan is skipped.
            if (alarmTree == null)
            {
                return;
            }

            var paths = new List<string>();
            foreach (var variable in alarmTree.Children)
            {
                var name = string.Join(".",alarmGroup.AbsolutePath, variable);
                if (!AlarmMaps.ContainsKey(name))
                {
                    AlarmMaps.TryAdd(name, new AlarmProxy() { ParentGroup = alarmGroup });
                }
                paths.Add(name);
            }

            //完成当前组的报警获取
            if (paths.Count > 0)
            {
                // One GetObjects round trip per group, covering that group's direct children only.
                var result = _projectService.GetObjects(paths);
                this.InitAlarmObject(result, paths);
            }
            //迭代下一个子组
            foreach (var alarmroot in alarmTree.ChildPage)
            {
                // Name and ParentGroup are set before the recursive call, which reads the child's
                // AbsolutePath as its map key.
                var alarmroot_ = new AlarmGroup() { Name = alarmroot.Name, ParentGroup = alarmGroup };
                alarmGroup.ChildGroups.Add(alarmroot_);
                InitRootGroup(alarmroot, alarmroot_);
            }
        }

        /// <summary>
        /// Turns the server reply into typed alarms. An alarm is accepted only if its ObjectPath
        /// matches a proxy created by the tree walk. Accepted alarms are marked IsInited, indexed
        /// by id, attached to the proxy, and added to the proxy's parent group's ChildAlarms.
        /// </summary>
        private void FindAlarmType<T>(TransferItem[] obj, string typeName, List<string> variableList) where T : AlarmBase
        {
            if (obj == null || obj.Length == 0)
            {
                return;
            }

            // Only the first TransferItem with this TypeName is read; any later item with the same
            // type is ignored.
            var find = obj.ToList().Find(w => w.TypeName == typeName);
            if (find == null || find.ObjectInfos.Length == 0)
            {
                return;
            }
            
            foreach (var analogStr in find.ObjectInfos)
            {
                var alarm = DataConvert.DeserializeJsonToObject<T>(analogStr);
                if (alarm != null && !string.IsNullOrEmpty(alarm.ObjectPath) && AlarmMaps.ContainsKey(alarm.ObjectPath))
                {
                    // Replies that fail to deserialize, lack a path, or name a path that was not
                    // requested are silently skipped.
                    alarm.IsInited = true;
                    _alarmIdMaps.TryAdd(alarm.UniqueIdentifier, alarm);
                    AlarmProxy mapAlarm = AlarmMaps[alarm.ObjectPath];
                    mapAlarm.Alarm = alarm;
                    alarm.ParentGroup = mapAlarm.ParentGroup;
                    mapAlarm.ParentGroup.ChildAlarms.Add(alarm);
                }
            }
        }

        /// <summary>
        /// 不采用新建变量查询方式，因为变量本身已经存在 
        /// </summary>
        /// <param name="variableList"></param>
        private void InitAlarmObject(TransferItem[] obj, List<string> variableList)
        {
            // Analog alarms are linked before digital ones; each type is looked up separately in
            // the same reply.
            if (obj == null || obj.Length == 0)
            {
                return;
            }
            FindAlarmType<AnalogAlarm>(obj, "AnalogAlarm", variableList);
            FindAlarmType<DigitalAlarm>(obj, "DigitalAlarm", variableList);
        }

       

        /// <summary>
        /// Created lazily so the command object exists even if Start returned early.
        /// </summary>
        public AlarmCommand AlarmCommand
        {
            get
            {
                return _alarmCommand ?? (_alarmCommand = new AlarmCommand(this));
            }
        }

        /// <summary>
        /// The setter replaces only the root reference; the maps still point at groups from the
        /// last tree walk.
        /// </summary>
        public AlarmGroup RootGroup
        {
            get
            {
                return _parentGroup;
            }
            set
            {
                _parentGroup = value;
            }
        }

        public int GetAckedAlarmCount()
        {
            return this.AckedAlarmCount;
        }

        /// <summary>
        /// Both counts come from the last poll, so 3 acknowledged and 5 unacknowledged gives 8.
        /// </summary>
        public int GetAllAlarmCount()
        {
            return this.AckedAlarmCount + this.AlarmCount;
        }

        public int GetAlarmCount()
        {
            return this.AlarmCount;
        }

        #region 订阅实现
        /// <summary>
        /// 重新订阅
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool ReAlarmSubscribe(int id)
        {
            // Reissues the server subscription held in _firstSubscribeId for "Alarms" with the
            // flag set to true.
            var result = SubPubScribeService.GetInstance().ReSubscribe(this._firstSubscribeId, new List<string> { "Alarms" }, true);
            return result;
        }

        uint GetSubscribeId()
        {
            try
            {
                // The stopwatch logger times the subscribe call and logs the returned id. Any
                // exception is logged and yields 0.
                using (var sl = new StopwatchLogger("报警订阅", "Subscribe", "报警订阅开始"))
                {
                    _firstSubscribeId = SubPubScribeService.GetInstance().Subscrible(new List<string> { "Alarms" }, false);
                    sl.Log( string.Format ( "报警订阅id: {0}",_firstSubscribeId),"报警订阅");
                    return _firstSubscribeId;
                }
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
                return 0;
            }
        }

        void RemoveAlarmSubscribe(uint id)
        {
            try
            {
                // Failures are logged and swallowed, so Stop always goes on to cancel the worker
                // and clear the maps.
                SubPubScribeService.GetInstance().RemoveSubScirble(_firstSubscribeId);
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
            }
        }
        #endregion




        #region ISynchronousAlarmValue Members
        /// <summary>
        /// All callers share one server subscription. The first call creates it and passes its id
        /// to the process task. Later calls increment the counter and the task's SusbscribleCount,
        /// so if the server returns 40, following calls return 41, 42 and so on. If subscribing
        /// fails and returns 0, the next call tries again.
        /// </summary>
        public int AddSubscribe()
        {
            //use the same subscribe
            if (this._subscribleId == 0)
            {
                _subscribleId = GetSubscribeId();
                _alarmProcessTask.SubscribleId = _subscribleId;
                return (int)_subscribleId;
            }
            else
            {
                _subscribleId++;
                if (this._alarmProcessTask != null)
                {
                    _alarmProcessTask.SusbscribleCount=this._alarmProcessTask.SusbscribleCount+1;
                }
                return (int)_subscribleId;
            }

        }

        public void RemoveSubscribe(int id)
        {
            // Ids below 1 are never issued by AddSubscribe, so they are ignored. This also keeps
            // the uint cast below from wrapping.
            if (id < 1)
            { 
                return;
            }
            UInt32 realid = (UInt32)id;
            // Drops the data buffered for this subscriber, then decrements the shared subscriber
            // count.
            _alarmProcessTask.RemoveItem(realid);

            if (this._alarmProcessTask != null)
            {
                _alarmProcessTask.SusbscribleCount = this._alarmProcessTask.SusbscribleCount - 1;
            }
        }

        /// <summary>
        /// 根据组 Id获取组所在的全路径名称
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetAlarmGroupPath(int id)
        {
            // Linear scan that returns the first group whose UniqueIdentifier matches. Ids are
            // only set after GetGroupPathsIds has run. Returns null when nothing matches or after
            // Stop.
            if (_alarmGroupMaps == null)
            {
                return null;
            }
            foreach (KeyValuePair<string, AlarmGroup> kvp in _alarmGroupMaps)
            {
                if (kvp.Value.UniqueIdentifier == id)
                {
                    return kvp.Value.AbsolutePath;
                }
            }
            return null;
        }
        public int GetAlarmGroupId(string path)
        {
            // Reverse of GetAlarmGroupPath, scanning by AbsolutePath and returning -1 when not
            // found or after Stop.
            if (_alarmGroupMaps == null)
            {
                return -1;
            }
            foreach (KeyValuePair<string, AlarmGroup> kvp in _alarmGroupMaps)
            {
                if (kvp.Value.AbsolutePath == path)
                {
                    return kvp.Value.UniqueIdentifier;
                }
            }
            return -1;
        }

        public AlarmGroup FindAlarmGroup(string path)
        {
            AlarmGroup alarmGroup = null;
            // Direct key lookup; the path must match the AbsolutePath used as the key exactly.
            if (this._alarmGroupMaps != null)
            {
                this._alarmGroupMaps.TryGetValue(path, out alarmGroup);
            }
            return alarmGroup;
        }

        public IObject FindAlarmBase(int alarmId)
        {
            // Finds only alarms linked by FindAlarmType, keyed by UniqueIdentifier.
            AlarmBase alarmBase = null;
            if (this._alarmIdMaps != null)
            {
                this._alarmIdMaps.TryGetValue(alarmId, out alarmBase);
            }
            return alarmBase;
        }
        public AlarmBase FindAlarmItem(string path)
        {
            // Paths that do not start with "alarm", in any letter case, are rejected before the
            // lookup. A proxy whose alarm was never linked also yields null.
            if (string.IsNullOrEmpty(path) || !path.ToLower().StartsWith("alarm"))
            {
                return null;
            }
            AlarmProxy proxy = null;
            if (_alarmMaps != null && _alarmMaps.ContainsKey(path))
            {
                _alarmMaps.TryGetValue(path, out proxy);
            }
            return proxy == null ? null : proxy.Alarm;
        }
        /// <summary>
        /// 旧版本
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool ResponseAlarm(string name, int type)
        {
            try
            {
                // Sent as command "AlarmReponse" with name and type only; the overload below sends
                // "ResponseAlarm" and includes the trigger time.
                var result = _projectService.RPCInvoke(CommandName.AlarmCmd.ToString(), "AlarmReponse", new object[] { name, type });
                return result == null ? false : (bool)result;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
                return false;
            }
        }

        public bool ResponseAlarm(string name, int type, DateTime triggerTime)
        {
            try
            {
                var result = _projectService.RPCInvoke(CommandName.AlarmCmd.ToString(), "ResponseAlarm", new object[] { name, type, triggerTime });
                return result == null ? false : (bool)result;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
                return false;
            }
        }
 
        /// <summary>
        ///  检测名称和类型报警是否已被确认过
        /// </summary>
        /// <param name="name"></param>
        /// <param name="type"></param>
        /// <param name="triggerTime"></param>
        /// <returns></returns>
        public bool CheckAckState(string name, int type, DateTime triggerTime)
        {
            try
            {
                // Asks the server whether the alarm with this name, type and trigger time has been
                // acknowledged. A null reply or any failure returns false.
                var result = _projectService.RPCInvoke(CommandName.AlarmCmd.ToString(), "CheckAckState", new object[] { name, type, triggerTime });
                return result == null ? false : (bool)result;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
                return false;
            }
        }
        /// <summary>
        /// 获取报警树
        /// </summary>
        /// <returns></returns>
        public PropertyTree GetAlarmTree()
        {
            try
            {
                // Returns the tree cached by Start, which is null before Start or when the tree
                // fetch failed.
                return this._alarmTree;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
                return null;
            }
        }

        public bool SaveAlarmConfig()
        {
            try
            {
                // Sent with no arguments. A null reply, a non-bool reply or an exception all
                // return false.
                var result = _projectService.RPCInvoke(CommandName.AlarmCmd.ToString(), "SaveAlarmConfig", null);
                return result == null ? false : (bool)result;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
                return false;
            }
        }

        public bool SaveAlarmWindowConfig()
        {
            try
            {
                // Same pattern as SaveAlarmConfig, but sent through the alarm-handle command.
                var result = _projectService.RPCInvoke(CommandName.AlarmHandleCmd.ToString(), "SaveWindowAlarmConfig", null);
                return result == null ? false : (bool)result;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
                return false;
            }
        }

        #region 数据变化
        public List<AlarmDataTable> GetSubscribeAalrmsToDataTable(int id)
        {
            try
            {
                // Returns the tables the process task has buffered for this subscription id, or
                // null if Start never created the task.
                if (_alarmProcessTask == null)
                {
                    return null;
                }
                return this._alarmProcessTask.FindItems((uint)id);
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
                return null;
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Written by the polling thread and read by callers on other threads; the lock keeps reads
        /// and writes of the field ordered.
        /// </summary>
        public int AckedAlarmCount
        {
            get
            {
                lock (LockAck)
                {
                    return this._ackedAlarmCount;
                }
            }
            set
            {
                lock (LockAck)
                {
                    this._ackedAlarmCount = value;
                }
            }
        }

        public int AlarmCount
        {
            get
            {
                lock (LockAlarm)
                {
                    return this._alarmCount;
                }
            }
            set
            {
                lock (LockAlarm)
                {
                    this._alarmCount = value;
                }
            }
        }
        
        public void UpdateAlarmCount()
        {
            // The empty-string argument asks for overall totals. The reply is expected as two
            // strings, acknowledged then unacknowledged, so ["2","7"] sets AckedAlarmCount 2 and
            // AlarmCount 7. Replies of any other length leave the counts unchanged.
            var result = _projectService.RPCInvoke(CommandName.AlarmCmd.ToString(), "GetAlarmItemCount", new object[]{""});
            if (result == null)
            {
                return;
            }
            var obj= result as string[];
            if (obj.Length == 2)
            {
                AckedAlarmCount = Convert.ToInt32(obj[0]);
                AlarmCount = Convert.ToInt32(obj[1]);
            }
            Thread.Sleep(100);
            
            // The same query is then made once per group path. A null reply ends the pass early,
            // and the remaining groups keep their old counts until the next pass. With 10 groups,
            // one pass makes 11 RPCs and sleeps about 600 ms before the worker's 800 ms pause.
            foreach (var group in _alarmGroupMaps)
            {
                result = _projectService.RPCInvoke(CommandName.AlarmCmd.ToString(), "GetAlarmItemCount", new object[] { group.Key });
                if (result == null)
                {
                    return;
                }
                obj = result as string[];
                if (obj.Length == 2)
                {
                    group.Value.AckedAlarmCount = Convert.ToInt32(obj[0]);
                    group.Value.AlarmCount = Convert.ToInt32(obj[1]);
                }
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// True when the unacknowledged count from the last poll is above zero.
        /// </summary>
        public bool GetIsAlarm()
        {
            bool value = false;
            try
            {
                
                lock (LockAlarm)
                {
                    return this._alarmCount > 0 ? true : false;
                }
            }
            catch (Exception)
            {
                value = false;
            }
            return value;
        }

        public OperateResult<int> GetHistoryAlarmCount(AlarmQuery alarmQuery)
        {
            var operateResult = new OperateResult<int>();
            try
            {
                // The query is sent as JSON and the reply is parsed as JSON into the result. A
                // null reply sets the message "Unknow Exception", and an exception puts its
                // message into the result instead of throwing.
                var jsonStr = JsonHelper.JsonSerialize(alarmQuery, false);

                var result = _projectService.RPCInvoke(CommandName.AlarmCmd.ToString(), "GetHistoryAlarmCount", new object[] { jsonStr });
                if (result != null)
                {
                    operateResult = JsonHelper.JsonDeserialize<OperateResult<int>>(result as string);
                }
                else
                {
                    operateResult.Message = "Unknow Exception";
                }
                
            }
            catch (Exception ex)
            {
                operateResult.Message = ex.Message ;
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
            }
            return operateResult;
        }

        public OperateResult<int> GetRealtimeAlarmCount(AlarmQuery alarmQuery)
        {
            var operateResult = new OperateResult<int>();
            try
            {
                // Same flow as GetHistoryAlarmCount, but using the server's real-time count
                // command.
                var jsonStr = JsonHelper.JsonSerialize(alarmQuery, false);

                var result = _projectService.RPCInvoke(CommandName.AlarmCmd.ToString(), "GetRealtimeAlarmCount", new object[] { jsonStr });
                if (result != null)
                {
                    operateResult = JsonHelper.JsonDeserialize<OperateResult<int>>(result as string);
                }
                else
                {
                    operateResult.Message = "Unknow Exception";
                }
            }
            catch (Exception ex)
            {
                operateResult.Message = ex.Message;
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
            }
            return operateResult;
        }

        public DataTable GetHistoryAlarmItemDataTable(DateTime startTime, DateTime endTime)
        {
            // There is no try/catch here, so RPC exceptions reach the caller. A reply that is not
            // a DataTableContainer returns null.
            var result = _projectService.RPCInvoke(CommandName.AlarmCmd.ToString(), "GetHistoryAlarmItemDataTable", new object[] { startTime ,endTime});  
            if(result == null || ! (result is DataTableContainer))
            {
                return null;
            }
            return (result as DataTableContainer).DataTable;
        }
    }

    /// <summary>
    /// Filter criteria, all plain strings, serialized to JSON by the history and real-time count
    /// queries.
    /// </summary>
    public class AlarmQuery
    {
        public string DateFrom { get; set; }
        public string DateTo { get; set; }
        public string AlarmGroup { get; set; }
        public string AlarmType { get; set; }
        public string AlarmLevel { get; set; }
        public string RecordType { get; set; }
    }
}
