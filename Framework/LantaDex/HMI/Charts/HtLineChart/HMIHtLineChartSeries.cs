using LantaDex.HMI.Charts.Series;

namespace LantaDex.HMI.Charts.HtLineChart
{
    /// <summary>
    /// A line series of a history trend.
    /// </summary>
    public class HMIHtLineChartSeries : HMISeries
    {
    }
}
