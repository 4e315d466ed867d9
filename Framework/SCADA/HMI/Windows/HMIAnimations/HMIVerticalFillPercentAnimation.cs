namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// Fills vertically by percent.
    /// </summary>
    public class HMIVerticalFillPercentAnimation : HMILinearAnimation
    {
        /// <summary>
        /// The fill direction.
        /// </summary>
        public VerticalFillDirection VerticalFillDirection { get; set; }
    }
}
