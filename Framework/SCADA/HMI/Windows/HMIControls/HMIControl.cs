using System.Windows.Media;
using LantaDex.HMI.Core.HMI.Core;

namespace SCADA.HMI.Windows.HMIControls
{
    /// <summary>
    /// Base of the input controls.
    /// </summary>
    public class HMIControl : HMIElement
    {
        /// <summary>
        /// Whether the background is BackgroundImage instead of Background.
        /// </summary>
        public bool IsBackgroundImage { get; set; }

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
