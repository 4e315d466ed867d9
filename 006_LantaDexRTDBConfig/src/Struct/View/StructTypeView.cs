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
    /// The elements of a structure type: a table edited in place, with adding, inserting, deleting, Excel
    /// export and saving. Leaving the view saves the type.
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
            ElementDatagrid.Columns.Add(GridViewHelper.Text("Min", "MinValue"));
            ElementDatagrid.Columns.Add(GridViewHelper.Text("Max", "MaxValue"));
            ElementDatagrid.Columns.Add(GridViewHelper.Text("Unit", "EngineeringUnit"));
            ElementDatagrid.Columns.Add(GridViewHelper.Text(Resource.Description, "Description"));

            var toolBar = new ToolBar();
            GridViewHelper.Button(toolBar, "Add", () => Select(_viewModel.AddElement(_viewModel.Children.Count - 1)));
            GridViewHelper.Button(toolBar, "Insert", () => Select(_viewModel.InsertElement(ElementDatagrid.SelectedItems)));
            GridViewHelper.Button(toolBar, "Delete", () => Select(_viewModel.DeleteElement(ElementDatagrid.SelectedItems.OfType<ElementViewModel>().ToList())));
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
