using LantaDex.HMI.Core.HMI.Animation;
using SCADA.HMI.Windows.HMIAnimations.Helpers;

namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// Blinks the element.
    /// </summary>
    public class HMIBlinkAnimation : HMIExpressionAnimation
    {
        /// <summary>
        /// The blink speed.
        /// </summary>
        public AnimationEnum.BlinkSpeed Speed { get; set; }
    }
}
