using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using LantaDex.HMI.Core.HMI.Core;
using SCADA.HMI.Windows.Common;

namespace SCADA.HMI.Windows.HMIControls
{
    /// <summary>
    /// Base of the input controls. Each kind builds its WPF control (<see cref="CreateControl"/>),
    /// which shows the colours and background (or background image) held here, and is built again
    /// when a property it shows changes.
    /// </summary>
    public class HMIControl : HMIElement
    {
        private bool _isBackgroundImage;
        private string _backgroundImage;
        private Stretch _fillLocation;

        /// <summary>
        /// Creates the control, drawn at once, again once loaded (when a window read from its file has
        /// filled its collections), and on each change.
        /// </summary>
        public HMIControl()
        {
            Draw();
            Loaded += (sender, e) => Draw();
        }

        /// <summary>
        /// Whether the background is BackgroundImage instead of Background.
        /// </summary>
        public bool IsBackgroundImage { get { return _isBackgroundImage; } set { _isBackgroundImage = value; Draw(); } }

        /// <summary>
        /// The image file of the background.
        /// </summary>
        public string BackgroundImage { get { return _backgroundImage; } set { _backgroundImage = value; Draw(); } }

        /// <summary>
        /// How the background image is stretched.
        /// </summary>
        public Stretch FillLocation { get { return _fillLocation; } set { _fillLocation = value; Draw(); } }

        /// <summary>
        /// The WPF control of the kind, built from its properties; a <see cref="Control"/> gets the
        /// element's colours and background. Null shows the element's template (and Content).
        /// </summary>
        protected virtual FrameworkElement CreateControl()
        {
            return null;
        }

        /// <summary>
        /// Draws the element again from its properties.
        /// </summary>
        protected void Draw()
        {
            var drawing = CreateControl();
            var control = drawing as Control;
            if (control != null)
            {
                var background = IsBackgroundImage ? HMIDrawing.ImageBrush(BackgroundImage, FillLocation) : Background;
                if (background != null)
                {
                    control.Background = background;
                }
                if (BorderBrush != null)
                {
                    control.BorderBrush = BorderBrush;
                }
                control.Foreground = Foreground;
            }
            ShowDrawing(drawing);
        }

        /// <summary>
        /// The control is built again when the element's text (Content) or colours change.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == ContentProperty || e.Property == BackgroundProperty || e.Property == BorderBrushProperty || e.Property == ForegroundProperty)
            {
                Draw();
            }
        }
    }
}
