/*
 * Holds the editable state of one recipe as a grid: RecipeElements are the rows, each tied to a
 * variable path with a type and a min/max range, and RecipeItems are the columns, each keeping a
 * RecipeValues entry per element name. Setting Model rebuilds both collections from the model. The
 * add, insert, delete and type-change methods then keep every item's values in step with the
 * element names and set IsChanged. Save writes the view models back into the model in grid order
 * and refreshes the cross-reference index. Instances are cached per recipe name, and
 * ChildItemViewModels is the one name registry shared by items and elements, which keeps generated
 * names unique.
 */
namespace LantaDex.RTDB.Config.Recipe.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Shell;
    using System.Windows.Threading;

    using DIAView.Common;
    using DIAView.Common.CrossReferenceModel;
    using DIAView.Common.CrossReferenceModel.Interface;
    using DIAView.Common.CrossReferenceModel.Model;
    using DIAView.Common.Helpers;
    using LantaDex.RTDB.Config.Recipe.View;
    using LantaDex.RTDB.Config.Resources;
    using LantaDex.RTDB.Config.Variable.ViewModel;
    using LantaDex.RTDB.Config.VariableBrowser.View;
    using LantaDex.RTDB.Config.VariableBrowser.ViewModel;
    using DIAView.Common.Project;

    using SCADA.RTDB.Model.Recipe;
    using SCADA.RTDB.Model.Variable;

    /// <summary>
    /// Acts as the cross-reference search and replace target for one recipe, exposing only its
    /// elements to search and replace.
    /// </summary>
    public class RecipeViewModel : Delta.Windows.ControlCommon.NotificationObject, ISearchReference, ISearchVariable, ISingleReplaceRef
    {
        /// <summary>
        /// Caches one view model per recipe name, using the default case-sensitive key comparison.
        /// GetInstance replaces an entry whose Model is a different Recipe object. Close removes an
        /// entry and ClearStaticInstance empties the cache.
        /// </summary>
        private static readonly Dictionary<string, RecipeViewModel> InstanceDictionary = new Dictionary<string, RecipeViewModel>();

        /// <summary>
        /// Taken by GetInstance and GetInstanceOrDefault around their check, remove and add steps
        /// on InstanceDictionary.
        /// </summary>
        private static readonly object SynLockObject = new object();

        /// <summary>
        /// 是否是变量编辑状态
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool IsEditing { get; set; }

        /// <summary>
        /// Backing store for the grid rows. It is created on first read, so the property never
        /// returns null.
        /// </summary>
        private BufferedObservableCollection<RecipeElementViewModel> _recipeElements;
        /// <summary>
        /// Edits call Flush after changing this collection, and LoadRecipe calls ClearBuffer after
        /// filling it.
        /// </summary>
        public BufferedObservableCollection<RecipeElementViewModel> RecipeElements
        {
            get
            {
                return _recipeElements ?? (_recipeElements = new BufferedObservableCollection<RecipeElementViewModel>());
            }
            set
            {
                _recipeElements = value;
                RaisePropertyChanged("RecipeElements");
            }
        }

        private BufferedObservableCollection<RecipeItemViewModel> _recipeItems;
        /// <summary>
        /// Each item's RecipeValues is keyed by element name. LoadRecipe, AddRecipeElement, the
        /// InsertRecipeElement overloads and DeleteRecipeElement keep one key per element.
        /// </summary>
        public BufferedObservableCollection<RecipeItemViewModel> RecipeItems
        {
            get
            {
                return _recipeItems ?? (_recipeItems = new BufferedObservableCollection<RecipeItemViewModel>());
            }
            set
            {
                _recipeItems = value;
                RaisePropertyChanged("RecipeItems");
            }
        }

        public SCADA.RTDB.Model.Variable.VariableGroup NVariableGroup { get; set; }

        private Dictionary<string, object> _childItemViewModels;
        /// <summary>
        /// Items and elements share this case-insensitive map, so "Item1" and "item1" collide and
        /// no item may share a name with an element. Values are typed as object, and callers cast
        /// them with "as" or "is" to tell the two kinds apart.
        /// </summary>
        public Dictionary<string, object> ChildItemViewModels
        {
            get
            {
                return _childItemViewModels ??
                       (_childItemViewModels = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase));
            }
        }

        private SCADA.RTDB.Model.Recipe.Recipe _model;
        public SCADA.RTDB.Model.Recipe.Recipe Model
        {
            get
            {
                return _model;
            }
            // A null value or the current Model is ignored. Any other Recipe replaces the model
            // and rebuilds all child view models through LoadRecipe before the change is raised.
            set
            {
                if (_model != value)
                {
                    if (value != null)
                    {
                        _model = value;
                        LoadRecipe();
                        RaisePropertyChanged("Model");
                    }
                }
            }
        }

        private bool _isChanged;
        public bool IsChanged
        {
            get
            {
                return _isChanged;
            }
            // IsEditing follows IsChanged, so clearing IsChanged after a save or load also clears
            // IsEditing.
            set
            {
                _isChanged = value;
                this.IsEditing = value;
                RaisePropertyChanged("IsChanged");
            }
        }

        /// <summary>
        /// Does nothing unless there are unsaved edits and no Excel import is running. With
        /// isPersist false the model lists are rebuilt but the applet's OnSave is not called.
        /// </summary>
        public void Save(bool isPersist = true)
        {
            if (IsChanged && !this._isProcessImport)
            {
                // The model list is emptied and refilled, so it ends up in exactly the grid's row
                // order and rows deleted in the view disappear from the model.
                Model.ChildRecipeElements.Clear();
                // Loops over a list copy, so element saves do not run while the live collection is
                // being enumerated.
                List<RecipeElementViewModel> tempRecipeElements = RecipeElements.ToList();
                foreach (RecipeElementViewModel recipeElement in tempRecipeElements)
                {
                    // The placeholder row the view shows for entering a new element is never
                    // written to the model.
                    if (recipeElement.Name == RecipeView.TempRecipeElementName)
                        continue;
                    recipeElement.Save();
                    Model.ChildRecipeElements.Add(recipeElement.Model);
                }
                Model.ChildRecipeItems.Clear();
                var tempRecipeItems = RecipeItems.ToList();
                foreach (RecipeItemViewModel recipeItem in tempRecipeItems)
                {
                    recipeItem.Save();
                    Model.ChildRecipeItems.Add(recipeItem.Model);
                    // Runs after the item is added to the model, using the just-saved item.
                    RecipeHelper.GetInstance().RefreshRecipeValuesToRecipeItem(this, recipeItem);
                }
                if (isPersist)
                {
                    Model.RecipeAppletContext.RecipeApplet.OnSave();
                }
                // Rebuilds the cached variable index from the saved state. That call and the
                // IsChanged reset below both leave IsEditing false.
                UpdateVariableRefenceIndex();
                IsChanged = false;
            }
        }


        bool _isLoadRecipe = false;
        /// <summary>
        /// True only while ImportFromExcel runs, so a Save reached during the import returns
        /// without touching the model.
        /// </summary>
        bool _isProcessImport = false;
        /// <summary>
        /// Assigning Model goes through the setter and so already runs LoadRecipe. A null recipe
        /// leaves Model null and all collections empty.
        /// </summary>
        public RecipeViewModel(SCADA.RTDB.Model.Recipe.Recipe recipe)
        {
            Model = recipe;
            _isLoadRecipe = true;
        }

        /// <summary>
        /// Without a model or an open project it returns and keeps the current collections.
        /// Otherwise it rebuilds items first, then elements, registering every name in
        /// ChildItemViewModels. Dictionary.Add there throws if an item and an element share a name,
        /// even one differing only in case.
        /// </summary>
        private void LoadRecipe()
        {
            if (Model == null || Common.CommonInstance.Project == null)
                return;

            RecipeElements.Clear();
            RecipeItems.Clear();
            ChildItemViewModels.Clear();
            foreach (SCADA.RTDB.Model.Recipe.RecipeItem item in Model.ChildRecipeItems)
            {
                RecipeItemViewModel recipeItemViewModel = new RecipeItemViewModel(item, this);
                RecipeItems.Add(recipeItemViewModel);
                ChildItemViewModels.Add(item.Name, recipeItemViewModel);
                // Drops values whose element is gone from the model, using the model indexer
                // returning null for a missing name. The keys are listed first so nothing is
                // removed while RecipeValues is being enumerated. Example: values {A, B} with
                // model elements A and C lose B here.
                List<string> deleteKeys = recipeItemViewModel.RecipeValues.Where(recipeValue => Model.ChildRecipeElements[recipeValue.Key] == null).Select(recipeValue => recipeValue.Key).ToList();
                foreach (string key in deleteKeys)
                {
                    recipeItemViewModel.RecipeValues.Remove(key);
                }
                // Continues that example by adding C with its type default: false for digital,
                // empty text for text, otherwise MinValue or 0. After this, each item has exactly
                // one value per model element.
                foreach (SCADA.RTDB.Model.Recipe.RecipeElement childRecipeElement in Model.ChildRecipeElements.Cast<SCADA.RTDB.Model.Recipe.RecipeElement>().Where(childRecipeElement => !recipeItemViewModel.RecipeValues.ContainsKey(childRecipeElement.Name)))
                {
                    recipeItemViewModel.RecipeValues.Add(childRecipeElement.Name, GetDefaultRecipeValueByRecipeElement(childRecipeElement));
                }
            }
            foreach (SCADA.RTDB.Model.Recipe.RecipeElement recipeElement in Model.ChildRecipeElements)
            {
                RecipeElementViewModel recipeElementViewModel = new RecipeElementViewModel(recipeElement, this);
                // Looks the element's path up in the project's "Var" variable group. When no
                // variable matches, the element keeps no Variable but is still added.
                VariableViewModel variable = VariableGroupViewModel.FindVariableViewModel(recipeElementViewModel.VariablePath, VariableGroupViewModel.GetInstance(ProjectConfigManager.GetInstance("Var") as SCADA.RTDB.Model.Variable.VariableGroup, false));
                // Re-applies the element's own type through SetVariableType, the same call the add
                // and insert methods use to copy a neighbour's type.
                recipeElementViewModel.SetVariableType(recipeElementViewModel.VariableType);
                if (variable != null)
                {
                    recipeElementViewModel.Variable = variable.Variable;
                }
                RecipeElements.Add(recipeElementViewModel);
                ChildItemViewModels.Add(recipeElement.Name, recipeElementViewModel);
            }
            // A fresh load counts as unchanged, so reloading never marks the recipe dirty.
            RecipeItems.ClearBuffer();
            RecipeElements.ClearBuffer();
            IsChanged = false;
        }

        /// <summary>
        /// Resets element name's value in every item when its type changes between kinds. Only
        /// analog to digital, digital to analog, text to analog and text to digital are handled.
        /// Any other pair, such as analog to text, leaves the values as they were.
        /// </summary>
        public void VariableTypeChanged(string name, string oldType, string newType)
        {
            #region 模拟量变更为数字量
            if (oldType == SCADA.RTDB.Model.Variable.Variable.AnalogVariableKind && newType == SCADA.RTDB.Model.Variable.Variable.DigitalVariableKind)
            {
                List<RecipeItemViewModel> tempRecipeItems = RecipeItems.ToList();
                foreach (RecipeItemViewModel recipeItem in tempRecipeItems)
                {
                    // Stores the string "True" from bool.TrueString, not the bool false used for
                    // new digital values.
                    recipeItem.RecipeValues[name] = bool.TrueString;
                }
            }
            #endregion

            #region 数字量变更为模拟量
            if (oldType == SCADA.RTDB.Model.Variable.Variable.DigitalVariableKind && newType == SCADA.RTDB.Model.Variable.Variable.AnalogVariableKind)
            {
                List<RecipeItemViewModel> tempRecipeItems = RecipeItems.ToList();
                RecipeElementViewModel element = ChildItemViewModels.ContainsKey(name) ? ChildItemViewModels[name] as RecipeElementViewModel : null;
                foreach (RecipeItemViewModel recipeItem in tempRecipeItems)
                {
                    // Falls back to 0 when name is not an element in ChildItemViewModels or the
                    // element has no MinValue.
                    recipeItem.RecipeValues[name] = element?.MinValue ?? 0;
                }
            }
            #endregion
            #region 文本量变更为模拟量
            if (oldType == SCADA.RTDB.Model.Variable.Variable.TextVariableKind && newType == SCADA.RTDB.Model.Variable.Variable.AnalogVariableKind)
            {
                List<RecipeItemViewModel> tempRecipeItems = RecipeItems.ToList();
                RecipeElementViewModel element = ChildItemViewModels.ContainsKey(name) ? ChildItemViewModels[name] as RecipeElementViewModel : null;
                foreach (RecipeItemViewModel recipeItem in tempRecipeItems)
                {
                    recipeItem.RecipeValues[name] = element?.MinValue ?? 0;
                }
            }
            #endregion
            #region 文本量变更为数字量
            if (oldType == SCADA.RTDB.Model.Variable.Variable.TextVariableKind && newType == SCADA.RTDB.Model.Variable.Variable.DigitalVariableKind)
            {
                List<RecipeItemViewModel> tempRecipeItems = RecipeItems.ToList();
                foreach (RecipeItemViewModel recipeItem in tempRecipeItems)
                {
                    // Values whose text is already "True", including a bool true, are kept as they
                    // are. Every other value becomes the string "True".
                    if ((recipeItem.RecipeValues[name]?.ToString() ?? string.Empty) != bool.TrueString && (recipeItem.RecipeValues[name]?.ToString() ?? string.Empty) != bool.TrueString)
                        recipeItem.RecipeValues[name] = bool.TrueString;
                }
            }
            #endregion
        }

        /// <summary>
        /// Rebuilds from Model, discarding unsaved view-model edits and clearing IsChanged.
        /// </summary>
        public void ReloadRecipeElementItemInfo()
        {
            LoadRecipe();
        }

        /// <summary>
        /// With isNewInstance the view model is neither looked up nor stored in the cache.
        /// Otherwise a cached instance is returned only if it wraps this same Recipe, compared with
        /// ==. A stale entry with the same name is replaced by a newly built instance.
        /// </summary>
        public static RecipeViewModel GetInstance(SCADA.RTDB.Model.Recipe.Recipe recipe, bool isNewInstance = false)
        {
            if (isNewInstance)
                return new RecipeViewModel(recipe);

            lock (SynLockObject)
            {
                if (InstanceDictionary.ContainsKey(recipe.Name))
                {
                    RecipeViewModel cfg = InstanceDictionary[recipe.Name];
                    if (cfg.Model == recipe)
                    {
                        return cfg;
                    }
                    InstanceDictionary.Remove(recipe.Name);
                }

                RecipeViewModel result = new RecipeViewModel(recipe);
                InstanceDictionary.Add(recipe.Name, result);

                return result;
            }
        }

        /// <summary>
        /// Never creates an instance. It returns null when the name is missing or the cached entry
        /// wraps another Recipe, and it removes that stale entry.
        /// </summary>
        public static RecipeViewModel GetInstanceOrDefault(SCADA.RTDB.Model.Recipe.Recipe recipe)
        {
            lock (SynLockObject)
            {
                if (InstanceDictionary.ContainsKey(recipe.Name))
                {
                    RecipeViewModel cfg = InstanceDictionary[recipe.Name];
                    if (cfg.Model == recipe)
                    {
                        return cfg;
                    }
                    InstanceDictionary.Remove(recipe.Name);
                }
                return null;
            }
        }

        /// <summary>
        /// Export is done by RecipeHelper from this view model's current, possibly unsaved, state.
        /// </summary>
        public void ExportToExcel(string filepath)
        {
            RecipeHelper.GetInstance().ExportToExcel(this, filepath);
        }

        /// <summary>
        /// Builds one row per element and one column per item. The six fixed headers come from
        /// Resource in the current UI culture, so the layout matches what Compare accepts.
        /// DataTable column names ignore case, so an item named like a fixed header makes
        /// Columns.Add throw.
        /// </summary>
        public DataTable ConvertToDataTable()
        {
            DataTable dt = new DataTable(Model.Name);
            dt.Columns.Add(new DataColumn(Resource.Name));
            dt.Columns.Add(new DataColumn(Resource.RecipeType));
            dt.Columns.Add(new DataColumn(Resource.VariablePath));
            dt.Columns.Add(new DataColumn(Resource.MinValue));
            dt.Columns.Add(new DataColumn(Resource.MaxValue));
            dt.Columns.Add(new DataColumn(Resource.Description));
            foreach (RecipeItemViewModel item in this.RecipeItems)
            {
                // Item columns follow RecipeItems order. With two items the table has eight
                // columns and the second item's values go to column 7.
                dt.Columns.Add(new DataColumn(item.Name));
            }
            foreach (RecipeElementViewModel recipeElement in this.RecipeElements)
            {
                if (recipeElement.Name == RecipeView.TempRecipeElementName)
                    continue;
                DataRow dataRow = dt.NewRow();
                dataRow[0] = recipeElement.Name;
                dataRow[1] = recipeElement.VariableType;
                dataRow[2] = recipeElement.VariablePath;
                dataRow[3] = recipeElement.MinValue;
                dataRow[4] = recipeElement.MaxValue;
                dataRow[5] = recipeElement.Description;
                for (int i = 0; i < this.RecipeItems.Count; i++)
                {
                    RecipeItemViewModel item = this.RecipeItems[i];
                    // Relies on every item holding a value for each element name, as the loading
                    // and editing methods arrange.
                    dataRow[i + 6] = item.RecipeValues[recipeElement.Name];
                }
                dt.Rows.Add(dataRow);
            }
            return dt;
        }

        /// <summary>
        /// Checks only the first six headers, the fixed element columns, against their resource
        /// text in English, Simplified and Traditional Chinese. A blank or unknown header throws
        /// ExcelNotTheSameAsRecipeContent. Item columns after the sixth are not checked here.
        /// </summary>
        public void Compare(DataTable dt)
        {
            List<System.Globalization.CultureInfo> cultures = new List<System.Globalization.CultureInfo>()
                {
                    new System.Globalization.CultureInfo("en"),
                    new System.Globalization.CultureInfo("zh-CN"),
                    new System.Globalization.CultureInfo("zh-CHT")
                };
            // Resource keys in the same order as the fixed columns written by ConvertToDataTable,
            // and the two must stay aligned by position.
            List<string> names = new List<string>()
                {
                    "Name",
                    "RecipeType",
                    "VariablePath",
                    "MinValue",
                    "MaxValue",
                    "Description"
                };
            // Gathers every non-null translation of a key, so a header in any of the three
            // cultures is accepted.
            Func<string, List<string>> getResultByKey = key =>
            {
                List<string> resources = new List<string>();
                foreach (System.Globalization.CultureInfo culture in cultures)
                {
                    string v = Resource.ResourceManager.GetString(key, culture);
                    if (v != null)
                    {
                        resources.Add(v);
                    }
                }
                return resources;
            };
            for (int i = 0; i < names.Count; i++)
            {
                // A table with fewer than six columns fails here, because the DataTable column
                // indexer throws when out of range.
                var colName = dt.Columns[i].ColumnName;
                if (string.IsNullOrWhiteSpace(colName))
                {
                    throw new Exception(Resource.ExcelNotTheSameAsRecipeContent);
                }
                // Surrounding spaces in a header are ignored, but the comparison with the
                // translations is case-sensitive.
                colName = colName.Trim();
                List<string> acceptedHeaders = getResultByKey(names[i]);
                if (!acceptedHeaders.Contains(colName))
                {
                    throw new Exception(Resource.ExcelNotTheSameAsRecipeContent);
                }
            }
        }

        /// <summary>
        /// The import flag is cleared in finally, so Save works again even when RecipeHelper
        /// throws. The helper's count is returned unchanged.
        /// </summary>
        public int ImportFromExcel(string filePath, Dispatcher dispatcher)
        {
            try
            {
                _isProcessImport = true;
                int result = RecipeHelper.GetInstance().ImportFromExcel(this, filePath, dispatcher);
                this._isProcessImport = false;
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _isProcessImport = false;
            }
            
        }

        public void ConvertToRecipe(DataTable dt, List<string> errorList)
        {
            RecipeHelper recipeHelper = RecipeHelper.GetInstance();
            // Errors found while merging are appended to errorList, and the method does not stop
            // on them.
            recipeHelper.MergeRecipeViewModeFromDataTable(this, dt, errorList);
            // Elements are flushed before each is used to refresh the items, so the loop sees the
            // merged rows.
            RecipeElements.Flush();
            foreach (RecipeElementViewModel recipeElement in RecipeElements)
            {
                recipeHelper.RefreshRecipeItem(this, recipeElement);
            }
            // Marks the merge as unsaved. Nothing reaches the model until Save runs.
            IsChanged = true;
            IsEditing = true;
        }



        /// <summary>
        /// Later GetInstance calls build and cache fresh view models.
        /// </summary>
        internal static void ClearStaticInstance()
        {
            InstanceDictionary.Clear();
        }

        /// <summary>
        /// Removes whatever instance is cached under the model's name, not only this one.
        /// </summary>
        public void Close()
        {
            if (Model != null && InstanceDictionary.ContainsKey(Model.Name))
                InstanceDictionary.Remove(Model.Name);
        }

        /// <summary>
        /// Opens a modal variable browser, filtered to the element's variable type, and writes the
        /// chosen expression into the element's VariablePath. Closing it with an empty result
        /// leaves the path unchanged.
        /// </summary>
        public void OpenVariableBrowser(RecipeElementViewModel recipeElementViewModel, RecipeView view)
        {
            if (recipeElementViewModel == null || Common.CommonInstance.Project == null)
                return;
            switch (recipeElementViewModel.VariableType)
            {
                case SCADA.RTDB.Model.Variable.Variable.AnalogVariableKind:
                    // The filter is registered under the VariableGroupViewModel type name in the
                    // shared FilterDictionary before the browser is created. Types other than
                    // analog, digital and text add no filter.
                    DataGridViewModel.FilterDictionary.Add(typeof(VariableGroupViewModel).Name, "VariableType=AnalogVariable");
                    break;
                case SCADA.RTDB.Model.Variable.Variable.DigitalVariableKind:
                    DataGridViewModel.FilterDictionary.Add(typeof(VariableGroupViewModel).Name, "VariableType=DigitalVariable");
                    break;
                case SCADA.RTDB.Model.Variable.Variable.TextVariableKind:
                    DataGridViewModel.FilterDictionary.Add(typeof(VariableGroupViewModel).Name, "VariableType=TextVariable");
                    break;
            }
            VariableBrowser variableBrowser = new VariableBrowser(Common.CommonInstance.Project.ProgramInterface, "Var") { Owner = Application.Current.MainWindow};
            string lastRowVariablePath = "";
            // An empty row other than the first opens at the previous row's path. Example: if row
            // 2 has "Var.G.T" and row 3 is empty, browsing from row 3 starts at "Var.G.T".
            if (string.IsNullOrEmpty(recipeElementViewModel.VariablePath) && this.RecipeElements.IndexOf(recipeElementViewModel) > 0)
            {
                RecipeElementViewModel lastRowRecipeElementViewModel = this.RecipeElements[this.RecipeElements.IndexOf(recipeElementViewModel) - 1];
                lastRowVariablePath = lastRowRecipeElementViewModel.VariablePath;
            }
            string selectPath = string.IsNullOrEmpty(lastRowVariablePath) ? recipeElementViewModel.VariablePath : lastRowVariablePath;
            variableBrowser.SetSelectPath(selectPath);
            variableBrowser.ShowDialog();
            if (string.IsNullOrEmpty(variableBrowser.ResultExpression))
                return;
            recipeElementViewModel.VariablePath = variableBrowser.ResultExpression;
        }

        public RecipeItemViewModel AddRecipeItem()
        {
            // Clones the last item under a new unique name. When there are no items, the index is
            // -1 and a blank default-named item is created.
            SCADA.RTDB.Model.Recipe.RecipeItem recipeItem = CreatNewRecipeItem(RecipeItems.Count -1);
            RecipeItemViewModel recipeItemViewModel = new RecipeItemViewModel(recipeItem, this);
            RecipeItems.Add(recipeItemViewModel);
            if (!ChildItemViewModels.ContainsKey(recipeItemViewModel.Name))
            {
                ChildItemViewModels.Add(recipeItemViewModel.Name, recipeItemViewModel);
            }

            // Fills defaults when this is the only item, which covers a blank item, or when the
            // clone has fewer values than there are elements. The per-type values match
            // GetDefaultRecipeValueByRecipeElement.
            if ((RecipeItems.Count <= 1) || (recipeItemViewModel.RecipeValues.Count < RecipeElements.Count))
            {
                foreach (RecipeElementViewModel recipeElement in RecipeElements)
                {
                    object value;
                    switch (recipeElement.VariableType)
                    {
                        case SCADA.RTDB.Model.Variable.Variable.AnalogVariableKind:
                            value = recipeElement.MinValue ?? 0;
                            break;
                        case SCADA.RTDB.Model.Variable.Variable.DigitalVariableKind:
                            value = false;
                            break;
                        case SCADA.RTDB.Model.Variable.Variable.TextVariableKind:
                            value = string.Empty;
                            break;
                        default:
                            value = recipeElement.MinValue ?? 0;
                            break;
                    }
                    recipeItemViewModel.RecipeValues.Add(recipeElement.Name, value);
                }
            }

            // Flushes the buffered change and marks the recipe edited, as every add, insert and
            // delete method below also does.
            RecipeItems.Flush();
            IsChanged = true;
            IsEditing = true;
            return recipeItemViewModel;
        }


        internal SCADA.RTDB.Model.Recipe.RecipeItem CreatNewRecipeItem(int index)
        {
            // An out-of-range index, including -1 from an empty list, yields a blank default-named
            // item instead of a clone.
            if (index < 0 || index >= RecipeItems.Count)
            {
                return CreateRecipeItem();
            }
            return CreatNewRecipeItem(RecipeItems[index]);
        }

        private SCADA.RTDB.Model.Recipe.RecipeItem CreateRecipeItem()
        {
            SCADA.RTDB.Model.Recipe.RecipeItem recipeItem = new SCADA.RTDB.Model.Recipe.RecipeItem();
            // Only the name is set, so the new item starts with no values and callers add one per
            // element.
            recipeItem.Name = GenerateRecipeItemDefaultUniqueName();
            return recipeItem;
        }
        /// <summary>
        /// With isGenerateUniqueName false the clone keeps the source name, and the caller must
        /// make it unique before registering it.
        /// </summary>
        internal SCADA.RTDB.Model.Recipe.RecipeItem CreatNewRecipeItem(RecipeItemViewModel recipeItemViewModel, bool isGenerateUniqueName = true)
        {
            if (recipeItemViewModel == null)
            {
                return CreateRecipeItem();
            }
            SCADA.RTDB.Model.Recipe.RecipeItem newRecipeItem = recipeItemViewModel.Clone();
            if (isGenerateUniqueName)
            {
                // The new name is derived from the source name by numbering it, and names already
                // in ChildItemViewModels are skipped.
                string newName = GenerateRecipeItemDefaultUniqueName(recipeItemViewModel.Name);
                newRecipeItem.Name = newName;
                // If derivation gives back the source name, the generic item base name is used
                // instead, so the clone never shares its source's name.
                if (newRecipeItem.Name == recipeItemViewModel.Name)
                {
                    newRecipeItem.Name = GenerateRecipeItemDefaultUniqueName();
                }
            }
            return newRecipeItem;
        }

        /// <summary>
        /// Inserts a clone of the first selected item just before it. With no selection it appends
        /// through AddRecipeItem.
        /// </summary>
        public RecipeItemViewModel InsertRecipeItem(List<RecipeItemViewModel> selectItems)
        {
            if (selectItems == null || selectItems.Count <= 0)
            {
                return AddRecipeItem();
            }
            int index = RecipeItems.IndexOf(selectItems[0]);
            SCADA.RTDB.Model.Recipe.RecipeItem recipeItem = CreatNewRecipeItem(index);
            // If the first selected item is not in RecipeItems, IndexOf gives -1, a blank item is
            // created and it is inserted at position 0.
            index = index > -1 ? index : 0;
            RecipeItemViewModel recipeItemViewModel = new RecipeItemViewModel(recipeItem, this);
            RecipeItems.Insert(index, recipeItemViewModel);
            if (!ChildItemViewModels.ContainsKey(recipeItemViewModel.Name))
            {
                ChildItemViewModels.Add(recipeItemViewModel.Name, recipeItemViewModel);
            }
            foreach (RecipeElementViewModel recipeElement in recipeItemViewModel.Parent.RecipeElements)
            {
                // Adds a default value for every element of the parent's RecipeElements, using the
                // per-type rules in GetDefaultRecipeValueByRecipeElement.
                recipeItemViewModel.RecipeValues.Add(recipeElement.Name, GetDefaultRecipeValueByRecipeElement(recipeElement));
            }
            RecipeItems.Flush();
            IsChanged = true;
            IsEditing = true;
            return recipeItemViewModel;
        }

        /// <summary>
        /// selectItems must not be null, while null entries inside it are skipped. It returns the
        /// item now at the position of the last removed item, clamped to the new last item.
        /// Example: with A, B, C, D, deleting B returns C, and deleting D returns C.
        /// </summary>
        public RecipeItemViewModel DeleteRecipeItem(List<RecipeItemViewModel> selectItems)
        {
            int index = -1;
            var selectItemName = selectItems.Select(item => item.Name).ToList();
            foreach (RecipeItemViewModel itemViewModel in selectItems)
            {
                if (itemViewModel != null)
                {
                    if (ChildItemViewModels.ContainsKey(itemViewModel.Name))
                    {
                        ChildItemViewModels.Remove(itemViewModel.Name);
                    }
                    // Only the last processed item's position decides the returned selection. If
                    // that item was not found, the index is -1 and null is returned.
                    index = RecipeItems.IndexOf(itemViewModel);
                    if (index >= 0)
                    {
                        RecipeItems.RemoveAt(index);
                    }
                }
            }
            RecipeItems.Flush();
            IsChanged = true;
            IsEditing = true;
            if (index >= RecipeItems.Count)
            {
                index = RecipeItems.Count - 1;
            }
            RecipeItemViewModel selectItem = index < 0 ? null : RecipeItems[index];
            return selectItem;
        }

        public RecipeElementViewModel AddRecipeElement()
        {
            // Holds the name of the last real row. The placeholder row counts as no previous
            // element.
            string lastRecipeElementName = (RecipeElements.Count > 0 ? RecipeElements[RecipeElements.Count - 1].Name : "");
            lastRecipeElementName = lastRecipeElementName == RecipeView.TempRecipeElementName ? string.Empty : lastRecipeElementName;
            // Clones the last row, or builds a fresh analog element when there are no rows or the
            // last one is the placeholder.
            SCADA.RTDB.Model.Recipe.RecipeElement recipeElement = CreatNewRecipeElement(RecipeElements.Count -1 );
            RecipeElementViewModel recipeElementViewModel = new RecipeElementViewModel(recipeElement, this);
            if (!ChildItemViewModels.ContainsKey(recipeElementViewModel.Name))
            {
                ChildItemViewModels.Add(recipeElementViewModel.Name, recipeElementViewModel);
            }
            foreach (RecipeItemViewModel itemViewModel in RecipeItems)
            {
                // Each item copies the value it holds for the previous element. Without a previous
                // element every item gets 0.
                object value = string.IsNullOrEmpty(lastRecipeElementName) ? (object)0 : itemViewModel.RecipeValues[lastRecipeElementName];
                itemViewModel.RecipeValues.Add(recipeElement.Name, value);
            }
            RecipeElements.Add(recipeElementViewModel);
            // The new element takes the variable type of the element it followed.
            if (!string.IsNullOrEmpty(lastRecipeElementName) && ChildItemViewModels[lastRecipeElementName] is RecipeElementViewModel)
            {
                recipeElementViewModel.SetVariableType(((RecipeElementViewModel)ChildItemViewModels[lastRecipeElementName]).VariableType);
            }

            RecipeElements.Flush();
            IsChanged = true;
            IsEditing = true;
            return recipeElementViewModel;
        }

        public RecipeElementViewModel InsertRecipeElement(System.Collections.IList selectedModels)
        {
            int index = 0;
            // With exactly one selected entry that is not an element, or is the placeholder row,
            // the new element is appended instead of inserted.
            if (selectedModels.Count == 1 && (!selectedModels.OfType<RecipeElementViewModel>().Any() || selectedModels.OfType<RecipeElementViewModel>().ToList()[0].Name == RecipeView.TempRecipeElementName))
            {
                return AddRecipeElement();
            }
            if (selectedModels.Count > 0)
            {
                // Inserts before the last selected element in selection order. With an empty
                // selection the index stays 0, so the first row, which must exist, is used.
                index = RecipeElements.IndexOf(selectedModels.OfType<RecipeElementViewModel>().Last());
            }
            string lastRecipeElementName = RecipeElements[index].Name;

            SCADA.RTDB.Model.Recipe.RecipeElement recipeElement = CreatNewRecipeElement(index);
            RecipeElementViewModel recipeElementViewModel = new RecipeElementViewModel(recipeElement, this);
            if (!ChildItemViewModels.ContainsKey(recipeElementViewModel.Name))
            {
                ChildItemViewModels.Add(recipeElementViewModel.Name, recipeElementViewModel);
            }
            foreach (RecipeItemViewModel itemViewModel in RecipeItems)
            {
                // Each item gets the same value it holds for the element that was cloned.
                object value = itemViewModel.RecipeValues[lastRecipeElementName];
                itemViewModel.RecipeValues.Add(recipeElement.Name, value);
            }
            // The clone goes in front of its source, which moves down one row.
            RecipeElements.Insert(index, recipeElementViewModel);
            if (!string.IsNullOrEmpty(lastRecipeElementName) && ChildItemViewModels[lastRecipeElementName] is RecipeElementViewModel)
            {
                recipeElementViewModel.SetVariableType(((RecipeElementViewModel)ChildItemViewModels[lastRecipeElementName]).VariableType);
            }

            RecipeElements.Flush();
            IsChanged = true;
            IsEditing = true;
            return recipeElementViewModel;
        }

        /// <summary>
        /// Inserts a clone of the given element in front of it. When the element is not in the
        /// grid, a new one is appended instead.
        /// </summary>
        public RecipeElementViewModel InsertRecipeElement(RecipeElementViewModel recipeElement)
        {
            int index = RecipeElements.IndexOf(recipeElement);
            if (index == -1)
            {
                return AddRecipeElement();
            }

            string lastRecipeElementName = RecipeElements[index].Name;

            SCADA.RTDB.Model.Recipe.RecipeElement newRecipeElement = CreatNewRecipeElement(index);
            RecipeElementViewModel newRecipeElementViewModel = new RecipeElementViewModel(newRecipeElement, this);
            if (!ChildItemViewModels.ContainsKey(newRecipeElementViewModel.Name))
            {
                ChildItemViewModels.Add(newRecipeElementViewModel.Name, newRecipeElementViewModel);
            }
            foreach (RecipeItemViewModel itemViewModel in RecipeItems)
            {
                object value = itemViewModel.RecipeValues[lastRecipeElementName];
                itemViewModel.RecipeValues.Add(newRecipeElement.Name, value);
            }
            RecipeElements.Insert(index, newRecipeElementViewModel);
            if (!string.IsNullOrEmpty(lastRecipeElementName) && ChildItemViewModels[lastRecipeElementName] is RecipeElementViewModel)
            {
                newRecipeElementViewModel.SetVariableType(((RecipeElementViewModel)ChildItemViewModels[lastRecipeElementName]).VariableType);
            }

            RecipeElements.Flush();
            IsChanged = true;
            IsEditing = true;
            return newRecipeElementViewModel;
        }

        /// <summary>
        /// Removes each selected element from the name map, from every item's values and from the
        /// grid. Selected entries that are not elements are ignored.
        /// </summary>
        public RecipeElementViewModel DeleteRecipeElement(System.Collections.IList selectedModels)
        {
            int index = -1;
            var selectedItemNames = selectedModels.OfType<RecipeElementViewModel>().Select(ele => ele.Name).ToList();
            foreach (RecipeElementViewModel itemViewModel in selectedModels.OfType<RecipeElementViewModel>())
            {
                if (ChildItemViewModels.ContainsKey(itemViewModel.Name))
                {
                    ChildItemViewModels.Remove(itemViewModel.Name);
                }

                RecipeElementViewModel removeRecipeElement = itemViewModel;
                foreach (RecipeItemViewModel recipeItem in RecipeItems)
                {
                    // Dropping the key from every item keeps the one-value-per-element rule after
                    // the row is gone.
                    recipeItem.RecipeValues.Remove(itemViewModel.Name);
                }
                if (removeRecipeElement != null)
                {
                    RecipeElements.Remove(itemViewModel);
                }
            }
            RecipeElements.Flush();
            IsChanged = true;
            IsEditing = true;
            if (index >= RecipeElements.Count)
            {
                index = RecipeElements.Count - 1;
            }
            RecipeElementViewModel selectedItem = index < 0 ? null : RecipeElements[index];
            return selectedItem;
        }

        /// <summary>
        /// Out-of-range indexes, including -1 for an empty grid, produce a fresh element instead of
        /// a clone.
        /// </summary>
        internal SCADA.RTDB.Model.Recipe.RecipeElement CreatNewRecipeElement(int index)
        {
            if (index < 0 || index >= RecipeElements.Count)
            {
                return CreateRecipeElement();
            }
            return CreatNewRecipeElement(RecipeElements[index]);
        }

        /// <summary>
        /// A fresh element is analog and is limited to -99999999 to 99999999.
        /// </summary>
        private SCADA.RTDB.Model.Recipe.RecipeElement CreateRecipeElement()
        {
            SCADA.RTDB.Model.Recipe.RecipeElement recipeElement = new SCADA.RTDB.Model.Recipe.RecipeElement();
            recipeElement.Name = GenerateRecipeElementDefaultUniqueName();
            recipeElement.RecipeElementType = SCADA.RTDB.Model.Variable.Variable.AnalogVariableKind;
            recipeElement.MinValue = -99999999;
            recipeElement.MaxValue = 99999999;
            return recipeElement;
        }

        /// <summary>
        /// The placeholder row is never cloned and is handled like a missing source.
        /// </summary>
        public SCADA.RTDB.Model.Recipe.RecipeElement CreatNewRecipeElement(RecipeElementViewModel recipeElementViewModel, bool isGenerateUniqueName = true)
        {
            if (recipeElementViewModel == null || recipeElementViewModel.Name == RecipeView.TempRecipeElementName)
            {
                return CreateRecipeElement();
            }
            SCADA.RTDB.Model.Recipe.RecipeElement newRecipeElement = recipeElementViewModel.Clone();
            if (isGenerateUniqueName)
            {
                string newName = GenerateRecipeElementDefaultUniqueName(recipeElementViewModel.Name);
                newRecipeElement.Name = newName;
                if (newRecipeElement.Name == recipeElementViewModel.Name)
                {

                    newRecipeElement.Name = GenerateRecipeElementDefaultUniqueName();
                }
            }
            return newRecipeElement;
        }

        /// <summary>
        /// The default base is the localized element name. The base is passed through
        /// ConverHelper.SpiltName before numbering, and the localized name is the fallback when
        /// numbering leaves identifier rules.
        /// </summary>
        private string GenerateRecipeElementDefaultUniqueName(string basename = "")
        {
            if (basename == "") basename = Resource.RecipeElement;
            basename = ConverHelper.SpiltName(basename, "");
            string newName = GenerateChildDefaultUniqueName(basename, Resource.RecipeElement);
            return newName;
        }

        private string GenerateRecipeItemDefaultUniqueName(string basename = "")
        {
            if (basename == "") basename = Resource.RecipeItem;
            basename = ConverHelper.SpiltName(basename, "");
            string newName = GenerateChildDefaultUniqueName(basename, Resource.RecipeItem);
            return newName;
        }


        /// <summary>
        /// Returns baseName itself when it is free, otherwise baseName followed by 1, 2, 3 and so
        /// on, until a name is not in ChildItemViewModels. Example: with "Item" and "Item1" taken,
        /// base "Item" gives "Item2".
        /// </summary>
        private string GenerateChildDefaultUniqueName(string baseName, string initBaseName)
        {
            string newName = baseName;
            int i = 1;
            while (true)
            {
                // The check ignores case because ChildItemViewModels uses a case-insensitive
                // comparer.
                if (!ChildItemViewModels.ContainsKey(newName))
                {
                    break;
                }
                newName = string.Format("{0}{1}", baseName, i);
                if (!NameValidationHelper.IsValidIdentifierName(newName))
                {
                    // A numbered name that fails identifier rules restarts the search from
                    // initBaseName. Setting i to 0 and then adding 1 makes the next numbered
                    // attempt use 1.
                    i = 0;
                    baseName = newName = initBaseName;
                }
                i++;
            }
            return newName;
        }

        /// <summary>
        /// Returns false if any item's numeric value for the element is above the proposed maximum.
        /// A null maximum always passes, and values that do not parse as numbers are skipped.
        /// </summary>
        private bool CheckRecipeElementMaxValueValid(string recipeElementName, double? value)
        {
            if (!value.HasValue)
            {
                return true;
            }
            double maxValue = value.Value;
            foreach (RecipeItemViewModel recipeItem in RecipeItems)
            {
                if (recipeItem.RecipeValues.ContainsKey(recipeElementName))
                {
                    object storedValue = recipeItem.RecipeValues[recipeElementName];
                    double numericValue;
                    if (double.TryParse((storedValue ?? string.Empty).ToString(), out numericValue))
                    {
                        if (numericValue > maxValue)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // An item with no value for the element is judged as if it held 0.
                    if (0 > maxValue)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Mirror of the maximum check. It returns false if any item's numeric value, or 0 for a
        /// missing key, is below the proposed minimum.
        /// </summary>
        private bool CheckRecipeElementMinValueValid(string recipeElementName, double? value)
        {
            if (!value.HasValue)
            {
                return true;
            }
            double minValue = value.Value;
            foreach (RecipeItemViewModel recipeItem in RecipeItems)
            {
                if (recipeItem.RecipeValues.ContainsKey(recipeElementName))
                {
                    object storedValue = recipeItem.RecipeValues[recipeElementName];
                    double numericValue;
                    if (double.TryParse((storedValue ?? string.Empty).ToString(), out numericValue))
                    {
                        if (numericValue < minValue)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    if (0 < minValue)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Finds the largest numeric value the element holds across items. Because it starts at 0,
        /// the result is never negative: values -5 and -2 give 0.
        /// </summary>
        private double GetRecipeItemMaxValue(string recipeElementName)
        {
            double maxValue = 0;
            foreach (RecipeItemViewModel recipeItem in RecipeItems)
            {
                if (recipeItem.RecipeValues.ContainsKey(recipeElementName))
                {
                    object storedValue = recipeItem.RecipeValues[recipeElementName];
                    double numericValue;
                    if (double.TryParse((storedValue ?? string.Empty).ToString(), out numericValue))
                    {
                        if (numericValue > maxValue)
                        {
                            maxValue = numericValue;
                        }
                    }
                }
            }
            return maxValue;
        }

        /// <summary>
        /// Finds the smallest numeric value the same way. Because it starts at 0, the result is
        /// never positive: values 3 and 8 give 0.
        /// </summary>
        private double GetRecipeItemMinValue(string recipeElementName)
        {
            double minValue = 0;
            foreach (RecipeItemViewModel recipeItem in RecipeItems)
            {
                if (recipeItem.RecipeValues.ContainsKey(recipeElementName))
                {
                    object storedValue = recipeItem.RecipeValues[recipeElementName];
                    double numericValue;
                    if (double.TryParse((storedValue ?? string.Empty).ToString(), out numericValue))
                    {
                        if (numericValue < minValue)
                        {
                            minValue = numericValue;
                        }
                    }
                }
            }
            return minValue;
        }

        internal bool IsValidName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return false;
            // A name is accepted only if it follows identifier rules and no item or element
            // already uses it, ignoring case.
            return NameValidationHelper.IsValidIdentifierName(name) && !ChildItemViewModels.ContainsKey(name);
        }

        #region ISearchReference
        /// <summary>
        /// Builds a fresh reference tree each call, with the recipe as an object node under
        /// "Recipe" and one child per element that reports references.
        /// </summary>
        public CrossRefModel Search()
        {
            CrossRefModel result = new CrossRefModel(Model.Name)
            {
                ModelInfo = new ModelInfo()
                {
                    IsObj = true,
                    ParentAbsolutePath = "Recipe",
                    TypeInfo = new TypeInfo("Recipe"),
                }
            };
            foreach (RecipeElementViewModel element in RecipeElements)
            {
                CrossRefModel childResult = element.Search();
                if (childResult != null)
                {
                    result.Children.Add(childResult);
                }
            }
            return result;
        }

        /// <summary>
        /// Matches each child node to an element by name and lets that element replace its own
        /// references. Nodes naming items or unknown names are skipped, and the method always
        /// returns true.
        /// </summary>
        public bool Replace(CrossRefModel node)
        {
            foreach (CrossRefModel item in node.Children)
            {
                if (ChildItemViewModels.ContainsKey(item.Name))
                {
                    var temp = ChildItemViewModels[item.Name] as RecipeElementViewModel;
                    if (temp != null)
                    {
                        temp.Replace(item);
                    }
                }
            }
            return true;
        }

        public bool Replace(CrossRefModel node, ReplaceInfoModel replaceInfo)
        {
            foreach (CrossRefModel item in node.Children)
            {
                if (ChildItemViewModels.ContainsKey(item.Name))
                {
                    var temp = ChildItemViewModels[item.Name] as RecipeElementViewModel;
                    if (temp != null)
                    {
                        bool isSuccess = temp.Replace(item);
                        if (!isSuccess)
                        {
                            // Failures are counted into replaceInfo instead of being returned, and
                            // the method still reports true.
                            ++replaceInfo.ReplacedErrorCount;
                        }
                    }
                }
            }
            return true;
        }
        #endregion


        /// <summary>
        /// 根据配方项类型获取默认值
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static object GetDefaultRecipeValueByRecipeElement(RecipeElementViewModel element)
        {
            switch (element.VariableType)
            {
                case SCADA.RTDB.Model.Variable.Variable.DigitalVariableKind:
                    return false;
                case SCADA.RTDB.Model.Variable.Variable.TextVariableKind:
                    return string.Empty;
                default:
                    return element.MinValue ?? 0;
            }
        }

        /// <summary>
        /// Converts trimmed input text to the element's type. Digital input that bool.TryParse
        /// rejects becomes false. Numbers are parsed in the current culture and clamped into the
        /// set range. Example: with range 0 to 100, "150" gives 100, "-3" gives 0 and "abc" gives
        /// 0.
        /// </summary>
        public static object GetRecipeValueByRecipeElement(RecipeElementViewModel element, object value)
        {
            string inputVaule = (value ?? string.Empty).ToString().Trim();
            switch (element.VariableType)
            {
                case SCADA.RTDB.Model.Variable.Variable.DigitalVariableKind:
                    bool digitalValue = false;
                    bool.TryParse(inputVaule, out digitalValue);
                    return digitalValue;
                case SCADA.RTDB.Model.Variable.Variable.TextVariableKind:
                    return inputVaule;
                default:
                    double analogValue;
                    if (double.TryParse(inputVaule, out analogValue))
                    {
                        // A limit that is not set does not clamp, because comparing a double with
                        // a null double? is false.
                        if (analogValue > element.MaxValue && element.MaxValue != null)
                            return element.MaxValue;
                        if (analogValue < element.MinValue && element.MinValue != null)
                            return element.MinValue;
                        return analogValue;
                    }
                    // Unparsable analog input falls back to the element's default, not to the
                    // previous value.
                    return element.MinValue ?? 0;
            }
        }

        /// <summary>
        /// Same rules as the view-model overload, read from the model's RecipeElementType.
        /// LoadRecipe uses it to fill missing values.
        /// </summary>
        public static object GetDefaultRecipeValueByRecipeElement(SCADA.RTDB.Model.Recipe.RecipeElement element)
        {
            switch (element.RecipeElementType)
            {
                case SCADA.RTDB.Model.Variable.Variable.DigitalVariableKind:
                    return false;
                case SCADA.RTDB.Model.Variable.Variable.TextVariableKind:
                    return string.Empty;
                default:
                    return element.MinValue ?? 0;
            }
        }


        #region ISearchVariable
        public CrossRefModel SearchVariable()
        {
            CrossRefModel model = GetVariableCrossRefModel();
            return model;
        }


        private CrossRefModel GetVariableCrossRefModel()
        {
            string recipe = Model.Name;
            // The cache key is "Recipe" plus the recipe name. The lambda builds the same tree as
            // Search and is handed to the cache together with the current IsEditing flag.
            CrossRefModel temp = CrossRefCacheHelper.GetInstance().GetCrossRefIndex("Recipe", recipe, () =>
            {
                CrossRefModel node = new CrossRefModel(Model.Name)
                {
                    ModelInfo = new ModelInfo()
                    {
                        IsObj = true,
                        ParentAbsolutePath = "Recipe",
                        TypeInfo = new TypeInfo("Recipe")
                    }
                };
                foreach (RecipeElementViewModel variable in RecipeElements)
                {
                    CrossRefModel childModel = variable.Search();
                    if (childModel != null)
                    {
                        node.Children.Add(childModel);
                    }
                }
                return node;
            }, IsEditing);
            // Clearing the flag means later lookups pass false until another edit sets IsEditing
            // again.
            IsEditing = false;

            return temp;
        }


        public void UpdateVariableRefenceIndex()
        {
            string recipe = Model.Name;
            // The factory goes through GetVariableCrossRefModel, so it reads the cache with the
            // current IsEditing flag and clears it during the update.
            CrossRefCacheHelper.GetInstance().UpdateCrossIndex("Recipe", recipe, () =>
            {
                return GetVariableCrossRefModel();
            });
            IsEditing = false;
        }
        #endregion
    }
}
