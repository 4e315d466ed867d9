using System;

namespace DIAView.Common.Helpers
{
    /// <summary>
    /// The time range and interval a report sheet queries its data for.
    /// </summary>
    public class QueryTime
    {
        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        /// <summary>
        /// The interval between the queried values.
        /// </summary>
        public long InternelTime { get; set; }

        /// <summary>
        /// The cycle rule of the variable records queried.
        /// </summary>
        public string RuleName { get; set; }

        /// <summary>
        /// The report item the query is for.
        /// </summary>
        public object ReportItem { get; set; }
    }
}
