namespace LantaDex.IOC.BB.Model
{
    /// <summary>
    /// External data a sheet queries itself: the history of the listed variables.
    /// </summary>
    public class ExternalVariablesExternalDataModel : ExternalDataModel
    {
        /// <summary>The record names queried, comma-separated.</summary>
        public string Variables { get; set; }

        /// <summary>The value type of each record, comma-separated.</summary>
        public string Types { get; set; }

        /// <summary>The unit of the query interval ("ms", "s", ...).</summary>
        public string IntervalUnit { get; set; }
    }
}
