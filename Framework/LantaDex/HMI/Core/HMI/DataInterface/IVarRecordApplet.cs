using System.Collections.Generic;
using DIAView.Common.DataMember;
using DIAView.Common.Interface;

namespace LantaDex.HMI.Core.HMI.DataInterface
{
    /// <summary>
    /// The project's variable records.
    /// </summary>
    public interface IVarRecordApplet
    {
        PropertyTree GetHistoryVariableTree();

        /// <summary>The records of a cycle rule (all records for an empty name).</summary>
        List<IVarRecord> GetVarRecords(string ruleName);

        /// <summary>1 when the variable is recorded linearly, else 0.</summary>
        int GetVarType(string varPath);

        /// <summary>The rule names of a record, comma-separated, or null.</summary>
        string GetAllRulesbyVar(string varPath);

        /// <summary>The cycle rule of the name, or null.</summary>
        ICycleRule GetCycleRule(string cycleName);
    }
}
