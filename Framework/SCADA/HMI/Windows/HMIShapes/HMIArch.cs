using System.Windows;

namespace SCADA.HMI.Windows.HMIShapes
{
    /// <summary>
    /// An arch.
    /// </summary>
    public class HMIArch : HMIShape
    {
        private double _startAngle;
        private double _sweepAngle = 260;

        /// <summary>
        /// Angle where the arch starts.
        /// </summary>
        public double StartAngle { get { return _startAngle; } set { _startAngle = value; Draw(); } }

        /// <summary>
        /// Angle the arch spans.
        /// </summary>
        public double SweepAngle { get { return _sweepAngle; } set { _sweepAngle = value; Draw(); } }

        /// <summary>
        /// The arc from the start angle over the sweep, closed by its chord.
        /// </summary>
        protected override FrameworkElement CreateShape()
        {
            return CreateArc(StartAngle, SweepAngle, true, false);
        }
    }
}
