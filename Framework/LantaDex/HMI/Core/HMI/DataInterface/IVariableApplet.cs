using DIAView.Common.Interface;

namespace LantaDex.HMI.Core.HMI.DataInterface
{
    /// <summary>
    /// The project's variables.
    /// </summary>
    public interface IVariableApplet
    {
        /// <summary>The variable of the path, or null.</summary>
        IVariable GetVariable(string path);

        bool IsAnalogVariable(string varpath);

        bool IsDigitalVariable(string varpath);

        bool IsTextVariable(string varpath);
    }
}
