namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// Rotates at a speed given by the expression.
    /// </summary>
    public class HMIRotateSpeedAnimation : HMILinearAnimation
    {
        /// <summary>
        /// The angle of each step.
        /// </summary>
        public double RotateAngle { get; set; }

        /// <summary>
        /// The speed.
        /// </summary>
        public double RotateSpeed { get; set; }
    }
}
