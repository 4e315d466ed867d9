using System.Windows.Media;
using LantaDex.HMI.Core.HMI.Core;
using SCADA.HMI.Windows.HMIAnimations;

namespace SCADA.HMI.Windows.HMIShapes
{
    /// <summary>
    /// Base of the drawn shapes: fill, stroke and partial fill.
    /// </summary>
    public class HMIShape : HMIElement
    {
        /// <summary>
        /// The fill brush.
        /// </summary>
        public Brush Fill { get; set; }

        /// <summary>
        /// Whether the shape is filled with FillImage instead of Fill.
        /// </summary>
        public bool IsImage { get; set; }

        /// <summary>
        /// The image file of the fill.
        /// </summary>
        public string FillImage { get; set; }

        /// <summary>
        /// How the fill image is stretched.
        /// </summary>
        public Stretch FillLocation { get; set; }

        /// <summary>
        /// The outline brush.
        /// </summary>
        public Brush Stroke { get; set; }

        /// <summary>
        /// The outline width.
        /// </summary>
        public double StrokeThickness { get; set; } = 1;

        /// <summary>
        /// The dash pattern of the outline.
        /// </summary>
        public DoubleCollection StrokeDashArray { get; set; }

        /// <summary>
        /// The offset of the dash pattern.
        /// </summary>
        public double StrokeDashOffset { get; set; }

        /// <summary>
        /// The cap of the dashes.
        /// </summary>
        public PenLineCap StrokeDashCap { get; set; }

        /// <summary>
        /// The cap at the start of the outline.
        /// </summary>
        public PenLineCap StrokeStartLineCap { get; set; }

        /// <summary>
        /// The joint of the outline's segments.
        /// </summary>
        public PenLineJoin StrokeLineJoin { get; set; }

        /// <summary>
        /// Filled part of the width (0..1).
        /// </summary>
        public double ProportionX { get; set; } = 1;

        /// <summary>
        /// Filled part of the height (0..1).
        /// </summary>
        public double ProportionY { get; set; } = 1;

        /// <summary>
        /// Direction of the horizontal partial fill.
        /// </summary>
        public HorizontalFillDirection HorizontalPartialFillDirection { get; set; }

        /// <summary>
        /// Direction of the vertical partial fill.
        /// </summary>
        public VerticalFillDirection VerticalPartialFillDirection { get; set; }
    }
}
