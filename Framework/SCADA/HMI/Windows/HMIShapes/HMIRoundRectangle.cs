using System.Windows;
using System.Windows.Shapes;

namespace SCADA.HMI.Windows.HMIShapes
{
    /// <summary>
    /// A rounded rectangle.
    /// </summary>
    public class HMIRoundRectangle : HMIShape
    {
        private double _radiusX;
        private double _radiusY;

        /// <summary>
        /// Horizontal corner radius.
        /// </summary>
        public double RadiusX { get { return _radiusX; } set { _radiusX = value; Draw(); } }

        /// <summary>
        /// Vertical corner radius.
        /// </summary>
        public double RadiusY { get { return _radiusY; } set { _radiusY = value; Draw(); } }

        /// <summary>
        /// A rectangle that fills the element, with its corners rounded by the radii.
        /// </summary>
        protected override FrameworkElement CreateShape()
        {
            return new Rectangle { RadiusX = RadiusX, RadiusY = RadiusY };
        }
    }
}
