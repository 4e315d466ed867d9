/*
 * Code-behind for the editor of one script module: a DataGrid of script functions bound to a
 * ScriptModuleViewModel, driven by static routed commands whose CanExecute and Executed handlers
 * here call into that view model. Add, insert and save first commit the grid's open cell edit,
 * then let the view model change its data, then restore selection and focus in the grid. Changes
 * reported through Children.UpdateError make the grid refresh either fully or only its row
 * numbers. Close calls the view model's Close and then clears the DataContext.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LantaDex.RTDB.Config.GlobalScript.ViewModel;
using DIAView.Common.Helpers;
using DataGrid = System.Windows.Controls.DataGrid;
using Grid = System.Windows.Controls.Grid;
using MessageBox = System.Windows.MessageBox;
using UserControl = System.Windows.Controls.UserControl;
using ComboBox = System.Windows.Controls.ComboBox;

namespace LantaDex.RTDB.Config.GlobalScript.View
{
    /// <summary>
    /// ScriptModuleView.xaml 的交互逻辑
    /// </summary>
    public partial class ScriptModuleView : IDisposable
    {
        private readonly ScriptModuleViewModel _scriptModuleViewModel;
        #region ICommand
        /// <summary>
        /// Static, so one instance of each command is shared by every view; the command objects
        /// hold no state, and the handlers of the receiving view decide whether it can run and what
        /// it does.
        /// </summary>
        public static RoutedUICommand AddScriptFunctionCommand = new RoutedUICommand();
        public static RoutedUICommand InsertScriptFunctionCommand = new RoutedUICommand();
        public static RoutedUICommand OpenScriptEditViewCommand = new RoutedUICommand();
        public static RoutedUICommand OpenDescriptionEditViewCommand = new RoutedUICommand();
        public static RoutedUICommand DeleteCommand = new RoutedUICommand();
        public static RoutedUICommand SelectAllCommand = new RoutedUICommand();
        public static RoutedUICommand BrowserContentCommand = new RoutedUICommand();
        #endregion

        public ScriptModuleView(ScriptModuleViewModel scriptModuleViewModel)
        {
            DataContext = scriptModuleViewModel;
            _scriptModuleViewModel = scriptModuleViewModel;
            // Collection changes on the children drive grid refreshes through
            // Children_UpdateError.
            _scriptModuleViewModel.Children.UpdateError += Children_UpdateError;
            InitializeComponent();
        }

        private void Children_UpdateError(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // A Reset replaces or clears the whole collection, so the grid gets a full refresh;
            // other actions only shift rows, so renumbering the row headers is enough.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
            {
                DataGridCustomStyles.Refresh(ScriptFunctionDatagrid);
            }
            else DataGridCustomStyles.RefreshDataGridRowNumbers(ScriptFunctionDatagrid);
        }

        private void ScriptModuleView_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Runs on Loaded because the grid's column widths are only known once it has been laid
            // out.
            DataGridCustomStyles.UpdateLastColumnWidth(ScriptFunctionDatagrid);
        }

        public void PreviewClose()
        {
            // Commits a cell that is still in edit, so its text reaches the view model before the
            // host closes this view.
            ScriptFunctionDatagrid.CommitEdit();
        }

        public void Close()
        {
            // The view model is closed first; Dispose then clears the DataContext.
            _scriptModuleViewModel.Close();
            Dispose();
        }

        public void Dispose()
        {
            DataContext = null;
        }
        #region Commands
        /// <summary>
        /// Shared gate for several CanExecute handlers. It always returns true, so those commands
        /// are limited only by their own extra checks.
        /// </summary>
        private bool CheckCanExcute()
        {
            return true;
        }

        private void CanExcuteAddScriptFunction(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CheckCanExcute();
        }

        private void ExcuteAddScriptFunction(object sender, ExecutedRoutedEventArgs e)
        {
            ScriptFunctionDatagrid.CommitEdit();
            // The selected index, or -1 when no row is selected, tells AddScriptFunction where to
            // add. The returned function is then selected and the grid focused.
            var index = ScriptFunctionDatagrid.SelectedIndex;
            var scriptFunctionViewModel = _scriptModuleViewModel.AddScriptFunction(index);
            ScriptFunctionDatagrid.SelectedItem = scriptFunctionViewModel;
            ScriptFunctionDatagrid.Focus();
        }

        private void CanExcuteInsertScriptFunction(object sender, CanExecuteRoutedEventArgs e)
        {
            var canExecute = CheckCanExcute();
            // Insert needs at least one existing function; in an empty module the command is
            // disabled.
            if (canExecute && _scriptModuleViewModel != null && _scriptModuleViewModel.Children.Count <= 0)
            {
                canExecute = false;
            }
            e.CanExecute = canExecute;
        }

        private void ExcuteInsertScriptFunction(object sender, ExecutedRoutedEventArgs e)
        {
            ScriptFunctionDatagrid.CommitEdit();
            // All selected rows are passed in. Headers are renumbered afterwards because an insert
            // shifts every later row.
            var scriptFunctionViewModel = _scriptModuleViewModel.InsertScriptFunction(ScriptFunctionDatagrid.SelectedItems);
            ScriptFunctionDatagrid.SelectedItem = scriptFunctionViewModel;
            DataGridCustomStyles.RefreshDataGridRowNumbers(ScriptFunctionDatagrid);
        }

        private void CanExcuteSelectAll(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CheckCanExcute();
        }

        private void ExcuteSelectAll(object sender, ExecutedRoutedEventArgs e)
        {
            ScriptFunctionDatagrid.SelectAll();
        }

        private void CanExcuteSave(object sender, CanExecuteRoutedEventArgs e)
        {
            var canExecute = CheckCanExcute();
            // Save is enabled only while the view model reports unsaved changes.
            if (canExecute && _scriptModuleViewModel != null && !_scriptModuleViewModel.IsChanged)
            {
                canExecute = false;
            }
            e.CanExecute = canExecute;
        }

        private void ExcuteSave(object sender, ExecutedRoutedEventArgs e)
        {
            // Commits the open cell edit so typed text reaches the view model before Save, then
            // moves focus to the grid.
            ScriptFunctionDatagrid.CommitEdit();
            ScriptFunctionDatagrid.Focus();
            _scriptModuleViewModel.Save();
        }
        /// <summary>
        /// 是否能打开脚本编辑器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CanExcuteOpenScriptEditView(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CheckCanExcute();
            var curFunction = ScriptFunctionDatagrid.SelectedItem as ScriptFunctionViewModel;
            // A non-empty script with no newline disables the editor, while an empty script or one
            // with several lines keeps it enabled. For example, "a = 1" disables it and "a = 1\nb
            // = 2" does not.
            if (curFunction != null && !string.IsNullOrEmpty(curFunction.FullScriptContent) && !curFunction.FullScriptContent.Contains("\n"))
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// 打开脚本编辑器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExcuteOpenScriptEditView(object sender, ExecutedRoutedEventArgs e)
        {
            _scriptModuleViewModel.OpenScriptEditView(ScriptFunctionDatagrid.SelectedItem as ScriptFunctionViewModel);
            ScriptFunctionDatagrid.Focus();
        }

        private void CanExcuteDeleteScriptFunction(object sender, CanExecuteRoutedEventArgs e)
        {
            var canexecute = CheckCanExcute();
            // Delete is disabled while no row is selected.
            if (canexecute && ScriptFunctionDatagrid != null && ScriptFunctionDatagrid.SelectedItems.Count <= 0)
            {
                canexecute = false;
            }
            e.CanExecute = canexecute;
        }

        private void ExcuteDeleteScriptFunction(object sender, ExecutedRoutedEventArgs e)
        {
            // Ignored while the left mouse button is held down, so a delete that arrives during a
            // click or drag does nothing.
            if (Mouse.LeftButton == MouseButtonState.Pressed)
            {
                return;
            }
            var curFunction = ScriptFunctionDatagrid.SelectedItems.OfType<ScriptFunctionViewModel>().ToList();
            // Deletion goes ahead only when at least one function is selected and
            // CrossRefGlobalScript.RemoveFunctionName accepts their names for this module; if it
            // returns false, nothing changes.
            if (curFunction.Count > 0 && CrossRefGlobalScript.RemoveFunctionName(curFunction.Select(s => s.Name).ToList(), _scriptModuleViewModel.ScriptModule.Name))
            {
                // The next selection is worked out before deleting, from the index of the last
                // selected item. With rows 2, 3 and 4 selected, 4 - 3 + 1 = 2, the first removed
                // position, which after removal holds the row that came after them.
                var nextFunIndex = ScriptFunctionDatagrid.Items.IndexOf(curFunction[curFunction.Count - 1]);
                nextFunIndex = nextFunIndex - curFunction.Count() + 1;
                _scriptModuleViewModel.DeleteScriptFunction(curFunction);
                // Clamped to the new last row. With no rows left the index becomes -1 and the
                // selection is cleared.
                nextFunIndex = nextFunIndex >= ScriptFunctionDatagrid.Items.Count ? ScriptFunctionDatagrid.Items.Count - 1 : nextFunIndex;
                ScriptFunctionDatagrid.SelectedItem = nextFunIndex >= 0 ? ScriptFunctionDatagrid.Items[nextFunIndex] : null;
                ScriptFunctionDatagrid.Focus();
            }
        }

        private void Grid_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ScriptFunctionDatagrid.Focus();
        }

        private void ToolBar_OnLoaded(object sender, RoutedEventArgs e)
        {
            var toolBar = sender as ToolBar;
            if (toolBar == null)
                return;
            // FindName looks up named parts of the ToolBar's control template. Hiding the overflow
            // part and zeroing the main border's margin removes that area and its spacing; any
            // part that is not found is skipped.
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

        private void Datagrid_OnLoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are one-based: the row at index 0 shows 1.
            e.Row.Header = e.Row.GetIndex() + 1;
        }

        private void Datagrid_OnSorting(object sender, DataGridSortingEventArgs e)
        {
            DataGridCustomStyles.Sorting(ScriptFunctionDatagrid,e);
        }

        private void CanExcuteBrowserContent(object sender, CanExecuteRoutedEventArgs e)
        {
            // Browsing is enabled only when the module has at least one function.
            if (_scriptModuleViewModel == null)
            {
                e.CanExecute = false;
            }
            else
                e.CanExecute = _scriptModuleViewModel.ScriptFunctions.Count > 0;
        }

        private void ExcuteBrowserContent(object sender, ExecutedRoutedEventArgs e)
        {
            if (_scriptModuleViewModel == null || _scriptModuleViewModel.ScriptFunctions.Count <= 0) 
                return;
            var content = new StringBuilder();
            foreach (var keyValuePair in _scriptModuleViewModel.ScriptFunctions)
            {
                // Functions with a blank script are left out. Each description line becomes a
                // comment line starting with an apostrophe, followed by the script and a blank
                // line. For example, the description "Adds\nvalues" gives "'Adds" and "'values".
                // Listing "\r\n" before the single characters keeps a CRLF break from yielding an
                // empty extra line.
                if (string.IsNullOrWhiteSpace(keyValuePair.Value.FullScriptContent)) continue;
                if (!string.IsNullOrEmpty(keyValuePair.Value.Description))
                {
                    var desceription = keyValuePair.Value.Description.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None);
                    foreach (var s in desceription)
                    {
                        content.Append("'"+s);
                        content.Append(Environment.NewLine);
                    }
                }
                content.Append(keyValuePair.Value.FullScriptContent);
                content.Append(Environment.NewLine);
                content.Append(Environment.NewLine);
            }
            content.Append(Environment.NewLine);
            // The assembled text is shown in a modal ScriptBrowserWindow, together with the
            // program interface reached through the module's parent group and applet.
            var scriptBrowserWindow = new ScriptBrowserWindow(content.ToString(), _scriptModuleViewModel.ScriptModule.ParentGroup.Applet.ProjectContext.ProgramInterface);
            scriptBrowserWindow.ShowDialog();
        }

        private void CanExcuteOpenDescriptionEditView(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always enabled; the handler does nothing when no function is selected.
            e.CanExecute = true;
        }

        private void ExcuteOpenDescriptionEditView(object sender, ExecutedRoutedEventArgs e)
        {
            var vm = ScriptFunctionDatagrid.SelectedItem as ScriptFunctionViewModel;
            if (vm != null) vm.OpenDescriptionEditor();
        }

        private void ComboboxFrameworkElement_OnLoaded(object sender, RoutedEventArgs e)
        {
            var viewModel = ScriptFunctionDatagrid.SelectedItem as ScriptFunctionViewModel;
            if (viewModel != null && sender is ComboBox)
            {
                (sender as ComboBox).SelectedIndex = new Func<int>(() =>
                {
                    int i = 0;
                    // Picks the position, in ScriptTypes enumeration order, of the entry whose
                    // value equals the selected function's DisplayScriptType. If nothing matches,
                    // or no function is selected, index 0 is used.
                    foreach (var keyValuePair in ScriptType.ScriptTypes)
                    {
                        if (keyValuePair.Value == viewModel.DisplayScriptType) return i;
                        i++;
                    }
                    return 0;
                })();
            }
            else if (sender is ComboBox)
            {
                (sender as ComboBox).SelectedIndex = 0;
            }
        }
        #endregion

        /// <summary>
        /// 定位
        /// </summary>
        /// <param name="itemname"></param>
        public void SelectDataGridToline(string itemname)
        {
            // Jumps to a function by name. Nothing happens if the name is absent or maps to null.
            // The row is found by its position in the grid's current view, so sorting is respected.
            if (_scriptModuleViewModel.ScriptFunctions == null)
                return;
            if (_scriptModuleViewModel.ScriptFunctions.ContainsKey(itemname))
            {
                if (_scriptModuleViewModel.ScriptFunctions[itemname] != null)
                {
                    // The row is scrolled into view first and then selected.
                    ScriptFunctionDatagrid.ScrollIntoView(_scriptModuleViewModel.ScriptFunctions[itemname]);
                    ScriptFunctionDatagrid.SelectedIndex = ScriptFunctionDatagrid.Items.IndexOf(_scriptModuleViewModel.ScriptFunctions[itemname]);
                }
            }
        }
    }
}
