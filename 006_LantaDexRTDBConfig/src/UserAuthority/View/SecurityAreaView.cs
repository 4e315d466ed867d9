using System.Collections;
using System.Windows.Controls;
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.Resources;
using LantaDex.RTDB.Config.UserAuthority.ViewModel;

namespace LantaDex.RTDB.Config.UserAuthority.View
{
    /// <summary>
    /// The security areas of the users: a table edited in place, with adding, inserting, deleting and saving.
    /// Leaving the view saves the areas.
    /// </summary>
    public class SecurityAreaView : UserControl
    {
        private readonly SecurityAreaGroupViewModel _viewModel;
        private readonly DataGrid _dataGrid = GridViewHelper.Grid();

        public SecurityAreaView(SecurityAreaGroupViewModel securityAreaGroupViewModel)
        {
            _viewModel = securityAreaGroupViewModel;
            DataContext = securityAreaGroupViewModel;
            _dataGrid.ItemsSource = securityAreaGroupViewModel.Children;
            _dataGrid.Columns.Add(GridViewHelper.Text(Resource.Name, "Name"));
            _dataGrid.Columns.Add(GridViewHelper.Text(Resource.Description, "Description"));
            var toolBar = new ToolBar();
            GridViewHelper.Button(toolBar, Resource.Add, () => Select(_viewModel.AddSecurityArea()));
            GridViewHelper.Button(toolBar, Resource.Insert, () => Select(_viewModel.InsertSecurityArea(_dataGrid.SelectedItems)));
            GridViewHelper.Button(toolBar, Resource.Delete, () => Select(_viewModel.DeleteSecurityArea(new ArrayList(_dataGrid.SelectedItems))));
            GridViewHelper.Button(toolBar, Resource.Save, Save);
            Content = GridViewHelper.Layout(toolBar, _dataGrid);
            Unloaded += (sender, e) => Save();
        }

        private void Select(SecurityAreaViewModel area)
        {
            if (area == null) return;
            _dataGrid.SelectedItem = area;
            _dataGrid.ScrollIntoView(area);
        }

        private void Save()
        {
            _dataGrid.CommitEdit(DataGridEditingUnit.Row, true);
            _viewModel.Save();
        }
    }
}
