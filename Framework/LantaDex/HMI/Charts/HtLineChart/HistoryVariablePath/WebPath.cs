namespace LantaDex.HMI.Charts.HtLineChart.HistoryVariablePath
{
    /// <summary>
    /// A history variable path offered to a web trend chart.
    /// </summary>
    public class WebPath
    {
        /// <summary>
        /// Creates the entry of a path.
        /// </summary>
        public WebPath(string path)
        {
            Path = path;
        }

        /// <summary>
        /// The variable path.
        /// </summary>
        public string Path { get; }

        /// <summary>
        /// The variable path.
        /// </summary>
        public override string ToString()
        {
            return Path;
        }
    }
}
