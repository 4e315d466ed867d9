using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace LantaDex.HMI.Designer.View
{
    /// <summary>
    /// The layer over a designer's canvas: it frames the selected element and tells when the drawing
    /// mode ends (an element was placed).
    /// </summary>
    public class DesignAdornerLayer : Canvas
    {
        private readonly Rectangle _frame = new Rectangle
        {
            Stroke = Brushes.DodgerBlue,
            StrokeThickness = 1,
            StrokeDashArray = new DoubleCollection { 3, 2 },
            IsHitTestVisible = false,
            Visibility = Visibility.Collapsed
        };

        public DesignAdornerLayer()
        {
            Background = Brushes.Transparent;
            Children.Add(_frame);
        }

        /// <summary>
        /// Raised when a drawing mode ends and the tools go back to the pointer.
        /// </summary>
        public event Action ModeChangedEvent;

        /// <summary>
        /// Frames the element (none when null).
        /// </summary>
        public void ShowFrame(FrameworkElement element, UIElement relativeTo)
        {
            if (element == null || !element.IsVisible)
            {
                _frame.Visibility = Visibility.Collapsed;
                return;
            }
            var topLeft = element.TranslatePoint(new Point(0, 0), relativeTo);
            SetLeft(_frame, topLeft.X - 1);
            SetTop(_frame, topLeft.Y - 1);
            _frame.Width = element.ActualWidth + 2;
            _frame.Height = element.ActualHeight + 2;
            _frame.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Tells that the drawing mode ended.
        /// </summary>
        public void OnModeChanged()
        {
            ModeChangedEvent?.Invoke();
        }
    }
}
