using LantaDex.ChartsComponent;

namespace LantaDex.HMI.Charts.Series
{
    /// <summary>
    /// A history XY column series.
    /// </summary>
    public class HMIHtXyColumnSeries : HMIXySeriesConfig
    {
        /// <summary>
        /// Creates a column series.
        /// </summary>
        public HMIHtXyColumnSeries()
        {
            ChartSeriesType = ChartSeriesType.Column;
        }
    }
}
