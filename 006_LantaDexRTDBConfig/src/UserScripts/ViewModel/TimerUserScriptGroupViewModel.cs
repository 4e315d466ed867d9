/*
 * Presents one group of timer scripts for editing and keeps the script models in step with a list
 * of row view models. There is one cached instance per group AbsolutePath, and the cache is
 * re-keyed when a timer group is renamed. Add, insert and delete change only Children and the name
 * lookup, and they set IsChanged. Save then writes the rows back into
 * UserScriptGroup.ChildUserScripts, asks the applet to persist when asked to, and refreshes the
 * variable cross-reference index. Search and Replace walk this group's scripts and recurse into
 * child groups through their cached instances.
 */
using Delta.Windows.ControlCommon;
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.CrossReferenceModel.Interface;
using DIAView.Common.CrossReferenceModel.Model;
using DIAView.Common.Helpers;
using DIAView.Common.Log;
using DIAView.Common.Project;
using DiaView.CodeEditWindow;
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.Resources;
using LantaDex.RTDB.Config.UserScripts.View;
using SCADA.RTDB.Model.UserScript;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using LantaDex.RTDB.Config.Alarm.ViewModel;
using LantaDex.RTDB.Config.DatabaseAccess.ViewModel;
using LantaDex.RTDB.Config.Variable.ViewModel;
using DIAView.Common.Interface;
using SCADA.RTDB.Model.Alarm;
using SCADA.RTDB.Model.Database;
using SCADA.RTDB.Model.Variable;

namespace LantaDex.RTDB.Config.UserScripts.ViewModel
{
    /// <summary>
    /// Acts as the cross-reference search and replace node for this group, as well as the editing
    /// view model.
    /// </summary>
    public class TimerUserScriptGroupViewModel : NotificationObject, ISearchReference, ISingleReplaceRef
    {
        private UserScriptGroup _userScriptGroup;

        /// <summary>
        /// Holds the display order of the rows; SynGroupViewModel writes scripts back to the model
        /// in this order.
        /// </summary>
        private BufferedObservableCollection<TimerUserScriptViewModel> _children;

        /// <summary>
        /// Maps each row name to its row and compares names ignoring case, so "Timer1" and "timer1"
        /// count as the same name for lookup and uniqueness checks.
        /// </summary>
        private Dictionary<string, TimerUserScriptViewModel> _timerUserScriptViewModel;

        private bool _isChanged;

        /// <summary>
        /// Keyed by the group's AbsolutePath and shared by all instances; GetInstance reads and
        /// writes it under SynLockObject.
        /// </summary>
        private static Dictionary<string, TimerUserScriptGroupViewModel> InstanceDictionary = new Dictionary<string, TimerUserScriptGroupViewModel>();

        private static readonly object SynLockObject = new object();

        private ScriptEditWindow _scriptWindow;

        /// <summary>
        /// Detaches every cached instance from its group's rename event before emptying the cache,
        /// so dropped instances no longer react to renames.
        /// </summary>
        internal static void ClearStaticInstance()
        {
            if (InstanceDictionary.Count > 0)
            {
                foreach (TimerUserScriptGroupViewModel timerUserScriptGroupViewModel in InstanceDictionary.Values)
                {
                    timerUserScriptGroupViewModel._userScriptGroup.ItemRenamed -= timerUserScriptGroupViewModel._userScriptGroup_ItemRenamed;
                }
            }

            InstanceDictionary.Clear();
        }

        //用于保存groupViewModel的副本
        private TimerUserScriptGroupViewModel _notSaveGroupViewModel;

        /// <summary>
        /// Set only at the end of the constructor, so SaveChanged does nothing while Init is still
        /// loading rows.
        /// </summary>
        private readonly bool _isLoaded;

        /// <summary>
        /// Set for the duration of SynGroupViewModel, so SaveChanged does not start a second
        /// write-back while one is already running.
        /// </summary>
        private bool _isSyn;

        //from view,bind
        public TimerUserScriptViewModel TimerUserScriptViewModel { get; set; }

        public UserScriptGroup UserScriptGroup
        {
            get { return _userScriptGroup; }
            // Null is ignored, so the current group and its rename subscription stay in place; a
            // new group moves the ItemRenamed handler off the old one.
            set
            {
                if (value != null)
                {
                    if (_userScriptGroup != null)
                    {
                        _userScriptGroup.ItemRenamed -= _userScriptGroup_ItemRenamed;
                    }
                    _userScriptGroup = value;
                    _userScriptGroup.ItemRenamed += _userScriptGroup_ItemRenamed;

                    RaisePropertyChanged("UserScriptGroup");
                }
            }
        }

        /// <summary>
        /// Re-keys cached instances after a timer group is renamed, covering the group itself and
        /// every group beneath it. For example, if group "A.B" becomes "A.C", the old path "A.B" is
        /// rebuilt from the new path, and keys "A.B" and "A.B.X" become "A.C" and "A.C.X".
        /// </summary>
        void _userScriptGroup_ItemRenamed(object sender, ObjectRenamedEventArgs e)
        {
            UserScriptGroup usg;
            if ((usg = e.Item as UserScriptGroup) != null && usg.GroupType == UserScriptGroupType.Timer)
            {
                // Rebuilds the pre-rename path by swapping the new last name segment for
                // e.OldName.
                string oldUsgAbPath = Regex.Replace(usg.AbsolutePath, "." + usg.Name + "$", "." + e.OldName);
                // The keys are copied with ToList first, because entries are removed and added
                // while the loop runs.
                foreach (string usgKeys in InstanceDictionary.Keys.ToList())
                {
                    // Matches the renamed group itself, or any key that continues with a dot after
                    // its old path, so a sibling such as "A.BC" is not caught by "A.B".
                    if (Regex.IsMatch(usgKeys, "^" + Regex.Escape(oldUsgAbPath) + "\\.") || usgKeys == oldUsgAbPath)
                    {
                        var temp = InstanceDictionary[usgKeys];
                        InstanceDictionary.Remove(usgKeys);
                        InstanceDictionary.Add(Regex.Replace(usgKeys, "^" + Regex.Escape(oldUsgAbPath), usg.AbsolutePath), temp);
                    }
                }
            }
        }

        public BufferedObservableCollection<TimerUserScriptViewModel> Children
        {
            get { return _children ?? (_children = new BufferedObservableCollection<TimerUserScriptViewModel>()); }
        }

        public Dictionary<string, TimerUserScriptViewModel> TimerUserScriptViewModels
        {
            get { return _timerUserScriptViewModel ?? (_timerUserScriptViewModel = new Dictionary<string, TimerUserScriptViewModel>(StringComparer.InvariantCultureIgnoreCase)); }
        }

        /// <summary>
        /// Setting this also sets IsEditing to the same value; that is the flag the next
        /// cross-reference cache lookup receives.
        /// </summary>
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

        /// <summary>
        /// Writes the edited rows back into the model when something has changed. When nothing has
        /// changed it only drops the snapshot.
        /// </summary>
        public void SaveChanged()
        {
            if (_isLoaded)
            {
                if (IsChanged)
                {
                    if (_notSaveGroupViewModel == null)
                    {
                        // The snapshot is taken before SynGroupViewModel runs, so it reflects the
                        // model without this session's row edits.
                        _notSaveGroupViewModel = new TimerUserScriptGroupViewModel(UserScriptGroup);
                    }

                    if (!_isSyn)
                    {
                        SynGroupViewModel(this);
                    }
                }
                else
                {
                    _notSaveGroupViewModel = null;
                }
            }
        }

        public TimerUserScriptGroupViewModel(UserScriptGroup userScriptGroup)
        {
            // The group has to be set before Init, because Init reads its ChildUserScripts.
            UserScriptGroup = userScriptGroup;

            Init();

            _isLoaded = true;
        }

        /// <summary>
        /// Returns the cached instance for the group's AbsolutePath, or a new uncached one when
        /// isNewInstance is true. A cached entry is reused only if it wraps the same group object.
        /// If the path matches but the object differs, the stale entry is replaced.
        /// </summary>
        public static TimerUserScriptGroupViewModel GetInstance(UserScriptGroup userScriptGroup, bool isNewInstance = false)
        {
            if (isNewInstance)
                return new TimerUserScriptGroupViewModel(userScriptGroup);

            lock (SynLockObject)
            {
                if (InstanceDictionary.ContainsKey(userScriptGroup.AbsolutePath))
                {
                    TimerUserScriptGroupViewModel timerUserScriptGroupViewModel = InstanceDictionary[userScriptGroup.AbsolutePath];
                    if (timerUserScriptGroupViewModel.UserScriptGroup == userScriptGroup)
                    {
                        return timerUserScriptGroupViewModel;
                    }
                    else
                    {
                        Logger.Warn("TimerUserScriptGroup model is changed");
                        InstanceDictionary.Remove(userScriptGroup.AbsolutePath);
                    }
                }

                TimerUserScriptGroupViewModel usgvm = new TimerUserScriptGroupViewModel(userScriptGroup);
                InstanceDictionary.Add(userScriptGroup.AbsolutePath, usgvm);
                return usgvm;
            }
        }

        /// <summary>
        /// Unhooks the script editor. The cache entry is kept while it has unsaved changes, so
        /// reopening the group through GetInstance shows those edits again; otherwise the entry is
        /// removed.
        /// </summary>
        public void Close()
        {
            if (_scriptWindow != null)
            {
                _scriptWindow.OnTextSaveEvent -= OnTextSave;
            }

            if (_userScriptGroup != null && InstanceDictionary.ContainsKey(_userScriptGroup.AbsolutePath))
            {
                //CloseDlg close--if after edit,not save to model
                if (InstanceDictionary[_userScriptGroup.AbsolutePath].IsChanged)
                {
                    return;
                }

                InstanceDictionary.Remove(_userScriptGroup.AbsolutePath);
            }
        }

        /// <summary>
        /// Appends a copy of the last row with empty script text and a new unique name. With no
        /// rows, the index is -1, so a fresh default timer script is created instead.
        /// </summary>
        public TimerUserScriptViewModel AddTimerScript()
        {
            var userScript = CreateNewTimerScript(Children.Count - 1);
            var vmItem = new TimerUserScriptViewModel(userScript, this);
            try
            {
                // A failure here is only logged; the new row is still returned, and the group is
                // still marked as changed.
                Children.Add(vmItem);
                if (!TimerUserScriptViewModels.ContainsKey(vmItem.Name))
                {
                    TimerUserScriptViewModels.Add(vmItem.Name, vmItem);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(Resource.AddTimerUserScriptFailed + ex.StackTrace);
            }

            Children.Flush();
            IsChanged = true;

            return vmItem;
        }

        /// <summary>
        /// Inserts a new row in front of the last selected row. If the selection is one item that
        /// is not a row, this appends instead. With nothing selected, index 0 is used, which copies
        /// the first row, or creates a default script when there are no rows, and puts the new row
        /// at the top.
        /// </summary>
        public TimerUserScriptViewModel InsertTimerScript(IList selectedModels)
        {
            int index = 0;
            if (selectedModels.Count == 1 && !selectedModels.OfType<TimerUserScriptViewModel>().Any())
                return AddTimerScript();

            if (selectedModels.Count > 0)
            {
                index = Children.IndexOf(selectedModels.OfType<TimerUserScriptViewModel>().Last());
            }

            // The new script is cloned from the row it will be inserted in front of, so it takes
            // that row's settings but not its script text.
            var userscript = CreateNewTimerScript(index);
            var vmItem = new TimerUserScriptViewModel(userscript, this);

            if (!TimerUserScriptViewModels.ContainsKey(vmItem.Name))
            {
                TimerUserScriptViewModels.Add(vmItem.Name, vmItem);
            }

            Children.Insert(index, vmItem);

            Children.Flush();
            IsChanged = true;

            return vmItem;

        }

        /// <summary>
        /// Copies the row at index when the index is in range. Out-of-range values, including -1
        /// for an empty list, give a fresh default script.
        /// </summary>
        internal UserScript CreateNewTimerScript(int index)
        {
            if (index >= 0 && index < Children.Count)
            {
                return CreateNewTimerScript(Children[index]);
            }

            return CreateTimerScript();
        }

        /// <summary>
        /// The defaults are a 1000 interval, enabled, and a start time of midnight today, with a
        /// unique name built from the timer resource base name.
        /// </summary>
        private TimerScript CreateTimerScript()
        {
            var newUserScript = new TimerScript(GenerateChildTimerScriptDefaultUniqueName()) { Interval = 1000, IsEnable = true };
            newUserScript.StartTime = DateTime.Today;
            return newUserScript;
        }

        /// <summary>
        /// Clones the given row's script and clears its text. When isGenerateUniqueName is true it
        /// also derives a unique name from the row's name; if that still equals the row's own name,
        /// it falls back to a name from the default base.
        /// </summary>
        internal UserScript CreateNewTimerScript(TimerUserScriptViewModel timerUserScriptViewModel, bool isGenerateUniqueName = true)
        {
            if (timerUserScriptViewModel == null)
                return CreateTimerScript();

            UserScript userScript = timerUserScriptViewModel.Clone();
            userScript.ScriptContent = "";
            if (isGenerateUniqueName)
            {
                string name = GenerateChildTimerScriptDefaultUniqueName(timerUserScriptViewModel.Name);
                userScript.Name = name;
                if (userScript.Name == timerUserScriptViewModel.Name)
                {
                    userScript.Name = GenerateChildTimerScriptDefaultUniqueName();
                }
            }
            return userScript;
        }

        /// <summary>
        /// Removes each selected row from Children and from the name lookup, and consumes the
        /// selection list while doing so. It returns the row that now sits at the last removal
        /// position, clamped to the final row, or null if the group ends up empty.
        /// </summary>
        public TimerUserScriptViewModel DeleteTimerScript(IList selectedModels)
        {
            int index = -1;
            while (selectedModels.Count > 0)
            {
                // Entries that are not rows, or that are not found in Children, are simply dropped
                // from the selection.
                var vmItem = selectedModels[0] as TimerUserScriptViewModel;
                if (vmItem != null)
                {
                    index = Children.IndexOf(vmItem);
                    if (index >= 0)
                    {
                        var count = selectedModels.Count;
                        TimerUserScriptViewModels.Remove(vmItem.Name);
                        Children.RemoveAt(index);
                        // If removing the row already shrank selectedModels, as happens when the
                        // list is a live selection of the same items, it is not removed a second
                        // time. Otherwise the loop would drop an item it never processed.
                        if (count == selectedModels.Count)
                        {
                            selectedModels.RemoveAt(0);
                        }
                    }
                    else
                    {
                        selectedModels.RemoveAt(0);
                    }
                }
                else
                {
                    selectedModels.RemoveAt(0);
                }
            }

            Children.Flush();
            IsChanged = true;

            // Example: with rows [a, b, c], deleting c leaves index 2 and Count 2, so index clamps
            // to 1 and b is returned.
            if (index >= Children.Count)
            {
                index = Children.Count - 1;
            }

            return index >= 0 ? Children[index] : null;

        }

        /// <summary>
        /// Replaces every TimerScript in the group's model with the scripts of the current rows, in
        /// row order, after each row has saved its edits. Scripts of other kinds in
        /// ChildUserScripts are left where they are.
        /// </summary>
        public void SynGroupViewModel(TimerUserScriptGroupViewModel groupViewModel)
        {
            _isSyn = true;
            // The list is copied first, so removing items does not disturb the loop that reads
            // them.
            var userScripts = groupViewModel.UserScriptGroup.ChildUserScripts.OfType<TimerScript>().ToList();
            foreach (var userScript in userScripts)
            {
                groupViewModel.UserScriptGroup.ChildUserScripts.Remove(userScript);
            }

            var vmItems = groupViewModel.Children.ToList();
            foreach (var vmItem in vmItems)
            {
                vmItem.Save();
                groupViewModel.UserScriptGroup.ChildUserScripts.Add(vmItem.UserScript);
            }
            _isSyn = false;

        }

        /// <summary>
        /// NotPromptChange save manual
        /// </summary>
        public void Save()
        {
            Save(true);
        }
        /// <summary>
        /// The flag presist decides whether the applet persists the project; Replace passes false,
        /// so only the model and the cross-reference index are updated. Nothing past SaveChanged
        /// happens when IsChanged is false.
        /// </summary>
        public void Save(bool presist)
        {
            SaveChanged();

            if (IsChanged)
            {
                if (presist)
                {
                    _userScriptGroup.UserScriptAppletContext.UserScriptApplet.OnSave();
                }
                // Runs while IsChanged, and so IsEditing, is still true, so the index rebuild
                // passes the edit flag to the cache lookup before the flag is cleared.
                UpdateVariableRefenceIndex();
                IsChanged = false;
            }
        }

        /// <summary>
        /// Handles the editor's text-save event by copying the editor text into the row that was
        /// opened last.
        /// </summary>
        public void OnTextSave(object sender, EventArgs e)
        {
            TimerUserScriptViewModel.ScriptContent = _scriptWindow.ScriptContent;

        }

        /// <summary>
        /// Saves the variable, alarm and database access configurations, and the IO device
        /// configuration if one is registered, before the script editor opens.
        /// </summary>
        private void SaveForScriptEditView()
        {
            //save
            VariableGroupViewModel.GetInstance(ProjectConfigManager.GetInstance("Var") as VariableGroup, false).SaveAll(true);
            AlarmGroupViewModel.GetInstance(ProjectConfigManager.GetInstance("Alarm") as AlarmGroup, false)
               .SaveAll();
            DbAccessGroupViewModel.GetInstance(ProjectConfigManager.GetInstance("DbAccess") as DbGroup, false).Save();

            var iIoDevCommand = CommonInstance.IoDevCommand;
            if (iIoDevCommand != null)
            {
                iIoDevCommand.SaveAll();
            }
        }

        /// <summary>
        /// Returns true only if the text decrypts with the script key without throwing. Blank text
        /// always gives false.
        /// </summary>
        internal bool CanDecrypt(string content)
        {
            if (string.IsNullOrWhiteSpace(content))
                return false;

            bool isDecrypted = false;

            try
            {
                new Encrypt().DecryptString(content, UserScript.EncryptKey, UserScript.EncryptCIV);
                isDecrypted = true;
            }
            catch (Exception)
            {
                //NOT  到这里 说明没有加密
            }
            return isDecrypted;
        }

        /// <summary>
        /// Text that decrypts is treated as encrypted, and no editor is opened for it. Otherwise
        /// other configuration is saved first, and then a modal editor is shown for the row's
        /// script with the entry name "Tick".
        /// </summary>
        public void OpenScriptEditView(TimerUserScriptViewModel timerUserScriptViewModel, TimerUserScriptView view)
        {
            if (CanDecrypt(timerUserScriptViewModel.ScriptContentTotled))
                return;

            //需要保存变量等的修改
            SaveForScriptEditView();

            // Recorded before the window opens, because OnTextSave writes to this property rather
            // than to the parameter.
            TimerUserScriptViewModel = timerUserScriptViewModel;
            _scriptWindow = new ScriptEditWindow();
            _scriptWindow.OnTextSaveEvent += OnTextSave;
            _scriptWindow.Initialize(timerUserScriptViewModel.Name, "Tick", UserScriptGroup.UserScriptAppletContext.UserScriptApplet.ProjectContext.ProgramInterface,
                timerUserScriptViewModel.ScriptContentTotled, true);
            _scriptWindow.Owner = Application.Current.MainWindow;
            _scriptWindow.ShowDialog();
        }

        /// <summary>
        /// Picks the settings dialog by trigger mode. OneShot and Periodic share one dialog, Weekly
        /// and Monthly share another, and any other mode opens nothing.
        /// </summary>
        public void OpenConfigureView(TimerUserScriptViewModel timerUserScriptViewModel, TimerUserScriptView view)
        {
            if ((timerUserScriptViewModel.TriggerMode == "OneShot" || timerUserScriptViewModel.TriggerMode == "Periodic"))
            {
                var configure = new OneShotAndPeriodicConfigure(timerUserScriptViewModel, false);
                configure.Owner = Application.Current.MainWindow;
                configure.ShowDialog();
            }

            if ((timerUserScriptViewModel.TriggerMode == "Weekly" || timerUserScriptViewModel.TriggerMode == "Monthly"))
            {
                var configure = new WeeklyAndMonthlyConfigure(timerUserScriptViewModel, false);
                configure.Owner = Application.Current.MainWindow;
                configure.ShowDialog();
            }
        }

        /// <summary>
        /// Builds one row per TimerScript in the model, in model order. Dictionary.Add throws if
        /// two scripts have the same name ignoring case. Clearing the buffer and then IsChanged
        /// ensures the load itself is not counted as an edit.
        /// </summary>
        private void Init()
        {
            Children.Clear();
            TimerUserScriptViewModels.Clear();
            foreach (TimerScript userScript in UserScriptGroup.ChildUserScripts.OfType<TimerScript>())
            {
                var itemVm = new TimerUserScriptViewModel(userScript, this);

                Children.Add(itemVm);
                TimerUserScriptViewModels.Add(itemVm.Name, itemVm);
            }
            Children.ClearBuffer();
            IsChanged = false;
        }

        /// <summary>
        /// Null or empty names give false; otherwise the lookup ignores case.
        /// </summary>
        public bool IsContainsName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return false;

            return TimerUserScriptViewModels.ContainsKey(name);
        }
        /// <summary>
        /// An empty base name means the timer resource name. The base is run through SpiltName
        /// first, so copying a row that is already numbered does not stack another number onto it.
        /// </summary>
        internal string GenerateChildTimerScriptDefaultUniqueName(string basename = "")
        {
            if (basename == "")
                basename = Resource.TimeScript;
            basename = ConverHelper.SpiltName(basename);//有些字符串已经被赋值了Timer1,添加时又被加上了一次Timer旁边的序号 
            return GenerateChildDefaultUniqueName(basename);
        }
        /// <summary>
        /// Tries the base name, then base1, base2 and so on, returning the first name that is free.
        /// For example, with "Timer" and "Timer1" taken, the loop returns "Timer2". A name counts
        /// as taken if a timer row or a child group already uses it. At the root group, event
        /// script names from the matching event group view model are taken as well.
        /// </summary>
        private string GenerateChildDefaultUniqueName(string baseName)
        {
            //Script Function Timer Syntax Logic  共享一份命名空间
            var name = baseName;
            var i = 1;

            while (true)
            {
                if (_userScriptGroup.ParentGroup == null)
                {
                    //判断基组，funcGroup，logicGroup 的
                    if (!TimerUserScriptViewModels.ContainsKey(name)
                        && !EventUserScriptGroupViewModel.GetInstance(UserScriptGroup, false).EventUserScriptViewModels.ContainsKey(name)
                    && _userScriptGroup.ChildUserScriptGroups[name] == null)
                    {
                        return name;
                    }
                }
                else
                {
                    if (!TimerUserScriptViewModels.ContainsKey(name)
                    && _userScriptGroup.ChildUserScriptGroups[name] == null)
                    {
                        return name;
                    }
                    //两个都要判断
                    if (!TimerUserScriptViewModels.ContainsKey(name)
                                  && _userScriptGroup.ChildUserScriptGroups[name] == null
                                    )
                    {
                        return name;
                    }
                    if (!TimerUserScriptViewModels.ContainsKey(name)
                                      && _userScriptGroup.ChildUserScriptGroups[name] == null
                                   )
                    {
                        return name;
                    }
                }

                name = string.Format("{0}{1}", baseName, i);
                i++;
            }
        }
        #region Search and Replace

        /// <summary>
        /// Returns null when neither this group's rows nor any child group produced a match, so
        /// empty branches are left out of the result tree.
        /// </summary>
        public CrossRefModel Search()
        {
            // The root group is labelled "TimeScript"; nested groups use their own name and record
            // their parent's path.
            var group = new CrossRefModel((_userScriptGroup.ParentGroup == null ? "TimeScript" : _userScriptGroup.Name))
            {
                ModelInfo = new ModelInfo()
                {
                    IsObj = true,
                    TypeInfo = new TypeInfo()
                       {
                           DisplayType = "TimerUserScript",
                           DisplayName = _userScriptGroup.ParentGroup == null ? Resource.TimerScript : _userScriptGroup.Name
                       },
                    ParentAbsolutePath = _userScriptGroup.ParentGroup == null ? null : _userScriptGroup.ParentGroup.AbsolutePath

                }
            };
            foreach (TimerUserScriptViewModel userScriptItem in Children)
            {
                var crossRefModel = userScriptItem.Search();
                if (crossRefModel != null)
                {
                    group.Children.Add(crossRefModel);
                }
            }

            foreach (UserScriptGroup logicScriptItem in _userScriptGroup.ChildUserScriptGroups)
            {
                // Child groups are searched through GetInstance, so any unsaved edits held in a
                // cached instance are searched too.
                var crossRefModel = GetInstance(logicScriptItem).Search();
                if (crossRefModel != null)
                {
                    group.Children.Add(crossRefModel);
                }

            }

            return group.Children.Count == 0 ? null : group;
        }

        /// <summary>
        /// Child nodes with DisplayType "TimerUserScript" stand for child groups and are passed
        /// down to that group's instance. All other nodes are matched to rows by name, and names
        /// with no row are skipped. The result is saved without asking the applet to persist.
        /// </summary>
        public bool Replace(CrossRefModel node)
        {
            foreach (CrossRefModel crossRefModel in node.Children)
            {
                if (crossRefModel.ModelInfo.TypeInfo.DisplayType == "TimerUserScript")
                {
                    GetInstance(_userScriptGroup.ChildUserScriptGroups[crossRefModel.Name]).Replace(crossRefModel);
                }
                else
                {
                    if (TimerUserScriptViewModels.ContainsKey(crossRefModel.Name))
                    {
                        TimerUserScriptViewModels[crossRefModel.Name].Replace(crossRefModel);
                    }
                }
            }

            Save(false);

            return true;
        }

        /// <summary>
        /// Works the same way as the overload above, passing replaceInfo along to each group and
        /// row.
        /// </summary>
        public bool Replace(CrossRefModel node, ReplaceInfoModel replaceInfo)
        {
            foreach (CrossRefModel crossRefModel in node.Children)
            {
                if (crossRefModel.ModelInfo.TypeInfo.DisplayType == "TimerUserScript")
                {
                    GetInstance(_userScriptGroup.ChildUserScriptGroups[crossRefModel.Name]).Replace(crossRefModel, replaceInfo);
                }
                else
                {
                    if (TimerUserScriptViewModels.ContainsKey(crossRefModel.Name))
                    {
                        TimerUserScriptViewModels[crossRefModel.Name].Replace(crossRefModel, replaceInfo);
                    }
                }
            }

            Save(false);

            return true;
        }

        #endregion

        /// <summary>
        /// Set through IsChanged. It is given to the cross-reference cache lookup and then cleared
        /// after each lookup or index update.
        /// </summary>
        [DefaultValue(false)]
        public bool IsEditing { get; set; }


        public CrossRefModel SearchVariable()
        {
            CrossRefModel crossModels = GetVariableCrossRefModel();
            return crossModels;

        }

        /// <summary>
        /// This group's own scripts come from the "Script" cache under cacheKey. Child groups
        /// are searched fresh each time.
        /// </summary>
        private CrossRefModel GetVariableCrossRefModel()
        {
            string userScriptPath = (_userScriptGroup.ParentGroup == null ? "TimeScript" : _userScriptGroup.Name);
            string cacheKey = _userScriptGroup.ParentGroup == null ? "TimeScript" : "TimeScript." + _userScriptGroup.AbsolutePath;
            var cache = CrossRefCacheHelper.GetInstance().GetCrossRefIndex("Script", cacheKey,
                            () =>
                            {
                                CrossRefModel timerUserScriptGroupCRM = new CrossRefModel(userScriptPath)
                                                             {
                                                                 ModelInfo = new ModelInfo()
                                                                 {
                                                                     IsObj = true,
                                                                     TypeInfo = new TypeInfo()
                                                                     {
                                                                         DisplayType = "TimerUserScript",
                                                                         DisplayName = _userScriptGroup.ParentGroup == null ? Resource.TimerScript : _userScriptGroup.Name
                                                                     },
                                                                     ParentAbsolutePath = _userScriptGroup.ParentGroup == null ? null : _userScriptGroup.ParentGroup.AbsolutePath
                                                                 }
                                                             };

                                foreach (TimerUserScriptViewModel userScriptItem in Children)
                                {
                                    CrossRefModel itemCrossRefModel = userScriptItem.Search();
                                    if (itemCrossRefModel != null)
                                    {
                                        timerUserScriptGroupCRM.Children.Add(itemCrossRefModel);
                                    }
                                }

                                return timerUserScriptGroupCRM.Children.Count == 0 ? null : timerUserScriptGroupCRM;
                            }, IsEditing);

            // Cleared straight after the lookup, so the edit flag only affects one lookup.
            IsEditing = false;

            CrossRefModel tempCrossRefModel = new CrossRefModel(userScriptPath)
            {
                ModelInfo = new ModelInfo()
                {
                    IsObj = true,
                    TypeInfo = new TypeInfo()
                    {
                        DisplayType = "TimerUserScript",
                        DisplayName = _userScriptGroup.ParentGroup == null ? Resource.TimerScript : _userScriptGroup.Name
                    },
                    ParentAbsolutePath = _userScriptGroup.ParentGroup == null ? null : _userScriptGroup.ParentGroup.AbsolutePath
                }
            };
            if (cache != null)
            {
                foreach (var ci in cache.Children)
                {
                    // Group nodes are filtered out of the cached children, because child groups
                    // are added fresh below and would otherwise appear twice.
                    if (ci != null && ci.ModelInfo.TypeInfo.DisplayType != "TimerUserScript")
                    {
                        tempCrossRefModel.Children.Add(ci);
                    }
                }

            }
            foreach (UserScriptGroup logicScriptItem in _userScriptGroup.ChildUserScriptGroups)
            {
                var crossRefModel = GetInstance(logicScriptItem).Search();
                if (crossRefModel != null)
                {
                    tempCrossRefModel.Children.Add(crossRefModel);
                }
            }
            CrossRefModel ucrm = tempCrossRefModel.Children.Count == 0 ? null : tempCrossRefModel;
            return ucrm;
        }

        /// <summary>
        /// Refreshes the "Script" cache entry for this group using the same key and builder as
        /// GetVariableCrossRefModel. It then clears the edit flag.
        /// </summary>
        public void UpdateVariableRefenceIndex()
        {
            string userScriptPath = (_userScriptGroup.ParentGroup == null ? "TimeScript" : "TimeScript." + _userScriptGroup.AbsolutePath);

            CrossRefCacheHelper.GetInstance().UpdateCrossIndex("Script", userScriptPath, () =>
            {
                return GetVariableCrossRefModel();
            });


            IsEditing = false;
        }
    }
}
