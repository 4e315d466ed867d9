using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.Recipe.ViewModel;
using LantaDex.RTDB.Config.Resources;
using Microsoft.Win32;

namespace LantaDex.RTDB.Config.Recipe.View
{
    /// <summary>
    /// A recipe: one row per element (name, type, variable, limits, description) and one column per recipe
    /// item holding the element's value in it. Columns 0 to 5 are the element's; recipe item k is column k+6.
    /// </summary>
    public class RecipeView : UserControl, IDisposable
    {
        /// <summary>
        /// The name of the blank element row a new element is typed into; it is never saved.
        /// </summary>
        public const string TempRecipeElementName = "__TempRecipeElement__";

        private const int FixedColumns = 6;
        private static readonly List<RecipeView> OpenViews = new List<RecipeView>();

        private readonly RecipeViewModel _recipeViewModel;
        private readonly RecipleCommandViewModel _commandViewModel;

        /// <summary>
        /// Shows the recipe.
        /// </summary>
        public RecipeView(RecipeViewModel recipeViewModel)
        {
            _recipeViewModel = recipeViewModel;
            DataContext = recipeViewModel;
            RecipeDataGrid = GridViewHelper.Grid();
            RecipeDataGrid.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;

            var toolBar = new ToolBar();
            GridViewHelper.Button(toolBar, Resource.AddElement, () => Select(_recipeViewModel.AddRecipeElement()));
            GridViewHelper.Button(toolBar, Resource.InsertElement, () => Select(_recipeViewModel.InsertRecipeElement(SelectedElements())));
            GridViewHelper.Button(toolBar, Resource.DeleteElement, () => Select(_recipeViewModel.DeleteRecipeElement(SelectedElements())));
            GridViewHelper.Button(toolBar, Resource.AddRecipe, () => { _recipeViewModel.AddRecipeItem(); UpdateViewData(); });
            GridViewHelper.Button(toolBar, Resource.InsertRecipe, () => { _recipeViewModel.InsertRecipeItem(GetSelectRecipeItems()); UpdateViewData(); });
            GridViewHelper.Button(toolBar, Resource.DeleteRecipe, () => { _recipeViewModel.DeleteRecipeItem(GetSelectRecipeItems()); UpdateViewData(); });
            GridViewHelper.Button(toolBar, "...", () => _recipeViewModel.OpenVariableBrowser(RecipeDataGrid.CurrentCell.Item as RecipeElementViewModel, this));
            GridViewHelper.Button(toolBar, Resource.Import, Import);
            GridViewHelper.Button(toolBar, Resource.Export, Export);
            GridViewHelper.Button(toolBar, Resource.Save, () => _recipeViewModel.Save());
            Content = GridViewHelper.Layout(toolBar, RecipeDataGrid);

            _commandViewModel = new RecipleCommandViewModel(recipeViewModel, this);
            var menu = new ContextMenu { DataContext = _commandViewModel };
            var commands = new[]
            {
                new[] { "LeftCommand", Resource.MoveLeft }, new[] { "RightCommand", Resource.MoveRight },
                new[] { "TopCommand", Resource.MoveToTop }, new[] { "BottomCommand", Resource.MoveToBottom },
                new[] { "ElementCopyCommand", Resource.CopyElement }, new[] { "ElementCutCommand", Resource.CutElement },
                new[] { "ElementPasteCommand", Resource.PasteElement }
            };
            foreach (var command in commands)
            {
                var item = new MenuItem { Header = command[1] };
                item.SetBinding(MenuItem.CommandProperty, new Binding(command[0]));
                menu.Items.Add(item);
            }
            RecipeDataGrid.ContextMenu = menu;

            UpdateViewData();
            Loaded += (sender, e) => { if (!OpenViews.Contains(this)) OpenViews.Add(this); };
            Unloaded += (sender, e) =>
            {
                OpenViews.Remove(this);
                RecipeDataGrid.CommitEdit(DataGridEditingUnit.Row, true);
                if (_recipeViewModel.IsChanged) _recipeViewModel.Save();
            };
        }

        /// <summary>
        /// The table.
        /// </summary>
        public DataGrid RecipeDataGrid { get; }

        /// <summary>
        /// Shows the recipe of that view model again in every open view of it.
        /// </summary>
        public static void UpdateViewData(RecipeViewModel recipeViewModel)
        {
            foreach (var view in OpenViews.Where(v => v._recipeViewModel == recipeViewModel).ToList())
            {
                view.UpdateViewData();
            }
        }

        /// <summary>
        /// Builds the columns again (one per recipe item) and shows the elements.
        /// </summary>
        public void UpdateViewData()
        {
            RecipeDataGrid.ItemsSource = null;
            RecipeDataGrid.Columns.Clear();
            RecipeDataGrid.Columns.Add(GridViewHelper.Text(Resource.Name, "Name"));
            RecipeDataGrid.Columns.Add(GridViewHelper.Text(Resource.Type, "DisplayVariableType", true));
            RecipeDataGrid.Columns.Add(GridViewHelper.Text(Resource.VariablePath, "VariablePath"));
            RecipeDataGrid.Columns.Add(GridViewHelper.Text(Resource.MinValue, "MinValue"));
            RecipeDataGrid.Columns.Add(GridViewHelper.Text(Resource.MaxValue, "MaxValue"));
            RecipeDataGrid.Columns.Add(GridViewHelper.Text(Resource.Description, "Description"));
            foreach (var item in _recipeViewModel.RecipeItems)
            {
                RecipeDataGrid.Columns.Add(CreateItemColumn(item));
            }
            RecipeDataGrid.ItemsSource = _recipeViewModel.RecipeElements;
        }

        private DataGridColumn CreateItemColumn(RecipeItemViewModel item)
        {
            var parameter = new object[] { item, RecipeDataGrid };
            var display = new FrameworkElementFactory(typeof(TextBlock));
            display.SetBinding(TextBlock.TextProperty, new Binding("Name") { Mode = BindingMode.OneWay, Converter = new RecipeValuesConverter(), ConverterParameter = parameter });
            var edit = new FrameworkElementFactory(typeof(TextBox));
            edit.SetBinding(TextBox.TextProperty, new Binding("Name") { Mode = BindingMode.TwoWay, Converter = new RecipeValuesConverter(), ConverterParameter = parameter, UpdateSourceTrigger = UpdateSourceTrigger.LostFocus });
            return new DataGridTemplateColumn
            {
                Header = item.Name,
                CellTemplate = new DataTemplate { VisualTree = display },
                CellEditingTemplate = new DataTemplate { VisualTree = edit }
            };
        }

        private System.Collections.IList SelectedElements()
        {
            return RecipeDataGrid.SelectedCells.Select(c => c.Item).OfType<RecipeElementViewModel>().Distinct().ToList();
        }

        private void Select(RecipeElementViewModel element)
        {
            if (element == null) return;
            RecipeDataGrid.ScrollIntoView(element);
        }

        /// <summary>
        /// The columns of the selected cells.
        /// </summary>
        public List<DataGridColumn> GetSelectColumnsItem()
        {
            return RecipeDataGrid.SelectedCells.Select(c => c.Column).Where(c => c != null).Distinct().ToList();
        }

        /// <summary>
        /// The recipe items of the selected cells' columns.
        /// </summary>
        public List<RecipeItemViewModel> GetSelectRecipeItems()
        {
            return GetSelectColumnsItem().Where(c => c.DisplayIndex >= FixedColumns && c.DisplayIndex - FixedColumns < _recipeViewModel.RecipeItems.Count)
                .Select(c => _recipeViewModel.RecipeItems[c.DisplayIndex - FixedColumns]).ToList();
        }

        /// <summary>
        /// Selects the cells of the recipe item at that index.
        /// </summary>
        public void SelectionColum(int index)
        {
            int column = index + FixedColumns;
            if (column >= RecipeDataGrid.Columns.Count) return;
            RecipeDataGrid.SelectedCells.Clear();
            foreach (var element in _recipeViewModel.RecipeElements)
            {
                RecipeDataGrid.SelectedCells.Add(new DataGridCellInfo(element, RecipeDataGrid.Columns[column]));
            }
        }

        /// <summary>
        /// Selects the element of that name (the last part of a path).
        /// </summary>
        public void SelectDataGridToline(string name)
        {
            if (string.IsNullOrEmpty(name)) return;
            var last = name.Split('.').Last();
            var element = _recipeViewModel.RecipeElements.FirstOrDefault(e => string.Equals(e.Name, last, StringComparison.InvariantCultureIgnoreCase));
            if (element == null) return;
            RecipeDataGrid.SelectedCells.Clear();
            RecipeDataGrid.SelectedCells.Add(new DataGridCellInfo(element, RecipeDataGrid.Columns[0]));
            RecipeDataGrid.ScrollIntoView(element);
        }

        private void Import()
        {
            var dialog = new OpenFileDialog { Filter = Resource.ExcelInfo };
            if (dialog.ShowDialog() == true)
            {
                _recipeViewModel.ImportFromExcel(dialog.FileName, Dispatcher);
                UpdateViewData();
            }
        }

        private void Export()
        {
            var dialog = new SaveFileDialog { Filter = Resource.ExcelInfo };
            if (dialog.ShowDialog() == true)
            {
                _recipeViewModel.ExportToExcel(dialog.FileName);
            }
        }

        public void Dispose()
        {
            _commandViewModel.Dispose();
            OpenViews.Remove(this);
        }
    }
}
