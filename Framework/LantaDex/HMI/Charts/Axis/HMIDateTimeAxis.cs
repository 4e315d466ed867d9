namespace LantaDex.HMI.Charts.Axis
{
    /// <summary>
    /// The time axis of a trend.
    /// </summary>
    public class HMIDateTimeAxis
    {
        /// <summary>
        /// The axis title (written as DevTextInfo).
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public string Header { get; set; }

        /// <summary>
        /// The axis title as a text object, over Header.
        /// </summary>
        public DevTextInfo DevTextInfo
        {
            get { return new DevTextInfo { Text = Header }; }
            set { Header = value == null ? null : value.Text; }
        }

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
