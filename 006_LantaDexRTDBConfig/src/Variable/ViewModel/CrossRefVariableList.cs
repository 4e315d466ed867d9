/*
 * Builds cross-reference listings for a variable group, for selected variables in a group, or for
 * struct variables and their elements. It asks the user to confirm renames or deletions when
 * references exist, then rewrites those references. GetTerminalDic builds a dictionary keyed by
 * dotted absolute path. GetRefObjList or GetRefStructObjList turns the tree into a flat
 * ObservableCollection of VisualObject rows, and a row gets CrossRefInfos only when its path key
 * is in the dictionary. Both results are cached in fields. The Query methods fill those caches and
 * show VisualObjectListWindow. The Rename methods then read the cached rows and dictionary to
 * build old-to-new path pairs for RefReplace, so they only act after a query has built the caches.
 */
using DIAView.Common.CrossReferenceModel.Model;
using DIAView.Common.Helpers;
using DIAView.Common.Log;
using LantaDex.RTDB.Config.CrossReferenceView.View;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel.Interface;
using LantaDex.RTDB.Config.RTDBCrossRef;
using LantaDex.RTDB.Config.Resources;
using SCADA.RTDB.Model.StructVariable;
using SCADA.RTDB.Model.Variable;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace LantaDex.RTDB.Config.Variable.ViewModel
{
    /// <summary>
    /// 变量的交叉引用列表类
    /// </summary>
    public class CrossRefVariableList: ICrossRefObjListView
    {
        /// <summary>
        /// 终端字典，可能包含其他的对象引用
        /// </summary>
        private Dictionary<string, List<CrossRefInfo>> _cacheTermialDic;

        /// <summary>
        /// 缓存的引用对象列表
        /// </summary>
        private ObservableCollection<VisualObject> _cacheRefObjList;

        /// <summary>
        /// 用于排除的变量
        /// </summary>
        public List<VariableViewModel> Variables { get; set; }

        /// <summary>
        /// 用于排除的变量组
        /// </summary>
        public VariableGroup VariableGroup { get; set; }

        /// <summary>
        /// 用于传入的结构变量
        /// </summary>
        public List<StructVariable> StructVariables { get; set; }

        /// <summary>
        /// 结构变量元素的名称
        /// </summary>
        public List<string> ElementNames { get; set; }

        /// <summary>
        /// Group-only form: Variables stays null, so GetRefObjList walks the whole group tree
        /// instead of a chosen variable list.
        /// </summary>
        public CrossRefVariableList(VariableGroup variableGroup)
            : this(variableGroup, null)
        {
        }

        /// <summary>
        /// 构造一个VaribleList的对象。
        /// </summary>
        /// <param name="variableViewModels">需要包含的变量对象的视图类列表</param>
        /// <param name="variableGroup">所属变量组</param>
        public CrossRefVariableList(VariableGroup variableGroup, List<VariableViewModel> variableViewModels)
        {
            this.VariableGroup = variableGroup;
            // In this form GetRefObjList lists only these variables, and VariableGroup's path is
            // their key prefix; a null list falls back to the whole group.
            this.Variables = variableViewModels;
        }

        /// <summary>
        /// 构造一个VaribleList的对象。
        /// </summary>
        /// <param name="structVariables">需要包含的变量对象的视图类列表</param>
        public CrossRefVariableList(List<StructVariable> structVariables)
        {
            // With StructVariables set, GetRefObjList always takes the struct branch;
            // VariableGroup stays null in this form.
            this.StructVariables = structVariables;
        }

        /// <summary>
        /// 获取参数组里所有的变量组
        /// </summary>
        /// <param name="variableGroups">变量组列表</param>
        /// <param name="variableGroup">根变量组</param>
        private void GetVariableGroups(List<VariableGroup> variableGroups, VariableGroup variableGroup)
        {

            // The group is added before its children, so the list is in pre-order with the root
            // first and each parent ahead of its descendants.
            variableGroups.Add(variableGroup);
            // 变量组获取，先找出一级子变量下的所有变量，然后递归调用GetAllVariableBase，排除结构变量，获取子变量组对应下面级的变量
            foreach (VariableGroup childVariableGroup in variableGroup.ChildGroups)
            {
                // 判断childVariableGroup的父变量组不是结构变量，这样才认为是变量组
                if (!(childVariableGroup is StructVariable))
                {
                    // Child groups that are struct variables are not descended into; only ordinary
                    // subgroups are walked.
                    GetVariableGroups(variableGroups, childVariableGroup);
                }
            }
        }

        /// <summary>
        /// 获取引用字典
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, List<CrossRefInfo>> GetTerminalDic()
        {
            using (new PerformanceTrace("查找变量引用"))
            {
                // Each call rebuilds the dictionary and overwrites the cache that GetRefObjDic,
                // GetNotRefObjList and the rename methods read later.
                var refData = new VariableRefData(VariableGroup);
                _cacheTermialDic = refData.GetVariableRefDictionaryPart();
                return _cacheTermialDic;
            }
        }

        /// <summary>
        /// 转换变量为可视化对象
        /// </summary>
        /// <param name="variableList">变量列表</param>
        /// <param name="terminalDic">终端字典</param>
        /// <param name="visualObjectCollection">可视化对象集合</param>
        /// <param name="groupPath">变量所属组的路径</param>
        private void ConvertVariablesToVisualObjects(IEnumerable<VariableViewModel> variableList,
            Dictionary<string, List<CrossRefInfo>> terminalDic, ObservableCollection<VisualObject> visualObjectCollection, string groupPath)
        {
            // Keys are groupPath + "." + name; for example, group "Root.G1" and variable "Temp"
            // look up "Root.G1.Temp".
            foreach (var variableViewModel in variableList)
            {
                // A struct variable produces one row for itself plus one row per element; the
                // element rows have parent path groupPath.StructName and key
                // groupPath.StructName.Element.
                if (variableViewModel.IsStruct)
                {
                    var structVariable = new VisualObject
                    {
                        Content = variableViewModel.Name,
                        Terminal = true,
                        ParentObjPath = groupPath,
                        IconPath = IconResource.ImagePathDictionary["StructVariable"]
                    };
                    // The struct row keeps the StructVariable icon whether or not it is
                    // referenced; only CrossRefInfos shows a reference. It is added before its
                    // element rows.
                    visualObjectCollection.Add(structVariable);
                    var key = groupPath + "." + variableViewModel.Name;
                    if (terminalDic.ContainsKey(key))
                    {
                        structVariable.CrossRefInfos = terminalDic[key];
                    }

                    // Every element is listed here, unlike ConvertStructElementsToVisualObjects,
                    // which keeps only names in ElementNames.
                    foreach(var element in variableViewModel.StructVariable.ChildVariables)
                    {
                        var elementVariable = new VisualObject
                        {
                            Content = element.Name,
                            Terminal = true,
                            ParentObjPath = groupPath + "." + variableViewModel.Name,
                        };
                        visualObjectCollection.Add(elementVariable);
                        var elementKey = groupPath + "." + variableViewModel.Name + "." + element.Name;
                        if (terminalDic.ContainsKey(elementKey))
                        {
                            elementVariable.CrossRefInfos = terminalDic[elementKey];
                            // ElementLight marks a referenced element and ElementGray an
                            // unreferenced one.
                            elementVariable.IconPath = IconResource.ImagePathDictionary["ElementLight"];
                        }
                        else
                        {
                            elementVariable.IconPath = IconResource.ImagePathDictionary["ElementGray"];
                        }
                    }
                }
                else
                {
                    // A plain variable gets YellowLight when referenced and GrayLight otherwise.
                    // Both are switched to the element icons when the variable's owning group is
                    // itself a struct variable.
                    var visualObject = new VisualObject
                    {
                        Content = variableViewModel.Name,
                        Terminal = true,
                        ParentObjPath = groupPath,
                    };
                    var key = groupPath + "." + variableViewModel.Name;
                    if (terminalDic.ContainsKey(key))
                    {
                        visualObject.CrossRefInfos = terminalDic[key];
                        visualObject.IconPath = IconResource.ImagePathDictionary["YellowLight"];
                        if (variableViewModel.VariableGroupViewModel.VariablerGroup is StructVariable)
                        {
                            visualObject.IconPath = IconResource.ImagePathDictionary["ElementLight"];
                        }

                    }
                    else
                    {
                        visualObject.IconPath = IconResource.ImagePathDictionary["GrayLight"];
                        if (variableViewModel.VariableGroupViewModel.VariablerGroup is StructVariable)
                        {
                            visualObject.IconPath = IconResource.ImagePathDictionary["ElementGray"];
                        }
                    }
                    // The row is added only after its icon is chosen; RenameVariableGroup later
                    // tells rows apart by comparing these icon paths.
                    visualObjectCollection.Add(visualObject);
                }
            }
        }

        /// <summary>
        /// 转换结构变量元素为可视化对象
        /// </summary>
        /// <param name="structVariable">结构变量</param>
        /// <param name="terminalDic">终端字典</param>
        /// <param name="visualObjectCollection">可视化对象集合</param>
        private void ConvertStructElementsToVisualObjects(StructVariable structVariable,
            Dictionary<string, List<CrossRefInfo>> terminalDic, ObservableCollection<VisualObject> visualObjectCollection)
        {
            // A struct with no referenced selected element adds no rows at all, not even its own,
            // even when the struct's own path is a dictionary key.
            if (HasElementRefrence(structVariable, terminalDic))
            {
                var path = structVariable.AbsolutePath;
                // Content is the full absolute path and Terminal is false, the same shape as the
                // group rows in GetRefObjList.
                var structVisualObject = new VisualObject
                {
                    Content = path,
                    Terminal = false,
                    IconPath = IconResource.ImagePathDictionary["StructVariable"],
                    ParentObjPath = structVariable.ParentGroup != null ? structVariable.ParentGroup.AbsolutePath : null,
                };
                if (terminalDic.ContainsKey(path))
                {
                    structVisualObject.CrossRefInfos = terminalDic[path];
                }
                visualObjectCollection.Add(structVisualObject);

                var structVariableViewModel = VariableGroupViewModel.GetInstance(structVariable, false);
                foreach (var variableViewModel in structVariableViewModel.Children)
                {
                    // Only elements named in ElementNames are listed. When ElementNames is null,
                    // HasElementRefrence has already returned false, so this point is not reached.
                    if (ElementNames != null && ElementNames.Contains(variableViewModel.Name))
                    {
                        var visualObj = new VisualObject
                        {
                            Content = variableViewModel.Name,
                            Terminal = true,
                            ParentObjPath = path,
                        };
                        visualObjectCollection.Add(visualObj);
                        var elementKey = path + "." + variableViewModel.Name;
                        if (terminalDic.ContainsKey(elementKey))
                        {
                            visualObj.CrossRefInfos = terminalDic[elementKey];
                            visualObj.IconPath = IconResource.ImagePathDictionary["ElementLight"];
                        }
                        else
                        {
                            visualObj.IconPath = IconResource.ImagePathDictionary["ElementGray"];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 判断结构变量是否有元素引用
        /// </summary>
        /// <param name="structVariable">结构变量</param>
        /// <param name="terminalDic">变量引用字典</param>
        /// <returns>是否有元素引用</returns>
        private bool HasElementRefrence(StructVariable structVariable, Dictionary<string, List<CrossRefInfo>> terminalDic)
        {
            // Returns true at the first element that is in ElementNames and whose path.element key
            // is in the dictionary. For example, path "Root.S1", ElementNames ["X"] and key
            // "Root.S1.X" give true; a null ElementNames always gives false.
            var structVariableViewModel = VariableGroupViewModel.GetInstance(structVariable, false);
            var path = structVariable.AbsolutePath;
            foreach (var variableViewModel in structVariableViewModel.Children)
            {
                if (ElementNames != null)
                {
                    if (!ElementNames.Contains(variableViewModel.Name))
                    {
                        continue;
                    }
                    else if (terminalDic.ContainsKey(path + "." + variableViewModel.Name))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 获取引用对象列表
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<VisualObject> GetRefObjList()
        {
            // StructVariables takes precedence over Variables and VariableGroup.
            if (StructVariables != null)
            {
                return GetRefStructObjList();
            }

            // Returns null when there is nothing to describe.
            if (Variables == null && VariableGroup == null)
                return null;
            // The cached list is returned as it stands and is not refreshed when references
            // change, which is why the delete queries clear _cacheRefObjList first.
            if (_cacheRefObjList != null)
                return _cacheRefObjList;
            // The reference dictionary is rebuilt only on a cache miss.
            var terminalDic = GetTerminalDic();
            var visualObjectCollection = new ObservableCollection<VisualObject>();
            if (Variables != null)
            {
                // In this branch VariableGroup supplies the path prefix for the chosen variables.
                ConvertVariablesToVisualObjects(Variables, terminalDic, visualObjectCollection, this.VariableGroup.AbsolutePath);
            }
            else
            {
                //// 加载变量组变量
                List<VariableGroup> variableGroups = new List<VariableGroup>();
                // Collects the root and every ordinary subgroup beneath it, but no struct
                // variables below the root.
                GetVariableGroups(variableGroups, this.VariableGroup); //获取所有的变量组（一级和二级）
                // 插入根变量组的引用
                var rootPath = VariableGroup.AbsolutePath;
                foreach (var vaGroup in variableGroups)
                {
                    var path = vaGroup.AbsolutePath;
                    // Each group gets one non-terminal row keyed by its absolute path, followed by
                    // the rows for its own variables.
                    var visualObject = new VisualObject()
                    {
                        Content = path,
                        Terminal = false,
                        IconPath = IconResource.ImagePathDictionary["Variable"],
                        ParentObjPath = vaGroup.ParentGroup != null ? vaGroup.ParentGroup.AbsolutePath : null,
                    };
                    // The root is added without the struct check in GetVariableGroups, so this
                    // icon applies when VariableGroup itself is a struct variable.
                    if (vaGroup is StructVariable)
                    {
                        visualObject.IconPath = IconResource.ImagePathDictionary["StructVariable"];
                    }
                    if (terminalDic.ContainsKey(path))
                    {
                        visualObject.CrossRefInfos = terminalDic[path];
                    }
                    visualObjectCollection.Add(visualObject);
                    VariableGroupViewModel variableGroupViewModel = VariableGroupViewModel.GetInstance(vaGroup, false);
                    // The group's direct child variables are converted with the group's own path
                    // as their prefix.
                    ConvertVariablesToVisualObjects(variableGroupViewModel.Children, terminalDic, visualObjectCollection, path);
                }
            }
            // Cached for the following Rename call, which works from these rows.
            _cacheRefObjList = visualObjectCollection;
            return visualObjectCollection;
        }

        /// <summary>
        /// 获取结构变量的引用对象列表
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<VisualObject> GetRefStructObjList()
        {
            if (StructVariables == null)
                return null;
            if (_cacheRefObjList != null)
                return _cacheRefObjList;

            // GetTerminalDic builds its dictionary from VariableGroup, not from StructVariables.
            var terminalDic = GetTerminalDic();
            var visualObjectCollection = new ObservableCollection<VisualObject>();
            foreach (var structVariable in this.StructVariables)
            {
                // Each struct appends its rows in list order; structs with no referenced selected
                // element add nothing.
                ConvertStructElementsToVisualObjects(structVariable, terminalDic, visualObjectCollection);
            }
            _cacheRefObjList = visualObjectCollection;
            return visualObjectCollection;
        }

        /// <summary>
        /// 获取引用字典
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, List<CrossRefInfo>> GetRefObjDic()
        {
            // Returns whatever GetTerminalDic last stored; this is null until a listing has been
            // built.
            return _cacheTermialDic;
        }

        /// <summary>
        /// 获取无引用的变量对象视图列表
        /// </summary>
        /// <returns></returns>
        public List<VariableViewModel> GetNotRefObjList()
        {
            // Works only in the group-plus-variables form, and only after a listing has filled the
            // dictionary.
            if (Variables == null || VariableGroup == null || _cacheTermialDic == null)
                return null;
            var rootPath = VariableGroup.AbsolutePath;
            var notRefVaList = new List<VariableViewModel>();
            foreach(var variableViewModel in Variables)
            {
                // A struct counts as referenced if its own absolute path or any element's absolute
                // path is a key.
                if (variableViewModel.IsStruct)
                {
                    var hasVariableRef = false;
                    foreach(var childVariable in variableViewModel.StructVariable.ChildVariables)
                    {
                        if (_cacheTermialDic.ContainsKey(childVariable.AbsolutePath))
                        {
                            hasVariableRef = true;
                            break;
                        }
                    }
                    if (_cacheTermialDic.ContainsKey(variableViewModel.StructVariable.AbsolutePath))
                    {
                        hasVariableRef = true;
                    }
                    if (!hasVariableRef)
                    {
                        notRefVaList.Add(variableViewModel);
                    }
                }
                else
                {
                    // A plain variable is keyed by the group path plus its name, the same key used
                    // when the listing was built.
                    if (!_cacheTermialDic.ContainsKey(rootPath + "." + variableViewModel.Name))
                    {
                        notRefVaList.Add(variableViewModel);
                    }
                }
                
            }
            return notRefVaList;
        }

        /// <summary>
        /// 更细当前变量组的父变量组的名称
        /// </summary>
        /// <param name="newGroupName">变量组的新名称</param>
        /// <param name="hasRef">是否真的有引用，无引用时不会显示ListWindow</param>
        /// <returns></returns>
        public bool QueryRenameVariableGroup(string newGroupName, ref bool hasRef)
        {
            Logger.Debug("QueryRenameVariableGroup");

            // hasRef starts true and is cleared only when no row has references; a cancelled
            // dialog leaves it true.
            hasRef = true;
            var visualObjectCollection = GetRefObjList();
            // CrossRefInfos is set only when a row's key was found, so this tests whether anything
            // is referenced.
            if (visualObjectCollection.Any(item => item.CrossRefInfos != null))
            {
                // The message shows the current path and the new one built from the parent's path;
                // for example, "Root.A" renamed to "B" shows "Root.B".
                var visualObjectListWindow = new VisualObjectListWindow(this,
                    string.Format(Resource.IsRenameVariableGroupName, this.VariableGroup.AbsolutePath, VariableGroup.ParentGroup.AbsolutePath + "."+ newGroupName),false)
                {
                    Owner = System.Windows.Application.Current.MainWindow,
                    Title = Resource.Tips,
                };
                visualObjectListWindow.ShowDialog();
                // Any mode other than Cancel counts as confirming the rename.
                if (visualObjectListWindow.SelectMode == VisualObjectListWindow.Mode.Cancel)
                {
                    return false;
                }
            }
            else
            {
                // With no references, no dialog is shown and the rename is allowed.
                hasRef = false;
            }
            return true;
        }

        /// <summary>
        /// 更细当前变量组的父变量组的名称
        /// </summary>
        /// <param name="newGroupName">变量组的新名称</param>
        /// <returns></returns>
        public bool QueryRenameVariableGroup(string newGroupName)
        {
            var hasRef = false;
            // The hasRef output is discarded; only the confirmation result is returned.
            return QueryRenameVariableGroup(newGroupName, ref hasRef);
        }

        /// <summary>
        /// 更细当前结构变量的名称
        /// </summary>
        /// <param name="newStructName">结构变量的新名称</param>
        /// <returns></returns>
        public bool QueryRenameStructVariableName(string newStructName)
        {
            // Uses the cached list if one exists, otherwise it builds one.
            var visualObjectCollection = GetRefObjList();

            // The message names VariableGroup's path as the old name.
            if (visualObjectCollection.Any(item => item.CrossRefInfos != null)) //如果列表存在被引用的对象，则存在引用
            {
                var visualObjectListWindow = new VisualObjectListWindow(this,
                    string.Format(Resource.IsRenameStructVariableName, this.VariableGroup.AbsolutePath, newStructName),false)
                {
                    Owner = System.Windows.Application.Current.MainWindow,
                    Title = Resource.Tips,
                };
                visualObjectListWindow.ShowDialog();
                if (visualObjectListWindow.SelectMode == VisualObjectListWindow.Mode.Cancel)  //用户选择取消
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 重命名结构变量的元素名
        /// </summary>
        /// <param name="oldElementName">结构变量的原元素名称</param>
        /// <param name="newElementName">结构变量的新元素名称</param>
        /// <returns>无引用时返回null</returns>
        public bool? QueryRenameStructElemnetName(string oldElementName, string newElementName)
        {
            // Only a single selected element is handled; a null list or any other count returns
            // null, the same result as having no references.
            if (ElementNames?.Count != 1)
            {
                return null;
            }
            // Because StructVariables is normally set for element renames, this goes through the
            // struct listing.
            var visualObjectCollection = GetRefObjList();

            if (visualObjectCollection.Any(item => item.CrossRefInfos != null)) //如果列表存在被引用的对象，则存在引用
            {
                var visualObjectListWindow = new VisualObjectListWindow(this,
                    string.Format(Resource.IsRenameStructVariableName, oldElementName, newElementName), false)
                {
                    Owner = System.Windows.Application.Current.MainWindow,
                    Title = Resource.Tips,
                };
                visualObjectListWindow.ShowDialog();
                if (visualObjectListWindow.SelectMode == VisualObjectListWindow.Mode.Cancel)  //用户选择取消
                {
                    return false;
                }
                // The result is true for confirm, false for cancel and null for no references.
                return true;
            }
            return null;
        }

        /// <summary>
        /// 重命名结构变量的元素名
        /// </summary>
        /// <param name="newElementName">结构变量的新元素名称</param>
        public void RenameStructElementName(string newElementName)
        {

            using (new PerformanceTrace("修改结构变量元素名称" + newElementName))
            {
                // The same single-element guard as QueryRenameStructElemnetName.
                if (ElementNames?.Count != 1)
                {
                    return;
                }
                var refReplace = new CrossReferenceView.ViewModel.RefReplace();
                var map = new Dictionary<string, string>();
                // Reads the list cached by the preceding query and keeps only rows that have
                // references.
                foreach (var item in _cacheRefObjList.Where(item => item.CrossRefInfos != null))
                {
                    // Struct rows are skipped. Each element row maps ParentObjPath.Content to
                    // ParentObjPath.newElementName, so "Root.S1.X" becomes "Root.S1.Y".
                    if (item.IconPath != IconResource.ImagePathDictionary["StructVariable"])
                    {
                        var key = item.ParentObjPath + "." + item.Content;
                        // The dictionary merges duplicate keys, so each old path is replaced once.
                        map[key] = item.ParentObjPath + "." + newElementName;
                    }
                }
                var replaceNames = map.Select(kv => new Tuple<string, string>(kv.Key, kv.Value)).ToList();
                // RefReplace applies the old-to-new pairs against the cached reference dictionary.
                refReplace.Replace(_cacheTermialDic, replaceNames);
                return;
            }
        }

        /// <summary>
        /// 重命名变量组的引用
        /// </summary>
        /// <param name="oldGroupFullName">变量组的原全名</param>
        /// <param name="newGroupFullName">变量组的新全名</param>
        public void RenameVariableGroup(string oldGroupFullName, string newGroupFullName)
        {

            using (new PerformanceTrace("修改变量组名称：" + oldGroupFullName + "->" + newGroupFullName))
            {
                // Runs only when VariableGroup's path already equals newGroupFullName (ignoring
                // case), a non-empty list is cached from the query, and the old and new names
                // differ (case-sensitive).
                if (VariableGroup == null || string.Compare(VariableGroup.AbsolutePath, newGroupFullName, true) != 0 || _cacheRefObjList == null || _cacheRefObjList.Count == 0 || oldGroupFullName == newGroupFullName)
                {
                    return;
                }

                var refReplace = new CrossReferenceView.ViewModel.RefReplace();
                var map = new Dictionary<string, string>();
                foreach (var item in _cacheRefObjList.Where(item => item.CrossRefInfos != null))
                {
                    if (item.IconPath == IconResource.ImagePathDictionary["Variable"] || item.IconPath == IconResource.ImagePathDictionary["StructVariable"])
                    {
                        //对于root level变量
                        var key = item.Terminal ? item.ParentObjPath + "." + item.Content : item.Content;
                        // Group rows use Content, which is already the full path; terminal rows
                        // with these icons use parent.Content. The old prefix is swapped, so old
                        // "Root.A", new "Root.B" and key "Root.A.Temp" give "Root.B.Temp".
                        map[key] = newGroupFullName + key.Substring(oldGroupFullName.Length);
                    }
                    else //对于根变量组的字目录变量组
                    {
                        // Variable and element rows are keyed by parent path plus name and get the
                        // same prefix swap.
                        var key = item.ParentObjPath + "." + item.Content;
                        map[key] = newGroupFullName + key.Substring(oldGroupFullName.Length);
                    }
                }
                var replaceNames = map.Select(kv => new Tuple<string, string>(kv.Key, kv.Value)).ToList();
                // Replaces the references for every key collected from the cached rows.
                refReplace.Replace(_cacheTermialDic, replaceNames);
            }
        }

        /// <summary>
        /// 重命名结构变量的引用
        /// </summary>
        /// <param name="oldGroupFullName">结构变量的原全名</param>
        /// <param name="newGroupFullName">结构变量的新全名</param>
        public void RenameStructVariable(string oldGroupFullName, string newGroupFullName)
        {
            using (new PerformanceTrace("修改结构变量名称：" + oldGroupFullName + "->" + newGroupFullName))
            {
                // Same preconditions as RenameVariableGroup: the struct is already renamed to
                // newGroupFullName and a non-empty listing is cached.
                if (VariableGroup == null || string.Compare(VariableGroup.AbsolutePath, newGroupFullName, true) != 0 || _cacheRefObjList == null || _cacheRefObjList.Count == 0 || oldGroupFullName == newGroupFullName)
                {
                    return;
                }

                var refReplace = new CrossReferenceView.ViewModel.RefReplace();
                var map = new Dictionary<string, string>();
                foreach (var item in _cacheRefObjList.Where(item => item.CrossRefInfos != null))
                {
                    if (item.IconPath == IconResource.ImagePathDictionary["Variable"] || item.IconPath == IconResource.ImagePathDictionary["StructVariable"])
                    {
                        //对于root level变量
                        var key = oldGroupFullName;
                        // Any group or struct row maps the whole old struct name to the new one,
                        // whichever row triggered it.
                        map[key] = newGroupFullName;
                    }
                    else //对于结构变量的字段
                    {
                        var key = item.ParentObjPath + "." + item.Content;
                        // Element rows swap the prefix; for example, "G.S1.X" with old "G.S1" and
                        // new "G.S2" gives "G.S2.X".
                        map[key] = newGroupFullName + key.Substring(oldGroupFullName.Length);
                    }
                }
                var replaceNames = map.Select(kv => new Tuple<string, string>(kv.Key, kv.Value)).ToList();
                refReplace.Replace(_cacheTermialDic, replaceNames);
            }
        }

        public bool QueryDeleteVariableGroup()
        {
            // Clearing the cache forces a fresh listing and dictionary, so the check sees current
            // references.
            _cacheRefObjList = null;
            var visualObjectCollection = GetRefObjList();

            if (visualObjectCollection.Any(item => item.CrossRefInfos != null))
            {
                var visualObjectListWindow = new VisualObjectListWindow(this,Resource.TheRemovedVariableIsReferencedCannotRemove,false)
                {
                    Owner = System.Windows.Application.Current.MainWindow,
                    Title = Resource.Tips,
                };
                // Topmost keeps the dialog above other windows while the deletion is pending.
                visualObjectListWindow.Topmost = true;
                visualObjectListWindow.ShowDialog();
                // Any mode other than Cancel confirms the deletion.
                if (visualObjectListWindow.SelectMode == VisualObjectListWindow.Mode.Cancel)  //用户选择取消
                {
                    return false;
                }
            }

            return true;
        }

        public bool QueryDeleteStructVariableList(bool changeType = false)
        {
            // The cache is cleared so the struct listing and dictionary are rebuilt.
            _cacheRefObjList = null;
            var visualObjectCollection = GetRefStructObjList();
            // changeType only chooses which message is shown.
            var message = changeType ? Resource.TheRemovedElementsReferencedCannotChange : Resource.TheRemovedElementsReferencedCannotRemove;
            if (visualObjectCollection.Any(item => item.CrossRefInfos != null))
            {
                var visualObjectListWindow = new VisualObjectListWindow(this, message,false)
                {
                    Owner = System.Windows.Application.Current.MainWindow,
                    Title = Resource.Tips,
                };
                visualObjectListWindow.Topmost = true;
                visualObjectListWindow.ShowDialog();
                // When references exist this returns false whatever the user picks; the dialog
                // only shows them.
                return false;
            }
            return true;
        }
    }
}
