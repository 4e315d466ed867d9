/*
 * A WPF control that shows a view model's `Children` in a `DataGrid`, filters the rows by a
 * `key=value|value;...` string, and selects a row by name. Setting `DataGridViewModel` moves the
 * `FilterChanged` subscription, rebuilds the columns and items, then raises `ModelChanged`. Each
 * filter change parses the string into `_conditionDictionarys`, which `FilerRecords` reads for
 * every row by reflecting over public properties. Selection by name only works once the control is
 * loaded, and the `Loaded` handler retries with segments of `FullPath`. `Dispose` detaches the
 * model and clears the bindings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using LantaDex.RTDB.Config.Resources;
using LantaDex.RTDB.Config.VariableBrowser.ViewModel;

namespace LantaDex.RTDB.Config.VariableBrowser.View
{
    public partial class DataGridView : UserControl, IDisposable
    {
        private DataGridViewModel _dataGridViewModel;

        #region 自动定位右侧树的位置 根据传入的相对路径
        public string DataGridNmae;
        private string _fullPath;
        public bool IsSelectItemSuccess { get; set; }

        public event EventHandler ModelChanged;

        public string FullPath
        {
            get { return _fullPath; }
            set
            {
                _fullPath = value;
                // Before the control is loaded this only stores the path, because
                // `AutoChangeSelectItem` returns early. Here the whole string is matched against
                // `Name`, while the `Loaded` handler matches single segments.
                AutoChangeSelectItem(_fullPath);
            }
        }

        private void OnFireModelChanged()
        {
            if (ModelChanged != null)
            {
                ModelChanged(this, new EventArgs());
            }
        }
        #endregion
        public DataGridViewModel DataGridViewModel
        {
            get { return _dataGridViewModel; }
            set
            {
                // The old model is unhooked first so that a replaced model no longer drives this
                // grid's filter.
                if (_dataGridViewModel != value)
                {
                    if (_dataGridViewModel != null) _dataGridViewModel.FilterChanged -= _dataGridViewModel_FilterChanged;
                    _dataGridViewModel = value;
                    if (_dataGridViewModel != null) _dataGridViewModel.FilterChanged += _dataGridViewModel_FilterChanged;
                    ChangeModel(DataGridViewModel);
                    OnFireModelChanged();
                }
            }
        }

        /// <summary>
        /// Maps a property name to the substrings a row's value may contain. It is rebuilt on every
        /// filter change.
        /// </summary>
        private readonly Dictionary<string,List<object>> _conditionDictionarys = new Dictionary<string, List<object>>();
        private void _dataGridViewModel_FilterChanged(object sender, EventArgs e)
        {
            FilterChanged();
        }

        private void FilterChanged()
        {
            _conditionDictionarys.Clear();
            // Only the whole string is trimmed, not each value. For example, `Name=ab|cd;Type=Int`
            // gives `Name` → [`ab`, `cd`] and `Type` → [`Int`].
            var splits = _dataGridViewModel.Filter.Trim().Split(';');
            foreach (var split in splits)
            {
                if (string.IsNullOrEmpty(split)) continue;
                var keyValue = split.Split('=');
                // Parts without exactly one '=' or without a key are skipped. A repeated key replaces
                // the earlier one.
                if (keyValue.Length != 2 || string.IsNullOrEmpty(keyValue[0]))
                    continue;
                var values = keyValue[1].Split('|');
                var valueStrings = new List<object>();
                // A lone space is kept as a value. Otherwise empty pieces are dropped, so `Name=`
                // yields an empty list, which rejects every row that has a `Name` property.
                if (values.Length == 1 && values[0] == " ")
                {
                    valueStrings.Add(" ");
                }
                else
                {
                    valueStrings.AddRange(values.Where(value => !string.IsNullOrEmpty(value)));
                }
                _conditionDictionarys[keyValue[0].Trim()] = valueStrings;
            }
            // Reassigning the predicate and refreshing re-evaluates every row against the new
            // conditions.
            MyDataGrid.Items.Filter = FilerRecords;
            MyDataGrid.Items.Refresh();
            // For these two grids the current selection is left as is. Otherwise the first visible
            // row is selected, or nothing is selected if no rows pass.
            if (DataGridNmae == "ExpressionEditorObjectList" || DataGridNmae == "ExpressionEditorPropertyList")
            {
                return;
            }
            else
                MyDataGrid.SelectedItem = MyDataGrid.Items.Count > 0 ? MyDataGrid.Items[0] : null;
        }

        public bool FilerRecords(object obj)
        {
            if (obj == null) return false;
            // With no model or an empty filter, every non-null row is shown.
            if (_dataGridViewModel == null || string.IsNullOrEmpty(_dataGridViewModel.Filter)) return true;
            var propertyInfos = obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

            // Keys that match no property are ignored. A row passes only if, for each matching
            // key, its value contains at least one listed value, ignoring case. For example,
            // `Name`="Tank1" with [`tank`, `pump`] passes because "tank1" contains "tank". A null
            // value is compared as "".
            foreach (var propertyInfo in propertyInfos.Where(propertyInfo => _conditionDictionarys.ContainsKey(propertyInfo.Name)))
            {
                var value = propertyInfo.GetValue(obj, null);
                var valueString = value == null ? "" : value.ToString();

                if (_conditionDictionarys[propertyInfo.Name].Count == 1 && _conditionDictionarys[propertyInfo.Name][0].ToString() == "")
                {
                    return false;
                }
                if (_conditionDictionarys[propertyInfo.Name].Cast<string>().All(v => !valueString.ToLower().Contains(v.ToLower())))
                {
                    return false;
                }
            }
            return true;
        }

        public DataGridView()
        {
            InitializeComponent();
        }

        private void ChangeModel(DataGridViewModel dataGridViewModel)
        {
            if (dataGridViewModel == null) return;
            MyDataGrid.Columns.Clear();
            DataContext = (dataGridViewModel);
            var columns = dataGridViewModel.GetColumns();
            if (columns.Count == 0) return;
            // The last column takes a star width so it fills the remaining space.
            columns[columns.Count - 1].Width = new DataGridLength(1, DataGridLengthUnitType.Star);
            // The loop casts each column to `DataGridTemplateColumn`, so any other column type
            // throws here.
            foreach (DataGridTemplateColumn column in columns)
            {
                MyDataGrid.Columns.Add(column);
            }
            MyDataGrid.ItemsSource = dataGridViewModel.Children;
        }


        public void Dispose()
        {
            if (_dataGridViewModel != null) _dataGridViewModel.FilterChanged -= _dataGridViewModel_FilterChanged;
            DataContext = null;
            MyDataGrid.ItemsSource = null;
        }

        private void MyDataGrid_OnLoadingRow(object sender, DataGridRowEventArgs e)
        {
            // The row header shows a 1-based row number.
            e.Row.Header = e.Row.GetIndex() + 1;
        }

        private void DataGridView_OnLoaded(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(FullPath))
                return;
            // For "A.B.C" it tries "C", then "B" if that fails. For "A.B" it tries only "B".
            var paths = FullPath.Split('.');
            AutoChangeSelectItem(paths[paths.Length - 1]);
            if (!IsSelectItemSuccess && paths.Length > 2)
                AutoChangeSelectItem(paths[paths.Length - 2]);
        }

        private void AutoChangeSelectItem(string itemName)
        {
            try
            {
                IsSelectItemSuccess = false;
                if (string.IsNullOrEmpty(itemName) || DataGridViewModel == null || MyDataGrid == null || !this.IsLoaded)
                {
                    return;
                }
                // The first child whose `Name` text equals `itemName` is selected. The scan stops
                // at the first child that has no `Name` property or a null `Name`, so later
                // children are not checked.
                foreach (var child in DataGridViewModel.Children)
                {
                    var propertyInfo = child.GetType().GetProperty("Name");
                    if (propertyInfo == null)
                        break;
                    var valueName = propertyInfo.GetValue(child, null);
                    if (valueName == null)
                        break;
                    if (valueName.ToString() == itemName)
                    {
                        MyDataGrid.SelectedItem = child;
                        IsSelectItemSuccess = true;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, Resource.Tips);
            }
        }
    }
}
