/*
 * Exposes the project's recipes to cross-referencing. Searches build a "RecipeNode" root with one
 * child per recipe that yields a result, and replacements push edited nodes back to each recipe's
 * singleton view model. Replacement runs in two passes: first every listed recipe is replaced and
 * those whose view model reports a change are collected, then each collected recipe is saved once
 * and finally the applet is saved. A missing or mistyped "Recipe" applet makes the searches return
 * null and the replacements return false.
 */
using LantaDex.RTDB.Config.Recipe.ViewModel;
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.CrossReferenceModel.Model;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Recipe;
using System.Collections.Generic;

namespace LantaDex.RTDB.Config.RTDBCrossRef
{
    public class RecipeRef : ProjectNodeMap
    {
        private const string RecipeNode = "RecipeNode";
        public override CrossRefModel Search()
        {
            var recipeApplet = ScadaServer.GetInstance().Project.ServerApplets["Recipe"] as RecipeApplet;
            if(null== recipeApplet)
            {
                return null;
            }

            var root = new CrossRefModel(RecipeNode)
                       {
                           ModelInfo = new ModelInfo
                                       {
                                           IsObj = true,

                                           TypeInfo = new TypeInfo("RecipeRoot") {DisplayName= Resources.Resource.Recipe }
                                       }
                       };
            // Recipes whose view model returns null are left out, so the root can be returned with
            // no children.
            foreach (SCADA.RTDB.Model.Recipe.Recipe child in recipeApplet.RootGroup.ChildRecipes)
            {
                var model = RecipeViewModel.GetInstance(child).Search();
                if (null!=model)
                {
                    root.Children.Add(model);
                }
            }
            return root;
        }

        /// <summary>
        /// Only nodes[0] is read, and each child's Name is the key into the applet's recipe
        /// collection. The result of each recipe's Replace is not checked, so the method returns
        /// true whenever the applet exists.
        /// </summary>
        public override bool Replace(IList<CrossRefModel> nodes)
        {
            var recipeApplet = ScadaServer.GetInstance().Project.ServerApplets["Recipe"] as RecipeApplet;
            if (null == recipeApplet)
            {
                return false;
            }
            var root = nodes[0];
            List<string> saveItems=new List<string>();
            foreach(var item in root.Children)
            {
                var viewModel = RecipeViewModel.GetInstance(recipeApplet.RootGroup.ChildRecipes[item.Name]);
                viewModel.Replace(item);
                // The name list keeps each changed recipe only once, so a recipe listed twice in
                // the tree is saved once. Saving waits until every replacement has run.
                if(viewModel.IsChanged && !saveItems.Contains(item.Name))
                {
                    saveItems.Add(item.Name);
                }
            }
            foreach (var saveItem in saveItems)
            {
                RecipeViewModel.GetInstance(recipeApplet.RootGroup.ChildRecipes[saveItem])?.Save(false);
            }
            // The applet is saved even when no recipe reported a change.
            recipeApplet.OnSave();
            return true;
        }

        /// <summary>
        /// Runs the same two passes as the other overload, passing replaceInfo to each recipe's
        /// Replace.
        /// </summary>
        public override bool Replace(IList<CrossRefModel> nodes, ReplaceInfoModel replaceInfo)
        {
            var recipeApplet = ScadaServer.GetInstance().Project.ServerApplets["Recipe"] as RecipeApplet;
            if (null == recipeApplet)
            {
                return false;
            }
            var root = nodes[0];
            List<string> saveItems = new List<string>();
            foreach (var item in root.Children)
            {
                var viewModel = RecipeViewModel.GetInstance(recipeApplet.RootGroup.ChildRecipes[item.Name]);
                viewModel.Replace(item,replaceInfo);
                if(viewModel.IsChanged && !saveItems.Contains(item.Name))
                {
                    saveItems.Add(item.Name);
                }
            }
            foreach (var saveItem in saveItems)
            {
                RecipeViewModel.GetInstance(recipeApplet.RootGroup.ChildRecipes[saveItem])?.Save(false);
            }
            recipeApplet.OnSave();
            return true;
        }

        /// <summary>
        /// Same shape as Search, built from each recipe's SearchVariable result.
        /// </summary>
        public override CrossRefModel SearchVariable()
        {
            var recipeApplet = ScadaServer.GetInstance().Project.ServerApplets["Recipe"] as RecipeApplet;
            if (null == recipeApplet)
            {
                return null;
            }

            var root = new CrossRefModel(RecipeNode)
            {
                ModelInfo = new ModelInfo
                {
                    IsObj = true,

                    TypeInfo = new TypeInfo("RecipeRoot") { DisplayName = Resources.Resource.Recipe }
                }
            };
            foreach (SCADA.RTDB.Model.Recipe.Recipe child in recipeApplet.RootGroup.ChildRecipes)
            {
                var model = RecipeViewModel.GetInstance(child).SearchVariable();
                if (null != model)
                {
                    root.Children.Add(model);
                }
            }
            return root;
        }
    }
}
