using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using LantaDex.RTDB.Config.Language.ViewModel;
using LantaDex.RTDB.Config.RTDBCrossRef;
using Microsoft.Win32;
using Resource = LantaDex.RTDB.Config.Resources.Resource;

namespace LantaDex.RTDB.Config.Language.View
{
    /// <summary>
    /// The table of a kind of multi-language resources (one row per resource, one column per culture), with
    /// adding, inserting, deleting, Excel import and export, the clean-up of resources nothing references
    /// (the system texts: their restore from the backup instead), and saving. Changes are saved when the view is left.
    /// </summary>
    public class ResourceView : UserControl
    {
        private readonly ResourceViewModelBase _viewModel;
        private readonly DataGrid _dataGrid = new DataGrid { AutoGenerateColumns = true, CanUserAddRows = false, CanUserDeleteRows = false, SelectionMode = DataGridSelectionMode.Extended };

        /// <summary>
        /// Shows the resources of the view model.
        /// </summary>
        public ResourceView(ResourceViewModelBase viewModel)
        {
            _viewModel = viewModel;
            DataContext = viewModel;

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(5) };
            if (!viewModel.IsSysResource)
            {
                AddButton(buttons, Resource.Add, () => _viewModel.AddResItem(string.Empty));
                AddButton(buttons, Resource.Insert, () => _viewModel.InsertResItem(string.Empty, _dataGrid.SelectedIndex < 0 ? 0 : _dataGrid.SelectedIndex));
                AddButton(buttons, Resource.Delete, DeleteSelected);
                AddButton(buttons, Resource.CleanUp, ClearUnreferenced);
            }
            else
            {
                AddButton(buttons, Resource.Restore, Restore);
            }
            AddButton(buttons, Resource.Import, Import);
            AddButton(buttons, Resource.Export, Export);
            AddButton(buttons, Resource.Save, () => _viewModel.Save());
            var filter = new TextBox { MinWidth = 150, Margin = new Thickness(5, 0, 0, 0) };
            filter.SetBinding(TextBox.TextProperty, new Binding("DataFilter") { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            buttons.Children.Add(filter);

            _dataGrid.CellEditEnding += (sender, e) => _viewModel.IsChanged = true;
            _dataGrid.CurrentCellChanged += DataGrid_CurrentCellChanged;
            _dataGrid.MouseLeave += (sender, e) => _viewModel.MouseLeave();

            var panel = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Top);
            panel.Children.Add(buttons);
            panel.Children.Add(_dataGrid);
            Content = panel;

            ShowTable();
            _viewModel.RefreshView += (sender, e) => ShowTable();
            Unloaded += ResourceView_Unloaded;
        }

        private static void AddButton(Panel panel, string text, System.Action action)
        {
            var button = new Button { Content = text, MinWidth = 60, Margin = new Thickness(0, 0, 5, 0) };
            button.Click += (sender, e) => action();
            panel.Children.Add(button);
        }

        private void ShowTable()
        {
            _dataGrid.ItemsSource = null;
            _dataGrid.ItemsSource = _viewModel.ResourceDt == null ? null : _viewModel.ResourceDt.DefaultView;
        }

        private List<string> SelectedGuids()
        {
            return _dataGrid.SelectedItems.OfType<System.Data.DataRowView>()
                .Select(row => _viewModel.GetResGuidByName(row[0].ToString()))
                .Where(guid => !string.IsNullOrEmpty(guid)).ToList();
        }

        private void DeleteSelected()
        {
            var guids = SelectedGuids();
            if (guids.Count > 0)
            {
                _viewModel.DeleteResItems(guids);
            }
        }

        private void ClearUnreferenced()
        {
            var referenced = new ResourceRefData().GetResourceRefDictionary().Keys;
            var unreferenced = _viewModel.GetGuidList().Except(referenced, System.StringComparer.InvariantCultureIgnoreCase).ToList();
            var view = new ClearResourceView(new ClearResourceViewModel(_viewModel, unreferenced)) { Owner = Window.GetWindow(this) };
            if (view.ShowDialog() == true)
            {
                var guids = view.GetGuidList();
                if (guids.Count > 0)
                {
                    _viewModel.DeleteResItems(guids);
                    _viewModel.Save();
                }
            }
            view.Dispose();
        }

        /// <summary>
        /// Puts back the system texts kept in the backup made when the language node opened.
        /// </summary>
        private void Restore()
        {
            _viewModel.RestoreInitialValue();
            _viewModel.IsChanged = true;
        }

        private void Import()
        {
            var dialog = new OpenFileDialog { Filter = Resource.XlsxExcelInfo };
            if (dialog.ShowDialog() == true)
            {
                _viewModel.ImportFromExcel(dialog.FileName, true);
                ShowTable();
            }
        }

        private void Export()
        {
            var dialog = new SaveFileDialog { Filter = Resource.XlsxExcelInfo };
            if (dialog.ShowDialog() == true)
            {
                _viewModel.ExportToExcel(dialog.FileName);
            }
        }

        private void DataGrid_CurrentCellChanged(object sender, System.EventArgs e)
        {
            var row = _dataGrid.CurrentCell.Item as System.Data.DataRowView;
            var column = _dataGrid.CurrentCell.Column;
            if (row == null || column == null || column.DisplayIndex == 0)
            {
                return;
            }
            var value = row[column.DisplayIndex];
            _viewModel.MouseEnter(value == null ? string.Empty : value.ToString());
        }

        private void ResourceView_Unloaded(object sender, RoutedEventArgs e)
        {
            _viewModel.MouseLeave();
            if (_viewModel.IsChanged)
            {
                _viewModel.Save();
            }
        }
    }
}
