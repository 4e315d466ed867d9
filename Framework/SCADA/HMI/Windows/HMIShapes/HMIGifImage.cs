using System.Windows.Controls;

namespace SCADA.HMI.Windows.HMIShapes
{
    /// <summary>
    /// An animated GIF image.
    /// </summary>
    public class HMIGifImage : HMIShape
    {
        /// <summary>
        /// The image file, relative to the project's Image folder.
        /// </summary>
        public string ImagePath { get; set; }
    }
}
