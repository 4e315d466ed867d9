using SCADA.HMI.Windows.HMIAnimations.Helpers;

namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// Zooms vertically by the expression value.
    /// </summary>
    public class HMIVerticalDiscreteZoomAnimation : HMIDiscreteAnimation
    {
        /// <summary>
        /// The zoom direction.
        /// </summary>
        public AnimationEnum.VerticalZoomDirection VerticalZoomDirection { get; set; }
    }
}
