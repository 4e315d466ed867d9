using LantaDex.HMI.Core.HMI.Animation;

namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// Starts or stops the flow of a pipe.
    /// </summary>
    public class HMIFlowingStartStopAnimation : HMIExpressionAnimation
    {
        /// <summary>
        /// Whether the liquid flows forward.
        /// </summary>
        public bool IsForwardFlow { get; set; }

        /// <summary>
        /// Whether it flows.
        /// </summary>
        public bool IsFlowing { get; set; }

        /// <summary>
        /// The flowing speed.
        /// </summary>
        public FlowingSpeed FlowingSpeed { get; set; }
    }
}
