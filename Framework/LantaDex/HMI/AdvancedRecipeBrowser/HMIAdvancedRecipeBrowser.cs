using LantaDex.HMI.Core.HMI.Core;

namespace LantaDex.HMI.AdvancedRecipeBrowser
{
    /// <summary>
    /// The recipe browser element: lists the recipes it names (comma-separated) and loads one.
    /// </summary>
    public class HMIAdvancedRecipeBrowser : HMIAdvancedControl
    {
        /// <summary>
        /// The recipes shown, comma-separated ("R1,R2").
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string RecipeNameList { get; set; }
    }
}
