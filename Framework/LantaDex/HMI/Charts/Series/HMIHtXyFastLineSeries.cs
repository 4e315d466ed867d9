namespace LantaDex.HMI.Charts.Series
{
    /// <summary>
    /// A history XY line series.
    /// </summary>
    public class HMIHtXyFastLineSeries : HMIXySeriesConfig
    {
    }
}
