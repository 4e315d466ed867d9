/*
 * Presents one group of event user scripts (scripts fired by an expression) to the editor UI, and
 * writes edits back to the underlying UserScriptGroup. Each EventScript in the model gets a child
 * view model, held both in the ordered Children collection and in a name-keyed dictionary. Adding,
 * inserting or deleting children sets IsChanged; saving then rebuilds the model's event scripts
 * from Children, can persist the applet, and refreshes the variable cross-reference cache.
 * Instances are shared per group AbsolutePath through a static dictionary filled by GetInstance,
 * whose keys follow group renames and are dropped by Close. Cross-reference search and replace
 * recurse into subgroups through those shared instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using SCADA.RTDB.Model.UserScript;
using DiaView.CodeEditWindow;
using DIAView.Common.Project;
using DIAView.Common.Helpers;

using LantaDex.RTDB.Config.UserScripts.View;
using System.ComponentModel;
using SCADA.RTDB.Model.Variable;
using LantaDex.RTDB.Config.Variable.ViewModel;
using System.Windows;
using SCADA.RTDB.Model.Alarm;
using LantaDex.RTDB.Config.Alarm.ViewModel;
using SCADA.RTDB.Model.Database;
using LantaDex.RTDB.Config.DatabaseAccess.ViewModel;
using CommonInstance = LantaDex.RTDB.Config.Common.CommonInstance;
using LantaDex.RTDB.Config.VariableBrowser.View;
using DiaView.PropertyGrid.CommonDialog;

namespace LantaDex.RTDB.Config.UserScripts.ViewModel
{
    /// <summary>
    /// Also implements the cross-reference search, variable search and single-replace interfaces,
    /// so this view model is the entry point for reference lookups over its group and, recursively,
    /// its subgroups.
    /// </summary>
    public class EventUserScriptGroupViewModel :Delta.Windows.ControlCommon.NotificationObject, DIAView.Common.CrossReferenceModel.Interface.ISearchReference, DIAView.Common.CrossReferenceModel.Interface.ISearchVariable, DIAView.Common.CrossReferenceModel.Interface.ISingleReplaceRef
    {
        private UserScriptGroup _userScriptGroup;
        private BufferedObservableCollection<EventUserScriptViewModel> _children;
        private Dictionary<string, EventUserScriptViewModel> _eventUserScriptViewModel;
        private bool _isChanged = false;
        private ScriptEditWindow _scriptWindow;
        /// <summary>
        /// Set by SaveChanged to a new view model of the same group the first time unsaved changes
        /// are saved, and reset to null when SaveChanged runs with nothing changed.
        /// </summary>
        private EventUserScriptGroupViewModel _notSaveGroupViewModel = null;
        /// <summary>
        /// Stays false until the constructor has finished, so SaveChanged does nothing on an
        /// instance that is still being built.
        /// </summary>
        private readonly bool _isLoaded = false;
        /// <summary>
        /// True only while SynGroupViewModel is rewriting the model, so SaveChanged does not start
        /// a second sync inside the first.
        /// </summary>
        private bool _isSyn = false;

        public EventUserScriptViewModel EventUserScriptViewModel { get; set; }
        
        public UserScriptGroup UserScriptGroup
        {
            get { return _userScriptGroup; }
            // A null value is ignored and the old group is kept. The handler is removed from the
            // previous group before being attached to the new one, so a group never holds two
            // rename handlers from this instance.
            set
            {
                if (value != null)
                {
                    if (_userScriptGroup != null)
                    {
                        _userScriptGroup.ItemRenamed -= _userScriptGroup_ItemRenamed;
                    }
                    _userScriptGroup = value;
                    _userScriptGroup.ItemRenamed +=_userScriptGroup_ItemRenamed;
                    RaisePropertyChanged("UserScriptGroup");
                }
            }
        }

        /// <summary>
        /// Keeps the static cache keys in step when an expression-script group is renamed. The old
        /// path is rebuilt by swapping the trailing name for the old name. For example,
        /// AbsolutePath "Root.A.New", Name "New" and OldName "Old" give "Root.A.Old", and the
        /// cached key "Root.A.Old.Sub" is moved to "Root.A.New.Sub".
        /// </summary>
        private void _userScriptGroup_ItemRenamed(object sender, ObjectRenamedEventArgs e)
        {
            var currentObj = e.Item as UserScriptGroup;
            if (currentObj != null && currentObj.GroupType == UserScriptGroupType.ExpressionScript)
            {
                string oldPath = System.Text.RegularExpressions.Regex.Replace(currentObj.AbsolutePath, "." + currentObj.Name + "$", "." + e.OldName);
                //如果有直接改变，其子项路径全部修改
                foreach (string key in InstanceDictionary.Keys.ToList())
                {
                    // Matching the old path plus a dot, or the exact path, catches the group and
                    // its descendants without catching a sibling such as "Root.A.Old2".
                    if (key.StartsWith(oldPath + ".", StringComparison.Ordinal) || key == oldPath)
                    {
                        var so = InstanceDictionary[key];
                        InstanceDictionary.Remove(key);
                        InstanceDictionary.Add(currentObj.AbsolutePath + key.Substring(oldPath.Length), so);
                    }
                }
            }
        }

        //停止监听
        internal static void ClearStaticInstance()
        {
            // Detaches every cached instance from its group's rename event before emptying the
            // cache, so discarded instances stop rewriting keys. This method does not take
            // SynLockObject.
            if (InstanceDictionary.Count > 0)
            {
                foreach (EventUserScriptGroupViewModel tmp in InstanceDictionary.Values)
                {
                    tmp._userScriptGroup.ItemRenamed -= tmp._userScriptGroup_ItemRenamed;
                }
            }

            InstanceDictionary.Clear();
        }


        public BufferedObservableCollection<EventUserScriptViewModel> Children
        {
            get { return _children ?? (_children = new BufferedObservableCollection<EventUserScriptViewModel>()); }
        }

        public Dictionary<string, EventUserScriptViewModel> EventUserScriptViewModels
        {
            // Name lookups ignore case using the invariant culture, so "Script1" and "script1"
            // count as the same script name.
            get { return _eventUserScriptViewModel ?? (_eventUserScriptViewModel = new Dictionary<string, EventUserScriptViewModel>(StringComparer.InvariantCultureIgnoreCase)); }
        }

        public bool IsChanged
        {
            get { return _isChanged; }
            // Setting IsChanged also sets IsEditing to the same value; IsEditing is what the
            // cross-reference cache lookup receives.
            set
            {
                _isChanged = value;
                IsEditing = value;
                RaisePropertyChanged("IsChanged");
            }
        }

        /// <summary>
        /// Does nothing until construction is done. When there are unsaved changes it pushes
        /// Children into the model via SynGroupViewModel(this), unless a sync is already running.
        /// </summary>
        public void SaveChanged()
        {
            if (_isLoaded)
            {
                if (_isChanged)
                {
                    if (_notSaveGroupViewModel == null)
                    {
                        _notSaveGroupViewModel = new EventUserScriptGroupViewModel(UserScriptGroup);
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

        /// <summary>
        /// The UserScriptGroup setter subscribes to renames and Init builds the children, in that
        /// order, because Init reads UserScriptGroup.
        /// </summary>
        public EventUserScriptGroupViewModel(UserScriptGroup userScriptGroup)
        {
            UserScriptGroup = userScriptGroup;
            Init();
            _isLoaded = true;
        }


        /// <summary>
        /// With isNewInstance the cache is bypassed and the result is not stored. Otherwise, under
        /// the lock, a cached instance is returned only if it wraps this same model object. If a
        /// different object now sits at that path, the old entry is logged and replaced. A null
        /// group throws on AbsolutePath.
        /// </summary>
        public static EventUserScriptGroupViewModel GetInstance(UserScriptGroup userScriptGroup, bool isNewInstance = false)
        {
            if (isNewInstance)
                return new EventUserScriptGroupViewModel(userScriptGroup);

            lock (SynLockObject)
            {
                if (InstanceDictionary.ContainsKey(userScriptGroup.AbsolutePath))
                {
                    EventUserScriptGroupViewModel existViewModel = InstanceDictionary[userScriptGroup.AbsolutePath];
                    if (existViewModel.UserScriptGroup == userScriptGroup)
                    {
                        return existViewModel;
                    }
                    else
                    {
                        DIAView.Common.Log.Logger.Warn("EventUserScriptGroup model is changed");
                        InstanceDictionary.Remove(userScriptGroup.AbsolutePath);
                    }
                }

                var newViewModel = new EventUserScriptGroupViewModel(userScriptGroup);
                InstanceDictionary.Add(userScriptGroup.AbsolutePath, newViewModel);

                return newViewModel;
            }

        }

        /// <summary>
        /// Detaches the script editor's save handler, then drops the cache entry for this group's
        /// path. The entry is kept if the cached instance, which may not be this one, still has
        /// unsaved changes. No lock is taken here.
        /// </summary>
        public void Close()
        {
            if (_scriptWindow != null)
            {
                _scriptWindow.OnTextSaveEvent -= OnTextSave;
            }
            if (_userScriptGroup != null && InstanceDictionary.ContainsKey(_userScriptGroup.AbsolutePath))
            {
                if (InstanceDictionary[_userScriptGroup.AbsolutePath].IsChanged)
                {
                    return;
                }

                InstanceDictionary.Remove(_userScriptGroup.AbsolutePath);
            }
        }


        /// <summary>
        /// Rewrites the model from the view models. Every EventScript child is removed, while other
        /// script kinds stay. Then each child view model is saved and its UserScript appended in
        /// Children order. As a result the event scripts end up after any remaining scripts,
        /// ordered as in the UI.
        /// </summary>
        public void SynGroupViewModel(EventUserScriptGroupViewModel groupViewModel)
        {
            _isSyn = true;
            // A separate list is taken because the scripts are removed from the same
            // ChildUserScripts collection being filtered.
            List<UserScript> oldList = groupViewModel.UserScriptGroup.ChildUserScripts.OfType<EventScript>().ToList<UserScript>();
            foreach (UserScript scr in oldList)
            {
                groupViewModel.UserScriptGroup.ChildUserScripts.Remove(scr);
            }

            List<EventUserScriptViewModel> userScriptViewModelList = groupViewModel.Children.ToList();
            foreach (EventUserScriptViewModel scr in userScriptViewModelList)
            {
                scr.Save();
                groupViewModel.UserScriptGroup.ChildUserScripts.Add(scr.UserScript);
            }

            _isSyn = false;
        }

        public EventUserScriptViewModel AddEventScript()
        {
            // Uses the last child as a template, so the new script copies its settings with empty
            // content and expression. With no children the index is -1, which falls through to a
            // default script.
            UserScript newUserscript = CreateNewEventScript(Children.Count - 1);
            var viewModel = new EventUserScriptViewModel(newUserscript, this);
            try
            {
                Children.Add(viewModel);
                // The name is only registered if free, so a clash leaves the script in Children
                // without a dictionary entry instead of throwing.
                if (!EventUserScriptViewModels.ContainsKey(viewModel.Name))
                {
                    EventUserScriptViewModels.Add(viewModel.Name, viewModel);
                }
            }
            catch (Exception ex)
            {
                DIAView.Common.Log.Logger.Warn(LantaDex.RTDB.Config.Resources.Resource.AddExpressionUserScriptFailed + ex.StackTrace);
            }

            Children.Flush();
            IsChanged = true;
            IsEditing = true;
            return viewModel;
        }
        
        /// <summary>
        /// A single selected item that is not an event script appends at the end. Otherwise the new
        /// script is cloned from the last selected event script and inserted at that script's
        /// index, placing it just before it. With an empty selection the index is 0, so the new
        /// script goes first, cloned from the current first child.
        /// </summary>
        public EventUserScriptViewModel InsertEventScript(IList selectedModels)
        {
            int index = 0;
            if (selectedModels.Count == 1 && !selectedModels.OfType<EventUserScriptViewModel>().Any())
            {
                return AddEventScript();
            }
            else
            {
                if (selectedModels.Count > 0)
                {
                    index = Children.IndexOf(selectedModels.OfType<EventUserScriptViewModel>().Last());
                }
                UserScript userScript = CreateNewEventScript(index);
                var userScriptViewModel = new EventUserScriptViewModel(userScript, this);
                if (!EventUserScriptViewModels.ContainsKey(userScriptViewModel.Name))
                {
                    EventUserScriptViewModels.Add(userScriptViewModel.Name, userScriptViewModel);
                }
                Children.Insert(index, userScriptViewModel);
                Children.Flush();
                IsChanged = true;
                IsEditing = true;
                return userScriptViewModel;
            }
        }

        /// <summary>
        /// An index outside Children, including -1 on an empty group, yields a default script; a
        /// valid index clones that child as a template.
        /// </summary>
        internal UserScript CreateNewEventScript(int index)
        {
            if (index < 0 || index >= Children.Count)
            {
                return CreateEventScript();
            }
            return CreateNewEventScript(Children[index]);
        }

        /// <summary>
        /// A default event script gets a unique name, a 1000 Interval and starts enabled.
        /// </summary>
        private EventScript CreateEventScript()
        {
            var eventScript = new EventScript(GenerateChildEventScriptDefaultUniqueName())
            {
                Interval = 1000,
                IsEnable = true,
            };
            return eventScript;
        }

        /// <summary>
        /// Clones the template and clears its ScriptContent and, for an EventScript, its
        /// Expression, so only the settings carry over. A null template gives a default script.
        /// With isGenerateUniqueName false the clone keeps the template's name.
        /// </summary>
        internal UserScript CreateNewEventScript(EventUserScriptViewModel eventUserScriptViewModel,bool isGenerateUniqueName = true)
        {
            if (eventUserScriptViewModel == null)
            {
                return CreateEventScript();
            }

            UserScript tmpUserScript = eventUserScriptViewModel.Clone();
            tmpUserScript.ScriptContent = "";
            if (tmpUserScript is EventScript)
                ((EventScript)tmpUserScript).Expression = "";
            if (isGenerateUniqueName)
            {
                string newName = GenerateChildEventScriptDefaultUniqueName(eventUserScriptViewModel.Name);
                tmpUserScript.Name = newName;
                // If the name derived from the template comes back unchanged, the generic default
                // base name is used instead, so the clone never shares the template's name.
                if (tmpUserScript.Name == eventUserScriptViewModel.Name)
                {
                    tmpUserScript.Name = GenerateChildEventScriptDefaultUniqueName();
                }
            }
            return tmpUserScript;
        }


        
        /// <summary>
        /// Empties the caller's selectedModels list while deleting. Items that are not event
        /// scripts, or are not in Children, are just dropped from the list. Returns the child now
        /// at the last examined index, clamped to the end, or null. For example, with A, B, C,
        /// deleting B returns C and deleting C returns B.
        /// </summary>
        public EventUserScriptViewModel DeleteEventScript(IList selectedModels)
        {
            int selectedIndex = -1;
            while (selectedModels.Count > 0)
            {
                var selectedModel = selectedModels[0] as EventUserScriptViewModel;
                if (selectedModel != null)
                {
                    selectedIndex = Children.IndexOf(selectedModel);
                    if (selectedIndex >= 0)
                    {
                        // If removing from Children also shrinks selectedModels (for example, a
                        // selection bound to the same items), the count changes. In that case the
                        // item is not removed a second time, which would drop the next selection.
                        int tmpSelectedModelCt = selectedModels.Count;
                        EventUserScriptViewModels.Remove(selectedModel.Name);
                        Children.RemoveAt(selectedIndex);
                        if (tmpSelectedModelCt == selectedModels.Count)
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
            IsEditing = true;
            IsChanged = true;
            if (selectedIndex >= Children.Count)
            {
                selectedIndex = Children.Count - 1;
            }
            // selectedIndex can be -1 when the last examined item was not found or nothing was
            // selected, and then null is returned.
            return selectedIndex >= 0 ? Children[selectedIndex] : null;
        }

        public void Save()
        {
            Save(true);
        }

        /// <summary>
        /// Syncs first so IsChanged reflects pending edits. When there are changes, optionally has
        /// the applet save, then rebuilds the cross-reference index and clears IsChanged. Replace
        /// passes false to update only the model and index.
        /// </summary>
        private void Save(bool presist)
        {
            SaveChanged();

            if (IsChanged)
            {
                if (presist)
                {
                    _userScriptGroup.UserScriptAppletContext.UserScriptApplet.OnSave();
                }
                UpdateVariableRefenceIndex();
                IsChanged = false;
            }
        }

        

        /// <summary>
        /// Copies the editor text into whichever script OpenScriptEditView last stored in
        /// EventUserScriptViewModel.
        /// </summary>
        public void OnTextSave(object sender, EventArgs e)
        {
            EventUserScriptViewModel.ScriptContent = _scriptWindow.ScriptContent;
        }

        /// <summary>
        /// Saves the variable, alarm, database-access and, when present, IO device configuration
        /// before the script editor opens.
        /// </summary>
        private void SaveForScriptEditView()
        {
            var varConfig =
              VariableGroupViewModel.GetInstance(ProjectConfigManager.GetInstance("Var") as VariableGroup);
            varConfig.SaveAll(true);
            var almConfig =
             AlarmGroupViewModel.GetInstance(ProjectConfigManager.GetInstance("Alarm") as AlarmGroup);
            almConfig.SaveAll();
            var dbacsConfig = DbAccessGroupViewModel.GetInstance(ProjectConfigManager.GetInstance("DbAccess") as DbGroup);
            dbacsConfig.Save();
            var ioDevConfig = CommonInstance.IoDevCommand;
            if (ioDevConfig != null)
            {
                ioDevConfig.SaveAll();
            }
        }

        /// <summary>
        /// True only when the content is non-blank and DecryptString finishes without throwing; any
        /// exception is swallowed and counts as false.
        /// </summary>
        internal bool CanDecrypt(string content)
        {
            if (string.IsNullOrWhiteSpace(content))
                return false;
            bool res = false;
            Encrypt eny = new Encrypt();
            try
            {
                eny.DecryptString(content, UserScript.EncryptKey, UserScript.EncryptCIV);
                res = true;
            }
            catch (System.Exception)
            {

            }
            return res;
        }

        /// <summary>
        /// A script with no expression is refused with a message. Content that decrypts returns
        /// without opening an editor. Otherwise the other configurations are saved, the target
        /// script is recorded for OnTextSave, and a modal editor owned by the main window is shown.
        /// </summary>
        public void OpenScriptEditView(EventUserScriptViewModel eventUserScriptViewModel, EventUserScriptView view)
        {
            if (string.IsNullOrEmpty(eventUserScriptViewModel.Expression))
            {
                MessageBox.Show(LantaDex.RTDB.Config.Resources.Resource.YouShouldFirstEditExpression);
                return;
            }

            if (CanDecrypt(eventUserScriptViewModel.ScriptContentTotled))
            {
                return;
            }

            SaveForScriptEditView();

            EventUserScriptViewModel = eventUserScriptViewModel;
            _scriptWindow = new ScriptEditWindow();
            _scriptWindow.OnTextSaveEvent += OnTextSave;
            _scriptWindow.Initialize(eventUserScriptViewModel.Name, "DataChangedOrTimeout", UserScriptGroup.UserScriptAppletContext.UserScriptApplet.ProjectContext.ProgramInterface, eventUserScriptViewModel.ScriptContentTotled, true);
            _scriptWindow.Owner = Application.Current.MainWindow;
            _scriptWindow.ShowDialog();
        }
        public void OpenExpressionEditView(EventUserScriptViewModel eventUserScriptViewModel, EventUserScriptView view)
        {
            if (eventUserScriptViewModel == null)
                return;
            // Opens the expression picker on the current expression; the scope string is passed
            // through unchanged.
            ExpressionEditor editor = new ExpressionEditor(_userScriptGroup.UserScriptAppletContext.UserScriptApplet.ProjectContext.ProgramInterface, eventUserScriptViewModel.Expression, "Sys,Var,Alarm,IO") { Owner =  Application.Current.MainWindow};
            editor.SetSelectPath(eventUserScriptViewModel.Expression);
            // Only an OK result (true) writes back; a cancelled or closed dialog leaves the
            // expression as it was.
            if (editor.ShowDialog() == true)
            {
                eventUserScriptViewModel.Expression = editor.ResultExpression;
            }
        }
        
        /// <summary>
        /// Rebuilds both child collections from the model's EventScripts. Two scripts whose names
        /// differ only by case make the dictionary Add throw. IsChanged (and with it IsEditing)
        /// ends false because the view now matches the model.
        /// </summary>
        private void Init()
        {
            Children.Clear();
            EventUserScriptViewModels.Clear();
            foreach (EventScript ct in UserScriptGroup.ChildUserScripts.OfType<EventScript>())
            {
                var o = new EventUserScriptViewModel(ct, this);
                Children.Add(o);
                EventUserScriptViewModels.Add(o.Name, o);
            }
            Children.ClearBuffer();
            IsChanged = false;
        }

        /// <summary>
        /// Null or empty names are reported as absent; other lookups ignore case.
        /// </summary>
        public bool IsContainsName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return false;
            else
                return EventUserScriptViewModels.ContainsKey(name);
        }

        /// <summary>
        /// An empty base is replaced by the resource default name, and then passed through
        /// ConverHelper.SpiltName before uniqueness is checked.
        /// </summary>
        internal string GenerateChildEventScriptDefaultUniqueName(string basename ="")
        {
            if (basename == "")
                basename = Resources.Resource.ExpressionScript1;
            basename = ConverHelper.SpiltName(basename, "");
            return GenerateChildDefaultUniqueName(basename);
        }

        /// <summary>
        /// Tries the base name, then base plus 1, 2 and so on, until the name is free. For example,
        /// with "X" and "X1" taken the result is "X2". A root group (no parent) must also avoid its
        /// timer script names; every group must avoid its subgroup names. The loop has no upper
        /// bound.
        /// </summary>
        private string GenerateChildDefaultUniqueName(string baseName)
        {
            string res;
            string testName = baseName;
            int index = 1;

            while (true)
            {
                if (_userScriptGroup.ParentGroup == null)
                {
                    if (!EventUserScriptViewModels.ContainsKey(testName) && !TimerUserScriptGroupViewModel.GetInstance(UserScriptGroup).TimerUserScriptViewModels.ContainsKey(testName) && _userScriptGroup.ChildUserScriptGroups[testName] == null)
                    {
                        res = testName;
                        break;
                    }
                }
                else
                {
                    if (!EventUserScriptViewModels.ContainsKey(testName) && _userScriptGroup.ChildUserScriptGroups[testName] == null)
                    {
                        res = testName;
                        break;
                    }
                }
                testName = string.Format("{0}{1}", baseName, index);
                index++;
            }
            return res;
        }


        public DIAView.Common.CrossReferenceModel.Model.CrossRefModel Search()
        {
            // The root group node is named "EventScript" with the resource display name; a
            // subgroup node uses its own name and records its parent's path.
            DIAView.Common.CrossReferenceModel.Model.CrossRefModel res = new DIAView.Common.CrossReferenceModel.Model.CrossRefModel(_userScriptGroup.ParentGroup == null ? "EventScript" : _userScriptGroup.Name)
            {
                ModelInfo = new DIAView.Common.CrossReferenceModel.Model.ModelInfo
                {
                    IsObj = true,
                    TypeInfo = new DIAView.Common.CrossReferenceModel.Model.TypeInfo
                    {
                        DisplayName = _userScriptGroup.ParentGroup == null ? Resources.Resource.ExpressionScript : _userScriptGroup.Name,
                        DisplayType = "EventUserScript"
                    },
                    ParentAbsolutePath = _userScriptGroup.ParentGroup == null ? null : _userScriptGroup.ParentGroup.AbsolutePath
                }
            };

            foreach (EventUserScriptViewModel userScriptViewModel in Children)
            {
                DIAView.Common.CrossReferenceModel.Model.CrossRefModel tmp = userScriptViewModel.Search();
                if (tmp != null)
                {
                    res.Children.Add(tmp);
                }
            }

            // Subgroups are searched through their shared cached instances, so results reflect any
            // unsaved edits held there.
            foreach (UserScriptGroup userScriptGroup in _userScriptGroup.ChildUserScriptGroups)
            {
                DIAView.Common.CrossReferenceModel.Model.CrossRefModel tmp = GetInstance(userScriptGroup).Search();
                if (tmp != null)
                {
                    res.Children.Add(tmp);
                }
            }

            // A group with no matching scripts anywhere below it returns null and so drops out of
            // the reference tree.
            return res.Children.Count == 0 ? null : res;
        }

        public bool Replace(DIAView.Common.CrossReferenceModel.Model.CrossRefModel node)
        {
            foreach (DIAView.Common.CrossReferenceModel.Model.CrossRefModel tmpNode in node.Children)
            {
                // Nodes typed "EventUserScript" are subgroups, as built by Search, and are handed
                // to that subgroup's instance by name. Other nodes are scripts matched by name
                // ignoring case; unknown names are skipped.
                if (tmpNode.ModelInfo.TypeInfo.DisplayType == "EventUserScript")
                {
                    GetInstance(_userScriptGroup.ChildUserScriptGroups[tmpNode.Name]).Replace(tmpNode);
                }
                else
                {
                    if (EventUserScriptViewModels.ContainsKey(tmpNode.Name))
                    {
                        EventUserScriptViewModels[tmpNode.Name].Replace(tmpNode);
                    }
                }
            }
            // Saved without persisting the applet, so only the model and the cross-reference index
            // are refreshed. The method always returns true.
            Save(false);

            return true;
        }

        /// <summary>
        /// Same dispatch as the single-argument Replace, with replaceInfo passed down to every
        /// subgroup and script.
        /// </summary>
        public bool Replace(DIAView.Common.CrossReferenceModel.Model.CrossRefModel node, DIAView.Common.CrossReferenceModel.Model.ReplaceInfoModel replaceInfo)
        {
            foreach (DIAView.Common.CrossReferenceModel.Model.CrossRefModel tmpNode in node.Children)
            {
                if (tmpNode.ModelInfo.TypeInfo.DisplayType == "EventUserScript")
                {
                    GetInstance(_userScriptGroup.ChildUserScriptGroups[tmpNode.Name]).Replace(tmpNode,replaceInfo);
                }
                else
                {
                    if (EventUserScriptViewModels.ContainsKey(tmpNode.Name))
                    {
                        EventUserScriptViewModels[tmpNode.Name].Replace(tmpNode, replaceInfo);
                    }
                }
            }
            Save(false);

            return true;
        }

        /// <summary>
        /// Set by edits and by IsChanged, passed to the cache lookup, and reset to false after each
        /// lookup or index update.
        /// </summary>
        [DefaultValue(false)]
        public bool IsEditing { get; set; }
        #region ISearchVariable 成员

        public DIAView.Common.CrossReferenceModel.Model.CrossRefModel SearchVariable()
        {
            var res = GetVariableCrossRefModel();
            return res;
        }

        /// <summary>
        /// The cache key is "EventScript" for the root and "EventScript." plus the absolute path
        /// otherwise, e.g. "EventScript.Root.A". The cached node holds only this group's scripts. A
        /// new node is then built from those cached script entries plus a live Search of each
        /// subgroup, so subgroup results are never taken from this group's cache entry.
        /// </summary>
        private DIAView.Common.CrossReferenceModel.Model.CrossRefModel GetVariableCrossRefModel()
        {
            string eventScriptPath = _userScriptGroup.ParentGroup == null ? "EventScript" : _userScriptGroup.Name;
            string cacheKey = _userScriptGroup.ParentGroup == null ? "EventScript" : "EventScript." + _userScriptGroup.AbsolutePath;
            var cacheModel =
                DIAView.Common.CrossReferenceModel.CrossRefCacheHelper.GetInstance().GetCrossRefIndex("Script",
                    cacheKey,
                    () =>
                    {
                        DIAView.Common.CrossReferenceModel.Model.CrossRefModel res =
              new DIAView.Common.CrossReferenceModel.Model.CrossRefModel(eventScriptPath)
              {
                  ModelInfo =
                      new DIAView.Common.CrossReferenceModel.Model.ModelInfo
                      {
                          IsObj = true,
                          TypeInfo =
                              new DIAView.Common.CrossReferenceModel.Model.TypeInfo
                              {
                                  DisplayName =
                                      _userScriptGroup.ParentGroup == null ? Resources.Resource.ExpressionScript : _userScriptGroup.Name,
                                  DisplayType = "EventUserScript"
                              },
                          ParentAbsolutePath = _userScriptGroup.ParentGroup == null ? null : _userScriptGroup.ParentGroup.AbsolutePath
                      }
              };

                        foreach (EventUserScriptViewModel userScriptViewModel in Children)
                        {
                            var temp = userScriptViewModel.Search();
                            if (temp != null)
                            {
                                res.Children.Add(temp);
                            }
                        }

                        return res;
                    },
                    IsEditing);
            IsEditing = false;
            var cacheModelTemp = new DIAView.Common.CrossReferenceModel.Model.CrossRefModel(eventScriptPath)
            {
                ModelInfo =
                      new DIAView.Common.CrossReferenceModel.Model.ModelInfo
                      {
                          IsObj = true,
                          TypeInfo =
                              new DIAView.Common.CrossReferenceModel.Model.TypeInfo
                              {
                                  DisplayName =
                                      _userScriptGroup.ParentGroup == null ? Resources.Resource.ExpressionScript : _userScriptGroup.Name,
                                  DisplayType = "EventUserScript"
                              },
                          ParentAbsolutePath = _userScriptGroup.ParentGroup == null ? null : _userScriptGroup.ParentGroup.AbsolutePath
                      }
            };
            if (cacheModel != null)
            {
                foreach (var childModel in cacheModel.Children)
                {
                    // Subgroup nodes are skipped here because the subgroups are added again below
                    // from a live search.
                    if (childModel != null && childModel.ModelInfo.TypeInfo.DisplayType != "EventUserScript")
                        cacheModelTemp.Children.Add(childModel);
                }
            }
            foreach (UserScriptGroup userScriptGroup in _userScriptGroup.ChildUserScriptGroups)
            {
                DIAView.Common.CrossReferenceModel.Model.CrossRefModel temp = GetInstance(userScriptGroup).Search();
                if (temp != null)
                {
                    cacheModelTemp.Children.Add(temp);
                }
            }

            // Null when the group has no script references and no subgroup results.
            var res = cacheModelTemp.Children.Count == 0 ? null : cacheModelTemp;

            return res;
        }

        /// <summary>
        /// Uses the same key as GetVariableCrossRefModel and hands it that method as the factory,
        /// so the cached entry is rebuilt from the current Children.
        /// </summary>
        public void UpdateVariableRefenceIndex()
        {
            string eventScriptPath = _userScriptGroup.ParentGroup == null ? "EventScript" : "EventScript." + _userScriptGroup.AbsolutePath;
            DIAView.Common.CrossReferenceModel.CrossRefCacheHelper.GetInstance().UpdateCrossIndex("Script",
                    eventScriptPath,
                    () => this.GetVariableCrossRefModel()
                    );
            IsEditing = false;
        }
        #endregion

        /// <summary>
        /// Shared cache of group view models keyed by AbsolutePath, compared case-sensitively,
        /// unlike script names. Only GetInstance takes SynLockObject; rename handling, Close and
        /// ClearStaticInstance change it without the lock.
        /// </summary>
        private static Dictionary<string, EventUserScriptGroupViewModel> InstanceDictionary = new Dictionary<string, EventUserScriptGroupViewModel>();
        private static readonly object SynLockObject = new object();

    }
}
