namespace LantaDex.HMI.Core.HMI.Action
{
    /// <summary>
    /// Base of the actions and events of an element.
    /// </summary>
    public abstract class HMIAction
    {
        /// <summary>
        /// The expression or target of the action.
        /// </summary>
        public string Expression { get; set; }
    }
}
