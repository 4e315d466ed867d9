using System;
using System.Collections.Generic;
using System.Data;

namespace LantaDex.HMI.Core.HMI.DataInterface
{
    /// <summary>
    /// The project's history: recorded values, alarms, operations and system events.
    /// </summary>
    public interface IHistoryApplet
    {
        /// <summary>Values of the records at an interval (in intervalUnit).</summary>
        DataTable GetHistoryData(List<string> recordNames, DateTime startTime, DateTime endTime, long intervalTime, string intervalUnit = "ms");

        /// <summary>Values of the records as stored by a cycle rule.</summary>
        DataTable GetHistoryData(List<string> recordNames, DateTime startTime, DateTime endTime, string ruleName, int maxRows = -1, bool asc = true);

        DataTable QueryHistoryAlarms(DateTime startTime, DateTime endTime, string filter, int maxRows = -1, bool asc = true);

        /// <summary>Operations on the variables of the paths (count -1 for all).</summary>
        DataTable QueryHistoryOperations(DateTime startTime, DateTime endTime, string[] opGroupPaths, int count, bool asc = true);

        DataTable QueryHistorySystemEvents(DateTime startTime, DateTime endTime, string filter, int maxRows = -1, bool asc = true);
    }
}
