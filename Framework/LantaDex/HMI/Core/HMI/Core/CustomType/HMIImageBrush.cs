using System.IO;
using System.Windows.Media;
using System.Windows.Shapes;

namespace LantaDex.HMI.Core.HMI.Core.CustomType
{
    /// <summary>
    /// A brush of an animation table: a WPF brush, or an image file shown with a stretch mode.
    /// </summary>
    public class HMIImageBrush
    {
        /// <summary>
        /// The brush; null when the value is an image.
        /// </summary>
        public Brush BrushValue { get; set; }

        /// <summary>
        /// The image file, when BrushValue is null.
        /// </summary>
        public string Path { get; set; } = string.Empty;

        /// <summary>
        /// How the image is stretched.
        /// </summary>
        public Stretch Location { get; set; }
    }
}
