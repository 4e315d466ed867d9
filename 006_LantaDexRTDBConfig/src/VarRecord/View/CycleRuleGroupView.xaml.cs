/*
 * Backs a dialog that edits a group of cycle rules shown in the CrDatagrid grid, bound to a
 * CycleRuleGroupViewModel that is passed in. Grid commands first commit any pending cell edit,
 * then ask the view model to add, insert or delete rules, then select the returned rule and give
 * focus back to the grid. The view model's UpdateError event triggers a grid refresh or a
 * renumbering. Confirm closes the dialog only if no two rules share a time base and factor and at
 * least one rule is selected.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using LantaDex.RTDB.Config.VarRecord.ViewModel;
using Resource = LantaDex.RTDB.Config.Resources.Resource;
using DIAView.Common.Helpers;
using System.Windows.Controls;
using System.Collections.Generic;
using LantaDex.RTDB.Config.Common;

namespace LantaDex.RTDB.Config.VarRecord.View
{
    public partial class CycleRuleGroupView
    {
        private readonly CycleRuleGroupViewModel _cycleRuleGroupViewModel;
        /// <summary>
        /// Shared command objects. Each has an OnCanExecute/OnExecuted handler pair below that
        /// decides when it is available and carries it out.
        /// </summary>
        public static RoutedUICommand AddItemCommand = new RoutedUICommand();
        public static RoutedUICommand InsertItemCommand = new RoutedUICommand();
        public static RoutedUICommand DeleteCommand = new RoutedUICommand();
        public static RoutedUICommand SelectAllCommand = new RoutedUICommand();

        public CycleRuleGroupView(CycleRuleGroupViewModel cycleRuleGroupViewModel)
        {
            // DataContext is set before InitializeComponent, so bindings created while the XAML
            // loads already see the view model.
            DataContext = _cycleRuleGroupViewModel = cycleRuleGroupViewModel;
            InitializeComponent();
            _cycleRuleGroupViewModel.Children.UpdateError += Children_UpdateError;
        }

        void Children_UpdateError(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A Reset means the whole collection may have changed, so the grid is fully refreshed.
            // Any other change only moves rows, so only the row numbers are rebuilt.
            if (e.Action == NotifyCollectionChangedAction.Reset)
                CrDatagrid.Refresh();
            else
                CrDatagrid.RefreshDataGridRowNumbers();
        }

        /// <summary>  
        /// Index set for Datagrid  
        /// </summary>  
        private void Datagrid_OnLoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based: the row at index 0 shows 1.
            e.Row.Header = e.Row.GetIndex() + 1;
        }

        private void Datagrid_OnSorting(object sender, DataGridSortingEventArgs e)
        {
            DataGridCustomStyles.Sorting(CrDatagrid, e);
        }

        private void AddItem_OnCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        private void AddItem_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Pushes any cell still being edited into its rule before the collection changes. The
            // insert and delete handlers do the same.
            CrDatagrid.CommitEdit();
            CycleRuleViewModel item = _cycleRuleGroupViewModel.AddItem();
            if (item != null)
            {
                CrDatagrid.SelectedItem = item;
            }
            CrDatagrid.Focus();
        }

        private void InsertItem_OnCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        private void InsertItem_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            CrDatagrid.CommitEdit();
            // The insert anchor is the last entry of SelectedItems. With nothing selected it falls
            // back to the first rule, at index 0. On an empty list the model stays null and the
            // index stays 0.
            IEnumerable<CycleRuleViewModel> selectedItems = CrDatagrid.SelectedItems.Cast<CycleRuleViewModel>();
            int index = 0;
            CycleRuleViewModel model = selectedItems.LastOrDefault();
            if (model == null && _cycleRuleGroupViewModel.Children.Count > 0)
            {
                model = _cycleRuleGroupViewModel.Children[0];
            }
            if (model != null)
            {
                index = _cycleRuleGroupViewModel.Children.IndexOf(model);
            }
            var item = _cycleRuleGroupViewModel.InsertItem(model, index, false);
            CrDatagrid.SelectedItem = item;
            // An insert shifts every row after it, so the headers are renumbered.
            CrDatagrid.RefreshDataGridRowNumbers();
            CrDatagrid.Focus();
        }

        private void SelectAll_OnCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        private void SelectAll_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            CrDatagrid.SelectAll();
        }

        private void DeleteItem_OnCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The null check keeps the query from failing if it runs before the grid field is
            // assigned.
            e.CanExecute = CrDatagrid != null && CrDatagrid.SelectedItems.Count > 0;
        }

        private void DeleteItem_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            CrDatagrid.CommitEdit();
            var selectedItem = CrDatagrid.SelectedItems.Cast<CycleRuleViewModel>().ToList();
            // DeleteItem returns the rule to select after the removal. When it returns null, the
            // selection is left as it is.
            var item = _cycleRuleGroupViewModel.DeleteItem(selectedItem);
            if (item != null)
            {
                CrDatagrid.SelectedItem = item;
            }
            CrDatagrid.Focus();
        }

        private void Grid_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            CrDatagrid.Focus();
        }

        private void Combobox_OnLoaded(object sender, RoutedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox == null) return;
            CycleRuleViewModel model = CrDatagrid.SelectedItem as CycleRuleViewModel;
            if (model == null)
            {
                // With no rule selected, the first time base entry is shown.
                comboBox.SelectedIndex = 0;
            }
            else
            {
                int i = 0;
                // Finds the position of the rule's TimeBaseDisplay among the TimeBaseMode values.
                // For example, with values A, B, C and a display of B, i ends at 1.
                foreach (string v in ComboboxDic.TimeBaseMode.Values)
                {
                    if (v == model.TimeBaseDisplay)
                    {
                        break;
                    }
                    i++;
                }
                comboBox.SelectedIndex = i;
            }
        }

        private void CycleRuleGroupView_OnLoaded(object sender, RoutedEventArgs e)
        {
            CrDatagrid.Focus();
        }

        private void Confirm_OnClick(object sender, RoutedEventArgs e)
        {
            foreach (CycleRuleViewModel model in _cycleRuleGroupViewModel.Children)
            {
                // Counts the rules that share this rule's TimeBaseKey and TimeFactor; the count
                // includes the rule itself. Two rules that both have the same key and factor 5
                // give a count of 2, so an error is shown and the dialog stays open.
                int count = _cycleRuleGroupViewModel.Children.Count(item => item.TimeBaseKey == model.TimeBaseKey && item.TimeFactor == model.TimeFactor);
                if (count > 1)
                { 
                    MessageBox.Show(string.Format(Resource.SameTimeBaseAndTimeFactor, Resource.TimeBase, Resource.TimeFactor), Resource.Error, MessageBoxButton.OK,
                        MessageBoxImage.Hand);
                    return;
                }
            }
            if (!_cycleRuleGroupViewModel.Children.Any(item => item.IsSelected))
            {
                MessageBox.Show(Resource.TimerEnableInfo, Resource.Error, MessageBoxButton.OK,
                    MessageBoxImage.Hand);
                return;
            }
            // Setting DialogResult closes the dialog and reports success to the code that opened
            // it.
            DialogResult = true;
        }

        private void SetAbsolateTime_OnClick(object sender, RoutedEventArgs e)
        {
            CycleRuleViewModel model = CrDatagrid.SelectedItem as CycleRuleViewModel;
            if (model == null) return;
            // Opens the anchor editor modally for the selected rule, owned by this window. Nothing
            // opens if no rule is selected.
            TimeAnchorView window = new TimeAnchorView(model) { Owner = this };
            window.ShowDialog();
        }

        private void Save_OnCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CrDatagrid != null && _cycleRuleGroupViewModel.IsChanged;
        }

        private void Save_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }
    }
}
