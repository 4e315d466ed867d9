using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using SCADA.HMI.Windows.BaseDataStruct;

namespace SCADA.HMI.Windows.HMIShapes
{
    /// <summary>
    /// A polygon.
    /// </summary>
    public class HMIPolygon : HMIShape
    {
        private HMIPointCollection _points = new HMIPointCollection();

        /// <summary>
        /// The corners.
        /// </summary>
        public HMIPointCollection Points { get { return _points; } set { _points = value; Draw(); } }

        /// <summary>
        /// The polygon of the corners.
        /// </summary>
        protected override FrameworkElement CreateShape()
        {
            return new Polygon { Points = new PointCollection(Points) };
        }
    }
}
