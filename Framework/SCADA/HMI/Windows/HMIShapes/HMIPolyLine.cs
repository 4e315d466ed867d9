using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using SCADA.HMI.Windows.BaseDataStruct;

namespace SCADA.HMI.Windows.HMIShapes
{
    /// <summary>
    /// A polyline.
    /// </summary>
    public class HMIPolyLine : HMIShape
    {
        private HMIPointCollection _points = new HMIPointCollection();

        /// <summary>
        /// The points.
        /// </summary>
        public HMIPointCollection Points { get { return _points; } set { _points = value; Draw(); } }

        /// <summary>
        /// The line through the points.
        /// </summary>
        protected override FrameworkElement CreateShape()
        {
            return new Polyline { Points = new PointCollection(Points) };
        }
    }
}
