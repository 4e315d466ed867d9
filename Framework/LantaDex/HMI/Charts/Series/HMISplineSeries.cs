using LantaDex.ChartsComponent;

namespace LantaDex.HMI.Charts.Series
{
    /// <summary>
    /// A spline series of a trend.
    /// </summary>
    public class HMISplineSeries : HMISeries
    {
        /// <summary>
        /// Creates a spline series.
        /// </summary>
        public HMISplineSeries()
        {
            ChartSeriesType = ChartSeriesType.Spline;
        }
    }
}
