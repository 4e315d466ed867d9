using LantaDex.HMI.Core.HMI.Animation;

namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// Shows an analog value.
    /// </summary>
    public class HMIAnalogValueDisplayAnimation : HMIExpressionAnimation
    {
        /// <summary>
        /// Digits after the decimal point.
        /// </summary>
        public int DecimalDigits { get; set; }

        /// <summary>
        /// Digits before the decimal point.
        /// </summary>
        public int IntegerDigits { get; set; }

        /// <summary>
        /// Whether the value is shown in scientific notation.
        /// </summary>
        public bool IsScientificNotation { get; set; }

        /// <summary>
        /// Whether thousands are separated.
        /// </summary>
        public bool IsThousandsSeperator { get; set; }
    }
}
