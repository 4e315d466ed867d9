using LantaDex.HMI.Core.HMI.Action;

namespace SCADA.HMI.Windows.HMIActions
{
    /// <summary>
    /// A script run on an event of the element.
    /// </summary>
    public class HMIEvent : HMIAction
    {
        /// <summary>
        /// The event that runs the script.
        /// </summary>
        public string EventName { get; set; }

        /// <summary>
        /// The script text.
        /// </summary>
        public string Script { get; set; }
    }
}
