using SCADA.HMI.Windows.HMIAnimations.Helpers;

namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// Zooms vertically.
    /// </summary>
    public class HMIVerticalZoomAnimation : HMILinearAnimation
    {
        /// <summary>
        /// The zoom direction.
        /// </summary>
        public AnimationEnum.VerticalZoomDirection VerticalZoomDirection { get; set; }
    }
}
