using DIAView.Common.Interface;
using DIAView.Common.Project;

namespace LantaDex.HMI.ClientService.Recipe.RecipeAction
{
    internal class RemoveRecipeElementAction : Interface.ISynchronousRecipeChange
    {
        /// <summary>
        /// The _action
        /// </summary>
        private Interface.IRecipeAction _action;

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoveRecipeElementAction"/> class.
        /// </summary>
        /// <param name="action">The action.</param>
        public RemoveRecipeElementAction(Interface.IRecipeAction action)
        {
            this._action = action;
        }

        /// <summary>
        /// Gets the name of the property.
        /// </summary>
        /// <value>The name of the property.</value>
        public string PropertyName => "ChildRecipeElements";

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
            // The payload is untyped. Its inner Value is turned into the element name with
            // ToString.
            var receivedMessage = Message.ParsingMessage<TransferObject<object>>(json, true);

            var findRecipe = this._action.GetRecipe(receivedMessage.ObjectPath);
            // Value and its inner Value must both be non-null; otherwise this line throws
            // NullReferenceException.
            var recipeelementname = ((object)receivedMessage.Value as TransferObject<object>).Value.ToString();

            var removeRecipeElement = findRecipe.ChildRecipeElements[recipeelementname];
            // A name that is not present is ignored. The message is returned either way, so the
            // caller still gets it.
            if (removeRecipeElement != null)
            {
                findRecipe.ChildRecipeElements.Remove(removeRecipeElement);
            }
            return receivedMessage;
        }
    }
}
