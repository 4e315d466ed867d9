namespace SCADA.HMI.Windows.HMIShapes
{
    /// <summary>
    /// A line.
    /// </summary>
    public class HMILine : HMIShape
    {
        /// <summary>
        /// Start X.
        /// </summary>
        public double X1 { get; set; }

        /// <summary>
        /// Start Y.
        /// </summary>
        public double Y1 { get; set; }

        /// <summary>
        /// End X.
        /// </summary>
        public double X2 { get; set; }

        /// <summary>
        /// End Y.
        /// </summary>
        public double Y2 { get; set; }
    }
}
