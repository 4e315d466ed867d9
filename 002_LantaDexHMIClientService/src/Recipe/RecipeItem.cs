/*
 * Holds one named set of values in a recipe, mapping element names to values. Writes through the
 * indexer raise the owning recipe's change event only when the new object differs from the stored
 * one. Two items count as equal when their names match, and the item collection's list operations
 * rely on this.
 */
using System;
using System.Collections.Generic;
using DIAView.Common.Interface;
using DIAView.Common.Script;
using LantaDex.HMI.ClientService.Service;

namespace LantaDex.HMI.ClientService.Recipe
{
    public class RecipeItem : ITransferObject
    {
        #region RecipeItem
        /// <summary>
        /// Created on first use by RecipeValues, so that property never returns null on read.
        /// </summary>
        private Dictionary<string, object> _recipeValues;
        [ScriptVisible(ScriptVisibleLevel.Basic)]
        public string Name { get; set; }

        internal Recipe ParentGroup { get; set; }

        [ScriptVisible]
        public string Description { get; set; }

        /// <summary>
        /// Replacing the whole dictionary raises no change event.
        /// </summary>
        public Dictionary<string, object> RecipeValues
        {
            get
            {
                return _recipeValues ?? (_recipeValues = new Dictionary<string, object>());
            }
            set { _recipeValues = value; }
        }

        public string ObjectPath { get; set; }

        public RecipeItem(string name, Recipe recipe, string description)
        {
            Name = name;
            ParentGroup = recipe;
            Description = description;
        }

        internal RecipeApplet RecipeApplet
        {
            get { return Service.Project.GetInstance().RecipeApplet; }
        }

        public object this[string recipeElementName]
        {
            get
            {
                // A missing element name returns null rather than throwing.
                if (RecipeValues != null && RecipeValues.ContainsKey(recipeElementName))
                {
                    return RecipeValues[recipeElementName];
                }
                return null;
            }
            set
            {
                // Reading a key that does not exist throws, so this setter can only update
                // existing keys. The != test compares references, so boxed 5.0 over another boxed
                // 5.0 still counts as a change.
                if (RecipeValues[recipeElementName] != value)
                {
                    RecipeValues[recipeElementName] = value;
                    if(ParentGroup != null)
                        ParentGroup.FireRecipeIsChanged();
                }
            }
        }

        /// <summary>
        /// Only Name is compared, case-sensitively; values and parent are ignored. List.Contains
        /// and IndexOf in RecipeItemCollection use this comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            var item=obj as RecipeItem;
            if (item == null)
                return false;
            if (Name == item.Name)
                return true;

            return false;
        }
        #endregion

        #region ITransferObject
        public string TransferSerialize()
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
