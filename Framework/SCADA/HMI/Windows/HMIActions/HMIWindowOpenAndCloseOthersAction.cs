using LantaDex.HMI.Core.HMI.Action;

namespace SCADA.HMI.Windows.HMIActions
{
    /// <summary>
    /// Opens a window and closes the others.
    /// </summary>
    public class HMIWindowOpenAndCloseOthersAction : HMIAction
    {
        /// <summary>
        /// The window opened.
        /// </summary>
        public string WindowName { get; set; }
    }
}
