/*
 * Code-behind for a WPF view that edits the items of one history storage group in a DataGrid bound
 * to a view model passed into the constructor. Routed commands declared here are bound in the
 * XAML, and their handlers commit any pending cell edit, call the view model, then restore
 * selection and focus in the grid. Excel import and export run the view model method on a
 * thread-pool delegate while a modal busy window blocks the UI thread. EndCallBack then closes
 * that window on the dispatcher and reports any failure. Row-number headers are recomputed after
 * insertions and whenever the view model's Children collection raises UpdateError.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DIAView.Common;
using DIAView.Common.BusyWindow;
using DIAView.Common.BusyWindow.Enum;
using DIAView.Common.Helpers;
using DIAView.Common.Log;
using LantaDex.RTDB.Config.CrossReferenceView.View;
using LantaDex.RTDB.Config.HistGroupsStorage.ViewModel;
using LantaDex.RTDB.Config.Resources;
using Microsoft.Win32;

namespace LantaDex.RTDB.Config.HistGroupsStorage.View
{
    /// <summary>
    /// HistStorageGroupView.xaml 的交互逻辑
    /// </summary>
    public partial class HistStorageGroupView
    {
        #region ICommand

        /// <summary>
        /// Static, so every instance of the view shares these command objects and the XAML can
        /// refer to them by type.
        /// </summary>
        public static RoutedUICommand AddVariableRecordItemCommand = new RoutedUICommand();
        public static RoutedUICommand InsertVariableRecordItemCommand = new RoutedUICommand();
        public static RoutedUICommand ExportToExcelCommand = new RoutedUICommand();
        public static RoutedUICommand ImportFromExcelCommand = new RoutedUICommand();
        public static RoutedUICommand DeleteCommand = new RoutedUICommand();
        public static RoutedUICommand SelectAllCommand = new RoutedUICommand();
        public static RoutedUICommand OpenExpressionEditViewCommand = new RoutedUICommand();
       
        #endregion
        /// <summary>
        /// The busy window that is currently shown, or null when none is open. OpenBusyIndicator
        /// sets it, and CloseBusyIndicator closes and clears it.
        /// </summary>
        private BusyWindows _busyIndicator;
        private readonly HistStorageGroupViewModel _histGroupStorageViewModel;

        public HistStorageGroupView(HistStorageGroupViewModel histGroupStorageViewModel)
        {
            // DataContext is assigned before InitializeComponent, so the bindings built from the
            // XAML resolve against the view model from the start.
            DataContext = _histGroupStorageViewModel = histGroupStorageViewModel;
            InitializeComponent();            
            _histGroupStorageViewModel.Children.UpdateError += Children_UpdateError;
        }

        /// <summary>
        /// A Reset action rebuilds the grid's styling completely. Any other action only renumbers
        /// the row headers, because items were added, removed or moved.
        /// </summary>
        private void Children_UpdateError(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                DataGridCustomStyles.Refresh(HistGroupsStorageDataGrid);
                return;
            }
            DataGridCustomStyles.RefreshDataGridRowNumbers(HistGroupsStorageDataGrid);
        }

        public void Save()
        {
            _histGroupStorageViewModel.Save();
        }

        public void PreviewClose()
        {
            // Moving focus to the grid and committing pushes an in-progress cell edit into the
            // view model before the view closes.
            HistGroupsStorageDataGrid.Focus();
            HistGroupsStorageDataGrid.CommitEdit();
        }

        public void Close()
        {
            _histGroupStorageViewModel.Close();
        }

        private void HistStorageGroupView_OnLoaded(object sender, RoutedEventArgs e)
        {
            DataGridCustomStyles.UpdateLastColumnWidth(HistGroupsStorageDataGrid);
        }

        private void CommandBinding_OnCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CheckCanExcute();
        }

        /// <summary>
        /// Shared gate for the command CanExecute handlers; it currently allows every command.
        /// </summary>
        private bool CheckCanExcute()
        {
            return true;
        }        

        private void Grid_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Clicking elsewhere in the grid area returns focus to the DataGrid, because routed
            // commands start from the focused element.
            HistGroupsStorageDataGrid.Focus();
        }

        private void FrameworkElement_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Handles the Loaded event of a ToolBar. The template parts are looked up by name, and
            // any part that is not found is left alone.
            var toolBar = sender as ToolBar;
            if (toolBar == null)
                return;

            var overflowGrid = toolBar.Template.FindName("OverflowGrid", toolBar) as FrameworkElement;
            if (overflowGrid != null)
            {
                overflowGrid.Visibility = Visibility.Collapsed;
            }

            var mainPanelBorder = toolBar.Template.FindName("MainPanelBorder", toolBar) as FrameworkElement;
            if (mainPanelBorder != null)
            {
                mainPanelBorder.Margin = new Thickness(0);
            }
        }

        private void DataGrid_OnLoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are one-based: the row at index 0 shows 1. They are set only when a row
            // is loaded, which is why inserts and deletes call the refresh helpers.
            e.Row.Header = e.Row.GetIndex()+1;
        }

        private void DataGrid_OnSorting(object sender, DataGridSortingEventArgs e)
        {
            DataGridCustomStyles.Sorting(HistGroupsStorageDataGrid, e);
        }

        private void Combobox_OnLoaded(object sender, RoutedEventArgs e)
        {
            // This reads the combo box's own row data, so it does not depend on the grid's
            // selection.
            var histStorageItemViewModel = sender is FrameworkElement ? ((FrameworkElement)sender).DataContext as HistStorageItemViewModel : null;
            if (histStorageItemViewModel != null && sender is ComboBox)
            {
                (sender as ComboBox).SelectedIndex = new Func<int>(
                    () =>
                    {
                        int i = 0;
                        // The selected index is the position of the key that matches the item's
                        // ValueType in the enumeration order of HistValueType.VariableTypes. If no
                        // key matches, the first entry (index 0) is chosen.
                        foreach (KeyValuePair<string, string> keyValuePair in HistValueType.VariableTypes)
                        {
                            if (keyValuePair.Key == histStorageItemViewModel.ValueType)
                                return i;
                            i++;
                        }
                        return 0;
                    }
                    ).Invoke();
            }
            else if (sender is ComboBox)
            {
                (sender as ComboBox).SelectedIndex = 0;
            }
        }

        private void AddItem_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The edit is committed first so a pending cell edit reaches the view model before the
            // collection changes.
            HistGroupsStorageDataGrid.CommitEdit();        
            var addedItemViewModel = _histGroupStorageViewModel.AddItem();
            HistGroupsStorageDataGrid.SelectedItem = addedItemViewModel;
            HistGroupsStorageDataGrid.Focus();
        }

        private void Insert_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            HistGroupsStorageDataGrid.CommitEdit();
            // The view model decides where to insert, based on the current selection. Later rows
            // shift down, so their headers are renumbered.
            var addedItemViewModel = _histGroupStorageViewModel.InsertHistStorageItemViewModel(HistGroupsStorageDataGrid.SelectedItems);
            HistGroupsStorageDataGrid.SelectedItem = addedItemViewModel;
            DataGridCustomStyles.RefreshDataGridRowNumbers(HistGroupsStorageDataGrid);
        }

        private void Delete_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
		    var itemsViewModels = HistGroupsStorageDataGrid.SelectedItems.OfType<HistStorageItemViewModel>().ToList();
		    if (itemsViewModels.Count <= 0) return;
			
		    // Checks whether other objects reference any selected variable before deletion. If
		    // references exist, the user chooses in a dialog: ClearNotRefObj deletes only the
		    // unreferenced items, Cancel aborts, and any other result keeps the full selection.
		    var crossRef = new CrossRefHistStorgeVariableList(_histGroupStorageViewModel.HistStorageGroup, itemsViewModels);
		    var visualObjects = crossRef.GetRefObjList();
		    if (visualObjects.Count > 0
				&& visualObjects.Any(item => item.CrossRefInfos != null))
		    {
			    var filterCrossReferenceWindow = new VisualObjectListWindow(crossRef, Resource.TheRemovedVariableIsReferencedCannotRemove, true) { Owner = Application.Current.MainWindow };
			    filterCrossReferenceWindow.Title = Resource.Tips;
			    filterCrossReferenceWindow.ShowDialog();
			    if (filterCrossReferenceWindow.SelectMode == VisualObjectListWindow.Mode.ClearNotRefObj)
			    {
				    itemsViewModels = crossRef.GetNotRefObjList();
			    }
			    else if (filterCrossReferenceWindow.SelectMode == VisualObjectListWindow.Mode.Cancel)
				    return;
		    }

		    if (itemsViewModels.Count <= 0)
			    return;
		    // The new selection index is the position of the last list entry minus the number of
		    // items plus one, which for a contiguous block is where its first row was. Example:
		    // items at 3, 4 and 5 give 5 - 3 + 1 = 3, so the row that followed the block becomes
		    // selected.
		    var index = HistGroupsStorageDataGrid.Items.IndexOf(itemsViewModels[itemsViewModels.Count - 1]);
		    index = index - itemsViewModels.Count + 1;
		    _histGroupStorageViewModel.DeleteItemViewModel(itemsViewModels);
		    // The index is clamped to the last remaining row. When the grid is empty, Count - 1 is
		    // -1 and the selection becomes null.
		    index = index >= HistGroupsStorageDataGrid.Items.Count ? HistGroupsStorageDataGrid.Items.Count - 1 : index;
		    HistGroupsStorageDataGrid.SelectedItem = index >= 0 ? HistGroupsStorageDataGrid.Items[index] : null;
		    HistGroupsStorageDataGrid.Focus();
        }

        private void Save_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            HistGroupsStorageDataGrid.Focus();
            _histGroupStorageViewModel.Save();
        }

        private void SelectAll_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            HistGroupsStorageDataGrid.SelectAll();
        }

        private void OpenExpressionEditor_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if(_histGroupStorageViewModel != null)
                _histGroupStorageViewModel.OpenExpressionEditorView(HistGroupsStorageDataGrid.SelectedItem as HistStorageItemViewModel);
        }

        private void StorageMode_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Unlike Combobox_OnLoaded, this reads the grid's SelectedItem rather than the combo
            // box's own row. It matches keys in HistValueType.StorageMode against the text of
            // StoredMode and falls back to index 0.
            var histStorageItemViewModel = HistGroupsStorageDataGrid.SelectedItem as HistStorageItemViewModel;
            if (histStorageItemViewModel != null && sender is ComboBox)
            {
                (sender as ComboBox).SelectedIndex = new Func<int>(
                    () =>
                    {
                        int i = 0;
                        foreach (KeyValuePair<string, string> keyValuePair in HistValueType.StorageMode)
                        {
                            if (keyValuePair.Key == histStorageItemViewModel.StoredMode.ToString())
                                return i;
                            i++;
                        }
                        return 0;
                    }
                    ).Invoke();
            }
            else if (sender is ComboBox)
            {
                (sender as ComboBox).SelectedIndex = 0;
            }
        }
        
        private void Save_OnCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Save stays disabled until the view model reports unsaved changes.
            if (CheckCanExcute() && _histGroupStorageViewModel.IsChanged)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void ExportToExcel_OnCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Export is offered only when there is at least one item to write.
            if (_histGroupStorageViewModel != null
                && _histGroupStorageViewModel.Children.Count > 0)
            {
                e.CanExecute = CheckCanExcute();
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void ExprotToExcel_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            MessageBoxManager.BeginForSaveLanguage();
            var exportDialog = new SaveFileDialog
                {Filter = Resource.ExcelInfo, Title = Resource.Export};
            var result = exportDialog.ShowDialog();
            if (result.GetValueOrDefault() == true)
            {
                Logger.Trace("### History Group Export to Excel Start ###");
                // The export is refused when ImportExportExcel.IsUsed reports the chosen file as
                // occupied.
                if (ImportExportExcel.IsUsed(exportDialog.FileName))
                {
                    MessageBox.Show(Application.Current.MainWindow, string.Format(Resource.FileOccupiedCannotExport, exportDialog.FileName));
                    return;
                }
                // The row limit applies only when the extension is exactly the lowercase ".xls"
                // and there are more than 60000 items. Other extensions skip this check.
                if (Path.GetExtension(exportDialog.FileName) == ".xls" && _histGroupStorageViewModel.Children.Count > 60000)
                {
                    MessageBox.Show(string.Format(Resource.ExcelCannotSupportTooMuchPleaseSelectBetter));
                    return;
                }
                Action action = () => _histGroupStorageViewModel.ExportToExcel(exportDialog.FileName);
                // The export runs on a thread-pool thread. The ShowDialog inside OpenBusyIndicator
                // blocks here until EndCallBack closes the busy window, so the following trace is
                // written after the export has finished.
                action.BeginInvoke(EndCallBack, null);
                OpenBusyIndicator(true, Resource.ExportOperationVariable, AnimationTypes.DoubleRingAnimation);
                Logger.Trace("### History Group Export to Excel End ###");
            }
            HistGroupsStorageDataGrid.Focus();
        }

        private void ImportFromExcel_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            HistGroupsStorageDataGrid.CommitEdit();
            var openDialog = new OpenFileDialog{Filter = Resource.ExcelInfo, Title = Resource.Import};
            var result = openDialog.ShowDialog();

            if (result.GetValueOrDefault() == true)
            {
                Logger.Trace("### History Group Import from Excel Start ###");
                if (ImportExportExcel.IsUsed(openDialog.FileName))
                {
                    MessageBox.Show(Application.Current.MainWindow, string.Format(Resource.FileOccupiedCannotImport, openDialog.FileName));
                    return;
                }
                // The grid is detached from the collection while the background import changes it.
                // It is re-attached and refreshed only after the busy dialog returns.
                HistGroupsStorageDataGrid.ItemsSource = null;
                Action action = () => _histGroupStorageViewModel.ImportFromExcel(openDialog.FileName);
                action.BeginInvoke(EndCallBack, null);
                OpenBusyIndicator(true, Resource.ImportOperationVariable, AnimationTypes.DoubleRingAnimation);
                HistGroupsStorageDataGrid.ItemsSource = _histGroupStorageViewModel.Children;
                HistGroupsStorageDataGrid.Items.Refresh();
                // After a successful import with rows, the first row is selected; an empty result
                // leaves nothing selected.
                if (_histGroupStorageViewModel.Children.Count > 0)
                {
                    HistGroupsStorageDataGrid.SelectedItem = _histGroupStorageViewModel.Children[0];
                }
                Logger.Trace("### History Group Import from Excel End ###");
            }
            HistGroupsStorageDataGrid.Focus();
        }

        /// <summary>
        /// Runs on the thread-pool thread when the delegate completes. EndInvoke rethrows any
        /// exception from the import or export, which is captured here.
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
            }
            // UI work is marshalled through the Dispatcher. The busy window closes first, which
            // releases the blocked ShowDialog in the handler, and only then is any error logged
            // and shown.
            Dispatcher.Invoke(new Action(CloseBusyIndicator));
            if (error != null)
            {
                Logger.Trace(error.ToString());
                Dispatcher.Invoke(new Action(() => MessageBox.Show(Application.Current.MainWindow, error.Message)));
            }
        }

        private void OpenBusyIndicator(bool isBusy, string header, AnimationTypes animationType = AnimationTypes.BouncingBalls)
        {
            // Any earlier busy window is closed first, so at most one is tracked at a time.
            CloseBusyIndicator();
            _busyIndicator = new BusyWindows(isBusy, header, animationType) { Owner = Application.Current.MainWindow };
            // This call is modal and does not return until CloseBusyIndicator closes the window.
            _busyIndicator.ShowDialog();
        }

        private void CloseBusyIndicator()
        {
            if (_busyIndicator != null)
            {
                _busyIndicator.Close();
                _busyIndicator = null;
            }
        }

        /// <summary>
        /// Selects a row by the item name used as the key of the view model's ItemViewModels
        /// dictionary. It first scrolls the row into view, then selects it by its index in the
        /// grid. An unknown name, a missing dictionary or a null entry leaves the grid unchanged.
        /// </summary>
        public void SelectDataGridToline(string itemname)
        {
            if (_histGroupStorageViewModel.ItemViewModels == null)
                return;
            if (_histGroupStorageViewModel.ItemViewModels.ContainsKey(itemname))
            {
                if (_histGroupStorageViewModel.ItemViewModels[itemname] != null)
                {
                    HistGroupsStorageDataGrid.ScrollIntoView(_histGroupStorageViewModel.ItemViewModels[itemname]);
                    HistGroupsStorageDataGrid.SelectedIndex = HistGroupsStorageDataGrid.Items.IndexOf(_histGroupStorageViewModel.ItemViewModels[itemname]);
                }
            }
        }
    }
}
