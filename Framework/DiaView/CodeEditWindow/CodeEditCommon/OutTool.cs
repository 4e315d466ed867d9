using System.Text.RegularExpressions;

namespace DiaView.CodeEditWindow.CodeEditCommon
{
    /// <summary>
    /// Changes to script texts made from outside the editor.
    /// </summary>
    public static class OutTool
    {
        /// <summary>
        /// The script with the handler of the component renamed: "oldName_functionName" becomes
        /// "newName_functionName" wherever it stands as a whole word.
        /// </summary>
        public static string RenameComponentName(string oldName, string newName, string functionName, string script)
        {
            if (string.IsNullOrEmpty(script) || string.IsNullOrEmpty(oldName))
            {
                return script;
            }
            return Regex.Replace(script, @"\b" + Regex.Escape(oldName + "_" + functionName) + @"\b", newName + "_" + functionName, RegexOptions.IgnoreCase);
        }
    }
}
