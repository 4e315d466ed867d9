/*
 * Supplies the colours, fonts, borders and margins for a dark grid theme through a set of
 * read-only properties. Most properties are computed: hex strings are turned into a Color or Brush
 * by GridUtil.GetXamlConvertedValue, and a new brush, pen or font object is built on every read.
 * Many properties just return another property, so changing one shared source brush changes every
 * property that reads it. Only the two row backgrounds keep state: each builds its brush once and
 * returns that same instance afterwards.
 */
using LantaDex.ReportComponent.GridControl;
using System.Windows;
using System.Windows.Media;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Callers get values only through the properties. Apart from the two cached row brushes,
    /// reading a property twice gives two separate objects, so reference equality between reads
    /// does not hold.
    /// </summary>
    public class GridDataBureauBlackVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
    {
        /// <summary>
        /// Stays null until RowBackground is first read, then holds the brush that property returns
        /// from then on.
        /// </summary>
        private Brush rowBackground;
        private Brush alternateRowBackground;
        /// <summary>
        /// Each read builds a fresh header gradient through HeaderBackgroundBrush.
        /// </summary>
        public Brush RowHeaderBackground => HeaderBackgroundBrush;

        public Brush HoveringRecordCellForeground => ValueForegroundBrush;

        /// <summary>
        /// Unlike Brushes.Black, which is a shared frozen instance, this creates a new mutable
        /// SolidColorBrush on every read.
        /// </summary>
        public Brush InBuiltBlackBrush => new SolidColorBrush(Colors.Black);

        public Brush HoveringGroupCaptionCellBackground => Brushes.Transparent;

        public Brush PlusMinusExpandedButtonBackground => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));

        public Brush PlusMinusExpandedButtonBorderBrush => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));

        public Brush PlusMinusExpandedButtonForeground => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));

        /// <summary>
        /// Offsets 0.015 and 0.029 are close together, so the first two colours take up only the
        /// top sliver before a long run to 0.985. StartPoint (0.5, 0) and EndPoint (0.5, 1) make
        /// the gradient run top to bottom in relative coordinates.
        /// </summary>
        public Brush PlusMinusHoverButtonBackground => new LinearGradientBrush(new GradientStopCollection() { new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFFEBA50"),0.015), new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFFE9A05"),0.029), new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFFE6800"),0.985), new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFD85800"),1) }) { StartPoint = new Point(0.5, 0), EndPoint = new Point(0.5, 1) };

        /// <summary>
        /// Returns a separate gradient with the same stops, so changing the background brush
        /// instance does not change this one.
        /// </summary>
        public Brush PlusMinusHoverButtonBorderBrush => PlusMinusHoverButtonBackground;

        public Brush PlusMinusHoverButtonForeground => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));

        public Brush PlusMinusCaptionSelectedButtonBackground => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));

        public Brush PlusMinusCaptionSelectedButtonBorderBrush => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));

        public Brush PlusMinusCaptionSelectedButtonForeground => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));

        public Brush HeaderOptionsHoverBackground => new LinearGradientBrush(new GradientStopCollection() { new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFF7F7F7"),0.23), new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFE8E8E8"),0.991), new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFBCBCBC"),1) }) { StartPoint = new Point(0.5, 0), EndPoint = new Point(0.5, 1) };

        /// <summary>
        /// The last stop sits at 0.961. With the default pad spread, its colour fills the remaining
        /// band down to 1.
        /// </summary>
        public Brush HeaderOptionsCheckedBackground => new LinearGradientBrush(new GradientStopCollection() { new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFBEBEBE"),0.022), new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFDEDEDE"),0.249), new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFD5D5D5"),0.956), new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFC6C6C6"),0.961) }) { StartPoint = new Point(0.5, 0), EndPoint = new Point(0.5, 1) };

        public Brush HeaderOptionsBorderBrush => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC7C8CB"));

        /// <summary>
        /// Lazily built. The first read finds the field null and creates the brush, and every later
        /// read returns the same object.
        /// </summary>
        public Brush RowBackground
        {
            get
            {
                if (rowBackground == null)
                {
                    rowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3D3D3D"));
                }
                return rowBackground;
            }
        }

        /// <summary>
        /// Cached the same way as RowBackground, in its own field, so the two row colours stay
        /// independent instances.
        /// </summary>
        public Brush AlternateRowBackground
        {
            get
            {
                if (alternateRowBackground == null)
                {
                    alternateRowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF414141"));
                }
                return alternateRowBackground;
            }
        }

        public Brush HeaderInnerBorder => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFDCDFE5"));

        public Thickness HeaderInnerBorderThickness => new Thickness(0.5);

        /// <summary>
        /// Stops are listed in descending offset order, but WPF places them by offset. The stops at
        /// 0.518 and 0.522 are only 0.004 apart, which gives a near-hard edge across the middle.
        /// The start point at y -0.043 begins the gradient slightly above the element. The end
        /// point at y 0.929 stops it before the bottom, and padding fills the rest with the
        /// offset-1 colour.
        /// </summary>
        public Brush HeaderBackgroundBrush => new LinearGradientBrush(new GradientStopCollection() { new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFC9CED5"),1), new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FF9FA8B8"),0.522), new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFBDC7D5"),0.518), new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFE1E7EE"),0) }) { StartPoint = new Point(0.5, -0.0430693), EndPoint = new Point(0.5, 0.928826) };

        public Brush HeaderForegroundBrush => Brushes.MidnightBlue;

        /// <summary>
        /// Uses the same stops and points as HeaderBackgroundBrush but builds its own object, so
        /// editing one does not affect the other.
        /// </summary>
        public Brush FilterPopupBackgroundBrush => new LinearGradientBrush(new GradientStopCollection() { new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFC9CED5"),1), new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FF9FA8B8"),0.522), new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFBDC7D5"),0.518), new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFE1E7EE"),0) }) { StartPoint = new Point(0.5, -0.0430693), EndPoint = new Point(0.5, 0.928826) };

        public Brush FilterPopupForegroundBrush => Brushes.MidnightBlue;

        /// <summary>
        /// The 0.518 and 0.522 split mirrors the header gradient. This makes the hover band break
        /// at the same height as the normal header.
        /// </summary>
        public Brush HeaderHoverBackgroundBrush => new LinearGradientBrush(new GradientStopCollection() { new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFFEFAE7"),0), new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFFDEFA2"),0.518), new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFFECA24"),0.522), new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFFEE14F"),1) }) { StartPoint = new Point(0.5, -0.0511562), EndPoint = new Point(0.5, 1.00518) };

        public Brush HeaderHoverForegroundBrush => HeaderForegroundBrush;

        public Brush SortWidgetBrush => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF475476"));

        /// <summary>
        /// Fully specifies every font facet, with TextDecorations left null and Orientation 0. The
        /// summary caption and summary row fonts reuse this, each read creating a new GridFontInfo.
        /// </summary>
        public GridFontInfo ValueFont => new GridFontInfo() { FontFamily = new FontFamily("Segoe UI"), FontSize = 12, FontStretch = FontStretches.Normal, FontStyle = FontStyles.Normal, FontWeight = FontWeights.Normal, TextDecorations = null, Orientation = 0 };

        /// <summary>
        /// Same stops and points as HighlightBrush. The eight-digit colours put the alpha byte
        /// first, so the 78 prefix (120 of 255) makes the hover fill partly transparent over the
        /// row background.
        /// </summary>
        public Brush HoveringRecordCellBackground => new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78F6CB72"),0), new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#78F89937"),0.549451), new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#78F18634"),1) { Offset = 1 } }) { StartPoint = new Point(0.5, -0.00285119), EndPoint = new Point(0.5, 0.825156) };

        public Brush HighlightBrush => new LinearGradientBrush(new GradientStopCollection() { new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#78F6CB72"),0), new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#78F89937"),0.549451), new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#78F18634"),1) }) { StartPoint = new Point(0.5, -0.00285119), EndPoint = new Point(0.5, 0.825156) };

        /// <summary>
        /// Converts the string straight to a Brush rather than to a Color wrapped in a
        /// SolidColorBrush. FilterButtonHoverInnerBrush uses the same string.
        /// </summary>
        public Brush GroupAreaBackgroundBrush => GridUtil.GetXamlConvertedValue<Brush>("#858584");

        public Brush GroupAreaForegroundBrush => HeaderForegroundBrush;

        /// <summary>
        /// Sets pens only for Top, Bottom and Right. The bottom pen is 0.3 wide against 0.1 for the
        /// others.
        /// </summary>
        public CellBordersInfo HeaderCellBorders => new CellBordersInfo() { Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA2A2A2")),0.1), Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF808080")), 0.3), Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF8D8D8D")),0.1) };

        /// <summary>
        /// Only family, size and weight are set. The semibold look comes from the family name while
        /// FontWeight stays Normal. GroupHeaderFont returns this too.
        /// </summary>
        public GridFontInfo HeaderFont => new GridFontInfo() { FontFamily = new FontFamily("Segoe UI Semibold"), FontSize = 12, FontWeight = FontWeights.Normal };

        public CellBordersInfo ValueCellBorders => new CellBordersInfo() { Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF2E2E2E")),0.25), Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF2E2E2E")),0.25), Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF2E2E2E")),0.25), Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF2E2E2E")),0.25) };

        public Brush ValueForegroundBrush => Brushes.White;

        public GridFontInfo GroupHeaderFont => HeaderFont;

        public CellBordersInfo GroupCellBorders => new CellBordersInfo() { Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA2A2A2")),0.1), Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF808080")),0.3), Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF8D8D8D")),0.1), Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF8D8D8D")),0.1) };

        /// <summary>
        /// Thickness arguments run left, top, right, bottom, so the group cell border is inset by 1
        /// on the left and top and by 2 on the right and bottom.
        /// </summary>
        public CellMarginsInfo GroupCellBorderMargins => new CellMarginsInfo(new Thickness(1, 1, 2, 2));

        public Brush ValueBackgroundBrush => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3A3939"));

        /// <summary>
        /// Only Left is set, indenting header text by 12 against 4 for value text.
        /// </summary>
        public CellMarginsInfo HeaderTextMargins => new CellMarginsInfo() { Left = 12 };

        public CellMarginsInfo ValueTextMargins => new CellMarginsInfo() { Left = 4 };

        public Brush SummaryCaptionBackground => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#CBCFD5"));

        public Brush SummaryRowBackground => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#E9E9E9"));

        public Brush SummaryCaptionForeground => Brushes.White;

        public GridFontInfo SummaryCaptionFont => ValueFont;

        /// <summary>
        /// Goes through InBuiltBlackBrush, so each read yields a new black brush rather than a
        /// shared one.
        /// </summary>
        public Brush SummaryRowForeground => InBuiltBlackBrush;

        public GridFontInfo SummaryRowFont => ValueFont;

        public Brush RowHeaderSelectionBackground => HeaderBackgroundBrush;

        public Brush RowHeaderForeground => SortWidgetBrush;

        public Brush CurrentCellBorderBrush => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#F6AC65"));

        public double CurrentCellBorderWidth => 0.2;

        public Brush HighlightSelectionBackground => ValueBackgroundBrush;

        public Brush HighlightSelectionForeground => Brushes.White;

        /// <summary>
        /// The start point is near the bottom (y 0.984) and the end point near the top (y 0.001).
        /// The offset-0 colour therefore appears at the bottom, reversing the usual top-down
        /// direction.
        /// </summary>
        public Brush ColumnOptionsPopupBackground => new LinearGradientBrush(new GradientStopCollection() { new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFE1E7EE"),0), new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFC9CED5"),1) }) { StartPoint = new Point(0.5, 0.984), EndPoint = new Point(0.5, 0.001) };

        public Brush ColumnOptionsPopupForeground => HeaderForegroundBrush;

        public Brush ColumnOptionsButtonBackground => SortWidgetBrush;

        public Brush ColumnOptionsButtonBorderBrush => GridUtil.GetXamlConvertedValue<Brush>("#3E6398");

        public Brush ColumnOptionsCloseButtonBrush => Brushes.MidnightBlue;

        public Brush FilterButtonInnerBrush => SortWidgetBrush;

        public Brush FilterButtonOuterBrush => GridUtil.GetXamlConvertedValue<Brush>("#3E6398");

        public Brush FilterButtonHoverInnerBrush => GridUtil.GetXamlConvertedValue<Brush>("#858584");

        public Brush FilterButtonHoverOuterBrush => GridUtil.GetXamlConvertedValue<Brush>("#ACB2BD");

        public Brush FilterButtonAppliedBrush => Brushes.WhiteSmoke;

        public Brush PlusMinusButtonBackground => HeaderBackgroundBrush;

        /// <summary>
        /// Resolves through two aliases: RowHeaderForeground, then SortWidgetBrush, which builds a
        /// new brush on each read.
        /// </summary>
        public Brush PlusMinusButtonForeground => RowHeaderForeground;

        public Brush PlusMinusButtonBorderBrush => HeaderInnerBorder;

        /// <summary>
        /// Only Top and Left pens are set, giving the corner header cell a thinner top line (0.1)
        /// and a thicker left line (0.3).
        /// </summary>
        public CellBordersInfo TopLeftCellHeaderCellBorder => new CellBordersInfo() { Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA2A2A2")),0.1), Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF808080")),0.3)};

        public CellBordersInfo NestedHeaderCellBorder => new CellBordersInfo() { Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA2A2A2")),0.1) };

        public CellBordersInfo FirstHeaderColumnBorder => new CellBordersInfo() { Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA2A2A2")),0.1) };

        public CellBordersInfo LastHeaderColumnBorder => new CellBordersInfo() { Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF8D8D8D")),0.1) };

        public Brush DragDropIndicatorBrush => FilterButtonInnerBrush;

        public Brush DragDropIndicatorOuterBrush => Brushes.Gray;

        public Brush GroupCaptionSelectionBackground => Brushes.BlanchedAlmond;

        public Brush GroupCaptionSelectionForeground => Brushes.Green;

        public Brush CurrentCellSelectionBackground => Brushes.Yellow;

        public Brush CurrentCellSelectionForeground => Brushes.Brown;

        /// <summary>
        /// Reads the system window-frame brush, so the outer grid border follows the current
        /// Windows colour settings rather than this theme's hex values.
        /// </summary>
        public Brush GridBorderBrush => System.Windows.SystemColors.WindowFrameBrush;

        public Thickness GridBorderThickness => new Thickness(1);
    }
}
