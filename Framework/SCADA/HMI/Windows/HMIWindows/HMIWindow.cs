using System.Windows.Media;
using LantaDex.HMI.Core.HMI.Core;

namespace SCADA.HMI.Windows.HMIWindows
{
    /// <summary>
    /// An HMI window: the page that holds the elements.
    /// </summary>
    public class HMIWindow : HMIElement
    {
        /// <summary>
        /// Creates an empty window.
        /// </summary>
        public HMIWindow()
        {
            Children = new HMIElementCollection(this);
        }
        
        /// <summary>
        /// The elements of the window.
        /// </summary>
        public HMIElementCollection Children { get; }

        /// <summary>
        /// The scripts of the window.
        /// </summary>
        public HMIWindowScriptCollection ChildScript { get; set; } = new HMIWindowScriptCollection();

        /// <summary>
        /// Whether the background is BackgroundImage instead of Background.
        /// </summary>
        public bool IsImage { get; set; }

        /// <summary>
        /// The image file of the background.
        /// </summary>
        public string BackgroundImage { get; set; }

        /// <summary>
        /// How the background image is stretched.
        /// </summary>
        public Stretch FillLocation { get; set; }
    }
}
