namespace LantaDex.ChartsComponent
{
    /// <summary>
    /// Kind of the values of a chart axis.
    /// </summary>
    public enum ChartValueType
    {
        /// <summary>
        /// DateTime
        /// </summary>
        DateTime,
        /// <summary>
        /// Double
        /// </summary>
        Double,
        /// <summary>
        /// String
        /// </summary>
        String
    }
}
