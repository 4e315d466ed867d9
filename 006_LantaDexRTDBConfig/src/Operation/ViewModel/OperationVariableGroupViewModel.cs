/*
 * Edits the operation variables of one operation group and keeps one cached view model per group,
 * keyed by the group's absolute path. Each OperationVariable is wrapped in an
 * OperationVariableViewModel and held twice: in the ordered Children list and in a
 * case-insensitive name dictionary, which every add, insert, delete and import keeps in step.
 * Edits set IsChanged. Save writes Children back into the group model, can ask the applet to
 * persist, and then rebuilds the cached variable-reference index. Search, Replace and
 * SearchVariable walk child groups recursively, each through its own cached instance from
 * GetInstance.
 */
using Delta.Windows.ControlCommon;
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.CrossReferenceModel.Interface;
using DIAView.Common.CrossReferenceModel.Model;
using DIAView.Common.Helpers;
using DIAView.Common.Project;
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.Resources;
using LantaDex.RTDB.Config.Variable.ViewModel;
using LantaDex.RTDB.Config.VariableBrowser;
using LantaDex.RTDB.Config.VariableBrowser.View;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Operation;
using SCADA.RTDB.Model.Variable;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.ComponentModel;

namespace LantaDex.RTDB.Config.Operation.ViewModel
{
    public partial class OperationVariableGroupViewModel : NotificationObject, ISearchReference, ISearchVariable, ISingleReplaceRef
    {
        private OperationGroup _operationGroup;
        private BufferedObservableCollection<OperationVariableViewModel> _children;
        /// <summary>
        /// Must always hold the same rows as Children, keyed by Name, because name generation and
        /// Replace look rows up here rather than in Children.
        /// </summary>
        private Dictionary<string, OperationVariableViewModel> _operationVariableViewModel;
        private bool _isChanged;
        public List<string> VariableList;

        public OperationGroup OperationGroup
        {
            get { return _operationGroup; }
            set
            {
                // A null assignment is ignored. Setting a new group does not reload Children; rows
                // are loaded only by Init in the constructor.
                if (value != null)
                {
                    _operationGroup = value;
                    RaisePropertyChanged("OperationGroup");
                }
            }
        }

        public BufferedObservableCollection<OperationVariableViewModel> Children
        {
            get { return _children ?? (_children = new BufferedObservableCollection<OperationVariableViewModel>()); }
        }

        public Dictionary<string, OperationVariableViewModel> OperationVariableViewModels
        {
            // Keys are compared with InvariantCultureIgnoreCase, so "Pump" and "PUMP" count as the
            // same name when generating unique names and when importing.
            get { return _operationVariableViewModel ?? (_operationVariableViewModel = new Dictionary<string, OperationVariableViewModel>(StringComparer.InvariantCultureIgnoreCase)); }
        }

        /// <summary>
        /// Before the browser opens, every variable group is saved, as the Chinese comment notes.
        /// If this row has no path yet and is not the first row, the browser opens at the previous
        /// row's path. For example, if row 3 is empty and row 2 holds "A.B", the browser starts at
        /// "A.B".
        /// </summary>
        public void OpenVariableBrowser(OperationVariableViewModel operationVariableViewModel)
        {
            if (operationVariableViewModel == null || CommonInstance.Project == null) return;
            //打开时先存一下类
            VariableGroupViewModel.GetInstance(ProjectConfigManager.GetInstance("Var") as VariableGroup).SaveAll(true);
            var window = new VariableBrowser.View.VariableBrowser(CommonInstance.Project.ProgramInterface,
                "Var")
            { Owner = Application.Current.MainWindow };
            var selectPath = "";
            if (string.IsNullOrEmpty(operationVariableViewModel.VariablePath) &&
                Children.IndexOf(operationVariableViewModel) > 0)
            {
                var preItem = Children[Children.IndexOf(operationVariableViewModel) - 1];
                selectPath = preItem.VariablePath;
            }
            var path = string.IsNullOrEmpty(selectPath) ? operationVariableViewModel.VariablePath : selectPath;
            window.SetSelectPath(path);

            window.ShowDialog();
            // If the dialog is cancelled or returns an empty expression, the row keeps its old
            // path.
            if (string.IsNullOrEmpty(window.ResultExpression)) return;
            operationVariableViewModel.VariablePath = window.ResultExpression;
        }
        /// <summary>
        /// Returns true if the path is already used by any other row in the given group or in any
        /// of its descendants. Rows are compared by reference, so the row being edited never counts
        /// as a duplicate of itself. A message box names the first clash found. Child groups are
        /// searched depth-first and the search stops at the first hit.
        /// </summary>
        internal bool CheckVariablePathWhetherBeenConfig(string variablePath, OperationVariableViewModel operationVariableViewModel, OperationGroup group)
        {
            if (String.IsNullOrEmpty(variablePath) || group == null)
                return false;
            // Uses the cached view model of the group, so rows that are edited but not yet saved
            // are checked too.
            OperationVariableGroupViewModel operationVariableGroupViewModel = GetInstance(group);
            if (operationVariableGroupViewModel == null || operationVariableGroupViewModel.Children == null)
            {
                return false;
            }
            foreach (OperationVariableViewModel operationVariableItem in operationVariableGroupViewModel.Children)
            {
                if (operationVariableItem.VariablePath == variablePath && operationVariableItem != operationVariableViewModel)
                {
                    System.Windows.MessageBox.Show(String.Format(Resources.Resource.VariableHadBeenConfig, group.AbsolutePath + "." + operationVariableItem.Name));
                    return true;
                }
            }
            return group.ChildOperationGroups.Cast<OperationGroup>().Any(child => CheckVariablePathWhetherBeenConfig(variablePath, operationVariableViewModel, child));
        }

        /// <summary>
        /// Setting this also sets IsEditing, which is later passed to the cross-reference cache
        /// when the index is rebuilt.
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

        #region 单实例

        /// <summary>
        /// One instance is kept per group AbsolutePath. GetInstance fills it and Close removes
        /// entries; Close leaves an entry in place while it has unsaved changes.
        /// </summary>
        private static readonly Dictionary<string, OperationVariableGroupViewModel> InstanceDictionary = new Dictionary<string, OperationVariableGroupViewModel>();
        private static readonly object SynLockObject = new object();

        private OperationVariableGroupViewModel(OperationGroup operationGroup)
        {
            _operationGroup = operationGroup;
            Init();
        }

        /// <summary>
        /// Returns null for a null group. With isNewInstance set, the result is a fresh instance
        /// that is not cached. Otherwise the cached entry is reused only if it wraps the very same
        /// group object. If the path now belongs to a different group object, the old entry is
        /// replaced.
        /// </summary>
        public static OperationVariableGroupViewModel GetInstance(OperationGroup operationGroup, bool isNewInstance = false)
        {
            if (operationGroup == null) return null;
            if (isNewInstance) return new OperationVariableGroupViewModel(operationGroup);
            lock (SynLockObject)
            {
                if (InstanceDictionary.ContainsKey(operationGroup.AbsolutePath))
                {
                    var operationVariableGroupViewModel = InstanceDictionary[operationGroup.AbsolutePath];
                    if (operationVariableGroupViewModel.OperationGroup == operationGroup)
                    {
                        return operationVariableGroupViewModel;
                    }
                    InstanceDictionary.Remove(operationGroup.AbsolutePath);
                }
                var value = new OperationVariableGroupViewModel(operationGroup);
                InstanceDictionary.Add(operationGroup.AbsolutePath, value);
                return value;
            }
        }

        internal static void ClearStaticInstance()
        {
            InstanceDictionary.Clear();
        }

        /// <summary>
        /// 关闭实例
        /// </summary>
        public void Close()
        {
            // An instance with unsaved changes stays cached, so the next GetInstance for this path
            // returns it with its edited rows intact.
            if (OperationGroup != null && InstanceDictionary.ContainsKey(OperationGroup.AbsolutePath))
            {
                if (InstanceDictionary[OperationGroup.AbsolutePath].IsChanged)
                {
                    return;
                }
                InstanceDictionary.Remove(OperationGroup.AbsolutePath);
            }
        }
        #endregion

        #region   操作列表

        /// <summary>
        /// 模板-新增
        /// </summary>
        public OperationVariableViewModel AddOperationVariable()
        {
            // Clones the last row with a unique name. When Children is empty the index is -1, and
            // CreatNewOperationVariable falls back to a fresh default variable.
            var newModel = CreatNewOperationVariable(Children.Count - 1);
            var viewModel = new OperationVariableViewModel(newModel, this);
            Children.Add(viewModel);
            // Adds the name, or overwrites an entry with the same name, so the dictionary always
            // points to the newest row.
            if (!OperationVariableViewModels.ContainsKey(viewModel.Name))
            {
                OperationVariableViewModels.Add(viewModel.Name, viewModel);
            }
            else
            {
                OperationVariableViewModels[viewModel.Name] = viewModel;
            }
            Children.Flush();
            IsChanged = true;
            return viewModel;
        }

        public OperationVariableViewModel AddOperationVariable(string name)
        {
            // The requested name is made unique within this group before the row is created.
            name = GenerateChildOperationVariableDefaultUniqueName(name);
            var newModel = CreateOperationVariable();
            var viewModel = new OperationVariableViewModel(newModel, this) { Name = name };
            Children.Add(viewModel);
            if (!OperationVariableViewModels.ContainsKey(viewModel.Name))
            {
                OperationVariableViewModels.Add(viewModel.Name, viewModel);
            }
            else
            {
                OperationVariableViewModels[viewModel.Name] = viewModel;
            }
            IsChanged = true;
            return viewModel;
        }

        /// <summary>
        /// 模板-插入
        /// </summary>
        public OperationVariableViewModel InsertOperationVariable(IList selectedModels)
        {
            var index = 0;

            // A single selected item that is not an operation variable row is handled like a plain
            // append.
            if (selectedModels.Count == 1 && !selectedModels.OfType<OperationVariableViewModel>().Any())
            {
                return AddOperationVariable();
            }
            if (selectedModels.Count > 0)
            {
                // The position of the last selected row is used. Position 0 is moved to 1, so the
                // new row never goes in at the top.
                index = Children.IndexOf(selectedModels.OfType<OperationVariableViewModel>().Last());
                index = index == 0 ? 1 : index;
            }
            // Clones the row that currently sits at the insert position. With [A,B,C] and B
            // selected (index 1), a copy of B goes in at 1, giving [A,B',B,C]. With A selected,
            // the index becomes 1, so B is still the row cloned and the result is again
            // [A,B',B,C].
            var newModel = CreatNewOperationVariable(index);
            var viewModel = new OperationVariableViewModel(newModel, this);
            if (!OperationVariableViewModels.ContainsKey(viewModel.Name))
            {
                OperationVariableViewModels.Add(viewModel.Name, viewModel);
            }
            else
            {
                OperationVariableViewModels[viewModel.Name] = viewModel;
            }
            Children.Insert(index, viewModel);
            Children.Flush();
            IsChanged = true;
            return viewModel;
        }

        /// <summary>
        /// 模板-根据索引生成新模板
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        internal OperationVariable CreatNewOperationVariable(int index)
        {
            // Any index outside Children, including -1, gives a fresh default variable instead of
            // a copy.
            if (index < 0 || index >= Children.Count)
            {
                return CreateOperationVariable();
            }
            return CreatNewOperationVariable(Children[index]);
        }

        /// <summary>
        /// Builds an empty variable named from the resource default base name, made unique in this
        /// group.
        /// </summary>
        private OperationVariable CreateOperationVariable()
        {
            return new OperationVariable()
            {
                Name = GenerateChildOperationVariableDefaultUniqueName(""),
            };
        }

        /// <summary>
        /// 模板-生成新模板
        /// </summary>
        /// <returns></returns>
        internal OperationVariable CreatNewOperationVariable(OperationVariableViewModel operationVariableViewModel, bool isGenerateUniqueName = true)
        {
            // A null source gives a fresh default variable. Otherwise the source is cloned, and by
            // default the copy is renamed from the source's name.
            if (operationVariableViewModel == null)
            {
                return CreateOperationVariable();
            }
            var newModel = operationVariableViewModel.Clone();
            if (isGenerateUniqueName)
            {
                var name = GenerateChildOperationVariableDefaultUniqueName(operationVariableViewModel.Name);
                newModel.Name = name;
                // If name generation returns the source's own name unchanged, the copy is named
                // from the default base name instead.
                if (newModel.Name == operationVariableViewModel.Name)
                {
                    newModel.Name = GenerateChildOperationVariableDefaultUniqueName("");
                }
            }
            return newModel;
        }

        /// <summary>
        /// 模板-删除
        /// </summary>
        public OperationVariableViewModel DeleteOperationVariable(IList selectedModels)
        {
            // Consumes selectedModels from the front until it is empty, so the caller's list is
            // emptied. The result is the row that now sits where the last deleted row was. With
            // [A,B,C,D], deleting B and then C leaves index 1 and returns D. Deleting D leaves
            // index 3, which is clamped to 2 and returns C.
            var index = -1;
            while (selectedModels.Count > 0)
            {
                var viewModel = selectedModels[0] as OperationVariableViewModel;
                if (viewModel != null)
                {
                    index = Children.IndexOf(viewModel);
                    if (index >= 0)
                    {
                        // If removing the row from Children has already shortened selectedModels,
                        // the item is not removed a second time. Without this check, the next
                        // selected item would be dropped without being deleted.
                        var temp = selectedModels.Count;
                        OperationVariableViewModels.Remove(viewModel.Name);
                        Children.RemoveAt(index);
                        if (temp == selectedModels.Count)
                        {
                            selectedModels.RemoveAt(0);
                        }
                    }
                    else
                    {
                        // Items that are not in Children, or that are not operation variable rows,
                        // are simply discarded.
                        selectedModels.RemoveAt(0);
                    }
                }
                else
                {
                    selectedModels.RemoveAt(0);
                }
            }
            Children.Flush();
            // This is set even when nothing was actually removed.
            IsChanged = true;
            // Clamps to the new last row. When every row is gone, Count - 1 is -1 and the method
            // returns null.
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

        /// <summary>
        /// Does nothing unless there are unsaved edits. The group's variable list is rebuilt from
        /// Children in display order, and each row is saved before its model is added. With
        /// isPresist false the applet's OnSave is skipped, which lets SaveAll and Replace persist
        /// once or not at all.
        /// </summary>
        internal void Save(bool isPresist)
        {
            if (IsChanged)
            {
                _operationGroup.ChildOperationVariables.Clear();
                var list = Children.ToList();
                foreach (var child in list)
                {
                    child.Save();
                    _operationGroup.ChildOperationVariables.Add(child.OperationVariable);
                }
                if (isPresist)
                {
                    _operationGroup.OperationAppletContext.OperationApplet.OnSave();
                }
                IsChanged = false;
                //刷新引用
                UpdateVariableRefenceIndex();
            }
        }
        public void SaveAll()
        {
            // A snapshot is enumerated because each Save rebuilds the reference index. That calls
            // GetInstance for child groups, which can add entries to InstanceDictionary while it
            // is being walked.
            foreach (var item in InstanceDictionary.ToList())
            {
                item.Value.Save(false);
            }
            // Persists once through this group's applet after every cached instance has written
            // its rows.
            _operationGroup.OperationAppletContext.OperationApplet.OnSave();
        }
        private void Init()
        {
            // Rebuilds both collections from the model. When names differ only by case, both rows
            // go into Children, but only the first one is entered in the dictionary.
            Children.Clear();
            OperationVariableViewModels.Clear();
            foreach (var operationVariable in OperationGroup.ChildOperationVariables)
            {
                var child = new OperationVariableViewModel(operationVariable, this);
                Children.Add(child);
                if (!OperationVariableViewModels.ContainsKey(child.Name))
                {
                    OperationVariableViewModels.Add(child.Name, child);
                }
            }
            Children.ClearBuffer();
            // A freshly loaded group starts unchanged, which also clears IsEditing.
            IsChanged = false;
        }
        #endregion

        #region 辅助方法

        #region---自动生成名称
        private string GenerateChildOperationVariableDefaultUniqueName(string basename = "")
        {
            // An empty base name falls back to the resource default before SpiltName is applied.
            if (basename == "")
            {
                basename = Resource.OperationVariable;
            }
            basename = ConverHelper.SpiltName(basename, "");

            return GenerateChildDefaultUniqueName(basename);
        }
        private string GenerateChildDefaultUniqueName(string baseName)
        {
            // Tries the base name first, then appends 1, 2 and so on. With "Var" and "Var1" taken,
            // the result is "Var2". Only names in this group's dictionary are checked, and the
            // check ignores case.
            var name = baseName;
            var index = 1;
            while (true)
            {
                if (!OperationVariableViewModels.ContainsKey(name))
                {
                    break;
                }
                name = $"{baseName}{index}";
                index++;
            }
            return name;
        }
        #endregion

        #endregion

        #region    导入导出
        public void ExportToExcel(string filePath)
        {
            // Rows are exported in their display order.
            ImportExportExcelNew.ExportToExcel(filePath, Children, Resource.OperationVariable, true);
        }

        public void ImportFromExcel(string filePath)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath) || CommonInstance.Project == null)
            {
                return;
            }
            List<OperationVariableViewModel> importOperationVariableViewModels = ImportExportExcelNew.ImportFromExcel<OperationVariableViewModel>(filePath);
            foreach (var importOperationVariableViewModel in importOperationVariableViewModels)
            {

                // Rows without a name are skipped.
                if (string.IsNullOrEmpty(importOperationVariableViewModel.Name))
                {
                    continue;
                }
                //变量路径有值，校验变量路径是否合规
                if (!string.IsNullOrEmpty(importOperationVariableViewModel.VariablePath))
                {
                    // A path that cannot be found among the configured variables is cleared rather
                    // than rejected, so the row is still imported.
                    if (VariableGroupViewModel.FindVariableViewModel(importOperationVariableViewModel.VariablePath, VariableGroupViewModel.GetInstance(ProjectConfigManager.GetInstance("Var") as VariableGroup)) == null)
                    {
                        importOperationVariableViewModel.VariablePath = "";
                    }
                }
                importOperationVariableViewModel.OperationVariableGroupViewModel = this;
                // A new name is appended at the end. An existing name is replaced in place, so the
                // imported row keeps the old row's position.
                if (!OperationVariableViewModels.ContainsKey(importOperationVariableViewModel.Name))
                {
                    OperationVariableViewModels.Add(importOperationVariableViewModel.Name, importOperationVariableViewModel);
                    Children.Add(importOperationVariableViewModel);
                }
                else
                {
                    var index = Children.IndexOf(OperationVariableViewModels[importOperationVariableViewModel.Name]);
                    Children.RemoveAt(index);
                    OperationVariableViewModels.Remove(importOperationVariableViewModel.Name);

                    OperationVariableViewModels.Add(importOperationVariableViewModel.Name, importOperationVariableViewModel);
                    Children.Insert(index, importOperationVariableViewModel);
                }
            }
            //处理导入之后的重名情况
            var d = GetValue(OperationGroup);
            var variableList = Children.ToList();
            foreach (var op in variableList)
            {
                if (string.IsNullOrEmpty(op.VariablePath)) continue;
                if (d.ContainsKey(op.VariablePath))
                    op.SetVariablePathNull();
                else
                {
                    d.Add(op.VariablePath, null);
                }
            }
            Children.Flush();
            IsChanged = true;
        }


        /// <summary>
        /// Collects the variable paths used in every group of the applet except this one, as
        /// dictionary keys with null values. The argument is used only to reach the applet's root
        /// group. Calling GetInstance here can create cached instances for groups that were never
        /// opened.
        /// </summary>
        public Dictionary<string, string> GetValue(OperationGroup operationGroup)
        {
            var dict = new Dictionary<string, string>();
            //操作组下面的所有模板
            var lst = this.GetList(operationGroup.OperationAppletContext.OperationApplet.RootGroup,
                o => o.ChildOperationGroups);
            var operationVariableGroupViewModel = lst.Select(group => GetInstance(group))
                    .Where(instance => instance != this);
            foreach (var instance in operationVariableGroupViewModel)
            {
                foreach (var operationVariable in instance.Children)
                {
                    var variablePath = operationVariable.VariablePath;
                    if (!string.IsNullOrEmpty(variablePath) && !dict.ContainsKey(variablePath))
                    {
                        dict.Add(variablePath, null);
                    }
                }
            }
            return dict;
        }
        /// <summary>
        /// Flattens a tree in depth-first pre-order. A root with children A (which has child A1)
        /// and B gives [root, A, A1, B]. Each item that func returns must be castable to T.
        /// </summary>
        public IList<T> GetList<T>(T group, Func<T, IList> func)
        {
            var lst = new List<T> { group };
            var orphan = func.Invoke(group);
            foreach (var child in orphan)
            {
                lst.AddRange(GetList((T)child, func));
            }
            return lst;
        }
        #endregion

        #region 查找引用

        /// <summary>
        /// Builds a reference tree for this group. The root group becomes a node named "Op" of type
        /// OperationRoot with the resource display name; any other group becomes a node named after
        /// the group, of type Operation. It holds one node per row with references and one per
        /// child group that has any.
        /// </summary>
        public CrossRefModel Search()
        {
            var rootNode = new CrossRefModel(OperationGroup.ParentGroup == null ? "Op" : OperationGroup.Name)
            {
                ModelInfo = new ModelInfo
                {
                    IsObj = true,
                    ParentAbsolutePath =
                        OperationGroup.ParentGroup == null ? null : OperationGroup.ParentGroup.AbsolutePath,
                    TypeInfo = new TypeInfo()
                    {
                        DisplayType = OperationGroup.ParentGroup == null ? "OperationRoot" : "Operation",
                        DisplayName = OperationGroup.ParentGroup == null ? Resource.OperationVariable : null
                    }
                }
            };
            foreach (var child in Children)
            {
                //获取模板中引用
                var t = child.Search();
                if (t != null)
                {
                    rootNode.Children.Add(t);
                }
            }


            //获取子操作组中的引用
            foreach (var child in OperationGroup.ChildOperationGroups)
            {
                var t = GetInstance(child).Search();
                if (t != null)
                {
                    rootNode.Children.Add(t);
                }
            }

            // Returns null when nothing is found, so empty groups drop out of their parent's tree.
            return rootNode.Children.Count == 0 ? null : rootNode;
        }

        /// <summary>
        /// Nodes of type Operation are child groups, looked up by name and handled recursively, and
        /// their results are ignored. Other nodes are rows matched by name without regard to case.
        /// The first row that fails to replace stops the walk and returns false. Rows replaced
        /// before the failure stay saved.
        /// </summary>
        public bool Replace(CrossRefModel node)
        {
            foreach (var n in node.Children)
            {
                if (n.ModelInfo.TypeInfo.DisplayType == "Operation")
                {
                    var t = GetInstance(OperationGroup.ChildOperationGroups[n.Name]);
                    t.Replace(n);
                }
                else
                {
                    //操作模板
                    if (OperationVariableViewModels.ContainsKey(n.Name))
                    {
                        var result = OperationVariableViewModels[n.Name].Replace(n);
                        if (!result)
                        {
                            return result;
                        }
                        // Writes rows back to the group without persisting. Save only does this
                        // when IsChanged is set.
                        Save(false);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Like Replace(node), but a failed row is counted in replaceInfo and the walk goes on, so
        /// this overload always returns true.
        /// </summary>
        public bool Replace(CrossRefModel node, ReplaceInfoModel replaceInfo)
        {
            foreach (var n in node.Children)
            {
                if (n.ModelInfo.TypeInfo.DisplayType == "Operation")
                {
                    var t = GetInstance(OperationGroup.ChildOperationGroups[n.Name]);
                    t.Replace(n, replaceInfo);
                }
                else
                {
                    //操作模板
                    if (OperationVariableViewModels.ContainsKey(n.Name))
                    {
                        var result = OperationVariableViewModels[n.Name].Replace(n);
                        if (!result)
                        {
                            replaceInfo.ReplacedErrorCount++;
                        }
                        Save(false);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 是否更改
        /// </summary>
        [DefaultValue(false)]
        public bool IsEditing { get; set; }

        #endregion

        #region 引用变量
        /// <summary>
        /// 查找引用
        /// </summary>
        /// 
        public CrossRefModel SearchVariable()
        {
            var rootNode = GetVariableCrossRefModel();

            return rootNode;

        }

        /// <summary>
        /// 节点包装
        /// </summary>
        /// <returns></returns>
        private CrossRefModel GetVariableCrossRefModel()
        {
            //如果有缓存，则直接返回
            var rootName = OperationGroup.ParentGroup == null ? "Op" : OperationGroup.AbsolutePath;
            // The cache is keyed by "Operation" and by "Op" for the root group or by the absolute
            // path for any other group. The factory builds a node that holds only this group's own
            // row references, and returns null when there are none.
            var lst = CrossRefCacheHelper.GetInstance().GetCrossRefIndex("Operation", rootName, () =>
            {
                var rootNode = new CrossRefModel(OperationGroup.ParentGroup == null ? "Op" : OperationGroup.Name)
                {
                    ModelInfo = new ModelInfo
                    {
                        IsObj = true,
                        ParentAbsolutePath =
                            OperationGroup.ParentGroup == null ? null : OperationGroup.ParentGroup.AbsolutePath,
                        TypeInfo = new TypeInfo()
                        {
                            DisplayType = OperationGroup.ParentGroup == null ? "OperationRoot" : "Operation",
                            DisplayName = OperationGroup.ParentGroup == null ? Resource.OperationVariable : null
                        }
                    }
                };
                foreach (var child in Children)
                {
                    //获取模板中引用
                    var t = child.Search();
                    if (t != null)
                    {
                        rootNode.Children.Add(t);
                    }
                }
                return rootNode.Children.Count == 0 ? null : rootNode;
            }, IsEditing);



            // Cleared once it has been passed to the cache helper, so the next lookup reflects
            // only edits made after this build.
            IsEditing = false;
            // Cached children are copied into a new node instead of being added to lst, so
            // child-group results are never attached to the node the cache returned.
            var rNode = new CrossRefModel(OperationGroup.ParentGroup == null ? "Op" : OperationGroup.Name)
            {
                ModelInfo = new ModelInfo
                {
                    IsObj = true,
                    ParentAbsolutePath =
                        OperationGroup.ParentGroup == null ? null : OperationGroup.ParentGroup.AbsolutePath,
                    TypeInfo = new TypeInfo()
                    {
                        DisplayType = OperationGroup.ParentGroup == null ? "OperationRoot" : "Operation",
                        DisplayName = OperationGroup.ParentGroup == null ? Resource.OperationVariable : null
                    }
                }
            };
            if (lst != null)
            {
                foreach (CrossRefModel item in lst.Children)
                {
                    if (item != null)
                        rNode.Children.Add(item);
                }
            }
            if (OperationGroup.ChildOperationGroups.Count > 0)
            {
                // Each child group is added through its own SearchVariable, so each uses its own
                // cache entry.
                foreach (var child in OperationGroup.ChildOperationGroups)
                {
                    var t = GetInstance(child).SearchVariable();
                    if (t != null)
                    {
                        rNode.Children.Add(t);
                    }
                }
            }
            // Returns null when neither this group nor any descendant has references.
            return rNode.Children.Count == 0 ? null : rNode;
        }

        /// <summary>
        /// 更新路径引用索引
        /// </summary>
        public void UpdateVariableRefenceIndex()
        {
            // Forces IsEditing to true so that the cache helper receives true for this rebuild.
            // The resulting tree is not used here. Save calls this after every write.
            IsEditing = true;
            GetVariableCrossRefModel();
            IsEditing = false;
        }


        #endregion
    }
}
