using SCADA.HMI.Windows.BaseDataStruct;

namespace SCADA.HMI.Windows.HMIShapes
{
    /// <summary>
    /// A closed curve.
    /// </summary>
    public class HMIClosedCurve : HMIShape
    {
        /// <summary>
        /// The points.
        /// </summary>
        public HMIPointCollection Points { get; set; } = new HMIPointCollection();
    }
}
