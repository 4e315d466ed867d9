using System.Windows.Media;
using LantaDex.HMI.Core.HMI.Core;

namespace SCADA.HMI.Windows.HMIWindows
{
    /// <summary>
    /// An HMI window: the page that holds the elements.
    /// </summary>
    public class HMIWindow : HMIPanel
    {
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
