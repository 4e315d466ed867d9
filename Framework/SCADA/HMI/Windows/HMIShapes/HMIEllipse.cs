using System.Windows;
using System.Windows.Shapes;

namespace SCADA.HMI.Windows.HMIShapes
{
    /// <summary>
    /// An ellipse.
    /// </summary>
    public class HMIEllipse : HMIShape
    {
        /// <summary>
        /// An ellipse that fills the element.
        /// </summary>
        protected override FrameworkElement CreateShape()
        {
            return new Ellipse();
        }
    }
}
