/*
 * Edits an alarm handle applet's list of window alarms in a data grid, with add, delete, alarm
 * group selection and window selection wired to its view model. A weak static reference to the
 * latest view lets UpdateWindows rename a window path in one of two ways. It goes either through
 * that open view's model, so the rename is saved along with the view's edits, or directly in the
 * applet's stored list. The constructor sets that reference, and Dispose clears it only while it
 * still points to the disposed view. Row headers show 1-based numbers, which are renumbered or
 * fully refreshed when the view model reports changes.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using DIAView.Common.Mvvm;
using System.Windows.Controls;
using System.Windows.Input;
using DIAView.Common.Helpers;
using LantaDex.RTDB.Config.AlarmHandle.ViewModel.Common;
using LantaDex.RTDB.Config.AlarmHandle.ViewModel.WindowAlarm;
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.ProjectConfig.View;
using LantaDex.RTDB.Config.Resources;
using LantaDex.RTDB.Config.VariableBrowser.View;
using LantaDex.RTDB.Config.VariableBrowser.ViewModel;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.AlarmHandle;
using LantaDex.RTDB.DatabaseUI.Common.View;

namespace LantaDex.RTDB.Config.AlarmHandle.View.WindowAlarm 
{
    /// <summary>
    /// WindowAlarmView.xaml 的交互逻辑
    /// </summary>
    public partial class WindowAlarmView : IDisposable
    {
        /// <summary>
        /// Held weakly so UpdateWindows can reach the open view without keeping a closed one alive.
        /// Each constructor replaces it and Dispose clears it while it still refers to that view.
        /// </summary>
        public static WeakReference<WindowAlarmView> CurrentInstance { get; set; }

        /// <summary>
        /// Renames oldName to newName in the first window alarm that uses it, creating the
        /// AlarmHandle applet first if the project lacks one. When the open view edits this same
        /// applet, the change goes through its view model, which saves only if an item matched.
        /// Otherwise the applet's list is changed directly and the applet saves even when nothing
        /// matched.
        /// </summary>
        public static void UpdateWindows(string oldName, string newName)
        {
            ProjectManager projectManager = ProjectManager.CreateInstance();
            if (!projectManager.CurrentProject.ServerApplets.ContainsKey("AlarmHandle"))
                projectManager.CurrentProject.AddApplet("AlarmHandle", "");
            AlarmHandleApplet applet = projectManager.CurrentProject.ServerApplets["AlarmHandle"] as AlarmHandleApplet;
            WindowAlarmView view;
            if (CurrentInstance != null && CurrentInstance.TryGetTarget(out view) && ReferenceEquals(view?.Applet, applet))
            {
                var item = view.ViewMode?.WindowAlarmViewModel?.FirstOrDefault(p => p.WindowPath == oldName);
                if (item != null)
                {
                    item.WindowPath = newName;
                    view.ViewMode?.Save();
                }
            }
            else
            {
                var item = applet.AlarmHandleGroup.WindowAlarmHandle.WindowAlarmList?.FirstOrDefault(p => p.WindowPath == oldName);
                if (item != null) item.WindowPath = newName;
                applet.OnSave();
            }
        }

        /// <summary>
        /// CurrentInstance is set last, after the view model and Applet that UpdateWindows reads
        /// are in place.
        /// </summary>
        public WindowAlarmView(AlarmHandleApplet applet)
        {
            InitializeComponent();
            ViewMode = new WindowAlarmHandleViewModel(applet);
            ViewMode.AddItemCommand = new RelayCommand(AddItemCommandExecute, AddItemCommandCanExecuted);
            ViewMode.DeleteItemCommand = new RelayCommand(DeleteItemCommandExecute, DeleteItemCommandCanExecuted);
            // Removing before adding keeps the handler from being attached twice.
            ViewMode.WindowAlarmViewModel.UpdateError -= WindowAlarmViewModel_UpdateError;
            ViewMode.WindowAlarmViewModel.UpdateError += WindowAlarmViewModel_UpdateError;
            DataContext = ViewMode;
            Applet = applet;   
            CurrentInstance = new WeakReference<WindowAlarmView>(this);
        }

        public void AddItemCommandExecute(object obj)
        {
            // Commits any pending cell edit before adding, then selects and focuses the new row.
            this.AlarmsDatagrid.CommitEdit();
            this.AlarmsDatagrid.SelectedItem = this.ViewMode.AddWindowAlarmItem();
            this.AlarmsDatagrid.Focus();
        }

        public bool AddItemCommandCanExecuted(object obj) { return true; }

        /// <summary>
        /// Does nothing while the left mouse button is held down. The row to select afterwards is
        /// the last selected item's index minus the count plus one. For rows 3, 4 and 5 selected
        /// top to bottom, that is 5 - 3 + 1 = 3, the block's first row, which after deletion holds
        /// the row that followed. The index is clamped to the last row, and an emptied grid gives
        /// -1 and no selection.
        /// </summary>
        public void DeleteItemCommandExecute(object obj)
        {
            if (Mouse.LeftButton == MouseButtonState.Pressed ) return;
            var selectedItems = this.AlarmsDatagrid.SelectedItems.OfType<WindowAlarmItemViewModel>().ToList();
            if (selectedItems.Count <=0)
            {
                return;
            }

            int selectedIndex = this.AlarmsDatagrid.Items.IndexOf(selectedItems[selectedItems.Count -1]);
            selectedIndex = selectedIndex - selectedItems.Count + 1;

            this.ViewMode.DeleteWindowAlarmItems(this.AlarmsDatagrid.SelectedItems);

            selectedIndex = (selectedIndex >= this.AlarmsDatagrid.Items.Count)
                ? this.AlarmsDatagrid.Items.Count - 1
                : selectedIndex;
            // Refreshes before indexing Items so the index refers to the updated rows.
            this.AlarmsDatagrid.Items.Refresh();
            this.AlarmsDatagrid.SelectedItem = selectedIndex >= 0 ? this.AlarmsDatagrid.Items[selectedIndex] : null;
            this.AlarmsDatagrid.Focus();
        }

        public bool DeleteItemCommandCanExecuted(object obj) { return true; }

        public WindowAlarmHandleViewModel ViewMode { get; set; }
        public AlarmHandleApplet Applet { get; set; }
        #region 选择报警消息组

        /// <summary>
        /// Opens the alarm group browser modally for the selected row, seeded with its current
        /// group, and writes the chosen group back only when the dialog returns true.
        /// </summary>
        private void SelectAlarmGroup(object sender, RoutedEventArgs e)
        {
            var window = this.AlarmsDatagrid.SelectedItem as WindowAlarmItemViewModel;
            if (window != null)
            {
                var customerViewModel = new CustomerViewModel();
                var alarmGroupVariableBrowser =
                    new AlarmGroupVariableBrowser(new AlarmGroupVariableViewModel(window.AlarmGroup))
                    {
                        Owner = Application.Current.MainWindow
                    };
                var result = alarmGroupVariableBrowser.ShowDialog();
                if (result == true)
                {
                    window.AlarmGroup = alarmGroupVariableBrowser.AlarmGroup;
                }
            }
        }

        #endregion 选择报警消息组

        /// <summary>
        /// The identity check keeps an older view's disposal from clearing the reference held for a
        /// newer one.
        /// </summary>
        public void Dispose()
        {
            if (this.ViewMode?.WindowAlarmViewModel != null) this.ViewMode.WindowAlarmViewModel.UpdateError -= this.WindowAlarmViewModel_UpdateError;
            WindowAlarmView current;
            if (CurrentInstance != null && CurrentInstance.TryGetTarget(out current) && ReferenceEquals(current, this))
                CurrentInstance = null;
        }

        /// <summary>
        /// Saves the view model whenever the combo box is unloaded.
        /// </summary>
        private void CheckComboBox_Unloaded(object sender, RoutedEventArgs e)
        {
            ViewMode.Save();
        }

        private void AlarmsDatagrid_OnLoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = e.Row.GetIndex() + 1;
        }

        private void AlarmsDatagrid_OnLoaded(object sender, RoutedEventArgs e)
        {
            DataGridCustomStyles.UpdateLastColumnWidth(this.AlarmsDatagrid);
        }

        private void WindowAlarmViewModel_UpdateError(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A Reset triggers a full grid refresh, while other changes only renumber the row
            // headers.
            if (e.Action != NotifyCollectionChangedAction.Reset)
            {
                DataGridCustomStyles.RefreshDataGridRowNumbers(this.AlarmsDatagrid);
            }
            else DataGridCustomStyles.Refresh(this.AlarmsDatagrid);
        }

        /// <summary>
        /// Finds the TextBlock beside the clicked button in its Grid, takes its row item and gets a
        /// window name from SingleHMIUIWindow.GetSelectedUIDict, starting from the current path. A
        /// null result counts as empty. A name that differs case-insensitively is assigned, and if
        /// the property does not then hold it, an error naming that window is shown. A TextBlock
        /// without a row item ends the handler.
        /// </summary>
        private void WindowSelectButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (var b in ((sender as Button).Parent as Grid).Children)
            {
                if (b is TextBlock)
                {
                    var textBox = b as TextBlock;
                    if (!(textBox.DataContext is WindowAlarmItemViewModel windowalarm))
                    {
                        return;
                    }

                    var windowName = SingleHMIUIWindow.GetSelectedUIDict(windowalarm.WindowPath) ?? string.Empty;
                    if ((windowalarm.WindowPath ?? string.Empty).ToLower() != windowName.ToLower())
                    {
                        windowalarm.WindowPath = windowName;
                        if (windowalarm.WindowPath != windowName)
                        {
                            ErrorMessageDialog.ShowErrorMessage(string.Format(Resource.WindowAlarmHandle_WindowPathIsExists, windowName));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The toolbar buttons run the same logic as the bound commands, passing null as the unused
        /// parameter.
        /// </summary>
        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            AddItemCommandExecute(null);
        }

        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            DeleteItemCommandExecute(null);
        }
    }
}
