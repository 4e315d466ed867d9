/*
 * Supplies one fixed set of colours, gradients, fonts, borders and margins for the grid as
 * read-only properties implementing IGridDataVisualStyle and IGridDataNestedVisualStyle. Nearly
 * every getter builds a fresh object on each read, turning colour strings into values through
 * GridUtil.GetXamlConvertedValue, so two reads of one property give distinct instances. A caller
 * that mutates one of those instances leaves later reads untouched. The two row backgrounds are
 * the exception: they are created once, kept in fields and shared by every caller, while getters
 * returning members of Brushes hand out shared predefined brushes. Several properties forward to
 * others, such as the row header brushes to the header background and the summary fonts to
 * ValueFont, so editing a source property changes every property that forwards to it.
 */
using LantaDex.ReportComponent.GridControl;
using System.Windows.Media;
using System.Windows;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Has no constructor logic and no settable members; the only state is the two lazily filled
    /// brush fields below, and no getter depends on the order in which properties are read.
    /// </summary>
    public class GridDataGlassyGreenVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
    {
        /// <summary>
        /// Cache for RowBackground, null until its first read; once set, the same instance is
        /// returned to every caller, so changing it in place would recolour every row already using
        /// it.
        /// </summary>
        private Brush rowback;

        /// <summary>
        /// Cache for AlternateRowBackground, filled on first read the same way as rowback and
        /// shared by all later readers.
        /// </summary>
        private Brush alternateRowBack;
        /// <summary>
        /// Forwards to HeaderBackgroundBrush, so the row header gets a new gradient identical to
        /// the column header's on each read; RowHeaderSelectionBackground forwards to the same
        /// source, so editing the header gradient changes both.
        /// </summary>
        public Brush RowHeaderBackground
        {
            get
            {
                return HeaderBackgroundBrush;
            }
            
        }

        /// <summary>
        /// Forwards to ValueForegroundBrush, so hovered record text keeps the normal value text
        /// colour.
        /// </summary>
        public Brush HoveringRecordCellForeground
        {
            get
            {
                return ValueForegroundBrush;
            }
            
        }

        /// <summary>
        /// Builds a new SolidColorBrush from Colors.Black on every read, unlike
        /// FilterPopupForegroundBrush, which returns the shared predefined Brushes.Black; a caller
        /// may change this instance without affecting other users of black.
        /// </summary>
        public Brush InBuiltBlackBrush
        {
            get
            {
               return new SolidColorBrush((Color) Colors.Black);
            }
            
        }

        /// <summary>
        /// Returns the shared transparent brush, so a hovered group caption shows whatever is drawn
        /// behind it.
        /// </summary>
        public Brush HoveringGroupCaptionCellBackground
        {
            get
            {
                return Brushes.Transparent;
            }
            
        }

        /// <summary>
        /// The three expanded-state plus/minus brushes forward to the plain PlusMinusButton
        /// brushes, so an expanded button draws like a collapsed one and editing a PlusMinusButton
        /// brush changes both states.
        /// </summary>
        public Brush PlusMinusExpandedButtonBackground
        {
            get
            {
                return PlusMinusButtonBackground;
            }
            
        }

        public Brush PlusMinusExpandedButtonBorderBrush
        {
            get
            {
                return PlusMinusButtonBorderBrush;
            }
            
        }

        public Brush PlusMinusExpandedButtonForeground
        {
            get
            {
                return PlusMinusButtonForeground;
            }
            
        }

        public Brush PlusMinusHoverButtonBackground
        {
            get
            {
                {
                    var withBlock = new LinearGradientBrush();
                    // The first stop sits at offset 0.229, so the first 22.9 percent of the axis
                    // is flat in the first colour before blending toward the second, which is
                    // reached at 0.974.
                    withBlock.GradientStops = new GradientStopCollection() { new GradientStop((Color)GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"),  0.229), new GradientStop((Color)GridUtil.GetXamlConvertedValue<Color>("#FFEAF390"),  0.974) };
                    // Points use the default relative-to-bounding-box units: the axis runs
                    // diagonally from about (0.10, 0.09) near the top-left to about (0.79, 0.86),
                    // and the default pad spread fills the area beyond the end point with the last
                    // stop's colour.
                    withBlock.StartPoint = new Point(0.101000003516674, 0.0879999995231628);
                    withBlock.EndPoint = new Point(0.791999995708466, 0.860000014305115);
                    return withBlock;
                }
            }
            
        }

        /// <summary>
        /// Border and foreground of the hovered plus/minus button share one colour string but are
        /// built separately, so each read yields its own instance.
        /// </summary>
        public Brush PlusMinusHoverButtonBorderBrush
        {
            get
            {
               return new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FF3F576F"));
            }
            
        }

        public Brush PlusMinusHoverButtonForeground
        {
            get
            {
                return new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FF3F576F"));
            }
            
        }

        public Brush PlusMinusCaptionSelectedButtonBackground
        {
            get
            {
                {
                    var withBlock = new LinearGradientBrush();
                    // Same points and first stop as PlusMinusHoverButtonBackground; only the
                    // second stop's colour differs, so the selected caption button is told apart
                    // from the hover state by its end colour alone.
                    withBlock.GradientStops = new GradientStopCollection() { new GradientStop((Color)GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"),  0.229), new GradientStop((Color)GridUtil.GetXamlConvertedValue<Color>("#FF898F4A"),  0.974) };
                    withBlock.StartPoint = new Point(0.101000003516674, 0.0879999995231628);
                    withBlock.EndPoint = new Point(0.791999995708466, 0.860000014305115);
                    return withBlock;
                }
            }
            
        }

        /// <summary>
        /// Border and foreground of the selected caption button share one colour string, as in the
        /// hover state.
        /// </summary>
        public Brush PlusMinusCaptionSelectedButtonBorderBrush
        {
            get
            {
                return new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FF263007"));
            }
            
        }

        public Brush PlusMinusCaptionSelectedButtonForeground
        {
            get
            {
                return new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FF263007"));
            }
            
        }

        public Brush HeaderOptionsHoverBackground
        {
            get
            {
                {
                    var withBlock = new LinearGradientBrush();
                    // Vertical gradient: x stays at 0.5 while y runs from 0.101 to 1, so roughly
                    // the top tenth lies before the axis start and takes the first stop's colour;
                    // HeaderHoverBackgroundBrush repeats these stops and points but is built
                    // independently.
                    withBlock.GradientStops = new GradientStopCollection() { new GradientStop((Color)GridUtil.GetXamlConvertedValue<Color>("#FFA1C240"),  0.16), new GradientStop((Color)GridUtil.GetXamlConvertedValue<Color>("#FF6B963A"),  0.991) };
                    withBlock.StartPoint = new Point(0.5, 0.101);
                    withBlock.EndPoint = new Point(0.5, 1);
                    return withBlock;
                }
            }
            
        }
        public Brush HeaderOptionsCheckedBackground
        {
            get
            {
                {
                    var withBlock = new LinearGradientBrush();
                    withBlock.GradientStops = new GradientStopCollection() { new GradientStop((Color)GridUtil.GetXamlConvertedValue<Color>("#FF6E973A"),  0.013), new GradientStop((Color)GridUtil.GetXamlConvertedValue<Color>("#FFA0C140"),  0.782) };
                    // The axis runs from y 0.155 to y 1.328, length 1.173, past the bottom edge,
                    // so the control's bottom (y 1) maps to offset (1 - 0.155) / 1.173, about
                    // 0.72; the stop at 0.782 lies outside the box and the visible bottom stops
                    // short of that colour.
                    withBlock.StartPoint = new Point(0.823000013828278, 0.155000001192093);
                    withBlock.EndPoint = new Point(0.823000013828278, 1.32799994945526);
                    return withBlock;
                }
            }
            
        }

        public Brush HeaderOptionsBorderBrush
        {
            get
            {
                // Shares its colour string with GridBorderBrush, but builds a SolidColorBrush from
                // a converted Color while GridBorderBrush asks GridUtil for a Brush directly.
                return new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FF629110"));
            }
            
        }

        public Brush RowBackground
        {
            get
            {
                // Lazy creation: the first read builds the brush and stores it in rowback; every
                // later read returns that same instance.
                if ((rowback == null))
                {
                    rowback = new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
                }
                return rowback;
            }
            
        }

        public Brush AlternateRowBackground
        {
            get
            {
                // Same lazy pattern as RowBackground, backed by alternateRowBack.
                if ((alternateRowBack == null))
                {
                    alternateRowBack = new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FFFBFBFB"));
                }
                return alternateRowBack;
            }
            
        }

        public Brush HeaderInnerBorder
        {
            get
            {
                return new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FFACBF74"));
            }
            
        }

        public Thickness HeaderInnerBorderThickness
        {
            get
            {
                // Thickness takes left, top, right, bottom, so header inner borders are 0.5 on
                // both sides, 0.25 on top and 1 at the bottom.
                return new Thickness(0.5, 0.25, 0.5, 1);
            }
            
        }

        public Brush HeaderBackgroundBrush
        {
            get
            {
                {
                    var withBlock = new LinearGradientBrush();
                    // Stops at 0.177 and 1 along a top-to-bottom axis: the top 17.7 percent is
                    // flat in the first colour, which then blends into the second exactly at the
                    // bottom edge. RowHeaderBackground and RowHeaderSelectionBackground return
                    // this result too.
                    withBlock.GradientStops = new GradientStopCollection() { new GradientStop((Color)GridUtil.GetXamlConvertedValue<Color>("#FFA2C340"),  0.177), new GradientStop((Color)GridUtil.GetXamlConvertedValue<Color>("#FF67943A"),  1) };
                    withBlock.StartPoint = new Point(0.5, 0);
                    withBlock.EndPoint = new Point(0.5, 1);
                    return withBlock;
                }
            }
            
        }

        public Brush HeaderForegroundBrush
        {
            get
            {
                // Returns shared Brushes.White; HeaderHoverForegroundBrush and
                // GroupAreaForegroundBrush forward here, so header text keeps this colour when
                // hovered and in the group area.
                return Brushes.White;
            }
            
        }

        /// <summary>
        /// Repeats the HeaderBackgroundBrush stops and points rather than forwarding to it, so
        /// editing the header gradient leaves the filter popup unchanged.
        /// </summary>
        public Brush FilterPopupBackgroundBrush
        {
            get
            {
                {
                    var withBlock = new LinearGradientBrush();
                    withBlock.GradientStops = new GradientStopCollection() { new GradientStop((Color)GridUtil.GetXamlConvertedValue<Color>("#FFA2C340"),  0.177), new GradientStop((Color)GridUtil.GetXamlConvertedValue<Color>("#FF67943A"),  1) };
                    withBlock.StartPoint = new Point(0.5, 0);
                    withBlock.EndPoint = new Point(0.5, 1);
                    return withBlock;
                }
            }
            
        }
        
        public Brush FilterPopupForegroundBrush
        {
            get
            {
                return Brushes.Black;
            }
            
        }

        /// <summary>
        /// Same definition as HeaderOptionsHoverBackground, built separately, so the two can drift
        /// apart if only one is edited.
        /// </summary>
        public Brush HeaderHoverBackgroundBrush
        {
            get
            {
                {
                    var withBlock = new LinearGradientBrush();
                    withBlock.GradientStops = new GradientStopCollection() { new GradientStop((Color)GridUtil.GetXamlConvertedValue<Color>("#FFA1C240"),  0.16), new GradientStop((Color)GridUtil.GetXamlConvertedValue<Color>("#FF6B963A"),  0.991) };
                    withBlock.StartPoint = new Point(0.5, 0.101);
                    withBlock.EndPoint = new Point(0.5, 1);
                    return withBlock;
                 }
            }
            
        }

        public Brush HeaderHoverForegroundBrush
        {
            get
            {
                return HeaderForegroundBrush;
            }
            
        }

        public Brush SortWidgetBrush
        {
            get
            {
                return new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
            
        }

        public GridFontInfo ValueFont
        {
            get
            {
                {
                    // Builds a new GridFontInfo on each read with every field set explicitly;
                    // SummaryCaptionFont and SummaryRowFont forward here, so each of their reads
                    // also yields a fresh object with these values.
                    var withBlock = new GridFontInfo();
                    withBlock.FontFamily = new FontFamily("Segoe UI");
                    withBlock.FontSize = 12;
                    withBlock.FontStretch = default(FontStretch);
                    withBlock.FontStyle = default(FontStyle);
                    withBlock.FontWeight = FontWeights.Normal;
                    withBlock.TextDecorations = null;
                    withBlock.Orientation = System.Windows.Controls.Orientation.Horizontal;
                    return withBlock;
                }
            }
            
        }

        public Brush HoveringRecordCellBackground
        {
            get
            {
                return new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FFEDECEC"));
            }
            
        }

        public Brush HighlightBrush
        {
            get
            {
                {
                    var withBlock = new LinearGradientBrush();
                    // Stops are listed with offsets 0.965 then 0.035; offsets, not list order,
                    // place them, so along the top-to-bottom axis the second colour sits near the
                    // top and the first near the bottom.
                    withBlock.GradientStops = new GradientStopCollection() { new GradientStop((Color)GridUtil.GetXamlConvertedValue<Color>("#FF92B80D"),  0.965), new GradientStop((Color)GridUtil.GetXamlConvertedValue<Color>("#FFB0CC50"),  0.035) };
                    withBlock.StartPoint = new Point(0.5, 0);
                    withBlock.EndPoint = new Point(0.5, 1);
                    return withBlock;
                }
            }
            
        }

        public Brush GroupAreaBackgroundBrush
        {
            get
            {
                // GridUtil converts the string straight to a Brush here instead of going through
                // Color and SolidColorBrush as most getters do.
                return GridUtil.GetXamlConvertedValue<Brush>("#FFB2CD52");
            }
            
        }

        public Brush GroupAreaForegroundBrush
        {
            get
            {
                return HeaderForegroundBrush;
            }
            
        }

        public CellBordersInfo HeaderCellBorders
        {
            get
            {
                {
                    // Only Top, Bottom and Right receive pens, each 0.25 wide with its own brush
                    // instance; Left is not assigned here.
                    var withBlock = new CellBordersInfo();
                    withBlock.Top = new Pen(new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FFB7C064")), 0.25);
                    withBlock.Bottom = new Pen(new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FFB7C064")), 0.25);
                    withBlock.Right = new Pen(new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FFB7C064")), 0.25);
                    return withBlock;
                }
            }
            
        }

        public GridFontInfo HeaderFont
        {
            get
            {
                {
                    // Only family and size are set; every other font field keeps whatever
                    // GridFontInfo starts with. GroupHeaderFont forwards here.
                    var withBlock = new GridFontInfo();
                    withBlock.FontFamily = new FontFamily("Segoe UI Semibold");
                    withBlock.FontSize = 12;
                    return withBlock;
                }
            }
            
        }

        public CellBordersInfo ValueCellBorders
        {
            get
            {
                {
                    // All four sides get a 0.23-wide pen of one colour, each with its own brush;
                    // NestedHeaderCellBorder forwards here, so nested headers draw the same
                    // borders as value cells.
                    var withBlock = new CellBordersInfo();
                    withBlock.Top = new Pen(new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FFACBF74")), 0.23);
                    withBlock.Bottom = new Pen(new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FFACBF74")), 0.23);
                    withBlock.Left = new Pen(new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FFACBF74")), 0.23);
                    withBlock.Right = new Pen(new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FFACBF74")), 0.23);
                    return withBlock;
                }
            }
            
        }

        public Brush ValueForegroundBrush
        {
            get
            {
                // HoveringRecordCellForeground forwards here; SummaryCaptionForeground and
                // HighlightSelectionForeground use the same colour string but build their own
                // brushes.
                return new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FF376E35"));
            }
            
        }

        public GridFontInfo GroupHeaderFont
        {
            get
            {
                return HeaderFont;
            }
            
        }

        public CellBordersInfo GroupCellBorders
        {
            get
            {
                {
                    // All four sides at 0.3, slightly wider than the 0.23 of value cells and the
                    // 0.25 of header cells.
                    var withBlock = new CellBordersInfo();
                    withBlock.Top = new Pen(new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FFB7C064")), 0.3);
                    withBlock.Bottom = new Pen(new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FFB7C064")), 0.3);
                    withBlock.Right = new Pen(new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FFB7C064")), 0.3);
                    withBlock.Left = new Pen(new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FFB7C064")), 0.3);
                    return withBlock;
                }
            }
            
        }

        public CellMarginsInfo GroupCellBorderMargins
        {
            get
            {
                // Thickness(1, 1, 2, 2) means left 1, top 1, right 2, bottom 2, wrapped in a
                // CellMarginsInfo.
                return new CellMarginsInfo(new Thickness(1, 1, 2, 2));
            }
            
        }

        public Brush ValueBackgroundBrush
        {
            get
            {
                return Brushes.White;
            }
            
        }

        public CellMarginsInfo HeaderTextMargins
        {
            get
            {
                {
                    // Only Left (17) and Right (10) are set; top and bottom keep whatever
                    // CellMarginsInfo starts with.
                    var withBlock = new CellMarginsInfo();
                    withBlock.Left = 17;
                    withBlock.Right = 10;
                    return withBlock;
                }
            }
            
        }

        public CellMarginsInfo ValueTextMargins
        {
            get
            {
                {
                    // Only Left is set, to 4, giving value text a small indent from the cell edge.
                    var withBlock = new CellMarginsInfo();
                    withBlock.Left = 4;
                    return withBlock;
                }
            }
            
        }

        public Brush SummaryCaptionBackground
        {
            get
            {
                // Same colour string as ColumnOptionsPopupBackground, built separately.
                return new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FFE3E3E3"));
            }
            
        }

        public Brush SummaryRowBackground
        {
            get
            {
                return new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FFA3B26B"));
            }
            
        }

        public Brush SummaryCaptionForeground
        {
            get
            {
                return new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FF376E35"));
            }
            
        }

        public GridFontInfo SummaryCaptionFont
        {
            get
            {
                return ValueFont;
            }
            
        }

        public Brush SummaryRowForeground
        {
            get
            {
                return Brushes.White;
            }
            
        }

        public GridFontInfo SummaryRowFont
        {
            get
            {
                return ValueFont;
            }
            
        }

        public Brush RowHeaderSelectionBackground
        {
            get
            {
                return HeaderBackgroundBrush;
            }
            
        }

        public Brush RowHeaderForeground
        {
            get
            {
                return new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
            
        }

        public Brush CurrentCellBorderBrush
        {
            get
            {
                // Shares its colour string with the first listed stop of HighlightBrush;
                // CurrentCellBorderWidth supplies the 0.5 thickness for this border.
                return new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FF92B80D"));
            }
            
        }

        public double CurrentCellBorderWidth
        {
            get
            {
                return 0.5;
            }
            
        }

        public Brush HighlightSelectionBackground
        {
            get
            {
                {
                    var withBlock = new LinearGradientBrush();
                    // Same stops and points as HighlightBrush, built separately, so selected
                    // highlights match normal highlights only while both definitions stay in step.
                    withBlock.GradientStops = new GradientStopCollection() { new GradientStop((Color)GridUtil.GetXamlConvertedValue<Color>("#FF92B80D"),  0.965), new GradientStop((Color)GridUtil.GetXamlConvertedValue<Color>("#FFB0CC50"),  0.035) };
                    withBlock.StartPoint = new Point(0.5, 0);
                    withBlock.EndPoint = new Point(0.5, 1);
                    return withBlock;
                }
            }
            
        }

        public Brush HighlightSelectionForeground
        {
            get
            {
                return new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FF376E35"));
            }
            
        }

        public Brush ColumnOptionsPopupBackground
        {
            get
            {
                return new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FFE3E3E3"));
            }
            
        }

        public Brush ColumnOptionsPopupForeground
        {
            get
            {
                return new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FF000000"));
            }
            
        }

        public Brush ColumnOptionsButtonBackground
        {
            get
            {
                return new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
            
        }

        public Brush ColumnOptionsButtonBorderBrush
        {
            get
            {
                return Brushes.Transparent;
            }
            
        }

        public Brush ColumnOptionsCloseButtonBrush
        {
            get
            {
                // Converted straight to a Brush from a six-digit colour string, unlike the
                // eight-digit strings used elsewhere; FilterButtonHoverInnerBrush and
                // FilterButtonHoverOuterBrush use the same string.
                return GridUtil.GetXamlConvertedValue<Brush>("#FFFFFF");
            }
            
        }

        public Brush FilterButtonInnerBrush
        {
            get
            {
                return new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
            
        }

        public Brush FilterButtonOuterBrush
        {
            get
            {
                return Brushes.Transparent;
            }
            
        }

        public Brush FilterButtonHoverInnerBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FFFFFF");
            }
            
        }

        public Brush FilterButtonHoverOuterBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FFFFFF");
            }
            
        }

        public Brush FilterButtonAppliedBrush
        {
            get
            {
                return Brushes.WhiteSmoke;
            }
            
        }

        public Brush PlusMinusButtonBackground
        {
            get
            {
                {
                    var withBlock = new LinearGradientBrush();
                    // The first stop uses the named colour string White and passes the converted
                    // Color without a cast; the points are rounded forms of the long coordinates
                    // in PlusMinusHoverButtonBackground. PlusMinusExpandedButtonBackground
                    // forwards here.
                    withBlock.GradientStops = new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("White"),  0.229), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFB0C8F0"),  0.974) };
                    withBlock.StartPoint = new Point(0.101, 0.088);
                    withBlock.EndPoint = new Point(0.792, 0.86);
                    return withBlock;
                }
            }
            
        }

        public Brush PlusMinusButtonForeground
        {
            get
            {
                // Same colour string as PlusMinusHoverButtonForeground, so the glyph colour does
                // not change on hover; PlusMinusExpandedButtonForeground forwards here.
                return new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FF3F576F"));
            }
            
        }

        public Brush PlusMinusButtonBorderBrush
        {
            get
            {
                return new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FF141F17"));
            }
            
        }

        public CellBordersInfo TopLeftCellHeaderCellBorder
        {
            get
            {
                // Sets only a 0.5-wide Left pen; every other side is left unassigned.
                var tmpVar = new CellBordersInfo();
                tmpVar.Left = new Pen(new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FFACBF74")), 0.5);
                return tmpVar;
            }
            
        }

        public CellBordersInfo NestedHeaderCellBorder
        {
            get
            {
                return ValueCellBorders;
            }
            
        }

        public CellBordersInfo FirstHeaderColumnBorder
        {
            get
            {
                // Only a 1-wide Left pen here, while LastHeaderColumnBorder below sets only a
                // 1-wide Right pen.
                var tmpVar = new CellBordersInfo();
                tmpVar.Left = new Pen(new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FFDAE2C3")), 1);
                return tmpVar;
            }
            
        }

        public CellBordersInfo LastHeaderColumnBorder
        {
            get
            {
                var tmpVar = new CellBordersInfo();
                tmpVar.Right = new Pen(new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FFACBF74")), 1);
                return tmpVar;
            }
            
        }

        public Brush DragDropIndicatorBrush
        {
            get
            {
                // Forwards to FilterButtonInnerBrush, so each read returns a new brush of that
                // colour; DragDropIndicatorOuterBrush instead returns the shared Brushes.Gray.
                return FilterButtonInnerBrush;
            }
            
        }

        public Brush DragDropIndicatorOuterBrush
        {
            get
            {
                return Brushes.Gray;
            }
            
        }

        public Brush GroupCaptionSelectionBackground
        {
            get
            {
                return new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FF6D993A"));
            }
            
        }

        public Brush GroupCaptionSelectionForeground
        {
            get
            {
                return Brushes.White;
            }
            
        }

        public Brush CurrentCellSelectionBackground
        {
            get
            {
                return new SolidColorBrush((Color)GridUtil.GetXamlConvertedValue<Color>("#FF8C8C8C"));
            }
            
        }

        public Brush CurrentCellSelectionForeground
        {
            get
            {
                return Brushes.White;
            }
            
        }

        public Brush GridBorderBrush
        {
            get
            {
                // Paired with GridBorderThickness, which gives a uniform 1 on all four sides.
                return GridUtil.GetXamlConvertedValue<Brush>("#FF629110");
            }
            
        }

        public Thickness GridBorderThickness
        {
            get
            {
                return new Thickness(1);
            }
            
        }
    }

}
