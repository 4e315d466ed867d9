using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using Delta.Windows.ControlCommon;
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.CrossReferenceModel.Model;
using DIAView.Common.Helpers;
using DIAView.Common.Project;
using LantaDex.RTDB.Config.Alarm.View;
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.Resources;
using LantaDex.RTDB.Config.Variable.ViewModel;
using SCADA.RTDB.Model.Alarm;
using SCADA.RTDB.Model.Variable;

namespace LantaDex.RTDB.Config.Alarm.ViewModel
{
    /// <summary>
    /// The alarms of one alarm group, as the alarm table edits them: one instance per group (GetInstance),
    /// saved into the group and the project's files by Save.
    /// </summary>
    public class AlarmGroupViewModel : NotificationObject
    {
        private readonly AlarmGroup _alarmGroup;
        private BufferedObservableCollection<AlarmViewModel> _children;
        private Dictionary<string, AlarmViewModel> _alarmViewModels;
        private bool _isChanged;

        public AlarmGroup AlarmGroup
        {
            get { return _alarmGroup; }
        }

        public BufferedObservableCollection<AlarmViewModel> Children
        {
            get { return _children ?? (_children = new BufferedObservableCollection<AlarmViewModel>()); }
        }

        /// <summary>
        /// The alarms by name (case ignored).
        /// </summary>
        public Dictionary<string, AlarmViewModel> AlarmViewModels
        {
            get { return _alarmViewModels ?? (_alarmViewModels = new Dictionary<string, AlarmViewModel>(StringComparer.InvariantCultureIgnoreCase)); }
        }

        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                _isChanged = value;
                IsEditing = value;
                RaisePropertyChanged("IsChanged");
            }
        }

        [DefaultValue(false)]
        public bool IsEditing { get; set; }

        #region 单实例

        private static readonly Dictionary<string, AlarmGroupViewModel> InstanceDictionary = new Dictionary<string, AlarmGroupViewModel>();
        private static readonly object SynLockObject = new object();

        private AlarmGroupViewModel(AlarmGroup alarmGroup)
        {
            _alarmGroup = alarmGroup;
            Init();
        }

        /// <summary>
        /// The view model of the group (a new one not kept when isNewInstance).
        /// </summary>
        public static AlarmGroupViewModel GetInstance(AlarmGroup alarmGroup, bool isNewInstance = false)
        {
            if (alarmGroup == null) return null;
            if (isNewInstance) return new AlarmGroupViewModel(alarmGroup);
            lock (SynLockObject)
            {
                AlarmGroupViewModel viewModel;
                if (InstanceDictionary.TryGetValue(alarmGroup.AbsolutePath, out viewModel))
                {
                    if (viewModel.AlarmGroup == alarmGroup)
                    {
                        return viewModel;
                    }
                    InstanceDictionary.Remove(alarmGroup.AbsolutePath);
                }
                viewModel = new AlarmGroupViewModel(alarmGroup);
                InstanceDictionary.Add(alarmGroup.AbsolutePath, viewModel);
                return viewModel;
            }
        }

        /// <summary>
        /// Lets go of the instance unless it has unsaved changes.
        /// </summary>
        public void Close()
        {
            AlarmGroupViewModel viewModel;
            if (InstanceDictionary.TryGetValue(AlarmGroup.AbsolutePath, out viewModel) && !viewModel.IsChanged)
            {
                InstanceDictionary.Remove(AlarmGroup.AbsolutePath);
            }
        }

        #endregion

        #region 操作列表

        public AlarmViewModel AddAlarm()
        {
            var model = CreateNewAlarm(Children.Count - 1);
            return Add(new AlarmViewModel(model, this), Children.Count);
        }

        /// <summary>
        /// Adds an alarm with that name (made unique).
        /// </summary>
        public AlarmViewModel AddAlarm(string name)
        {
            var model = CreateAlarm();
            model.Name = GenerateChildAlarmDefaultUniqueName(name);
            return Add(new AlarmViewModel(model, this), Children.Count);
        }

        /// <summary>
        /// Inserts a copy of the last selected alarm before it (a new alarm when none is selected).
        /// </summary>
        public AlarmViewModel InsertAlarm(IList selectedModels)
        {
            if (selectedModels.Count == 0 || !selectedModels.OfType<AlarmViewModel>().Any())
            {
                return AddAlarm();
            }
            var index = Children.IndexOf(selectedModels.OfType<AlarmViewModel>().Last());
            var model = CreateNewAlarm(index);
            return Add(new AlarmViewModel(model, this), index < 0 ? Children.Count : index);
        }

        private AlarmViewModel Add(AlarmViewModel viewModel, int index)
        {
            Children.Insert(index, viewModel);
            AlarmViewModels[viewModel.Name] = viewModel;
            Children.Flush();
            IsChanged = true;
            return viewModel;
        }

        private AlarmBase CreateNewAlarm(int index)
        {
            if (index < 0 || index >= Children.Count)
            {
                return CreateAlarm();
            }
            var source = Children[index];
            var model = source.Clone();
            model.Name = GenerateChildAlarmDefaultUniqueName(source.Name);
            return model;
        }

        private AlarmBase CreateAlarm()
        {
            return new AnalogAlarm { Name = GenerateChildAlarmDefaultUniqueName("") };
        }

        /// <summary>
        /// Deletes the alarms; the alarm now at the first deleted place is returned.
        /// </summary>
        public AlarmViewModel DeleteAlarm(IList selectedModels)
        {
            var index = -1;
            foreach (var viewModel in selectedModels.OfType<AlarmViewModel>().ToList())
            {
                index = Children.IndexOf(viewModel);
                if (index >= 0)
                {
                    AlarmViewModels.Remove(viewModel.Name);
                    Children.RemoveAt(index);
                }
            }
            Children.Flush();
            IsChanged = true;
            if (index >= Children.Count)
            {
                index = Children.Count - 1;
            }
            return index >= 0 ? Children[index] : null;
        }

        public void Save()
        {
            Save(true);
        }

        internal void Save(bool isPresist)
        {
            if (!IsChanged)
            {
                return;
            }
            _alarmGroup.ChildAlarms.Clear();
            foreach (var child in Children.ToList())
            {
                child.Save();
                _alarmGroup.ChildAlarms.Add(child.AlarmVariable);
            }
            if (isPresist)
            {
                _alarmGroup.AlarmAppletContext.AlarmApplet.OnSave();
            }
            IsChanged = false;
            UpdateVariableRefenceIndex();
        }

        /// <summary>
        /// Saves every open group and writes the alarms to the project's files.
        /// </summary>
        public void SaveAll()
        {
            foreach (var item in InstanceDictionary.Values.ToList())
            {
                item.Save(false);
            }
            _alarmGroup.AlarmAppletContext.AlarmApplet.OnSave();
        }

        private void Init()
        {
            Children.Clear();
            AlarmViewModels.Clear();
            foreach (var alarm in AlarmGroup.ChildAlarms)
            {
                var child = new AlarmViewModel(alarm, this);
                Children.Add(child);
                if (!AlarmViewModels.ContainsKey(child.Name))
                {
                    AlarmViewModels.Add(child.Name, child);
                }
            }
            Children.ClearBuffer();
            IsChanged = false;
        }

        #endregion

        #region 名称

        public bool IsContainsName(string name)
        {
            return !string.IsNullOrEmpty(name) && AlarmViewModels.ContainsKey(name);
        }

        /// <summary>
        /// A name can be given when it is a valid identifier no other alarm of the group has.
        /// </summary>
        public bool IsValidName(string name)
        {
            return NameValidationHelper.IsValidIdentifierName(name) && !IsContainsName(name);
        }

        /// <summary>
        /// The base name (the default alarm name when empty, its trailing number dropped) followed by the first
        /// number that makes it free in the group.
        /// </summary>
        public string GenerateChildAlarmDefaultUniqueName(string basename)
        {
            if (string.IsNullOrEmpty(basename))
            {
                basename = Resource.Alarm;
            }
            basename = ConverHelper.SpiltName(basename, "");
            var name = basename;
            var index = 1;
            while (AlarmViewModels.ContainsKey(name))
            {
                name = basename + index;
                index++;
            }
            return name;
        }

        /// <summary>
        /// True when no other alarm under the group (and its subgroups) watches that variable; otherwise says
        /// which one does and returns false.
        /// </summary>
        public bool CheckVairableIfConfig(AlarmGroup group, string variablePath, AlarmViewModel alarmViewModel)
        {
            if (string.IsNullOrEmpty(variablePath) || group == null)
            {
                return true;
            }
            var groupViewModel = GetInstance(group);
            var other = groupViewModel.Children.FirstOrDefault(a => a != alarmViewModel && string.Equals(a.VariablePath, variablePath, StringComparison.InvariantCultureIgnoreCase));
            if (other != null)
            {
                MessageBox.Show(Resource.AlarmVariableHadBeenConfig + ": " + group.AbsolutePath + "." + other.Name);
                return false;
            }
            return group.ChildGroups.All(child => CheckVairableIfConfig(child, variablePath, alarmViewModel));
        }

        private HashSet<string> GetConfiguredVariables()
        {
            var result = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
            var groups = new Stack<AlarmGroup>();
            groups.Push(AlarmGroup.AlarmAppletContext.AlarmApplet.RootGroup);
            while (groups.Count > 0)
            {
                var group = groups.Pop();
                foreach (var alarm in GetInstance(group).Children)
                {
                    if (!string.IsNullOrEmpty(alarm.VariablePath)) result.Add(alarm.VariablePath);
                }
                foreach (var child in group.ChildGroups)
                {
                    groups.Push(child);
                }
            }
            return result;
        }

        #endregion

        #region 导入导出

        public void ExportToExcel(string filePath)
        {
            ImportExportExcelNew.ExportToExcel(filePath, Children.Select(a => new AlarmExportModel(a)).ToList(), Resource.Alarm, true);
        }

        /// <summary>
        /// The rows of the workbook.
        /// </summary>
        public List<AlarmExportModel> ImportFromExcel(string filePath)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                return new List<AlarmExportModel>();
            }
            return ImportExportExcelNew.ImportFromExcel<AlarmExportModel>(filePath);
        }

        /// <summary>
        /// The variables of the rows that other alarms (or earlier rows) already watch are put in
        /// varsRepeated; when there are any, the user is asked whether those rows may still come in.
        /// </summary>
        public bool CanAcceptVariableRepeated(List<AlarmExportModel> exportList, out List<string> varsRepeated)
        {
            varsRepeated = new List<string>();
            var configured = GetConfiguredVariables();
            foreach (var row in exportList)
            {
                if (string.IsNullOrEmpty(row.VariablePath)) continue;
                var existing = AlarmViewModels.ContainsKey(row.Name ?? string.Empty) ? AlarmViewModels[row.Name].VariablePath : null;
                if (!configured.Add(row.VariablePath) && !string.Equals(existing, row.VariablePath, StringComparison.InvariantCultureIgnoreCase))
                {
                    varsRepeated.Add(row.VariablePath);
                }
            }
            if (varsRepeated.Count == 0)
            {
                return true;
            }
            return MessageBox.Show(Application.Current.MainWindow, Resource.AlarmVariableHadBeenConfig + ":\r\n" + string.Join("\r\n", varsRepeated.Distinct().Take(20)),
                       Resource.MessageBoxTitle, MessageBoxButton.YesNo) == MessageBoxResult.Yes;
        }

        /// <summary>
        /// Adds the rows as alarms (a row with the name of an alarm replaces it); rows of repeated variables
        /// are left out unless acceptRepeated.
        /// </summary>
        public void ImportFromExcel(List<AlarmExportModel> exportList, bool acceptRepeated, List<string> varsRepeated)
        {
            var repeated = new HashSet<string>(varsRepeated ?? new List<string>(), StringComparer.InvariantCultureIgnoreCase);
            foreach (var row in exportList)
            {
                if (string.IsNullOrEmpty(row.Name) || !NameValidationHelper.IsValidIdentifierName(row.Name)) continue;
                if (!acceptRepeated && !string.IsNullOrEmpty(row.VariablePath) && repeated.Contains(row.VariablePath)) continue;
                var viewModel = row.TransferToAlarmViewModel();
                viewModel.AlarmGroupViewModel = this;
                AlarmViewModel existing;
                if (AlarmViewModels.TryGetValue(viewModel.Name, out existing))
                {
                    var index = Children.IndexOf(existing);
                    Children.RemoveAt(index);
                    Children.Insert(index, viewModel);
                }
                else
                {
                    Children.Add(viewModel);
                }
                AlarmViewModels[viewModel.Name] = viewModel;
            }
            Children.Flush();
            IsChanged = true;
        }

        #endregion

        #region 窗口

        /// <summary>
        /// Picks the alarm's variable in the variable browser (starting at the row above when it has none).
        /// </summary>
        public void OpenVariableBrowser(AlarmViewModel alarmViewModel, AlarmView view)
        {
            if (alarmViewModel == null || CommonInstance.Project == null) return;
            VariableGroupViewModel.GetInstance(ProjectConfigManager.GetInstance("Var") as VariableGroup).SaveAll(true);
            var window = new VariableBrowser.View.VariableBrowser(CommonInstance.Project.ProgramInterface, "Var")
            {
                Owner = Application.Current.MainWindow
            };
            var path = alarmViewModel.VariablePath;
            var index = Children.IndexOf(alarmViewModel);
            if (string.IsNullOrEmpty(path) && index > 0)
            {
                path = Children[index - 1].VariablePath;
            }
            window.SetSelectPath(path);
            window.ShowDialog();
            if (string.IsNullOrEmpty(window.ResultExpression)) return;
            alarmViewModel.VariablePath = window.ResultExpression;
        }

        /// <summary>
        /// Opens the kinds and texts of a digital alarm.
        /// </summary>
        public void OpenAlarmConfigure(AlarmViewModel alarmViewModel, AlarmView view)
        {
            if (alarmViewModel == null || !(alarmViewModel.AlarmVariable is DigitalAlarm)) return;
            var window = new DigitalVariableAlarmConfigure(alarmViewModel) { Owner = Application.Current.MainWindow };
            window.ShowDialog();
        }

        /// <summary>
        /// Opens the windows the alarm shows.
        /// </summary>
        public void OpenHmiWindow(AlarmViewModel alarmViewModel, AlarmView view)
        {
            if (alarmViewModel == null) return;
            var window = new HmiWindow(alarmViewModel) { Owner = Application.Current.MainWindow };
            window.ShowDialog();
        }

        #endregion

        #region 查找引用

        private CrossRefModel CreateGroupNode()
        {
            return new CrossRefModel(AlarmGroup.ParentGroup == null ? "Alarm" : AlarmGroup.Name)
            {
                ModelInfo = new ModelInfo
                {
                    IsObj = true,
                    ParentAbsolutePath = AlarmGroup.ParentGroup == null ? null : AlarmGroup.ParentGroup.AbsolutePath,
                    TypeInfo = new TypeInfo
                    {
                        DisplayType = AlarmGroup.ParentGroup == null ? "AlarmRoot" : "Alarm",
                        DisplayName = AlarmGroup.ParentGroup == null ? Resource.Alarm : null
                    }
                }
            };
        }

        public CrossRefModel Search()
        {
            var rootNode = CreateGroupNode();
            foreach (var child in Children)
            {
                var node = child.Search();
                if (node != null) rootNode.Children.Add(node);
            }
            foreach (var group in AlarmGroup.ChildGroups)
            {
                var node = GetInstance(group).Search();
                if (node != null) rootNode.Children.Add(node);
            }
            return rootNode.Children.Count == 0 ? null : rootNode;
        }

        public bool Replace(CrossRefModel node)
        {
            foreach (var n in node.Children)
            {
                if (n.ModelInfo.TypeInfo.DisplayType == "Alarm")
                {
                    GetInstance(AlarmGroup.ChildGroups[n.Name]).Replace(n);
                }
                else if (AlarmViewModels.ContainsKey(n.Name))
                {
                    if (!AlarmViewModels[n.Name].Replace(n))
                    {
                        return false;
                    }
                    Save(false);
                }
            }
            return true;
        }

        public bool Replace(CrossRefModel node, ReplaceInfoModel replaceInfo)
        {
            foreach (var n in node.Children)
            {
                if (n.ModelInfo.TypeInfo.DisplayType == "Alarm")
                {
                    GetInstance(AlarmGroup.ChildGroups[n.Name]).Replace(n, replaceInfo);
                }
                else if (AlarmViewModels.ContainsKey(n.Name))
                {
                    if (!AlarmViewModels[n.Name].Replace(n, replaceInfo))
                    {
                        replaceInfo.ReplacedErrorCount++;
                    }
                    Save(false);
                }
            }
            return true;
        }

        public CrossRefModel SearchVariable()
        {
            var rootName = AlarmGroup.ParentGroup == null ? "Alarm" : AlarmGroup.AbsolutePath;
            var own = CrossRefCacheHelper.GetInstance().GetCrossRefIndex("Alarm", rootName, GetOwnVariableModel, IsEditing);
            IsEditing = false;
            var rootNode = CreateGroupNode();
            if (own != null)
            {
                foreach (var item in own.Children.ToList())
                {
                    rootNode.Children.Add(item);
                }
            }
            foreach (var group in AlarmGroup.ChildGroups)
            {
                var node = GetInstance(group).SearchVariable();
                if (node != null) rootNode.Children.Add(node);
            }
            return rootNode.Children.Count == 0 ? null : rootNode;
        }

        private CrossRefModel GetOwnVariableModel()
        {
            var rootNode = CreateGroupNode();
            foreach (var child in Children)
            {
                var node = child.SearchVariable();
                if (node != null) rootNode.Children.Add(node);
            }
            return rootNode.Children.Count == 0 ? null : rootNode;
        }

        public void UpdateVariableRefenceIndex()
        {
            var rootName = AlarmGroup.ParentGroup == null ? "Alarm" : AlarmGroup.AbsolutePath;
            CrossRefCacheHelper.GetInstance().UpdateCrossIndex("Alarm", rootName, GetOwnVariableModel);
            IsEditing = false;
        }

        #endregion
    }
}
