using System.Windows.Media;
using LantaDex.HMIGauge;

namespace LantaDex.HMI.Gauges
{
    /// <summary>
    /// The scale of a circular gauge.
    /// </summary>
    public class HMICircularGaugeScale
    {
        /// <summary>
        /// The rim colour.
        /// </summary>
        public Brush RimStroke { get; set; }

        /// <summary>
        /// The rim width.
        /// </summary>
        public double RimStrokeWidth { get; set; } = 1;

        /// <summary>
        /// The colour of the major ticks.
        /// </summary>
        public Brush TickStroke { get; set; }

        /// <summary>
        /// The colour of the minor ticks.
        /// </summary>
        public Brush SmallTickStroke { get; set; }

        /// <summary>
        /// The colour of the labels.
        /// </summary>
        public Brush Labelstroke { get; set; }

        /// <summary>
        /// The first value.
        /// </summary>
        public double ScaleStartValue { get; set; }

        /// <summary>
        /// The last value.
        /// </summary>
        public double ScaleEndValue { get; set; } = 100;

        /// <summary>
        /// The step between major ticks.
        /// </summary>
        public double ScaleInterval { get; set; } = 10;

        /// <summary>
        /// The minor ticks between major ticks.
        /// </summary>
        public double ScaleMinorTicksPerInterval { get; set; } = 5;

        /// <summary>
        /// Angle where the scale starts.
        /// </summary>
        public double StartAngle { get; set; } = 135;

        /// <summary>
        /// Angle the scale spans.
        /// </summary>
        public double SweepAngle { get; set; } = 270;

        /// <summary>
        /// Where the ticks and labels are drawn.
        /// </summary>
        public TickPosition PointPointerPosition { get; set; } = TickPosition.Outside;
    }
}
