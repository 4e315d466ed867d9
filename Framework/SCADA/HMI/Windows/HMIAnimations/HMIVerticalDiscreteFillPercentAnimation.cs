namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// Fills vertically to percents chosen by the expression value.
    /// </summary>
    public class HMIVerticalDiscreteFillPercentAnimation : HMIDiscreteAnimation
    {
        /// <summary>
        /// The fill direction.
        /// </summary>
        public VerticalFillDirection VerticalFillDirection { get; set; }
    }
}
