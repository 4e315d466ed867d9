using System;

namespace DIAView.Common.Project
{
    /// <summary>
    /// A new recipe item with the values of its elements, as sent to the server (RecipeCmd.AddRecipeItemAndSetElementValue).
    /// </summary>
    [Serializable]
    public class AddRecipeItemInfo
    {
    }
}
