using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using LantaDex.HMI.Core.HMI.Core;
using SCADA.HMI.Windows.Common;
using SCADA.HMI.Windows.HMIAnimations;

namespace SCADA.HMI.Windows.HMIShapes
{
    /// <summary>
    /// Base of the drawn shapes: fill, stroke and partial fill. Each kind builds its WPF shape
    /// (<see cref="CreateShape"/>), which is drawn with the fill and outline held here, at the
    /// element's size, and drawn again when a property it draws from or the size changes.
    /// </summary>
    public class HMIShape : HMIElement
    {
        private Brush _fill;
        private bool _isImage;
        private string _fillImage;
        private Stretch _fillLocation;
        private Brush _stroke = Brushes.Black;
        private double _strokeThickness = 1;

        /// <summary>
        /// The fill brush.
        /// </summary>
        public Brush Fill { get { return _fill; } set { _fill = value; Draw(); } }

        /// <summary>
        /// Whether the shape is filled with FillImage instead of Fill.
        /// </summary>
        public bool IsImage { get { return _isImage; } set { _isImage = value; Draw(); } }

        /// <summary>
        /// The image file of the fill.
        /// </summary>
        public string FillImage { get { return _fillImage; } set { _fillImage = value; Draw(); } }

        /// <summary>
        /// How the fill image is stretched.
        /// </summary>
        public Stretch FillLocation { get { return _fillLocation; } set { _fillLocation = value; Draw(); } }

        /// <summary>
        /// The outline brush.
        /// </summary>
        public Brush Stroke { get { return _stroke; } set { _stroke = value; Draw(); } }

        /// <summary>
        /// The outline width.
        /// </summary>
        public double StrokeThickness { get { return _strokeThickness; } set { _strokeThickness = value; Draw(); } }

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

        /// <summary>
        /// The WPF shape (or text, or image) of the kind, built from its properties at the element's
        /// size; a <see cref="Shape"/> gets the fill and outline. Null draws nothing.
        /// </summary>
        protected virtual FrameworkElement CreateShape()
        {
            return null;
        }

        /// <summary>
        /// Draws the element again from its properties. The whole size can be picked, so an element
        /// without fill is picked as well.
        /// </summary>
        protected void Draw()
        {
            var drawing = CreateShape();
            var shape = drawing as Shape;
            if (shape != null)
            {
                shape.Fill = IsImage ? HMIDrawing.ImageBrush(FillImage, FillLocation) : Fill;
                shape.Stroke = Stroke;
                shape.StrokeThickness = StrokeThickness;
            }
            var area = new Grid { Background = Brushes.Transparent };
            if (drawing != null)
            {
                area.Children.Add(drawing);
            }
            ShowDrawing(area);
        }

        /// <summary>
        /// The shape is drawn again at the new size.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            Draw();
        }

        /// <summary>
        /// The arc of the ellipse that fills the element, from the start angle over the sweep (degrees,
        /// clockwise from the x-axis): open (an arc), or closed by its chord (an arch) or through the
        /// centre (a pie).
        /// </summary>
        protected Path CreateArc(double startAngle, double sweepAngle, bool closed, bool pie)
        {
            var radius = new Size(ActualWidth / 2, ActualHeight / 2);
            Func<double, Point> at = angle => new Point(radius.Width * (1 + Math.Cos(angle * Math.PI / 180)), radius.Height * (1 + Math.Sin(angle * Math.PI / 180)));
            double sweep = Math.Max(-359.99, Math.Min(359.99, sweepAngle));
            var figure = new PathFigure { StartPoint = pie ? new Point(radius.Width, radius.Height) : at(startAngle), IsClosed = closed, IsFilled = closed };
            if (pie)
            {
                figure.Segments.Add(new LineSegment(at(startAngle), true));
            }
            figure.Segments.Add(new ArcSegment(at(startAngle + sweep), radius, 0, Math.Abs(sweep) > 180,
                sweep < 0 ? SweepDirection.Counterclockwise : SweepDirection.Clockwise, true));
            return new Path { Data = new PathGeometry(new[] { figure }) };
        }
    }
}
