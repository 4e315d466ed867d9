using LantaDex.HMI.Core.HMI.Animation;

namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// An animation mapping an expression range linearly onto a property range.
    /// </summary>
    public abstract class HMILinearAnimation : HMIExpressionAnimation
    {
        /// <summary>
        /// Expression value mapped to MaxPropertyValue.
        /// </summary>
        public double MaxExpressionValue { get; set; }

        /// <summary>
        /// Expression value mapped to MinPropertyValue.
        /// </summary>
        public double MinExpressionValue { get; set; }

        /// <summary>
        /// Property value at MaxExpressionValue.
        /// </summary>
        public double MaxPropertyValue { get; set; }

        /// <summary>
        /// Property value at MinExpressionValue.
        /// </summary>
        public double MinPropertyValue { get; set; }
    }
}
