/*
 * Handles "ImportFromDataTable". The message's inner value is taken as a recipe name, that recipe
 * is reloaded through the shared IRecipeAction, and the parsed message is returned.
 */
using DIAView.Common.Interface;
using DIAView.Common.Project; 
using LantaDex.HMI.ClientService.Interface;

namespace LantaDex.HMI.ClientService.Recipe.RecipeAction
{
    internal class ImportRecipeAction : ISynchronousRecipeChange
    {
        private IRecipeAction _action;
        public ImportRecipeAction(IRecipeAction action)
        {
            _action = action;
        }
        public string PropertyName
        {
            get { return ""; }
        }
        public string EventName
        {
            get { return "ImportFromDataTable"; }
        }

        public Message RecipeItemAction(string json)
        {
            var message = Message.ParsingMessage<TransferObject<object>>(json, true);
            // ToString on the inner Value throws if that value is null.
            var recipeName = (message.Value as TransferObject<object>).Value.ToString();
            _action.ReloadRecipe(recipeName);
            return message;
        }
    }
}
