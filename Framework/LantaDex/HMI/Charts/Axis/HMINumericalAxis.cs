namespace LantaDex.HMI.Charts.Axis
{
    /// <summary>
    /// A value axis.
    /// </summary>
    public class HMINumericalAxis
    {
        /// <summary>
        /// The axis title.
        /// </summary>
        public string Header { get; set; }

        /// <summary>
        /// The smallest value shown.
        /// </summary>
        public double Minimum { get; set; }

        /// <summary>
        /// The largest value shown.
        /// </summary>
        public double Maximum { get; set; } = 100;

        /// <summary>
        /// The step between labels.
        /// </summary>
        public double Interval { get; set; } = 10;

        /// <summary>
        /// Whether grid lines are drawn.
        /// </summary>
        public bool IsShowGridLines { get; set; } = true;

        /// <summary>
        /// Whether the axis is drawn.
        /// </summary>
        public bool IsVisible { get; set; } = true;
    }
}
