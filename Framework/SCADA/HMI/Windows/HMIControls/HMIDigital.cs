using System.Windows.Media;

namespace SCADA.HMI.Windows.HMIControls
{
    /// <summary>
    /// A nixie-tube number display.
    /// </summary>
    public class HMIDigital : HMIControl
    {
        /// <summary>
        /// The number shown.
        /// </summary>
        public double Number { get; set; }

        /// <summary>
        /// Digits after the decimal point.
        /// </summary>
        public int Bit { get; set; }

        /// <summary>
        /// Number of digits.
        /// </summary>
        public int FullBit { get; set; }

        /// <summary>
        /// Colour of the digits.
        /// </summary>
        public Brush Color { get; set; }
    }
}
