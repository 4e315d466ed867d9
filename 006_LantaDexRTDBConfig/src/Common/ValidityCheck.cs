using LantaDex.RTDB.Config.Variable.ViewModel;

namespace LantaDex.RTDB.Config.Common
{
    /// <summary>
    /// Checks of paths typed into the configuration tables.
    /// </summary>
    public static class ValidityCheck
    {
        /// <summary>
        /// The variable of that absolute path (e.g. "Var.Group1.Tag1"); null when the path names none.
        /// </summary>
        public static VariableViewModel VariablePathValidityCheck(string variablePath)
        {
            return VariableGroupViewModel.FindVariableViewModel(variablePath);
        }
    }
}
