using LantaDex.ChartsComponent;

namespace LantaDex.HMI.Charts.Series
{
    /// <summary>
    /// A real-time XY spline series.
    /// </summary>
    public class HMIRtXySplineSeries : HMIXySeriesConfig
    {
        /// <summary>
        /// Creates a spline series.
        /// </summary>
        public HMIRtXySplineSeries()
        {
            ChartSeriesType = ChartSeriesType.Spline;
        }
    }
}
