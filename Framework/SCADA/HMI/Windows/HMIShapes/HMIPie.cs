using System.Windows;

namespace SCADA.HMI.Windows.HMIShapes
{
    /// <summary>
    /// A pie slice.
    /// </summary>
    public class HMIPie : HMIShape
    {
        private double _startAngle;
        private double _sweepAngle = 260;

        /// <summary>
        /// Angle where the slice starts.
        /// </summary>
        public double StartAngle { get { return _startAngle; } set { _startAngle = value; Draw(); } }

        /// <summary>
        /// Angle the slice spans.
        /// </summary>
        public double SweepAngle { get { return _sweepAngle; } set { _sweepAngle = value; Draw(); } }

        /// <summary>
        /// The slice from the start angle over the sweep, of the ellipse that fills the element.
        /// </summary>
        protected override FrameworkElement CreateShape()
        {
            return CreateArc(StartAngle, SweepAngle, true, true);
        }
    }
}
