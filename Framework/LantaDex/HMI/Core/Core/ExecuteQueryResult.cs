namespace LantaDex.HMI.Core.Core
{
    /// <summary>
    /// The outcome of a query run on a database access.
    /// </summary>
    public class ExecuteQueryResult
    {
        /// <summary>True when the query ran.</summary>
        public bool IsSuccess { get; set; }

        /// <summary>The error text when it did not.</summary>
        public string Error { get; set; }

        /// <summary>The count a scalar query gave.</summary>
        public int ResultCount { get; set; }
    }
}
