using System.Windows;

namespace SCADA.HMI.Windows.HMIShapes
{
    /// <summary>
    /// An arc.
    /// </summary>
    public class HMIArc : HMIShape
    {
        private double _startAngle;
        private double _sweepAngle = 260;

        /// <summary>
        /// Angle where the arc starts.
        /// </summary>
        public double StartAngle { get { return _startAngle; } set { _startAngle = value; Draw(); } }

        /// <summary>
        /// Angle the arc spans.
        /// </summary>
        public double SweepAngle { get { return _sweepAngle; } set { _sweepAngle = value; Draw(); } }

        /// <summary>
        /// The arc from the start angle over the sweep, on the ellipse that fills the element.
        /// </summary>
        protected override FrameworkElement CreateShape()
        {
            return CreateArc(StartAngle, SweepAngle, false, false);
        }
    }
}
