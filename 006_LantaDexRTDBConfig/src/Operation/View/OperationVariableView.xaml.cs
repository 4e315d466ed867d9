/*
 * WPF code-behind for a grid that edits the operation variables of one group view model, turning
 * routed commands into view-model calls and keeping the grid's selection, focus and row numbers in
 * step. Most handlers commit any pending cell edit, call the view model, then reselect a row and
 * refocus the grid. Delete, save, export and import run their view-model call on a thread-pool
 * delegate while a busy window is shown, and EndCallBack closes that window on the UI thread and
 * reports any exception. The constructor subscribes to the children's UpdateError event, and
 * Dispose, which Close calls, removes that subscription.
 */
using DIAView.Common.BusyWindow;
using DIAView.Common.BusyWindow.Enum;
using DIAView.Common.Helpers;
using DIAView.Common.Log;
using LantaDex.RTDB.Config.Operation.ViewModel;
using LantaDex.RTDB.Config.Resources;
using Microsoft.Win32;
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Application = System.Windows.Application;

namespace LantaDex.RTDB.Config.Operation.View
{
    public partial class OperationVariableView : UserControl, IDisposable
    {
        /// <summary>
        /// Static routed commands, so a single instance of each is shared by every view of this
        /// type.
        /// </summary>
        public static RoutedUICommand AddOperationVariableCommand = new RoutedUICommand();
        public static RoutedUICommand InsertOperationVariableCommand = new RoutedUICommand();
        public static RoutedUICommand OpenVariableBrowserCommand = new RoutedUICommand();
        public static RoutedUICommand ExportToExcelCommand = new RoutedUICommand();
        public static RoutedUICommand ImportFromExcelCommand = new RoutedUICommand();
        public static RoutedUICommand DeleteCommand = new RoutedUICommand();
        public static RoutedUICommand SelectAllCommand = new RoutedUICommand();
        /// <summary>
        /// The busy window currently shown, or null when none is; only OpenBusyIndicator sets it
        /// and only CloseBusyIndicator clears it.
        /// </summary>
        private BusyWindows _busyIndicator;
        private readonly OperationVariableGroupViewModel _operationVariableGroupViewModel;
        public OperationVariableView(OperationVariableGroupViewModel operationVariableGroupViewModel)
        {
            DataContext = operationVariableGroupViewModel;
            _operationVariableGroupViewModel = operationVariableGroupViewModel;
            // This subscription keeps the view reachable from the view model's collection until
            // Dispose removes it.
            _operationVariableGroupViewModel.Children.UpdateError += Children_UpdateError;

            InitializeComponent();
        }

        private void Children_UpdateError(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A Reset action redraws the whole grid through Refresh; any other action only
            // renumbers the row headers.
            if (e.Action != NotifyCollectionChangedAction.Reset)
                DataGridCustomStyles.RefreshDataGridRowNumbers(OperationVariableDataGrid);
            else
                DataGridCustomStyles.Refresh(OperationVariableDataGrid);
        }

        public void Save()
        {
            _operationVariableGroupViewModel.Save();
        }

        public void PreviewClose()
        {
            // Focusing the grid and committing pushes a cell still being edited into its item, so
            // a following Save or Close sees the typed value.
            OperationVariableDataGrid.Focus();
            OperationVariableDataGrid.CommitEdit();
        }

        public void Close()
        {
            // Clearing IsChanged makes CanExcuteSave disable the Save command for this view model.
            _operationVariableGroupViewModel.IsChanged = false;
            _operationVariableGroupViewModel.Close();
            Dispose();
        }

        #region add
        /// <summary>
        /// Always returns true, so each CanExecute handler is decided only by its own extra
        /// condition.
        /// </summary>
        private bool CheckCanExcute()
        {
            return true;
        }
        private void CanExcuteAddOperationVariable(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CheckCanExcute();
        }

        private void ExcuteAddOperationVariable(object sender, ExecutedRoutedEventArgs e)
        {
            // Committing first stores a half-edited cell before the new row is added and selection
            // moves away from it.
            OperationVariableDataGrid.CommitEdit();
            var operationVariableViewModel = _operationVariableGroupViewModel.AddOperationVariable();
            OperationVariableDataGrid.SelectedItem = operationVariableViewModel;

            OperationVariableDataGrid.Focus();
        }

        private void CanExcuteInsertOperationVariable(object sender, CanExecuteRoutedEventArgs e)
        {
            var executable = CheckCanExcute();

            // Insert needs at least one existing row; if the view model is null this check is
            // skipped and the command stays enabled.
            if (executable && _operationVariableGroupViewModel != null
                && _operationVariableGroupViewModel.Children.Count <= 0)
                executable = false;
            e.CanExecute = executable;
        }

        private void ExcuteInsertOperationVariable(object sender, ExecutedRoutedEventArgs e)
        {
            OperationVariableDataGrid.CommitEdit();
            // All selected items are handed over, and the view model decides where the new row
            // goes and returns it for selection.
            var operationVariableViewModel = _operationVariableGroupViewModel.InsertOperationVariable(OperationVariableDataGrid.SelectedItems);
            OperationVariableDataGrid.SelectedItem = operationVariableViewModel;
            // An inserted row shifts every row below it, and LoadingRow numbers only rows as they
            // load, so all headers are renumbered here.
            DataGridCustomStyles.RefreshDataGridRowNumbers(OperationVariableDataGrid);
        }
        #endregion

        #region Delete
        private void CanExcuteDeleteOperationVariable(object sender, CanExecuteRoutedEventArgs e)
        {
            var executable = CheckCanExcute();
            if (executable && OperationVariableDataGrid != null && OperationVariableDataGrid.SelectedItems.Count <= 0)
                executable = false;

            e.CanExecute = executable;
        }

        private void ExcuteDeleteOperationVariable(object sender, ExecutedRoutedEventArgs e)
        {
            if (Mouse.LeftButton == MouseButtonState.Pressed) return;
            var operationVariableViewModels = OperationVariableDataGrid.SelectedItems.OfType<OperationVariableViewModel>().ToList();
            if (!(operationVariableViewModels.Count > 0)) return;
            // The target is the grid position where the deleted block began, taken from the last
            // item in the selection list; for example, if that item sits at index 7 and 3 items
            // are selected, the target is 7 - 3 + 1 = 5, the row that follows a contiguous block 5
            // to 7 once it is removed.
            var selectIndex = OperationVariableDataGrid.Items.IndexOf(operationVariableViewModels[operationVariableViewModels.Count - 1]);
            selectIndex = selectIndex - operationVariableViewModels.Count + 1;

            // Above 10000 items the grid is detached from its source during the removal and
            // reattached once the busy window has closed.
            if (operationVariableViewModels.Count > 10000) OperationVariableDataGrid.ItemsSource = null;
            Action action = () => _operationVariableGroupViewModel.DeleteOperationVariable(operationVariableViewModels);
            // BeginInvoke runs the removal on a thread-pool thread, and EndCallBack is invoked on
            // that thread when it finishes.
            action.BeginInvoke(EndCallBack, null);
            OpenBusyIndicator(true, Resource.RemoveOperationVariable, AnimationTypes.Cogs);
            if (OperationVariableDataGrid.ItemsSource == null) OperationVariableDataGrid.ItemsSource = _operationVariableGroupViewModel.Children;
            // The target is clamped to the rows left; for example, with 4 rows remaining a target
            // of 5 becomes 3, and with no rows it becomes -1, which selects nothing.
            selectIndex = selectIndex >= OperationVariableDataGrid.Items.Count ? OperationVariableDataGrid.Items.Count - 1 : selectIndex;
            OperationVariableDataGrid.SelectedItem = selectIndex >= 0 ? OperationVariableDataGrid.Items[selectIndex] : null;
            OperationVariableDataGrid.Focus();
        }
        #endregion

        #region SelectAll
        private void CanExcuteSelectAll(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CheckCanExcute();

        }

        private void ExcuteSelectAll(object sender, ExecutedRoutedEventArgs e)
        {
            OperationVariableDataGrid.SelectAll();
        }

        #endregion

        #region save
        private void CanExcuteSave(object sender, CanExecuteRoutedEventArgs e)
        {
            var executable = CheckCanExcute();

            if (executable && _operationVariableGroupViewModel != null
                && _operationVariableGroupViewModel.IsChanged == false)
                executable = false;
            e.CanExecute = executable;
        }


        private void ExcuteSave(object sender, ExecutedRoutedEventArgs e)
        {
            // Focusing the grid before saving ends any cell edit so its value is part of what is
            // saved.
            OperationVariableDataGrid.Focus();
            // Save runs off the UI thread, and the busy window stays up until EndCallBack closes
            // it.
            Action action = Save;
            action.BeginInvoke(EndCallBack, null);
            OpenBusyIndicator(true, Resource.SaveOperationVariable, AnimationTypes.Cogs);
        }
        #endregion save

        #region VariableBrowser
        private void CanExcuteOpenVariableBrowser(object sender, CanExecuteRoutedEventArgs e)
        {
            var executable = CheckCanExcute();
            if (executable && _operationVariableGroupViewModel != null && _operationVariableGroupViewModel.Children.Count <= 0)
                executable = false;
            e.CanExecute = executable;
        }

        private void ExcuteOpenVariableBrowser(object sender, ExecutedRoutedEventArgs e)
        {
            var operationVariableViewModel = OperationVariableDataGrid.SelectedItem as OperationVariableViewModel;
            _operationVariableGroupViewModel.OpenVariableBrowser(operationVariableViewModel);
        }
        #endregion

        private void FrameworkElement_OnLoaded(object sender, RoutedEventArgs e)
        {
            var toolBar = sender as ToolBar;
            if (toolBar == null) return;
            // Both template parts are looked up by name and changed only if found, hiding the
            // toolbar's overflow area and removing the main panel's margin.
            var overflowGrid = toolBar.Template.FindName("OverflowGrid", toolBar) as FrameworkElement;
            if (overflowGrid != null) overflowGrid.Visibility = Visibility.Collapsed;

            var mainPanelBorder = toolBar.Template.FindName("MainPanelBorder", toolBar) as FrameworkElement;
            if (mainPanelBorder != null) mainPanelBorder.Margin = new Thickness();
        }

        private void OperationVariableView_OnLoaded(object sender, RoutedEventArgs e)
        {
            DataGridCustomStyles.UpdateLastColumnWidth(OperationVariableDataGrid);
        }

        #region export
        private void CanExcuteExportToExcel(object sender, CanExecuteRoutedEventArgs e)
        {
            // Unlike the other CanExecute handlers, this one has no null check on the view model.
            e.CanExecute = CheckCanExcute() && _operationVariableGroupViewModel.Children.Count > 0;
        }
        private void ExcuteExportToExcel(object sender, ExecutedRoutedEventArgs e)
        {
            // The two MessageBoxManager calls bracket the save dialog.
            MessageBoxManager.BeginForSaveLanguage();
            var dlg = new SaveFileDialog { Filter = Resource.ExcelInfo, Title = Resource.Export };

            if (dlg.ShowDialog() == true)
            {
                Logger.Trace("### Operation Export to Excel Start ###");

                // A file that is in use is refused with a message before any background work
                // starts.
                if (ImportExportExcel.IsUsed(dlg.FileName))
                {
                    MessageBox.Show(Application.Current.MainWindow, string.Format(Resource.FileOccupiedCannotExport, dlg.FileName));
                    return;
                }

                Action action = () => _operationVariableGroupViewModel.ExportToExcel(dlg.FileName);
                action.BeginInvoke(EndCallBack, null);
                OpenBusyIndicator(true, Resource.ExportOperationVariable, AnimationTypes.Cogs);

                // This trace is written after OpenBusyIndicator returns, once the busy window has
                // been closed.
                Logger.Trace("### Operation Export to Excel End ###");
            }

            MessageBoxManager.EndForSaveLanguage();
            OperationVariableDataGrid.Focus();
        }

        /// <summary>
        /// Runs on the worker thread; EndInvoke rethrows any exception the delegate raised, which
        /// is logged and kept for the message box.
        /// </summary>
        private void EndCallBack(IAsyncResult ar)
        {
            Exception error = null;
            try
            {
                ((Action)((AsyncResult)ar).AsyncDelegate).EndInvoke(ar);
            }
            catch (Exception ex)
            {
                error = ex;
                Logger.Trace(ex.ToString());
            }
            // Closing goes through Dispatcher.Invoke because the busy window belongs to the UI
            // thread, and closing it lets the handler that opened it continue.
            Dispatcher.Invoke(new Action(CloseBusyIndicator)
                              );
            if (error != null)
                Dispatcher.Invoke(new Action(() => MessageBox.Show(Application.Current.MainWindow, error.Message)));
        }

        #endregion

        /// <summary>
        /// Any window still open is closed first, so at most one busy window is tracked at a time;
        /// the lines after each call rely on ShowDialog not returning until EndCallBack has closed
        /// it.
        /// </summary>
        private void OpenBusyIndicator(bool isBusy, string header, AnimationTypes animationType = AnimationTypes.DoubleBounce)
        {
            CloseBusyIndicator();
            _busyIndicator = new BusyWindows(isBusy, header, animationType)
            {
                Owner = Application.Current.MainWindow
            };
            _busyIndicator.ShowDialog();
        }

        private void CloseBusyIndicator()
        {
            // The null check makes repeated calls harmless, for example when a window has already
            // been replaced or closed.
            if (_busyIndicator == null) return;
            _busyIndicator.Close();
            _busyIndicator = null;
        }

        #region import
        private void CanExcuteImportFromExcel(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CheckCanExcute();
        }
        private void ExcuteImportFromExcel(object sender, ExecutedRoutedEventArgs e)
        {
            OperationVariableDataGrid.CommitEdit();
            var dlg = new OpenFileDialog { Filter = Resource.ExcelInfo, Title = Resource.Import };
            if (dlg.ShowDialog() == true)
            {
                Logger.Trace("### Operation Import from Excel Start ###");

                if (ImportExportExcel.IsUsed(dlg.FileName))
                {
                    MessageBox.Show(Application.Current.MainWindow, string.Format(Resource.FileOccupiedCannotImport, dlg.FileName));
                    return;
                }
                // The grid is detached so it does not follow the collection while the worker
                // thread fills it, then reattached after the busy window closes with the selection
                // reset to the first row, if any.
                OperationVariableDataGrid.ItemsSource = null;
                Action action = () => _operationVariableGroupViewModel.ImportFromExcel(dlg.FileName);
                action.BeginInvoke(EndCallBack, null);
                OpenBusyIndicator(true, Resource.ImportOperationVariable, AnimationTypes.Cogs);
                OperationVariableDataGrid.ItemsSource = _operationVariableGroupViewModel.Children;
                OperationVariableDataGrid.SelectedItems.Clear();
                if (_operationVariableGroupViewModel.Children.Count > 0)OperationVariableDataGrid.SelectedItem = _operationVariableGroupViewModel.Children[0];
                Logger.Trace("### Operation Import from Excel End ###");
            }
            OperationVariableDataGrid.Focus();
        }
        #endregion import

        #region IDisposable Support
        /// <summary>
        /// Dispose Function
        /// </summary>
        public void Dispose()
        {
            // Removing the handler drops the view model's reference to this view, and clearing
            // DataContext detaches the bindings from the view model.
            if (_operationVariableGroupViewModel != null) _operationVariableGroupViewModel.Children.UpdateError -= Children_UpdateError;
            DataContext = null;
        }

        #endregion
        private void Datagrid_OnLoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row indexes are zero-based, so the row at index 0 gets the header 1.
            e.Row.Header = e.Row.GetIndex() + 1;
        }

        private void Datagrid_OnSorting(object sender, DataGridSortingEventArgs e)
        {
            // Sorting is handled by DataGridCustomStyles, which gets both the grid and the event
            // arguments.
            DataGridCustomStyles.Sorting(OperationVariableDataGrid, e);
        }

        private void Grid_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            OperationVariableDataGrid.Focus();
        }

        /// <summary>
        /// Selects and scrolls to the row whose key matches itemname; nothing happens if the
        /// dictionary is null, the key is absent or its entry is null.
        /// </summary>
        public void SelectDataGridToline(string itemname)
        {
         
            if (_operationVariableGroupViewModel.OperationVariableViewModels == null) return;
            if (_operationVariableGroupViewModel.OperationVariableViewModels.ContainsKey(itemname) == true)
            {
                if (_operationVariableGroupViewModel.OperationVariableViewModels[itemname] != null)
                {
                    OperationVariableDataGrid.ScrollIntoView(_operationVariableGroupViewModel.OperationVariableViewModels[itemname]);
                    // The index is taken from the grid's current view, so sorting is respected.
                    OperationVariableDataGrid.SelectedIndex = OperationVariableDataGrid.Items.IndexOf(_operationVariableGroupViewModel.OperationVariableViewModels[itemname]);
                }
            }
        }
    }
}
