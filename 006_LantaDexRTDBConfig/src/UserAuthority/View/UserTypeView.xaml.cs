/*
 * Code-behind for the user-type editing grid: it binds a UserTypeGroupViewModel as the DataContext
 * and turns the add, insert, delete, select-all and save routed commands into calls on that view
 * model, then fixes up the grid's selection, focus and row numbers. The view model can be attached
 * in two ways: the parameterized constructor, or the parameterless constructor followed by
 * InitData. Either way the UserTypeGroupViewModel setter subscribes to the children's UpdateError
 * event so the grid is refreshed or renumbered when the collection reports a change. Close and
 * Dispose undo that subscription and clear the DataContext.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using DIAView.Common.Helpers;
using LantaDex.RTDB.Config.UserAuthority.ViewModel;

namespace LantaDex.RTDB.Config.UserAuthority.View
{
    /// <summary>
    /// UserTypeView.xaml 的交互逻辑
    /// </summary>
    public partial class UserTypeView : IDisposable
    {
        /// <summary>
        /// 添加用户类型命令
        /// </summary>
        public static RoutedUICommand AddUserTypeCommand = new RoutedUICommand();
        /// <summary>
        /// 插入用户类型命令
        /// </summary>
        public static RoutedUICommand InsertUserTypeCommand = new RoutedUICommand();
        /// <summary>
        /// 删除命令 
        /// </summary>
        public static RoutedUICommand DeleteCommand = new RoutedUICommand();
        /// <summary>
        /// 全选命令 
        /// </summary>
        public static RoutedUICommand SelectAllCommand = new RoutedUICommand();
		/// <inheritdoc />
		public UserTypeView(UserTypeGroupViewModel userTypeGroupViewModel)
        {
            // The property assignment subscribes to UpdateError before InitializeComponent builds
            // the grid that the handler later refreshes.
            DataContext = userTypeGroupViewModel;
            UserTypeGroupViewModel = userTypeGroupViewModel;
            InitializeComponent();
        }

        private UserTypeGroupViewModel _userTypeGroupViewModel;
        /// <summary>
        /// 用户类型视图模型
        /// </summary>
        public UserTypeGroupViewModel UserTypeGroupViewModel
        {
            get => _userTypeGroupViewModel;
			// The handler is removed from the old view model before the swap, so a replaced view
			// model no longer calls into this view. Assigning null detaches it but leaves the
			// DataContext as it was.
			set
            {
                if (_userTypeGroupViewModel != null)
                    _userTypeGroupViewModel.Children.UpdateError -= Children_UpdateError;
                _userTypeGroupViewModel = value;
                if (_userTypeGroupViewModel != null)
                {
                    DataContext = _userTypeGroupViewModel;
                    _userTypeGroupViewModel.Children.UpdateError += Children_UpdateError;
                }
            }
        }

		/// <summary>
		/// Loads no XAML and attaches no view model; InitData has to be called afterwards to do
		/// both.
		/// </summary>
		public UserTypeView()
		{
		}

		/// <summary>
		/// 初始化数据
		/// </summary>
		/// <param name="userTypeGroupViewModel"></param>
		public void InitData(UserTypeGroupViewModel userTypeGroupViewModel)
		{
			DataContext = userTypeGroupViewModel;
			UserTypeGroupViewModel = userTypeGroupViewModel;
			InitializeComponent();
		}

		/// <summary>
		/// 保存
		/// </summary>
		public void Save()
        {
            UserTypeGroupViewModel.Save();
        }

        /// <summary>
        /// 窗口关闭
        /// </summary>
        public void PreviewClose()
        {
            // Focusing the grid and committing the edit pushes any value still being typed into a
            // cell through to the view model before the view closes.
            this.UserTypeDatagrid.Focus();
            this.UserTypeDatagrid.CommitEdit();
        }

        /// <summary>
        /// 视图关闭
        /// </summary>
        public void Close()
        {
            // The view model closes first, then Dispose detaches the UpdateError handler and
            // clears the DataContext.
            UserTypeGroupViewModel.Close();
            Dispose();
        }

        #region 命令事件

        private void UserTypeView_OnLoaded(object sender, RoutedEventArgs e)
        {
            DataGridCustomStyles.UpdateLastColumnWidth(UserTypeDatagrid);
        }

        private void ToolBar_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Looks up the named template parts of the toolbar to hide its overflow area and
            // remove the border margin. If a name is not found in the template, that part is
            // simply left unchanged.
            if (!(sender is ToolBar toolBar)) return;
            if (toolBar.Template.FindName("OverflowGrid", toolBar) is FrameworkElement overflowGrid)
            {
                overflowGrid.Visibility = Visibility.Collapsed;
            }
            if (toolBar.Template.FindName("MainPanelBorder", toolBar) is FrameworkElement mainPanelBorder)
            {
                mainPanelBorder.Margin = new Thickness(0);
            }
        }

        #region 命令的相关逻辑
        /// <summary>
        /// Returns true unconditionally; each CanExecute handler below adds its own conditions on
        /// top of it.
        /// </summary>
        private bool CheckCanExcute()
        {
            return true;
        }
        private void CanExcuteAddUserType(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CheckCanExcute();
        }

        private void ExcuteAddUserType(object sender, ExecutedRoutedEventArgs e)
        {
            // Any pending cell edit is committed before the new row is added, so it is not lost.
            // The new row is then selected and focus is returned to the grid.
            UserTypeDatagrid.CommitEdit();
            UserTypeViewModel newUserTypeViewModel = UserTypeGroupViewModel.AddUserType();
            UserTypeDatagrid.SelectedItem = newUserTypeViewModel;
            UserTypeDatagrid.Focus();
        }

        private void CanExcuteInsertUserType(object sender, CanExecuteRoutedEventArgs e)
        {
            var canExcute = CheckCanExcute();
            if (canExcute)
            {
                // Insert needs an existing row to position against, so it is disabled when the
                // group has no children. While no view model is attached it stays enabled.
                if (UserTypeGroupViewModel != null && UserTypeGroupViewModel.Children.Count <= 0)
                {
                    canExcute = false;
                }
            }
            e.CanExecute = canExcute;

        }

        private void ExcuteInsertUserType(object sender, ExecutedRoutedEventArgs e)
        {
            UserTypeDatagrid.CommitEdit();
            UserTypeViewModel newUserTypeViewModel = UserTypeGroupViewModel.InsertUserType(UserTypeDatagrid.SelectedItems);
            UserTypeDatagrid.SelectedItem = newUserTypeViewModel;
            // Rows below the insertion point shift down, and LoadingRow does not renumber rows
            // that are already loaded, so the headers are refreshed explicitly.
            DataGridCustomStyles.RefreshDataGridRowNumbers(UserTypeDatagrid);
        }

        private void CanExcuteDeleteUserType(object sender, CanExecuteRoutedEventArgs e)
        {
            var canExcute = CheckCanExcute();
            if (canExcute)
            {
                // Delete is disabled when nothing is selected, or when any selected user type is
                // named "SystemAdmin", so that entry cannot be removed.
                if (UserTypeDatagrid != null && UserTypeDatagrid.SelectedItems.Count <= 0)
                {
                    canExcute = false;
                }
            }
            if (canExcute)
            {
                if (UserTypeDatagrid != null && UserTypeDatagrid.SelectedItems.Count > 0)
                {
                    if (UserTypeDatagrid.SelectedItems.OfType<UserTypeViewModel>().ToList().Find(p => p.Name == "SystemAdmin") != null)
                    {
                        canExcute = false;
                    }
                }
            }
            e.CanExecute = canExcute;
        }

        private void ExcuteDeleteUserType(object sender, ExecutedRoutedEventArgs e)
        {
            // The command is ignored while the left mouse button is held down.
            if (Mouse.LeftButton == MouseButtonState.Pressed) return;
            var lstDelUserType = UserTypeDatagrid.SelectedItems.OfType<UserTypeViewModel>().ToList();
            if (lstDelUserType.Count <= 0) return;
            // Reselects the row that ends up at the position of the deleted block, which is
            // clamped to the last remaining row. Example: rows 3–5 of 8 selected top to bottom
            // give 5-3+1 = 3, and row 3 is the old row 6. Rows 5–7 of 8 give 5, but only 5 rows
            // remain, so the index becomes 4. An empty grid gives -1, and the selection is
            // cleared.
            int index = UserTypeDatagrid.Items.IndexOf(lstDelUserType[lstDelUserType.Count - 1]);
            index = index - lstDelUserType.Count + 1;
            UserTypeGroupViewModel.DeleteUserType(lstDelUserType);
            index = index >= UserTypeDatagrid.Items.Count ? UserTypeDatagrid.Items.Count - 1 : index;
            UserTypeDatagrid.SelectedItem = index >= 0 ? UserTypeDatagrid.Items[index] : null;
            UserTypeDatagrid.Focus();
        }

        private void CanExcuteSelectAll(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CheckCanExcute();
        }

        private void ExcuteSelectAll(object sender, ExecutedRoutedEventArgs e)
        {
            UserTypeDatagrid.SelectAll();
        }

        private void CanExcuteSave(object sender, CanExecuteRoutedEventArgs e)
        {
            var canExcute = CheckCanExcute();
            if (canExcute)
            {
                // Save is enabled only when the attached view model reports unsaved changes.
                if (UserTypeGroupViewModel != null && !UserTypeGroupViewModel.IsChanged)
                {
                    canExcute = false;
                }
            }
            e.CanExecute = canExcute;
        }

        private void ExcuteSave(object sender, ExecutedRoutedEventArgs e)
        {
            // Focus moves to the grid before saving so that an editing element gives up focus and
            // pushes its value first.
            UserTypeDatagrid.Focus();
            Save();
        }
        #endregion
        #endregion

        /// <summary>
        /// 释放资源
        /// </summary>
		public void Dispose()
		{
			if (UserTypeGroupViewModel != null)
				UserTypeGroupViewModel.Children.UpdateError -= Children_UpdateError;
			// Clearing the DataContext releases the bindings that still point at the view model.
			DataContext = null;
		}

        private void Children_UpdateError(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // A Reset redraws the whole grid; any other collection action only needs the row
            // numbers renumbered.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
            {
                DataGridCustomStyles.Refresh(UserTypeDatagrid);
            }
            else
                DataGridCustomStyles.RefreshDataGridRowNumbers(UserTypeDatagrid);
        }

        private void Grid_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            UserTypeDatagrid.Focus();
        }

        private void Datagrid_OnLoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers show one-based positions, so row index 0 is labelled 1.
            e.Row.Header = (e.Row.GetIndex() + 1);
        }

        private void Datagrid_OnSorting(object sender, DataGridSortingEventArgs e)
        {
            DataGridCustomStyles.Sorting(UserTypeDatagrid, e);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The button shares a parent Grid with the TextBox it edits. For each TextBox found
            // there, the binding path names the property to show in the resource string browser,
            // and the value is written back only when the dialog returns OK. If the TextBox's
            // DataContext is not a UserTypeViewModel, the whole handler returns.
            Grid grid = (sender as Button).Parent as Grid;
            foreach (var control in grid.Children)
            {
                if (control is TextBox)
                {
                    TextBox textBox = control as TextBox;
                    string propertyName = textBox.GetBindingExpression(TextBox.TextProperty).ParentBinding.Path.Path;
                    if (!(textBox.DataContext is UserTypeViewModel userTypeViewMode)) return;
                    string content = GetActualContent(userTypeViewMode, propertyName);
                    var browser = new DIAView.Common.Helpers.ResourceHelpers.ResStringBrowser(content, false) { Owner = Application.Current.MainWindow };
                    browser.ShowDialog();
                    if (browser.DialogResult == true)
                    {
                        SetActualContent(userTypeViewMode, propertyName, browser.GetValue());
                    }
                }
            }
        }

        internal string GetActualContent(UserTypeViewModel userTypeViewMode, string propertyName)
        {
            // Only NameText is mapped; any other binding path yields an empty string.
            switch (propertyName)
            {
                case nameof(UserTypeViewModel.NameText): return userTypeViewMode.NameText;
            }
            return string.Empty;
        }
        internal void SetActualContent(UserTypeViewModel userTypeViewMode, string propertyName, string value)
        {
            // propertyName is not consulted; the value always goes to NameText.
            userTypeViewMode.NameText = value;
        }
    }
}
