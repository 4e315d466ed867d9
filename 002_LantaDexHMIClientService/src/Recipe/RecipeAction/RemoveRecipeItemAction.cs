using DIAView.Common.Interface;
using DIAView.Common.Project;

namespace LantaDex.HMI.ClientService.Recipe.RecipeAction
{
    internal class RemoveRecipeItemAction : Interface.ISynchronousRecipeChange
    {
        /// <summary>
        /// The _action
        /// </summary>
        private Interface.IRecipeAction _action;

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoveRecipeItemAction"/> class.
        /// </summary>
        /// <param name="action">The action.</param>
        public RemoveRecipeItemAction(Interface.IRecipeAction action)
        {
            this._action = action;
        }

        /// <summary>
        /// Gets the name of the property.
        /// </summary>
        /// <value>The name of the property.</value>
        public string PropertyName => "ChildRecipeItems";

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
            // The payload is untyped. The item name is taken from its inner Value with ToString.
            var receivedMessage = Message.ParsingMessage<TransferObject<object>>(json, true);

            var findRecipe = this._action.GetRecipe(receivedMessage.ObjectPath);
            // Value and its inner Value must be non-null, or this line throws
            // NullReferenceException.
            var recipeitemname = ((object)receivedMessage.Value as TransferObject<object>).Value.ToString();

            var removeRecipeItem = findRecipe.ChildRecipeItems[recipeitemname];
            // An unknown item name leaves the recipe unchanged, and the message is still returned
            // to the caller.
            if (removeRecipeItem != null)
            {
                findRecipe.ChildRecipeItems.Remove(removeRecipeItem);
            }
            return receivedMessage;
        }
    }
}
