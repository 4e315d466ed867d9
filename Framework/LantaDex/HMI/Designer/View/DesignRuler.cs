using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace LantaDex.HMI.Designer.View
{
    /// <summary>
    /// A ruler beside a designer's canvas (along the top or the left): a tick every 10 units of the
    /// panel, a longer one with its number every 100, at the canvas's zoom and scroll.
    /// </summary>
    public class DesignRuler : FrameworkElement
    {
        private readonly bool _horizontal;
        private double _scale = 1;
        private double _offset;

        public DesignRuler(bool horizontal)
        {
            _horizontal = horizontal;
            if (horizontal)
            {
                Height = 20;
            }
            else
            {
                Width = 20;
            }
            ClipToBounds = true;
        }

        /// <summary>
        /// Follows the canvas: its zoom and how far it is scrolled (in screen units).
        /// </summary>
        public void Update(double scale, double offset)
        {
            _scale = scale;
            _offset = offset;
            InvalidateVisual();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            drawingContext.DrawRectangle(Brushes.WhiteSmoke, null, new Rect(RenderSize));
            var pen = new Pen(Brushes.Gray, 1);
            double length = _horizontal ? RenderSize.Width : RenderSize.Height;
            double depth = _horizontal ? RenderSize.Height : RenderSize.Width;
            for (int unit = (int)(_offset / _scale / 10) * 10; unit * _scale - _offset < length; unit += 10)
            {
                double at = unit * _scale - _offset;
                double tick = unit % 100 == 0 ? depth : depth / (unit % 50 == 0 ? 2 : 4);
                drawingContext.DrawLine(pen, _horizontal ? new Point(at, depth - tick) : new Point(depth - tick, at),
                    _horizontal ? new Point(at, depth) : new Point(depth, at));
                if (unit % 100 == 0)
                {
                    var text = new FormattedText(unit.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture,
                        FlowDirection.LeftToRight, new Typeface("Segoe UI"), 9, Brushes.Black, VisualTreeHelper.GetDpi(this).PixelsPerDip);
                    drawingContext.DrawText(text, _horizontal ? new Point(at + 2, 0) : new Point(0, at + 2));
                }
            }
        }
    }
}
