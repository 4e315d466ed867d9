namespace SCADA.HMI.Windows.HMIShapes
{
    /// <summary>
    /// An arch.
    /// </summary>
    public class HMIArch : HMIShape
    {
        /// <summary>
        /// Angle where the arch starts.
        /// </summary>
        public double StartAngle { get; set; }

        /// <summary>
        /// Angle the arch spans.
        /// </summary>
        public double SweepAngle { get; set; }
    }
}
