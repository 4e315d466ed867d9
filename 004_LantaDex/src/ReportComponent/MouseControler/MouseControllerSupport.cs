using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// The way an arrow points.
    /// </summary>
    public enum Direction
    {
        Up,
        Down,
        Left,
        Right
    }

    /// <summary>
    /// A mouse event as a grid's mouse controllers see it.
    /// </summary>
    public class MouseControllerEventArgs : EventArgs
    {
        public MouseControllerEventArgs(MouseEventArgs source, Point location, MouseButton button, int clickCount, bool isMouseOverChildElement)
        {
            SourceEventArgs = source;
            Location = location;
            Button = button;
            ClickCount = clickCount;
            IsMouseOverChildElement = isMouseOverChildElement;
        }

        /// <summary>The WPF event.</summary>
        public MouseEventArgs SourceEventArgs { get; private set; }

        /// <summary>Where the mouse is, in the grid's coordinates.</summary>
        public Point Location { get; private set; }

        /// <summary>The button pressed or released.</summary>
        public MouseButton Button { get; private set; }

        public int ClickCount { get; private set; }

        /// <summary>True when the mouse is over a child element of the cell (e.g. an editor).</summary>
        public bool IsMouseOverChildElement { get; private set; }
    }

    /// <summary>
    /// Handles the mouse for a grid while its hit test claims it.
    /// </summary>
    public interface IMouseController
    {
        string Name { get; }

        Cursor Cursor { get; }

        bool SupportsCancelMouseCapture { get; }

        bool SupportsMouseTracking { get; }

        /// <summary>Above 0 when the controller takes the mouse action.</summary>
        int HitTest(MouseControllerEventArgs mouseEventArgs, IMouseController controller);

        void MouseDown(MouseControllerEventArgs e);

        void MouseMove(MouseControllerEventArgs e);

        void MouseUp(MouseControllerEventArgs e);

        void MouseHover(MouseControllerEventArgs e);

        void MouseHoverEnter(MouseEventArgs e);

        void MouseHoverLeave(MouseEventArgs e);

        void CancelMode();

        void RestoreMode();
    }

    /// <summary>
    /// An arrow that bobs in its direction while running.
    /// </summary>
    public class AnimatedGrid : Grid
    {
        private readonly TranslateTransform offset = new TranslateTransform();
        private Direction direction;

        public AnimatedGrid()
        {
            RenderTransform = offset;
            Direction = Direction.Down;
        }

        /// <summary>The way the arrow points.</summary>
        public Direction Direction
        {
            get { return direction; }
            set
            {
                direction = value;
                Children.Clear();
                Children.Add(new Path
                {
                    Fill = Brushes.Red,
                    Stretch = Stretch.Uniform,
                    Data = Geometry.Parse(ArrowData(value))
                });
            }
        }

        private static string ArrowData(Direction value)
        {
            switch (value)
            {
                case Direction.Up:
                    return "M 5,0 L 10,6 L 7,6 L 7,12 L 3,12 L 3,6 L 0,6 Z";
                case Direction.Left:
                    return "M 0,5 L 6,0 L 6,3 L 12,3 L 12,7 L 6,7 L 6,10 Z";
                case Direction.Right:
                    return "M 12,5 L 6,0 L 6,3 L 0,3 L 0,7 L 6,7 L 6,10 Z";
                default:
                    return "M 5,12 L 10,6 L 7,6 L 7,0 L 3,0 L 3,6 L 0,6 Z";
            }
        }

        /// <summary>Starts the bobbing.</summary>
        public void Begin()
        {
            DoubleAnimation animation = new DoubleAnimation(0, 4, TimeSpan.FromMilliseconds(400))
            {
                AutoReverse = true,
                RepeatBehavior = RepeatBehavior.Forever
            };
            bool vertical = direction == Direction.Up || direction == Direction.Down;
            offset.BeginAnimation(vertical ? TranslateTransform.YProperty : TranslateTransform.XProperty, animation);
        }

        /// <summary>Stops the bobbing.</summary>
        public void Stop()
        {
            offset.BeginAnimation(TranslateTransform.XProperty, null);
            offset.BeginAnimation(TranslateTransform.YProperty, null);
        }
    }

    /// <summary>
    /// A small popup placed at a screen point, e.g. a drop indicator.
    /// </summary>
    public class PopupPositionWindow : Popup, IDisposable
    {
        public PopupPositionWindow()
        {
            Placement = PlacementMode.AbsolutePoint;
        }

        /// <summary>Shows the popup at the screen point.</summary>
        public void Move(Point screenPoint)
        {
            HorizontalOffset = screenPoint.X;
            VerticalOffset = screenPoint.Y;
            IsOpen = true;
        }

        /// <summary>Hides the popup.</summary>
        public void Hide()
        {
            IsOpen = false;
        }

        public void Dispose()
        {
            Hide();
            Child = null;
        }
    }

    /// <summary>
    /// A popup showing an image that follows the mouse while something is dragged.
    /// </summary>
    public class PopupDragWindow : IDisposable
    {
        private readonly Popup popup = new Popup { Placement = PlacementMode.AbsolutePoint, AllowsTransparency = true, IsHitTestVisible = false };

        /// <summary>True between StartDrag and StopDrag.</summary>
        public bool IsDragging { get; private set; }

        /// <summary>Shows this element while dragging.</summary>
        public void ProvideImage(UIElement image)
        {
            popup.Child = image;
        }

        /// <summary>Shows this element while dragging.</summary>
        public void ProvideElement(FrameworkElement element)
        {
            ProvideImage(element);
        }

        /// <summary>The element's transparent parts show what is below.</summary>
        public bool AllowsTransparency
        {
            get { return popup.AllowsTransparency; }
            set { popup.AllowsTransparency = value; }
        }

        public void StartDrag()
        {
            IsDragging = true;
            popup.IsOpen = true;
        }

        public void StopDrag()
        {
            IsDragging = false;
            popup.IsOpen = false;
        }

        /// <summary>Places the image at the screen point.</summary>
        public void MoveTo(Point screenPoint)
        {
            popup.HorizontalOffset = screenPoint.X;
            popup.VerticalOffset = screenPoint.Y;
        }

        public void Dispose()
        {
            StopDrag();
            popup.Child = null;
        }
    }
}
