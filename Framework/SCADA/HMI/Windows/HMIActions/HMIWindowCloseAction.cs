using LantaDex.HMI.Core.HMI.Action;

namespace SCADA.HMI.Windows.HMIActions
{
    /// <summary>
    /// Closes a window.
    /// </summary>
    public class HMIWindowCloseAction : HMIAction
    {
        /// <summary>
        /// The window closed.
        /// </summary>
        public string WindowName { get; set; }
    }
}
