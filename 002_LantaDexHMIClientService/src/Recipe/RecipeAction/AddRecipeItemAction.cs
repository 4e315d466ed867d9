/*
 * Handles an "Add" event on a recipe's ChildRecipeItems. It parses the JSON into a RecipeItem,
 * finds the owning recipe by ObjectPath, and adds the item unless its name already exists, all
 * under one lock.
 */
using DIAView.Common.Project;
using LantaDex.HMI.ClientService.Interface;

namespace LantaDex.HMI.ClientService.Recipe.RecipeAction
{
    internal class AddRecipeItemAction : ISynchronousRecipeChange
    {
        private IRecipeAction _action;
        public AddRecipeItemAction(IRecipeAction action)
        {
            _action = action;
        }

        public string PropertyName
        {
            get { return "ChildRecipeItems"; }
        }

        public string EventName
        {
            get { return "Add"; }
        }

        /// <summary>
        /// Static, so one lock serializes item additions from every instance, but it does not guard
        /// any other action.
        /// </summary>
        private static readonly object obj = new object();

        public Message RecipeItemAction(string json)
        {
            lock (obj)
            {
                var message = Message.ParsingMessage<RecipeItem>(json, true);
                var recipe = _action.GetRecipe(message.ObjectPath);
                var recipeItem = message.Value as RecipeItem;
                // Item names compare case-insensitively; on Add the collection fills the item's
                // RecipeValues with 0d for every element it lacks.
                if (!recipe.ChildRecipeItems.ContainsName(recipeItem.Name))
                {
                    recipe.ChildRecipeItems.Add(recipeItem);
                }
                return message;
            }
        }
    }
}
