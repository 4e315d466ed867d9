// Stand-in for the suite's function-permission licence (the licensed extension functions): the
// licence store is not in the repository, so no function is ever permitted.
using System;
using System.IO;

namespace DIAView.Extensions.Security.FunctionPermission
{
    /// <summary>
    /// The licensed extension functions (by code, "F0000001"): their names, their programs, and
    /// whether the licence permits them (it never does here).
    /// </summary>
    public class FunctionPermissionHelper
    {
        private readonly string _culture;

        public FunctionPermissionHelper(string culture)
        {
            _culture = culture;
        }

        /// <summary>
        /// The shown name of the function.
        /// </summary>
        public string GetFunctionName(string functionCode)
        {
            return "Function " + functionCode;
        }

        /// <summary>
        /// The program of the function, beside this program.
        /// </summary>
        public string GetExtentedFunctionExeFullPath(string functionCode)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, functionCode + ".exe");
        }

        /// <summary>
        /// Whether the licence permits the function: never (no licence is installed here).
        /// </summary>
        public bool HasPermission(string functionCode, out string message)
        {
            message = "No licence permits function " + functionCode + ".";
            return false;
        }
    }
}
