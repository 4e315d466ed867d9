using System;
using System.Collections.Generic;

namespace DIAView.Common.Project
{
    /// <summary>
    /// A change of elements of a recipe item: for each changed element its settings and the item's new value.
    /// </summary>
    [Serializable]
    public class RecipeItemElementModifyInfo
    {
        public RecipeItemElementModifyInfo()
        {
            ChangedRecipeElements = new List<RecipeItemElementUpdateItem>();
        }

        public string RecipeItemName { get; set; }

        public List<RecipeItemElementUpdateItem> ChangedRecipeElements { get; set; }
    }
}
