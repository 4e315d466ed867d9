using System;

namespace LantaDex.ReportComponent.Interfaces
{
    /// <summary>
    /// Reads the value of a column at a row of the data a history function fills from.
    /// </summary>
    public delegate string DataTableForValue(int rowIndex, string columnName);

    /// <summary>
    /// Computes a history function for table number no over a time span.
    /// </summary>
    public delegate string DefineFunctionLibrary(int no, DateTime startTime, DateTime endTime, string tagName, string type);

    /// <summary>
    /// Reads the real-time value of a variable.
    /// </summary>
    public delegate string RtVFunctionLibrary(string name);

    /// <summary>
    /// Gives one history value of a variable.
    /// </summary>
    public interface ISingleHistoryValue
    {
        /// <summary>
        /// The history value of the tag for table number no between the two times, of the given
        /// type (value or time).
        /// </summary>
        string GetHisData(int no, DateTime startTime, DateTime endTime, string tagName, string type);
    }
}
