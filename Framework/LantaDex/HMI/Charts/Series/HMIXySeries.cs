namespace LantaDex.HMI.Charts.Series
{
    /// <summary>
    /// A drawn series of an XY chart.
    /// </summary>
    public class HMIXySeries : HMIXySeriesConfig
    {
    }
}
