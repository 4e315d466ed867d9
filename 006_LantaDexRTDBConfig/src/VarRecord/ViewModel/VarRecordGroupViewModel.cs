/*
 * Presents the "VarRecord" history applet's record list as one shared, lazily created editor view
 * model. It keeps the list both as an ordered child collection and as a case-insensitive name
 * dictionary, and every edit must update the two together. Inserting, deleting, Excel import and
 * the rule and variable browsers change only these in-memory view models and set IsChanged. Save
 * then flushes each child back into the storage model's record list, refreshes the variable
 * cross-reference cache and can ask the applet to persist. Search, SearchVariable and both Replace
 * overloads pass the work on to the child view models.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.CrossReferenceModel.Interface;
using DIAView.Common.CrossReferenceModel.Model;
using DIAView.Common.Helpers;
using LantaDex.RTDB.HDA.Applet;
using LantaDex.RTDB.HDA.Model;
using SCADA.RTDB.Framework;
using Delta.Windows.ControlCommon;
using LantaDex.RTDB.Config.VariableBrowser.View;
using LantaDex.RTDB.Config.VarRecord.View;
using LantaDex.RTDB.Config.Resources;

namespace LantaDex.RTDB.Config.VarRecord.ViewModel
{
    public class VarRecordGroupViewModel : NotificationObject, ISearchReference, ISearchVariable, ISingleReplaceRef
    {
        /// <summary>
        /// The single instance; GetInstance creates it, and Close or ClearStaticInstance drops it
        /// so the next GetInstance rebuilds it from the current project.
        /// </summary>
        private static VarRecordGroupViewModel instance;

        /// <summary>
        /// Looked up once in the constructor. It supplies the record group and the cycle rules used
        /// for name and rule checks, and its OnSave persists the data.
        /// </summary>
        private readonly HistoryApplet _currentApplet;

        private bool _isChanged;
        /// <summary>
        /// 子项是否改变
        /// </summary>
        public bool IsChanged
        {
            get
            {
                return _isChanged;
            }
            // Setting true always raises IsEditing, even when already changed. An actual change
            // copies the new value into IsEditing, so clearing IsChanged clears IsEditing too. The
            // notification fires only on an actual change.
            set
            {
                if (value)
                {
                    this.IsEditing = true;
                }
                if (_isChanged != value)
                {
                    _isChanged = value;
                    this.IsEditing = value;
                    this.RaisePropertyChanged("IsChanged");
                }
            }
        }


        /// <summary>
        /// The model-side list that Save rebuilds from Children; between saves it can differ from
        /// what the editor shows.
        /// </summary>
        public VarRecordGroup VarRecordGroup { get; private set; }


        private BufferedObservableCollection<VarRecordViewModel> _children;
        /// <summary>
        /// 记录视图子项
        /// </summary>
        public BufferedObservableCollection<VarRecordViewModel> Children
        {
            get
            {
                // Edits to this collection are followed by Flush, or by ClearBuffer after the
                // initial load in Init.
                return _children ?? (_children = new BufferedObservableCollection<VarRecordViewModel>());
            }
        }

        private Dictionary<string, VarRecordViewModel> _varRecordViewModels;
        /// <summary>
        /// 记录视图字典
        /// </summary>
        public Dictionary<string, VarRecordViewModel> VarRecordViewModels
        {
            get
            {
                // Keys ignore case, so "Rec1" and "rec1" are the same entry. Must hold exactly the
                // items in Children, keyed by their current Name.
                return _varRecordViewModels ?? (_varRecordViewModels = new Dictionary<string, VarRecordViewModel>(StringComparer.InvariantCultureIgnoreCase));
            }
        }

        private VarRecordGroupViewModel()
        {
            // The cast via "as" gives null both when the applet is missing and when it is not a
            // HistoryApplet, and both cases throw here.
            _currentApplet = ProjectManager.CreateInstance().CurrentProject.ServerApplets["VarRecord"] as HistoryApplet;
            if (_currentApplet == null)
            {
                throw new NullReferenceException("HistoryApplet");
            }
            VarRecordGroup = _currentApplet.StorageModel.Records;
            Init();

        }

        public static VarRecordGroupViewModel GetInstance()
        {
            return instance ?? (instance = new VarRecordGroupViewModel());
        }

        internal static bool IsInstance()
        {
            return instance != null;
        }

        internal static void ClearStaticInstance()
        {
            instance = null;
        }

        /// <summary>
        /// 数据初始化
        /// </summary>
        private void Init()
        {
            // Both views are cleared before rebuilding, so calling Init again never leaves stale
            // entries.
            Children.Clear();
            VarRecordViewModels.Clear();
            foreach (var currentRecord in VarRecordGroup.ChildVariableRecordItems)
            {
                var targetItemViewModel = new VarRecordViewModel(currentRecord, this);
                Children.Add(targetItemViewModel);
                // The indexer overwrites, so a second record whose name matches ignoring case
                // replaces the first in the dictionary while both stay in Children.
                VarRecordViewModels[targetItemViewModel.Name] = targetItemViewModel;
            }
            Children.ClearBuffer();
            IsChanged = false;
        }

        /// <summary>
        /// 释放单例
        /// </summary>
        public void Close()
        {
            // Same effect as ClearStaticInstance; this instance stays usable, but GetInstance will
            // no longer return it.
            instance = null;
        }

        /// <summary>
        /// 父项保存
        /// </summary>
        public void Save(bool isSaveToFile = true)
        {
            // Does nothing unless something was edited, so an unchanged editor never rewrites the
            // model or the file.
            if (IsChanged)
            {

                VarRecordGroup.ChildVariableRecordItems.Clear();
                foreach (var child in Children)
                {
                    // Each child pushes its edits into its VarRecord before that record is added
                    // back, so the model list matches the current order of Children.
                    child.Flush();
                    VarRecordGroup.ChildVariableRecordItems.Add(child.VarRecord);
                }
                // The cross-reference index is refreshed before the applet saves;
                // isSaveToFile=false updates only the model and the index.
                UpdateVariableRefenceIndex();
                if (isSaveToFile)
                {
                    _currentApplet.OnSave();
                }
                IsChanged = false;
            }
        }

        /// <summary>
        /// 添加记录
        /// </summary>
        /// <returns>记录viewmodel</returns>
        public VarRecordViewModel AddItem()
        {
            // Appends at the end and uses the last record, if any, as the template for the new
            // one.
            return InsertItem(Children.LastOrDefault(), Children.Count, true);
        }

        /// <summary>
        /// 插入记录
        /// </summary>
        /// <param name="lastSelectedItemVm"></param>
        /// <param name="targetIndex">插入位置</param>
        /// <param name="isadd">是否是添加</param>
        /// <returns>记录viewmodel</returns>
        public VarRecordViewModel InsertItem(VarRecordViewModel lastSelectedItemVm, int targetIndex, bool isadd = false)
        {
            // Copies the template's settings under a unique name; with no template, a blank record
            // gets the default name.
            var newRecord = CreateNewItem(lastSelectedItemVm);
            var targetItemViewModel = new VarRecordViewModel(newRecord, this);
            //第一次增加记录时，使用默认存储方式
            if (Children.Count == 0)
            {
                // Only the very first record gets the default storage mode; later ones keep the
                // mode copied from their template.
                targetItemViewModel.StorageModeKey = ComboboxDic.DefaultStorageModeKey;
            }


            // targetIndex must lie between 0 and Count inclusive. The dictionary is updated right
            // after so both views stay in sync.
            Children.Insert(targetIndex, targetItemViewModel);
            VarRecordViewModels[targetItemViewModel.Name] = targetItemViewModel;
            Children.Flush();
            IsChanged = true;
            return targetItemViewModel;
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="selectedItems">删除的项</param>
        /// <returns>删除index对应的item</returns>
        public VarRecordViewModel DeleteItem(List<VarRecordViewModel> selectedItems)
        {
            if (selectedItems == null || selectedItems.Count == 0)
                return null;

            // The index of the last item in the given list, not the highest one. Deleting [B,C]
            // from [A,B,C,D] gives index 2, which after removal points at D.
            var targetIndex = Children.IndexOf(selectedItems.Last());
            foreach (var record in selectedItems)
            {
                Children.Remove(record);
                VarRecordViewModels.Remove(record.Name);
            }
            Children.Flush();
            IsChanged = true;
            // Clamps to the new last item. Deleting [D] from [A,B,C,D] gives index 3, clamped to 2
            // (C); deleting everything gives -1 and so null.
            if (targetIndex >= Children.Count)
            {
                targetIndex = Children.Count - 1;
            }
            return targetIndex >= 0 ? Children[targetIndex] : null;
        }

        /// <summary>
        /// 创建新记录
        /// </summary>
        /// <param name="lastSelectedItemVm">拷贝原始记录</param>
        /// <returns>记录对象</returns>
        private LantaDex.RTDB.HDA.Model.VarRecord CreateNewItem(VarRecordViewModel lastSelectedItemVm)
        {
            LantaDex.RTDB.HDA.Model.VarRecord newRecord;
            if (lastSelectedItemVm != null)
            {
                // The copy gets a unique name and no variable path, since
                // CheckVariablePathWhetherBeenConfig reports two records that share one path.
                newRecord = lastSelectedItemVm.CloneTo(null);
                newRecord.Name = GenerateChildrenUniqueName(lastSelectedItemVm.Name);
                newRecord.VariablePath = null;
            }
            else
            {
                newRecord = new LantaDex.RTDB.HDA.Model.VarRecord
                {
                    Name = GenerateChildrenUniqueName("")
                };
            }
            return newRecord;
        }

        /// <summary>
        /// 生成子项唯一名称
        /// </summary>
        /// <param name="baseName"></param>
        /// <returns></returns>
        private string GenerateChildrenUniqueName(string baseName = "")
        {
            // An empty base name falls back to the default history-record resource name; otherwise
            // the base comes from ConverHelper.SpiltName.
            baseName = baseName == "" ? Resources.Resource.HistoryRecord : ConverHelper.SpiltName(baseName, "");
            var newName = baseName;
            var k = 1;
            // Tries base, then base1, base2 and so on. With "Rec" taken, the first loop sets
            // newName to "Rec1" and k to 2, so "Rec2" follows. Names are checked against both
            // records and cycle rules.
            while (true)
            {
                if (!IsExistedName(newName))
                {
                    break;
                }
                else
                {
                    newName = baseName + k;
                    if (!NameValidationHelper.IsValidIdentifierName(newName))
                    {
                        // When base+k is not a valid identifier, the search restarts from the
                        // default resource name. Setting k to 0 followed by k++ makes the next
                        // suffix 1.
                        k = 0;
                        newName = baseName = Resources.Resource.HistoryRecord;
                    }
                }
                k++;
            }
            return newName;
        }

        /// <summary>
        /// 导出excel
        /// </summary>
        /// <param name="filePath">路径</param>
        public void ExportToExcel(string filePath)
        {
            // Writes the current Children, including unsaved edits, not the saved model list.
            ImportExportExcelNew.ExportToExcel(filePath, Children, "VarRecord", true);
        }

        /// <summary>
        /// 从excel导入
        /// </summary>
        /// <param name="filePath">导入路径</param>
        public void ImportFromExcel(string filePath)
        {
            if (!File.Exists(filePath))
                return;
            // Imported rows arrive as new view models not yet linked to this group; Parent is set
            // below once a row is accepted.
            var importedList = ImportExportExcelNew.ImportFromExcel<VarRecordViewModel>(filePath, false);
            var exsitedDic = new Dictionary<VarRecordViewModel, object>();
            //覆盖
            foreach (var item in importedList)
            {
                // Rows with a blank name, or whose trimmed storage-mode key is unknown, are
                // skipped without affecting the other rows.
                if (string.IsNullOrWhiteSpace(item.Name))
                {
                    continue;
                }
                if (string.IsNullOrWhiteSpace(item.StorageModeKey) || !ComboboxDic.StorageModeDic.ContainsKey(item.StorageModeKey.Trim()))
                {
                    continue;
                }

                if (item.RuleNames != null)
                {
                    //每一项用逗号隔开，首字符只允许字母，后面的字符只允许字母、数字和下划线；
                    if (Regex.IsMatch(item.RuleNames,
                        @"^(\s*[a-zA-Z][a-zA-Z0-9_]{0,11}\s*[,])*\s*[a-zA-Z][a-zA-Z0-9_]{0,11}\s*$"))
                    {
                        // The pattern above admits a comma list of 1–12 character identifiers,
                        // each starting with a letter; for example " R1 , Fast_2 " passes. Here
                        // the names are pulled out so they can be checked one by one.
                        MatchCollection matches = Regex.Matches(item.RuleNames, @"\b[a-zA-Z][a-zA-Z0-9_]{0,11}\b");
                        var newRuleNames = new List<string>();
                        foreach (Match match in matches)
                        {
                            //判断逗号隔开的名称是否在列表中，不在删除,得到新的字符串
                            if (_currentApplet.StorageModel.Rules.CycleRules[match.Value] != null)
                            {
                                newRuleNames.Add(match.Value);
                            }
                        }
                        // Only names that exist as cycle rules are kept, rejoined without spaces,
                        // so " R1 , Nope " becomes "R1" when Nope is not a rule.
                        item.RuleNames = string.Join(",", newRuleNames);
                    }
                    else
                    {
                        // A malformed list is dropped entirely instead of being partly kept.
                        item.RuleNames = null;
                    }
                }

                //存在覆盖
                if (VarRecordViewModels.ContainsKey(item.Name))
                {
                    // An existing record with the same name (ignoring case) is replaced at its
                    // current position, so the row order of the grid is kept.
                    var destItemIndex = Children.IndexOf(VarRecordViewModels[item.Name]);
                    Children.RemoveAt(destItemIndex);
                    VarRecordViewModels[item.Name] = item;
                    Children.Insert(destItemIndex, item);
                }
                else
                {
                    VarRecordViewModels[item.Name] = item;
                    Children.Add(item);
                }
                item.Parent = this;

                // Keyed by the view model object, so it marks exactly the rows taken from this
                // file for the path check below. IsChanged is set only if at least one row was
                // accepted.
                exsitedDic.Add(item, null);
                IsChanged = true;
            }

            //自动变量恢复
            var allPath = new Dictionary<string, object>();

            //把路径不在excel中路径放入字典
            var conflictList = new List<VarRecordViewModel>();
            // Paths of records that were not imported are recorded first, so records already in
            // place keep their path whenever an imported row collides with them.
            foreach (var item in Children)
            {
                if (exsitedDic.ContainsKey(item))
                {
                    conflictList.Add(item);
                }
                else if (!string.IsNullOrEmpty(item.VariablePath))
                {
                    allPath.Add(item.VariablePath, null);
                }
            }

            //处理在excel中路径可能冲突的项
            foreach (var item in conflictList)
            {
                // Imported rows are checked in grid order. A row whose path is already taken,
                // whether by an existing record or an earlier imported row, loses its path.
                if (string.IsNullOrEmpty(item.VariablePath))
                    continue;
                //冲突
                if (allPath.ContainsKey(item.VariablePath))
                {
                    // The path is cleared with Parent detached and Parent is reattached right
                    // after, so the clear is made without this group attached.
                    item.Parent = null;
                    item.InternalSetVariablePathNull();
                    item.Parent = this;
                }
                else
                {
                    allPath.Add(item.VariablePath, null);
                }
            }

            Children.Flush();
        }

        /// <summary>
        /// 打开变量浏览器
        /// </summary>
        /// <param name="item">历史变量</param>
        public void OpenVariableBrowser(VarRecordViewModel item)
        {
            if (item == null || Common.CommonInstance.Project == null)
            {
                return;
            }
            var variableWindow = new VariableBrowser.View.VariableBrowser(Common.CommonInstance.Project.ProgramInterface,
                "Var") { Owner = Application.Current.MainWindow };
            //解决变量浏览器显示问题
            var lastSelectPath = "";
            // For an item with no path that is not the first row, the previous row's path is
            // preselected. For example, a new row 3 opens the browser at row 2's variable.
            if (string.IsNullOrEmpty(item.VariablePath) && Children.IndexOf(item) > 0)
            {
                var lastItem = Children[Children.IndexOf(item) - 1];
                lastSelectPath = lastItem.VariablePath;
            }
            var selectPath = string.IsNullOrEmpty(lastSelectPath)
                ? item.VariablePath
                : lastSelectPath;
            variableWindow.SetSelectPath(selectPath);
            variableWindow.ShowDialog();

            // An empty result, such as from a cancelled dialog, leaves the current path untouched.
            if (string.IsNullOrEmpty(variableWindow.ResultExpression))
                return;
            item.VariablePath = variableWindow.ResultExpression;
        }

        /// <summary>
        /// 打开循环规则
        /// </summary>
        /// <param name="varVm"></param>
        public void OpenRulesBrowser(VarRecordViewModel varVm)
        {
            if (varVm == null)
                return;
            //如果变量项的变量路径为空
            if (string.IsNullOrEmpty(varVm.VariablePath))
            {
                // A record must have a variable before cycle rules can be assigned to it.
                MessageBox.Show(Resources.Resource.VariableNoExist);
                return;
            }

            var childrenViewModel = new CycleRuleGroupViewModel(this);
            // The rule keys are saved before the dialog opens, so afterwards deleted and renamed
            // rules can be found by comparing them with the dialog's OriginName values.
            var oldKeys = _currentApplet.StorageModel.Rules.CycleRules.GetAllKeys();
            childrenViewModel.SetCurrentVarRecordVm(varVm);
            var detailWin = new CycleRuleGroupView(childrenViewModel) { Owner = Application.Current.MainWindow };

            if (detailWin.ShowDialog() == true)
            {
                var selectedNames = string.Join(",", childrenViewModel.Children.Where(child => child.IsSelected).Select(child => child.Name));
                varVm.RuleNames = selectedNames;

                var conflictOriginNames = childrenViewModel.Children.Where(item => item.OriginName != null).Select(item => item.OriginName);
                // Keys that no dialog row still has as its OriginName count as deleted.
                // changedCycleRule maps each renamed rule from its old name to its new one.
                var deleteCycleRule = oldKeys.Except(conflictOriginNames).ToDictionary(s => s);
                var changedCycleRule = childrenViewModel.Children.Where(item => item.OriginName != null && item.OriginName != item.Name)
                    .ToDictionary(item => item.OriginName, item => item.Name);
                foreach (var item in Children)
                {
                    if (item == varVm)
                        continue;
                    if (item.RuleNames != null)
                    {
                        // Other records' rule lists are rewritten. For example, "A,B,C" becomes
                        // "A,B2" when B was renamed to B2 and C was deleted. The edited record is
                        // skipped because its list was just set from the selection.
                        var oldTiggerInfos = DotSplitStringHelper.InternalGetList(item.RuleNames);
                        var newTiggerInfos = new List<string>();
                        foreach (var triggerItem in oldTiggerInfos)
                        {
                            if (changedCycleRule.ContainsKey(triggerItem))
                            {
                                newTiggerInfos.Add(changedCycleRule[triggerItem]);
                            }
                            else if (!deleteCycleRule.ContainsKey(triggerItem))
                            {
                                newTiggerInfos.Add(triggerItem);
                            }
                        }
                        item.RuleNames = string.Join(",", newTiggerInfos);
                    }
                }

                if (childrenViewModel.IsChanged)
                {
                    // The rule edits are saved to file only if the rule dialog reports changes;
                    // the record edits themselves wait for this group's Save.
                    childrenViewModel.Save(true);
                }
            }
        }

        /// <summary>
        /// 删除规则时修改
        /// </summary>
        /// <param name="ruleNames">被删除的规则</param>
        /// <param name="currentViewModel">单前记录项</param>
        /// <returns></returns>
        public bool JudgeDeleteRuleName(List<string> ruleNames, VarRecordViewModel currentViewModel)
        {
            // Returns true, meaning deletion may go ahead, when no names are given or when no
            // other record uses any of them.
            if (ruleNames == null || ruleNames.Count == 0)
                return true;
            foreach (var varRecord in Children)
            {
                if (varRecord == currentViewModel)
                    continue;
                if (string.IsNullOrEmpty(varRecord.RuleNames))
                    continue;
                var allNames = DotSplitStringHelper.InternalGetList(varRecord.RuleNames);
                foreach (var name in allNames.ToList())
                {
                    if (ruleNames.Contains(name))
                    {
                        // Asks at most once, on the first other record found using one of the
                        // rules, and returns whether the user chose Yes.
                        return MessageBox.Show(Resources.Resource.DeleteTimerDetails, Resources.Resource.Tips, MessageBoxButton.YesNo) ==
                               MessageBoxResult.Yes;
                    }
                }
            }

            return true;
        }

        public CrossRefModel Search()
        {
            var modelRoot = new CrossRefModel()
            {
                Name = "VarRecord",
                ModelInfo =
                    new ModelInfo()
                    {
                        IsObj = true,
                        TypeInfo = new TypeInfo() { DisplayType = "VariableRecord", DisplayName = Resources.Resource.HistoryVariable }
                    }
            };


            foreach (var child in Children)
            {
                var crossRefModel = child.Search();
                if (crossRefModel != null)
                {
                    modelRoot.Children.Add(crossRefModel);
                }
            }

            // Returns null rather than an empty root when no record reports a reference.
            return modelRoot.Children.Count == 0 ? null : modelRoot;
        }

        public bool Replace(CrossRefModel node)
        {
            var isSucc = false;
            foreach (var child in node.Children)
            {
                // Child nodes whose name matches no record are skipped. The first record that
                // fails stops the loop and returns false. If none match, the result is still true.
                if (VarRecordViewModels.ContainsKey(child.Name))
                {
                    isSucc = VarRecordViewModels[child.Name].Replace(child);
                    if (!isSucc)
                        return isSucc;
                }
            }
            return true;
        }

        public bool Replace(CrossRefModel node, ReplaceInfoModel replaceInfo)
        {
            var isSucc = false;
            foreach (var child in node.Children)
            {
                if (VarRecordViewModels.ContainsKey(child.Name))
                {
                    // Same traversal as the overload above, but hands each matching record the
                    // replace details.
                    isSucc = VarRecordViewModels[child.Name].Replace(child, replaceInfo);
                    if (!isSucc)
                        return isSucc;
                }
            }
            return true;
        }

        /// <summary>
        /// 判断名称是否存在
        /// </summary>
        /// <param name="name">要判断的名称</param>
        /// <returns>true表示存在，否则为false</returns>
        internal bool IsExistedName(string name)
        {
            // Record names and cycle-rule names count as taken in either list, so a new record can
            // never take the name of an existing rule.
            if (!VarRecordViewModels.ContainsKey(name) && _currentApplet.StorageModel.Rules.CycleRules[name] == null)
                return false;
            return true;
        }

        internal bool CheckVariablePathWhetherBeenConfig(string variablePath, VarRecordViewModel item, bool messagebox = true)
        {
            if (string.IsNullOrWhiteSpace(variablePath))
                return false;

            // The list is copied first, so the loop is not affected if a message box shown from
            // here triggers changes to Children.
            var originalList = Children.ToList();
            foreach (var record in originalList)
            {
                // Paths are compared exactly, including case, and the record being edited is
                // excluded so that keeping its own path is not a conflict.
                if (record.VariablePath == variablePath && record != item)
                {
                    if (messagebox)
                    {
                        MessageBox.Show(string.Format(Resources.Resource.VariableHadBeenConfig, record.Name));
                    }
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Set true by any edit through IsChanged; handed to the cache lookup and cleared after
        /// each lookup or index update.
        /// </summary>
        [DefaultValue(false)]
        public bool IsEditing
        {
            get; set;
        }


        public CrossRefModel SearchVariable()
        {
            var node = GetVariableCrossRefModel();
            return node;
        }

        private CrossRefModel GetVariableCrossRefModel()
        {
            // Cached under the "VarRecord" key pair; the factory builds the same tree as Search.
            // The current IsEditing flag goes to the helper with it.
            var node = CrossRefCacheHelper.GetInstance().GetCrossRefIndex("VarRecord", "VarRecord", () =>
            {
                var modelRoot = new CrossRefModel()
                {
                    Name = "VarRecord",
                    ModelInfo =
                        new ModelInfo()
                        {
                            IsObj = true,
                            TypeInfo = new TypeInfo() { DisplayType = "VariableRecord", DisplayName = Resources.Resource.HistoryVariable }
                        }
                };
                foreach (var child in Children)
                {
                    var crossRefModel = child.Search();
                    if (crossRefModel != null)
                    {
                        modelRoot.Children.Add(crossRefModel);
                    }
                }

                return modelRoot.Children.Count == 0 ? null : modelRoot;
            }, IsEditing);
            // Cleared after the lookup, so one edit is reported to at most one lookup.
            IsEditing = false;
            return node;
        }

        public void UpdateVariableRefenceIndex()
        {
            var node = CrossRefCacheHelper.GetInstance().UpdateCrossIndex("VarRecord", "VarRecord", () =>
            {

                // The factory goes through GetVariableCrossRefModel, which itself clears IsEditing
                // once it has passed the flag on.
                return GetVariableCrossRefModel();
            });
            IsEditing = false;
        }
    }
}
