namespace LantaDex.HMI.Core.HMI.Action
{
    /// <summary>
    /// An action that writes through an expression.
    /// </summary>
    public abstract class HMIExpressionAction : HMIAction
    {
    }
}
