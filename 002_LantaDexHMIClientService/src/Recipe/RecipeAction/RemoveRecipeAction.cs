using DIAView.Common.Interface;
using DIAView.Common.Project;

namespace LantaDex.HMI.ClientService.Recipe.RecipeAction
{
    internal class RemoveRecipeAction : Interface.ISynchronousRecipeChange
    {
        /// <summary>
        /// The _action
        /// </summary>
        private Interface.IRecipeAction _action;

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoveRecipeAction"/> class.
        /// </summary>
        /// <param name="action">The action.</param>
        public RemoveRecipeAction(Interface.IRecipeAction action)
        {
            this._action = action;
        }

        /// <summary>
        /// Gets the name of the property.
        /// </summary>
        /// <value>The name of the property.</value>
        public string PropertyName => "";

        /// <summary>
        /// Gets the name of the event.
        /// </summary>
        /// <value>The name of the event.</value>
        public string EventName => "Remove";

        /// <summary>
        /// Recepies the item action.
        /// </summary>
        /// <param name="json">The json.</param>
        /// <returns>Message.</returns>
        public  Message RecipeItemAction(string json)
        {
            // The payload here is the whole recipe. It is found by Name in the root group, not by
            // ObjectPath as the element and item actions do.
            var receivedMessage = Message.ParsingMessage<Recipe>(json, true);

            // The message must carry a Recipe. Any other payload makes recipe null, and the Name
            // lookup then throws.
            var recipe = (object)receivedMessage.Value as Recipe;
            var findRecipe = this._action.RootGroup.ChildRecipes[recipe.Name];

            if (findRecipe != null)
            {
                Recipe removeRecipe = null;
                // The recipe is removed from both the root collection and RecipeMap so the two
                // stay in step. TryRemove does not throw if the path is already absent.
                this._action.RootGroup.ChildRecipes.Remove(findRecipe);
                this._action.RecipeMap.TryRemove(findRecipe.ObjectPath, out removeRecipe);
            }
            return receivedMessage;
        }
    }
}
