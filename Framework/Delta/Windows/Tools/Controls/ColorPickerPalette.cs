using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Delta.Windows.Tools.Controls
{
    /// <summary>
    /// A palette of colors; clicking one makes it the chosen Color.
    /// </summary>
    public class ColorPickerPalette : ContentControl
    {
        /// <summary>
        /// The chosen color.
        /// </summary>
        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register(
            "Color", typeof(Color), typeof(ColorPickerPalette),
            new FrameworkPropertyMetadata(Colors.Black, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((ColorPickerPalette)d).ColorChanged?.Invoke(d, e)));

        private static readonly Color[] StandardColors =
        {
            Colors.Black, Colors.White, Colors.Gray, Colors.Silver, Colors.Red, Colors.DarkRed, Colors.Orange, Colors.Yellow,
            Colors.Green, Colors.DarkGreen, Colors.Cyan, Colors.Blue, Colors.DarkBlue, Colors.Purple, Colors.Magenta, Colors.Brown
        };

        /// <summary>
        /// Lays out a swatch per standard color.
        /// </summary>
        public ColorPickerPalette()
        {
            var panel = new WrapPanel { Width = 8 * 22 };
            foreach (var color in StandardColors)
            {
                var swatch = new Button { Width = 20, Height = 20, Margin = new Thickness(1), Background = new SolidColorBrush(color), ToolTip = color.ToString() };
                var chosen = color;
                swatch.Click += (s, e) => Color = chosen;
                panel.Children.Add(swatch);
            }
            Content = panel;
        }

        /// <summary>
        /// Raised when the chosen color changes (old and new color in the arguments).
        /// </summary>
        public event PropertyChangedCallback ColorChanged;

        /// <summary>
        /// The chosen color.
        /// </summary>
        public Color Color
        {
            get { return (Color)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }
    }
}
