namespace LantaDex.HMI.Charts.ViewModel
{
    /// <summary>
    /// The numerical axis of a history column chart.
    /// </summary>
    public class HtColumnChartNumAxis : LantaDex.HMI.Charts.Axis.HMINumericalAxis
    {
    }
}
