namespace LantaDex.HMI.Core.HMI.Action
{
    /// <summary>
    /// An action that writes through an expression.
    /// </summary>
    public abstract class HMIExpressionAction : HMIAction
    {
        /// <summary>
        /// The expression the action runs.
        /// </summary>
        public string Expression { get; set; }
    }
}
