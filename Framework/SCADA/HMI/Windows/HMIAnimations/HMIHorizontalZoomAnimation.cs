using SCADA.HMI.Windows.HMIAnimations.Helpers;

namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// Zooms horizontally.
    /// </summary>
    public class HMIHorizontalZoomAnimation : HMILinearAnimation
    {
        /// <summary>
        /// The zoom direction.
        /// </summary>
        public AnimationEnum.HorizontalZoomDirection HorizontalZoomDirection { get; set; }
    }
}
