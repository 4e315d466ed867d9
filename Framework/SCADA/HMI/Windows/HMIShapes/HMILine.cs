using System.Windows;
using System.Windows.Shapes;

namespace SCADA.HMI.Windows.HMIShapes
{
    /// <summary>
    /// A line.
    /// </summary>
    public class HMILine : HMIShape
    {
        private double _x1;
        private double _y1;
        private double _x2;
        private double _y2;

        /// <summary>
        /// Start X.
        /// </summary>
        public double X1 { get { return _x1; } set { _x1 = value; Draw(); } }

        /// <summary>
        /// Start Y.
        /// </summary>
        public double Y1 { get { return _y1; } set { _y1 = value; Draw(); } }

        /// <summary>
        /// End X.
        /// </summary>
        public double X2 { get { return _x2; } set { _x2 = value; Draw(); } }

        /// <summary>
        /// End Y.
        /// </summary>
        public double Y2 { get { return _y2; } set { _y2 = value; Draw(); } }

        /// <summary>
        /// The line from (X1, Y1) to (X2, Y2).
        /// </summary>
        protected override FrameworkElement CreateShape()
        {
            return new Line { X1 = X1, Y1 = Y1, X2 = X2, Y2 = Y2 };
        }
    }
}
