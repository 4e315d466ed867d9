using LantaDex.HMI.Core.HMI.Action;

namespace SCADA.HMI.Windows.HMIActions
{
    /// <summary>
    /// Opens a window.
    /// </summary>
    public class HMIWindowOpenAction : HMIAction
    {
        /// <summary>
        /// The window opened.
        /// </summary>
        public string WindowName { get; set; }
    }
}
