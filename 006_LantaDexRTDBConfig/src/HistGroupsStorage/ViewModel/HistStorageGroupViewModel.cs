/*
 * Presents one historical storage group as an editable list of HistStorageItemViewModel rows in
 * Children, with ItemViewModels indexing the rows by name. GetInstance keeps one view model per
 * group name in a static dictionary, which SaveAll walks to save every cached group. Adding,
 * inserting, deleting and Excel import change Children and set IsChanged and IsEditing. Save
 * writes the rows back into the group's ChildHistRecordItems, can persist through the applet, and
 * refreshes the cross-reference index. Search and SearchVariable build CrossRefModel trees from
 * the group's trigger condition and rows, and Replace writes edited trees back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using LantaDex.RTDB.Config.Resources;
using LantaDex.RTDB.Config.VariableBrowser.View;
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.CrossReferenceModel.Interface;
using DIAView.Common.CrossReferenceModel.Model;
using DIAView.Common.Helpers;
using SCADA.RTDB.Model.HistGroupsStorage;
using SCADA.RTDB.Model.HistGroupsStorage.HistCondition;
using DatabaseType = LantaDex.RTDB.DatabaseAccess.Model.DatabaseType;


namespace LantaDex.RTDB.Config.HistGroupsStorage.ViewModel
{
    public class HistStorageGroupViewModel
        : Delta.Windows.ControlCommon.NotificationObject, ISearchReference, ISearchVariable, ISingleReplaceRef
    {
        /// <summary>
        /// Read once in the constructor from the connection's SQLite column limit. AddItem,
        /// InsertHistStorageItemViewModel and ImportFromExcel refuse to go past it.
        /// </summary>
        private readonly int _maxItemsCount; // 行数
        /// <summary>
        /// Shared by every instance and keyed by group name, so at most one cached view model
        /// exists per name. SaveAll iterates it, and Close and ClearStaticInstance remove from it.
        /// </summary>
        private static readonly Dictionary<string, HistStorageGroupViewModel> InstanceDictionary
            = new Dictionary<string, HistStorageGroupViewModel>();
        /// <summary>
        /// Guards the lookup-or-create sequence in GetInstance.
        /// </summary>
        private static readonly object SynLockObject = new object();

        private bool _isChanged;
        private BufferedObservableCollection<HistStorageItemViewModel> _children;
        private Dictionary<string, HistStorageItemViewModel> _itemViewModels;
        /// <summary>
        /// Non-null only during the duplicate real-name pass of ImportFromExcel. While it is set,
        /// IsValidColName looks names up here instead of scanning Children.
        /// </summary>
        private Dictionary<string, string> _realNameDic;

        public HistStorageGroup HistStorageGroup { get; set; }

        public BufferedObservableCollection<HistStorageItemViewModel> Children
        {
            get { return _children ?? (_children = new BufferedObservableCollection<HistStorageItemViewModel>()); }
        }

        public Dictionary<string, HistStorageItemViewModel> ItemViewModels
        {
            get { return _itemViewModels ?? (_itemViewModels = new Dictionary<string, HistStorageItemViewModel>()); }
        }

        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                _isChanged = value;
                RaisePropertyChanged("IsChanged");
            }
        }

        /// <summary>
        /// Private, so callers go through GetInstance. Init runs before _maxItemsCount is read, and
        /// Init does not use it.
        /// </summary>
        private HistStorageGroupViewModel(HistStorageGroup histStorageGroup)
        {
            HistStorageGroup = histStorageGroup;
            Init();
            _maxItemsCount=histStorageGroup.HistDbConn.GetDbTableMaxColumnsCount(DatabaseType.SqlLite);
        }

        /// <summary>
        /// Rebuilds both collections from the model. If two model items share a name, both appear
        /// in Children but only the first is indexed in ItemViewModels. IsChanged ends false
        /// because loading is not an edit. The editing methods call Flush instead of ClearBuffer.
        /// </summary>
        private void Init()
        {
            Children.Clear();
            ItemViewModels.Clear();

            foreach (HistStorageItem childHistRecordItem in HistStorageGroup.ChildHistRecordItems)
            {
                HistStorageItemViewModel histStorageItemViewModel = new HistStorageItemViewModel(childHistRecordItem, this);
                Children.Add(histStorageItemViewModel);

                if (!ItemViewModels.ContainsKey(histStorageItemViewModel.Name))
                {
                    ItemViewModels.Add(histStorageItemViewModel.Name, histStorageItemViewModel);
                }
            }

            Children.ClearBuffer();
            IsChanged = false;
        }

        /// <summary>
        /// Returns null for a null group. With isNewInstance the view model is built but never
        /// cached, so SaveAll will not reach it. A cached entry is reused only when it wraps the
        /// very same HistStorageGroup object. Example: group "A" is reloaded as a new object; the
        /// stale entry for "A" is removed and a fresh view model is cached in its place.
        /// </summary>
        public static HistStorageGroupViewModel GetInstance(
            HistStorageGroup histStorageGroup, bool isNewInstance = false)
        {
            if (histStorageGroup == null) return null;
            if (isNewInstance) return new HistStorageGroupViewModel(histStorageGroup);

            lock (SynLockObject)
            {
                if (InstanceDictionary.ContainsKey(histStorageGroup.Name))
                {
                    HistStorageGroupViewModel histStorageGroupViewModel = InstanceDictionary[histStorageGroup.Name];

                    if (histStorageGroupViewModel.HistStorageGroup == histStorageGroup)
                    {
                        return histStorageGroupViewModel;
                    }

                    InstanceDictionary.Remove(histStorageGroup.Name);
                }

                HistStorageGroupViewModel model = new HistStorageGroupViewModel(histStorageGroup);
                InstanceDictionary.Add(histStorageGroup.Name, model);
                return model;
            }

        }
        /// <summary>
        /// Drops this group's cache entry by name so a later GetInstance builds a new view model.
        /// </summary>
        public void Close()
        {
            if (HistStorageGroup != null && InstanceDictionary.ContainsKey(HistStorageGroup.Name))
            {
                InstanceDictionary.Remove(HistStorageGroup.Name);
            }
        }

        /// <summary>
        /// Empties the cache for all groups at once.
        /// </summary>
        public static void ClearStaticInstance()
        {
            InstanceDictionary.Clear();
        }


        public void Save()
        {
             Save(true);
        }

        /// <summary>
        /// Does nothing unless IsChanged is set. The model's item list is cleared and refilled in
        /// the current row order. Each row saves itself first, so its HistStorageItem carries the
        /// edits. OnSave runs only when isPresist is true; SaveAll and Replace pass false. The
        /// cross-reference index is refreshed before IsChanged is cleared.
        /// </summary>
        private void Save(bool isPresist)
        {
            if (IsChanged)
            {
                HistStorageGroup.ChildHistRecordItems.Clear();
                // A snapshot, so the loop walks a fixed list while row saves run.
                List<HistStorageItemViewModel> displayList = Children.ToList();

                foreach (HistStorageItemViewModel variableRecordItemViewModel in displayList)
                {
                    variableRecordItemViewModel.Save();
                    HistStorageGroup.ChildHistRecordItems.Add(variableRecordItemViewModel.HistStorageItem);
                }

                if (isPresist)
                {
                    HistStorageGroup.ParentGroup.HistGroupsStorageAppletContext.HistGroupsStorageApplet.OnSave();
                }

                UpdateVariableRefenceIndex();
                IsChanged = false;
            }
        }

        /// <summary>
        /// Each cached group writes its rows back without persisting, then OnSave runs once for all
        /// of them. View models made with isNewInstance are not in the dictionary and are skipped.
        /// </summary>
        public void SaveAll()
        {
            foreach (KeyValuePair<string, HistStorageGroupViewModel> keyValuePair in InstanceDictionary)
            {
                keyValuePair.Value.Save(false);
            }

            HistStorageGroup.ParentGroup.HistGroupsStorageAppletContext.HistGroupsStorageApplet.OnSave();
        }

        /// <summary>
        /// The new row is modeled on the last row. Example: with 3 rows, index 2 is used, so the
        /// model is a copy of row 2 with a unique name and an empty expression. Its RealName is
        /// derived from row 2's RealName. With no rows, index -1 gives a fresh item with the
        /// default name, and a real name based on "HistVariable".
        /// </summary>
        public HistStorageItemViewModel AddItem()
        {
            if (Children.Count >= _maxItemsCount)
            {
                MessageBox.Show(Resource.AddedRowsHasExceededUpperLimitAndCanNotAddNewVairable,Resource.Tips);
                return null;
            }

            HistStorageItem model = CreateNewItemModel(Children.Count-1);
            HistStorageItemViewModel variableRecordItemViewModel = new HistStorageItemViewModel(model, this);
            variableRecordItemViewModel.RealName = GenerateRealNameFollow(Children.Count - 1);
            Children.Add(variableRecordItemViewModel);

            // A name already in the index is pointed at the new row rather than added twice.
            if (ItemViewModels.ContainsKey(variableRecordItemViewModel.Name))
            {
                ItemViewModels[variableRecordItemViewModel.Name] = variableRecordItemViewModel;
            }
            else
            {
                ItemViewModels.Add(variableRecordItemViewModel.Name, variableRecordItemViewModel);
            }

            // Flush publishes the buffered change. IsEditing makes the next
            // GetVariableCrossRefModel call pass true to the cache.
            Children.Flush();
            IsChanged = true;
            IsEditing = true;
            return variableRecordItemViewModel;
        }

        /// <summary>
        /// An out-of-range index, including -1 for an empty list, falls back to the "HistVariable"
        /// base. Otherwise the name is built from the RealName of the row at index.
        /// </summary>
        private string GenerateRealNameFollow(int index)
        {
            if (index < 0 || index >= Children.Count)
            {
                return GenerateDefaultRealName();
            }
            return GenerateDefaultRealName(Children[index].RealName);
        }
        /// <summary>
        /// Opens a modal editor owned by the main window, seeded and pre-selected with the row's
        /// current expression. The row changes only when ShowDialog returns true; cancelling leaves
        /// the expression as it was.
        /// </summary>
        public void OpenExpressionEditorView(HistStorageItemViewModel histStorageItemViewModel)
        {
            if (histStorageItemViewModel == null) return;

            ExpressionEditor expressionEditorView = new ExpressionEditor(
                HistStorageGroup.ParentGroup.HistGroupsStorageAppletContext.HistGroupsStorageApplet.ProjectContext.
                    ProgramInterface, histStorageItemViewModel.Expression, "Sys,Var,Alarm,IO")
            {
                Owner = Application.Current.MainWindow
            };
            expressionEditorView.SetSelectPath(histStorageItemViewModel.Expression);
            bool? dialogResilt = expressionEditorView.ShowDialog();

            if (dialogResilt == true)
            {
                histStorageItemViewModel.Expression = expressionEditorView.ResultExpression;
            }
        }
        /// <summary>
        /// An index outside Children gives a blank item with only a default unique name. A valid
        /// index copies that row through the view-model overload.
        /// </summary>
        public HistStorageItem CreateNewItemModel(int index)
        {
            if (index < 0 || index >= Children.Count)
            {
                HistStorageItem model = new HistStorageItem()
                {
                    Name = GenerateChildVariableRecordItemDefaultUniqueName()
                };
                return model;
            }

            return CreateNewItemModel(Children[index]);
        }

        /// <summary>
        /// A null row gives an item with no name set. A copy always gets an empty Expression. With
        /// isGenerateUniqueName the name is derived from the source row's name. If that still
        /// equals the source name, the default base is used instead. Without it, the copy keeps the
        /// source name.
        /// </summary>
        public HistStorageItem CreateNewItemModel(HistStorageItemViewModel histStorageItemViewModel,
            bool isGenerateUniqueName = true)
        {
            if (histStorageItemViewModel == null)
            {
                return new HistStorageItem();
            }

            HistStorageItem model = histStorageItemViewModel.Clone();
            model.Expression = "";

            if (isGenerateUniqueName)
            {
                string newName = GenerateChildVariableRecordItemDefaultUniqueName(histStorageItemViewModel.Name);
                model.Name = newName;

                if (model.Name == histStorageItemViewModel.Name)
                {
                    model.Name = GenerateChildVariableRecordItemDefaultUniqueName();
                }
            }

            return model;
        }
        
        /// <summary>
        /// The count check adds the selection size to the row count. Example: with a limit of 10, 8
        /// rows and 3 selected, 11 &gt; 10, so nothing is inserted. A single selected entry that is
        /// not a row falls through to AddItem, which appends. An empty list gives index 0.
        /// </summary>
        public HistStorageItemViewModel InsertHistStorageItemViewModel(IList selectedModels)
        {
            if (selectedModels == null) return null;
            if (Children.Count >= _maxItemsCount || (Children.Count + selectedModels.Count) > _maxItemsCount)
            {
                MessageBox.Show(Resource.AddedRowsHasExceededUpperLimitAndCanNotAddNewVairable, Resource.Tips);
                return null;
            }

            int index = 0;

            if (selectedModels.Count == 1
                && !selectedModels.OfType<HistStorageItemViewModel>().Any())
            {
                return AddItem();
            }

            if (selectedModels.Count > 0)
            {
                // The anchor is the last selected row. The new row is a copy of the row at that
                // position and is inserted there, pushing that row down. Position 0 is moved to 1,
                // so selecting the first row inserts after it, modeled on the second row.
                index = Children.IndexOf(selectedModels.OfType<HistStorageItemViewModel>().Last());
                index = (index == 0) ? 1 : index;
            }

            var model = CreateNewItemModel(index);
            var variableRecordItemViewModel = new HistStorageItemViewModel(model, this);
            variableRecordItemViewModel.RealName = GenerateRealNameFollow(index);

            if (!ItemViewModels.ContainsKey(variableRecordItemViewModel.Name))
            {
                ItemViewModels.Add(variableRecordItemViewModel.Name, variableRecordItemViewModel);
            }
            else
            {
                ItemViewModels[variableRecordItemViewModel.Name] = variableRecordItemViewModel;
            }

            Children.Insert(index, variableRecordItemViewModel);
            Children.Flush();
            IsChanged = true;
            IsEditing = true;
            return variableRecordItemViewModel;
        }

        /// <summary>
        /// Consumes selectedModels, leaving it empty for the caller. Entries that are not rows, or
        /// are not in Children, are dropped without effect. IsChanged and IsEditing are set even
        /// when nothing was removed.
        /// </summary>
        public HistStorageItemViewModel DeleteItemViewModel(IList selectedModels)
        {
            int index = -1;

            while (selectedModels.Count > 0)
            {
                HistStorageItemViewModel variableRecordItemViewModel = selectedModels[0] as HistStorageItemViewModel;

                if (variableRecordItemViewModel != null)
                {
                    index = Children.IndexOf(variableRecordItemViewModel);
                    
                    if (index >= 0)
                    {
                        // The list may shrink by itself when a row leaves Children, for example if
                        // it is bound to the same selection. Entry 0 is removed explicitly only
                        // when its count did not change, so no selection entry is skipped.
                        int itemsCount = selectedModels.Count;
                        ItemViewModels.Remove(variableRecordItemViewModel.Name);
                        Children.RemoveAt(index);

                        if (itemsCount == selectedModels.Count)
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
            IsEditing = true;            

            // The returned row is the one now at the last deleted position, clamped to the end.
            // Example: with 5 rows, deleting row 4 leaves 4 rows, so index 4 becomes 3 and the new
            // last row is returned. The result is null when no rows remain or nothing valid was
            // selected.
            if (index >= Children.Count)
            {
                index = Children.Count - 1;
            }

            return  index >= 0 ? Children[index] : null;
        }

        /// <summary>
        /// A blank base falls back to Resource.HistoryRecord. The base is passed through
        /// ConverHelper.SpiltName before numbering starts.
        /// </summary>
        private string GenerateChildVariableRecordItemDefaultUniqueName(string basename = "")
        {
            if (basename == "")
            {
                basename = Resource.HistoryRecord;

            }

            basename = ConverHelper.SpiltName(basename, "");
            return GenerateChildDefaultUniqueName(basename);
        }

        /// <summary>
        /// A candidate is free only if no row uses it and the group's condition items have no entry
        /// under it. Otherwise base1, base2 and so on are tried. Example: with "Temp" and "Temp1"
        /// taken, "Temp2" is returned.
        /// </summary>
        private string GenerateChildDefaultUniqueName(string baseName)
        {
            string defaultName = baseName;
            int index = 1;

            while (true)
            {
                if (!ItemViewModels.ContainsKey(defaultName)
                    &&  HistStorageGroup.HistConditions.ConditionItems[defaultName] == null)
                {
                    return defaultName;
                }

                defaultName = string.Format("{0}{1}", baseName, index);

                // If a numbered candidate is not a valid identifier, generation restarts from
                // Resource.HistoryRecord itself. Index is set to 0 and the following increment
                // makes it 1, so the next numbered try is HistoryRecord1.
                if (!NameValidationHelper.IsValidIdentifierName(defaultName))
                {
                    baseName = defaultName = Resource.HistoryRecord;
                    index = 0;
                }

                index++;
            }
        }

       
        /// <summary>
        /// Returns the base when it is free, otherwise the first free base1, base2 and so on.
        /// Example: with "HistVariable" and "HistVariable1" taken, "HistVariable2" is returned.
        /// Only real names are checked here, not item names or identifier rules.
        /// </summary>
        private string GenerateDefaultRealName(string basename="",string typeName="")
        {
            if (string.IsNullOrEmpty(basename))
            {
                basename = "HistVariable";
            }
            else
            {
                basename = ConverHelper.SpiltName(basename, "");
            }
          
            if (IsValidColName(basename))
                return basename;
            int index = 1;
            while (true)
            {
                string name = string.Format("{0}{1}", basename, index);
                if (IsValidColName(name))
                {
                    return name;
                }
                index++;
            }            
        }

        /// <summary>
        /// A name counts as valid when it is non-empty and no row already uses it as RealName. The
        /// string and dictionary comparisons are both case-sensitive.
        /// </summary>
        internal bool IsValidColName(string name)
        {
            if (string.IsNullOrEmpty(name)) return false;

            bool  isExists= _realNameDic == null
                    ? Children.Any(m => m.RealName == name)
                    : _realNameDic.ContainsKey(name);

            return !isExists;
        }

        public void ExportToExcel(string filePath)
        {          
            // Writes all rows in display order, under the group's name.
            ImportExportExcelNew.ExportToExcel(filePath,Children, HistStorageGroup.Name,true);          
        }

        public void ImportFromExcel(string filePath)
        {
            // A missing path or file returns silently with no message.
            if (string.IsNullOrEmpty(filePath) || !System.IO.File.Exists(filePath)) return;

            List<HistStorageItemViewModel> importVariables = ImportExportExcelNew.ImportFromExcel<HistStorageItemViewModel>(filePath, true);
            // Rows without both Name and RealName are ignored here, in the limit check and in the
            // merge loop.
            List<string> createName = importVariables.Where(h => !string.IsNullOrWhiteSpace(h.Name) && !string.IsNullOrWhiteSpace(h.RealName)).Select(h =>h.Name).ToList();

            List<string> existName = Children.Select(h => h.Name).ToList();

            // Names are counted once across existing and imported rows, ignoring case. Example:
            // with a limit of 10, 8 existing rows and 3 imports of which one matches an existing
            // name, the total is 10 and the import goes ahead. Over the limit, nothing at all is
            // imported.
            if (createName.Union(existName, StringComparer.OrdinalIgnoreCase).Count() > _maxItemsCount)
            {
                MessageBox.Show(Resource.AddedRowsHasExceededUpperLimitAndCanNotAddNewVairable, Resource.Tips);
                return;
            }

            foreach (var importVariable in importVariables)
            {
                if (string.IsNullOrWhiteSpace(importVariable.Name) || string.IsNullOrWhiteSpace(importVariable.RealName)) continue;

                // Imported rows are created by the Excel helper, so their owning group is attached
                // here.
                importVariable.HistGroupStorageViewModel = this;

                // A new name is appended. A known name has its row swapped in place at the same
                // index, which keeps row order and the index entry in step.
                if (!ItemViewModels.ContainsKey(importVariable.Name))
                {
                    Children.Add(importVariable);
                    ItemViewModels.Add(importVariable.Name, importVariable);
                }
                else
                {
                    int index = Children.IndexOf(ItemViewModels[importVariable.Name]);
                    Children.RemoveAt(index);
                    ItemViewModels.Remove(importVariable.Name);
                    ItemViewModels.Add(importVariable.Name, importVariable);
                    Children.Insert(index, importVariable);
                }

                IsChanged = true;
                IsEditing = true;

            }

            // 2.处理导入的变量实名列重复的变量
            _realNameDic=new Dictionary<string, string>();
            // The first row with a given RealName keeps it, and every later row with that RealName
            // is collected for renaming. While _realNameDic is set, IsValidColName checks it, so
            // each new name must be registered here to keep later renames from reusing it.
            var repeatReamNameVariables = new List<HistStorageItemViewModel>();

            foreach (var v in Children)
            {
                if (_realNameDic.ContainsKey(v.RealName))
                {
                    repeatReamNameVariables.Add(v);
                }
                else
                {
                    _realNameDic.Add(v.RealName,null);
                }
            }

            if (repeatReamNameVariables.Count > 0)
            {
                foreach (var v in repeatReamNameVariables)
                {
                    v.RealName = GenerateDefaultRealName(v.RealName);
                    _realNameDic.Add(v.RealName, null);
                }
            }

            // Resetting the field sends IsValidColName back to scanning Children. Flush then
            // publishes the import in one step.
            _realNameDic = null;
            Children.Flush();
        }

        #region ISearchReference member

        /// <summary>
        /// The root is named after the group and typed "VariableRecordGroup". The condition node is
        /// added first, then each row's search result. Null is returned when nothing was found.
        /// Unlike SearchVariable, this is rebuilt on every call and not cached.
        /// </summary>
        public CrossRefModel Search()
        {
            CrossRefModel parent = new CrossRefModel(HistStorageGroup.Name)
            {
                ModelInfo = new ModelInfo
                {
                    IsObj = true,
                    ParentAbsolutePath = "HistRecord",
                    TypeInfo = new TypeInfo("VariableRecordGroup")
                }
            };

            SearchCondition(parent);
            foreach (HistStorageItemViewModel variableRecordItemViewModel in Children)
            {
                CrossRefModel child = variableRecordItemViewModel.Search();

                if (child != null)
                {
                    parent.Children.Add(child);
                }
            }

            return (parent.Children.Count==0)?null:parent;
        }
        /// <summary>
        /// Only the first condition item is examined, and only when it is a HistGeneralCondition
        /// with a non-empty expression. A trigger mode other than the five listed adds nothing. The
        /// node is named after the mode's enum text, which ReplaceCondition later matches on, and
        /// it holds one "Expression" child carrying the text.
        /// </summary>
        private void SearchCondition(CrossRefModel parent)
        {
            if (parent == null || HistStorageGroup==null || HistStorageGroup.HistConditions.ConditionItems.Count == 0) return;

            var condition = HistStorageGroup.HistConditions.ConditionItems[0] as HistGeneralCondition;

            if (condition == null) return;

            if (!string.IsNullOrEmpty(condition.Expression))
            {
                string triggerDisplayMode = "";

                switch (condition.TriggerMode)
                {
                    case SCADA.RTDB.Model.UserScript.TriggerMode.Change:
                        triggerDisplayMode = Resource.Change;
                        break;

                    case SCADA.RTDB.Model.UserScript.TriggerMode.ChangeToTrue:
                        triggerDisplayMode = Resource.ChangeToTrue;
                        break;

                    case SCADA.RTDB.Model.UserScript.TriggerMode.ChangeToFalse:
                        triggerDisplayMode = Resource.ChangeToFalse;
                        break;

                    case SCADA.RTDB.Model.UserScript.TriggerMode.KeepTheTrue:
                        triggerDisplayMode = Resource.KeepTheTrue;
                        break;

                    case SCADA.RTDB.Model.UserScript.TriggerMode.KeepTheFalse:
                        triggerDisplayMode = Resource.KeepTheFalse;
                        break;

                    default:return;
                }

                var nodeCond = new CrossRefModel()
                {
                    Name = Convert.ToString(condition.TriggerMode),
                    ModelInfo = new ModelInfo
                    {
                        IsObj = false,
                        ParentAbsolutePath = "HistRecord",
                        TypeInfo = new TypeInfo(){DisplayName = triggerDisplayMode,DisplayType = "HistCondition"}
                    }
                };
                
                
                nodeCond.Children.Add(new CrossRefModel
                {
                    Name = "Expression",
                    ModelInfo = new ModelInfo { Text = condition.Expression, TypeInfo = new TypeInfo(Resource.Expression1,"Expression") }
                });

                parent.Children.Add(nodeCond);
            }

        }

        /// <summary>
        /// Returns false when the node has no children, the group has no conditions, or the first
        /// condition is not a HistGeneralCondition. Only the first child is read. The expression is
        /// written only when the node name equals the current trigger mode's text and the child is
        /// named "Expression". When the names do not match, nothing is written and true is still
        /// returned.
        /// </summary>
        private bool ReplaceCondition(CrossRefModel node)
        {
            if (node.Children.Count == 0)return false;
            if (HistStorageGroup == null || HistStorageGroup.HistConditions.ConditionItems.Count == 0) return false;

            var condition = HistStorageGroup.HistConditions.ConditionItems[0] as HistGeneralCondition;

            if (condition == null) return false;
            else
            {
                var cond = node.Children[0];
                if (node.Name == Convert.ToString(condition.TriggerMode) && cond.Name == "Expression")
                {
                    condition.Expression = cond.ModelInfo.Text;

                    if (!string.Equals(condition.Expression, cond.ModelInfo.Text))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Condition nodes are recognised by DisplayType "HistCondition", and other nodes by a row
        /// name in ItemViewModels. Unknown names are skipped. The first failure returns false at
        /// once, and replacements made before it stay applied. After each success Save(false)
        /// writes rows back without persisting, and only does so if IsChanged is set.
        /// </summary>
        public bool Replace(CrossRefModel node)
        {
            bool isFlushed = false;

            foreach (CrossRefModel child in node.Children)
            {
                if (child.ModelInfo.TypeInfo.DisplayType == "HistCondition")
                {
                    isFlushed = ReplaceCondition(child);
                    
                    if (!isFlushed)
                    {
                        return isFlushed;
                    }
                    Save(false);
                }
                else if (ItemViewModels.ContainsKey(child.Name))
                {
                    isFlushed = ItemViewModels[child.Name].Replace(child);

                    if (!isFlushed)
                    {
                        return false;
                    }

                    Save(false);
                }
            }


            return true;
        }

        #endregion


        /// <summary>
        /// 是否正在编辑
        /// </summary>
        [DefaultValue(false)]
        public bool IsEditing { get; set; }
        #region ISearchReference Members

        /// <summary>
        /// 查找变量
        /// </summary>
        /// <returns></returns>
        public CrossRefModel SearchVariable()
        {
            // Returns the tree held by the cross-reference cache for this group.
            var result = GetVariableCrossRefModel();

            return result;
        }

        private CrossRefModel GetVariableCrossRefModel()
        {
            // The cache key is "HistRecord" plus the group name. The lambda builds the same shape
            // as Search but uses each row's SearchVariable. IsEditing is passed as the last
            // argument.
            var result = CrossRefCacheHelper.GetInstance().GetCrossRefIndex("HistRecord", HistStorageGroup.Name, () =>
            {
                CrossRefModel parent = new CrossRefModel(HistStorageGroup.Name)
                {
                    ModelInfo = new ModelInfo
                    {
                        IsObj = true,
                        ParentAbsolutePath = "HistRecord",
                        TypeInfo = new TypeInfo("VariableRecordGroup")
                    }
                };
                SearchCondition(parent);

                foreach (HistStorageItemViewModel variableRecordItemViewModel in Children)
                {
                    CrossRefModel child = variableRecordItemViewModel.SearchVariable();

                    if (child != null)
                    {
                        parent.Children.Add(child);
                    }
                }

                return (parent.Children.Count == 0) ? null : parent;
            }, IsEditing);
            // Cleared after the call, so later lookups pass false until the next edit sets it
            // again.
            IsEditing = false;
            return result;
        }
        /// <summary>
        /// 更新变量引用索引
        /// </summary>
        public void UpdateVariableRefenceIndex()
        {
            // Hands the cache a builder that runs GetVariableCrossRefModel. Save calls this after
            // writing rows back.
            CrossRefCacheHelper.GetInstance().UpdateCrossIndex("HistRecord", HistStorageGroup.Name, 
                () => { return GetVariableCrossRefModel(); }
            );

            // Reset again so an index refresh counts as consuming the pending edit.
            IsEditing = false;
        }

        #endregion
    }
}
