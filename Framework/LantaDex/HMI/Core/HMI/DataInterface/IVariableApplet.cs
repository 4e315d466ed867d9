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

        /// <summary>The current value of a variable (subscribing it), or null.</summary>
        object GetCurrentData(string keypath);

        /// <summary>Writes a variable's value.</summary>
        bool SetValue(string varPath, object value);

        /// <summary>Subscribes a variable's changes (all of them, or the current value only); returns the id.</summary>
        int AddVaribleCache(string variablePath, bool iscurrent);

        /// <summary>Ends a subscription.</summary>
        void RemoveVaribleCache(uint id);

        /// <summary>The changes collected for a subscription, or null.</summary>
        System.Data.DataTable GetVarRealtimeDt(int id);
    }
}
