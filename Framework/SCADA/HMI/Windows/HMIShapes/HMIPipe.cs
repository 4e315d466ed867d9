using System.Windows.Media;
using SCADA.HMI.Windows.BaseDataStruct;

namespace SCADA.HMI.Windows.HMIShapes
{
    /// <summary>
    /// A pipe with liquid flowing in it.
    /// </summary>
    public class HMIPipe : HMIShape
    {
        /// <summary>
        /// The points of the pipe.
        /// </summary>
        public HMIPointCollection Points { get; set; } = new HMIPointCollection();

        /// <summary>
        /// Whether the liquid flows along the points.
        /// </summary>
        public bool ForwardFlow { get; set; } = true;

        /// <summary>
        /// Width of the pipe.
        /// </summary>
        public double PipeWidth { get; set; } = 15;

        /// <summary>
        /// Width of the liquid.
        /// </summary>
        public double LiquidWidth { get; set; } = 5;

        /// <summary>
        /// Colour of the pipe.
        /// </summary>
        public Color PipeColor { get; set; } = Colors.Black;

        /// <summary>
        /// Colour of the liquid.
        /// </summary>
        public Color LiquidColor { get; set; } = Colors.Blue;
    }
}
