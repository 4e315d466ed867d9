using SCADA.HMI.Windows.BaseDataStruct;

namespace SCADA.HMI.Windows.HMIShapes
{
    /// <summary>
    /// A polygon.
    /// </summary>
    public class HMIPolygon : HMIShape
    {
        /// <summary>
        /// The corners.
        /// </summary>
        public HMIPointCollection Points { get; set; } = new HMIPointCollection();
    }
}
