using System.Windows.Media;

namespace LantaDex.HMI.Gauges.Pointer
{
    /// <summary>
    /// The pointer of a circular gauge.
    /// </summary>
    public class HMICircularGaugePointer
    {
        /// <summary>
        /// The pointer colour.
        /// </summary>
        public Brush PointerColor { get; set; }

        /// <summary>
        /// The colour of the cap.
        /// </summary>
        public Brush PointerCircleColor { get; set; }

        /// <summary>
        /// The pointer length, relative to the radius.
        /// </summary>
        public double PointerLength { get; set; } = 0.6;

        /// <summary>
        /// The size of the cap.
        /// </summary>
        public double PointerCircleSize { get; set; } = 6;

        /// <summary>
        /// The value pointed at.
        /// </summary>
        public double PointerValues { get; set; }
    }
}
