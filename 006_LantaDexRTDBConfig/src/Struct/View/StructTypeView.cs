using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.Resources;
using LantaDex.RTDB.Config.Struct.ViewModel;
using LantaDex.RTDB.Config.Variable.ViewModel;
using Microsoft.Win32;
using SCADA.RTDB.Model.StructVariable;

namespace LantaDex.RTDB.Config.Struct.View
{
    /// <summary>
    /// The elements of a structure type: a table edited in place, with adding, inserting, batch adding,
    /// deleting, Excel import and export and saving. Leaving the view saves the type.
    /// </summary>
    public class StructTypeView : UserControl
    {
        private readonly StructTypeViewModel _viewModel;

        public StructTypeView(StructTypeViewModel structTypeViewModel)
        {
            _viewModel = structTypeViewModel;
            DataContext = structTypeViewModel;
            ElementDatagrid = GridViewHelper.Grid();
            ElementDatagrid.ItemsSource = structTypeViewModel.Children;
            ElementDatagrid.Columns.Add(GridViewHelper.Text(Resource.Name, "Name"));
            ElementDatagrid.Columns.Add(GridViewHelper.Combo(Resource.Type, "VariableType", VariableType.ElementVariableTypes.Keys.ToList()));
            ElementDatagrid.Columns.Add(GridViewHelper.Text(Resource.InitValue, "InitValue"));
            ElementDatagrid.Columns.Add(GridViewHelper.Text(Resource.MinValue, "MinValue"));
            ElementDatagrid.Columns.Add(GridViewHelper.Text(Resource.MaxValue, "MaxValue"));
            ElementDatagrid.Columns.Add(GridViewHelper.Text(Resource.Unit, "EngineeringUnit"));
            ElementDatagrid.Columns.Add(GridViewHelper.Text(Resource.Description, "Description"));

            var toolBar = new ToolBar();
            GridViewHelper.Button(toolBar, Resource.Add, () => Select(_viewModel.AddElement(_viewModel.Children.Count - 1)));
            GridViewHelper.Button(toolBar, Resource.Insert, () => Select(_viewModel.InsertElement(ElementDatagrid.SelectedItems)));
            GridViewHelper.Button(toolBar, Resource.BatchAdd, BatchAdd);
            GridViewHelper.Button(toolBar, Resource.Delete, () => Select(_viewModel.DeleteElement(ElementDatagrid.SelectedItems.OfType<ElementViewModel>().ToList())));
            GridViewHelper.Button(toolBar, Resource.Import, Import);
            GridViewHelper.Button(toolBar, Resource.Export, Export);
            GridViewHelper.Button(toolBar, Resource.Save, Save);
            Content = GridViewHelper.Layout(toolBar, ElementDatagrid);
            Unloaded += (sender, e) => Save();
        }

        /// <summary>
        /// The table.
        /// </summary>
        public DataGrid ElementDatagrid { get; }

        private void Select(ElementViewModel element)
        {
            if (element == null) return;
            ElementDatagrid.SelectedItem = element;
            ElementDatagrid.ScrollIntoView(element);
        }

        private void BatchAdd()
        {
            var selected = ElementDatagrid.SelectedItem as ElementViewModel;
            var viewModel = new BatchAddViewModel(selected, _viewModel);
            var window = new LantaDex.RTDB.Config.Variable.View.BatchAdd(viewModel) { Owner = Application.Current.MainWindow };
            if (window.ShowDialog() == true)
            {
                _viewModel.BatchAddElements(viewModel.Name, viewModel.StartIndex, viewModel.Count, selected, viewModel.IsSelectedItem, viewModel.VariableType, viewModel.Description);
            }
        }

        /// <summary>
        /// Reads elements from an Excel file; an element of a name the type has replaces it. The rows refused
        /// are named in a message.
        /// </summary>
        private void Import()
        {
            var dialog = new OpenFileDialog { Filter = Resource.ExcelInfo, Title = Resource.Import };
            if (dialog.ShowDialog() != true)
            {
                return;
            }
            var errors = new System.Text.StringBuilder();
            var elements = _viewModel.ImportPreElementToElementFromExcel(dialog.FileName, errors);
            if (elements == null)
            {
                MessageBox.Show(Resource.ImportFailure, Resource.Error, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            if (errors.Length > 0)
            {
                MessageBox.Show(Resource.ImportErrorInfo + "\r\n" + errors, Resource.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            _viewModel.ImportElementList(elements);
        }

        private void Export()
        {
            var dialog = new SaveFileDialog { Filter = Resource.ExcelInfo };
            if (dialog.ShowDialog() == true)
            {
                _viewModel.ExportToExcel(dialog.FileName);
            }
        }

        /// <summary>
        /// Commits the edit and saves the type.
        /// </summary>
        public void Save()
        {
            ElementDatagrid.CommitEdit(DataGridEditingUnit.Row, true);
            _viewModel.Save();
        }
    }

    /// <summary>
    /// Edits the elements of a structure type in a window; closing it saves them.
    /// </summary>
    public class ElementEditDialog : Window
    {
        public ElementEditDialog(StructVariableType structVariableType)
        {
            Title = structVariableType.Name;
            Width = 800;
            Height = 450;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            var view = new StructTypeView(StructTypeViewModel.GetInstance(structVariableType, false));
            Content = view;
            Closing += (sender, e) => view.Save();
        }
    }
}
