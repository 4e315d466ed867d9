/*
 * Supplies the fixed palette, pens, fonts and margins that a grid control reads through
 * IGridDataVisualStyle and IGridDataNestedVisualStyle: dark-grey buttons and summaries, light
 * header gradients and white value cells. Each getter builds its result when read. Most do this by
 * converting a string with GridUtil.GetXamlConvertedValue and wrapping it in a SolidColorBrush,
 * LinearGradientBrush or Pen. The only state is the two lazily filled row-background fields, so
 * properties can be read in any order, and every other read yields a new object. Many members
 * forward to another member, so changing a target such as HeaderBackgroundBrush or
 * InBuiltBlackBrush changes every property that delegates to it.
 */
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.GridControl;
using System.Windows;
using System.Windows.Media;

namespace LantaDex.ReportComponent
{
    public class GridDataLegacyOffice14BlackVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
    {
        /// <summary>
        /// Reuses the header gradient, so the row header column looks like the column headers;
        /// RowHeaderSelectionBackground also reads HeaderBackgroundBrush, so selection leaves the
        /// row header unchanged.
        /// </summary>
        public Brush RowHeaderBackground => this.HeaderBackgroundBrush;
        /// <summary>
        /// Resolves through HighlightSelectionForeground to InBuiltBlackBrush, so hovered record
        /// text is black.
        /// </summary>
        public Brush HoveringRecordCellForeground => this.HighlightSelectionForeground;

        /// <summary>
        /// Creates a new black brush on each read rather than handing out Brushes.Black, so every
        /// member that forwards here gets its own instance.
        /// </summary>
        public Brush InBuiltBlackBrush => new SolidColorBrush(Colors.Black);

        /// <summary>
        /// Cache for RowBackground; null until the first read of RowBackground or
        /// AlternateRowBackground.
        /// </summary>
        private Brush rowBackground;
        /// <summary>
        /// Cache for AlternateRowBackground; once filled it holds the same object as rowBackground.
        /// </summary>
        private Brush alternateRowBackground;
        /// <summary>
        /// In the expanded state the background and foreground use one grey string and the border a
        /// darker one; the caption-selected trio below repeats the same three strings.
        /// </summary>
        public Brush PlusMinusExpandedButtonBackground => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF595959"));

        public Brush PlusMinusExpandedButtonBorderBrush => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF252525"));

        public Brush PlusMinusExpandedButtonForeground => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF595959"));

        /// <summary>
        /// In the hover state the background and foreground also share one string, with a separate
        /// string for the border.
        /// </summary>
        public Brush PlusMinusHoverButtonBackground => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFB11A"));

        public Brush PlusMinusHoverButtonBorderBrush => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFF861A"));

        public Brush PlusMinusHoverButtonForeground => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFB11A"));

        public Brush PlusMinusCaptionSelectedButtonBackground => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF595959"));


        public Brush PlusMinusCaptionSelectedButtonBorderBrush => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF252525"));


        public Brush PlusMinusCaptionSelectedButtonForeground => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF595959"));


        /// <summary>
        /// Draws a vertical gradient in relative coordinates: both points have x = 0.5 and y runs
        /// from 0.101 to 1. The stops sit at 0.134 and 0.768, so with the default pad spread the
        /// area before 0.134 is flat #FFE9E9E9 and the area after 0.768 is flat #FFE0E0E0, blending
        /// only between them.
        /// </summary>
        public Brush HeaderOptionsHoverBackground
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE9E9E9"), 0.134), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE0E0E0"), 0.768) });
                brush.StartPoint = new System.Windows.Point(0.5, 0.101);
                brush.EndPoint = new System.Windows.Point(0.5, 1);
                return brush;
            }
        }

        /// <summary>
        /// The start and end x differ (0.814 to 0.794), so unlike the other gradients here this one
        /// is slightly tilted. It ends at y = 0.813, so the bottom part is padded with the last
        /// stop's colour.
        /// </summary>
        public Brush HeaderOptionsCheckedBackground
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFDEDEDE"), 0.096), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE9E9E9"), 0.892) });
                brush.StartPoint = new System.Windows.Point(0.814, 0.101);
                brush.EndPoint = new System.Windows.Point(0.794, 0.813);
                return brush;
            }
        }


        public Brush HeaderOptionsBorderBrush => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B"));
                                                    

        /// <summary>
        /// Creates the white brush lazily on the first read and then returns that same instance on
        /// every read, unlike most members here.
        /// </summary>
        public Brush RowBackground
        {
            get
            {
                if (this.rowBackground == null)
                {
                    this.rowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
                }
                return this.rowBackground;
            }
        }


        /// <summary>
        /// Falls back to RowBackground itself, so odd and even rows get the same white brush and,
        /// after the first read, the identical object.
        /// </summary>
        public Brush AlternateRowBackground
        {
            get
            {
                if (this.alternateRowBackground == null)
                {
                    this.alternateRowBackground = this.RowBackground;
                }
                return this.alternateRowBackground;
            }
        }


        public Brush HeaderInnerBorder => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFB4B4B4"));

        /// <summary>
        /// Sets pens on the top, bottom and right only, leaving Left unset. FirstHeaderColumnBorder
        /// supplies a left pen alone and LastHeaderColumnBorder a right pen alone.
        /// </summary>
        public CellBordersInfo HeaderCellBorders
        {
            get
            {
                return new CellBordersInfo()
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B")), 1),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B")), 1),
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B")), 1)

                };
            }
        }
        public Thickness HeaderInnerBorderThickness => new Thickness(1);
                

        /// <summary>
        /// Places four stops from 0 to 1 along a vertical line from y ≈ 0.028 to 0.951.
        /// FilterPopupBackgroundBrush repeats these exact stops and points but builds its own
        /// instance.
        /// </summary>
        public Brush HeaderBackgroundBrush
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEAEAEA"), 0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE9E9E9"), 0.446732), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE2E2E2"), 0.765472), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFDFDFDF"), 1) });
                brush.StartPoint = new Point(0.5, 0.0280268);
                brush.EndPoint = new Point(0.5, 0.951414);
                return brush;
            }
        }

        public Brush HeaderForegroundBrush => this.InBuiltBlackBrush;
        public Brush FilterPopupBackgroundBrush
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEAEAEA"), 0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE9E9E9"), 0.446732), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE2E2E2"), 0.765472), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFDFDFDF"), 1) });
                brush.StartPoint = new Point(0.5, 0.0280268);
                brush.EndPoint = new Point(0.5, 0.951414);
                return brush;
            }
        }
        public Brush FilterPopupForegroundBrush => this.InBuiltBlackBrush;
        /// <summary>
        /// A darker vertical gradient for hovered headers; its last stop is the named colour "Gray"
        /// rather than a hex string.
        /// </summary>
        public Brush HeaderHoverBackgroundBrush
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF7B7B7B"), 0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF6A6A6A"), 0.223), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("Gray"), 0.955) });
                brush.StartPoint = new Point(0.5, 0.0);
                brush.EndPoint = new Point(0.5, 1.0);
                return brush;
            }
        }

        /// <summary>
        /// Header text stays black on hover because this forwards to HeaderForegroundBrush.
        /// </summary>
        public Brush HeaderHoverForegroundBrush => this.HeaderForegroundBrush;

        public Brush SortWidgetBrush => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B"));

        public Brush CurrentCellBorderBrush => this.InBuiltBlackBrush;
        /// <summary>
        /// Uses 0.2, the same width as the right pen in ValueCellBorders.
        /// </summary>
        public double CurrentCellBorderWidth => 0.2;
        /// <summary>
        /// Cell values use Calibri at 12 with default-constructed FontStretch, FontStyle and
        /// FontWeight; SummaryRowFont forwards here.
        /// </summary>
        public GridFontInfo ValueFont => new GridFontInfo() { FontFamily = new FontFamily("Calibri"), FontSize = 12.0, FontStretch = new FontStretch(), FontStyle = new FontStyle(), FontWeight = new FontWeight(), TextDecorations = null, Orientation = System.Windows.Controls.Orientation.Horizontal };
        /// <summary>
        /// Uses the same A7CDF0 digits as HighlightSelectionBackground, but with a leading 7F,
        /// whereas the selection brush gives only six digits.
        /// </summary>
        public Brush HighlightBrush => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#7FA7CDF0"));
        public Brush HighlightSelectionBackground => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#A7CDF0"));


        public Brush HighlightSelectionForeground => this.InBuiltBlackBrush;

        /// <summary>
        /// Converts the string straight to a Brush instead of wrapping a converted Color in a
        /// SolidColorBrush, as do the other GetXamlConvertedValue&lt;Brush&gt; members below.
        /// </summary>
        public Brush GroupAreaBackgroundBrush => GridUtil.GetXamlConvertedValue<Brush>("#FFB2B2B2");

        public Brush GroupAreaForegroundBrush => GridUtil.GetXamlConvertedValue<Brush>("#FFFFFFFF");

        /// <summary>
        /// Header text uses Calibri at 14 and, unlike ValueFont, leaves FontWeight unassigned;
        /// GroupHeaderFont forwards here, so group headers share this font.
        /// </summary>
        public GridFontInfo HeaderFont => new GridFontInfo() { FontFamily = new FontFamily("Calibri"), FontSize = 14.0, FontStretch = new FontStretch(), FontStyle = new FontStyle(), TextDecorations = null, Orientation = System.Windows.Controls.Orientation.Horizontal };

        /// <summary>
        /// Uses 0.1-wide pens on the left, top and bottom and a 0.2-wide pen on the right, all in
        /// one grey.
        /// </summary>
        public CellBordersInfo ValueCellBorders => new CellBordersInfo() { Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFB8B8B8")), 0.1), Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFB8B8B8")), 0.1), Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFB8B8B8")), 0.1), Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFB8B8B8")), 0.2) };
        public Brush ValueForegroundBrush => this.InBuiltBlackBrush;

        public GridFontInfo GroupHeaderFont => this.HeaderFont;

        /// <summary>
        /// Sets 1-wide pens on all four sides, whereas HeaderCellBorders omits Left.
        /// </summary>
        public CellBordersInfo GroupCellBorders => new CellBordersInfo() { Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B")), 1), Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B")), 1), Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B")), 1), Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B")), 1) };

        /// <summary>
        /// Thickness takes left, top, right, bottom, so this gives 1 on the left and top and 2 on
        /// the right and bottom.
        /// </summary>
        public CellMarginsInfo GroupCellBorderMargins => new CellMarginsInfo(new Thickness(1, 1, 2, 2));

        /// <summary>
        /// Brushes.White is WPF's shared frozen brush, so callers cannot modify it, unlike the new
        /// brushes elsewhere in this class.
        /// </summary>
        public Brush ValueBackgroundBrush => Brushes.White;

        /// <summary>
        /// Header text is inset 4 on both sides, while ValueTextMargins insets value text 4 on the
        /// left only.
        /// </summary>
        public CellMarginsInfo HeaderTextMargins => new CellMarginsInfo() { Left = 4.0, Right = 4.0 };

        public CellMarginsInfo ValueTextMargins => new CellMarginsInfo() { Left = 4 };

        public Brush SummaryCaptionBackground => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFF"));

        /// <summary>
        /// Six stops darken towards the bottom. The start y of -0.051 and the end y of 1.005 lie
        /// just outside the element, so the visible area begins slightly past the first stop and
        /// ends just before the last.
        /// </summary>
        public Brush SummaryRowBackground
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF595959"), 0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF494949"), 0.357143), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF434343"), 0.510964), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF3D3D3D"), 0.641014), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF373737"), 0.804396), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF1A1E23"), 1) });
                brush.StartPoint = new Point(0.5, -0.0511562);
                brush.EndPoint = new Point(0.5, 1.00518);
                return brush;
            }
        }

        public Brush SummaryCaptionForeground => GridUtil.GetXamlConvertedValue<Brush>("#363636");

        public GridFontInfo SummaryCaptionFont => new GridFontInfo() { FontFamily = new FontFamily("Calibri"), FontSize = 13.0, FontStretch = new FontStretch(), FontStyle = new FontStyle(), TextDecorations = null, Orientation = System.Windows.Controls.Orientation.Horizontal };

        /// <summary>
        /// White text over the dark summary gradient.
        /// </summary>
        public Brush SummaryRowForeground => Brushes.White;

        public GridFontInfo SummaryRowFont => this.ValueFont;

        public Brush RowHeaderSelectionBackground => this.HeaderBackgroundBrush;

        public Brush RowHeaderForeground => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B"));

        /// <summary>
        /// Both stops share one colour, so this gradient paints as a uniform fill; the start y of
        /// 2.58505e-05 is practically 0.
        /// </summary>
        public Brush PlusMinusButtonBackground
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF595959"), 0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF595959"), 1) });
                brush.StartPoint = new Point(0.570556, 2.58505e-05);
                brush.EndPoint = new Point(0.570556, 0.99999);
                return brush;
            }
        }

        public Brush PlusMinusButtonForeground => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));

        public Brush PlusMinusButtonBorderBrush => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF262626"));

        /// <summary>
        /// A two-stop vertical gradient using the lightest and darkest stops of
        /// HeaderBackgroundBrush.
        /// </summary>
        public Brush ColumnOptionsPopupBackground
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEAEAEA"), 0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFDFDFDF"), 1) });
                brush.StartPoint = new Point(0.5, 0.016);
                brush.EndPoint = new Point(0.5, 0.999);
                return brush;
            }
        }

        public Brush ColumnOptionsPopupForeground => this.InBuiltBlackBrush;

        public Brush ColumnOptionsButtonBackground => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B"));

        public Brush ColumnOptionsCloseButtonBrush => this.InBuiltBlackBrush;

        /// <summary>
        /// DragDropIndicatorBrush forwards to this brush, so the two change together.
        /// </summary>
        public Brush FilterButtonInnerBrush => GridUtil.GetXamlConvertedValue<Brush>("#3B3B3B");

        public Brush FilterButtonOuterBrush => GridUtil.GetXamlConvertedValue<Brush>("#000000");

        public Brush ColumnOptionsButtonBorderBrush => GridUtil.GetXamlConvertedValue<Brush>("#000000");

        public Brush FilterButtonHoverInnerBrush => GridUtil.GetXamlConvertedValue<Brush>("#B2B2B2");

        public Brush FilterButtonHoverOuterBrush => GridUtil.GetXamlConvertedValue<Brush>("#000000");

        /// <summary>
        /// WhiteSmoke is another shared frozen brush from Brushes.
        /// </summary>
        public Brush FilterButtonAppliedBrush => Brushes.WhiteSmoke;

        /// <summary>
        /// The top-left corner header cell gets top and left pens only.
        /// </summary>
        public CellBordersInfo TopLeftCellHeaderCellBorder => new CellBordersInfo() { Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B")), 1), Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B")), 1) };

        /// <summary>
        /// Nested header cells get only a top pen.
        /// </summary>
        public CellBordersInfo NestedHeaderCellBorder => new CellBordersInfo() { Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B")), 1) };

        public CellBordersInfo FirstHeaderColumnBorder => new CellBordersInfo() { Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B")), 1) };

        public CellBordersInfo LastHeaderColumnBorder => new CellBordersInfo() { Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B")), 1) };

        public Brush DragDropIndicatorBrush => this.FilterButtonInnerBrush;
        public Brush DragDropIndicatorOuterBrush => Brushes.Gray;

        /// <summary>
        /// The hover backgrounds are built from named Colors rather than strings, still as a new
        /// instance on each read.
        /// </summary>
        public Brush HoveringRecordCellBackground => new SolidColorBrush(Colors.Chocolate);
        public Brush HoveringGroupCaptionCellBackground => new SolidColorBrush(Colors.Yellow);
        public Brush GroupCaptionSelectionBackground => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA9C1DE"));

        public Brush GroupCaptionSelectionForeground => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF21272D"));

        /// <summary>
        /// Shades from #FF3D3D3D to #FF434343 over the first 0.026 of the height, leaving a thin
        /// band at the top, then stays almost flat down to #FF424242.
        /// </summary>
        public Brush CurrentCellSelectionBackground
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF3D3D3D"), 0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF434343"), 0.026), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF424242"), 1) });
                brush.StartPoint = new Point(0.5, 0);
                brush.EndPoint = new Point(0.5, 1);
                return brush;
            }
        }

        /// <summary>
        /// White text on the dark current-cell gradient.
        /// </summary>
        public Brush CurrentCellSelectionForeground => Brushes.White;

        /// <summary>
        /// Outer border brush; GridBorderThickness below pairs it with a uniform thickness of 1.
        /// </summary>
        public Brush GridBorderBrush => GridUtil.GetXamlConvertedValue<Brush>("#FF3B3B3B");
        public Thickness GridBorderThickness => new Thickness(1);
    }
}
