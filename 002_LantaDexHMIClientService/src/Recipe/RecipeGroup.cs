/*
 * Acts as the root container of recipes. Its recipe collection is created on first access with
 * this group as parent, so that collection's changes raise this group's RecipeIsChanged event.
 */
using System;
using DIAView.Common.Script;
using LantaDex.HMI.ClientService.Model;

namespace LantaDex.HMI.ClientService.Recipe
{
    public class RecipeGroup
    {
        private RecipeCollection _childRecipes;

        #region ChildRecipeElement
        [ScriptVisible(ScriptVisibleLevel.Basic)]
        public RecipeCollection ChildRecipes
        {
            get
            {
                // Created lazily with this group as parent, so the getter returns a collection
                // even when none was assigned.
                return _childRecipes ?? (_childRecipes = new RecipeCollection(this));
            }
            // An assigned collection keeps whatever parent it was built with, and may not raise
            // this group's event.
            set { _childRecipes = value; }
        }

        #endregion

        public Recipe this[string name]
        {
            get
            {
                if (ChildRecipes != null && ChildRecipes[name] != null)
                    return ChildRecipes[name];
                return null;
            }
        }

        public string AbsolutePath
        {
            get
            {
                return ServiceType.Recipe.ToString();
            }
        }

        public event EventHandler RecipeIsChanged;

        internal virtual void FireRecipeIsChanged()
        {
            // Copies the delegate first so a handler removed on another thread between the check
            // and the call is not invoked as null.
            var handler = RecipeIsChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        internal bool IsUniqueChildGroupName(string name)
        {
            // Checks without creating the collection; when none exists yet, any name counts as
            // unique.
            return _childRecipes == null || _childRecipes[name] == null;
        }
    }
}
