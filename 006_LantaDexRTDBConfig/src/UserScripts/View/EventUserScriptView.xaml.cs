/*
 * Code-behind for a WPF user control that lists one group's event scripts in a DataGrid and sends
 * toolbar and context-menu commands to the group view model. The constructor makes that view model
 * the DataContext and subscribes to its Children.UpdateError event, so the grid's row numbers, or
 * the whole grid, refresh when the collection changes. Dispose removes that subscription and
 * clears DataContext. Most Execute handlers first commit any pending cell edit, then call the view
 * model, then restore the grid's selection and focus. PreviewClose can run before Save or Close to
 * push an edit in progress into its item, and Close ends with Dispose.
 */
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;
using LantaDex.RTDB.Config.UserScripts.ViewModel;
using DIAView.Common.Helpers;

namespace LantaDex.RTDB.Config.UserScripts.View
{
    /// <summary>
    ///     Interaction logic for EventUserScriptView.xaml
    /// </summary>
    public partial class EventUserScriptView : UserControl, IDisposable
    {
        #region public attributes
      
        /// <summary>
        /// Static routed commands that the XAML binds to. Each command has a CanExcute handler and
        /// an Excute handler in this class.
        /// </summary>
        public static RoutedUICommand AddEventScriptCommand = new RoutedUICommand();
        public static RoutedUICommand InsertEventScriptCommand = new RoutedUICommand();
        public static RoutedUICommand OpenScriptEditViewCommand = new RoutedUICommand();
        public static RoutedUICommand OpenExpressionEditViewCommand = new RoutedUICommand();
        public static RoutedUICommand DeleteCommand = new RoutedUICommand();
        public static RoutedUICommand SelectAllCommand = new RoutedUICommand();
        public static RoutedUICommand EncryptedCommand = new RoutedUICommand();
        public static RoutedUICommand DecryptedCommand = new RoutedUICommand();

        #endregion


        #region private attributes

        /// <summary>
        /// The group view model received by the constructor. It is also the DataContext until
        /// Dispose sets that to null.
        /// </summary>
        private readonly EventUserScriptGroupViewModel _eventUserScriptGroupViewModel;

        #endregion

        #region public methods

        public EventUserScriptView(EventUserScriptGroupViewModel eventUserScriptventUserScriptGroupViewModel)
            : base()
        {
            DataContext = eventUserScriptventUserScriptGroupViewModel;
            _eventUserScriptGroupViewModel = eventUserScriptventUserScriptGroupViewModel;
            // Subscribed before InitializeComponent and removed in Dispose. While subscribed, the
            // view model's collection holds a reference to this control through the handler.
            _eventUserScriptGroupViewModel.Children.UpdateError += Children_UpdateError;
            InitializeComponent();
        }

        private void Children_UpdateError(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Reset means the whole collection changed, so the grid gets a full Refresh. Any other
            // action only moves rows, so renumbering the row headers is enough.
            if (e.Action != NotifyCollectionChangedAction.Reset)
            {
                DataGridCustomStyles.RefreshDataGridRowNumbers(EventScriptDatagrid);
            }
            else
                DataGridCustomStyles.Refresh(EventScriptDatagrid);
        }

        public void Save()
        {
            _eventUserScriptGroupViewModel.Save();
        }
        /// <summary>
        /// 预先关闭（关闭编辑状态）
        /// </summary>
        public void PreviewClose()
        {
            // The grid gets focus and then commits any cell or row being edited, so the bound item
            // holds the typed value before a save or close.
            EventScriptDatagrid.Focus();
            EventScriptDatagrid.CommitEdit();
        }
        public void Close()
        {
            _eventUserScriptGroupViewModel.Close();
            // Runs after the view model closes. It detaches the collection handler and clears
            // DataContext, so the control should not be used afterwards.
            Dispose();
        }

        private void ToolBar_OnLoaded(object sender, RoutedEventArgs e)
        {
            ToolBar toolBar = sender as ToolBar;
            if (toolBar == null) return;
            // The named template parts may be absent, so each lookup is null-checked. The overflow
            // area is hidden and the main panel border loses its margin.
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
        private bool CheckCanExcute()
        {
            // Every CanExecute handler starts from this value. Because it is always true, a
            // command's availability depends only on the extra checks each handler adds.
            return true;
        }
        #endregion

        #region private methodsObjectObject

        /// <summary>
        /// 新增按钮是否可用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CanExcuteAddEventScript(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CheckCanExcute();
        }
        /// <summary>
        /// 新增按钮操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExcuteAddEventScript(object sender, ExecutedRoutedEventArgs e)
        {
            // Finishes the row being edited before a new row is added, so the edit is not lost or
            // attached to the wrong item.
            EventScriptDatagrid.CommitEdit();
            EventUserScriptViewModel skin = _eventUserScriptGroupViewModel.AddEventScript();
            // Selects the item returned by the view model, so the user lands on the new row.
            EventScriptDatagrid.SelectedItem = skin;
            EventScriptDatagrid.Focus();
        }
        /// <summary>
        /// 脚本编辑窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CanExcuteOpenScriptEditView(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CheckCanExcute();
        }

        private void ExcuteOpenScriptEditView(object sender, ExecutedRoutedEventArgs e)
        {

            // The cast gives null when nothing is selected or the selected item is not a script
            // view model. That value is passed on unchanged, together with this control.
            _eventUserScriptGroupViewModel.OpenScriptEditView(EventScriptDatagrid.SelectedItem as EventUserScriptViewModel,this);
            EventScriptDatagrid.Focus();
        }
        /// <summary>
        /// 编辑按钮，表达式编辑窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CanExcuteOpenExpressionEditView(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CheckCanExcute();
        }

        private void ExcuteOpenExpressionEditView(object sender, ExecutedRoutedEventArgs e)
        {
            _eventUserScriptGroupViewModel.OpenExpressionEditView(EventScriptDatagrid.SelectedItem as EventUserScriptViewModel,this);
        }

        /// <summary>
        /// 插入按钮是否可用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CanExcuteInsertEventScript(object sender, CanExecuteRoutedEventArgs e)
        {
            bool isCanExecute = CheckCanExcute();

            if (isCanExecute && _eventUserScriptGroupViewModel != null)
            {
                // Inserting needs at least one existing row. With an empty list only Add is
                // available.
                if (_eventUserScriptGroupViewModel.Children.Count <= 0)
                {
                    isCanExecute = false;
                }
            }
            e.CanExecute = isCanExecute;
        }
        /// <summary>
        /// 插入按钮操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExcuteInsertEventScript(object sender, ExecutedRoutedEventArgs e)
        {
            EventScriptDatagrid.CommitEdit();
            // The view model inserts relative to the current selection. Row headers are then
            // renumbered because the rows below the insertion point have moved.
            EventUserScriptViewModel eventUserScriptViewModel = _eventUserScriptGroupViewModel.InsertEventScript(EventScriptDatagrid.SelectedItems);
            EventScriptDatagrid.SelectedItem = eventUserScriptViewModel;
            DataGridCustomStyles.RefreshDataGridRowNumbers(EventScriptDatagrid);
        }
        /// <summary>
        /// 删除是否可用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CanExcuteDeleteEventScript(object sender, CanExecuteRoutedEventArgs e)
        {
            bool isCanExecute = CheckCanExcute();
            if (isCanExecute && EventScriptDatagrid != null)
            {
                // Delete is available only while at least one row is selected.
                if (EventScriptDatagrid.SelectedItems.Count <= 0)
                {
                    isCanExecute = false;
                }
            }
            e.CanExecute = isCanExecute;
        }
        /// <summary>
        /// 删除操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExcuteDeleteEventScript(object sender, ExecutedRoutedEventArgs e)
        {
            if (Mouse.LeftButton == MouseButtonState.Pressed) return;  //解决DeleteCommand执行两次的问题

            // The selection is copied into a list first, because removing rows changes
            // SelectedItems. OfType keeps only script view models.
            var selectedItems = EventScriptDatagrid.SelectedItems.OfType<EventUserScriptViewModel>().ToList();

            if (selectedItems.Count > 0)
            {
                // The new selection index is derived from the last entry of SelectedItems. For
                // example, rows 2, 3 and 4 selected in that order give 4 - 3 + 1 = 2, so after
                // deletion the row that followed the block, formerly row 5, is selected.
                int index = EventScriptDatagrid.Items.IndexOf(selectedItems[selectedItems.Count - 1]);
                index = index - selectedItems.Count + 1;
                _eventUserScriptGroupViewModel.DeleteEventScript(selectedItems);
                // If the computed index is past the end of the shortened list, it is clamped to
                // the last row. When every row was deleted it becomes -1, and the selection is
                // cleared.
                index = index >= EventScriptDatagrid.Items.Count
                    ? EventScriptDatagrid.Items.Count - 1
                    : index;
                EventScriptDatagrid.SelectedItem = index >= 0 ? EventScriptDatagrid.Items[index] : null;
                EventScriptDatagrid.Focus();
            }
        }
        /// <summary>
        /// 全选是否可用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CanExcuteSelectAll(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CheckCanExcute();
        }
        /// <summary>
        /// 全选操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExcuteSelectAll(object sender, ExecutedRoutedEventArgs e)
        {
            EventScriptDatagrid.SelectAll();
        }
        /// <summary>
        /// 保存状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CanExcuteSave(object sender, CanExecuteRoutedEventArgs e)
        {
            bool isCanExecute = CheckCanExcute();
            if (isCanExecute && _eventUserScriptGroupViewModel != null)
            {
                // Save is available only while the group view model reports unsaved changes.
                if (!_eventUserScriptGroupViewModel.IsChanged)
                {
                    isCanExecute = false;
                }
            }
            e.CanExecute = isCanExecute;
        }

        private void ExcuteSave(object sender, ExecutedRoutedEventArgs e)
        {
            // Uses the same focus-then-commit order as PreviewClose, so the last cell edit is
            // included in the save.
            EventScriptDatagrid.Focus();
            EventScriptDatagrid.CommitEdit();
            Save();
        }
        private void EventUserScriptView_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Sizes the last column once the grid has loaded and its columns exist.
            DataGridCustomStyles.UpdateLastColumnWidth(EventScriptDatagrid);
        }
        public void Dispose()
        {
            // Unsubscribes the handler added in the constructor, then drops the DataContext so
            // bindings release the view model.
            if (_eventUserScriptGroupViewModel != null)
                _eventUserScriptGroupViewModel.Children.UpdateError -= Children_UpdateError;
            DataContext = null;
        }
        /// <summary>
        /// 加载触发方式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Combobox_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Sets the trigger-mode combo box to match the selected script. With no script row
            // selected, the first entry is used.
            var eventUserScriptViewModel = EventScriptDatagrid.SelectedItem as EventUserScriptViewModel;
            if (eventUserScriptViewModel != null && sender is ComboBox)
            {
                (sender as ComboBox).SelectedIndex = new Func<int>(() =>
                {
                    int colorStyleIndex = 0;
                    // The index counts entries of TriggerModeType in enumeration order until a
                    // Value equals DisplayTriggerMode. For example, a match on the third entry
                    // gives 2, and no match falls back to 0.
                    foreach (var keyValue in TriggerMode.TriggerModeType)
                    {
                        if (keyValue.Value == eventUserScriptViewModel.DisplayTriggerMode)
                            return colorStyleIndex;
                        else
                            colorStyleIndex++;
                    }
                    return 0;
                }).Invoke();
            }
            else if (sender is ComboBox)
            {
                (sender as ComboBox).SelectedIndex = 0;
            }
        }
        /// <summary>
        /// 直接选中，避免第一次点击表格切换页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Moves focus to the grid on mouse-up, so the first click inside acts on the grid.
            EventScriptDatagrid.Focus();
        }

        #endregion

        #region DataGrid Event 
        private void Datagrid_OnLoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based: the row at index 0 shows 1.
            e.Row.Header = (e.Row.GetIndex() + 1);
        }
        private void Datagrid_OnSorting(object sender, DataGridSortingEventArgs e)
        {
            // Hands sorting to the shared helper, which receives the event args and can handle the
            // sort itself.
            DataGridCustomStyles.Sorting(EventScriptDatagrid, e);
        }
        #endregion

        #region Contextmenu Commands

        private void CanExcuteEncrypted(object sender, CanExecuteRoutedEventArgs e)
        {
            // Encrypt and Decrypt are available only while at least one row is selected. The
            // Excute handlers repeat this check before acting.
            if (EventScriptDatagrid == null || EventScriptDatagrid.SelectedItems.Count <= 0)
            {
                e.CanExecute = false;
            }
            else
            {
                e.CanExecute = true;
            }
        }
        private void CanExcuteDecrypted(object sender, CanExecuteRoutedEventArgs e)
        {
            if (EventScriptDatagrid == null || EventScriptDatagrid.SelectedItems.Count <= 0)
            {
                e.CanExecute = false;
            }
            else
            {
                e.CanExecute = true;
            }
        }
        private void ExcuteEncrypted(object sender, ExecutedRoutedEventArgs e)
        {
            if (EventScriptDatagrid == null || EventScriptDatagrid.SelectedItems.Count <= 0)
            {
                return;
            }
            // The selection is copied before the loop so each item can change state while the loop
            // walks the list. Items that are not script view models are skipped.
            var selectedItems = EventScriptDatagrid.SelectedItems.OfType<EventUserScriptViewModel>().ToList();
            foreach (var item in selectedItems)
            {
                item.Encrypt();
            }
        }
        private void ExcuteDecrypted(object sender, ExecutedRoutedEventArgs e)
        {
            if (EventScriptDatagrid == null || EventScriptDatagrid.SelectedItems.Count <= 0)
            {
                return;
            }
            var selectedItems = EventScriptDatagrid.SelectedItems.OfType<EventUserScriptViewModel>().ToList();
            foreach (var item in selectedItems)
            {
                // Each selected script view model decrypts itself.
                item.Decrypt();
            }
        }
        #endregion

        // selected the corresponding item in datagrid
        public void SelectDataGridToline(string itemname)
        {
            // Looks up the script by name in the view model's map. A null map, a missing key or a
            // null entry leaves the selection unchanged.
            if (_eventUserScriptGroupViewModel.EventUserScriptViewModels == null) return;
            if (_eventUserScriptGroupViewModel.EventUserScriptViewModels.ContainsKey(itemname))
            {
                if (_eventUserScriptGroupViewModel.EventUserScriptViewModels[itemname] != null)
                {
                    // The row is scrolled into view before selection so its container exists. The
                    // index comes from the grid's current view, so sorting is respected.
                    EventScriptDatagrid.ScrollIntoView(_eventUserScriptGroupViewModel.EventUserScriptViewModels[itemname]);
                    EventScriptDatagrid.SelectedIndex = EventScriptDatagrid.Items.IndexOf(_eventUserScriptGroupViewModel.EventUserScriptViewModels[itemname]);
                }
            }
        }
    }
}
