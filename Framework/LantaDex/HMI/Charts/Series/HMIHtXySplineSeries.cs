using LantaDex.ChartsComponent;

namespace LantaDex.HMI.Charts.Series
{
    /// <summary>
    /// A history XY spline series.
    /// </summary>
    public class HMIHtXySplineSeries : HMIXySeriesConfig
    {
        /// <summary>
        /// Creates a spline series.
        /// </summary>
        public HMIHtXySplineSeries()
        {
            ChartSeriesType = ChartSeriesType.Spline;
        }
    }
}
