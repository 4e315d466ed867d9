using LantaDex.HMI.Core.HMI.Animation;

namespace SCADA.HMI.Windows.HMIGroups
{
    /// <summary>
    /// An element with extended properties (a group, a panel template or its instance) and the
    /// animations that drive them.
    /// </summary>
    public interface ISupportExtendProperty
    {
        HMIExtendPropertyCollection ExtendProperties { get; set; }

        /// <summary>
        /// <see cref="HMIExtendPropertyAnimation"/>s.
        /// </summary>
        HMIAnimationCollection ExtendPropertyAnimations { get; set; }
    }

    /// <summary>
    /// An animation that sets an extended property from an expression.
    /// </summary>
    public class HMIExtendPropertyAnimation : HMIExpressionAnimation
    {
        public string PropertyName { get; set; }
    }
}
