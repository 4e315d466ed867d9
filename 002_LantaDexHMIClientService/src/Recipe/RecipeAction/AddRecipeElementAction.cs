/*
 * Handles an "Add" event on a recipe's ChildRecipeElements. It parses the JSON into a
 * RecipeElement, finds the owning recipe by the message's ObjectPath, and adds the element unless
 * that recipe already holds one with the same name. The parsed message is returned in both cases.
 */
using DIAView.Common.Project; 
using LantaDex.HMI.ClientService.Interface;

namespace LantaDex.HMI.ClientService.Recipe.RecipeAction
{
    internal class AddRecipeElementAction : ISynchronousRecipeChange
    {
        private IRecipeAction _action;
        public AddRecipeElementAction(IRecipeAction action)
        {
            _action = action;
        }
        public string PropertyName
        {
            get { return "ChildRecipeElements"; }
        }

        public string EventName
        {
            get { return "Add"; }
        }

        public Message RecipeItemAction(string json)
        {
            var message = Message.ParsingMessage<RecipeElement>(json, true);
            var recipe = _action.GetRecipe(message.ObjectPath);
            var recipeElement = message.Value as RecipeElement;
            // RecipeElementCollection compares names case-sensitively, and its Add also seeds a
            // default value under the new name into every item of the recipe.
            if (!recipe.ChildRecipeElements.ContainsName(recipeElement.Name))
            {
                recipe.ChildRecipeElements.Add(recipeElement);
            }
            return message;
        }
    }
}
