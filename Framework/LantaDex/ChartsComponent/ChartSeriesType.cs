namespace LantaDex.ChartsComponent
{
    /// <summary>
    /// How a series is drawn.
    /// </summary>
    public enum ChartSeriesType
    {
        /// <summary>
        /// FastLine
        /// </summary>
        FastLine,
        /// <summary>
        /// Spline
        /// </summary>
        Spline,
        /// <summary>
        /// Column
        /// </summary>
        Column
    }
}
