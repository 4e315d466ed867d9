/*
 * Handles an "Add" message for a whole recipe. It parses the JSON into a Message carrying a Recipe
 * and attaches that recipe to the root group's ChildRecipes and to RecipeMap, unless a recipe of
 * the same name already exists there. The parsed message is returned either way.
 */
using DIAView.Common.Project;
using LantaDex.HMI.ClientService.Interface;

namespace LantaDex.HMI.ClientService.Recipe.RecipeAction
{
    internal class AddRecipeAction : ISynchronousRecipeChange
    {
        private IRecipeAction _action;
        public AddRecipeAction(IRecipeAction action)
        {
            _action = action;
        }
        public string PropertyName
        {
            get { return ""; }
        }

        public string EventName
        {
            get { return "Add"; }
        }

        public Message RecipeItemAction(string json)
        {
            var message = Message.ParsingMessage<Recipe>(json, true);
            var recipe = message.Value as Recipe;
            // The name check uses RecipeCollection's case-insensitive dictionary, so an incoming
            // "mix" is skipped when "Mix" exists.
            if (!_action.RootGroup.ChildRecipes.ContainsName(recipe.Name))
            {
                _action.RootGroup.ChildRecipes.Add(recipe);
                _action.RecipeMap.TryAdd(recipe.ObjectPath, recipe);
            }
            return message;
        }
    }
}
