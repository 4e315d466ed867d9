using System.Windows.Media;

namespace SCADA.HMI.Windows.HMIShapes
{
    /// <summary>
    /// A text.
    /// </summary>
    public class HMIText : HMIShape
    {
        /// <summary>
        /// The text.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// The text colour.
        /// </summary>
        public Brush ForeColor { get; set; }

        /// <summary>
        /// Whether the text stretches to the size.
        /// </summary>
        public bool IsStretch { get; set; }
    }
}
