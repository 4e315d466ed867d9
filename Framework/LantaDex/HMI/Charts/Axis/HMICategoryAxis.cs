namespace LantaDex.HMI.Charts.Axis
{
    /// <summary>
    /// The category axis of a column chart.
    /// </summary>
    public class HMICategoryAxis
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

        public double LabelRotationAngle { get; set; }

        public bool IsShowGridLines { get; set; } = true;

        public bool IsVisible { get; set; } = true;
    }
}
