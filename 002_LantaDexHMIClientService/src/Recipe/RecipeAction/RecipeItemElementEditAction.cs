/*
 * Applies element edits sent with a "RecipeItemElementEdit" event. For each changed element it
 * copies the new description, plus min and max for analog elements, and stores the sent value in
 * the named item. It then re-converts that element's value in every item of the recipe so values
 * match the element type and new bounds. All of this runs under one static lock, and exceptions
 * are swallowed. The caller gets null when the recipe is unknown, or when parsing throws;
 * otherwise it gets the parsed message.
 */
using System;
using DIAView.Common.Interface;
using DIAView.Common.Project;
using LantaDex.HMI.ClientService.Interface;

namespace LantaDex.HMI.ClientService.Recipe.RecipeAction
{
    internal class RecipeItemElementEditAction : ISynchronousRecipeChange
    {
        private IRecipeAction _action;

        public RecipeItemElementEditAction(IRecipeAction action)
        {
            _action = action;
        }

        public string PropertyName
        {
            get { return "ChildRecipeItems"; }
        }

        public string EventName
        {
            get { return "RecipeItemElementEdit"; }
        }

        /// <summary>
        /// Shared by every instance, so only one edit of this kind runs at a time.
        /// </summary>
        private static readonly object obj = new object();

        public Message RecipeItemAction(string json)
        {
            lock (obj)
            {
                // Stays null if parsing throws, because the catch block falls through to return
                // it.
                Message message = null;
                try
                {
                    message =
                        Message.ParsingMessage<TransferObject<RecipeItemElementModifyInfo>>(json);
                    var recipe = _action.GetRecipe(message.ObjectPath);
                    if (recipe == null)
                        return null;
                    var modifyInfo = ((TransferObject<RecipeItemElementModifyInfo>)message.Value)?.Value;

                    // An empty change list, or a missing payload, leaves the recipe untouched.
                    if (modifyInfo != null && modifyInfo.ChangedRecipeElements.Count > 0)
                    {
                        UpdateClientRecipeItem(recipe, modifyInfo);
                    }
                }
                catch (Exception)
                {
                    // ignored
                }

                return message;
            }
        }
        /// <summary>
        /// Entries are handled in order. An element name not found in the recipe ends the whole
        /// loop with return, so entries applied before it stay applied and later ones are dropped.
        /// </summary>
        private void UpdateClientRecipeItem(Recipe recipe, RecipeItemElementModifyInfo modifyInfo)
        {
            foreach (RecipeItemElementUpdateItem changedRecipeElement in modifyInfo.ChangedRecipeElements)
            {
                string key = changedRecipeElement.RecipeElementName;
                RecipeElement element = recipe.ChildRecipeElements[key];
                if (element == null)
                    return;

                // Bounds are only copied when the type is analog; the type comparison ignores case
                // here.
                if ("AnalogVariable".Equals(element.RecipeElementType, StringComparison.OrdinalIgnoreCase))
                {
                    element.MinValue = changedRecipeElement.MinValue;
                    element.MaxValue = changedRecipeElement.MaxValue;
                }

                element.Description = changedRecipeElement.Description;//所选item的元素description

                // Item lookup is case-insensitive. If no item has that name, only the
                // re-conversion below runs.
                RecipeItem recipeItem = recipe.ChildRecipeItems[modifyInfo.RecipeItemName];
                if (recipeItem != null)
                    recipeItem.RecipeValues[key] = changedRecipeElement.Value;

                // Runs after the bounds update so existing values are clamped to the new range.
                // With Min 0, Max 10 and a stored "15", the value becomes 10.
                foreach (RecipeItem child in recipe.ChildRecipeItems)
                {
                    // Reading RecipeValues[key] throws when an item lacks the key; the outer catch
                    // then ends the edit silently.
                    child.RecipeValues[key] = ConverToRecipeValue(element, child.RecipeValues[key]);
                }
            }
        }

        /// <summary>
        /// Null becomes "" before parsing. "DigitalVariable" yields the result of bool.TryParse,
        /// which is false when parsing fails. "AnalogVariable" parses a double and clamps it: with
        /// Min 5, "3" returns 5. Unparsable text returns MinValue, or 0 when there is no minimum.
        /// Any other type returns the text unchanged.
        /// </summary>
        public static object ConverToRecipeValue(RecipeElement recipeElement, object value)
        {
            var v = string.Empty;
            if (value != null)
            {
                v = value.ToString();
            }
            double dValue;
            switch (recipeElement.RecipeElementType)
            {
                case "DigitalVariable":
                    bool bValue;
                    // bool.TryParse ignores case for "true"/"false" but rejects "1", which
                    // therefore gives false.
                    Boolean.TryParse(v, out bValue);
                    return bValue;
                case "AnalogVariable":
                    if (Double.TryParse(v, out dValue))
                    {
                        if (recipeElement.MinValue.HasValue && recipeElement.MinValue.Value > dValue)
                        {
                            return recipeElement.MinValue;
                        }

                        if (recipeElement.MaxValue.HasValue && recipeElement.MaxValue.Value < dValue)
                        {
                            return recipeElement.MaxValue;
                        }

                        return dValue;
                    }

                    return recipeElement.MinValue.HasValue
                        ? recipeElement.MinValue
                        : new double?(0);
                default:
                    return v;
            }
        }
    }
}
