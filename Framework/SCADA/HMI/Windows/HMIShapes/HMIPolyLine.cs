using SCADA.HMI.Windows.BaseDataStruct;

namespace SCADA.HMI.Windows.HMIShapes
{
    /// <summary>
    /// A polyline.
    /// </summary>
    public class HMIPolyLine : HMIShape
    {
        /// <summary>
        /// The points.
        /// </summary>
        public HMIPointCollection Points { get; set; } = new HMIPointCollection();
    }
}
