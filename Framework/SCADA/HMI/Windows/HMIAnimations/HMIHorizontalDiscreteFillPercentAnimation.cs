namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// Fills horizontally to percents chosen by the expression value.
    /// </summary>
    public class HMIHorizontalDiscreteFillPercentAnimation : HMIDiscreteAnimation
    {
        /// <summary>
        /// The fill direction.
        /// </summary>
        public HorizontalFillDirection HorizontalFillDirection { get; set; }
    }
}
