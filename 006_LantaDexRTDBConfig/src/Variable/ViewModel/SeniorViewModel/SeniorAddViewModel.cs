using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Delta.Windows.ControlCommon;
using DIAView.Common.Interface;
using DIAView.Common.Project;
using DIAView.IO.FrameRun;
using LantaDex.RTDB.Config.Alarm.ViewModel;
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.HistoryVariable.ViewModel;
using LantaDex.RTDB.Config.Operation.ViewModel;
using LantaDex.RTDB.Config.Resources;
using LantaDex.RTDB.Config.Variable.View;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Alarm;
using SCADA.RTDB.Model.HistoryVariable;
using SCADA.RTDB.Model.Operation;

namespace LantaDex.RTDB.Config.Variable.ViewModel.SeniorViewModel
{
    /// <summary>
    /// The senior add dialog (SeniorAddView): one variable of a group together with its I/O links,
    /// alarms, history record and operation variable, added (or, for a variable of the group,
    /// modified) in one go and saved through the applets.
    /// </summary>
    public class SeniorAddViewModel : NotificationObject
    {
        private readonly SeniorModifyCache _cache;
        private bool _isRelationIO;
        private bool _isRelationAlarm;
        private bool _isRelationHistoryRecord;
        private bool _isRelationOperateVariable;
        private bool _isBatchAdd;
        private int _continuousNumber = 1;

        #region 构造

        /// <summary>
        /// Adds a new variable to the group, starting from the settings of the last senior add.
        /// </summary>
        public SeniorAddViewModel(VariableGroupViewModel variableGroupViewModel)
        {
            VariableGroupViewModel = variableGroupViewModel;
            VariableViewModel = new VariableViewModel { VariableGroupViewModel = variableGroupViewModel };
            VariableViewModel.Variable.Name = variableGroupViewModel.GenerateChildVariableDefaultUniqueName();
            VariableViewModel.Variable = VariableViewModel.Variable;
            HistoryVariableViewModel = new HistoryVariableViewModel();
            var parameters = SeniorAddRetentionParameters.GetSeniorAddRetentionParameters();
            if (parameters.RetentionParameters)
            {
                parameters.LoadVariableViewModel(VariableViewModel);
                parameters.LoadHistoryVariableViewModel(HistoryVariableViewModel);
            }
            Init(new List<AlarmViewModel>(), null);
        }

        /// <summary>
        /// Modifies a variable of its group with its alarms, history record and operation variable.
        /// Its alarms leave their groups until the dialog is confirmed (they come back on Cancel).
        /// </summary>
        public SeniorAddViewModel(VariableViewModel variableViewModel)
        {
            IsModify = true;
            VariableGroupViewModel = variableViewModel.VariableGroupViewModel;
            var path = variableViewModel.VariablePath;
            _cache = new SeniorModifyCache { VariableViewModel = variableViewModel };
            VariableViewModel = _cache.GetVariableViewModel();
            var historyRoot = HistoryRoot();
            _cache.HistoryVariableViewModel = historyRoot == null ? null : HistoryVariableGroupViewModel.GetInstance(historyRoot).Children.FirstOrDefault(h => h.VariablePath == path);
            HistoryVariableViewModel = _cache.GetHistoryViewModel() ?? new HistoryVariableViewModel();
            _isRelationHistoryRecord = _cache.HistoryVariableViewModel != null;
            var operationRoot = ProjectManager.CreateInstance().CurrentProject.ServerApplets["Operation"] as OperationApplet;
            if (operationRoot != null)
            {
                foreach (var group in All(operationRoot.RootGroup, g => g.ChildOperationGroups))
                {
                    var operation = group.ChildOperationVariables.FirstOrDefault(v => v.VariablePath == path);
                    OperationVariableViewModel operationViewModel;
                    if (operation != null && OperationVariableGroupViewModel.GetInstance(group).OperationVariableViewModels.TryGetValue(operation.Name, out operationViewModel))
                    {
                        _cache.OperationVariableViewModel = operationViewModel;
                        OperationVariableGroupViewModel = operationViewModel.OperationVariableGroupViewModel;
                        break;
                    }
                }
            }
            _isRelationOperateVariable = _cache.OperationVariableViewModel != null;
            var alarms = new List<AlarmViewModel>();
            var alarmRoot = ProjectConfigManager.GetInstance("Alarm") as AlarmGroup;
            if (alarmRoot != null)
            {
                foreach (var group in All(alarmRoot, g => g.ChildGroups))
                {
                    alarms.AddRange(AlarmGroupViewModel.GetInstance(group).Children.Where(a => a.VariablePath == path));
                }
            }
            _cache.SaveAlarmCache(alarms);
            _isRelationAlarm = alarms.Count > 0;
            Init(_cache.GetCloneAlarmList(), path);
        }

        private void Init(List<AlarmViewModel> alarms, string variablePath)
        {
            var historyRoot = HistoryRoot();
            HistoryVariableGroupViewModel = historyRoot == null ? null : HistoryVariableGroupViewModel.GetInstance(historyRoot);
            var operationApplet = ProjectManager.CreateInstance().CurrentProject.ServerApplets["Operation"] as OperationApplet;
            OperationGroup = operationApplet == null ? new OperationGroup("Operation") : operationApplet.RootGroup;
            if (OperationVariableGroupViewModel == null)
            {
                OperationVariableGroupViewModel = OperationVariableGroupViewModel.GetInstance(OperationGroup);
            }
            OperateVariableGroupChildren = Node(OperationGroup, null, g => g.Name, g => g.ChildOperationGroups);
            RootOperateVariableGroupCollection = new ObservableCollection<SeniorAddNode> { OperateVariableGroupChildren };
            AlarmGroup = ProjectConfigManager.GetInstance("Alarm") as AlarmGroup ?? new AlarmGroup("Alarm");
            AlarmRootNode = Node(AlarmGroup, null, g => g.Name, g => g.ChildGroups);
            RootAlarmCollection = new ObservableCollection<SeniorAddNode> { AlarmRootNode };
            foreach (var alarm in alarms)
            {
                AddAlarmRelation(new AlarmInfoViewModel(NextName(Resource.Alarm, AlarmInfoViewModels.Keys), alarm, alarm.AlarmGroupViewModel) { AlarmVariableName = alarm.Name });
            }
            if (AlarmInfoViewModels.Count == 0)
            {
                AddAlarmRelation();
            }
            CurrentAlarmInfoViewModel = AlarmInfoViewModels.Values.First();
            AddIoRelation();
            CurrentIoInfo = IoInfoViewModels.Values.First();
        }

        #endregion

        #region 属性

        /// <summary>
        /// True when an existing variable is modified.
        /// </summary>
        public bool IsModify { get; }

        /// <summary>
        /// The group the variable is added to.
        /// </summary>
        public VariableGroupViewModel VariableGroupViewModel { get; }

        /// <summary>
        /// The variable edited (for a modify, a copy written back by SeniorModify).
        /// </summary>
        public VariableViewModel VariableViewModel { get; }

        /// <summary>
        /// The history record's settings.
        /// </summary>
        public HistoryVariableViewModel HistoryVariableViewModel { get; }

        /// <summary>
        /// The history variables' root group, which the record is added to.
        /// </summary>
        public HistoryVariableGroupViewModel HistoryVariableGroupViewModel { get; private set; }

        /// <summary>
        /// The group the operation variable is added to (the root until another is picked).
        /// </summary>
        public OperationVariableGroupViewModel OperationVariableGroupViewModel { get; private set; }

        /// <summary>
        /// The designer's I/O devices (null when none is registered).
        /// </summary>
        public IIoDevCommand IoDevCommand
        {
            get { return CommonInstance.IoDevCommand; }
        }

        public bool IsRelationIO
        {
            get { return _isRelationIO; }
            set { _isRelationIO = value; RaisePropertyChanged("IsRelationIO"); }
        }

        public bool IsRelationAlarm
        {
            get { return _isRelationAlarm; }
            set { _isRelationAlarm = value; RaisePropertyChanged("IsRelationAlarm"); }
        }

        public bool IsRelationHistoryRecord
        {
            get { return _isRelationHistoryRecord; }
            set { _isRelationHistoryRecord = value; RaisePropertyChanged("IsRelationHistoryRecord"); }
        }

        public bool IsRelationOperateVariable
        {
            get { return _isRelationOperateVariable; }
            set { _isRelationOperateVariable = value; RaisePropertyChanged("IsRelationOperateVariable"); }
        }

        /// <summary>
        /// Adds ContinuousNumber variables (the one edited and copies numbered after it).
        /// </summary>
        public bool IsBatchAdd
        {
            get { return _isBatchAdd; }
            set { _isBatchAdd = value; RaisePropertyChanged("IsBatchAdd"); }
        }

        public int ContinuousNumber
        {
            get { return _continuousNumber; }
            set { _continuousNumber = value; RaisePropertyChanged("ContinuousNumber"); }
        }

        /// <summary>
        /// The alarms' root group.
        /// </summary>
        public AlarmGroup AlarmGroup { get; private set; }

        /// <summary>
        /// The operation variables' root group.
        /// </summary>
        public OperationGroup OperationGroup { get; private set; }

        public SeniorAddNode AlarmRootNode { get; private set; }

        public ObservableCollection<SeniorAddNode> RootAlarmCollection { get; private set; }

        public SeniorAddNode OperateVariableGroupChildren { get; private set; }

        public ObservableCollection<SeniorAddNode> RootOperateVariableGroupCollection { get; private set; }

        public SeniorAddNode SelectedAlarmGroupNode { get; private set; }

        public SeniorAddNode SelectedOperationGroupNode { get; private set; }

        /// <summary>
        /// The alarm relations by name.
        /// </summary>
        public Dictionary<string, AlarmInfoViewModel> AlarmInfoViewModels { get; } = new Dictionary<string, AlarmInfoViewModel>();

        public IEnumerable<AlarmInfoViewModel> AlarmInfoChildren
        {
            get { return AlarmInfoViewModels.Values; }
        }

        /// <summary>
        /// The names of the alarm relations.
        /// </summary>
        public ObservableCollection<string> AlarmRelationChildren { get; } = new ObservableCollection<string>();

        /// <summary>
        /// The alarm relation shown.
        /// </summary>
        public AlarmInfoViewModel CurrentAlarmInfoViewModel { get; set; }

        /// <summary>
        /// The I/O relations by name.
        /// </summary>
        public Dictionary<string, ReceptionIOInfo> IoInfoViewModels { get; } = new Dictionary<string, ReceptionIOInfo>();

        public ObservableCollection<string> IoRelationChildren { get; } = new ObservableCollection<string>();

        /// <summary>
        /// The I/O relation shown.
        /// </summary>
        public ReceptionIOInfo CurrentIoInfo { get; set; }

        /// <summary>
        /// Raised with true before a batch add fills the group from another thread, and with false after.
        /// </summary>
        public event Action<bool> OnCloseItemsSourceHandler;

        #endregion

        #region 群组

        /// <summary>
        /// The alarm of the relation shown goes to the group of that node.
        /// </summary>
        public void RefreshAlarmGroupSelecetd(SeniorAddNode node)
        {
            if (node == null) return;
            SelectedAlarmGroupNode = node;
            CurrentAlarmInfoViewModel.AlarmGroupViewModel = AlarmGroupViewModel.GetInstance(FindGroup(AlarmGroup, node, (g, name) => g.ChildGroups[name]));
        }

        /// <summary>
        /// The operation variable goes to the group of that node.
        /// </summary>
        public void RefreshOperationVariableGroupSelecetd(SeniorAddNode node)
        {
            if (node == null) return;
            SelectedOperationGroupNode = node;
            OperationVariableGroupViewModel = OperationVariableGroupViewModel.GetInstance(FindGroup(OperationGroup, node, (g, name) => g.ChildOperationGroups[name]));
        }

        private static T FindGroup<T>(T root, SeniorAddNode node, Func<T, string, T> child)
        {
            var names = new AddGroupsViewModel().FindGroupPath(node).Split('.');
            var group = root;
            for (var i = 1; i < names.Length && group != null; i++)
            {
                group = child(group, names[i]);
            }
            return group;
        }

        private static SeniorAddNode Node<T>(T group, SeniorAddNode parent, Func<T, string> name, Func<T, IEnumerable<T>> children)
        {
            var node = new SeniorAddNode { NodeName = name(group), ParentNode = parent };
            foreach (var child in children(group))
            {
                node.Children.Add(Node(child, node, name, children));
            }
            return node;
        }

        private static IEnumerable<T> All<T>(T group, Func<T, IEnumerable<T>> children)
        {
            return new[] { group }.Concat(children(group).SelectMany(child => All(child, children)));
        }

        private static VariableRecordGroup HistoryRoot()
        {
            var applet = ProjectManager.CreateInstance().CurrentProject.ServerApplets["HistoryVariable"] as HistoryVariableApplet;
            return applet == null ? null : applet.RootGroup;
        }

        private static string NextName(string baseName, IEnumerable<string> used)
        {
            var index = 1;
            while (used.Contains(baseName + index)) index++;
            return baseName + index;
        }

        #endregion

        #region 报警关联

        /// <summary>
        /// Adds an alarm relation going to the group of the one shown.
        /// </summary>
        public void AddAlarmRelation()
        {
            var group = CurrentAlarmInfoViewModel == null ? null : CurrentAlarmInfoViewModel.AlarmGroupViewModel;
            AddAlarmRelation(new AlarmInfoViewModel(NextName(Resource.Alarm, AlarmInfoViewModels.Keys), new AlarmViewModel(), group));
        }

        private void AddAlarmRelation(AlarmInfoViewModel info)
        {
            AlarmInfoViewModels.Add(info.Name, info);
            AlarmRelationChildren.Add(info.Name);
        }

        /// <summary>
        /// Removes the last relation added other than the one shown (the dialog keeps showing it).
        /// </summary>
        public void DeleteAlarmRelation()
        {
            var name = AlarmRelationChildren.LastOrDefault(n => n != CurrentAlarmInfoViewModel.Name);
            if (name == null) return;
            AlarmInfoViewModels.Remove(name);
            AlarmRelationChildren.Remove(name);
        }

        /// <summary>
        /// Adds the alarms of every relation, watching each of those variables.
        /// </summary>
        public void BatchAddAlarmVariables(List<string> variablePaths)
        {
            foreach (var path in variablePaths)
            {
                foreach (var info in AlarmInfoChildren)
                {
                    info.AddAlarm(path, VariableViewModel.VariableType);
                }
            }
        }

        #endregion

        #region IO关联

        /// <summary>
        /// Adds an I/O relation on the device of the one shown.
        /// </summary>
        public void AddIoRelation()
        {
            var info = new ReceptionIOInfo(NextName("IO", IoInfoViewModels.Keys))
            {
                DeviceName = CurrentIoInfo == null ? null : CurrentIoInfo.DeviceName,
                MaxCollectionValue = 1000,
                DisplayTime = 1000
            };
            IoInfoViewModels.Add(info.Name, info);
            IoRelationChildren.Add(info.Name);
        }

        /// <summary>
        /// Removes the last relation added other than the one shown.
        /// </summary>
        public void RemoveIoRelation()
        {
            var name = IoRelationChildren.LastOrDefault(n => n != CurrentIoInfo.Name);
            if (name == null) return;
            IoInfoViewModels.Remove(name);
            IoRelationChildren.Remove(name);
        }

        /// <summary>
        /// Asks the address of the relation shown.
        /// </summary>
        public void ModifyAddress()
        {
            var input = new AddGroupsViewModel { Name = CurrentIoInfo.Address };
            new AddOrChangeGroupName(input, false) { Owner = Application.Current.MainWindow }.ShowDialog();
            CurrentIoInfo.Address = input.Name;
        }

        /// <summary>
        /// Adds a device to the project's I/O and links the relation shown to it.
        /// </summary>
        public void CreateDevice()
        {
            var applet = ReceptionIOInfo.IoApplet();
            var project = ProjectManager.CreateInstance().CurrentProject;
            if (applet == null && project != null)
            {
                // A project made before it had I/O gets the applet now.
                applet = project.AddApplet("IO", "", false, false, false) as IOServerApplet;
                project.SaveProjectConfiguration();
            }
            if (applet == null) return;
            var name = NextName("Device", applet.IODevicesRoot.Devices.Select(d => d.Name));
            applet.IODevicesRoot.Devices.Add(new IODevice { Name = name });
            applet.OnSave();
            CurrentIoInfo.RefreshDevices();
            CurrentIoInfo.DeviceName = name;
        }

        /// <summary>
        /// Renames the device of the relation shown (the one setting the project's I/O keeps for it).
        /// </summary>
        public void SetDevice()
        {
            var applet = ReceptionIOInfo.IoApplet();
            var device = applet == null ? null : applet.IODevicesRoot.Devices.FirstOrDefault(d => d.Name == CurrentIoInfo.DeviceName);
            if (device == null) return;
            var input = new AddGroupsViewModel { Name = device.Name };
            new AddOrChangeGroupName(input, false) { Owner = Application.Current.MainWindow }.ShowDialog();
            if (string.IsNullOrWhiteSpace(input.Name) || applet.IODevicesRoot.Devices.Any(d => d.Name == input.Name)) return;
            foreach (var info in IoInfoViewModels.Values.Where(i => i.DeviceName == device.Name))
            {
                info.DeviceName = input.Name;
            }
            device.Name = input.Name;
            applet.OnSave();
            CurrentIoInfo.RefreshDevices();
            CurrentIoInfo.DeviceName = input.Name;
        }

        /// <summary>
        /// Links the variable to the address of every relation that names a device.
        /// </summary>
        public void AddIoAddress(string variablePath)
        {
            foreach (var info in IoInfoViewModels.Values)
            {
                info.AddTo(variablePath);
            }
        }

        public void BatchAddIoAddresses(List<string> variablePaths)
        {
            variablePaths.ForEach(AddIoAddress);
        }

        #endregion

        #region 历史记录,操作量

        /// <summary>
        /// Adds to the history variables a record of the variable with the dialog's settings.
        /// </summary>
        public void AddHistoryVariableViewModel(string variablePath)
        {
            if (HistoryVariableGroupViewModel == null) return;
            var record = HistoryVariableGroupViewModel.AddVariableRecordItem(variablePath.Substring(variablePath.LastIndexOf('.') + 1));
            record.VariablePath = variablePath;
            record.DisplayRecordItem = HistoryVariableViewModel.DisplayRecordItem;
            record.IntervalTime = HistoryVariableViewModel.IntervalTime;
            record.DeadBand = HistoryVariableViewModel.DeadBand;
            record.Description = HistoryVariableViewModel.Description;
        }

        public void BatchAddHistoryVariables(List<string> variablePaths)
        {
            variablePaths.ForEach(AddHistoryVariableViewModel);
        }

        /// <summary>
        /// Adds to the chosen group an operation variable of the variable.
        /// </summary>
        public void AddOperateVariable(string variablePath)
        {
            var operation = OperationVariableGroupViewModel.AddOperationVariable(variablePath.Substring(variablePath.LastIndexOf('.') + 1));
            operation.VariablePath = variablePath;
        }

        public void BatchAddOperationVariables(List<string> variablePaths)
        {
            variablePaths.ForEach(AddOperateVariable);
        }

        #endregion

        #region 批量添加,保存,取消

        /// <summary>
        /// Adds to the group count copies of the variable, numbered on from its name (Tag5 gives
        /// Tag6, Tag7... skipping names in use); returns their paths.
        /// </summary>
        public List<string> BatchAddVariablesList(VariableViewModel variableViewModel, VariableGroupViewModel variableGroupViewModel, int count)
        {
            var baseName = variableViewModel.Name.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
            long number;
            long.TryParse(variableViewModel.Name.Substring(baseName.Length), out number);
            var paths = new List<string>();
            while (paths.Count < count)
            {
                var name = baseName + ++number;
                if (variableGroupViewModel.IsContainsName(name)) continue;
                var variable = variableViewModel.Clone();
                variable.Name = name;
                var row = new VariableViewModel(variable, variableGroupViewModel);
                variableGroupViewModel.Children.Add(row);
                variableGroupViewModel.VariableViewModels[name] = row;
                paths.Add(row.VariablePath);
            }
            variableGroupViewModel.IsChanged = true;
            return paths;
        }

        public void FireOnCloseItemsSourceHandler(bool isClose)
        {
            var handler = OnCloseItemsSourceHandler;
            if (handler != null) handler(isClose);
        }

        /// <summary>
        /// Writes the variable's group, the history variables, the operation and alarm groups and
        /// the I/O devices to the project, and keeps the settings for the next senior add.
        /// </summary>
        public void Save()
        {
            VariableGroupViewModel.Save(true);
            if (HistoryVariableGroupViewModel != null) HistoryVariableGroupViewModel.Save();
            OperationVariableGroupViewModel.Save();
            foreach (var info in AlarmInfoChildren.Where(i => i.AlarmGroupViewModel != null))
            {
                info.AlarmGroupViewModel.Save();
            }
            var applet = ReceptionIOInfo.IoApplet();
            if (IsRelationIO && applet != null)
            {
                applet.OnSave();
            }
            if (IsRelationIO && IoDevCommand != null)
            {
                IoDevCommand.SaveAll();
            }
            if (!IsModify)
            {
                var parameters = SeniorAddRetentionParameters.GetSeniorAddRetentionParameters();
                parameters.SaveVariableViewModel(VariableViewModel);
                parameters.SaveHistoryVariableViewModel(HistoryVariableViewModel);
                parameters.RetentionParameters = true;
            }
        }

        /// <summary>
        /// Writes the modified variable back and its links as the dialog leaves them, then saves.
        /// </summary>
        public void SeniorModify()
        {
            var path = _cache.VariableViewModel.VariablePath;
            _cache.SaveVariableViewModel(VariableViewModel);
            VariableGroupViewModel.IsChanged = true;
            var history = _cache.HistoryVariableViewModel;
            if (IsRelationHistoryRecord && history != null)
            {
                _cache.SaveHistoryVariableViewModel(HistoryVariableViewModel);
                HistoryVariableGroupViewModel.IsChanged = true;
            }
            else if (IsRelationHistoryRecord)
            {
                AddHistoryVariableViewModel(path);
            }
            else if (history != null)
            {
                HistoryVariableGroupViewModel.DeleteVariableRecordItem(new List<HistoryVariableViewModel> { history });
            }
            var operation = _cache.OperationVariableViewModel;
            if (IsRelationOperateVariable && operation == null)
            {
                AddOperateVariable(path);
            }
            else if (!IsRelationOperateVariable && operation != null)
            {
                operation.OperationVariableGroupViewModel.DeleteOperationVariable(new List<OperationVariableViewModel> { operation });
            }
            if (IsRelationAlarm)
            {
                foreach (var info in AlarmInfoChildren)
                {
                    info.AddAlarm(path, VariableViewModel.VariableType);
                }
            }
            _cache.AlarmViewModelsCache.Clear();
            if (IsRelationIO)
            {
                AddIoAddress(path);
            }
            Save();
        }

        /// <summary>
        /// Leaves without adding: a modified variable's alarms go back to their groups, and a name
        /// typed for a new variable is freed.
        /// </summary>
        public void Cancel()
        {
            if (IsModify)
            {
                _cache.CancelAlarmModify();
                _cache.AlarmViewModelsCache.Clear();
                return;
            }
            VariableViewModel row;
            if (VariableViewModel.Name != null && VariableGroupViewModel.VariableViewModels.TryGetValue(VariableViewModel.Name, out row)
                && row == VariableViewModel && !VariableGroupViewModel.Children.Contains(row))
            {
                VariableGroupViewModel.VariableViewModels.Remove(VariableViewModel.Name);
            }
        }

        #endregion
    }
}
