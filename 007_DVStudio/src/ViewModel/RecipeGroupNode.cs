/*
 * Presents the project's recipe root group as a tree node whose children are one RecipeNode per
 * recipe. The constructor makes sure the current project has a "Recipe" server applet, takes that
 * applet's root group as the model, and builds the context menu for add, paste, Excel import and
 * Excel export. Adding and pasting both append a model recipe first, then a matching child node,
 * and then save through the applet. After an import, RefreshChildNode rebuilds Children to match
 * the group's recipes, reusing existing nodes and refreshing their open views.
 */
using DiaView.MainFrame.Interface;
using LantaDex.HMI.Core.Common;
using LantaDex.RTDB.Config.Recipe.ViewModel;
using DIAView.Common;
using DIAView.Common.BusyWindow.Enum;
using System;
using System.Collections.Generic;
using System.Linq;

using Delta.Windows.ControlCommon;
using DIAView.Common.Helpers;
using DVStudio.WindowSearchAndReplace.Implement.Window.Replace;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Recipe;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DVStudio.Resources;

namespace DVStudio.ViewModel
{
    public class RecipeGroupNode : NodeBase
    {
        /// <summary>
        /// The constructor assigns this directly from the applet's root group, so that first
        /// assignment skips the setter's null guard and raises no change notification.
        /// </summary>
        private RecipeGroup _recipeGroup;

        /// <summary>
        /// Recipe Group 模型
        /// </summary>
        public RecipeGroup RecipeGroup
        {
            get { return _recipeGroup; }
            set
            {
                // A null assignment is ignored and the previous group is kept.
                if (value == null) return;
                _recipeGroup = value;
                RaisePropertyChanged("RecipeGroup");
            }
        }

        /// <summary>
        /// RecipeNode children call this on rename (SearchAndReplace with old and new name) and on
        /// delete (Remove with the name).
        /// </summary>
        public RecipeNameReplaceImplement RecipeNameReplaceImplement { get; set; }

        public RecipeGroupNode(ITreeNode parent)
        {
            Parent = parent;
            RecipeNameReplaceImplement = new RecipeNameReplaceImplement();
            _caption = Resources.Resource.RecipeGroupNodeCaption;
            Image = BitmapToBitmapImage(Resources.Resource.RecipeGroup);
            // The root path is the caption alone; each RecipeNode combines it with its recipe
            // name.
            NodePath = Caption;
            ContextItems = new ObservableCollection<Control>
            {
                new MenuItem
                {
                    Header=Resource.RecipeGroupNodeNew,
                    Command=new Delta.Windows.ControlCommon.DelegateCommand<object>(p=>
                    {
                        AddRecipe();
                    }),
                    Icon=new System.Windows.Controls.Image
                        {
                            Source= BitmapToBitmapImage(Resources.Resource.add),
                        Width=16,
                        Height=16
                        }
                },
                new MenuItem
                {
                    Header = Resource.TreeContextMenuPaste,
                    Command = System.Windows.Input.ApplicationCommands.Paste,
                    Icon = new System.Windows.Controls.Image
                    {
                        Source = LantaDex.HMI.Core.Common.ImageHelper.GetBitmapImage(new Uri(@"pack://application:,,,/DVStudio;component/Images/RibbonMenu/pastebig.png")),
                        Width = 16,
                        Height =16

                    }
                },
                new MenuItem
                {
                    Header = Resource.ImportExcel,
                    Command = new DelegateCommand<object>(o =>
                    {
                        ImportRecipe();   
                    }),
                    Icon = new System.Windows.Controls.Image
                    {
                        Source = LantaDex.HMI.Core.Common.ImageHelper.GetBitmapImage(new Uri(@"pack://application:,,,/DVStudio;component/Images/TreeItem/Import.png")),
                        Width = 16,
                        Height = 16
                    }
                },
                new MenuItem
                {
                    Header = Resource.ExportExcel,
                    Command = new DelegateCommand<object>(o=>
                    {
                        ExportRecipe();
                    }),
                    Icon = new System.Windows.Controls.Image
                    {
                        Source=LantaDex.HMI.Core.Common.ImageHelper.GetBitmapImage(new Uri(@"pack://application:,,,/DVStudio;component/Images/TreeItem/Export.png")),
                        Width=16,
                        Height=16
                    }
                }
            };
            ContextItemsVisibility = true;

            // The "Recipe" applet is registered first when absent, so the indexer lookup below
            // finds the key.
            var pm = ProjectManager.CreateInstance();
            if (!pm.CurrentProject.ServerApplets.ContainsKey("Recipe"))
            {
                pm.CurrentProject.AddApplet("Recipe", "", false, false, false);
            }
            RecipeApplet recipeApplet = pm.CurrentProject.ServerApplets["Recipe"] as RecipeApplet;
            _recipeGroup = recipeApplet.RootGroup;
            // With no root group the node simply has no children.
            if (_recipeGroup != null)
            {
                foreach (var recipe in _recipeGroup.ChildRecipes)
                {
                    Children.Add(new RecipeNode(recipe, this));
                }
            }
        }


        public void ImportRecipe()
        {
            RecipeHelper.GetInstance().ImportDataSetFromExcel(
                System.Windows.Application.Current.MainWindow.Dispatcher);
            // OpenBusyIndicator returns the action that closes the indicator; it is invoked after
            // the refresh.
            Action close = new BusyLoading().OpenBusyIndicator(Resource.Importing, System.Windows.Application.Current.MainWindow, AnimationTypes.CircleAndDots, null);

            System.Windows.Application.Current.MainWindow.Dispatcher.Invoke(new Action(() =>
            {
                // The exception is logged and swallowed, so the busy indicator is still closed
                // when the refresh fails.
                try
                {

                    RefreshChildNode();
                }
                catch (System.Exception ex)
                {
                    CoreLogger.Error(ex);
                }


                Application.Current.Dispatcher.Invoke(close);
            }));
        }
        public void RefreshChildNode()
        {
            // The new list is built in the order of the group's ChildRecipes, which becomes the
            // order of Children.
            List<RecipeNode> newChild = new List<RecipeNode>();
            foreach (Recipe childRecipe in _recipeGroup.ChildRecipes)
            {
                // Existing nodes are matched to recipes by reference equality of RecipeModel, not
                // by name.
                List<ITreeNode> childList = (from p
                                             in Children
                                             let childRecipeNode = p as RecipeNode
                                             where childRecipeNode != null && childRecipeNode.RecipeModel == childRecipe
                                             select p).ToList();
                // A recipe with no matching node gets a fresh RecipeNode.
                if (childList.Count == 0)
                {
                    newChild.Add(new RecipeNode(childRecipe, this));
                    continue;
                }
                // The existing node is reused, so its identity and any view opened for it are
                // kept; if several nodes match, the first one wins.
                newChild.Add(childList[0] as RecipeNode);
                // The main view model is asked for the view already opened for this node; only a
                // RecipeView is refreshed, on its own dispatcher.
                var mainViewModel = System.Windows.Application.Current.MainWindow.DataContext as MainViewModel;
                var content = mainViewModel.GetViewByNode(childList[0] as RecipeNode);
                LantaDex.RTDB.Config.Recipe.View.RecipeView recipeView = content as LantaDex.RTDB.Config.Recipe.View.RecipeView;
                if (null != recipeView)
                {
                    recipeView.Dispatcher.Invoke(new Action(() =>
                        recipeView.UpdateViewData()
                        ));
                }
            }
            // Clearing and re-adding drops nodes whose recipes are no longer in the group.
            Children.Clear();
            newChild.ForEach(p => Children.Add(p));
        }
        public void ExportRecipe()
        {

            RecipeHelper.GetInstance().ExportExcelFromDataSet(System.Windows.Application.Current.MainWindow.Dispatcher);
        }
        /// <summary>
        /// 新增一个Recipe
        /// </summary>
        public void AddRecipe()
        {
            // The model recipe is added before the node is created, then the node is expanded,
            // announced through OnNodeAdded and saved.
            var recipe = new Recipe(GenerateDefaultUniqueName());
            _recipeGroup.ChildRecipes.Add(recipe);
            var recipeNode = new RecipeNode(recipe, this);
            Children.Add(recipeNode);
            IsExpanded = true;
            OnNodeAdded(recipeNode);
            Save();
        }

        /// <summary>
        /// Verify if parent is that copied node or not
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        private bool CheckIfContain(ITreeNode parent)
        {
            // Walks up the parent chain and returns true if this node or any ancestor is the
            // copied node.
            if (parent == null) return false;
            if (parent == CopiedNode)
                return true;
            return CheckIfContain(parent.Parent);
        }

        public override void Paste()
        {
            // Computed before pasting so the copy state can be cleared afterwards.
            var copiedNodeInSameTreeBranch = CheckIfContain(this);

            // Only a copied RecipeNode is pasted; for other node types nothing is added, but the
            // clearing below still applies.
            var copiedNode = CopiedNode as RecipeNode;
            if (copiedNode != null)
            {
                // The clone gets a fresh default name instead of the source's name, so its caption
                // never matches an existing child.
                var recipe = copiedNode.RecipeModel.Clone();
                recipe.Name = GenerateDefaultUniqueName();
                _recipeGroup.ChildRecipes.Add(recipe);

                var recipeNode = new RecipeNode(recipe, this);
                Children.Add(recipeNode);
                Save();
                IsExpanded = true;
            }

            // When the copied node is this node or one of its ancestors, the copy and the recipe
            // copy flag are cleared.
            if (copiedNodeInSameTreeBranch)
            {
                CopiedNode = null;
                CopyStateClass.Instance.RecipeCopyState = false;
            }
        }

        private string GenerateDefaultUniqueName()
        {
            // Appends 0, 1, 2 and so on to the base name until no child caption matches; for
            // example, with children captioned base0 and base1 it returns base2. Only captions in
            // Children are checked, not model names.
            var name = Resource.RecipeBaseName;
            var i = 0;
            while (true)
            {
                var newName = name + i;
                if (Children.All(node => node.Caption != newName))
                    break;
                ++i;
            }
            name = name + i;
            return name;
        }
        internal void Save()
        {
            // Saving is skipped silently when the group, its applet context or the applet is null.
            if (_recipeGroup != null && _recipeGroup.RecipeAppletContext != null && _recipeGroup.RecipeAppletContext.RecipeApplet != null)
            {
                _recipeGroup.RecipeAppletContext.RecipeApplet.OnSave();
            }
        }
    }
}
