using System.Collections;
using System.Windows.Controls;
using System.Windows.Data;
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.DatabaseAccess.ViewModel;
using LantaDex.RTDB.Config.Resources;

namespace LantaDex.RTDB.Config.DatabaseAccess.View
{
    /// <summary>
    /// The database connections scripts use: a table edited in place (the connection of a row is edited in
    /// its own window), with adding, inserting, deleting and saving. Leaving the view saves them.
    /// </summary>
    public class DatabaseAccessView : UserControl
    {
        private readonly DbAccessGroupViewModel _viewModel;
        private readonly DataGrid _dataGrid = GridViewHelper.Grid();

        public DatabaseAccessView(DbAccessGroupViewModel dbAccessGroupViewModel)
        {
            _viewModel = dbAccessGroupViewModel;
            DataContext = dbAccessGroupViewModel;
            _dataGrid.ItemsSource = dbAccessGroupViewModel.Children;
            _dataGrid.Columns.Add(GridViewHelper.Text(Resource.Name, "Name"));
            _dataGrid.Columns.Add(GridViewHelper.Text(Resource.Database, "DatabaseType", true));
            _dataGrid.Columns.Add(GridViewHelper.Text(Resource.DataSource, "DataSource", true));
            _dataGrid.Columns.Add(GridViewHelper.Check(Resource.Paging, "IsPaging"));
            _dataGrid.Columns.Add(GridViewHelper.Text(Resource.PageSize, "MaxPagingCount"));
            _dataGrid.Columns.Add(GridViewHelper.Text(Resource.Description, "Description"));
            var edit = new FrameworkElementFactoryColumn("...", "EditConnectionCommand");
            _dataGrid.Columns.Add(edit.Column);
            var toolBar = new ToolBar();
            GridViewHelper.Button(toolBar, Resource.Add, () => Select(_viewModel.AddDbAccessViewModel()));
            GridViewHelper.Button(toolBar, Resource.Insert, () => Select(_viewModel.InsertDbAccessViewModel(_dataGrid.SelectedItems)));
            GridViewHelper.Button(toolBar, Resource.Delete, () => Select(_viewModel.DeleteDbAccessViewModel(new ArrayList(_dataGrid.SelectedItems))));
            GridViewHelper.Button(toolBar, Resource.Save, Save);
            Content = GridViewHelper.Layout(toolBar, _dataGrid);
            Unloaded += (sender, e) => Save();
        }

        private void Select(DbAccessViewModel row)
        {
            if (row == null) return;
            _dataGrid.SelectedItem = row;
            _dataGrid.ScrollIntoView(row);
        }

        private void Save()
        {
            _dataGrid.CommitEdit(DataGridEditingUnit.Row, true);
            _viewModel.Save();
        }

        /// <summary>
        /// A column of buttons running the row's command.
        /// </summary>
        private class FrameworkElementFactoryColumn
        {
            public FrameworkElementFactoryColumn(string text, string commandPath)
            {
                var button = new System.Windows.FrameworkElementFactory(typeof(Button));
                button.SetValue(ContentControl.ContentProperty, text);
                button.SetBinding(System.Windows.Controls.Primitives.ButtonBase.CommandProperty, new Binding(commandPath));
                Column = new DataGridTemplateColumn { Header = Resource.Connection, CellTemplate = new System.Windows.DataTemplate { VisualTree = button } };
            }

            public DataGridTemplateColumn Column { get; }
        }
    }
}
