using System;
using DIAView.Common.Interface;
using DIAView.Common.Script;
using LantaDex.HMI.ClientService.Model;
using LantaDex.HMI.ClientService.Service;
using Newtonsoft.Json;

namespace LantaDex.HMI.ClientService.Recipe {
    /// <summary>
    /// Recipe definition class 
    /// </summary>
    public class Recipe : ITransferObject {
        #region events
        /// <summary>
        /// is fired when a recipe element or item is changed.
        /// </summary>
        public event EventHandler RecipeIsChanged;
        #endregion

        #region method
        /// <summary>
        /// Fire the changed event.
        /// </summary>
        internal virtual void FireRecipeIsChanged() {
            // With no subscribers the event is null, and invoking it would throw.
            if (RecipeIsChanged != null) {
                RecipeIsChanged(this, EventArgs.Empty);
            }
        }
        #endregion


        /// <summary>
        /// recipe name.
        /// </summary>
        [JsonProperty]
        [ScriptVisible(ScriptVisibleLevel.Developer)]
        public string Name { get; set; }
        /// <summary>
        /// name of the current recipe item.
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.Developer)]
        public string CurrentRecipeItem {
            get {
                // Each read makes a fresh call to the project server and caches nothing, so
                // repeated reads cost a round trip each and may return different values.
                var vCurrentData = Project.GetInstance().ProjectService.RPCInvoke(CommandName.RecipeCmd.ToString(),
                                                                                    "GetCurrentRecipeItem", Name);
                // A null reply from the server becomes an empty string, so callers never receive
                // null.
                if(vCurrentData != null) {
                    return vCurrentData.ToString();
                }

                return string.Empty;
            }
        }
        /// <summary>
        /// parent recipe group.
        /// </summary>
        public RecipeGroup ParentGroup { get; set; }
        /// <summary>
        /// recipe description.
        /// </summary>
        [ScriptVisible]
        public string Description { get; set; }
        RecipeElementCollection _childRecipeElements;
        /// <summary>
        /// child recipe elements
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.Developer)]
        public RecipeElementCollection ChildRecipeElements {
            // The collection is created on first read and owned by this recipe, so this getter
            // never returns null.
            get { return _childRecipeElements ?? (_childRecipeElements = new RecipeElementCollection(this)); }
            set {  }
        }
        RecipeItemCollection _childRecipeItems;
        /// <summary>
        /// child recipe items.
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.Developer)]
        public RecipeItemCollection ChildRecipeItems {
            // The collection is created on first read and owned by this recipe, so this getter
            // never returns null.
            get { return _childRecipeItems ?? (_childRecipeItems = new RecipeItemCollection(this)); }
            set { }
        }
        /// <summary>
        /// save the recipe state
        /// </summary>
        public bool IsChanged { get; set; }
        /// <summary>
        /// recipe construction path.
        /// </summary>
        public string ObjectPath { get; set; }
        /// <summary>
        /// create a recipe.
        /// </summary>
        /// <param name="name">recipe name.</param>
        /// <param name="description">recipe description</param>
        public Recipe(string name, string description) {
            Name = name;
            Description = description;
        }
        /// <summary>
        /// recipe element indexer
        /// </summary>
        /// <param name="name">recipe element name.</param>
        /// <returns>recipe element.</returns>
        public object this[string name]{
            // An item with the given name takes precedence over an element with the same name,
            // because the element collection is only consulted when the item lookup yields null.
            get {
                RecipeItem vRecipeItem = ChildRecipeItems[name];
                if (vRecipeItem == null) {
                    return ChildRecipeElements[name];
                }
                return vRecipeItem;
            }
        }
    }
}
