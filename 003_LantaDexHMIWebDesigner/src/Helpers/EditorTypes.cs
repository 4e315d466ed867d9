/*
 * Enumerates four editor kinds: expression, history variable, security area and variable.
 */
namespace LantaDex.HMI.WebDesigner.Helpers
{
    internal enum EditorTypes
    {
        ExpressionEditor,
        HistoryVariableBrowser,
        SecurityArea,
        VariableBrowser,
    }
}
