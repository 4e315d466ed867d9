/*
 * Writes one value into a recipe item. The message's ObjectPath names the item, its PropertyName
 * names the element, and the inner value becomes the stored value in string form.
 */
using System;
using DIAView.Common.Interface;
using DIAView.Common.Project; 
using LantaDex.HMI.ClientService.Interface;

namespace LantaDex.HMI.ClientService.Recipe.RecipeAction
{
    internal class EditRecipeAction : ISynchronousRecipeChange
    {
        private IRecipeAction _action;

        public EditRecipeAction(IRecipeAction action)
        {
            _action = action;
        }

        public string PropertyName
        {
            get { return ""; }
        }

        public string EventName
        {
            get { return ""; }
        }

        public Message RecipeItemAction(string json)
        {
            var message = Message.ParsingMessage<TransferObject<object>>(json, true);
            // Drops the last dotted segment to get the recipe path, e.g. "Recipe.R1.Item1" becomes
            // "Recipe.R1"; a path without "." makes Substring throw.
            var objectPath = message.ObjectPath.Substring(0, message.ObjectPath.LastIndexOf(".", StringComparison.Ordinal));
            var recipe = _action.GetRecipe(objectPath);
            var recipeElementName = (message.Value as TransferObject<object>).Value.ToString();
            // The item is matched by exact ObjectPath; when none matches, nothing changes but the
            // message is still returned.
            var recipeItem = recipe.ChildRecipeItems.Find(w => w.ObjectPath == message.ObjectPath);
            // Writes straight into the dictionary instead of through RecipeItem's indexer, so no
            // RecipeIsChanged event is raised.
            if (recipeItem != null)
                recipeItem.RecipeValues[message.PropertyName] = recipeElementName;
            return message;
        }
    }
}
