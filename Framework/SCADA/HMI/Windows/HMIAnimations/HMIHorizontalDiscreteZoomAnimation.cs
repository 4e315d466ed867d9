using SCADA.HMI.Windows.HMIAnimations.Helpers;

namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// Zooms horizontally by the expression value.
    /// </summary>
    public class HMIHorizontalDiscreteZoomAnimation : HMIDiscreteAnimation
    {
        /// <summary>
        /// The zoom direction.
        /// </summary>
        public AnimationEnum.HorizontalZoomDirection HorizontalZoomDirection { get; set; }
    }
}
