namespace LantaDex.HMI.Charts.Series
{
    /// <summary>
    /// A series of an XY chart.
    /// </summary>
    public class HMIXySeriesConfig : HMISeries
    {
        /// <summary>
        /// The variable expression of the Y values.
        /// </summary>
        public string VarExpY { get; set; }

        /// <summary>
        /// When a new point is taken.
        /// </summary>
        public ChangedDataUpdateType ChangeDataUpdate { get; set; }
    }
}
