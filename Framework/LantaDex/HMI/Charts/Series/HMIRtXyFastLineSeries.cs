namespace LantaDex.HMI.Charts.Series
{
    /// <summary>
    /// A real-time XY line series.
    /// </summary>
    public class HMIRtXyFastLineSeries : HMIXySeriesConfig
    {
    }
}
