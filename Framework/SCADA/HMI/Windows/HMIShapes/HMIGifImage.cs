using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SCADA.HMI.Windows.Common;

namespace SCADA.HMI.Windows.HMIShapes
{
    /// <summary>
    /// An animated GIF image.
    /// </summary>
    public class HMIGifImage : HMIShape
    {
        private string _imagePath;

        /// <summary>
        /// The image file, relative to the project's Image folder.
        /// </summary>
        public string ImagePath { get { return _imagePath; } set { _imagePath = value; Draw(); } }

        /// <summary>
        /// The image of the file, stretched to the size (a GIF shows its first frame).
        /// </summary>
        protected override FrameworkElement CreateShape()
        {
            return new Image { Source = HMIDrawing.LoadImage(ImagePath), Stretch = Stretch.Fill };
        }
    }
}
