namespace SCADA.HMI.Windows.HMIShapes
{
    /// <summary>
    /// A rounded rectangle.
    /// </summary>
    public class HMIRoundRectangle : HMIShape
    {
        /// <summary>
        /// Horizontal corner radius.
        /// </summary>
        public double RadiusX { get; set; }

        /// <summary>
        /// Vertical corner radius.
        /// </summary>
        public double RadiusY { get; set; }
    }
}
