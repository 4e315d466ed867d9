namespace LantaDex.HMI.Core.HMI.Core.CustomType
{
    /// <summary>
    /// An element of a recipe with its type, for the controls that show recipes.
    /// </summary>
    public class RecipeElementTypeInfo
    {
        public string Name { get; set; }

        /// <summary>
        /// The element's variable type name, e.g. "AnalogVariable".
        /// </summary>
        public string RecipeElementType { get; set; }
    }
}
