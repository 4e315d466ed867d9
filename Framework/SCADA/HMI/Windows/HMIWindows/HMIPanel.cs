using LantaDex.HMI.Core.HMI.Core;

namespace SCADA.HMI.Windows.HMIWindows
{
    /// <summary>
    /// A page that holds elements and scripts: the base of windows and faceplate templates.
    /// </summary>
    public class HMIPanel : HMIElement
    {
        /// <summary>
        /// Creates an empty panel.
        /// </summary>
        public HMIPanel()
        {
            Children = new HMIElementCollection(this);
        }

        /// <summary>
        /// The elements of the panel.
        /// </summary>
        public HMIElementCollection Children { get; }

        /// <summary>
        /// The scripts of the panel.
        /// </summary>
        public HMIWindowScriptCollection ChildScript { get; set; } = new HMIWindowScriptCollection();
    }
}
