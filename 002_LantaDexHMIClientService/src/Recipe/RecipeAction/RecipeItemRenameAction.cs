using DIAView.Common.Interface;
using DIAView.Common.Project;

namespace LantaDex.HMI.ClientService.Recipe.RecipeAction
{
    internal class RecipeItemRenameAction : Interface.ISynchronousRecipeChange
    {
        /// <summary>
        /// The _action
        /// </summary>
        private Interface.IRecipeAction _action;

        /// <summary>
        /// The object
        /// </summary>
        private static readonly object obj = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="RecipeItemRenameAction"/> class.
        /// </summary>
        /// <param name="action">The action.</param>
        public RecipeItemRenameAction(Interface.IRecipeAction action)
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
        public string EventName => "RecipeItemRename";

        /// <summary>
        /// Recepies the item action.
        /// </summary>
        /// <param name="json">The json.</param>
        /// <returns>Message.</returns>
        public Message RecipeItemAction(string json)
        {
            // The lock is static, so item renames from all instances are serialized with each
            // other. Element renames lock a different object and are not serialized with these.
            lock (RecipeItemRenameAction.obj)
            {
                Message message = Message.ParsingMessage<TransferObject<string>>(json, true);
                var findRecipe = this._action.GetRecipe(message.ObjectPath);
                // OldValue carries the current name and Value the new one. A payload of another
                // type yields null.
                var oldname = ((object)message.OldValue as TransferObject<string>)?.Value;
                var newname = ((object)message.Value as TransferObject<string>)?.Value;

                // An unknown old name leaves the recipe untouched, and the message is still
                // returned.
                if (findRecipe.ChildRecipeItems[oldname] != null)
                {
                    findRecipe.ChildRecipeItems.RenameChildName(oldname, newname);
                }
                return message;
            }
        }
    }
}
