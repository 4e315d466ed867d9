namespace LantaDex.HMI.Charts.Axis
{
    /// <summary>
    /// The time axis of a trend.
    /// </summary>
    public class HMIDateTimeAxis
    {
        /// <summary>
        /// The axis title.
        /// </summary>
        public string Header { get; set; }

        /// <summary>
        /// The label format.
        /// </summary>
        public DateTimeFormat DateFormat { get; set; }

        /// <summary>
        /// The label angle.
        /// </summary>
        public double LabelRotationAngle { get; set; }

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
