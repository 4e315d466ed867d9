namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// Fills horizontally by percent.
    /// </summary>
    public class HMIHorizontalFillPercentAnimation : HMILinearAnimation
    {
        /// <summary>
        /// The fill direction.
        /// </summary>
        public HorizontalFillDirection HorizontalFillDirection { get; set; }
    }
}
