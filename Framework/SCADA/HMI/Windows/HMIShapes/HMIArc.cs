namespace SCADA.HMI.Windows.HMIShapes
{
    /// <summary>
    /// An arc.
    /// </summary>
    public class HMIArc : HMIShape
    {
        /// <summary>
        /// Angle where the arc starts.
        /// </summary>
        public double StartAngle { get; set; }

        /// <summary>
        /// Angle the arc spans.
        /// </summary>
        public double SweepAngle { get; set; }
    }
}
