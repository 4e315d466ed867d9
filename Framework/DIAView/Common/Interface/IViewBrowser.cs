using SCADA.RTDB.Model.Variable;

namespace DIAView.Common.Interface
{
    /// <summary>
    /// The designer's browsing dialogs that other parts open: expressions, variables and security areas.
    /// Each returns true when the user accepts, with the new text in the ref argument.
    /// </summary>
    public interface IViewBrowser
    {
        /// <summary>
        /// Edits an expression over variables of the given types.
        /// </summary>
        bool OpenExpressionEditor(ref string expression, bool isCheck, VariableTypeFlag variableType);

        /// <summary>
        /// Chooses the security areas.
        /// </summary>
        bool OpenSecurityArea(ref string securityAreas);

        /// <summary>
        /// Chooses a variable of the given types.
        /// </summary>
        bool OpenVariableBrowser(ref string variable, VariableTypeFlag variableType, bool isMultiSelect);
    }
}
