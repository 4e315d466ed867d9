/*
 * Runs the row and column editing commands of a recipe grid: it moves recipe element rows up or
 * down, moves a recipe item column left or right, and copies, cuts and pastes elements. Each
 * command's can-execute check and action read the current DataGrid selection, then change the
 * RecipeViewModel's RecipeElements or RecipeItems, and then refresh the grid or reorder its
 * columns to match. Selection changes and right clicks raise change notices for the two Visibility
 * properties that show or hide the move menus. Copied or cut elements go into a static CopyRecipe,
 * so a paste can use one taken in another instance; Dispose detaches the grid handlers the
 * constructor added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SCADA.RTDB.Model.Recipe;
using System.Windows.Input;
using Delta.Windows.ControlCommon;
using DIAView.Common.Mvvm;
using System.Windows.Controls;
using LantaDex.RTDB.Config.Recipe.View;
using System.Windows;

namespace LantaDex.RTDB.Config.Recipe.ViewModel
{
    public class RecipleCommandViewModel : NotificationObject, IDisposable
    {


        /// <summary>
        /// Taken from the view in the constructor; every selection check and every row or column
        /// move works on this grid.
        /// </summary>
        private DataGrid dataGrid;
        private RecipeViewModel recipe;
        private RecipeView recipeView;
        /// <summary>
        /// Shared by all instances, so an element copied or cut in one recipe view can be pasted
        /// into another; it holds the element object itself, so later edits to that object show up
        /// in a paste.
        /// </summary>
        public static CopyRecipe CopyRecipe;

        public RelayCommand LeftCommand
        {
            get;
            set;
        }

        public RelayCommand RightCommand
        {
            get;
            set;
        }

        public RelayCommand TopCommand
        {
            get;
            set;
        }

        public RelayCommand BottomCommand
        {
            get;
            set;
        }

        public RelayCommand ElementCopyCommand
        {
            get;
            set;
        }

        public RelayCommand ElementCutCommand
        {
            get;
            set;
        }

        public RelayCommand ElementPasteCommand
        {
            get;
            set;
        }





        /// <summary>
        /// The grid handlers attached here stay on the grid until Dispose removes them.
        /// </summary>
        public RecipleCommandViewModel(RecipeViewModel recipeViewModel, RecipeView recipeViewControl)
        {
            recipeView = recipeViewControl;
            LeftCommand = new RelayCommand(LeftCommandExecuted, LeftCommandCanExecuted);
            RightCommand = new RelayCommand(RightCommandExecuted, RightCommandCanExecuted);
            TopCommand = new RelayCommand(TopCommandExecuted, TopCommandCanExecuted);
            BottomCommand = new RelayCommand(BottomCommandExecuted, BottomCommandCanExecuted);
            ElementCopyCommand = new RelayCommand(ElementCopyCommandExecuted, ElementCopyCommandCanExecuted);
            ElementCutCommand = new RelayCommand(ElementCutCommandExecuted, ElementCutCommandCanExecuted);
            ElementPasteCommand = new RelayCommand(ElementPasteCommandExecuted, ElementPasteCommandCanExecuted);

            dataGrid = recipeView.RecipeDataGrid;
            dataGrid.SelectionChanged += DataGrid_SelectionChanged;
            dataGrid.MouseRightButtonDown += DataGrid_MouseRightButtonDown;
            recipe = recipeViewModel;
        }

        /// <summary>
        /// A right click raises both menu visibility properties again, so a context menu opened now
        /// matches the current selection.
        /// </summary>
        private void DataGrid_MouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.RaisePropertyChanged("EnableTopBottomMenu");
            this.RaisePropertyChanged("EnableLeftRightMenu");
        }

        private void ElementPasteCommandExecuted(object obj)
        {
            Paste();
        }

        private bool ElementPasteCommandCanExecuted(object arg)
        {
           return CanPaste();
        }

        private void ElementCutCommandExecuted(object obj)
        {
            Cut();
        }

        private bool ElementCutCommandCanExecuted(object arg)
        {
            return CanCut();
        }

        private void ElementCopyCommandExecuted(object obj)
        {
            Copy();
        }

        private bool ElementCopyCommandCanExecuted(object arg)
        {
            return CanCopy();
        }

        private bool TopCommandCanExecuted(object arg)
        {
            return CanMoveTop();
        }

        private void TopCommandExecuted(object obj)
        {
            MoveTop();
        }

        private bool BottomCommandCanExecuted(object arg)
        {
            return CanMoveBottom();
        }

        private void BottomCommandExecuted(object obj)
        {
            MoveBottom();
        }

        /// <summary>
        /// Keeps the two menu visibility bindings in step with the grid selection.
        /// </summary>
        private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.RaisePropertyChanged("EnableTopBottomMenu");
            this.RaisePropertyChanged("EnableLeftRightMenu");
        }

        public void LeftCommandExecuted(object obj)
        {
            DoLeft();
        }

        /// <summary>
        /// Allowed only for one selected column whose DisplayIndex is above 6. DoLeft places
        /// RecipeItems index i at column i + 6, so this excludes the first item, which cannot move
        /// further left.
        /// </summary>
        public bool LeftCommandCanExecuted(object obj)
        {
            return recipeView.GetSelectColumnsItem().Count == 1 && recipeView.GetSelectColumnsItem()[0].DisplayIndex>6;
        }

        public void RightCommandExecuted(object obj)
        {
            DoRight();
        }

        /// <summary>
        /// Allowed only for one selected column that is not the grid's last; DisplayIndex 9 in a
        /// 10-column grid gives 10 &lt; 10, which is false.
        /// </summary>
        public bool RightCommandCanExecuted(object obj)
        {
            return recipeView.GetSelectColumnsItem().Count == 1 && recipeView.GetSelectColumnsItem()[0].DisplayIndex+1 < dataGrid.Columns.Count;
        }


        /// <summary>
        /// Removes the two handlers the constructor added, so the grid no longer calls into this
        /// instance.
        /// </summary>
        public void Dispose()
        {
            dataGrid.SelectionChanged -= DataGrid_SelectionChanged;
            dataGrid.MouseRightButtonDown -= DataGrid_MouseRightButtonDown;
        }

        /// <summary>
        /// 是否能移动
        /// </summary>
        public Visibility EnableTopBottomMenu
        {
            get
            {
                // Visible only for exactly one selected row that is a recipe element; any other
                // selection collapses the up/down menu.
                if (dataGrid.SelectedItem != null
                        && dataGrid.SelectedItem is RecipeElementViewModel
                        && dataGrid.SelectedItems.Count == 1)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 是否选中一列配方
        /// </summary>
        public Visibility EnableLeftRightMenu
        {
            get
            {
                // Needs at least one selected cell and exactly one selected column at DisplayIndex
                // 6 or more; the first item's column, at 6, shows the menu, while
                // LeftCommandCanExecuted still refuses a left move there.
                return dataGrid.SelectedCells.Count>0 && recipeView.GetSelectColumnsItem().Count==1 && recipeView.GetSelectColumnsItem()[0].DisplayIndex >=6 ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 上移
        /// </summary>
        public void MoveTop()
        {
            // Keys are current list indexes, so the pass below handles the selected rows from top
            // to bottom; duplicates and items not in RecipeElements are dropped.
            var rowDic = new SortedDictionary<int, RecipeElementViewModel>();
            RecipeElementViewModel viewModel = null;
            // Holds the final position of the last processed selected row; a row moves up only
            // when the slot above it lies past that position.
            int maxIndex = -1;
            foreach (var item in dataGrid.SelectedItems)
            {
                viewModel = item as RecipeElementViewModel;
                if (viewModel != null)
                {
                    int index = recipe.RecipeElements.IndexOf(viewModel);
                    if (index != -1 && !rowDic.ContainsKey(index))
                    {
                        rowDic.Add(recipe.RecipeElements.IndexOf(viewModel), viewModel);
                    }
                }
            }

            // Moving a row from index to index-1 only swaps it with its upper neighbour, so the
            // keys of the rows below stay valid. Example with rows 0, 1 and 3 selected: 0 stays
            // (-1 is not above -1), 1 stays (0 is not above 0), and 3 moves to 2, so rows already
            // packed at the top stay put.
            foreach (var index in rowDic.Keys)
            {
                if (index - 1 > maxIndex)
                {
                    // The recipe is marked changed only when a row actually moves.
                    recipe.IsChanged = true;
                    recipe.IsEditing = true;
                    recipe.RecipeElements.Remove(rowDic[index]);
                    recipe.RecipeElements.Insert(index - 1, rowDic[index]);
                    maxIndex = index - 1;
                }
                else
                {
                    maxIndex = index;
                }
            }

            recipe.RecipeElements.Flush();
            dataGrid.Items.Refresh();
            // For one selected row, maxIndex is that row's new list index, and SelectedItem then
            // names the same element.
            dataGrid.SelectedIndex = maxIndex;
            dataGrid.SelectedItem = rowDic.Values.FirstOrDefault();
        }

        /// <summary>
        /// 是否能上移
        /// </summary>
        /// <returns></returns>
        public bool CanMoveTop()
        {
            // Only a single selected row can move, and it may move when its index is above 0. A
            // selection that is not an element of RecipeElements leaves the dictionary empty, so
            // the default key 0 makes the result false.
            if (dataGrid.SelectedItems == null || dataGrid.SelectedItems.Count != 1) { return false; }
            var rowDic = new SortedDictionary<int, RecipeElementViewModel>();
            RecipeElementViewModel viewModel = null;
            foreach (var item in dataGrid.SelectedItems)
            {
                viewModel = item as RecipeElementViewModel;
                if (viewModel != null)
                {
                    int index = recipe.RecipeElements.IndexOf(viewModel);
                    if (index != -1 && !rowDic.ContainsKey(index))
                    {
                        rowDic.Add(recipe.RecipeElements.IndexOf(viewModel), viewModel);
                    }
                }
            }
            return rowDic.Keys.FirstOrDefault() > 0;
        }

        /// <summary>
        /// 下移
        /// </summary>
        public void MoveBottom()
        {
            // Mirror of MoveTop: rows are processed from the highest index down, and minIndex,
            // which starts at the list count, holds the final position of the last processed row.
            var rowDic = new SortedDictionary<int, RecipeElementViewModel>();
            RecipeElementViewModel viewModel = null;
            int minIndex = recipe.RecipeElements.Count();
            foreach (var item in dataGrid.SelectedItems)
            {
                viewModel = item as RecipeElementViewModel;
                if (viewModel != null)
                {
                    int index = recipe.RecipeElements.IndexOf(viewModel);
                    if (index != -1 && !rowDic.ContainsKey(index))
                    {
                        rowDic.Add(recipe.RecipeElements.IndexOf(viewModel), viewModel);
                    }
                }
            }

            // With 5 rows and rows 4, 3 and 1 selected: 4 stays (5 is not below 5), 3 stays (4 is
            // not below 4), and 1 moves to 2.
            foreach (var index in rowDic.Keys.OrderByDescending(p => p))
            {
                if (index + 1 < minIndex)
                {
                    recipe.IsChanged = true;
                    recipe.IsEditing = true;
                    recipe.RecipeElements.Remove(rowDic[index]);
                    recipe.RecipeElements.Insert(index + 1, rowDic[index]);
                    minIndex = index + 1;
                }
                else
                {
                    minIndex = index;
                }
            }
            recipe.RecipeElements.Flush();
            dataGrid.Items.Refresh();
            // For one selected row, minIndex is that row's new list index.
            dataGrid.SelectedIndex = minIndex;
            dataGrid.SelectedItem = rowDic.Values.FirstOrDefault();
        }

        /// <summary>
        /// 是否能下移
        /// </summary>
        /// <returns></returns>
        public bool CanMoveBottom()
        {
            // Allowed for one selected row whose index is below the last. If the selection is not
            // found in RecipeElements, the dictionary is empty and the default key 0 is compared,
            // so the check passes whenever the list holds two or more elements.
            if (dataGrid.SelectedItems == null || dataGrid.SelectedItems.Count != 1) { return false; }
            var rowDic = new SortedDictionary<int, RecipeElementViewModel>();
            RecipeElementViewModel viewModel = null;
            foreach (var item in dataGrid.SelectedItems)
            {
                viewModel = item as RecipeElementViewModel;
                if (viewModel != null)
                {
                    int index = recipe.RecipeElements.IndexOf(viewModel);
                    if (index != -1 && !rowDic.ContainsKey(index))
                    {
                        rowDic.Add(recipe.RecipeElements.IndexOf(viewModel), viewModel);
                    }
                }
            }
            return rowDic.Keys.LastOrDefault() < recipe.RecipeElements.Count() - 1;
        }

        /// <summary>
        /// 复制元素
        /// </summary>
        public void Copy()
        {
            // Stores the selected element with IsCut false; the recipe itself does not change
            // until a paste.
            if (dataGrid.SelectedItem!=null
                    && dataGrid.SelectedItem is RecipeElementViewModel)
                RecipleCommandViewModel.CopyRecipe = new CopyRecipe(dataGrid.SelectedItem, false);
        }

        /// <summary>
        /// 是否可以复制元素
        /// </summary>
        /// <returns></returns>
        public bool CanCopy()
        {
            // Requires exactly one selected row that is a recipe element, the same test as
            // EnableTopBottomMenu.
            if (dataGrid.SelectedItem != null
                    && dataGrid.SelectedItem is RecipeElementViewModel
                    && dataGrid.SelectedItems.Count==1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 粘贴元素
        /// </summary>
        public void Paste()
        {
            // Only a stored element can be pasted. A new element is built from it by
            // CreatNewRecipeElement and inserted just below the selected row, or at the end when
            // no element row is selected.
            if (CopyRecipe != null && CopyRecipe.RecipeObject is RecipeElementViewModel)
            {
                var recieTemp = CopyRecipe.RecipeObject as RecipeElementViewModel;
                string variableName = recieTemp.Name;
                // The default target is the end of the list; a selected element at index 2 changes
                // the target to 3, right below that row.
                int rowIndex=recipe.RecipeElements.Count();
                var elementTemp = dataGrid.SelectedItem as RecipeElementViewModel;
                if (elementTemp != null)
                {
                    rowIndex = recipe.RecipeElements.IndexOf(elementTemp) + 1;
                }
                var recipeElement = recipe.CreatNewRecipeElement(recieTemp, true);
                // The source name is reused only when no child view model already holds it, as
                // after a cut; otherwise the name set by CreatNewRecipeElement stays.
                if (!recipe.ChildItemViewModels.ContainsKey(variableName))
                {
                    recipeElement.Name = variableName;
                }
                string newVariableName = recipeElement.Name;
                var newElement = new RecipeElementViewModel(recipeElement, recipe);
                // Registers the new element under its name unless that key is already taken.
                if (!recipe.ChildItemViewModels.ContainsKey(newElement.Name)) { recipe.ChildItemViewModels.Add(newElement.Name, newElement); }

                // Each recipe item gets a value for the new element, taken from the item with the
                // same name in the source element's parent. The value is looked up under the source
                // element's name and is null if absent. Items with no match there get no entry.
                foreach (var formula in recipe.RecipeItems)
                {
                    if (recieTemp.Parent.ChildItemViewModels.ContainsKey(formula.Name) && recieTemp.Parent.ChildItemViewModels[formula.Name] is RecipeItemViewModel)
                    {
                        RecipeItemViewModel virdualFormula = recieTemp.Parent.ChildItemViewModels[formula.Name] as RecipeItemViewModel;
                        object value = virdualFormula.RecipeValues.ContainsKey(variableName) ? virdualFormula.RecipeValues[variableName] : null;
                        formula.RecipeValues.Add(recipeElement.Name, value);
                    }
                }

                // A target equal to the count appends; any other index inserts there.
                if (rowIndex == recipe.RecipeElements.Count)
                {
                    recipe.RecipeElements.Add(newElement);
                }
                else
                {
                    recipe.RecipeElements.Insert(rowIndex, newElement);
                }

                // The variable type comes from whichever view model is registered under the new
                // name, which is the new element itself when it was added above.
                if (!string.IsNullOrEmpty(newVariableName) && recipe.ChildItemViewModels[newVariableName] is RecipeElementViewModel)
                {
                    newElement.SetVariableType((recipe.ChildItemViewModels[newVariableName] as RecipeElementViewModel).VariableType);
                }
               
                // Flush is called, and the recipe is marked changed and editing, only after the
                // new element is in the list.
                recipe.RecipeElements.Flush();
                recipe.IsChanged = true;
                recipe.IsEditing = true;
            }
        }

        /// <summary>
        /// 是否能粘贴元素
        /// </summary>
        /// <returns></returns>
        public bool CanPaste()
        {
            // Depends only on the shared CopyRecipe, not on the current selection, so paste is
            // offered in any view once an element has been copied or cut.
            return CopyRecipe != null
                    && CopyRecipe.RecipeObject is RecipeElementViewModel;
        }

        /// <summary>
        /// 剪切元素
        /// </summary>
        public void Cut()
        {
            if (dataGrid.SelectedItem != null
                    && dataGrid.SelectedItem is RecipeElementViewModel)
            {
                // Stores the element with IsCut true, then removes it from RecipeElements and
                // drops its name from ChildItemViewModels. Because the name is freed, a later
                // paste gives the copy its original name back. The recipe items' values are left
                // in place.
                RecipleCommandViewModel.CopyRecipe = new CopyRecipe(dataGrid.SelectedItem, true);

                var element = dataGrid.SelectedItem as RecipeElementViewModel;
                if (element != null)
                {
                    recipe.RecipeElements.Remove(element);
                    recipe.ChildItemViewModels.Remove(element.Name);
                }

                recipe.RecipeElements.Flush();
                recipe.IsChanged = true;
                recipe.IsEditing = true;
            }
        }

        /// <summary>
        /// 是否可以剪切元素
        /// </summary>
        /// <returns></returns>
        public bool CanCut()
        {
            // Same single-element test as CanCopy.
            if (dataGrid.SelectedItem != null
                   && dataGrid.SelectedItem is RecipeElementViewModel
                   && dataGrid.SelectedItems.Count==1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 向左移动配方元素
        /// </summary>
        public void DoLeft()
        {
            // The view must report exactly one selected column and one selected recipe item. The
            // item moves one place earlier in RecipeItems, and its column moves to match at item
            // index + 6. Example: an item at index 3 goes to 2, and its column is reinserted at 8
            // and reselected.
            var columns = recipeView.GetSelectColumnsItem().ToList();
            var selectRecipeItems = recipeView.GetSelectRecipeItems();
            if (columns.Count == 1 && selectRecipeItems.Count == 1)
            {
                var index = recipe.RecipeItems.IndexOf(selectRecipeItems[0]);
                if (index > 0)
                {
                    index--;
                    recipe.RecipeItems.Remove(selectRecipeItems[0]);
                    recipe.RecipeItems.Insert(index, selectRecipeItems[0]);
                    dataGrid.Columns.Remove(columns[0]);
                    index = index + 6;
                    dataGrid.Columns.Insert(index, columns[0]);
                    recipeView.SelectionColum(index);
                }

            }
        }

        /// <summary>
        /// 向右移动配方元素
        /// </summary>
        public void DoRight()
        {
            // Mirror of DoLeft, allowed while the item is not last in RecipeItems; an item at
            // index 3 goes to 4, and its column goes to 10.
            var columns = recipeView.GetSelectColumnsItem().ToList();
            var selectRecipeItems = recipeView.GetSelectRecipeItems();
            if (columns.Count == 1 && selectRecipeItems.Count == 1)
            {
                var index = recipe.RecipeItems.IndexOf(selectRecipeItems[0]);
                if (recipe.RecipeItems.Count - 1 > index)
                {
                    index++;
                    recipe.RecipeItems.Remove(selectRecipeItems[0]);
                    recipe.RecipeItems.Insert(index, selectRecipeItems[0]);
                    index = index + 6;
                    dataGrid.Columns.Remove(columns[0]);
                    dataGrid.Columns.Insert(index, columns[0]);
                    recipeView.SelectionColum(index);
                }
            }

        }
    }

    /// <summary>
    /// 复制实例类
    /// </summary>
    public class CopyRecipe
    {
        /// <summary>
        /// True when stored by Cut, false when stored by Copy.
        /// </summary>
        public bool IsCut { get; set; }

        /// <summary>
        /// The element that was copied or cut; Paste acts only when this is a
        /// RecipeElementViewModel.
        /// </summary>
        public object RecipeObject { get; set; }

        public CopyRecipe(object recipeObject, bool isCut) {
            RecipeObject = recipeObject;
            IsCut = isCut;
        }

    }
}
