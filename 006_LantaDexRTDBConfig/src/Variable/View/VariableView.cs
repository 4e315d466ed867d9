using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.Resources;
using LantaDex.RTDB.Config.Variable.ViewModel;
using LantaDex.RTDB.Config.Variable.ViewModel.SeniorViewModel;
using SCADA.RTDB.Model.Variable;

namespace LantaDex.RTDB.Config.Variable.View
{
    /// <summary>
    /// The variables of a group: a table edited in place, with adding, inserting, batch adding, senior
    /// adding and modifying (a variable with its links), deleting,
    /// Excel import and export and saving (tool bar and context menu). Leaving the view saves the group.
    /// </summary>
    public class VariableView : UserControl
    {
        private VariableGroupViewModel _variableGroupViewModel;

        /// <summary>
        /// Creates the view; the group is set through VariableGroupViewModel.
        /// </summary>
        public VariableView()
        {
            VariableDatagrid = GridViewHelper.Grid();
            VariableDatagrid.Columns.Add(GridViewHelper.Text(Resource.Name, "Name"));
            VariableDatagrid.Columns.Add(GridViewHelper.Combo(Resource.Type, "VariableType", VariableType.VariableTypes.Keys.ToList()));
            VariableDatagrid.Columns.Add(GridViewHelper.Text(Resource.InitValue, "InitValue"));
            VariableDatagrid.Columns.Add(GridViewHelper.Text(Resource.Unit, "EngineeringUnit"));
            VariableDatagrid.Columns.Add(GridViewHelper.Text(Resource.ExtendedDomain, "ExtendedDomain"));
            VariableDatagrid.Columns.Add(GridViewHelper.Text(Resource.Description, "Description"));

            var toolBar = new ToolBar();
            var menu = new ContextMenu();
            AddCommand(toolBar, menu, Resource.Add, () => Select(VariableGroupViewModel.AddVariable()));
            AddCommand(toolBar, menu, Resource.Insert, () => Select(VariableGroupViewModel.InsertVariable(VariableDatagrid.SelectedItems)));
            AddCommand(toolBar, menu, Resource.BatchAdd, BatchAdd);
            AddCommand(toolBar, menu, Resource.SeniorAdd, () => ShowSeniorAdd(new SeniorAddViewModel(VariableGroupViewModel)));
            AddCommand(toolBar, menu, Resource.SeniorModify, SeniorModify);
            AddCommand(toolBar, menu, Resource.Delete, () => Select(VariableGroupViewModel.DeleteVariable(new System.Collections.ArrayList(VariableDatagrid.SelectedItems))));
            AddCommand(toolBar, menu, Resource.Import, () => VariableGroupViewModel.ImportGroupsFromExcel());
            AddCommand(toolBar, menu, Resource.Export, () => VariableGroupViewModel.ExportGroupsToExcel());
            AddCommand(toolBar, menu, Resource.Save, () => VariableGroupViewModel.Save(true));

            Grid = new Grid { ContextMenu = menu };
            Grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.RowDefinitions.Add(new RowDefinition());
            Grid.SetRow(VariableDatagrid, 1);
            Grid.Children.Add(toolBar);
            Grid.Children.Add(VariableDatagrid);
            Content = Grid;
        }

        /// <summary>
        /// Shows the variables of the group.
        /// </summary>
        public VariableView(VariableGroupViewModel variableGroupViewModel) : this()
        {
            VariableGroupViewModel = variableGroupViewModel;
            DataContextChanged += VariableView_DataContextChanged;
            VariableGroupViewModel.Children.UpdateError += Children_UpdateError;
            Unloaded += (sender, e) => Close(true);
        }

        /// <summary>
        /// The grid holding the tool bar and the table (its context menu holds the same commands).
        /// </summary>
        public Grid Grid { get; }

        /// <summary>
        /// The table.
        /// </summary>
        public DataGrid VariableDatagrid { get; }

        /// <summary>
        /// The variables shown.
        /// </summary>
        public VariableGroupViewModel VariableGroupViewModel
        {
            get { return _variableGroupViewModel; }
            set
            {
                _variableGroupViewModel = value;
                DataContext = value;
                VariableDatagrid.ItemsSource = value == null ? null : value.Children;
            }
        }

        private static void AddCommand(ToolBar toolBar, ContextMenu menu, string text, Action action)
        {
            var button = new Button { Content = new StackPanel { Children = { new TextBlock { Text = text } } }, Margin = new Thickness(2, 0, 2, 0) };
            button.Click += (sender, e) => action();
            toolBar.Items.Add(button);
            var item = new MenuItem { Header = text };
            item.Click += (sender, e) => action();
            menu.Items.Add(item);
        }

        private void Select(VariableViewModel row)
        {
            if (row == null) return;
            VariableDatagrid.SelectedItem = row;
            VariableDatagrid.ScrollIntoView(row);
        }

        private void BatchAdd()
        {
            var viewModel = new BatchAddViewModel(VariableDatagrid.SelectedItem as VariableViewModel, VariableGroupViewModel);
            var window = new BatchAdd(viewModel) { Owner = Application.Current.MainWindow };
            if (window.ShowDialog() == true)
            {
                VariableGroupViewModel.BatchAddVariables(viewModel.Name, viewModel.StartIndex, viewModel.Count, viewModel.VariableType, viewModel.Description);
            }
        }

        private void SeniorModify()
        {
            var row = VariableDatagrid.SelectedItem as VariableViewModel;
            if (row != null && !row.IsStruct)
            {
                ShowSeniorAdd(new SeniorAddViewModel(row));
            }
        }

        /// <summary>
        /// The senior add dialog; the table lets go of the rows while a batch fills them.
        /// </summary>
        private void ShowSeniorAdd(SeniorAddViewModel viewModel)
        {
            viewModel.OnCloseItemsSourceHandler += isClose => VariableDatagrid.ItemsSource = isClose ? null : VariableGroupViewModel.Children;
            new SeniorAddView(viewModel) { Owner = Application.Current.MainWindow }.ShowDialog();
            Refresh();
        }

        /// <summary>
        /// Reloads the rows from the group.
        /// </summary>
        public void Refresh()
        {
            VariableDatagrid.ItemsSource = null;
            VariableDatagrid.ItemsSource = VariableGroupViewModel == null ? null : VariableGroupViewModel.Children;
        }

        /// <summary>
        /// Shows the new group when the data context changes to another one.
        /// </summary>
        public void VariableView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var viewModel = e.NewValue as VariableGroupViewModel;
            if (viewModel != null && viewModel != _variableGroupViewModel)
            {
                VariableGroupViewModel = viewModel;
            }
        }

        /// <summary>
        /// Shows the rows the collection refused.
        /// </summary>
        public void Children_UpdateError(object sender, NotifyCollectionChangedEventArgs e)
        {
            Refresh();
        }

        /// <summary>
        /// Commits the edit and saves the group (when isSave), then lets go of its events.
        /// </summary>
        public void Close(bool isSave)
        {
            VariableDatagrid.CommitEdit(DataGridEditingUnit.Row, true);
            if (VariableGroupViewModel == null) return;
            if (isSave)
            {
                VariableGroupViewModel.Save(true);
            }
            VariableGroupViewModel.Children.UpdateError -= Children_UpdateError;
            DataContextChanged -= VariableView_DataContextChanged;
        }
    }
}
