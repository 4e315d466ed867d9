using LantaDex.HMI.Core.HMI.Animation;

namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// Starts or stops a rotation.
    /// </summary>
    public class HMIRotateStartStopAnimation : HMIExpressionAnimation
    {
        /// <summary>
        /// Whether it turns clockwise.
        /// </summary>
        public bool IsClockWiseRotate { get; set; }

        /// <summary>
        /// The angle of each step.
        /// </summary>
        public double RotateAngle { get; set; }

        /// <summary>
        /// The speed.
        /// </summary>
        public double RotateSpeed { get; set; }

        /// <summary>
        /// Whether it turns.
        /// </summary>
        public bool IsRotate { get; set; }
    }
}
