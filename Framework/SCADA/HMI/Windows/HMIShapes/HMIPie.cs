namespace SCADA.HMI.Windows.HMIShapes
{
    /// <summary>
    /// A pie slice.
    /// </summary>
    public class HMIPie : HMIShape
    {
        /// <summary>
        /// Angle where the slice starts.
        /// </summary>
        public double StartAngle { get; set; }

        /// <summary>
        /// Angle the slice spans.
        /// </summary>
        public double SweepAngle { get; set; }
    }
}
