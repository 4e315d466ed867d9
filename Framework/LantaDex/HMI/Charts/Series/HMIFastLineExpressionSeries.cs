namespace LantaDex.HMI.Charts.Series
{
    /// <summary>
    /// A line series of a real-time trend.
    /// </summary>
    public class HMIFastLineExpressionSeries : HMISeries
    {
    }
}
