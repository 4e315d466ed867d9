/*
 * Code-behind for a WPF view that edits the alarm variables of one alarm group in a data grid.
 * Static routed commands pair with CanExcute handlers, which enable them from the group's child
 * count, the grid selection, the IsChanged flag or the clipboard content, and with Excute
 * handlers, which mostly commit pending grid edits and then delegate to AlarmGroupViewModel.
 * Delete, save, export and import run their work on a thread-pool delegate through BeginInvoke
 * while a modal BusyWindows dialog holds the UI handler; EndCallBack closes that dialog through
 * the Dispatcher and reports any exception. The _busyIndicator field is the state shared by
 * OpenBusyIndicator, CloseBusyIndicator and EndCallBack. The constructor subscribes to
 * Children.UpdateError, and Dispose, which Close calls after closing the view model, unsubscribes
 * and clears DataContext.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using DIAView.Common.BusyWindow;
using DIAView.Common.BusyWindow.Enum;
using DIAView.Common.Helpers;
using DIAView.Common.Helpers.ResourceHelpers;
using DIAView.Common.Log;
using LantaDex.RTDB.Config.Alarm.ViewModel;
using LantaDex.RTDB.Config.Resources;
using Microsoft.Win32;


namespace LantaDex.RTDB.Config.Alarm.View
{
    public partial class AlarmView : IDisposable
    {
        /// <summary>
        /// The busy dialog currently shown, or null; set by OpenBusyIndicator and closed and
        /// cleared by CloseBusyIndicator, which EndCallBack runs on the UI thread.
        /// </summary>
        private BusyWindows _busyIndicator;

        #region Commands

        /// <summary>
        /// Static routed commands with no text or input gestures of their own, handled by the
        /// CanExcute and Excute methods below.
        /// </summary>
        public static RoutedUICommand
            AddAlarmVariableCommand = new RoutedUICommand();

        public static RoutedUICommand
            InsertAlarmVariableCommand = new RoutedUICommand();

        public static RoutedUICommand
            BatchAddAlarmVariableCommand = new RoutedUICommand();

        public static RoutedUICommand
            ExportToExcelCommand = new RoutedUICommand();

        public static RoutedUICommand
            ImportFromExcelCommand = new RoutedUICommand();


        public static RoutedUICommand
            SelectAllCommand = new RoutedUICommand();

        public static RoutedUICommand
            OpenVariableBrowserCommand = new RoutedUICommand();

        public static RoutedUICommand
            OpenAlarmConfigureCommand = new RoutedUICommand();

        public static RoutedUICommand
            CopyCommand = new RoutedUICommand();

        public static RoutedUICommand
            DeleteCommand = new RoutedUICommand();

        public static RoutedUICommand
            OpenHmiWindowCommand = new RoutedUICommand();
        #endregion Commands
        private readonly AlarmGroupViewModel _alarmGroupViewModel;
        /// <summary>
        /// DataContext is assigned before InitializeComponent so markup bindings resolve against
        /// the view model as the XAML loads.
        /// </summary>
        public AlarmView(AlarmGroupViewModel alarmGroupViewModel)
        {
            DataContext = alarmGroupViewModel;
            _alarmGroupViewModel = alarmGroupViewModel;
            InitializeComponent();
            _alarmGroupViewModel.Children.UpdateError += Children_UpdateError;
        }

        /// <summary>
        /// Any change other than Reset only renumbers the row headers; a Reset gets the full
        /// DataGridCustomStyles.Refresh.
        /// </summary>
        private void Children_UpdateError(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action != NotifyCollectionChangedAction.Reset)
            {
                DataGridCustomStyles.RefreshDataGridRowNumbers(AlarmVariableDataGrid);
            }
            else
                DataGridCustomStyles.Refresh(AlarmVariableDataGrid);
        }
        #region AlarmViewPopup

        /// <summary>
        /// Also run on a worker thread by ExcuteSave through BeginInvoke.
        /// </summary>
        public void Save()
        {
            _alarmGroupViewModel.Save();
        }

        /// <summary>
        /// Focusing the grid and committing writes an in-progress cell edit back to its item before
        /// the view closes.
        /// </summary>
        public void PreviewClose()
        {
            AlarmVariableDataGrid.Focus();
            AlarmVariableDataGrid.CommitEdit();
        }

        /// <summary>
        /// The view model is closed first, then Dispose unsubscribes and clears DataContext.
        /// </summary>
        public void Close()
        {
            _alarmGroupViewModel.Close();
            Dispose();
        }

        #endregion AlarmViewPopup

        #region Excute Commands

        /// <summary>
        /// Always true, so each CanExcute handler is decided only by its own extra condition.
        /// </summary>
        private bool CheckCanExcute()
        {
            return true;
        }

        private void CanExcuteAddAlarmVariable(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CheckCanExcute();
        }

        private void ExcuteAddAlarmVariable(object sender, ExecutedRoutedEventArgs e)
        {
            AlarmVariableDataGrid.CommitEdit();
            var variable = _alarmGroupViewModel.AddAlarm();
            AlarmVariableDataGrid.SelectedItem = variable;
            AlarmVariableDataGrid.Focus();
        }

        /// <summary>
        /// Insert is enabled only when the group has at least one child; isReadOnly holds the value
        /// given to CanExecute.
        /// </summary>
        private void CanExcuteInsertAlarmVariable(object sender, CanExecuteRoutedEventArgs e)
        {
            var isReadOnly = CheckCanExcute();
            if (isReadOnly && _alarmGroupViewModel != null && _alarmGroupViewModel.Children.Count <= 0)
            {
                isReadOnly = false;
            }
            e.CanExecute = isReadOnly;
        }

        private void ExcuteInsertAlarmVariable(object sender, ExecutedRoutedEventArgs e)
        {
            AlarmVariableDataGrid.CommitEdit();
            // InsertAlarm receives the current selection; the returned item is selected and row
            // numbers are refreshed because the rows below it shift.
            var variable = _alarmGroupViewModel.InsertAlarm(AlarmVariableDataGrid.SelectedItems);
            AlarmVariableDataGrid.SelectedItem = variable;
            DataGridCustomStyles.RefreshDataGridRowNumbers(AlarmVariableDataGrid);
        }

        /// <summary>
        /// Delete is enabled only when at least one row is selected.
        /// </summary>
        private void CanExcuteDeleteAlarmVariable(object sender, CanExecuteRoutedEventArgs e)
        {
            var isReadOnly = CheckCanExcute();
            if (isReadOnly && AlarmVariableDataGrid != null && AlarmVariableDataGrid.SelectedItems.Count <= 0)
            {
                isReadOnly = false;
            }
            e.CanExecute = isReadOnly;
        }

        private void ExcuteDeleteAlarmVariable(object sender, ExecutedRoutedEventArgs e)
        {
            // The command is ignored while the left mouse button is held down.
            if (Mouse.LeftButton == MouseButtonState.Pressed) return;

            // The selection is copied into a list so it stays fixed while DeleteAlarm changes the
            // collection on the worker thread.
            var selected = new List<AlarmViewModel>(AlarmVariableDataGrid.SelectedItems.OfType<AlarmViewModel>());

            if (selected.Count <= 0) return;

            AlarmVariableDataGrid.CommitEdit();
            // Example: if the last selected item sits at index 7 and three items are selected,
            // index becomes 7 - 3 + 1 = 5, and after deletion the row now at 5 gets selected.
            var index = AlarmVariableDataGrid.Items.IndexOf(selected[selected.Count - 1]);
            index = index - selected.Count + 1;

            // Above 10000 children the grid is detached from its source during the delete and
            // reattached below.
            if (_alarmGroupViewModel.Children.Count > 10000)
            {
                AlarmVariableDataGrid.ItemsSource = null;
            }

            // ShowDialog inside OpenBusyIndicator does not return until EndCallBack closes the
            // dialog, so the lines after it run once the deletion has finished.
            Action work = () => _alarmGroupViewModel.DeleteAlarm(selected);
            work.BeginInvoke(EndCallBack, null);
            OpenBusyIndicator(true, Resource.RemoveAlarmVariable, AnimationTypes.DoubleBounce);

            if (AlarmVariableDataGrid.ItemsSource == null)
            {
                AlarmVariableDataGrid.ItemsSource = _alarmGroupViewModel.Children;
            }

            // Clamped to the remaining rows: index 5 with only 4 rows left becomes 3; an empty
            // grid gives -1 and clears the selection.
            index = index >= AlarmVariableDataGrid.Items.Count ? AlarmVariableDataGrid.Items.Count - 1 : index;
            AlarmVariableDataGrid.SelectedItem = index >= 0 ? AlarmVariableDataGrid.Items[index] : null;
            AlarmVariableDataGrid.Focus();
        }

        private void CanExcuteSelectAll(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CheckCanExcute();
        }

        private void ExcuteSelectAll(object sender, ExecutedRoutedEventArgs e)
        {
            AlarmVariableDataGrid.SelectAll();
        }

        /// <summary>
        /// Save is enabled only while the group reports IsChanged.
        /// </summary>
        private void CanExcuteSave(object sender, CanExecuteRoutedEventArgs e)
        {
            var isReadOnly = CheckCanExcute();
            if (isReadOnly && _alarmGroupViewModel != null && !_alarmGroupViewModel.IsChanged)
            {
                isReadOnly = false;
            }
            e.CanExecute = isReadOnly;
        }

        private void ExcuteSave(object sender, ExecutedRoutedEventArgs e)
        {
            // Focus and commit come first so a pending cell edit is part of what Save writes.
            AlarmVariableDataGrid.Focus();
            AlarmVariableDataGrid.CommitEdit();
            Action work = Save;
            work.BeginInvoke(EndCallBack, null);
            OpenBusyIndicator(true, Resource.SaveAlarmVariable, AnimationTypes.DoubleBounce);
        }

        private void CanExcuteExportToExcel(object sender, CanExecuteRoutedEventArgs e)
        {
            // Export needs at least one child in the group.
            e.CanExecute = CheckCanExcute() && _alarmGroupViewModel.Children.Count>0;
        }

        private void ExcuteExportToExcel(object sender, ExecutedRoutedEventArgs e)
        {
            MessageBoxManager.BeginForSaveLanguage();
            var saveFileDialog = new SaveFileDialog
            {
                Filter = Resource.ExcelInfo,
                Title = Resource.Export
            };

            if (saveFileDialog.ShowDialog() == true)
            {
                Logger.Trace("### Alarm Export to Excel Start ###");
                // A file reported in use stops the export with a message before any work starts.
                if (ImportExportExcel.IsUsed(saveFileDialog.FileName))
                {
                    MessageBox.Show(Application.Current.MainWindow, string.Format(Resource.FileOccupiedCannotExport, saveFileDialog.FileName));
                    return;
                }
                // The busy dialog blocks here until the worker ends, so the End trace is written
                // after the export has completed or failed.
                Action work = () => _alarmGroupViewModel.ExportToExcel(saveFileDialog.FileName);
                work.BeginInvoke(EndCallBack, null);
                OpenBusyIndicator(true, Resource.ExportAlarmVariable, AnimationTypes.DoubleBounce);
                AlarmVariableDataGrid.Focus();
                Logger.Trace("### Alarm Export to Excel End ###");
                
            }
            MessageBoxManager.EndForSaveLanguage();
            AlarmVariableDataGrid.Focus();
        }

        /// <summary>
        /// Runs on the thread-pool thread when a BeginInvoke delegate finishes; the cast to Action
        /// holds because every delegate started in this view is an Action. EndInvoke rethrows any
        /// exception from the work, which is kept so the busy dialog is closed before the error is
        /// logged and shown on the UI thread.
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
            // Dispatcher.Invoke waits until the dialog is closed, which lets the blocked
            // ShowDialog in OpenBusyIndicator return.
            Dispatcher.Invoke(new Action(CloseBusyIndicator), null);
            if (error != null)
            {
                Logger.Trace(error.ToString());
                Dispatcher.Invoke(new Action(() => MessageBox.Show(Application.Current.MainWindow, error.Message)));
            }
        }

        /// <summary>
        /// Any earlier dialog is closed before a new one, owned by the main window, is shown
        /// modally; ShowDialog only returns once CloseBusyIndicator closes it, which makes the
        /// caller wait for its background work.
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

        /// <summary>
        /// The null check makes extra calls harmless, and clearing the field lets the next
        /// OpenBusyIndicator start fresh.
        /// </summary>
        private void CloseBusyIndicator()
        {
            if (_busyIndicator != null)
            {
                _busyIndicator.Close();
                _busyIndicator = null;
            }
        }

        private void CanExcuteImportFromExcel(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CheckCanExcute();
        }

        /// <summary>
        /// Import runs in two busy-dialog phases: a worker reads the file into exportList, the UI
        /// thread checks for repeated variables, then a second worker applies the list.
        /// </summary>
        private void ExcuteImportFromExcel(object sender, ExecutedRoutedEventArgs e)
        {
            AlarmVariableDataGrid.CommitEdit();
            var openFileDialog = new OpenFileDialog
            {
                Filter = Resource.ExcelInfo,
                Title = Resource.Import
            };

            if (openFileDialog.ShowDialog() == true)
            {
                List<string> varsRepeated;

                Logger.Trace("### Alarm Import from Excel Start ###");
                if (ImportExportExcel.IsUsed(openFileDialog.FileName))
                {
                    MessageBox.Show(Application.Current.MainWindow, string.Format(Resource.FileOccupiedCannotImport, openFileDialog.FileName));
                    return;
                }
                // The grid is detached from Children for the whole import and reattached once both
                // phases have finished.
                AlarmVariableDataGrid.ItemsSource = null;

                // The lambda replaces this list; if the read throws, exportList stays this empty
                // list and the later steps use it.
                List<AlarmExportModel> exportList = new List<AlarmExportModel>();
                Action work = () =>
                {
                    exportList = _alarmGroupViewModel.ImportFromExcel(openFileDialog.FileName);
                };
                work.BeginInvoke(EndCallBack, null);
                OpenBusyIndicator(true, Resource.ImportAlarmVariable, AnimationTypes.DoubleBounce);

                // Runs on the UI thread after the first dialog has closed, so exportList already
                // holds the read result; varsRepeated receives the repeated names.
                var canAcceptVariableRepeated = _alarmGroupViewModel.CanAcceptVariableRepeated(exportList, out varsRepeated);

                Action applyWork = () =>
                {
                    _alarmGroupViewModel.ImportFromExcel(exportList, canAcceptVariableRepeated, varsRepeated);
                };
                applyWork.BeginInvoke(EndCallBack, null);
                OpenBusyIndicator(true, Resource.ImportAlarmVariable, AnimationTypes.DoubleBounce);

                AlarmVariableDataGrid.ItemsSource = _alarmGroupViewModel.Children;

                // After the import the selection is reset to the first child, when there is one.
                AlarmVariableDataGrid.SelectedItems.Clear();
                if (_alarmGroupViewModel.Children.Count > 0)
                {
                    AlarmVariableDataGrid.SelectedItem = _alarmGroupViewModel.Children[0];
                }

                Logger.Trace("### Alarm Import from Excel End ###");
            }
            AlarmVariableDataGrid.Focus();
        }

        /// <summary>
        /// Copy is enabled only when at least one row is selected.
        /// </summary>
        private void CanExcuteCopy(object sender, CanExecuteRoutedEventArgs e)
        {
            var isReadOnly = CheckCanExcute();
            if (isReadOnly && AlarmVariableDataGrid != null && AlarmVariableDataGrid.SelectedItems.Count <= 0)
            {
                isReadOnly = false;
            }
            e.CanExecute = isReadOnly;
        }

        private void ExcuteCopy(object sender, ExecutedRoutedEventArgs e)
        {
            var selected = AlarmVariableDataGrid.SelectedItems.OfType<object>().ToList();
            CopyPasteHelper.Copy(selected);
        }

        /// <summary>
        /// Paste is enabled only when the clipboard holds data under a format named by joining the
        /// full type names of CopyPasteObject and AlarmViewModel; any exception while reading the
        /// clipboard disables it.
        /// </summary>
        private void CanExcutePaste(object sender, CanExecuteRoutedEventArgs e)
        {
            var isReadOnly = CheckCanExcute();
            try
            {
                var copy = Clipboard.GetDataObject() as DataObject;
                if (copy == null || !copy.GetDataPresent(typeof(CopyPasteObject).FullName + typeof(AlarmViewModel).FullName))
                {
                    isReadOnly = false;
                }
            }
            catch (Exception)
            {
                isReadOnly = false;
            }
            e.CanExecute = isReadOnly;
        }

        /// <summary>
        /// Each pasted AlarmViewModel is attached to this group and, if its name already exists,
        /// renamed to a generated unique name before it is added to both Children and the
        /// AlarmViewModels map under that final name.
        /// </summary>
        private void ExcutePaste(object sender, ExecutedRoutedEventArgs e)
        {
            AlarmVariableDataGrid.CommitEdit();
            var variables = CopyPasteHelper.Paste();

            if (variables == null || variables.Count == 0) return;

            foreach (var variable in variables.OfType<AlarmViewModel>())
            {
                variable.AlarmGroupViewModel = _alarmGroupViewModel;
                if (_alarmGroupViewModel.IsContainsName(variable.Name))
                {
                    // An empty name gets a default generated from an empty base; any other taken
                    // name is used as the base.
                    var name = string.IsNullOrEmpty(variable.Name) ? _alarmGroupViewModel.GenerateChildAlarmDefaultUniqueName("") : _alarmGroupViewModel.GenerateChildAlarmDefaultUniqueName(variable.Name);
                    variable.SetName(name, true);
                }
                _alarmGroupViewModel.Children.Add(variable);
                _alarmGroupViewModel.AlarmViewModels.Add(variable.Name, variable);
            }
            // Children is flushed once after all additions, and IsChanged is set so Save becomes
            // enabled.
            _alarmGroupViewModel.Children.Flush();
            _alarmGroupViewModel.IsChanged = true;
            AlarmVariableDataGrid.Focus();

        }

        /// <summary>
        /// Cut is enabled only when at least one row is selected.
        /// </summary>
        private void CanExcuteCut(object sender, CanExecuteRoutedEventArgs e)
        {
            var isReadOnly = CheckCanExcute();
            if (isReadOnly && AlarmVariableDataGrid != null && AlarmVariableDataGrid.SelectedItems.Count <= 0)
                isReadOnly = false;
            e.CanExecute = isReadOnly;
        }

        /// <summary>
        /// Unlike ExcuteDeleteAlarmVariable, the deletion here runs synchronously without a busy
        /// dialog.
        /// </summary>
        private void ExcuteCut(object sender, ExecutedRoutedEventArgs e)
        {
            var index = AlarmVariableDataGrid.SelectedIndex;
            var selected = AlarmVariableDataGrid.SelectedItems.OfType<object>().ToList();
            CopyPasteHelper.Cut(selected);
            _alarmGroupViewModel.DeleteAlarm(new List<AlarmViewModel>(AlarmVariableDataGrid.SelectedItems.OfType<AlarmViewModel>()));
            AlarmVariableDataGrid.SelectedIndex = -1;
            // Example: with index 9 and 9 children left, the index becomes 8; with none left it
            // becomes -1 and nothing is selected.
            if (index >= _alarmGroupViewModel.Children.Count)
            {
                index = _alarmGroupViewModel.Children.Count - 1;
            }
            AlarmVariableDataGrid.SelectedIndex = index;
        }

        /// <summary>
        /// The variable browser, alarm configuration and HMI window commands are enabled only when
        /// the group has children.
        /// </summary>
        private void CanExcuteOpenVariableBrowser(object sender, CanExecuteRoutedEventArgs e)
        {
            var isReadOnly = CheckCanExcute();
            if (isReadOnly && _alarmGroupViewModel != null && _alarmGroupViewModel.Children.Count <= 0)
            {
                isReadOnly = false;
            }
            e.CanExecute = isReadOnly;
        }

        private void ExcuteOpenVariableBrowser(object sender, ExecutedRoutedEventArgs e)
        {
            // SelectedItem is null when no row is selected; this view is passed as the second
            // argument.
            _alarmGroupViewModel.OpenVariableBrowser(AlarmVariableDataGrid.SelectedItem as AlarmViewModel, this);
        }

        private void CanExcuteOpenAlarmConfigure(object sender, CanExecuteRoutedEventArgs e)
        {
            var isReadOnly = CheckCanExcute();
            if (isReadOnly && _alarmGroupViewModel != null && _alarmGroupViewModel.Children.Count <= 0)
            {
                isReadOnly = false;
            }
            e.CanExecute = isReadOnly;
        }

        private void ExcuteOpenAlarmConfigure(object sender, ExecutedRoutedEventArgs e)
        {
            _alarmGroupViewModel.OpenAlarmConfigure(AlarmVariableDataGrid.SelectedItem as AlarmViewModel, this);
        }

        private void CanExcuteOpenHmiWindow(object sender, CanExecuteRoutedEventArgs e)
        {
            var isReadOnly = CheckCanExcute();
            if (isReadOnly && _alarmGroupViewModel != null && _alarmGroupViewModel.Children.Count <= 0)
            {
                isReadOnly = false;
            }
            e.CanExecute = isReadOnly;
        }

        private void ExcuteOpenHmiWindow(object sender, ExecutedRoutedEventArgs executedRoutedEventArgs)
        {
            _alarmGroupViewModel.OpenHmiWindow(AlarmVariableDataGrid.SelectedItem as AlarmViewModel, this);
        }

        #endregion Excute Commands
        /// <summary>
        /// 第一次加载对话框时，最后一列调整大小为自适应。
        /// </summary>
        private void AlarmView_OnLoaded(object sender, RoutedEventArgs e)
        {
            DataGridCustomStyles.UpdateLastColumnWidth(AlarmVariableDataGrid);
        }
        /// <summary>
        /// For a ToolBar, hides its template's OverflowGrid part and zeroes the MainPanelBorder
        /// margin; FindName yields null when the template lacks a part, so each is checked.
        /// </summary>
        private void FrameworkElement_OnLoaded(object sender, RoutedEventArgs e)
        {
            var toolBar = sender as ToolBar;
            if (toolBar == null) return;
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
        #region Dispose
        /// <summary>
        /// Unsubscribing stops the view model's collection from calling back into this view, and
        /// clearing DataContext detaches the bindings.
        /// </summary>
        public void Dispose()
        {
            if (_alarmGroupViewModel != null)
            {
                _alarmGroupViewModel.Children.UpdateError -= Children_UpdateError;
            }
            DataContext = null;
        }
        #endregion Dispose

        #region

        /// <summary>
        /// Selects the position of the selected alarm's DisplayLevel among AlarmLevelDictionary
        /// values in enumeration order; if the value matches the third entry, index 2 is chosen. No
        /// selected alarm or no match gives 0.
        /// </summary>
        private void Combobox_OnLoaded(object sender, RoutedEventArgs e)
        {
            var alarmVariableViewModel = AlarmVariableDataGrid.SelectedItem as AlarmViewModel;
            if (null != alarmVariableViewModel && sender is ComboBox)
            {
                (sender as ComboBox).SelectedIndex = new Func<int>(() =>
                {
                    int index = 0;
                    foreach (var keyValue in AlarmLevel.AlarmLevelDictionary)
                    {
                        if (keyValue.Value == alarmVariableViewModel.DisplayLevel) return index;
                        index++;
                    }
                    return 0;
                })();
            }
            else if (sender is ComboBox)
            {
                (sender as ComboBox).SelectedIndex = 0;
            }
        }


        /// <summary>
        /// Scans the elements in the button's parent Grid; for each TextBlock, the path of its Text
        /// binding picks the property to edit in a ResStringBrowser, written back only when the
        /// dialog returns true. A TextBlock whose DataContext is not an AlarmViewModel ends the
        /// scan.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            foreach (var tmp in ((sender as Button).Parent as Grid).Children)
            {
                if (tmp is TextBlock)
                {
                    var textBlock = tmp as TextBlock;
                    String value = BindingOperations.GetBinding(textBlock, TextBlock.TextProperty).Path.Path;
                    var alarmViewModel = textBlock.DataContext as AlarmViewModel;
                    if (null == alarmViewModel)
                    {
                        return;
                    }

                    string m_Value = GetActualContent(alarmViewModel, value);

                    var dlg = new ResStringBrowser(m_Value, false) { Owner = Application.Current.MainWindow };
                    dlg.ShowDialog();
                    if (dlg.DialogResult == true)
                    {
                        SetActualContent(alarmViewModel, value, dlg.GetValue());
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Only the Description path maps to a value; any other path gives an empty string.
        /// </summary>
        internal string GetActualContent(AlarmViewModel alarmViewModel, string propertyName)
        {
            switch (propertyName)
            {
                case "Description":
                    return alarmViewModel.Description;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Writes Description whatever propertyName is passed.
        /// </summary>
        internal void SetActualContent(AlarmViewModel alarmViewModel, string propertyName, string value)
        {
            alarmViewModel.Description = value;
        }

        private void Datagrid_OnLoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based: the row at index 0 shows 1.
            e.Row.Header = e.Row.GetIndex() + 1;
        }

        private void Datagrid_OnSorting(object sender, DataGridSortingEventArgs e)
        {
            DataGridCustomStyles.Sorting(AlarmVariableDataGrid, e);
        }

        private void Grid_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Clicking the surrounding grid returns keyboard focus to the data grid.
            AlarmVariableDataGrid.Focus();
        }

        /// <summary>
        /// Does nothing when the map is null, lacks the name or maps it to null; otherwise scrolls
        /// to the item and selects it by its position in the grid's Items.
        /// </summary>
        public void SelectDataGridToline(string itemname)
        {
            if (_alarmGroupViewModel.AlarmViewModels == null) return;
            if (_alarmGroupViewModel.AlarmViewModels.ContainsKey(itemname))
            {
                if (!ReferenceEquals(_alarmGroupViewModel.AlarmViewModels[itemname], null))
                {
                    AlarmVariableDataGrid.ScrollIntoView(_alarmGroupViewModel.AlarmViewModels[itemname]);
                    AlarmVariableDataGrid.SelectedIndex = AlarmVariableDataGrid.Items.IndexOf(_alarmGroupViewModel.AlarmViewModels[itemname]);
                }
            }
        }
    }
}
