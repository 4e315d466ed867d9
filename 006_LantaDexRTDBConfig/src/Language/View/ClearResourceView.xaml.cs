using DIAView.Common.Helpers;
using DIAView.Common.Log;
using LantaDex.RTDB.Config.Language.ViewModel;
using LantaDex.RTDB.Config.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace LantaDex.RTDB.Config.Language.View
{
    /// <summary>
    /// Interaction logic for ClearResourceView.xaml
    /// </summary>
    public partial class ClearResourceView : Window, IDisposable
    {
        /// <summary>
        /// Set in the constructor and cleared in Dispose; every handler and GetGuidList dereference
        /// it, so they must run before Dispose.
        /// </summary>
        private ClearResourceViewModel _clearResourceViewModel = null;
        public ClearResourceView(ClearResourceViewModel clearResourceViewModel)
        {
            _clearResourceViewModel = clearResourceViewModel;
            InitializeComponent();
            this.DataContext = _clearResourceViewModel;

            // Setting IsChecked from code does not raise the Click handler, so the view model is
            // told directly to select all rows.
            SelectAllCheckBox.IsChecked = true;
            _clearResourceViewModel.ChangeSelectAll(true);
        }

        private void ResDataGrid_OnLoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so adding 1 makes the first row's header show 1.
            e.Row.Header = e.Row.GetIndex()+1;
        }

        private void ResDataGrid_OnSorting(object sender, DataGridSortingEventArgs e)
        {
            DataGridCustomStyles.Sorting(ResClearDataGrid, e);
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // On a window opened with ShowDialog, setting DialogResult closes it and makes
            // ShowDialog return this value.
            DialogResult = true;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        public List<string> GetGuidList()
        {
            // Reflects the selection at the moment of the call, so it has to be read after the
            // dialog closes but before Dispose.
            return _clearResourceViewModel.GetSelectedGuidList();
        }

        private void ResClearDataGrid_OnAutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            //“选择”列
            if (e.PropertyName == Resource.Select)
            {
                // A column becomes a checkbox column only when its property name equals the
                // localized Select resource string; every other generated property goes to the
                // else branch.
                DataGridTemplateColumn _selectDataGridTemplateColumn = new DataGridTemplateColumn()
                {
                    MinWidth = 40,
                    Width = 60,
                    Header = e.PropertyName,
                    SortMemberPath = e.PropertyName,
                };

                DataTemplate dt = new DataTemplate();
                FrameworkElementFactory tbFactory = new FrameworkElementFactory(typeof(CheckBox));
                Binding tbBinding = new Binding(e.PropertyName);
                tbFactory.SetBinding(CheckBox.IsCheckedProperty, tbBinding);
                tbFactory.SetValue(VerticalAlignmentProperty, VerticalAlignment.Center);
                tbFactory.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Center);
                // CheckBox raises the ButtonBase click routed event, so each checkbox in this
                // column reports to CheckBox_OnClick.
                tbFactory.AddHandler(Button.ClickEvent, new RoutedEventHandler(CheckBox_OnClick));
                dt.VisualTree = tbFactory;

                _selectDataGridTemplateColumn.CellTemplate = dt;
                e.Column = _selectDataGridTemplateColumn;
            }
            //‘资源内容’列`
            else
            {
                string title = e.PropertyName;
                // The name column keeps its property name as its header. Any other column whose
                // property name matches a culture name, such as "fr-FR", is titled with that
                // culture's English name, "French (France)". A name that matches no culture is
                // kept unchanged.
                if (title != Resource.Name)
                {
                    foreach (var cultureInfo in ResourceConfigViewModel.AllCultureInfos.Where(cultureInfo => cultureInfo.Name == e.PropertyName))
                    {
                        title = cultureInfo.EnglishName;
                        break;
                    }
                }

                DataGridTemplateColumn _resourceDataGridTemplateColumn = new DataGridTemplateColumn()
                {
                    MinWidth = 100,
                    Width = 200,
                    Header = title,
                    SortMemberPath = e.PropertyName,
                    IsReadOnly = true
                };

                DataTemplate dt = new DataTemplate();
                FrameworkElementFactory tbFactory = new FrameworkElementFactory(typeof(TextBlock));
                Binding tbBinding = new Binding(e.PropertyName);
                tbFactory.SetBinding(TextBlock.TextProperty, tbBinding);
                tbFactory.SetValue(VerticalAlignmentProperty, VerticalAlignment.Center);
                tbFactory.SetValue(VerticalContentAlignmentProperty, VerticalAlignment.Center);
                dt.VisualTree = tbFactory;

                _resourceDataGridTemplateColumn.CellTemplate = dt;
                e.Column = _resourceDataGridTemplateColumn;
            }
        }

        private void CheckBox_OnClick(object sender, RoutedEventArgs e)
        {
            if (sender is CheckBox)
            {
                try
                {
                    // The sender is the clicked checkbox. The helper returns the DataGridCell
                    // related to it, and that cell's content presenter holds the row's
                    // DataRowView.
                    DataGridCell dataGridCell = DataGridCustomStyles.FindDescendant(sender, typeof(DataGridCell)) as DataGridCell;
                    if (dataGridCell != null)
                    {
                        ContentPresenter dataGridCellContent = dataGridCell.Content as ContentPresenter;
                        if (dataGridCellContent == null)
                        {
                            return;
                        }
                        DataRowView dataRowView = dataGridCellContent.Content as DataRowView;
                        if (dataRowView == null)
                        {
                            return;
                        }
                        // Field 0 of the row is treated as the selection flag, so the select
                        // column must be the first column of the underlying table.
                        dataRowView[0] = (sender as CheckBox).IsChecked;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception is logged and swallowed, so a click that cannot be traced to a
                    // row leaves the data unchanged.
                    Logger.Error(ex.Message);
                }
            }
        }

        public void Dispose()
        {
            // The view model is disposed before the data context is cleared and before the field
            // is set to null.
            _clearResourceViewModel.Dispose();
            this.DataContext = null;
            _clearResourceViewModel = null;
        }

        private void SelectAllCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // The two filter checkboxes exclude each other, so checking one clears the other
            // before the view model is updated.
            IncompleteCheckBox.IsChecked = false;
            _clearResourceViewModel.ChangeSelectAll((sender as CheckBox).IsChecked.Value);
        }

        private void IncompleteCheckBox_Click(object sender, RoutedEventArgs e)
        {
            SelectAllCheckBox.IsChecked = false;
            _clearResourceViewModel.ChangeIncompleteContent((sender as CheckBox).IsChecked.Value);
        }

      
    }
}
