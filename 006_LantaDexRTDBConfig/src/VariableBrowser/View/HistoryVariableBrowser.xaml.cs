/*
 * Drives a dialog for choosing a record expression from a code-node tree. Clicking a node calls
 * ChangeModel, which builds a DataGridViewModel for a record group, storage model or history
 * storage group. It restores that type's saved filter into _filterDic, fills the combo boxes and
 * binds the grid columns. Combo selections write "Property=value" into the view model's Filter.
 * Its FilterChanged event re-parses the filter and reinstalls FilterView as the grid's item
 * filter. Selecting a row composes "type.Name" into ExpressionTextBlock, and OK or a double-click
 * copies that text to ResultPath and closes with DialogResult true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DiaView.CodeEditCommon;
using LantaDex.RTDB.Config.HistGroupsStorage.View;
using LantaDex.RTDB.Config.HistGroupsStorage.ViewModel;
using LantaDex.RTDB.Config.HistoryVariable.ViewModel;
using LantaDex.RTDB.Config.Resources;
using LantaDex.RTDB.Config.VarRecord.ViewModel;
using LantaDex.RTDB.Config.VariableBrowser.ViewModel;
using DIAView.Common.Helpers;
using LantaDex.RTDB.HDA.Model;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.HistGroupsStorage;
using SCADA.RTDB.Model.HistoryVariable;

namespace LantaDex.RTDB.Config.VariableBrowser.View
{
    /// <summary>
    /// HistoryVariableBrowser.xaml 的交互逻辑
    /// </summary>
    public partial class HistoryVariableBrowser
    {
        /// <summary>
        /// Rebuilt on every supported ChangeModel call; RefreshColumns binds the grid and
        /// DataContext to it.
        /// </summary>
        private DataGridViewModel _dataGridViewModel;
        /// <summary>
        /// Holds "Record", "VarRecord" or "HistRecord.&lt;group name&gt;" and is the prefix of the
        /// built expression; null after an unsupported node, which turns off filtering, combo
        /// handling and expression building.
        /// </summary>
        private string _currentSelectedType;
        public string ResultPath { get; private set; }
        /// <summary>
        /// Set from the selected row's VariablePath or Expression property; a null property value
        /// leaves the previous path in place until ChangeModel resets it.
        /// </summary>
        private string _releatedExpressionPath;

        public string ReleatedExpressionPath
        {
            get { return _releatedExpressionPath; }
        }

        /// <summary>
        /// Maps a property name to a regex pattern used by FilterItem, and also lets
        /// AddDataToComboBox reselect a saved value.
        /// </summary>
        private Dictionary<string, string> _filterDic = new Dictionary<string, string>();

        public HistoryVariableBrowser()
        {
            InitializeComponent();
            var programInterface = ScadaServer.GetInstance().Project.ProgramInterface;
            // The same three names are the prefixes later stored in _currentSelectedType; they are
            // passed as one comma-joined string.
            string[] filterTypes = { "Record", "VarRecord", "HistRecord" };
            MyCodeNodeUi.Initialize(programInterface, ViewRight.MyReferences, string.Join(",", filterTypes));
        }
        /// <summary>
        /// Inserts "All" at index 0 of the caller's list itself, so index 0 always means no
        /// condition. Assigning ItemsSource and the selection can raise SelectionChanged, which
        /// writes the filter through ModifyFilterByComboBox.
        /// </summary>
        private void AddDataToComboBox(ComboBox comboBox, List<string> data, bool isAddAll, string selectedKeys)
        {
            if (isAddAll)
            {
                data.Insert(0, "All");
            }
            comboBox.ItemsSource = data;
            comboBox.Visibility = Visibility.Visible;
            if (_filterDic.ContainsKey(selectedKeys))
            {
                comboBox.SelectedItem = _filterDic[selectedKeys];
            }
            else
            {
                comboBox.SelectedIndex = 0;
            }
        }

        #region Create DataGrid Columns On Refresh

        /// <summary>
        /// Resets both combos, the grid and the filter state first, so nothing from the previously
        /// selected node carries over.
        /// </summary>
        private void ChangeModel(object obj)
        {
            if (obj == null) return;
            FirstComboBox.ItemsSource = null;
            SecondComboBox.ItemsSource = null;
            MyDataGrid.ItemsSource = null;
            FirstComboBox.Visibility = Visibility.Collapsed;
            SecondComboBox.Visibility = Visibility.Collapsed;
            _currentSelectedType = null;
            _releatedExpressionPath = null;
            _filterDic.Clear();
            if (obj is VariableRecordGroup)
            {
                _currentSelectedType = "Record";
                var groupVieModel = HistoryVariableGroupViewModel.GetInstance(obj as VariableRecordGroup);
                // Maps a bound property name to {column header, width}.
                var gridDictionary = new Dictionary<string, string[]>
                {
                    {"Name", new[] { Resource.Name, "100" }},
                    {"DisplayRecordItem", new[] { Resource.RecordMode, "80" }},
                    {"VariablePath", new[] { Resource.VariablePath, "150" }},
                    {"IntervalTime", new[] { Resource.IntervalTime, "100" }},
                    {"DeadBand", new[] { Resource.DeadBand, "60" }},
                    {"Description", new[] { Resource.Description, "100" }},
                };
                _dataGridViewModel = new DataGridViewModel(groupVieModel, groupVieModel.Children, typeof(HistoryVariableViewModel), gridDictionary);
                // effect the dataGridViewModel filter
                Dictionary<string, string> displayRecordItems = _dataGridViewModel.GetAllValuesByPropertyName("DisplayRecordItem");
                string typeName = groupVieModel.GetType().Name;
                // The saved filter is keyed by view-model type name and is restored before the
                // combos are filled, so AddDataToComboBox can preselect the saved value.
                if (DataGridViewModel.FilterDictionary.ContainsKey(typeName))
                {
                    ConvertToDic(DataGridViewModel.FilterDictionary[typeName]);
                }
                AddDataToComboBox(FirstComboBox, displayRecordItems.Keys.ToList(), true, "DisplayRecordItem");
            }
            else if (obj is StorageModel)
            {
                _currentSelectedType = "VarRecord";
                var gridDictionary = new Dictionary<string, string[]>
                {
                    {"Name", new[] { Resource.Name, "100" }},
                    {"VariablePath", new[] { Resource.VariablePath, "150" }},
                    {"StorageModeDisplay", new[] { Resource.StorageMode, "80" }},
                    {"RuleNameDisplay", new[] { Resource.Rule, "150" }},
                    {"DeadbandDisplay", new[] { Resource.DeadBand, "60" }},
                    {"Description", new[] { Resource.Description, "100" }},
                };
                _dataGridViewModel = new DataGridViewModel(VarRecordGroupViewModel.GetInstance(), VarRecordGroupViewModel.GetInstance().Children, typeof(VarRecordViewModel), gridDictionary);
                string typeName = typeof(VarRecordGroupViewModel).Name;
                if (DataGridViewModel.FilterDictionary.ContainsKey(typeName))
                {
                    ConvertToDic(DataGridViewModel.FilterDictionary[typeName]);
                }
                //effect the dataGridViewModel filter
                Dictionary<string, string> storageModeDisplays = _dataGridViewModel.GetAllValuesByPropertyName("StorageModeDisplay");
                AddDataToComboBox(FirstComboBox, storageModeDisplays.Keys.ToList(), true, "StorageModeDisplay");
                StorageModel storageModel = obj as StorageModel;
                // Rule choices come from the storage model's cycle rules, not from values present
                // in the grid.
                List<string> ruleNames = storageModel.Rules.CycleRules.Cast<CycleRule>().Select(item => item.Name).ToList();
                AddDataToComboBox(SecondComboBox, ruleNames, true, "RuleNameDisplay");
            }
            else if (obj is HistStorageGroup)
            {
                var gridDictionary = new Dictionary<string, string[]>
                {
                    {"Name", new[] { Resource.Name, "100" }},
                    {"Expression", new[] { Resource.Expression1, "80" }},
                    {"DisplayValueType", new[] { Resource.VariableType, "150" }},
                    {"DisplayStoredMode", new[] { Resource.StorageType, "60" }},
                    {"Description", new[] { Resource.Description, "100" }},
                };
                var groupVieModel = HistStorageGroupViewModel.GetInstance(obj as HistStorageGroup);
                _dataGridViewModel = new DataGridViewModel(groupVieModel, groupVieModel.Children, typeof(HistStorageItemViewModel), gridDictionary);
                // Including the group name makes selected rows produce "HistRecord.<group>.<item
                // name>".
                _currentSelectedType = "HistRecord." + groupVieModel.HistStorageGroup.Name;
                string typeName = groupVieModel.GetType().Name;
                if (DataGridViewModel.FilterDictionary.ContainsKey(typeName))
                {
                    ConvertToDic(DataGridViewModel.FilterDictionary[typeName]);
                }
                //effect the dataGridViewModel filter
                var storedModeDictionary = _dataGridViewModel.GetAllValuesByPropertyName("DisplayStoredMode");
                AddDataToComboBox(FirstComboBox, storedModeDictionary.Keys.ToList(), true, "DisplayStoredMode");
                var valueTypeDictionary = _dataGridViewModel.GetAllValuesByPropertyName("DisplayValueType");
                AddDataToComboBox(SecondComboBox, valueTypeDictionary.Keys.ToList(), true, "DisplayValueType");
            }
            else
            {
                // Unsupported node: the grid stays empty and _currentSelectedType stays null.
                return;
            }
            RefreshColumns();
        }

        private void RefreshColumns()
        {
            MyDataGrid.Columns.Clear();
            var columns = _dataGridViewModel.GetColumns();
            // Makes the last column take the remaining width; this needs at least one column,
            // which each gridDictionary above provides.
            columns[columns.Count - 1].Width = new DataGridLength(1, DataGridLengthUnitType.Star);
            foreach (var column in columns)
            {
                MyDataGrid.Columns.Add(column);
            }
            MyDataGrid.ItemsSource = _dataGridViewModel.Children;
            // Subscribes on the freshly built view model so its filter changes reach this dialog.
            _dataGridViewModel.FilterChanged += _dataGridViewModel_FilterChanged;
            DataContext = _dataGridViewModel;
        }

        #endregion

        #region Filter by FilterCondition

        /// <summary>
        /// Reassigning Items.Filter makes the grid's view re-evaluate every row against the newly
        /// parsed _filterDic.
        /// </summary>
        private void _dataGridViewModel_FilterChanged(object sender, System.EventArgs e)
        {
            var filter = _dataGridViewModel.Filter;
            if (filter == null) return;
            ConvertToDic(filter);
            MyDataGrid.Items.Filter = FilterView;
        }

        /// <summary>
        /// Each token of word characters, '=' and '|' is split around '='.
        /// "DisplayRecordItem=Cycle;Name=ab" gives DisplayRecordItem→Cycle and Name→ab. "Mode=a|b"
        /// stays the alternation pattern "a|b". An "All" entry such as "Mode=" yields a single
        /// piece and is dropped, so it removes that condition.
        /// </summary>
        private void ConvertToDic(string filter)
        {
            // Parse multi condition string to dictionary
            var matches = Regex.Matches(filter, @"[\w=|]+");
            _filterDic.Clear();
            foreach (var match in matches)
            {
                var strs = Regex.Matches(match.ToString(), @"[\w|]+");
                if (strs.Count == 2)
                {
                    _filterDic[strs[0].ToString()] = strs[1].ToString();
                }
            }
        }

        #endregion

        #region Event Handler

        private void OK_OnClick(object sender, RoutedEventArgs e)
        {
            ResultPath = ExpressionTextBlock.Text;
            DialogResult = true;
        }

        private void MyDataGrid_OnLoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Shows a 1-based row number in the row header.
            e.Row.Header = e.Row.GetIndex() + 1;
        }

        #endregion

        #region Filter

        /// <summary>
        /// Every row passes when no filter is set. Otherwise the rows must match the type-specific
        /// properties first and then Name. A property absent from _filterDic does not restrict.
        /// </summary>
        public bool FilterView(object obj)
        {
            if (obj == null || _dataGridViewModel.Filter == null || _filterDic.Count == 0 ||
                _currentSelectedType == null) return true;
            if (_currentSelectedType.StartsWith("Record"))
            {
                if (!FilterItem(obj, "DisplayRecordItem")) return false;
            }
            else if (_currentSelectedType.StartsWith("VarRecord"))
            {
                if (!FilterItem(obj, "RuleNameDisplay") || !FilterItem(obj, "StorageModeDisplay")) return false;
            }
            else if (_currentSelectedType.StartsWith("HistRecord"))
            {
                if (!FilterItem(obj, "DisplayStoredMode") || !FilterItem(obj, "DisplayValueType")) return false;
            }
            return FilterItem(obj, "Name");
        }

        private bool FilterItem(object obj, string propertyName)
        {
            // Reads the property by reflection on the row's runtime type; a null value passes the
            // filter.
            var valueStr = obj.GetType().GetProperty(propertyName).GetPropertyGetter().Invoke(obj);
            if (valueStr == null)
            {
                return true;
            }
            if (_filterDic.ContainsKey(propertyName))
            {
                // Regex.IsMatch with the stored text as an unescaped pattern is a substring match,
                // so the pattern "ab" accepts "xaby".
                if (!Regex.IsMatch(valueStr.ToString(), _filterDic[propertyName]))
                {
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region UI Methods

        private void ClearBtn_OnClick(object sender, RoutedEventArgs e)
        {
            ElementGridTextBox.Clear();
        }

        private void FirstComboBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ModifyFilterByComboBox(sender as ComboBox);
        }

        private void SecondComboBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ModifyFilterByComboBox(sender as ComboBox);
        }

        private void ModifyFilterByComboBox(ComboBox comboBox)
        {
            // SelectedIndex is -1 while ChangeModel has cleared ItemsSource, so these guards stop
            // the cleanup from writing a filter.
            if (_dataGridViewModel == null || _currentSelectedType == null || comboBox == null || comboBox.SelectedIndex < 0 ||
                comboBox.SelectedValue == null) return;
            string propertyName = null;
            if (_currentSelectedType.StartsWith("Record"))
            {
                propertyName = comboBox.Name == "FirstComboBox" ? "DisplayRecordItem" : null;
            }
            else if (_currentSelectedType.StartsWith("VarRecord"))
            {
                if (comboBox.Name == "FirstComboBox")
                {
                    propertyName = "StorageModeDisplay";
                    // Choosing the "Changed" storage mode disables the rule combo and moves it
                    // back to "All"; that selection change runs this method for the second combo
                    // and clears the rule condition.
                    if (comboBox.SelectedValue.ToString() == Resource.Changed)
                    {
                        SecondComboBox.IsEnabled = false;
                        // clear the value of rule
                        SecondComboBox.SelectedIndex = 0;
                    }
                    else
                    {
                        SecondComboBox.IsEnabled = true;
                    }
                }
                else
                {
                    propertyName = "RuleNameDisplay";
                }
            }
            else if (_currentSelectedType.StartsWith("HistRecord"))
            {
                propertyName = comboBox.Name == "FirstComboBox" ? "DisplayStoredMode" : "DisplayValueType";
            }
            if (propertyName != null)
            {
                // Index 0 ("All") writes "Property=" with an empty value. Selecting "Cycle" on the
                // first VarRecord combo writes "StorageModeDisplay=Cycle".
                _dataGridViewModel.Filter = string.Format("{0}={1}", propertyName, comboBox.SelectedIndex > 0 ? comboBox.SelectedValue.ToString() : string.Empty);
            }
        }

        private void CodeNodeUi_OnLeftMouseDown(object sender, RoutedEventArgs e)
        {
            // OriginalSource is the clicked tree element; any other clicked element is ignored.
            CodeObjectNode node = e.OriginalSource as CodeObjectNode;
            if (node != null)
            {
                if (!node.IsExpand)
                    node.Expand();
                // Expanding the node before ChangeModel shows its children in the tree as well as
                // loading its grid.
                ChangeModel(node.NodeObject);
            }
        }

        private void MyDataGrid_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (MyDataGrid.SelectedItem == null || _currentSelectedType == null)
            {
                ExpressionTextBlock.Text = null;
            }
            else
            {
                string nameStr = "Name";
                Type type = MyDataGrid.SelectedItem.GetType();
                if (type.GetProperties().Any(p => p.Name == nameStr))
                {
                    // Builds "prefix.Name", for example "Record.Temp1"; a row type without a Name
                    // property leaves the previous text unchanged.
                    string name = type.GetProperty(nameStr).GetPropertyGetter().Invoke(MyDataGrid.SelectedItem).ToString();
                    ExpressionTextBlock.Text = _currentSelectedType + "." + name;
                }
                string variablePathStr = "VariablePath";
                string expressionStr = "Expression";
                // VariablePath is checked first; Expression is read only when VariablePath does
                // not exist on the row type.
                if (type.GetProperties().Any(p => p.Name == variablePathStr))
                {
                    var path = type.GetProperty(variablePathStr).GetPropertyGetter().Invoke(MyDataGrid.SelectedItem);
                    if (path != null)
                    {
                        _releatedExpressionPath = path.ToString();
                    }
                }
                else if (type.GetProperties().Any(p => p.Name == expressionStr))
                {
                    var path = type.GetProperty(expressionStr).GetPropertyGetter().Invoke(MyDataGrid.SelectedItem);
                    if (path != null)
                    {
                        _releatedExpressionPath = path.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Acts like OK, but only when a row is selected.
        /// </summary>
        private void MyDataGrid_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (MyDataGrid != null && MyDataGrid.SelectedItem != null)
            {
                ResultPath = ExpressionTextBlock.Text;
                DialogResult = true;
            }
        }
        #endregion
    }
}
