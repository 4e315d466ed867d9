using LantaDex.ReportComponent.GridControl;
using System.Windows;
using System.Windows.Media;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// The header text colour, background and font, which a grid label reads from its style.
    /// </summary>
    public interface IGridLabelVisualStyle
    {
        Brush HeaderForegroundBrush { get; }

        Brush HeaderBackgroundBrush { get; }

        GridFontInfo HeaderFont { get; }
    }

    /// <summary>
    /// The members the visual styles read through IGridDataVisualStyle beside those GridStyleExtenders
    /// declares.
    /// </summary>
    public partial interface IGridDataVisualStyle : IGridLabelVisualStyle, IGridDataNestedVisualStyle
    {
        /// <summary>The header font, which both halves declare.</summary>
        new GridFontInfo HeaderFont { get; }

        /// <summary>A black brush the style builds its text brushes on.</summary>
        Brush InBuiltBlackBrush { get; }

        Brush ValueForegroundBrush { get; }

        GridFontInfo ValueFont { get; }
    }

    /// <summary>
    /// The row background, which the styles also read through IGridDataNestedVisualStyle.
    /// </summary>
    public partial interface IGridDataNestedVisualStyle
    {
        Brush RowBackground { get; }
    }

    /// <summary>
    /// Brushes the twilight blue styles share.
    /// </summary>
    public static class GridDataResourceWrapper
    {
        /// <summary>The header gradient.</summary>
        public static Brush TwilightBlueNormal
        {
            get { return Gradient("#FFA2E2F9", "#FF00AFF0"); }
        }

        /// <summary>The header gradient under the mouse.</summary>
        public static Brush TwilightBlueHover
        {
            get { return Gradient("#FFC6F0FF", "#FF07B0EF"); }
        }

        private static Brush Gradient(string top, string bottom)
        {
            return new LinearGradientBrush(new GradientStopCollection
            {
                new GradientStop(top.GetXamlConvertedValue<Color>(), 0.0),
                new GradientStop(bottom.GetXamlConvertedValue<Color>(), 0.999)
            })
            {
                StartPoint = new Point(0.5, 0.0),
                EndPoint = new Point(0.5, 1.0)
            };
        }
    }
}
