using System.Windows.Shapes;

namespace LantaDex.HMI.Charts.Series
{
    /// <summary>
    /// How a series of a custom chart is drawn.
    /// </summary>
    public enum HMISeriesType
    {
        /// <summary>
        /// Line
        /// </summary>
        Line,
        /// <summary>
        /// Spline
        /// </summary>
        Spline,
        /// <summary>
        /// Column
        /// </summary>
        Column
    }
}
