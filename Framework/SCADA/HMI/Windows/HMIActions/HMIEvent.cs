using LantaDex.HMI.Core.HMI.Action;

namespace SCADA.HMI.Windows.HMIActions
{
    /// <summary>
    /// A script run on an event of the element.
    /// </summary>
    public class HMIEvent : HMIExpressionAction
    {
        /// <summary>
        /// The event that runs the script.
        /// </summary>
        public string EventName { get; set; }

        /// <summary>
        /// The script text.
        /// </summary>
        public string Script { get; set; }

        /// <summary>
        /// The event's shown name.
        /// </summary>
        public string DisplayName
        {
            get { return HMIActionManager.GetDisplayName(EventName); }
        }
    }
}
