using SCADA.HMI.Windows.BaseDataStruct;

namespace SCADA.HMI.Windows.HMIShapes
{
    /// <summary>
    /// A Bezier curve.
    /// </summary>
    public class HMIBezierCurve : HMIShape
    {
        /// <summary>
        /// The points.
        /// </summary>
        public HMIPointCollection Points { get; set; } = new HMIPointCollection();
    }
}
