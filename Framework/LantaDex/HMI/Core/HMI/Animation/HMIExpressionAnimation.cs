namespace LantaDex.HMI.Core.HMI.Animation
{
    /// <summary>
    /// An animation driven by an expression.
    /// </summary>
    public abstract class HMIExpressionAnimation : HMIAnimation
    {
        /// <summary>
        /// The expression that drives the animation.
        /// </summary>
        public string Expression { get; set; }
    }
}
