/*
 * Code-behind for a WPF control that shows the timer scripts of one group view model in a DataGrid
 * and turns the grid's routed commands into calls on that view model. The constructor sets the
 * view model as DataContext and subscribes to its Children.UpdateError event, which refreshes grid
 * styling or row numbers. Most command handlers first commit any pending cell edit, then call the
 * view model, then restore the grid's selection and focus. Close calls the view model's Close and
 * then Dispose, which unsubscribes the handler and clears the DataContext.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;
using LantaDex.RTDB.Config.UserScripts.ViewModel;
using DIAView.Common.Helpers;

namespace LantaDex.RTDB.Config.UserScripts.View
{
    /// <summary>
    /// Interaction logic for TimerUserScriptView.xaml
    /// </summary>
    public partial class TimerUserScriptView : UserControl, IDisposable
    {
        /// <summary>
        /// The view model is held here as well as in DataContext, so Dispose can still unsubscribe
        /// after DataContext is cleared.
        /// </summary>
        private readonly TimerUserScriptGroupViewModel _timerUserScriptGroupViewModel;

        /// <summary>
        /// The DataContext is set before InitializeComponent, so elements created from the XAML
        /// inherit the group view model as soon as they exist.
        /// </summary>
        public TimerUserScriptView(TimerUserScriptGroupViewModel timerUserScriptventUserScriptGroupViewModel)
        {
            this.DataContext = timerUserScriptventUserScriptGroupViewModel;
            _timerUserScriptGroupViewModel = timerUserScriptventUserScriptGroupViewModel;
            _timerUserScriptGroupViewModel.Children.UpdateError += Children_UpdateError;
            InitializeComponent();
        }

        /// <summary>
        /// A Reset action means the whole collection changed, so the grid gets a full style
        /// refresh. Any other action only renumbers the row headers.
        /// </summary>
        void Children_UpdateError(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
                DataGridCustomStyles.Refresh(TimerScriptDatagrid);
            else
                DataGridCustomStyles.RefreshDataGridRowNumbers(TimerScriptDatagrid);
        }

        public void Save()
        {
            _timerUserScriptGroupViewModel.Save();
        }

        /// <summary>
        /// Focusing the grid and calling CommitEdit pushes a cell that is still being edited into
        /// its view model before the view closes.
        /// </summary>
        public void PreviewClose()
        {
            TimerScriptDatagrid.Focus();
            TimerScriptDatagrid.CommitEdit();
        }

        public void Close()
        {
            _timerUserScriptGroupViewModel.Close();
            Dispose();
        }

        /// <summary>
        /// Two named parts of the toolbar template are changed: the overflow grid is collapsed and
        /// the main panel border's margin is set to zero. A part that the template lacks is
        /// skipped.
        /// </summary>
        private void ToolBar_OnLoaded(object sender, RoutedEventArgs e)
        {
            ToolBar toolBar = sender as ToolBar;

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


        /// <summary>
        /// Returns true, so every command whose CanExecute relies only on this check is enabled.
        /// </summary>
        bool CheckCanExcute()
        {
            return true;
        }

        void CanExcuteAddTimerScript(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CheckCanExcute();
        }

        /// <summary>
        /// Any pending edit is committed before the new script is added. The script returned by the
        /// view model is then selected and the grid regains focus.
        /// </summary>
        void ExcuteAddTimerScript(object sender, ExecutedRoutedEventArgs e)
        {
            TimerScriptDatagrid.CommitEdit();
            var child = _timerUserScriptGroupViewModel.AddTimerScript();
            TimerScriptDatagrid.SelectedItem = child;
            TimerScriptDatagrid.Focus();
        }

        void CanExcuteOpenScriptEditView(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CheckCanExcute();
        }

        /// <summary>
        /// The selected item is passed as a TimerUserScriptViewModel. If the selection is not one,
        /// the `as` cast passes null.
        /// </summary>
        void ExcuteOpenScriptEditView(object sender, ExecutedRoutedEventArgs e)
        {
            _timerUserScriptGroupViewModel.OpenScriptEditView(TimerScriptDatagrid.SelectedItem as TimerUserScriptViewModel, this);
            TimerScriptDatagrid.Focus();
        }

        void CanExcuteOpenConfigureView(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CheckCanExcute();
        }

        void ExcuteOpenConfigureView(object sender, ExecutedRoutedEventArgs e)
        {
            _timerUserScriptGroupViewModel.OpenConfigureView(TimerScriptDatagrid.SelectedItem as TimerUserScriptViewModel, this);
        }

        /// <summary>
        /// Insert is disabled when the group has no children. If the view model is null, the
        /// command stays enabled.
        /// </summary>
        void CanExcuteInsertTimerScript(object sender, CanExecuteRoutedEventArgs e)
        {
            bool executed = CheckCanExcute();
            if (executed && (_timerUserScriptGroupViewModel != null && _timerUserScriptGroupViewModel.Children.Count <= 0))
            {
                executed = false;
            }
            e.CanExecute = executed;
        }

        /// <summary>
        /// The view model receives the whole multi-selection and returns the item to select. Row
        /// numbers are refreshed because an insertion shifts the index of every row below it.
        /// </summary>
        void ExcuteInsertTimerScript(object sender, ExecutedRoutedEventArgs e)
        {
            TimerScriptDatagrid.CommitEdit();
            var viewModel = _timerUserScriptGroupViewModel.InsertTimerScript(TimerScriptDatagrid.SelectedItems);
            TimerScriptDatagrid.SelectedItem = viewModel;

            DataGridCustomStyles.RefreshDataGridRowNumbers(TimerScriptDatagrid);
        }

        /// <summary>
        /// Delete is enabled only while at least one row is selected.
        /// </summary>
        void CanExcuteDeleteTimerScript(object sender, CanExecuteRoutedEventArgs e)
        {
            bool executed = CheckCanExcute();
            if (executed && TimerScriptDatagrid != null && TimerScriptDatagrid.SelectedItems.Count <= 0)
            {
                executed = false;
            }
            e.CanExecute = executed;
        }

        /// <summary>
        /// Nothing happens while the left mouse button is held down. The next selection index is
        /// worked out before deletion. For example, if 3 items are selected and the last one sits
        /// at row 5, then selected = 5 - 3 + 1 = 3. If only 3 rows remain after the delete, it is
        /// clamped to 2. If the grid is empty, it becomes -1 and the selection is cleared.
        /// </summary>
        void ExcuteDeleteTimerScript(object sender, ExecutedRoutedEventArgs e)
        {
            if (Mouse.LeftButton == MouseButtonState.Pressed)
                return;
            var viewModes = TimerScriptDatagrid.SelectedItems.OfType<TimerUserScriptViewModel>().ToList();
            if (!(viewModes.Count > 0)) return;
            var selected = TimerScriptDatagrid.Items.IndexOf(viewModes[viewModes.Count - 1]);
            selected = selected - viewModes.Count + 1;
            _timerUserScriptGroupViewModel.DeleteTimerScript(viewModes);
            selected = selected >= TimerScriptDatagrid.Items.Count ? TimerScriptDatagrid.Items.Count - 1 : selected;
            TimerScriptDatagrid.SelectedItem = selected >= 0 ? TimerScriptDatagrid.Items[selected] : null;
            TimerScriptDatagrid.Focus();
        }

        void CanExcuteSelectAll(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CheckCanExcute();
        }

        void ExcuteSelectAll(object sender, ExecutedRoutedEventArgs e)
        {
            TimerScriptDatagrid.SelectAll();
        }

        /// <summary>
        /// Save is enabled only when the view model reports IsChanged. If the view model is null,
        /// the command stays enabled.
        /// </summary>
        void CanExcuteSave(object sender, CanExecuteRoutedEventArgs e)
        {
            bool executed = CheckCanExcute();
            if (executed && _timerUserScriptGroupViewModel != null && !_timerUserScriptGroupViewModel.IsChanged)
            {
                executed = false;
            }
            e.CanExecute = executed;
        }

        /// <summary>
        /// As in PreviewClose, focus and CommitEdit come before Save so the cell being edited is
        /// included in what is saved.
        /// </summary>
        void ExcuteSave(object sender, ExecutedRoutedEventArgs e)
        {
            TimerScriptDatagrid.Focus();
            TimerScriptDatagrid.CommitEdit();
            Save();
        }

        private void TimerUserScriptView_OnLoaded(object sender, RoutedEventArgs e)
        {
            DataGridCustomStyles.UpdateLastColumnWidth(TimerScriptDatagrid);
        }

        /// <summary>
        /// Removes the UpdateError subscription added in the constructor and drops the DataContext.
        /// Called from Close.
        /// </summary>
        public void Dispose()
        {
            if (_timerUserScriptGroupViewModel != null) _timerUserScriptGroupViewModel.Children.UpdateError -= Children_UpdateError;
            this.DataContext = null;
        }

        /// <summary>
        /// The combo box index is set from the selected row. The code walks
        /// TriggerModeForTimerScript.TriggerModeType and counts entries until an entry's Value
        /// equals the row's DisplayTriggerMode. For example, a match on the third entry gives index
        /// 2. With no match, or no selected TimerUserScriptViewModel, the index is 0.
        /// </summary>
        private void Combobox_OnLoaded(object sender, RoutedEventArgs e)
        {
            TimerUserScriptViewModel viewModel = TimerScriptDatagrid.SelectedItem as TimerUserScriptViewModel;
            if (viewModel != null && sender is ComboBox)
            {
                (sender as ComboBox).SelectedIndex = new System.Func<int>(() =>
                {
                    int index = 0;
                    foreach (var item in TriggerModeForTimerScript.TriggerModeType)
                    {
                        if (item.Value == viewModel.DisplayTriggerMode) return index;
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
        private void Grid_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            TimerScriptDatagrid.Focus();
        }

        /// <summary>
        /// Row headers are 1-based: the row at index 0 shows 1.
        /// </summary>
        private void Datagrid_OnLoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = e.Row.GetIndex() + 1;
        }
        /// <summary>
        /// Sorting is handed to DataGridCustomStyles.Sorting, together with the event args.
        /// </summary>
        private void Datagrid_OnSorting(object sender, DataGridSortingEventArgs e)
        {
            DataGridCustomStyles.Sorting(TimerScriptDatagrid, e);
        }

        /// <summary>
        /// Encrypt and decrypt are enabled only when the grid exists and has at least one selected
        /// row.
        /// </summary>
        void CanExcuteEncrypted(object sender, CanExecuteRoutedEventArgs e)
        {
            if (TimerScriptDatagrid == null || TimerScriptDatagrid.SelectedItems.Count <= 0)
            {
                e.CanExecute = false;
            }
            else
            {
                e.CanExecute = true;
            }
        }

        void CanExcuteDecrypted(object sender, CanExecuteRoutedEventArgs e)
        {
            if (TimerScriptDatagrid == null || TimerScriptDatagrid.SelectedItems.Count <= 0)
            {
                e.CanExecute = false;
            }
            else
            {
                e.CanExecute = true;
            }
        }
        /// <summary>
        /// The selection is copied to a list before the loop. Selected items that are not
        /// TimerUserScriptViewModel are skipped by OfType. Each remaining script is encrypted in
        /// place.
        /// </summary>
        void ExcuteEncrypted(object sender, ExecutedRoutedEventArgs e)
        {
            if (TimerScriptDatagrid == null || TimerScriptDatagrid.SelectedItems.Count <= 0)
            {
                return;
            }
            var viewModes = TimerScriptDatagrid.SelectedItems.OfType<TimerUserScriptViewModel>().ToList();
            foreach (var viewModel in viewModes)
            {
                viewModel.Encrypt();
            }
        }
        /// <summary>
        /// Mirrors ExcuteEncrypted, but calls Decrypt on each selected script.
        /// </summary>
        void ExcuteDecrypted(object sender, ExecutedRoutedEventArgs e)
        {
            if (TimerScriptDatagrid == null || TimerScriptDatagrid.SelectedItems.Count <= 0)
            {
                return;
            }
            var viewModes = TimerScriptDatagrid.SelectedItems.OfType<TimerUserScriptViewModel>().ToList();
            foreach (var viewModel in viewModes)
            {
                viewModel.Decrypt();
            }
        }

        public void SelectDataGridToline(string itemname)
        {
            // Does nothing if the group has no name-to-view-model map. A name that is absent, or
            // maps to null, is also ignored.
            if (_timerUserScriptGroupViewModel.TimerUserScriptViewModels == null)
                return;
            // Lookup is by name in TimerUserScriptViewModels; the row index comes from the grid's
            // current view, so sorting is respected. If the item is missing from the grid, IndexOf
            // gives -1 and the selection is cleared.
            if (_timerUserScriptGroupViewModel.TimerUserScriptViewModels.ContainsKey(itemname))
            {
                if (_timerUserScriptGroupViewModel.TimerUserScriptViewModels[itemname] != null)
                {
                    TimerScriptDatagrid.ScrollIntoView(_timerUserScriptGroupViewModel.TimerUserScriptViewModels[itemname]);
                    TimerScriptDatagrid.SelectedIndex = TimerScriptDatagrid.Items.IndexOf(_timerUserScriptGroupViewModel.TimerUserScriptViewModels[itemname]);
                }
            }
        }

        /// <summary>
        /// Public static RoutedUICommand instances, created with the default constructor, so they
        /// have no text or input gestures of their own. Their CanExecute and Executed logic is in
        /// the handler pairs above.
        /// </summary>
        public static RoutedUICommand AddTimerScriptCommand = new RoutedUICommand();
        public static RoutedUICommand InsertTimerScriptCommand = new RoutedUICommand();
        public static RoutedUICommand OpenScriptEditViewCommand = new RoutedUICommand();
        public static RoutedUICommand OpenConfigureViewCommand = new RoutedUICommand();
        public static RoutedUICommand DeleteCommand = new RoutedUICommand();
        public static RoutedUICommand SelectAllCommand = new RoutedUICommand();
        public static RoutedUICommand EncryptedCommand = new RoutedUICommand();
        public static RoutedUICommand DecryptedCommand = new RoutedUICommand();
    }
}
