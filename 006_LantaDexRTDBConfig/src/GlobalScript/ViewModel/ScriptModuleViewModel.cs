/*
 * Wraps a global script module for editing. One view model per module name is kept in a
 * lock-guarded static cache. The module's functions are mirrored as child view models, held both
 * in an ordered collection and in a case-insensitive name lookup. Add, insert and delete keep both
 * collections in step, then mark the module changed, which copies the children back into the
 * model's function list. Editing a function opens a modal script window, checks the declared type
 * and name on each editor save, and writes the text back only if the last check passed. Saving
 * persists through the parent group and refreshes a cached variable cross-reference index used by
 * search and replace.
 */
using Delta.Windows.ControlCommon;
using DIAView.Common;
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.CrossReferenceModel.Interface;
using DIAView.Common.CrossReferenceModel.Model;
using DIAView.Common.Helpers;
using DIAView.Common.Log;
using DIAView.Common.Project;
using DiaView.CodeEditWindow;
using LantaDex.RTDB.Config.Alarm.ViewModel;
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.DatabaseAccess.ViewModel;
using LantaDex.RTDB.Config.Resources;
using LantaDex.RTDB.Config.Variable.ViewModel;
using SCADA.RTDB.Model;
using SCADA.RTDB.Model.Alarm;
using SCADA.RTDB.Model.Database;
using SCADA.RTDB.Model.GlobalScript;
using SCADA.RTDB.Model.Variable;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;

namespace LantaDex.RTDB.Config.GlobalScript.ViewModel
{
    public class ScriptModuleViewModel : NotificationObject, ISearchReference, ISearchVariable, ISingleReplaceRef
    {
        #region static fields for singleton realted

        /// <summary>
        /// Keyed by module name and guarded by SynLockObject; GetInstance reuses an entry only
        /// while it still wraps the very same ScriptModule object.
        /// </summary>
        static Dictionary<string, ScriptModuleViewModel> InstanceDictionary = new Dictionary<string, ScriptModuleViewModel>();
        static object SynLockObject = new object();

        #endregion

        #region private fields

        /// <summary>
        /// Backing model; the public setter ignores null, so once set it stays non-null through
        /// that path.
        /// </summary>
        private ScriptModule _scriptModule;

        /// <summary>
        /// 所有ChildrenViewModel 的集合
        /// </summary>
        private BufferedObservableCollection<ScriptFunctionViewModel> _children;

        /// <summary>
        /// Case-insensitive twin of Children used for name checks and replace lookups; add, insert,
        /// delete and Init update it alongside Children.
        /// </summary>
        private Dictionary<string, ScriptFunctionViewModel> _scriptFunction;

        /// <summary>
        /// 脚本模块是否改变
        /// </summary>
        private bool _isChanged;


        /// <summary>
        /// Window from the most recent OpenScriptEditView; its save handler is detached in the
        /// finally block there, in Close and in ClearStaticInstance.
        /// </summary>
        private DiaView.CodeEditWindow.ScriptEditWindow _scriptWindow;

        /// <summary>
        /// Snapshot built from the module the first time IsChanged becomes true; Close rebuilds the
        /// module's function list from it when closing with unsaved changes, and it is dropped once
        /// IsChanged goes false.
        /// </summary>
        private ScriptModuleViewModel _notSaveGroupViewModel;

        /// <summary>
        /// Set only after Init, so the IsChanged = false inside Init neither builds a snapshot nor
        /// syncs; this also keeps the snapshot's own constructor from recursing.
        /// </summary>
        private readonly bool _isLoaded;

        /// <summary>
        /// Guards the IsChanged setter against starting another sync while SynGroupViewModel is
        /// running.
        /// </summary>
        private bool _isSyn = false;

        /// <summary>
        /// Null until the editor's save event fires, so a null after the dialog closes means
        /// nothing was saved there.
        /// </summary>
        private string _scriptContentCache;// 和模型同步的时候使用的临时脚本的值

        #endregion

        #region public properties

        /// <summary>
        /// 脚本的模型
        /// </summary>
        public ScriptModule ScriptModule
        {
            get
            {
                return this._scriptModule;
            }
            set
            {
                if (value != null)
                {
                    this._scriptModule = value;
                    RaisePropertyChanged("ScriptModule");
                }
            }
        }

        /// <summary>
        /// add for close all edit tabs
        /// </summary>
        internal static void ClearStaticInstance()
        {
            // Each cached instance's save handler is removed before the cache is emptied, so open
            // windows stop calling back into dropped view models.
            lock (SynLockObject)
            {
                foreach (var groupViewModel in InstanceDictionary.Values)
                {
                    if (groupViewModel._scriptWindow != null)
                    {
                        groupViewModel._scriptWindow.OnTextSaveEvent -= new ScriptEditWindow.TextSaveEventHandle(groupViewModel.OnTextSave);
                    }
                }
                InstanceDictionary.Clear();
            }
        }
        /// <summary>
        /// 所有ScriptFunctionViewModel对象集合
        /// </summary>
        public BufferedObservableCollection<ScriptFunctionViewModel> Children
        {
            get
            {
                // Created lazily; Init clears and refills it from the model.
                return this._children ?? (this._children = new BufferedObservableCollection<ScriptFunctionViewModel>());
            }
        }

        public Dictionary<string, ScriptFunctionViewModel> ScriptFunctions
        {
            get
            {
                // InvariantCultureIgnoreCase means "Method" and "method" are the same key, so they
                // cannot coexist.
                return _scriptFunction ?? (_scriptFunction = new Dictionary<string, ScriptFunctionViewModel>(StringComparer.InvariantCultureIgnoreCase));
            }
        }
        /// <summary>
        /// 脚本模块是否改变
        /// </summary>
        public bool IsChanged
        {
            get
            {
                return this._isChanged;
            }
            set
            {
                // IsEditing follows IsChanged; it is handed to the cross-reference cache and reset
                // there after each query.
                this._isChanged = value;
                this.IsEditing = value;
                // While the constructor is still running, only the flags and the notification
                // change.
                if (this._isLoaded)
                {
                    if (this._isChanged)
                    {
                        if (this._notSaveGroupViewModel == null)
                        {
                            this._notSaveGroupViewModel = new ScriptModuleViewModel(this.ScriptModule);
                        }
                        if (!this._isSyn)
                        {
                            // Pushes the current children's functions into ScriptModule.Functions
                            // so the model reflects every edit immediately.
                            this.SynGroupViewModel(this);
                        }
                    }
                    else
                    {
                        this._notSaveGroupViewModel = null;
                    }
                }
                this.RaisePropertyChanged("IsChanged");
            }
        }

        #endregion



        /// <summary>
        /// Initializes a new instance of the <see cref="ScriptModuleViewModel"/> class.
        /// </summary>
        /// <param name="scriptModule">The script module.</param>
        ScriptModuleViewModel(ScriptModule scriptModule)
        {
            // Init must run before _isLoaded is set, or loading would trigger a snapshot and a
            // sync.
            this._scriptModule = scriptModule;
            Init();
            this._isLoaded = true;
        }

        public static ScriptModuleViewModel GetInstance(ScriptModule scriptModule,bool isNewInstance = false)
        {
            // A requested new instance bypasses the cache and is never registered, but its Close
            // still removes whatever cached entry shares the module's name.
            if (isNewInstance) return new ScriptModuleViewModel(scriptModule);
            else
            {
                lock (SynLockObject)
                {
                    // Example: "A" is cached for module object X; a call with a different object Y
                    // also named "A" removes X's entry, then creates and caches a view model for
                    // Y.
                    if (InstanceDictionary.ContainsKey(scriptModule.Name))
                    {
                        var original = InstanceDictionary[scriptModule.Name];
                        if (original.ScriptModule == scriptModule)
                        {
                            return original;
                        }
                        InstanceDictionary.Remove(scriptModule.Name);
                    }
                    var scriptModuleViewModel = new ScriptModuleViewModel(scriptModule);
                    InstanceDictionary.Add(scriptModule.Name, scriptModuleViewModel);
                    return scriptModuleViewModel;
                }
            }
        }

        #region public Methods


        /// <summary>
        /// 关闭
        /// </summary>
        public void Close()
        {
            // Detach first so a still-open editor no longer reaches this instance.
            if (this._scriptWindow != null)
            {
                this._scriptWindow.OnTextSaveEvent -= new ScriptEditWindow.TextSaveEventHandle(this.OnTextSave);
            }
            // Unsaved changes are rolled back by rewriting the module's function list from the
            // snapshot taken when editing began.
            if (this.IsChanged && this._notSaveGroupViewModel != null)
            {
                SynGroupViewModel(this._notSaveGroupViewModel);
                this._notSaveGroupViewModel = null;
            }

            lock(SynLockObject)            
            {
                // Removal is by name, so this also evicts a cached entry that is a different
                // instance wrapping the same module name.
                if(this._scriptModule!= null && InstanceDictionary.ContainsKey( this._scriptModule.Name))
                {
                    InstanceDictionary.Remove(this._scriptModule.Name);
                }
            }
        }
        /// <summary>
        /// Rebuilds the given view model's ScriptModule.Functions in display order. Each child
        /// saves first so its ScriptFunction carries the current edits. Iteration runs over a
        /// copied list of the children.
        /// </summary>
        public void SynGroupViewModel(ScriptModuleViewModel groupViewModel)
        {
            // The guard is set on this instance even when the target is another view model, such
            // as the snapshot during Close.
            _isSyn = true;
            groupViewModel.ScriptModule.Functions.Clear();
            var scriptFunctionViewModels = groupViewModel.Children.ToList();
            foreach (var scriptFunctionViewModel in scriptFunctionViewModels)
            {
                scriptFunctionViewModel.Save();
                groupViewModel.ScriptModule.Functions.Add(scriptFunctionViewModel.ScriptFunction);
            }
            _isSyn = false;
        }

        /// <summary>
        /// 添加子对象到指定的索引处
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public ScriptFunctionViewModel AddScriptFunction(int index)
        {
            // An in-range index yields a blanked, uniquely named copy of that child; any other
            // index yields a fresh function named from "Method".
            var newScriptFunction = CreateNewscriptFunction(index);
            var scriptFunctionViewModel = new ScriptFunctionViewModel(newScriptFunction, this);
            // Copies the display type of the function at index into the new one.
            if (index >= 0 && index <= this.Children.Count)
            {
                scriptFunctionViewModel.DisplayScriptType = this.Children[index].DisplayScriptType;
                // Content is cleared again after the display type is assigned.
                scriptFunctionViewModel.ScriptContent = string.Empty; // 和它类型一样的，并且它在它的前面
            }
            try
            {
                // The new function is always appended at the end, whatever the index; the index
                // only chooses the template.
                this.Children.Add(scriptFunctionViewModel);
                if(!ScriptFunctions.ContainsKey( scriptFunctionViewModel.Name))
                {
                    ScriptFunctions.Add(scriptFunctionViewModel.Name, scriptFunctionViewModel);
                }
            }
            catch (System.Exception ex)
            {
                // A failure is only logged; the flush and change marking below still run.
                Logger.Warn(ex.Message + Environment.NewLine + ex.StackTrace);
            }
            this.Children.Flush();
            // Marking changed syncs the new child into the module's function list.
            this.IsChanged = true;
            this.IsEditing = true;
            return scriptFunctionViewModel;
        }
        /// <summary>
        /// 添加一个子对象到子对象集合中
        /// </summary>
        /// <param name="selectedModels">The selected models.</param>
        /// <returns>新加的对象</returns>
        public ScriptFunctionViewModel InsertScriptFunction(IList selectedModels)
        {
            // With no selection, the new function goes to position 0 as a fresh function.
            int index = 0;
            // 如果选择的是一个脚本函数并且不是第一个那么创建的脚本应该和上一个的类型一样，并且创建在 选择的脚本的后面
            if (selectedModels.Count == 1 && selectedModels.OfType<ScriptFunctionViewModel>().Any() == false)
            {
                // The single selected item is not a function (e.g. the module node), so a copy of
                // the last function is appended; an empty list gives index -1 and a fresh
                // function.
                return AddScriptFunction(this.Children.Count - 1);
            }
            else
            {
                if (selectedModels.Count > 0)
                {
                    // The copy is inserted at the last selected function's position, i.e. before
                    // it. Example: selection ends at position 3, so the copy lands at 3 and the
                    // original moves to 4.
                    index = this.Children.IndexOf(selectedModels.OfType<ScriptFunctionViewModel>().Last());
                }
                var newScriptFunction = CreateNewscriptFunction(index);
                var scriptFunctionViewModel = new ScriptFunctionViewModel(newScriptFunction, this);
                // Unlike AddScriptFunction, position 0 skips copying the display type.
                if (index > 0 && index <= this.Children.Count)
                {
                    scriptFunctionViewModel.DisplayScriptType = this.Children[index].DisplayScriptType;
                    scriptFunctionViewModel.ScriptContent = string.Empty;// 和它类型一样的，并且它在它的前面
                }
                // The name lookup is updated before the insert.
                if(!ScriptFunctions.ContainsKey(scriptFunctionViewModel.Name))
                {
                    ScriptFunctions.Add(scriptFunctionViewModel.Name, scriptFunctionViewModel);
                }
                this.Children.Insert(index, scriptFunctionViewModel);
                this.Children.Flush();
                this.IsChanged = true;
                this.IsEditing = true;
                return scriptFunctionViewModel;
            }
        }

        /// <summary>
        /// 创建一个指定索引处对象上的副本
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        internal ScriptFunction CreateNewscriptFunction(int index)
        {
            // Negative, too large and empty-list cases all produce a fresh function rather than a
            // copy.
            if (index < 0 || index >= this.Children.Count)
            {
                return CreateScriptFunction();
            }
            return this.CreateNewscriptFunction(this.Children[index], true);
        }

        private ScriptFunction CreateScriptFunction()
        {
            // Name comes from the "Method" base; the other two constructor arguments are empty
            // strings.
            return new ScriptFunction(GenerateChildScriptFunctionDefaultUniqueName(""), "", "");
        }
        /// <summary>
        /// 创建一个对象上的副本
        /// 并且对这个类中的所有属性
        /// 的值都是初始化或者果有跟父类相关的属性，那么要另外考虑的。
        /// 都重新初始化及相应子对象集合
        /// </summary>
        /// <param name="scriptFunctionViewModel">The script function item view model.</param>
        /// <param name="isGenerateUniqueName"></param>
        /// <returns></returns>
        internal ScriptFunction CreateNewscriptFunction(ScriptFunctionViewModel scriptFunctionViewModel, bool isGenerateUniqueName = true)
        {
            // A null template also gives a fresh function.
            if (scriptFunctionViewModel == null)
            {
                return CreateScriptFunction();
            }
            var newScriptFunction = scriptFunctionViewModel.Clone();
            newScriptFunction.Content = string.Empty; // 复制内容和备注为空。--与变量组视图交互保持一致
            newScriptFunction.Description = string.Empty;

            if (isGenerateUniqueName)
            {
                // The unique name is derived from the source function's name.
                var newName = GenerateChildScriptFunctionDefaultUniqueName(scriptFunctionViewModel.Name);
                newScriptFunction.Name = newName;
                // When the derived name equals the source name, it falls back to a "Method"-based
                // name, so a copy never shares its source's name.
                if (newScriptFunction.Name == scriptFunctionViewModel.Name)
                {
                    newScriptFunction.Name = GenerateChildScriptFunctionDefaultUniqueName("");
                }
            }

            return newScriptFunction;
        }

        /// <summary>
        /// 删除子对象
        /// </summary>
        /// <param name="selectedModels">The selected models.</param>
        /// <returns></returns>
        public ScriptFunctionViewModel DeleteScriptFunction(IList selectedModels)
        {
            // Consumes selectedModels entirely: each pass handles entry 0 and removes it unless
            // removing from Children already did. The result is the function now at the last
            // removed position, or null.
            int index = -1;
            while (selectedModels.Count > 0)
            {
                var scriptFunctionViewModel = selectedModels[0] as ScriptFunctionViewModel;
                if (scriptFunctionViewModel != null)
                {
                    index = this.Children.IndexOf(scriptFunctionViewModel);
                    if (index >= 0)
                    {
                        var selectedCount = selectedModels.Count;
                        
                        ScriptFunctions.Remove(scriptFunctionViewModel.Name);
                        this.Children.RemoveAt(index);

                        // A selection list tied to Children drops the entry itself; removing again
                        // would skip the next selected item.
                        if (selectedCount == selectedModels.Count) // 如果没有移除元素
                        {
                            selectedModels.RemoveAt(0);
                        }
                    }
                    else
                    {
                        // 模型中不存在该元素移除
                        selectedModels.RemoveAt(0);
                    }
                }
                else
                {
                    selectedModels.RemoveAt(0);
                }
            }

            this.Children.Flush();
            // Marked changed even when nothing was removed.
            this.IsChanged = true;
            this.IsEditing = true;

            // Example: deleting position 4 of 5 leaves 4 children, so index clamps to 3 and the
            // new last function is returned; an empty list yields -1 and null.
            if (index >= this.Children.Count)
            {
                index = this.Children.Count - 1;
            }

            return index >= 0 ? this.Children[index] : null;
        }

        /// <summary>
        /// 保存脚本模块
        /// </summary>
        public void Save()
        {
            Save(true);
        }

        /// <summary>
        /// Does nothing unless IsChanged. Persisting stamps the modification date and saves through
        /// the parent group. Either way, the cross-reference index is refreshed and IsChanged is
        /// cleared, which drops the snapshot.
        /// </summary>
        void Save(bool presist)
        {
            if (this.IsChanged)
            {
                if (presist)
                {
                    this._scriptModule.ModificationTime = DateTime.Now.ToString("yyyy-MM-dd");
                    this._scriptModule.ParentGroup.Save(this._scriptModule);
                }
                UpdateVariableRefenceIndex();
                this.IsChanged = false;
                
            }
        }

        /// <summary>
        /// 当脚本编辑器保存时候的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnTextSave(object sender, EventArgs e)
        {
            // Runs on each editor save while the dialog is open; the last save's text and check
            // result decide what OpenScriptEditView applies.
            _scriptContentCache = _scriptWindow.ScriptContent;
            string message;
            if(!GlobalFunctionDeclareCheck(_scriptContentCache,out message))
            {
                _globalCheckResult = false;
            }
            else
            {
                _globalCheckResult = true;
            }
        }

        /// <summary>
        /// 保存脚本编辑的时候需要的相关操作
        /// </summary>
        private void SaveForScriptEditView()
        {
            // Before the editor opens, pending variable, alarm and database-access edits are saved
            // through their cached view models, plus IO devices when a command object is
            // available.
            var variableGroupViewModel = VariableGroupViewModel.GetInstance(ProjectConfigManager.GetInstance("Var") as VariableGroup, false);
            variableGroupViewModel.SaveAll(true);
            var alarmGroupViewModel = AlarmGroupViewModel.GetInstance(ProjectConfigManager.GetInstance("Alarm") as AlarmGroup, false);
            alarmGroupViewModel.SaveAll();
            var dbAccessGroupViewModel = DbAccessGroupViewModel.GetInstance(ProjectConfigManager.GetInstance("DbAccess") as DbGroup, false);
            dbAccessGroupViewModel.Save();
            var iDevCommand = CommonInstance.IoDevCommand;
            if (iDevCommand != null)
            {
                iDevCommand.SaveAll();              
            }
        }

        /// <summary>
        /// 打开脚本编辑界面
        /// </summary>
        /// <param name="scriptFunctionViewModel">The script function item view model.</param>
        public void OpenScriptEditView(ScriptFunctionViewModel scriptFunctionViewModel)
        {
            SaveForScriptEditView();

            // Per-session state is reset so a previous session's text or failed check cannot leak
            // into this one.
            _scriptContentCache = null;
            _funcType = "";
            _funcName = "";
            _globalCheckResult = true;

            try
            {
                var displayScriptType = scriptFunctionViewModel.DisplayScriptType;
                _funcType = displayScriptType;
                _funcName = scriptFunctionViewModel.Name;
                _scriptWindow = new ScriptEditWindow();
                _scriptWindow.OnTextSaveEvent += new ScriptEditWindow.TextSaveEventHandle(this.OnTextSave);
                // The editor receives the function name, full script, display type, module name
                // and a reference wrapper around this view model.
                _scriptWindow.Initialize(scriptFunctionViewModel.Name,
                                            string.Empty,
                                            ScriptModule.ParentGroup.Applet.ProjectContext.ProgramInterface,
                                            scriptFunctionViewModel.FullScriptContent,
                                            true,
                                            displayScriptType,
                                            ScriptModule.Name,
                                            new CodeEditWindowRef(this));
                _scriptWindow.Owner = System.Windows.Application.Current.MainWindow;
                // Modal; OnTextSave may fire any number of times before it returns.
                _scriptWindow.ShowDialog();
                if (_scriptContentCache != null)
                {
                    // The last editor save failed the declaration check, so its text is discarded
                    // and the function stays as it was.
                    if (!_globalCheckResult)
                    {
                        return;
                    }
                    // Content and text attributes come from the editor, then the description is
                    // refreshed from them.
                    scriptFunctionViewModel.SetContent(this._scriptContentCache, _scriptWindow.ScriptTextAttribute);
                    scriptFunctionViewModel.SetDescription();
                }

            }
            catch (Exception ex)
            {
                Logger.Error("An error occurred while editing the global function." + ex.ToString());
            }
            finally
            {
                _scriptWindow.OnTextSaveEvent -= new ScriptEditWindow.TextSaveEventHandle(this.OnTextSave);
            }
        }

        /// <summary>
        /// Returns true when the script is empty or never uses the session's type keyword.
        /// Otherwise the keyword must be followed by the session's function name, or the user sees
        /// an error box and false is returned.
        /// </summary>
        bool GlobalFunctionDeclareCheck(string script, out string message)
        {
            message = "";
            if (string.IsNullOrEmpty(script))
            {
                return true;
            }
            else
            {
                string pattern;
                string scriptContent = script;
                // Drops everything from each apostrophe to the end of its line; the leading space
                // lets a keyword at the very start match the whitespace prefix.
                Regex commentRegex = new Regex(@"'.{0,}");
                scriptContent = " " + commentRegex.Replace(scriptContent, "");
                // Case-insensitive search for the type keyword, e.g. "Sub", surrounded by
                // whitespace.
                Regex funcRegex = new Regex(@"[\s]+" + _funcType + @"[\s]+", RegexOptions.IgnoreCase);
                if (!funcRegex.IsMatch(scriptContent))
                {
                    return true;
                }
                else
                {
                    var isMatch = false;
                    // Needs "<type> <name>" followed by whitespace or "(". Example: type Sub, name
                    // Calc: " Sub Calc()" passes, while " Sub Other()" fails.
                    pattern = @"[\s]+" + _funcType + @"[\s]{1,}" + _funcName + @"[\s]*[\s(]";
                    Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
                    if (regex.IsMatch(scriptContent))
                    {
                        isMatch = true;
                    }
                    if (!isMatch)
                    {
                        message = "保存失败：函数名称或者方法类型错误";
                        message = Resource.ScriptModule_Message_GlobalFunctionScriptSaveFailed;
                        System.Windows.MessageBox.Show(Application.Current.MainWindow, message, "", MessageBoxButton.OK, MessageBoxImage.Error);
                        Logger.Info(message);
                        return false;
                    }
                }
            }
            return true;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Session values set by OpenScriptEditView and read by GlobalFunctionDeclareCheck and
        /// after the dialog closes.
        /// </summary>
        private string _funcType = "";
        private string _funcName = "";
        private bool _globalCheckResult = true;



        /// <summary>
        /// Rebuilds children and the name lookup from the model, skipping any entry that is not a
        /// ScriptFunction.
        /// </summary>
        private void Init()
        {
            this.Children.Clear();
            ScriptFunctions.Clear();

            foreach (ScriptFunction scriptFunction in this.ScriptModule.Functions.OfType<ScriptFunction>())
            {
                var scriptFun = new ScriptFunctionViewModel(scriptFunction, this);
                this.Children.Add(scriptFun);
                // Two functions whose names differ only by case make Dictionary.Add throw here.
                ScriptFunctions.Add(scriptFun.Name, scriptFun);
            }
            this.Children.ClearBuffer();
            // During construction _isLoaded is still false, so this only clears the flags.
            this.IsChanged = false;
        }


        #endregion

        #region Methods

        /// <summary>
        /// 判断是否含有指定名称
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public bool IsContainsName(string name)
        {
            // Null or empty names are never reported as present; the check ignores case.
            if (string.IsNullOrEmpty(name)) return false;

            return ScriptFunctions.ContainsKey(name);
        }

        /// <summary>
        /// 生成为新脚本创建默认的名称（初始或拷贝的名称）
        /// </summary>
        /// <param name="basename">The basename.</param>
        /// <returns></returns>
        internal string GenerateChildScriptFunctionDefaultUniqueName(string basename = "")
        {
            // An empty base becomes "Method", then passes through ConverHelper.SpiltName before
            // the uniqueness search.
            if (basename == "") basename = "Method";
            basename = ConverHelper.SpiltName(basename);
            return GenerateChildDefaultUniqueName(basename);
        }

        /// <summary>
        /// 在子对象集合中生成独一无二的子名称
        /// </summary>
        /// <param name="baseName">The base name.</param>
        /// <returns></returns>
        private string GenerateChildDefaultUniqueName(string baseName)
        {
            var originalName = baseName;
            string name;
            // A base name that is free is returned as is, even when it equals the module name.
            if (!ScriptFunctions.ContainsKey(originalName))
                name = originalName;
            else
            {
                int index = 1;
                while (true)
                {
                    // Tries base, base1, base2, and so on, skipping names in the lookup or equal
                    // to the module name ignoring case. Example: with Method and Method1 taken,
                    // Method2 is returned.
                    if (!ScriptFunctions.ContainsKey(originalName) && ScriptModule.Name.ToLower() != originalName.ToLower())
                    {
                        name = originalName;
                        break;
                    }
                    originalName = string.Format("{0}{1}", baseName, index);
                    index++;
                }
            }
            return name;
        }


        public CrossRefModel Search()
        {
            // Collects each child's search result under a module node; null when no child
            // contributed.
            CrossRefModel root = new CrossRefModel(this.ScriptModule.Name);
            root.ModelInfo = new ModelInfo()
            {
                IsObj = true,
                TypeInfo = new TypeInfo()
                {
                    DisplayName = this.ScriptModule.Name,
                    DisplayType = "ScriptModule"
                }
            };
            foreach (var item in Children)
            {
                var node = item.Search();
                if (node != null)
                {
                    root.Children.Add(node);
                }
            }
            return root.Children.Count == 0 ? null : root;
        }

        public bool Replace(CrossRefModel node)
        {
            // Only children whose names are in the lookup are updated, then Save persists them if
            // anything marked the module changed; the result is always true.
            foreach (CrossRefModel child in node.Children)
            {
                if (ScriptFunctions.ContainsKey(child.Name))
                {
                    ScriptFunctions[child.Name].Replace(child);
                }
            }
            this.Save();
            return true;
        }

        public bool Replace(CrossRefModel node, ReplaceInfoModel replaceInfo)
        {
            // Same as the overload above, passing replaceInfo to each matching function.
            foreach (CrossRefModel child in node.Children)
            {
                if (ScriptFunctions.ContainsKey(child.Name))
                {
                    ScriptFunctions[child.Name].Replace(child, replaceInfo);
                }
            }
            this.Save();
            return true;
        }

        #endregion

        #region ISearchVariable Members

        /// <summary>
        /// The attribute is only metadata; the auto-property starts false and is set by IsChanged
        /// and the add, insert and delete methods.
        /// </summary>
        [DefaultValue(false)]
        public bool IsEditing
        {
            get;
            set;
        }
        public CrossRefModel SearchVariable()
        {
            var result = GetVariableCrossRefModel();


            
           
            return result;
        }

        private  CrossRefModel GetVariableCrossRefModel()
        {
            var cache = CrossRefCacheHelper.GetInstance();
            // The cache is keyed by "ScriptModule" and the module name; the factory builds the
            // same tree as Search, and IsEditing goes to the cache with it.
            var cachemodel = cache.GetCrossRefIndex("ScriptModule", this.ScriptModule.Name, () =>
                {
                    CrossRefModel root = new CrossRefModel(this.ScriptModule.Name);
                    root.ModelInfo = new ModelInfo()
                    {
                        IsObj = true,
                        TypeInfo = new TypeInfo()
                        {
                            DisplayName = this.ScriptModule.Name,
                            DisplayType = "ScriptModule"
                        }
                    };
                    foreach (var item in Children)
                    {
                        var node = item.Search();
                        if (node != null)
                        {
                            root.Children.Add(node);
                        }
                    }
                    return root.Children.Count == 0 ? null : root;
                }, this.IsEditing);
            // Reset after each query so later lookups pass false until the next edit.
            this.IsEditing = false;
            // Non-null children are copied under a new root, so callers never get the cached root
            // object itself; an empty result becomes null.
            CrossRefModel result = new CrossRefModel(this.ScriptModule.Name);
            result.ModelInfo = new ModelInfo()
            {
                IsObj = true,
                TypeInfo = new TypeInfo()
                {
                    DisplayName = this.ScriptModule.Name,
                    DisplayType = "ScriptModule"
                }
            };
            if (cachemodel != null)
            {
                foreach (var item in cachemodel.Children)
                {
                    if (item != null)
                    {
                        result.Children.Add(item);
                    }
                }
            }
            var model =  result.Children.Count == 0 ? null : result;
            return model;
        }


        public void UpdateVariableRefenceIndex()
        {
            var cache = CrossRefCacheHelper.GetInstance();
            // The factory calls GetVariableCrossRefModel, which itself queries the same cache
            // entry with the current IsEditing flag.
            cache.UpdateCrossIndex("ScriptModule", this.ScriptModule.Name, 
                () =>
                {
                   return  GetVariableCrossRefModel();
                });
            this.IsEditing = false;

        }

        #endregion
    }
}
