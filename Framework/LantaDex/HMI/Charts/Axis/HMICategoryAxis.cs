namespace LantaDex.HMI.Charts.Axis
{
    /// <summary>
    /// The category axis of a column chart.
    /// </summary>
    public class HMICategoryAxis
    {
        public string Header { get; set; }

        public double LabelRotationAngle { get; set; }

        public bool IsShowGridLines { get; set; } = true;

        public bool IsVisible { get; set; } = true;
    }
}
