using DIAView.Common.Interface;
using DIAView.Common.Project;

namespace LantaDex.HMI.ClientService.Recipe.RecipeAction
{
    internal class RecipeElementRenameAction : Interface.ISynchronousRecipeChange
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
        /// Initializes a new instance of the <see cref="RecipeElementRenameAction"/> class.
        /// </summary>
        /// <param name="action">The action.</param>
        public RecipeElementRenameAction(Interface.IRecipeAction action)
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
        public string EventName => "RecipeElementRename";

        /// <summary>
        /// Recepies the item action.
        /// </summary>
        /// <param name="json">The json.</param>
        /// <returns>Message.</returns>
        public Message RecipeItemAction(string json)
        {
            // The lock is static, so element renames from every instance run one at a time. Item
            // renames lock a different object, so they are not serialized with these.
            lock (RecipeElementRenameAction.obj)
            {
                Message message = Message.ParsingMessage<TransferObject<string>>(json, true);
                var findRecipeElemt = this._action.GetRecipe(message.ObjectPath);
                var oldname = ((object)message.OldValue as TransferObject<string>)?.Value;
                var newname = ((object)message.Value as TransferObject<string>)?.Value;

                // Only an existing element is renamed. Otherwise the message is returned and the
                // recipe is left as it was.
                if (findRecipeElemt.ChildRecipeElements[oldname] != null)
                {
                    findRecipeElemt.ChildRecipeElements.RenameChildName(oldname, newname);

                    // Each item keeps one value per element name, so that value moves to the new
                    // key. It is copied before the old key is removed; the reverse order would
                    // lose it.
                    foreach (var item in findRecipeElemt.ChildRecipeItems)
                    {
                        item.RecipeValues[newname] = item.RecipeValues[oldname];
                        item.RecipeValues.Remove(oldname);
                    }
                }
                return message;
            }
        }
    }
}
