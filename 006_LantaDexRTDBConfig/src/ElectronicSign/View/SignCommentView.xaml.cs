/*
 * Code-behind for an editable grid of electronic-signature comment rows, where the view model
 * passed to the constructor does the actual work. The insert, add and delete handlers first commit
 * any open cell edit, then call the view model, then refocus the grid and renumber its row
 * headers. Import and export pick a file with a dialog and refuse a file that is in use. They then
 * run the view-model call under a busy indicator, which logs any exception and shows a generic
 * error box. Save is offered only while the view model reports unsaved changes.
 */
using DIAView.Common.Helpers;
using DIAView.Common.Log;
using LantaDex.RTDB.Config.ElectronicSign.ViewModel;
using LantaDex.RTDB.Config.Resources;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LantaDex.RTDB.Config.ElectronicSign.View
{
    /// <summary>
    /// SignCommentView.xaml 的交互逻辑
    /// </summary>
    public partial class SignCommentView : UserControl
    {
        /// <summary>
        /// Static, so every instance of this control shares the same command objects; each is
        /// created without a name, text or input gestures.
        /// </summary>
        public static ICommand InsertCommand = new RoutedUICommand();
        public static ICommand DeleteCommand = new RoutedUICommand();
        public static ICommand AddCommand = new RoutedUICommand();
        public static ICommand ImportCommand = new RoutedUICommand();
        public static ICommand ExportCommand = new RoutedUICommand();

        private readonly SignCommentViewModel _vm;

        public SignCommentView(SignCommentViewModel vm)
        {
            InitializeComponent();
            // The data context and the field hold the same instance, so XAML bindings and these
            // handlers act on one view model.
            DataContext = _vm = vm;
        }

        private void DataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Headers are 1-based: the row at index 0 shows 1, the row at index 4 shows 5.
            e.Row.Header = e.Row.GetIndex() + 1;
        }

        private void RefreshGrid()
        {
            // LoadingRow numbers a row only when that row is loaded, so after an insert or delete
            // the existing rows would keep stale numbers; the helper renumbers them.
            grid.Focus();
            DataGridCustomStyles.RefreshDataGridRowNumbers(grid);
        }

        private void Insert_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Pushes a cell that is still being edited into its row before the collection changes,
            // so the typed value is neither lost nor applied to a shifted row.
            grid.CommitEdit();
            // Uses the last entry of SelectedItems as the anchor; with nothing selected this is
            // null and the view model leaves the rows unchanged.
            _vm.Insert(grid.SelectedItems.Cast<SignCommentRow>().LastOrDefault());
            RefreshGrid();
        }

        private void Import_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            grid.CommitEdit();
            var dlg = new Microsoft.Win32.OpenFileDialog()
            {
                Filter = Resource.ExcelInfo,
                Title = Resource.Import
            };
            if (dlg.ShowDialog() == true)
            {
                // A file reported as in use is rejected with a message and nothing is read.
                if (ImportExportExcel.IsUsed(dlg.FileName))
                {
                    MessageBox.Show(Application.Current.MainWindow, string.Format(Resource.FileOccupiedCannotImport, dlg.FileName));
                    return;
                }
                // Exceptions are caught inside the action, logged with message and stack trace,
                // and shown as a generic error, so none escapes the busy indicator.
                Action action = () =>
                {
                    try
                    {
                        _vm.Import(dlg.FileName);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex.Message + "," + ex.StackTrace);
                        MessageBox.Show(Resource.Operate_Error, Resource.Operate_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                };
                BusyLoading.Open(Resource.Operating, Application.Current.MainWindow, action);
            }
            // Runs even when the dialog was cancelled.
            RefreshGrid();
        }

        private void Export_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Every exit path below, including both early returns, ends with the matching
            // EndForSaveLanguage call.
            MessageBoxManager.BeginForSaveLanguage();
            var dlg = new Microsoft.Win32.SaveFileDialog()
            {
                Filter = Resource.ExcelInfo,
                Title = Resource.Export
            };
            if (dlg.ShowDialog() == true)
            {
                if (ImportExportExcel.IsUsed(dlg.FileName))
                {
                    MessageBox.Show(Application.Current.MainWindow, string.Format(Resource.FileOccupiedCannotExport, dlg.FileName));
                    MessageBoxManager.EndForSaveLanguage();
                    return;
                }

                // Only the exact extension ".xls" is limited: 60000 rows export, 60001 are
                // refused, and ".xlsx" is never checked here.
                if (System.IO.Path.GetExtension(dlg.FileName) == ".xls" && _vm.Rows.Count > 60000)
                {
                    MessageBox.Show(string.Format(Resource.Export_Count_Exceed, "60000"));
                    MessageBoxManager.EndForSaveLanguage();
                    return;
                }

                Action action = () =>
                {
                    try
                    {
                        _vm.Export(dlg.FileName);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex.Message + "," + ex.StackTrace);
                        MessageBox.Show(Resource.Operate_Error, Resource.Operate_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                };

                BusyLoading.Open(Resource.Operating, Application.Current.MainWindow, action);
            }
            MessageBoxManager.EndForSaveLanguage();
            // Export leaves the rows unchanged, so the grid only gets focus back and is not
            // renumbered.
            grid.Focus();
        }



        private void Delete_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // If grid or SelectedItems is null, the lifted comparison null > 0 is false, so the
            // command is disabled.
            e.CanExecute = (grid?.SelectedItems?.Count > 0);
        }

        private void Delete_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            grid.CommitEdit();
            // Deleting an item from the bound collection also removes it from SelectedItems, which
            // shifts the later indexes. Walking backwards keeps the remaining indexes valid: with
            // 3 selected, the loop removes indexes 2, 1, 0.
            for (var index = grid.SelectedItems.Count - 1; index >= 0; index--)
            {
                _vm.Delete(grid.SelectedItems[index] as SignCommentRow);
            }
            RefreshGrid();
        }

        private void Save_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            grid.CommitEdit();
            _vm.Save();
        }

        private void Save_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The view model clears IsChanged only after a successful save, so the command stays
            // enabled while validation errors block saving.
            e.CanExecute = _vm.IsChanged;
        }

        private void Add_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            grid.CommitEdit();
            _vm.Add();
            RefreshGrid();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The last column's width is adjusted once, when the control loads.
            DataGridCustomStyles.UpdateLastColumnWidth(grid);
        }

        private void UserControl_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            grid.Focus();
        }

        private void grid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            DataGridCustomStyles.Sorting(grid, e);
        }
    }
}
