using LantaDex.ChartsComponent;

namespace LantaDex.HMI.Charts.Series
{
    /// <summary>
    /// A real-time XY column series.
    /// </summary>
    public class HMIRtXyColumnSeries : HMIXySeriesConfig
    {
        /// <summary>
        /// Creates a column series.
        /// </summary>
        public HMIRtXyColumnSeries()
        {
            ChartSeriesType = ChartSeriesType.Column;
        }
    }
}
