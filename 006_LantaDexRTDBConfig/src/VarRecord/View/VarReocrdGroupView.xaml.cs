/*
 * Code-behind for a WPF editor that lists var-record rows in the DataGrid vrDatagrid and turns the
 * view's routed commands into calls on a VarRecordGroupViewModel. Add, insert, delete and save
 * commit any pending cell edit first, then let the view model change its Children collection and
 * move the selection to the row it returns. Excel import and export run the view-model work on a
 * thread-pool delegate while a modal busy window blocks the handler. EndCallBack closes that
 * window on the UI thread, which lets the handler continue. Row numbers are rebuilt from row
 * indexes whenever rows load, sort or the collection reports a change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DIAView.Common.BusyWindow;
using DIAView.Common.BusyWindow.Enum;
using DIAView.Common.Helpers;
using DIAView.Common.Log;
using LantaDex.RTDB.Config.Resources;
using LantaDex.RTDB.Config.VarRecord.ViewModel;
using DataGrid = System.Windows.Controls.DataGrid;

namespace LantaDex.RTDB.Config.VarRecord.View
{
    /// <summary>
    /// VarReocrdGroupView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class VarReocrdGroupView : UserControl
    {
        #region Command properties

        /// <summary>
        /// Static routed commands, so markup can refer to them by type; they are created with no
        /// text, name or input gestures, so those come from whatever binds them.
        /// </summary>
        public static RoutedUICommand ExportToExcelCommand = new RoutedUICommand();
        public static RoutedUICommand ImportFromExcelCommand = new RoutedUICommand();
        public static RoutedUICommand AddItemCommand = new RoutedUICommand();
        public static RoutedUICommand InsertItemCommand = new RoutedUICommand();
        public static RoutedUICommand DeleteCommand = new RoutedUICommand();
        public static RoutedUICommand SelectAllCommand = new RoutedUICommand();

        /// <summary>
        /// Commands that open the variable and rules browsers for the selected row; only Executed
        /// handlers are shown for them here.
        /// </summary>
        public static RoutedUICommand OpenVariableBrowserCommand = new RoutedUICommand();
        public static RoutedUICommand OpenRulesBrowserCommand = new RoutedUICommand();
        #endregion
        /// <summary>
        /// View model set once in the constructor; it is also the DataContext, so bindings and
        /// command handlers act on the same instance.
        /// </summary>
        private readonly VarRecordGroupViewModel _varRecordGroupViewModel;
        /// <summary>
        /// BusyWindow
        /// </summary>
        private DIAView.Common.BusyWindow.BusyWindows _busyIndicator;

        public VarReocrdGroupView(VarRecordGroupViewModel varRecordGroupViewModel) 
        {
            // DataContext is assigned before InitializeComponent, so bindings created while the
            // markup loads already resolve against the view model.
            DataContext = _varRecordGroupViewModel = varRecordGroupViewModel;
            InitializeComponent();
            _varRecordGroupViewModel.Children.UpdateError += Children_UpdateError;

        }
        /// <summary>
        /// A Reset (the whole collection replaced or cleared) needs the full Refresh; any other
        /// change only shifts positions, so renumbering the row headers is enough.
        /// </summary>
        private void Children_UpdateError(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
                DataGridCustomStyles.Refresh(vrDatagrid);
            else
                DataGridCustomStyles.RefreshDataGridRowNumbers(vrDatagrid);

        }
        /// <summary>
        /// Once the toolbar is loaded, its template parts can be looked up by name; each lookup is
        /// null-checked, so a template without those parts is left as it is.
        /// </summary>
        private void ToolBar_OnLoaded(object sender, RoutedEventArgs e)
        {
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
                mainPanelBorder.Margin = new Thickness();
            }
        }

        #region Public mothod

        /// <summary>
        /// 전에 Dialog등 이 열려있으면 종료전에 Dialog를 닫아줌.
        /// </summary>
        public void PreviewClose()
        {
            // Focus moves to the grid before CommitEdit, so a cell still in edit mode pushes its
            // value to the view model before closing.
            vrDatagrid.Focus();
            vrDatagrid.CommitEdit();
        }

        /// <summary>
        /// View를 닫음.
        /// </summary>
        public void Close()
        {
            _varRecordGroupViewModel.Close();
        }

        /// <summary>
        /// 저정해야하는 항목 최종 저장
        /// </summary>
        public void Save()
        {
            _varRecordGroupViewModel.Save(true);
        }
        #endregion

        #region Loaded event to handle datagrid loading.
        private void Datagrid_OnLoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Rows are created and reused as they scroll into view, so the header is recomputed
            // from the row's current position each time; the row at index 0 shows 1.
            e.Row.Header = e.Row.GetIndex() + 1; //key값을 가져오지는 못해서 Template에 binding을 걸어줌. 다른 방법은 찾지 못함...
        }
        #endregion
        #region Loaded event to handle datagrid sorting.
        private void Datagrid_OnSorting(object sender, DataGridSortingEventArgs e)
        {
            DataGridCustomStyles.Sorting(vrDatagrid,e);
        }
        #endregion

        #region Loaded event to handle Import in Command.
        private void AddItem_OnCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        private void AddItem_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A pending cell edit is committed first, so the new row does not interrupt an
            // unfinished edit; the view model returns the row it created, and that row becomes
            // selected.
            vrDatagrid.CommitEdit();
            var variableGroupViewModel =_varRecordGroupViewModel.AddItem();
            vrDatagrid.SelectedItem = variableGroupViewModel;
            vrDatagrid.Focus();
        }
        #endregion

        #region Loaded event to handle Insert in Command.

        private void InsertItem_OnCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        private void InsertItem_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            vrDatagrid.CommitEdit();
            // Lazy cast over the grid's selection; LastOrDefault takes the item selected last,
            // which is not always the lowest row on screen.
            var variableGroupViewModels =vrDatagrid.SelectedItems.Cast<VarRecordViewModel>();
            VarRecordViewModel selectedItem=null;
            var selectedIndex = 0;
            var lastVariableGroupViewModel = variableGroupViewModels.LastOrDefault();
            // Example: with nothing selected and five rows, the first child is used and
            // selectedIndex becomes 0; with no rows at all, null and 0 go to InsertItem.
            if (lastVariableGroupViewModel == null && _varRecordGroupViewModel.Children.Count > 0)// 아무것도 선택하지 않으면 첫번째꺼로 넣어줌. 아직 item이 하나도 없으면 아무 동작도 안함
            {
                lastVariableGroupViewModel = _varRecordGroupViewModel.Children[0];
            }
            if (lastVariableGroupViewModel != null)
            {
                // Position in Children, not in the sorted grid view; if the selected row is the
                // fifth child, the value passed on is 4.
                selectedIndex = _varRecordGroupViewModel.Children.IndexOf(lastVariableGroupViewModel);
            }
            selectedItem = _varRecordGroupViewModel.InsertItem(lastVariableGroupViewModel,selectedIndex, false);

            //Update
            vrDatagrid.SelectedItem = selectedItem;
            // Every row after the new one moves down by one, so the headers are renumbered.
            DataGridCustomStyles.RefreshDataGridRowNumbers(vrDatagrid);
            vrDatagrid.Focus();
        }
        #endregion

        #region Loaded event to handle SelectAll in Command.
        private void SelectAll_OnCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        private void SelectAll_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            vrDatagrid.SelectAll();
        }
        #endregion

        #region Loaded event to handle Delete in Command.
        /// <summary>
        /// Delete is enabled only while at least one row is selected; the null check covers calls
        /// made before the named grid exists.
        /// </summary>
        private void DeleteItem_OnCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (vrDatagrid != null)
            {
                e.CanExecute = (vrDatagrid.SelectedItems.Count > 0);
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void DeleteItem_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            vrDatagrid.CommitEdit();
            // ToList takes a snapshot first, because removing rows changes SelectedItems while it
            // would still be enumerated.
            List<VarRecordViewModel> selectedVariableGroupViewModels = vrDatagrid.SelectedItems.Cast<VarRecordViewModel>().ToList(); //ObservableCollection이라서 바인딩에서 지우면 For문에서 오류남
            // The view model removes the rows and returns the item to select next, which then
            // becomes the grid's selection.
            var selectedItem=_varRecordGroupViewModel.DeleteItem(selectedVariableGroupViewModels);
            vrDatagrid.SelectedItem = selectedItem;
            vrDatagrid.Focus();
        }
        #endregion

        #region Loaded event to handle Save in Command.
        private void Save_OnCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Save is enabled only when the grid exists and the view model reports unsaved
            // changes.
            if (vrDatagrid != null && _varRecordGroupViewModel.IsChanged)
                e.CanExecute = true;
            else
                e.CanExecute = false;

            e.Handled = true;
        }

        private void Save_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            vrDatagrid.CommitEdit();
            Save();
        }
        #endregion

        #region Loaded event to handle StorageMode in Command.

        /// <summary>
        /// Runs when a storage-mode ComboBox is created in the grid; with no selected row it shows
        /// the first entry.
        /// </summary>
        private void StorageMode_OnLoaded(object sender, RoutedEventArgs e)
        {
            var comboBox = sender as ComboBox;
            if (comboBox == null)
                return;

            var selectedItem = vrDatagrid.SelectedItem as VarRecordViewModel;
            if (selectedItem == null)
            {
                comboBox.SelectedIndex = 0;
                return;
            }
            
            int selectIndex = 0;
            // The index is the number of dictionary values before the first one equal to the row's
            // display text; if it matches the third value, selectIndex is 2.
            foreach (var item in ComboboxDic.StorageModeDic.Values)
            {
                if (item == selectedItem.StorageModeDisplay)
                    break;
                selectIndex++;
            }
            comboBox.SelectedIndex = selectIndex;
        }
        #endregion

        #region Loaded event to handle Edit Variable Path in Command.
        private void OpenVariableBrowser_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            _varRecordGroupViewModel.OpenVariableBrowser(vrDatagrid.SelectedItem as VarRecordViewModel);
        }
        #endregion
        #region Loaded event to handle Expand VariablePathColum in DataGrid when user-resizes.
        private void VarReocrdGroupView_OnLoaded(object sender, RoutedEventArgs e)
        {
            DataGridCustomStyles.UpdateLastColumnWidth(vrDatagrid);
        }
        #endregion

        #region Loaded event to handle Edit Rules in Command.
        private void OpenRulesBrowser_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            _varRecordGroupViewModel.OpenRulesBrowser(vrDatagrid.SelectedItem as VarRecordViewModel);
        }
        #endregion

        #region Loaded event to handle ExportToExcel in Command.
        private void ExportToExcelCommand_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // BeginForSaveLanguage and EndForSaveLanguage bracket the file dialog as a pair.
            MessageBoxManager.BeginForSaveLanguage();
            var saveFileDialog = new Microsoft.Win32.SaveFileDialog
            {
                Filter = Resource.ExcelInfo,
                Title = Resource.Export
            };
            var result = saveFileDialog.ShowDialog();
            if (result == true)
            {
                Logger.Trace("### History Variable Export to Excel Start ###");

                // A file that IsUsed reports as in use is refused before any export work starts.
                if (ImportExportExcel.IsUsed(saveFileDialog.FileName))
                {
                    MessageBox.Show(Application.Current.MainWindow, string.Format(Resource.FileOccupiedCannotExport, saveFileDialog.FileName));
                    return;
                }

                // The export runs as a delegate on a pool thread; EndCallBack gets the result and
                // closes the busy window when it ends.
                Action action = () => _varRecordGroupViewModel.ExportToExcel(saveFileDialog.FileName);
                action.BeginInvoke(EndCallBack, null);
                // ShowDialog inside OpenBusyIndicator blocks here until EndCallBack closes the
                // window, so the End trace below is written after the export has finished.
                OpenBusyIndicator(true, Resource.ExportHistoryVariable, AnimationTypes.UpDown_Circles_Slide);

                Logger.Trace("### History Variable Export to Excel End ###");
            }
            MessageBoxManager.EndForSaveLanguage();
            vrDatagrid.Focus();
        }
        #endregion

        #region Loaded event to handle ImportFromExcel in Command.
        private void ImportFromExcelCommand_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {

            // Commits a pending edit before the rows are replaced by imported data.
            vrDatagrid.CommitEdit();

            var openFileDialog = new Microsoft.Win32.OpenFileDialog
            {
                Filter = Resource.ExcelInfo,
                Title = Resource.Import
            };
            var result = openFileDialog.ShowDialog();
            if (result == true)
            {
                Logger.Trace("### History Variable Import from Excel Start ###");
                if (ImportExportExcel.IsUsed(openFileDialog.FileName))
                {
                    MessageBox.Show(Application.Current.MainWindow, string.Format(Resource.FileOccupiedCannotImport, openFileDialog.FileName));
                    return;
                }

                // The grid is detached from Children while the import runs on another thread, so
                // it does not follow changes made there; it is attached again after the busy
                // window closes.
                vrDatagrid.ItemsSource = null;
                Action action = () => _varRecordGroupViewModel.ImportFromExcel(openFileDialog.FileName);

                action.BeginInvoke(EndCallBack, null);
                OpenBusyIndicator(true, Resource.ImportHistoryVariable, AnimationTypes.UpDown_Circles_Slide);

                // Reattaching makes the grid read the imported rows; the first row is then
                // selected if any exist.
                vrDatagrid.ItemsSource = _varRecordGroupViewModel.Children;
                vrDatagrid.SelectedItems.Clear();

                if (_varRecordGroupViewModel.Children.Count > 0)
                    vrDatagrid.SelectedItem = _varRecordGroupViewModel.Children[0];
                Logger.Trace("### History Variable Import from Excel End ###");
            }
            vrDatagrid.Focus();
        }

        /// <summary>
        /// 크로스 스레드 에러
        /// </summary>
        /// <param name="ar"></param>
        private void EndCallBack(IAsyncResult ar)
        {
            // Runs on the pool thread that ran the delegate. EndInvoke rethrows any exception from
            // the import or export, and it is caught here so it can be shown to the user.
            Exception error = null;
            try
            {
                ((Action)((AsyncResult)ar).AsyncDelegate).EndInvoke(ar);
            }
            catch (Exception ex)
            {
                error = ex;
            }
            // The busy window belongs to the UI thread, so it is closed through the Dispatcher;
            // this also releases the ShowDialog call that started the work.
            this.Dispatcher.Invoke(CloseBusyIndicator);
            if (error != null)
            {
                Logger.Trace(error.ToString());
                // The message box is shown on the UI thread, owned by the main window, with the
                // exception's message.
                this.Dispatcher.Invoke(new Action(() => MessageBox.Show(Application.Current.MainWindow, error.Message)));
            }
        }
        #endregion

        #region BusyIndicator

        /// <summary>
        /// Busy Indicator Open
        /// </summary>
        /// <param name="isBusy">Busy flag</param>
        /// <param name="header">Busy header description</param>
        /// <param name="animationType">animation Type</param>
        private void OpenBusyIndicator(bool isBusy, string header, AnimationTypes animationType = AnimationTypes.Arrows)
        {
            //Close Busyindicator when it is already opened.
            CloseBusyIndicator();

            // Any earlier window has already been closed, so only one busy window exists at a
            // time; owning it by the main window keeps it in front of that window.
            _busyIndicator = new DIAView.Common.BusyWindow.BusyWindows(isBusy, header, animationType)
            {
                Owner = Application.Current.MainWindow
            };
            _busyIndicator.ShowDialog();
        }

        /// <summary>
        /// Busy Cloase
        /// </summary>
        private void CloseBusyIndicator()
        {
            // Closing twice is harmless: the field is cleared after Close, so a second call finds
            // null and does nothing.
            if (_busyIndicator != null)
            {
                _busyIndicator.Close();
                _busyIndicator = null;
            }
        }

        #endregion

        #region Datagrid focus 문제.
        private void Grid_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A left-button release on the surrounding grid moves keyboard focus back to the
            // DataGrid, so the routed commands keep a target.
            vrDatagrid.Focus();
        }
        #endregion
        #region Export
        private void Export_OnCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Export is enabled only when the grid shows at least one row; an empty grid cannot be
            // exported.
            if (vrDatagrid != null && vrDatagrid.Items.Count >0)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
            e.Handled = true;
        }
        #endregion

        /// <summary>
        /// 항목 이름으로 DataGrid의 해당 행을 찾아 선택함
        /// </summary>
        /// <param name="itemname"></param>
        public void SelectDataGridToline(string itemname)
        {
            // Nothing is selected when the name is unknown or maps to null. The row is scrolled
            // into view before its index in the grid's current view is selected.
            if (_varRecordGroupViewModel.VarRecordViewModels==null) return;
            // The name is checked against the view model's dictionary before it is used as a key,
            // so an unknown name selects nothing.
            if (_varRecordGroupViewModel.VarRecordViewModels.ContainsKey(itemname))
            {
                if (_varRecordGroupViewModel.VarRecordViewModels[itemname] != null)
                {
                    vrDatagrid.ScrollIntoView(_varRecordGroupViewModel.VarRecordViewModels[itemname]);
                    vrDatagrid.SelectedIndex = vrDatagrid.Items.IndexOf(
                        _varRecordGroupViewModel.VarRecordViewModels[itemname]);
                }
            }
        }
    }
}
