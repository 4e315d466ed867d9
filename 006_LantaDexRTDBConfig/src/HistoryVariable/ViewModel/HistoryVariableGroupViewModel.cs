/*
 * Edits one history-record group as an ordered Children collection of item view models, paired
 * with a name-keyed dictionary of the same items; every add, insert, delete and import changes
 * both together. GetInstance caches one shared instance per group unless a new one is asked for,
 * and the private constructor loads the group's stored items through Init. Edits set IsChanged,
 * and Save then writes Children back into the group's item list in order and calls the applet's
 * OnSave. The class also handles Excel import and export, the variable path browser, and
 * cross-reference search and replace.
 */
namespace LantaDex.RTDB.Config.HistoryVariable.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;

    using DIAView.Common.CrossReferenceModel;
    using DIAView.Common.CrossReferenceModel.Interface;
    using DIAView.Common.CrossReferenceModel.Model;
    using DIAView.Common.Helpers;
    
    using global::Delta.Windows.ControlCommon;

    using SCADA.RTDB.Model.HistoryVariable;

    public class HistoryVariableGroupViewModel : NotificationObject, ISearchReference, ISearchVariable, ISingleReplaceRef
    {
        /// <summary>
        /// The setter ignores null, so assigning null keeps the previous group and raises no
        /// notification.
        /// </summary>
        private VariableRecordGroup _variableRecordGroup;

        /// <summary>
        /// Created on first access; Save writes items back in this order. Edits are followed by
        /// Flush, while Init calls ClearBuffer instead.
        /// </summary>
        private BufferedObservableCollection<HistoryVariableViewModel> _children;

        /// <summary>
        /// Keys use InvariantCultureIgnoreCase, so "Rec1" and "rec1" count as the same name for
        /// lookups, unique-name generation and replace.
        /// </summary>
        private Dictionary<string, HistoryVariableViewModel> _historyVariableViewModels;

        public VariableRecordGroup VariableRecordGroup
        {
            get
            {
                return _variableRecordGroup;
            }
            set
            {
                if (value != null)
                {
                    _variableRecordGroup = value;
                    this.RaisePropertyChanged("VariableRecordGroup");
                }
            }
        }

        public BufferedObservableCollection<HistoryVariableViewModel> Children 
        { 
            get
            {
                return _children ?? (_children = new BufferedObservableCollection<HistoryVariableViewModel>());
            }
        }

        public Dictionary<string, HistoryVariableViewModel> HistoryVariableViewModels
        {
            get
            {
                return _historyVariableViewModels ?? (_historyVariableViewModels = new Dictionary<string, HistoryVariableViewModel>(StringComparer.InvariantCultureIgnoreCase));
            }
        }



        /// <summary>
        /// Opens the variable path editor dialog.
        /// </summary>
        /// <param name="historyVariableViewModel">The history variable view model.</param>
        /// <param name="view">The view.</param>
        public void OpenVariableBrowser(HistoryVariableViewModel historyVariableViewModel, View.HistoryVariableView view)
        {
            // With no item or no open project, no dialog is shown.
            if (historyVariableViewModel == null || LantaDex.RTDB.Config.Common.CommonInstance.Project == null)
            {
                return;
            }

            var varDataSchemaBrowserWindow = new VariableBrowser.View.VariableBrowser(LantaDex.RTDB.Config.Common.CommonInstance.Project.ProgramInterface, "Var")
            {
                Owner = Application.Current.MainWindow
            };

            var previousVariableDataPath = "";
            // An empty row that is not first (IndexOf > 0 excludes index 0 and -1) opens the
            // browser at the previous row's path; if row 2 is empty and row 1 holds "A.B", the
            // dialog starts at "A.B".
            if (string.IsNullOrEmpty(historyVariableViewModel.VariablePath)
                && this.Children.IndexOf(historyVariableViewModel) > 0)
            {
                var item = this.Children[this.Children.IndexOf(historyVariableViewModel) - 1];
                previousVariableDataPath = item.VariablePath;
            }

            var expression = string.IsNullOrEmpty(previousVariableDataPath) ? historyVariableViewModel.VariablePath : previousVariableDataPath;

            varDataSchemaBrowserWindow.SetSelectPath(expression);

            varDataSchemaBrowserWindow.ShowDialog();

            // Cancelling, or returning an empty expression, leaves the existing path untouched.
            if (string.IsNullOrEmpty(varDataSchemaBrowserWindow.ResultExpression))
            {
                return;
            }

            historyVariableViewModel.VariablePath = varDataSchemaBrowserWindow.ResultExpression;
        }


        /// <summary>
        /// Checks the variable path whether been config.
        /// </summary>
        /// <param name="variablePath">The variable path.</param>
        internal bool CheckVariablePathWhetherBeenConfig(string variablePath, HistoryVariableViewModel historyVariableViewModel)
        {
            // An empty path never counts as a duplicate.
            if (string.IsNullOrEmpty(variablePath))
            {
                return false;
            }
            // Iterates a snapshot taken with ToList.
            var list=this.Children.ToList();
            foreach (var item in list)
            {
                // The item being edited is skipped by reference so its own path is not reported;
                // the path test is an ordinal, case-sensitive string comparison, unlike the name
                // dictionary. Only the first conflicting item is named in the message.
                if (item.VariablePath == variablePath && item!=historyVariableViewModel)
                {
                    MessageBox.Show(string.Format(Resources.Resource.VariableHadBeenConfig, item.Name));
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Save does nothing while this is false.
        /// </summary>
        private bool _isChanged;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is changed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is changed; otherwise, <c>false</c>.
        /// </value>
        public bool IsChanged
        {
            get { return this._isChanged; }
            set
            {
                this._isChanged = value;
                this.RaisePropertyChanged("IsChanged");
            }
        }

        /// <summary>
        /// Init reads the group's ChildVariableRecordItems, so a non-null group is required here.
        /// </summary>
        private HistoryVariableGroupViewModel(VariableRecordGroup variableRecordGroup)
        {
            this._variableRecordGroup = variableRecordGroup;
            this.Init();
        }

        private static readonly object SynLockObject = new object();
        
        private static HistoryVariableGroupViewModel _instance;
        /// <summary>
        /// With isNewInstance true, a fresh instance is returned and the cached one is neither used
        /// nor replaced. Otherwise, under the lock, the cached instance is reused only while its
        /// group compares equal with != to the one passed in; any other group replaces the cache.
        /// </summary>
        public static HistoryVariableGroupViewModel GetInstance(VariableRecordGroup variableRecordGroup, bool isNewInstance = false)
        {
            if (isNewInstance) return new HistoryVariableGroupViewModel(variableRecordGroup);
            lock (SynLockObject)
            {
                if (_instance == null || _instance.VariableRecordGroup != variableRecordGroup)
                {
                    return _instance = new HistoryVariableGroupViewModel(variableRecordGroup);
                }
                return _instance;
            }
        }

        /// <summary>
        /// The next non-new GetInstance call then builds a fresh instance.
        /// </summary>
        internal static void ClearStaticInstance()
        {
            _instance = null;
        }

        /// <summary>
        /// Clears the shared cache whenever this instance has a group, even if this instance is not
        /// the cached one.
        /// </summary>
        public void Close()
        {
            if (this.VariableRecordGroup != null)
                _instance = null;
        }

        public List<string> VariableList;


        /// <summary>
        /// Clones the last row (index Count - 1) under a unique name; with no rows the index is -1
        /// and a default item is made instead.
        /// </summary>
        public HistoryVariableViewModel AddVariableRecordItem()
        {
            var variableRecordItem = this.CreatNewVariableRecordItem(this.Children.Count - 1);

            var variableRecordItemViewModel = new HistoryVariableViewModel(variableRecordItem, this);
            
            
            this.Children.Add(variableRecordItemViewModel);

            // The indexer overwrites an existing key, where Dictionary.Add would throw
            // ArgumentException on a duplicate name.
            if (HistoryVariableViewModels.ContainsKey(variableRecordItemViewModel.Name))
            {
                HistoryVariableViewModels[variableRecordItemViewModel.Name] = variableRecordItemViewModel;
            }
            else
            {
                HistoryVariableViewModels.Add(variableRecordItemViewModel.Name, variableRecordItemViewModel);
            }
            this.Children.Flush();
            IsChanged = true;
            
            return variableRecordItemViewModel;
        }

        public HistoryVariableViewModel AddVariableRecordItem(string name)
        {
            // The requested name is made unique before use. CreateVariableRecordItem also
            // generates a default name, which the Name initializer below then overrides.
            name = this.GenerateChildVariableRecordItemDefaultUniqueName(name);
            var variableRecordItem = this.CreateVariableRecordItem();

            var variableRecordItemViewModel = new HistoryVariableViewModel(variableRecordItem, this)
            {
                Name = name                
                
            };


            this.Children.Add(variableRecordItemViewModel);

            if (HistoryVariableViewModels.ContainsKey(variableRecordItemViewModel.Name))
            {
                HistoryVariableViewModels[variableRecordItemViewModel.Name] = variableRecordItemViewModel;
            }
            else
            {
                HistoryVariableViewModels.Add(variableRecordItemViewModel.Name, variableRecordItemViewModel);
            }
            
            IsChanged = true;

            return variableRecordItemViewModel;
        }

        public void ExportToExcel(string filePath)
        {
            // Exports the current Children in display order.
            ImportExportExcelNew.ExportToExcel(filePath, Children, Resources.Resource.HistoryVariableCompatible, true);
        }

        public void ImportFromExcel(string filePath)
        {
            // A missing or empty path returns silently with nothing changed.
            if (string.IsNullOrEmpty(filePath) || !System.IO.File.Exists(filePath))
            {
                return;
            }
            var historyVariableViewModelList = ImportExportExcelNew.ImportFromExcel<HistoryVariableViewModel>(filePath, false);
            foreach (var historyVariableViewModel in historyVariableViewModelList)
            {
                // Rows without a name are skipped entirely.
                if (string.IsNullOrEmpty(historyVariableViewModel.Name))
                {
                    continue;
                }
                historyVariableViewModel.HistoryVariableGroupViewModel = this;
                // A new name is appended at the end. An existing name (matched case-insensitively)
                // is replaced at the same index, keeping row order; for example, an imported
                // "rec2" takes the place of "Rec2" at index 4, and the dictionary key takes the
                // imported spelling.
                if (!this.HistoryVariableViewModels.ContainsKey(historyVariableViewModel.Name))
                {
                    this.HistoryVariableViewModels.Add(historyVariableViewModel.Name, historyVariableViewModel);
                    this.Children.Add(historyVariableViewModel);
                }
                else
                {
                    // Relies on the dictionary and Children holding the same objects; an item
                    // missing from Children gives -1 here and RemoveAt would throw.
                    var index = this.Children.IndexOf(this.HistoryVariableViewModels[historyVariableViewModel.Name]);
                    this.Children.RemoveAt(index);
                    this.HistoryVariableViewModels.Remove(historyVariableViewModel.Name);
                    this.HistoryVariableViewModels.Add(historyVariableViewModel.Name, historyVariableViewModel);
                    this.Children.Insert(index, historyVariableViewModel);
                }
            }

            // Second pass over every row: the first row in display order keeps a given path and
            // later rows with the same path have it cleared. If rows 0 and 3 both hold "A.B", row
            // 3 loses its path. This dictionary uses the default, case-sensitive comparer.
            var allVariablePaths = new Dictionary<string, int>();
            var currentRows = this.Children.ToList();
            foreach (var historyVariableViewModel in currentRows)
            {
                if (string.IsNullOrEmpty(historyVariableViewModel.VariablePath))
                {
                    // Display refresh runs for every row, including rows without a path.
                    historyVariableViewModel.ModifyIntervalTimeDeadBandDisplay();
                    continue;
                }
                if (allVariablePaths.ContainsKey(historyVariableViewModel.VariablePath))
                    historyVariableViewModel.SetVariablePathNull();
                else
                {
                    allVariablePaths.Add(historyVariableViewModel.VariablePath, 0);
                }
                historyVariableViewModel.ModifyIntervalTimeDeadBandDisplay();
            }

            this.Children.Flush();
            IsChanged = true;
        }

        public HistoryVariableViewModel InsertVariableRecordItem(System.Collections.IList selectedModels)
        {
            var index = 0;
            // A single selected object that is not a history view model ends up as a plain append.
            if (selectedModels.Count == 1 && !selectedModels.OfType<HistoryVariableViewModel>().Any())
            {
                return this.AddVariableRecordItem();
            }
            else
            {
                if (selectedModels.Count > 0)
                {
                    // Uses the position of the last selected view model; position 0 is bumped to
                    // 1, so the new row goes after the first row. With no selection, index stays 0
                    // and the new row is placed first.
                    index = this.Children.IndexOf(selectedModels.OfType<HistoryVariableViewModel>().Last());
                    index = index == 0 ? 1 : index;
                }                

                // Clones the row currently at index and inserts the copy there, pushing that row
                // down; selecting index 3 puts a copy of row 3 at 3 and the original at 4. An
                // index past the end gives a default item that is appended.
                var variableRecordItem = this.CreatNewVariableRecordItem(index);

                var variableRecordItemViewModel = new HistoryVariableViewModel(variableRecordItem, this);

                if (!HistoryVariableViewModels.ContainsKey(variableRecordItemViewModel.Name))
                {
                    HistoryVariableViewModels.Add(variableRecordItemViewModel.Name, variableRecordItemViewModel);
                }
                else
                {
                    HistoryVariableViewModels[variableRecordItemViewModel.Name] = variableRecordItemViewModel;
                }
                this.Children.Insert(index, variableRecordItemViewModel);
                this.Children.Flush();
                IsChanged = true;
                return variableRecordItemViewModel;
            }
        }



        /// <summary>
        /// Creats the new variable record item.
        /// </summary>
        /// <param name="index">The index.</param>
        internal VariableRecordItem CreatNewVariableRecordItem(int index)
        {
            // Out-of-range indexes, including -1 from an empty list, fall back to a default item.
            if (index < 0 || index >= Children.Count)
                return CreateVariableRecordItem();
            return CreatNewVariableRecordItem(Children[index]);
        }

        /// <summary>
        /// Creates the new variable record item.
        /// </summary>
        private VariableRecordItem CreateVariableRecordItem()
        {
            // The name starts from the resource base name and is made unique against the
            // dictionary.
            return new VariableRecordItem()
                       {
                           Name = this.GenerateChildVariableRecordItemDefaultUniqueName()
                       };
        }

        /// <summary>
        /// Creats the new variable record item.
        /// </summary>
        /// <param name="historyVariableViewModel">The history variable view model.</param>
        internal VariableRecordItem CreatNewVariableRecordItem(HistoryVariableViewModel historyVariableViewModel,bool isGenerateUniqueName=true)
        {
            // A null source gives a default item.
            if (historyVariableViewModel == null)
            {
                return this.CreateVariableRecordItem();
            }
            // The new item comes from the source's Clone, so it carries the source's settings.
            var variableRecordItem = historyVariableViewModel.Clone();
            // With isGenerateUniqueName false, the clone keeps the source's name.
            if (isGenerateUniqueName)
            {
                var tempName = this.GenerateChildVariableRecordItemDefaultUniqueName(historyVariableViewModel.Name);
                variableRecordItem.Name = tempName;
                // If the name derived from the source comes out equal to the source name, a name
                // built from the default base is used instead, so the clone does not share its
                // source's name.
                if (variableRecordItem.Name == historyVariableViewModel.Name)
                {
                    variableRecordItem.Name = this.GenerateChildVariableRecordItemDefaultUniqueName();
                }
            }
            return variableRecordItem;
        }

        /// <summary>
        /// Removes every selected view model and empties the caller's list as it goes. It returns
        /// the row now at the last removed index, clamped to the last row, or null when nothing is
        /// left or nothing was removed. Deleting rows 2 and 3 of six removes both at index 2 and
        /// returns the row first at 4.
        /// </summary>
        public HistoryVariableViewModel DeleteVariableRecordItem(System.Collections.IList selectedModels)
        {
            var index = -1;
            while (selectedModels.Count > 0)
            {

                if (selectedModels[0] is HistoryVariableViewModel)
                {
                    var variableRecordItemViewModel = (HistoryVariableViewModel)selectedModels[0];

                    index = this.Children.IndexOf(variableRecordItemViewModel);

                    if (index >= 0)
                    {
                        // Removing from Children may already shrink selectedModels when that list
                        // follows the displayed selection. The front entry is removed only when
                        // the count is unchanged, so no entry is skipped twice.
                        var selectedModelsCount = selectedModels.Count;

                        this.HistoryVariableViewModels.Remove(variableRecordItemViewModel.Name);

                        this.Children.RemoveAt(index);

                        if (selectedModelsCount == selectedModels.Count)
                        {
                            selectedModels.RemoveAt(0);
                        }
                    }
                    else
                    {
                        // Entries that are not in Children, or are not view models, are just
                        // dropped.
                        selectedModels.RemoveAt(0);
                    }

                }
                else
                {
                    selectedModels.RemoveAt(0);
                }


            }

            this.Children.Flush();

            IsChanged = true;

            // Clamps an index past the new end to the last row; an empty list gives -1 and thus
            // null.
            if (index >= this.Children.Count)
                index = Children.Count - 1;

            return index >= 0 ? this.Children[index] : null;
        }



        public void Save()
        {
            // Skips everything, including the applet save, when nothing changed.
            if (!IsChanged) return;

            // The group's list is rebuilt from scratch in Children order. Each row's Save runs
            // first so its VariableRecordItem is current before it is added.
            _variableRecordGroup.ChildVariableRecordItems.Clear();

            var list = this.Children.ToList();
            foreach (var item in list)
            {
                item.Save();

                _variableRecordGroup.ChildVariableRecordItems.Add(item.VariableRecordItem);
            }

            _variableRecordGroup.HistoryVariableAppletContext.HistoryVariableApplet.OnSave();

            // Reset only after every row and the applet save finish; an exception part-way leaves
            // IsChanged true.
            IsChanged = false;
        }

        /// <summary>
        /// Rebuilds both collections from the stored items. Dictionary.Add throws if two stored
        /// items share a name ignoring case.
        /// </summary>
        private void Init()
        {
            this.Children.Clear();

            this.HistoryVariableViewModels.Clear();

            foreach (var item in VariableRecordGroup.ChildVariableRecordItems)
            {
                var vm = new HistoryVariableViewModel(item, this);
                this.Children.Add(vm);
                this.HistoryVariableViewModels.Add(vm.Name, vm);
            }

            this.Children.ClearBuffer();

            // Loading is not an edit, so the group starts unchanged.
            IsChanged = false;
        }

        private string GenerateChildVariableRecordItemDefaultUniqueName(string basename = "")
        {
            // An empty base name falls back to the resource default name.
            if (basename == "")
            {
                basename = Resources.Resource.HistoryRecord;
            }
            basename = ConverHelper.SpiltName(basename, "");
            return this.GenerateChildDefaultUniqueName(basename);
        }

        /// <summary>
        /// Tries the base name, then base+1, base+2 and so on until the dictionary lacks the name.
        /// If "Rec" and "Rec1" are taken, it returns "Rec2".
        /// </summary>
        private string GenerateChildDefaultUniqueName(string baseName)
        {
            var newName = baseName;
            var index = 1;
            do
            {
                if (!this.HistoryVariableViewModels.ContainsKey(newName))
                {
                    break;
                }

                newName = string.Format("{0}{1}", baseName, index);
                // If an appended name is not a valid identifier, the search restarts from the
                // resource default name. index is set to 0 and then incremented, so the next tries
                // are that name plus 1, 2 and so on.
                if (!NameValidationHelper.IsValidIdentifierName(newName))
                {
                    baseName = Resources.Resource.HistoryRecord;
                    newName = baseName;
                    index = 0;
                }
                index++;

            } while (true);

            return newName;
        }
        #region ISearchReference Members

        /// <summary>
        /// Builds a "Record" node whose children come from each row's Search. It returns null when
        /// no row produced a node, so callers can skip the group.
        /// </summary>
        public CrossRefModel Search()
        {
            var record = new CrossRefModel()
            {
                Name = "Record",
                ModelInfo = new ModelInfo()
                {
                    IsObj = true,
                    TypeInfo = new TypeInfo()
                    {
                        DisplayType = "VariableRecord",
                        DisplayName = Resources.Resource.HistoryVariableCompatible
                    }
                }
            };
            foreach (var item in Children)
            {
                var child = item.Search();
                if (child != null)
                {
                    record.Children.Add(child);
                }
            }
            return record.Children.Count == 0 ? null : record;
        }
        #endregion


        #region ISingleReplaceRef Members

        /// <summary>
        /// Only child nodes whose names match a row are applied, and unmatched names are ignored.
        /// It stops and returns false at the first row that fails, leaving later rows untouched;
        /// otherwise, including for a node with no children, it returns true.
        /// </summary>
        public bool Replace(CrossRefModel node)
        {
            var flag = false;
            foreach (var item in node.Children)
            {
                if (HistoryVariableViewModels.ContainsKey(item.Name))
                {
                    flag = HistoryVariableViewModels[item.Name].Replace(item);
                    if (!flag)
                    {
                        return flag;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Same rules as the overload above, with replaceInfo passed to each row.
        /// </summary>
        public bool Replace(CrossRefModel node, ReplaceInfoModel replaceInfo)
        {
            var flag = false;
            foreach (var item in node.Children)
            {
                if (HistoryVariableViewModels.ContainsKey(item.Name))
                {
                    flag = HistoryVariableViewModels[item.Name].Replace(item, replaceInfo);
                    if (!flag)
                    {
                        return flag;
                    }
                }
            }
            return true;
        }

        #endregion

        #region ISearchVariable Members

        /// <summary>
        /// Passed to the cross-reference cache on the next lookup and reset to false afterwards, so
        /// only the first lookup after an edit carries true.
        /// </summary>
        [DefaultValue(false)]
        public bool IsEditing { get; set; }

        public CrossRefModel SearchVariable()
        {
            var varNode = this.GetVariableCrossRefModel();
            return varNode;
        }

        private CrossRefModel GetVariableCrossRefModel()
        {
            // Cache entry key is ("Record", "Record"). The factory builds the same tree as Search,
            // and IsEditing is handed to the cache with it.
            var record = CrossRefCacheHelper.GetInstance().GetCrossRefIndex("Record", "Record", () =>
            {
                var temp = new CrossRefModel()
                {
                    Name = "Record",
                    ModelInfo = new ModelInfo()
                    {
                        IsObj = true,
                        TypeInfo = new TypeInfo()
                        {
                            DisplayType = "VariableRecord",
                            DisplayName = Resources.Resource.HistoryVariableCompatible
                        }
                    }
                };
                foreach (var item in Children)
                {
                    var child = item.Search();
                    if (child != null)
                    {
                        temp.Children.Add(child);
                    }
                }
                return temp.Children.Count == 0 ? null : temp;
            }, this.IsEditing);
            this.IsEditing = false;
            return record;
        }

        /// <summary>
        /// Refreshes the cached entry through GetVariableCrossRefModel, which itself consults the
        /// cache with the current IsEditing before clearing it.
        /// </summary>
        public void UpdateVariableRefenceIndex()
        {
            CrossRefCacheHelper.GetInstance().UpdateCrossIndex("Record", "Record", () =>
            {
                return this.GetVariableCrossRefModel();

            });
            this.IsEditing = false;
        }
        #endregion
    }
}
