using System.Windows.Controls;

namespace SCADA.HMI.Windows.HMIShapes
{
    /// <summary>
    /// An image.
    /// </summary>
    public class HMIImage : HMIShape
    {
        /// <summary>
        /// The image file, relative to the project's Image folder.
        /// </summary>
        public string ImagePath { get; set; }
    }
}
