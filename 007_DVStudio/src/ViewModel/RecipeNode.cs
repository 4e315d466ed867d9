/*
 * Represents a single recipe in the tree, showing its name as an editable caption, with
 * context-menu entries for copy, delete and rename. A rename is checked against sibling recipe
 * nodes, written into the model and saved; on success the parent group's replace helper swaps the
 * old name for the new one, and on save failure the caption is reset. Delete removes the recipe
 * from its parent group and from the replace helper, then saves. CreateView builds a RecipeView
 * over a RecipeViewModel for the recipe.
 */
using DiaView.MainFrame.Interface;
using LantaDex.RTDB.Config.Recipe.View;
using LantaDex.RTDB.Config.Recipe.ViewModel;
using SCADA.RTDB.Model.Recipe;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Delta.Windows.ControlCommon;
using LantaDex.HMI.Core.Common;
using DVStudio.WindowSearchAndReplace.Implement.Window.Replace;
using DVStudio.Resources;

namespace DVStudio.ViewModel
{
    public class RecipeNode : NodeBase
    {
        private Recipe _recipe;

        /// <summary>
        /// Recipe model
        /// </summary>
        public Recipe RecipeModel
        {
            get { return _recipe; }
            set
            {
                if (value == null) return;
                _recipe = value;
                RaisePropertyChanged("RecipeModel");

            }
        }

        public RecipeNode(Recipe recipe, ITreeNode parent)
        {
            // The caption and path come from the recipe name; the path joins the parent path and
            // the name with Path.Combine, so a parent path "Group" and a name "Recipe0" give
            // "Group\Recipe0".
            RecipeModel = recipe;
            Parent = parent;
            _caption = _recipe.Name;
            NodePath = Path.Combine(parent.NodePath, Caption);
            // Allows the caption to be edited in place, which leads to IsValidName and
            // AfterRename.
            IsEditable = true;
            Image = BitmapToBitmapImage(Resources.Resource.recipe);
            ContextItems = new ObservableCollection<Control>
            {
                new MenuItem
                {
                    Header=Resource.TreeContextMenuCopy,
                    Command=ApplicationCommands.Copy,
                    Icon=new System.Windows.Controls.Image
                        {
                            Source= LantaDex.HMI.Core.Common.ImageHelper.GetBitmapImage(new Uri(@"pack://application:,,,/DVStudio;component/Images/RibbonMenu/copybig.png")),
                            Width=16,
                            Height=16

                        }
                },
                new MenuItem
                {
                    Header=Resource.TreeContextMenuDelete, 
                    Command= ApplicationCommands.Delete,
                    Icon=new System.Windows.Controls.Image
                        {
                            Source = BitmapToBitmapImage(Resources.Resource.Delete),
                         Height=16,
                        Width=16
                        }
                },
                new MenuItem
                {
                    Header=Resource.TreeContextMenuRename,
                    Command=new Delta.Windows.ControlCommon.DelegateCommand<object>(o=>
                    {
                        Rename();
                    }),
                    Icon=new System.Windows.Controls.Image
                        {
                            Source = BitmapToBitmapImage(Resources.Resource.rename),
                            Height=16, 
                            Width=16
                        }
                }
            };
            ContextItemsVisibility = true;
        }

        #region Node Logic
        /// <summary>
        /// Check whether the name is valid
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        protected override bool IsValidName(string name)
        {
            // The name is rejected right away when InValidCondition returns false, before any
            // sibling comparison.
            if (!InValidCondition(name))
                return false;

            // Only sibling RecipeNodes are compared, and this node itself is among them.
            var deviceNodes = Parent.Children.OfType<RecipeNode>().Cast<ITreeNode>().ToList();
            var isDuplicate = false;
            foreach (var node in deviceNodes)
            {
                // The node whose path equals this node's path is compared case-sensitively, so
                // changing only the letter case of its own name passes while re-entering the exact
                // same name counts as a duplicate.
                if (String.Compare(@NodePath, node.NodePath) == 0)
                {
                    if (String.Compare(name, node.Caption) == 0)
                    {
                        isDuplicate = true;
                        break;
                    }
                }
                else
                {
                    // Other siblings are compared ignoring case; for example, "recipe1" is
                    // rejected when a sibling is captioned "Recipe1".
                    if (String.Compare(name, node.Caption, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        isDuplicate = true;
                        break;
                    }
                }
            }
            if (isDuplicate)
            {
                System.Windows.MessageBox.Show(Resource.MessageBoxContent12,
                    Resource.MessageBoxHeader, MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }

            return true;
        }

        public override void Copy()
        {
            base.Copy();
            CopyStateClass.Instance.RecipeCopyState = true;
        }

        protected override void AfterRename()
        {
            // The old name is captured before it is overwritten because the search and replace
            // needs it.
            var oldCaption = _recipe.Name;
            _recipe.Name = Caption;
            // When saving fails, ReCaption is called and no replacement is made.
            if (!Save())
            {
                ReCaption();
            }
            else
            {
                (Parent as RecipeGroupNode)?.RecipeNameReplaceImplement?.SearchAndReplace(oldCaption, Caption);
            }
            base.AfterRename();
        }
        public override bool Delete()
        {
            // The model is changed only if the base deletion succeeded; the recipe is looked up in
            // its parent group by its current name and removed.
            if (base.Delete())
            {
                var parentGroup = _recipe.ParentGroup;
                if (parentGroup != null)
                {
                    parentGroup.ChildRecipes.Remove(parentGroup[_recipe.Name]);
                }
                (Parent as RecipeGroupNode)?.RecipeNameReplaceImplement?.Remove(_recipe.Name);
                Save();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns false when any link from the recipe to the applet is null or when OnSave throws;
        /// the exception is swallowed.
        /// </summary>
        private bool Save()
        {
            try
            {
                if (_recipe != null && _recipe.RecipeAppletContext != null && _recipe.RecipeAppletContext.RecipeApplet != null)
                {
                    _recipe.RecipeAppletContext.RecipeApplet.OnSave();
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        public override object CreateView()
        {
            // The view model is obtained for this recipe and its element info is reloaded before
            // the new view is created.
            RecipeViewModel recipeViewModel = RecipeViewModel.GetInstance(_recipe, false);
            recipeViewModel.ReloadRecipeElementItemInfo();
            return new RecipeView(recipeViewModel);
        }
        #endregion
    }
}
