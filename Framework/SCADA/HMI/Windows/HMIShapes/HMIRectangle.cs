using System.Windows;
using System.Windows.Shapes;

namespace SCADA.HMI.Windows.HMIShapes
{
    /// <summary>
    /// A rectangle.
    /// </summary>
    public class HMIRectangle : HMIShape
    {
        /// <summary>
        /// A rectangle that fills the element.
        /// </summary>
        protected override FrameworkElement CreateShape()
        {
            return new Rectangle();
        }
    }
}
