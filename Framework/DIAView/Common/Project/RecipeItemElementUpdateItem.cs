using System;

namespace DIAView.Common.Project
{
    /// <summary>
    /// One changed element of a recipe item (see <see cref="RecipeItemElementModifyInfo"/>).
    /// </summary>
    [Serializable]
    public class RecipeItemElementUpdateItem
    {
        public string RecipeElementName { get; set; }

        public string Description { get; set; }

        public double MinValue { get; set; }

        public double MaxValue { get; set; }

        /// <summary>
        /// The item's new value of the element.
        /// </summary>
        public object Value { get; set; }
    }
}
