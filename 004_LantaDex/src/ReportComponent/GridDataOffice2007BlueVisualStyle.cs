/*
 * Supplies a fixed set of brushes, pens, fonts, margins and thicknesses through two style
 * interfaces, and the member names tie each value to a part of a grid: headers, value cells, group
 * and summary rows, selection and hover states, and small expander, filter and column-options
 * buttons. Most members build a new object on each read, so each caller gets its own instance.
 * Eight members instead create their value on first read and cache it in a private field, and
 * every later read shares that one instance: the two row backgrounds, three cell-border sets and
 * three summary brushes. Many members forward to others, for example
 * PlusMinusExpandedButtonBackground resolves through PlusMinusButtonBackground to
 * HeaderBackgroundBrush, so editing a base member changes every member that forwards to it. No
 * call order is needed, because the cached members fill themselves on first use.
 */
using LantaDex.ReportComponent.GridControl;
using System.Windows;
using System.Windows.Media;

namespace LantaDex.ReportComponent
{
    
    /// <summary>
    /// The only state is the lazily filled cache fields; all members are read-only properties, so
    /// an instance's look can't be changed after construction.
    /// </summary>
    public class GridDataOffice2007BlueVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
    {
        /// <summary>
        /// Forwards to HeaderBackgroundBrush, so row headers get a fresh copy of the header
        /// gradient on each read rather than a shared brush.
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
        /// color; only HoveringRecordCellBackground differs under hover.
        /// </summary>
        public Brush HoveringRecordCellForeground
        {
            get
            {
                return ValueForegroundBrush;
            }
        }
        /// <summary>
        /// Builds a new solid black brush per read. ColumnOptionsPopupForeground and
        /// ColumnOptionsCloseButtonBrush both route through it, so changing it changes both.
        /// </summary>
        public Brush InBuiltBlackBrush
        {
            get
            {
                return new SolidColorBrush(Colors.Black);
            }
        }
        /// <summary>
        /// Brushes.Transparent is a shared frozen WPF instance: every caller receives the same
        /// object and can't modify it.
        /// </summary>
        public Brush HoveringGroupCaptionCellBackground
        {
            get
            {
                return Brushes.Transparent;
            }
        }
        /// <summary>
        /// Each of the three expanded-button members forwards to the matching plain PlusMinusButton
        /// member, so an expanded button is drawn the same as a resting one.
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
                // Offsets 0.499 and 0.507 are only 0.008 apart, so the color changes almost
                // abruptly at the middle, giving a two-band look rather than a smooth blend.
                LinearGradientBrush b = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFBDA"), 0.022),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE8A8"), 0.499),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD767"), 0.507),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE59C"), 1.0)
				});
                // Points use the default relative-to-bounding-box mapping, so y = 0.101 starts the
                // gradient about a tenth of the way down. Under the default pad spread, the strip
                // above it is painted with the first stop's color.
                b.StartPoint = new Point(0.5, 0.101);
                b.EndPoint = new Point(0.5, 1.0);
                return b;
            }
        }
        /// <summary>
        /// Reuses the resting button border, which is HeaderInnerBorder, so on hover only the
        /// background and foreground change.
        /// </summary>
        public Brush PlusMinusHoverButtonBorderBrush
        {
            get
            {
                return PlusMinusButtonBorderBrush;
            }
        }
        public Brush PlusMinusHoverButtonForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF485565"));
            }
        }
        public Brush PlusMinusCaptionSelectedButtonBackground
        {
            get
            {
                // Offsets 0.304 and 0.31 sit 0.006 apart, which gives a near-hard edge about a
                // third of the way down. The last stop repeats the second stop's color, so the
                // lower part is close to flat.
                LinearGradientBrush b = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 0.012),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFBA6B"), 0.304),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEAE42"), 0.31),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFBA6B"), 1.0)
				});
                b.StartPoint = new Point(0.5, 0.101);
                b.EndPoint = new Point(0.5, 1.0);
                return b;
            }
        }
        public Brush PlusMinusCaptionSelectedButtonBorderBrush
        {
            get
            {
                // The first stop uses the same color string as the first stop of
                // PlusMinusCaptionSelectedButtonBackground, so fill and border match at the top.
                LinearGradientBrush b = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 0.0),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA48D62"), 0.996)
				});
                b.StartPoint = new Point(0.5, 0.101);
                b.EndPoint = new Point(0.5, 1.0);
                return b;
            }
        }
        public Brush PlusMinusCaptionSelectedButtonForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F576F"));
            }
        }
        public Brush HeaderOptionsHoverBackground
        {
            get
            {
                // A two-stop vertical gradient that starts at y = 0.101, like the expander hover
                // brush.
                LinearGradientBrush b = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF6FBFE"), 0.0),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC3D8FE"), 1.0)
				});
                b.StartPoint = new Point(0.5, 0.101);
                b.EndPoint = new Point(0.5, 1.0);
                return b;
            }
        }
        public Brush HeaderOptionsCheckedBackground
        {
            get
            {
                // The 0.996 stop is listed first, but rendering orders stops by offset, so the
                // gradient still runs from the 0.0 color to the 0.996 color along the line.
                LinearGradientBrush b = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF7FBFD"), 0.996),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC3D8FD"), 0.0)
				});
                // The end y of 1.328 lies below the element, so the gradient line is longer than
                // the element. At the bottom edge the position is (1.0 - 0.155) / (1.328 - 0.155)
                // ≈ 0.72 along the line, so the final color is never fully reached inside the
                // bounds.
                b.StartPoint = new Point(0.823, 0.155);
                b.EndPoint = new Point(0.823, 1.328);
                return b;
            }
        }
        /// <summary>
        /// Uses the same color string as HeaderInnerBorder, the header and value cell pens,
        /// LastHeaderColumnBorder and GridBorderBrush. Each builds its own brush, so editing one
        /// leaves the others unchanged.
        /// </summary>
        public Brush HeaderOptionsBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6C98D1"));
            }
        }
        /// <summary>
        /// Cache for RowBackground; null until the first read, then kept for the object's lifetime.
        /// </summary>
        private Brush rowBackground;
        /// <summary>
        /// Cache for AlternateRowBackground, filled the same way.
        /// </summary>
        private Brush alternateRowBackground;
        public Brush RowBackground
        {
            get
            {
                // The brush is created and stored only while the field is still null, so the first
                // read allocates and each later read returns the same brush. A caller that
                // modifies that brush changes it for every row painted with it.
                Brush brush = rowBackground;
                if (brush == null)
                {
                    brush = (rowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")));
                }
                return brush;
            }
        }
        public Brush AlternateRowBackground
        {
            get
            {
                Brush brush = alternateRowBackground;
                if (brush == null)
                {
                    // Same lazy pattern as RowBackground, with its own field and a different color
                    // string, so alternating rows can be told apart.
                    brush = (alternateRowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFF7FAFF")));
                }
                return brush;
            }
        }
        /// <summary>
        /// Builds a new brush per read. PlusMinusButtonBorderBrush, and through it the hover and
        /// expanded border members, also resolve here.
        /// </summary>
        public Brush HeaderInnerBorder
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6C98D1"));
            }
        }
        /// <summary>
        /// Cache for HeaderCellBorders, built on first read.
        /// </summary>
        private CellBordersInfo _headerCellBorders;
        public CellBordersInfo HeaderCellBorders
        {
            get
            {
                CellBordersInfo cellBordersInfo = this._headerCellBorders;
                if (cellBordersInfo == null)
                {
                    // Only Top, Bottom and Right are assigned, unlike ValueCellBorders, which sets
                    // all four sides. Each pen is 0.18 wide and gets its own brush instance.
                    cellBordersInfo = (this._headerCellBorders = new CellBordersInfo
					{
						Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6C98D1")), 0.18),
						Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6C98D1")), 0.18),
						Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6C98D1")), 0.18)
					});
                }
                return cellBordersInfo;
            }
        }
        public Thickness HeaderInnerBorderThickness
        {
            get
            {
                // Thickness order is left, top, right, bottom: 0.5 on the sides and bottom, but
                // only 0.25 on top.
                return new Thickness(0.5, 0.25, 0.5, 0.5);
            }
        }
        public Brush HeaderBackgroundBrush
        {
            get
            {
                // The 0.97 stop is listed before the 0.03 stop. Rendering uses offsets, so the
                // gradient runs downward from the 0.03 color to the 0.97 color, and the outer 3%
                // at each end stays flat.
                LinearGradientBrush b = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC4D9FF"), 0.97),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFBFFFF"), 0.03)
				});
                b.StartPoint = new Point(0.5, 0.0);
                b.EndPoint = new Point(0.5, 1.0);
                return b;
            }
        }
        public Brush HeaderForegroundBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF15428B"));
            }
        }
        /// <summary>
        /// Repeats HeaderBackgroundBrush's stops and points in separate code, so changing the
        /// header gradient does not change this popup.
        /// </summary>
        public Brush FilterPopupBackgroundBrush
        {
            get
            {
                LinearGradientBrush b = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC4D9FF"), 0.97),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFBFFFF"), 0.03)
				});
                b.StartPoint = new Point(0.5, 0.0);
                b.EndPoint = new Point(0.5, 1.0);
                return b;
            }
        }
        public Brush FilterPopupForegroundBrush
        {
            get
            {
                // Same color string as HeaderForegroundBrush and SortWidgetBrush, but built
                // independently.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF15428B"));
            }
        }
        public Brush HeaderHoverBackgroundBrush
        {
            get
            {
                // Like the expander hover brush, this vertical gradient starts at y = 0.101, so
                // the top tenth shows the first color.
                LinearGradientBrush b = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE4FBFD"), 0.0),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC3D8FE"), 1.0)
				});
                b.StartPoint = new Point(0.5, 0.101);
                b.EndPoint = new Point(0.5, 1.0);
                return b;
            }
        }
        public Brush HeaderHoverForegroundBrush
        {
            get
            {
                // Forwards to HeaderForegroundBrush, so header text color does not change on
                // hover.
                return HeaderForegroundBrush;
            }
        }
        public Brush SortWidgetBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF15428B"));
            }
        }
        public Brush CurrentCellBorderBrush
        {
            get
            {
                // Builds a new brush per read; it pairs with CurrentCellBorderWidth below.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFBB83D"));
            }
        }
        public double CurrentCellBorderWidth
        {
            get
            {
                // A constant width, the same for every current cell.
                return 0.5;
            }
        }
        public GridFontInfo ValueFont
        {
            get
            {
                // Returns a new GridFontInfo on each read, so a caller may change the returned
                // object without affecting others. SummaryRowFont forwards here.
                return new GridFontInfo
                {
                    FontFamily = new FontFamily("Segoe UI"),
                    FontSize = 12.0,
                    FontWeight = default(FontWeight),
                    FontStyle = default(FontStyle),
                    FontStretch = default(FontStretch),
                    TextDecorations = null,
                    Orientation = System.Windows.Controls.Orientation.Horizontal
                };
            }
        }
        public Brush HoveringRecordCellBackground
        {
            get
            {
                // Stops at 0.056 and 0.944 leave bands of about 5.6% at the top and bottom in flat
                // color.
                LinearGradientBrush b = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEFF7FD"), 0.056),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFDEEEF9"), 0.944)
				});
                b.StartPoint = new Point(0.5, 0.0);
                b.EndPoint = new Point(0.5, 1.0);
                return b;
            }
        }
        public Brush HighlightBrush
        {
            get
            {
                // Same stops as PlusMinusHoverButtonBackground but starting at y = 0.0, so the
                // gradient spans the full height instead of beginning a tenth down.
                LinearGradientBrush b = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFBDA"), 0.022),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE8A8"), 0.499),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD767"), 0.507),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE59C"), 1.0)
				});
                b.StartPoint = new Point(0.5, 0.0);
                b.EndPoint = new Point(0.5, 1.0);
                return b;
            }
        }
        public Brush HighlightSelectionBackground
        {
            get
            {
                // Six stops. The main change happens between 0.413 and 0.524, and thin bands
                // follow near the bottom at 0.929, 0.976 and 1.0.
                LinearGradientBrush b = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFBEE"), 0.0),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE7B1"), 0.413),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFDCF4C"), 0.524),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE496"), 0.929),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFEDAF"), 0.976),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFDD88"), 1.0)
				});
                b.StartPoint = new Point(0.5, 0.0);
                b.EndPoint = new Point(0.5, 1.0);
                return b;
            }
        }
        public Brush HighlightSelectionForeground
        {
            get
            {
                // Same color string as ValueForegroundBrush and CurrentCellSelectionForeground,
                // but it goes through the Brush form of GridUtil.GetXamlConvertedValue rather than
                // wrapping a Color in a SolidColorBrush.
                return GridUtil.GetXamlConvertedValue<Brush>("#FF485565");
            }
        }
        public Brush GroupAreaBackgroundBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FFB0D7FF");
            }
        }
        public Brush GroupAreaForegroundBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FF15428B");
            }
        }
        public GridFontInfo HeaderFont
        {
            get
            {
                // Unlike ValueFont, FontWeight is not assigned, so it keeps GridFontInfo's own
                // initial value. GroupHeaderFont forwards here.
                return new GridFontInfo
                {
                    FontFamily = new FontFamily("Segoe UI Semibold"),
                    FontSize = 12.0,
                    FontStyle = default(FontStyle),
                    FontStretch = default(FontStretch),
                    TextDecorations = null,
                    Orientation = System.Windows.Controls.Orientation.Horizontal
                };
            }
        }
        /// <summary>
        /// Cache for ValueCellBorders, built on first read.
        /// </summary>
        private CellBordersInfo _valueCellBorders;
        public CellBordersInfo ValueCellBorders
        {
            get
            {
                CellBordersInfo cellBordersInfo = this._valueCellBorders;
                if (cellBordersInfo == null)
                {
                    // All four sides get 0.18-wide pens. NestedHeaderCellBorder returns this same
                    // cached object, so the two share pens.
                    cellBordersInfo = (this._valueCellBorders = new CellBordersInfo
					{
						Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6C98D1")), 0.18),
						Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6C98D1")), 0.18),
						Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6C98D1")), 0.18),
						Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6C98D1")), 0.18)
					});
                }
                return cellBordersInfo;
            }
        }
        public Brush ValueForegroundBrush
        {
            get
            {
                // Base for HoveringRecordCellForeground and SummaryRowForeground, which both
                // forward here.
                return GridUtil.GetXamlConvertedValue<Brush>("#FF485565");
            }
        }
        public GridFontInfo GroupHeaderFont
        {
            get
            {
                // HeaderFont builds a new object per read, so group headers receive their own
                // copy.
                return this.HeaderFont;
            }
        }
        /// <summary>
        /// Cache for GroupCellBorders, built on first read.
        /// </summary>
        private CellBordersInfo _groupCellBorders;
        public CellBordersInfo GroupCellBorders
        {
            get
            {
                CellBordersInfo cellBordersInfo = this._groupCellBorders;
                if (cellBordersInfo == null)
                {
                    // The pens are 0.2 wide, slightly thicker than the 0.18 value and header pens,
                    // and use a different color string.
                    cellBordersInfo = (this._groupCellBorders = new CellBordersInfo
					{
						Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6593CF")), 0.2),
						Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6593CF")), 0.2),
						Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6593CF")), 0.2),
						Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6593CF")), 0.2)
					});
                }
                return cellBordersInfo;
            }
        }
        public CellMarginsInfo GroupCellBorderMargins
        {
            get
            {
                // Thickness(1, 1, 2, 2) means left 1, top 1, right 2, bottom 2. A new
                // CellMarginsInfo is built on each read.
                return new CellMarginsInfo(new Thickness(1.0, 1.0, 2.0, 2.0));
            }
        }
        public Brush ValueBackgroundBrush
        {
            get
            {
                // Brushes.White is a shared frozen instance; FilterButtonAppliedBrush returns the
                // same object.
                return Brushes.White;
            }
        }
        public CellMarginsInfo HeaderTextMargins
        {
            get
            {
                // Only Left and Right are set, 4 each; top and bottom keep CellMarginsInfo's
                // initial values.
                return new CellMarginsInfo
                {
                    Left = 4.0,
                    Right = 4.0
                };
            }
        }
        public CellMarginsInfo ValueTextMargins
        {
            get
            {
                // Only Left is set, so value text gets a 4-unit inset on the left only, while
                // header text is inset on both sides.
                return new CellMarginsInfo
                {
                    Left = 4.0
                };
            }
        }
        /// <summary>
        /// The three summary fields below each cache their property's value after the first read.
        /// </summary>
        private Brush _summaryCaptionBackground;
        public Brush SummaryCaptionBackground
        {
            get
            {
                Brush brush = this._summaryCaptionBackground;
                if (brush == null)
                {
                    // Same color string as RowHeaderSelectionBackground, but this one is cached
                    // and that one is not.
                    brush = (this._summaryCaptionBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE3EFFF")));
                }
                return brush;
            }
        }
        private Brush _summaryRowBackground;
        public Brush SummaryRowBackground
        {
            get
            {
                Brush brush = this._summaryRowBackground;
                if (brush == null)
                {
                    brush = (this._summaryRowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFBE292")));
                }
                return brush;
            }
        }
        private Brush _summaryCaptionForeground;

        public Brush SummaryCaptionForeground
        {
            get
            {
                Brush brush = this._summaryCaptionForeground;
                if (brush == null)
                {
                    // Stores whatever GridUtil.GetXamlConvertedValue returns on the first read, so
                    // every later read returns that same object.
                    brush = (this._summaryCaptionForeground = GridUtil.GetXamlConvertedValue<Brush>("#FF15428B"));
                }
                return brush;
            }
        }
        public GridFontInfo SummaryCaptionFont
        {
            get
            {
                // Same family and size as ValueFont, but FontWeight is left unassigned; a new
                // object is built per read.
                return new GridFontInfo
                {
                    FontFamily = new FontFamily("Segoe UI"),
                    FontSize = 12.0,
                    FontStyle = default(FontStyle),
                    FontStretch = default(FontStretch),
                    TextDecorations = null,
                    Orientation = System.Windows.Controls.Orientation.Horizontal
                };
            }
        }
        public Brush SummaryRowForeground
        {
            get
            {
                // Forwards to ValueForegroundBrush, so summary rows use the value text color.
                return ValueForegroundBrush;
            }
        }
        public GridFontInfo SummaryRowFont
        {
            get
            {
                // Forwards to ValueFont, so each read yields a fresh font object.
                return ValueFont;
            }
        }
        public Brush RowHeaderSelectionBackground
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FFE3EFFF");
            }
        }
        public Brush RowHeaderForeground
        {
            get
            {
                // Builds a new brush per read.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF9AC6FF"));
            }
        }
        public Brush PlusMinusButtonBackground
        {
            get
            {
                // Forwards to HeaderBackgroundBrush, so resting and expanded expander buttons
                // share the header gradient.
                return HeaderBackgroundBrush;
            }
        }
        public Brush PlusMinusButtonForeground
        {
            get
            {
                // The expanded foreground forwards here, while the hover and caption-selected
                // foregrounds use their own colors.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF304860"));
            }
        }
        public Brush PlusMinusButtonBorderBrush
        {
            get
            {
                // Forwards to HeaderInnerBorder; the hover and expanded borders both come back
                // here.
                return HeaderInnerBorder;
            }
        }
        public Brush ColumnOptionsPopupBackground
        {
            get
            {
                LinearGradientBrush b = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"), 0.0),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC8DFFF"), 1.0)
				});
                // The gradient runs from y = 0.016 to 0.999, so only very thin edge strips are
                // flat.
                b.StartPoint = new Point(0.5, 0.016);
                b.EndPoint = new Point(0.5, 0.999);
                return b;
            }
        }
        public Brush ColumnOptionsPopupForeground
        {
            get
            {
                // Forwards to InBuiltBlackBrush, which builds a new black brush per read.
                return this.InBuiltBlackBrush;
            }
        }
        public Brush ColumnOptionsButtonBackground
        {
            get
            {
                // The line runs diagonally from (0.168, 0.081) to (0.603, 0.712), down and to the
                // right. Under pad spread, the area past the end point takes the last color.
                LinearGradientBrush b = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"), 0.0),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC4C7CF"), 1.0)
				});
                b.StartPoint = new Point(0.168, 0.081);
                b.EndPoint = new Point(0.603, 0.712);
                return b;
            }
        }
        public Brush ColumnOptionsButtonBorderBrush
        {
            get
            {
                LinearGradientBrush b = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF8F93AC"), 0.0),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF464B5C"), 1.0)
				});
                // x barely changes (0.388 to 0.394), so this gradient is almost vertical while the
                // matching fill runs diagonally.
                b.StartPoint = new Point(0.388, 0.196);
                b.EndPoint = new Point(0.394, 0.762);
                return b;
            }
        }
        public Brush ColumnOptionsCloseButtonBrush
        {
            get
            {
                return this.InBuiltBlackBrush;
            }
        }
        public Brush FilterButtonInnerBrush
        {
            get
            {
                // Same gradient as ColumnOptionsButtonBackground, built separately.
                LinearGradientBrush b = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"), 0.0),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC4C7CF"), 1.0)
				});
                b.StartPoint = new Point(0.168, 0.081);
                b.EndPoint = new Point(0.603, 0.712);
                return b;
            }
        }
        public Brush FilterButtonOuterBrush
        {
            get
            {
                // Same gradient as ColumnOptionsButtonBorderBrush, built separately.
                LinearGradientBrush b = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF8F93AC"), 0.0),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF464B5C"), 1.0)
				});
                b.StartPoint = new Point(0.388, 0.196);
                b.EndPoint = new Point(0.394, 0.762);
                return b;
            }
        }
        public Brush FilterButtonHoverInnerBrush
        {
            get
            {
                // Same stops and points as FilterButtonInnerBrush, so hover does not change the
                // filter button's inner fill.
                LinearGradientBrush b = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"), 0.0),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC4C7CF"), 1.0)
				});
                b.StartPoint = new Point(0.168, 0.081);
                b.EndPoint = new Point(0.603, 0.712);
                return b;
            }
        }
        public Brush FilterButtonHoverOuterBrush
        {
            get
            {
                // Same as FilterButtonOuterBrush; giving hover a distinct look means editing this
                // member and the one above.
                LinearGradientBrush b = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF8F93AC"), 0.0),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF464B5C"), 1.0)
				});
                b.StartPoint = new Point(0.388, 0.196);
                b.EndPoint = new Point(0.394, 0.762);
                return b;
            }
        }
        public Brush FilterButtonAppliedBrush
        {
            get
            {
                // Returns the shared frozen white brush that ValueBackgroundBrush also returns.
                return Brushes.White;
            }
        }
        public CellBordersInfo TopLeftCellHeaderCellBorder
        {
            get
            {
                // Only a 1.0-wide Left pen is set; a new object is built per read.
                return new CellBordersInfo
                {
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFF3F3F3")), 1.0)
                };
            }
        }
        public CellBordersInfo NestedHeaderCellBorder
        {
            get
            {
                // Returns the cached ValueCellBorders object itself, not a copy.
                return this.ValueCellBorders;
            }
        }
        public CellBordersInfo FirstHeaderColumnBorder
        {
            get
            {
                // Only a 1.0-wide Left pen, built fresh per read.
                return new CellBordersInfo
                {
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFEAEAEB")), 1.0)
                };
            }
        }
        public CellBordersInfo LastHeaderColumnBorder
        {
            get
            {
                // Only a 1.0-wide Right pen, using the same color string as the header cell pens.
                return new CellBordersInfo
                {
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6C98D1")), 1.0)
                };
            }
        }
        public Brush DragDropIndicatorBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF15428B"));
            }
        }
        public Brush DragDropIndicatorOuterBrush
        {
            get
            {
                // Brushes.Gray is a shared frozen instance.
                return Brushes.Gray;
            }
        }
        public Brush GroupCaptionSelectionBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFBD69"));
            }
        }
        public Brush GroupCaptionSelectionForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF15428B"));
            }
        }
        public Brush CurrentCellSelectionBackground
        {
            get
            {
                // Same stop layout as HighlightSelectionBackground, except that the fourth stop
                // sits at 0.887 instead of 0.929 and the colors differ.
                LinearGradientBrush b = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFBEE"), 0.0),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF3D58F"), 0.413),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF1B634"), 0.524),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF7D14A"), 0.887),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFBD88B"), 0.976),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFDD88"), 1.0)
				});
                b.StartPoint = new Point(0.5, 0.0);
                b.EndPoint = new Point(0.5, 1.0);
                return b;
            }
        }
        public Brush CurrentCellSelectionForeground
        {
            get
            {
                // Same color string as HighlightSelectionForeground and ValueForegroundBrush,
                // built here as a new SolidColorBrush per read.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF485565"));
            }
        }
        public Brush GridBorderBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FF6C98D1");
            }
        }
        public Thickness GridBorderThickness
        {
            get
            {
                // A single argument makes the thickness 1.0 on all four sides.
                return new Thickness(1.0);
            }
        }
    }
}
