/*
 * Supplies the fixed colors, fonts, border pens and margins that the grid control reads to draw
 * its parts in one blue-toned look. These parts include headers, value cells, group captions,
 * summary rows, plus/minus expanders, filter buttons and column option popups. Colors are parsed
 * from ARGB hex strings through GridUtil.GetXamlConvertedValue, either straight to a Brush or to a
 * Color wrapped in a new SolidColorBrush. Getters follow two patterns: some build a fresh object
 * on every read, others build it on first read, keep it in a private field and return that same
 * instance afterwards. Many getters only forward to another, so one cached object can surface
 * under several names; for example, the header gradient also paints the row header and the
 * plus/minus button.
 */
using LantaDex.ReportComponent.GridControl;
using System.Windows;
using System.Windows.Media;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// No getter takes input, so the only state an instance carries is which of its lazily filled
    /// caches have already been created.
    /// </summary>
    public class GridDataOffice14BlueVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
    {
        /// <summary>
        /// Returns the cached header gradient itself, so the row header shares one brush object
        /// with the column headers, RowHeaderSelectionBackground and the plus/minus button
        /// background.
        /// </summary>
        public Brush RowHeaderBackground
        {
            get
            {
                return HeaderBackgroundBrush;
            }
        }

        /// <summary>
        /// Hovering keeps the normal value text color: this hands back the same cached instance as
        /// ValueForegroundBrush, not a copy.
        /// </summary>
        public Brush HoveringRecordCellForeground
        {
            get
            {
                return ValueForegroundBrush;
            }
        }

        /// <summary>
        /// Built anew on each read, so ColumnOptionsPopupForeground and
        /// ColumnOptionsCloseButtonBrush, which forward here, each receive a separate brush object.
        /// </summary>
        public Brush InBuiltBlackBrush
        {
            get
            {
                return new SolidColorBrush(Colors.Black);
            }
        }

        /// <summary>
        /// Backing fields for RowBackground and AlternateRowBackground; each stays null until the
        /// matching getter first runs.
        /// </summary>
        private Brush rowBackground;
        private Brush alternateRowBackground;

        /// <summary>
        /// Brushes.Transparent is a shared frozen WPF instance, so this read allocates nothing and
        /// callers cannot modify the brush.
        /// </summary>
        public Brush HoveringGroupCaptionCellBackground
        {
            get
            {
                return Brushes.Transparent;
            }
        }

        /// <summary>
        /// The expanded state reuses the collapsed button's look: these three getters forward to
        /// the caching PlusMinusButton getters, so expanded and collapsed buttons draw with the
        /// very same objects.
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

        /// <summary>
        /// Background and foreground on hover use the same color string, but each read builds its
        /// own brush, so they are distinct objects.
        /// </summary>
        public Brush PlusMinusHoverButtonBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>(
                                                "#FFFFB11A"));
            }
        }

        public Brush PlusMinusHoverButtonBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>(
                                                "#FFFF861A"));
            }
        }

        public Brush PlusMinusHoverButtonForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>(
                                                "#FFFFB11A"));
            }
        }

        /// <summary>
        /// In the caption-selected state, border and foreground share one color string and the
        /// background uses another; all three are rebuilt on every read.
        /// </summary>
        public Brush PlusMinusCaptionSelectedButtonBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>(
                                                "#FF595959"));
            }
        }

        public Brush PlusMinusCaptionSelectedButtonBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>(
                                                "#FF252525"));
            }
        }

        public Brush PlusMinusCaptionSelectedButtonForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>(
                                                "#FF252525"));
            }
        }

        /// <summary>
        /// Points are relative to the painted box, the LinearGradientBrush default mapping, so x
        /// 0.5 keeps the gradient straight down while y runs from 0.101 to 1. With the default Pad
        /// spread, the top 10.1% shows the first stop flat; on a 20-unit control that is the first
        /// 2.02 units.
        /// </summary>
        public Brush HeaderOptionsHoverBackground
        {
            get
            {
                LinearGradientBrush headerOptionsHoverBackground = new LinearGradientBrush(
                 new GradientStopCollection(new GradientStop[]{new GradientStop(GridUtil.GetXamlConvertedValue<Color>(
                     "#FFEEF4FA"),
                     0d), new GradientStop(GridUtil.GetXamlConvertedValue<Color>(
                     "#FFE1EBF9"),
                     1d)}));
                headerOptionsHoverBackground.StartPoint = new Point(0.5, 0.101);
                headerOptionsHoverBackground.EndPoint = new Point(0.5, 1);

                return headerOptionsHoverBackground;
            }
        }

        /// <summary>
        /// This gradient runs upward: StartPoint sits near the bottom at y 0.964 and EndPoint near
        /// the top at y 0.101, with a slight x drift from 0.821 to 0.814. The first stop's color
        /// therefore lands at the bottom, and stops at 0.049 and 0.951 leave short flat bands at
        /// both ends.
        /// </summary>
        public Brush HeaderOptionsCheckedBackground
        {
            get
            {
                LinearGradientBrush headerOptionsCheckedBackground = new LinearGradientBrush(
                new GradientStopCollection(new GradientStop[]{new GradientStop(GridUtil.GetXamlConvertedValue<Color>(
                    "#FFD8E6F7"),
                    0.049), new GradientStop(GridUtil.GetXamlConvertedValue<Color>(
                    "#FFEEF4FA"),
                    0.951)}));
                headerOptionsCheckedBackground.StartPoint = new Point(0.821, 0.964);
                headerOptionsCheckedBackground.EndPoint = new Point(0.814, 0.101);
                return headerOptionsCheckedBackground;
            }
        }

        /// <summary>
        /// Uses the same color string as the header and value cell borders, but builds a separate
        /// brush on every read.
        /// </summary>
        public Brush HeaderOptionsBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>(
                                                "#FF849DBD"));
            }
        }

        /// <summary>
        /// Created on first read and kept in rowBackground, so later reads return that one
        /// instance; a caller that changes it changes it for every row using it.
        /// </summary>
        public Brush RowBackground
        {
            get
            {
                if (this.rowBackground == null)
                {
                    this.rowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>(
                                                    "#FFFFFFFF"));
                }

                return this.rowBackground;
            }
        }

        /// <summary>
        /// Uses the same color string as RowBackground, so alternate rows look like ordinary rows
        /// in this style. It is still a separate cached object, so changing one does not affect the
        /// other.
        /// </summary>
        public Brush AlternateRowBackground
        {
            get
            {
                if (this.alternateRowBackground == null)
                {
                    this.alternateRowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>(
                                                           "#FFFFFFFF"));
                }

                return this.alternateRowBackground;
            }
        }

        /// <summary>
        /// Cache for the header borders, so the four pens below are built once per instance.
        /// </summary>
        private CellBordersInfo _headerCellBorders;
        /// <summary>
        /// Each side gets its own Pen and its own SolidColorBrush, all 0.25 units thick in one
        /// color, so altering one side's pen leaves the other three untouched. These pens are
        /// slightly thicker than the 0.2 used by ValueCellBorders.
        /// </summary>
        public CellBordersInfo HeaderCellBorders
        {
            get
            {
                if (this._headerCellBorders == null)
                {
                    this._headerCellBorders = new CellBordersInfo()
                    {

                        Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF849DBD")), 0.25d),
                        Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF849DBD")), 0.25d),
                        Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF849DBD")), 0.25d),
                        Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF849DBD")), 0.25d)

                    };
                }

                return this._headerCellBorders;
            }
        }

        /// <summary>
        /// Returns a fresh brush per read; PlusMinusButtonBorderBrush keeps only the first one it
        /// receives.
        /// </summary>
        public Brush HeaderInnerBorder
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>(
                                                "#FF849DBD"));
            }
        }

        /// <summary>
        /// Thickness takes left, top, right, bottom, so the bottom edge is 0.5 units, twice the
        /// 0.25 of the other three sides and of the header cell pens.
        /// </summary>
        public Thickness HeaderInnerBorderThickness
        {
            get
            {
                return new Thickness(0.25, 0.25, 0.25, 0.5);
            }
        }

        /// <summary>
        /// Shared cache written by both HeaderBackgroundBrush and FilterPopupBackgroundBrush;
        /// whichever getter runs first builds the gradient, and the other then returns that same
        /// object.
        /// </summary>
        private Brush _headerBackgroundBrush;
        /// <summary>
        /// Vertical gradient from y 0.101 to 0.922 at x 0.994; with Pad spread, roughly the top 10%
        /// and bottom 8% are flat. For a 25-unit header, the color change spans about 2.53 to
        /// 23.05. Several getters forward here, so this one instance paints many parts.
        /// </summary>
        public Brush HeaderBackgroundBrush
        {
            get
            {
                if (this._headerBackgroundBrush == null)
                {
                    LinearGradientBrush headerBackgroundBrush = new LinearGradientBrush(
                        new GradientStopCollection(new GradientStop[]{new GradientStop(GridUtil.GetXamlConvertedValue<Color>(
                            "#FFEFF5FB"),
                            0d), new GradientStop(GridUtil.GetXamlConvertedValue<Color>(
                            "#FFE1ECFA"),
                            1d)}));
                    headerBackgroundBrush.StartPoint = new Point(0.994, 0.101);
                    headerBackgroundBrush.EndPoint = new Point(0.994, 0.922);
                    _headerBackgroundBrush = headerBackgroundBrush;
                }

                return this._headerBackgroundBrush;
            }
        }

        /// <summary>
        /// Rebuilt on each read; HeaderHoverForegroundBrush forwards here, so hover text keeps this
        /// same color.
        /// </summary>
        public Brush HeaderForegroundBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>(
                                                "#FF1E395B"));
            }
        }

        /// <summary>
        /// Reads and writes _headerBackgroundBrush rather than a field of its own, with a body
        /// identical to HeaderBackgroundBrush. The popup and the header therefore get the same
        /// gradient object, and edits to this body only take effect when this getter is the first
        /// of the two to run.
        /// </summary>
        public Brush FilterPopupBackgroundBrush
        {
            get
            {
                if (this._headerBackgroundBrush == null)
                {
                    LinearGradientBrush headerBackgroundBrush = new LinearGradientBrush(
                        new GradientStopCollection(new GradientStop[]{new GradientStop(GridUtil.GetXamlConvertedValue<Color>(
                            "#FFEFF5FB"),
                            0d), new GradientStop(GridUtil.GetXamlConvertedValue<Color>(
                            "#FFE1ECFA"),
                            1d)}));
                    headerBackgroundBrush.StartPoint = new Point(0.994, 0.101);
                    headerBackgroundBrush.EndPoint = new Point(0.994, 0.922);
                    _headerBackgroundBrush = headerBackgroundBrush;
                }

                return this._headerBackgroundBrush;
            }
        }

        /// <summary>
        /// Same color string as HeaderForegroundBrush, GroupAreaForegroundBrush and the summary
        /// foregrounds, giving the popup header-style text; a new brush is built on each read.
        /// </summary>
        public Brush FilterPopupForegroundBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF1E395B")
                    );
            }
        }

        /// <summary>
        /// Nearly vertical gradient from y 0.014 to 0.987; stops at 0.031 and 0.963 keep both ends
        /// flat. It is built fresh on each read, unlike the cached header gradient.
        /// </summary>
        public Brush HeaderHoverBackgroundBrush
        {
            get
            {
                LinearGradientBrush hoverBackgroundBrush = new LinearGradientBrush(
                      new GradientStopCollection(new GradientStop[]{new GradientStop(GridUtil.GetXamlConvertedValue<Color>(
                          "#FFD9E7F8"),
                          0.031), new GradientStop(GridUtil.GetXamlConvertedValue<Color>(
                          "#FFEFF5FB"),
                          0.963)}));
                hoverBackgroundBrush.StartPoint = new Point(0.781, 0.014);
                hoverBackgroundBrush.EndPoint = new Point(0.779, 0.987);
                return hoverBackgroundBrush;
            }
        }

        public Brush HeaderHoverForegroundBrush
        {
            get
            {
                return HeaderForegroundBrush;
            }
        }

        /// <summary>
        /// Shares its color string with the header and value cell borders, so the sort glyph
        /// matches the grid lines.
        /// </summary>
        public Brush SortWidgetBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF849DBD")
                     );
            }
        }

        /// <summary>
        /// Paired with CurrentCellBorderWidth; this brush is fresh on every read.
        /// </summary>
        public Brush CurrentCellBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF768CA7"));
            }
        }

        public double CurrentCellBorderWidth
        {
            get
            {
                return 0.5;
            }
        }

        /// <summary>
        /// Cache for ValueFont; SummaryRowFont forwards to it, so both names return this one
        /// object.
        /// </summary>
        private GridFontInfo _valueFont;
        /// <summary>
        /// Built once: a horizontal, normal-weight, 12-unit font description with TextDecorations
        /// set explicitly to null.
        /// </summary>
        public GridFontInfo ValueFont
        {
            get
            {
                if (this._valueFont == null)
                {
                    this._valueFont = new GridFontInfo() { FontFamily = new FontFamily("Segoe UI"), FontSize = 12d, FontStretch = FontStretches.Normal, FontStyle = FontStyles.Normal, FontWeight = FontWeights.Normal, TextDecorations = null, Orientation = System.Windows.Controls.Orientation.Horizontal };
                }

                return this._valueFont;
            }
        }

        private Brush _hoveringRecordCellBackground;
        /// <summary>
        /// Four stops run top to bottom. Stops at 0.975 and 0.987 sit close together, so the last
        /// color appears only as a thin band at the bottom edge. On a 20-unit row, that band starts
        /// blending at 19.5 and holds flat from 19.74 down.
        /// </summary>
        public Brush HoveringRecordCellBackground
        {
            get
            {
                if (_hoveringRecordCellBackground == null)
                {
                    LinearGradientBrush hoveringRecordCellBackground = new LinearGradientBrush(
                           new GradientStopCollection(new GradientStop[]{new GradientStop(GridUtil.GetXamlConvertedValue<Color>(
                               "#FFF9F9F9"),
                               0.054), new GradientStop(GridUtil.GetXamlConvertedValue<Color>(
                               "#FFC6DDF1"),
                               0.406), new GradientStop(GridUtil.GetXamlConvertedValue<Color>(
                               "#FFD5E5F4"),
                               0.975), new GradientStop(GridUtil.GetXamlConvertedValue<Color>(
                               "#FFF5FDFE"),
                               0.987)}));
                    hoveringRecordCellBackground.StartPoint = new Point(0.5, 0);
                    hoveringRecordCellBackground.EndPoint = new Point(0.5, 1);
                    _hoveringRecordCellBackground = hoveringRecordCellBackground;
                }

                return this._hoveringRecordCellBackground;
            }
        }

        private Brush _highlightBrush;
        /// <summary>
        /// Same four stops and points as HoveringRecordCellBackground, but kept in its own field,
        /// so the two are distinct objects.
        /// </summary>
        public Brush HighlightBrush
        {
            get
            {
                if (_highlightBrush == null)
                {
                    LinearGradientBrush highlightBrush = new LinearGradientBrush(
                            new GradientStopCollection(new GradientStop[]{new GradientStop(GridUtil.GetXamlConvertedValue<Color>(
                                "#FFF9F9F9"),
                                0.054), new GradientStop(GridUtil.GetXamlConvertedValue<Color>(
                                "#FFC6DDF1"),
                                0.406), new GradientStop(GridUtil.GetXamlConvertedValue<Color>(
                                "#FFD5E5F4"),
                                0.975), new GradientStop(GridUtil.GetXamlConvertedValue<Color>(
                                "#FFF5FDFE"),
                                0.987)}));
                    highlightBrush.StartPoint = new Point(0.5, 0);
                    highlightBrush.EndPoint = new Point(0.5, 1);
                    _highlightBrush = highlightBrush;
                }

                return this._highlightBrush;
            }
        }

        private Brush _highlightSelectionBackground;
        /// <summary>
        /// Three stops run top to bottom. The middle stop at 0.598 sits below center, so the upper
        /// blend (0.058 to 0.598) is longer than the lower one (0.598 to 0.984).
        /// </summary>
        public Brush HighlightSelectionBackground
        {
            get
            {
                if (_highlightSelectionBackground == null)
                {
                    LinearGradientBrush highlightSelectionBackground = new LinearGradientBrush(
                          new GradientStopCollection(new GradientStop[]{new GradientStop(GridUtil.GetXamlConvertedValue<Color>(
                              "#FFC8DBEF"), 0.058
                              ), new GradientStop(GridUtil.GetXamlConvertedValue<Color>(
                              "#FFB3CBE5"),
                              0.598), new GradientStop(GridUtil.GetXamlConvertedValue<Color>(
                              "#FFCFE2F2"),
                              0.984)}));
                    highlightSelectionBackground.StartPoint = new Point(0.5, 0);
                    highlightSelectionBackground.EndPoint = new Point(0.5, 1);
                    _highlightSelectionBackground = highlightSelectionBackground;
                }

                return this._highlightSelectionBackground;
            }
        }

        private Brush _highlightSelectionForeground;
        /// <summary>
        /// Converted straight from the string by GridUtil rather than wrapped in new
        /// SolidColorBrush. It uses the same string as ValueForegroundBrush but is cached
        /// separately.
        /// </summary>
        public Brush HighlightSelectionForeground
        {
            get
            {
                if (_highlightSelectionForeground == null)
                {
                    _highlightSelectionForeground = GridUtil.GetXamlConvertedValue<Brush>(
                                                           "#FF6C6D6F");
                }

                return this._highlightSelectionForeground;
            }
        }

        private Brush _groupAreaBackgroundBrush;
        /// <summary>
        /// Converted once on first read and reused afterwards.
        /// </summary>
        public Brush GroupAreaBackgroundBrush
        {
            get
            {
                if (_groupAreaBackgroundBrush == null)
                {
                    _groupAreaBackgroundBrush = GridUtil.GetXamlConvertedValue<Brush>(
                                                           "#FFCFDDEE");
                }

                return this._groupAreaBackgroundBrush;
            }
        }


        private Brush _groupAreaForegroundBrush;
        public Brush GroupAreaForegroundBrush
        {
            get
            {
                if (_groupAreaForegroundBrush == null)
                {
                    _groupAreaForegroundBrush = GridUtil.GetXamlConvertedValue<Brush>(
                                                           "#FF1E395B");
                }

                return this._groupAreaForegroundBrush;
            }
        }

        /// <summary>
        /// Builds a new object on every read; GroupHeaderFont forwards here, so group headers
        /// receive an equal but separate font description each time.
        /// </summary>
        public GridFontInfo HeaderFont
        {
            get
            {
                return new GridFontInfo()
                {
                    FontFamily = new FontFamily("Segoe UI Semibold"),
                    FontSize = 12d,
                    FontStretch = FontStretches.Normal,
                    FontStyle = FontStyles.Normal,
                    TextDecorations = null,
                    Orientation = System.Windows.Controls.Orientation.Horizontal
                };
            }
        }

        private CellBordersInfo _valueCellBorders;
        /// <summary>
        /// Like HeaderCellBorders but with 0.2-unit pens; NestedHeaderCellBorder returns this same
        /// cached instance.
        /// </summary>
        public CellBordersInfo ValueCellBorders
        {
            get
            {
                if (_valueCellBorders == null)
                {
                    _valueCellBorders = new CellBordersInfo() {
                        Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF849DBD")), 0.2d),
                        Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF849DBD")), 0.2d),
                        Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF849DBD")), 0.2d),
                        Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF849DBD")), 0.2d)

                    };
                }

                return this._valueCellBorders;
            }
        }

        private Brush _valueForegroundBrush;
        public Brush ValueForegroundBrush
        {
            get
            {
                if (_valueForegroundBrush == null)
                {
                    _valueForegroundBrush = GridUtil.GetXamlConvertedValue<Brush>(
                                                            "#FF6C6D6F");
                }

                return this._valueForegroundBrush;
            }
        }

        /// <summary>
        /// Because this forwards to HeaderFont, every read also allocates a new GridFontInfo.
        /// </summary>
        public GridFontInfo GroupHeaderFont
        {
            get
            {
                return HeaderFont;
            }
        }

        private CellBordersInfo _groupCellBorders;
        /// <summary>
        /// Same color and 0.25 thickness as HeaderCellBorders, but cached separately, so group
        /// borders and header borders never share pen objects.
        /// </summary>
        public CellBordersInfo GroupCellBorders
        {
            get
            {
                if (_groupCellBorders == null)
                {
                    _groupCellBorders = new CellBordersInfo()
                    {
                        Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF849DBD")), 0.25d),
                        Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF849DBD")), 0.25d),
                        Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF849DBD")), 0.25d),
                        Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF849DBD")), 0.25d)

                    };
                }

                return this._groupCellBorders;
            }
        }

        /// <summary>
        /// The Thickness arguments are left, top, right, bottom, giving 1, 1, 2, 2: right and
        /// bottom are twice left and top. How they are applied depends on the CellMarginsInfo
        /// constructor.
        /// </summary>
        public CellMarginsInfo GroupCellBorderMargins
        {
            get
            {
                return new CellMarginsInfo(new Thickness(1d, 1d, 2d, 2d));
            }
        }

        /// <summary>
        /// Brushes.White is a shared frozen instance, so callers cannot modify it.
        /// </summary>
        public Brush ValueBackgroundBrush
        {
            get
            {
                return Brushes.White;
            }
        }

        /// <summary>
        /// Fresh on each read, with only Left and Right set to 4; ValueTextMargins instead sets
        /// only Left and is cached.
        /// </summary>
        public CellMarginsInfo HeaderTextMargins
        {
            get
            {
                return new CellMarginsInfo() { Left = 4, Right = 4 };
            }
        }

        private CellMarginsInfo _valueTextMargins;
        public CellMarginsInfo ValueTextMargins
        {
            get
            {
                if (_valueTextMargins == null)
                {
                    _valueTextMargins = new CellMarginsInfo() { Left = 4 };
                }

                return _valueTextMargins;
            }
        }

        /// <summary>
        /// The summary caption and summary row use different color strings; both brushes are cached
        /// after first read.
        /// </summary>
        private Brush _summaryCaptionBackground;
        public Brush SummaryCaptionBackground
        {
            get
            {
                if (_summaryCaptionBackground == null)
                {
                    _summaryCaptionBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>(
                                                                "#FFCCDBEC"));
                }

                return this._summaryCaptionBackground;
            }
        }

        private Brush _summaryRowBackground;
        public Brush SummaryRowBackground
        {
            get
            {
                if (_summaryRowBackground == null)
                {
                    _summaryRowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>(
                                                                "#FFA9C1DE"));
                }

                return this._summaryRowBackground;
            }
        }

        /// <summary>
        /// Converted straight to a Brush and cached.
        /// </summary>
        private Brush _summaryCaptionForeground;
        public Brush SummaryCaptionForeground
        {
            get
            {
                if (_summaryCaptionForeground == null)
                {
                    _summaryCaptionForeground = GridUtil.GetXamlConvertedValue<Brush>(
                                                      "#FF1E395B");
                }

                return this._summaryCaptionForeground;
            }
        }

        private GridFontInfo _summaryCaptionFont;
        /// <summary>
        /// One unit larger than the 12-unit value and header fonts; built once and cached.
        /// </summary>
        public GridFontInfo SummaryCaptionFont
        {
            get
            {
                if (_summaryCaptionFont == null)
                {
                    _summaryCaptionFont = new GridFontInfo()
                    {
                        FontFamily = new FontFamily("Segoe UI"),
                        FontSize = 13d,
                        FontStretch = FontStretches.Normal,
                        FontStyle = FontStyles.Normal,
                        TextDecorations = null,
                        Orientation = System.Windows.Controls.Orientation.Horizontal
                    };
                }

                return _summaryCaptionFont;
            }
        }

        private Brush _summaryRowForeground;
        /// <summary>
        /// Same color string as SummaryCaptionForeground, but built as a SolidColorBrush around a
        /// converted Color rather than converted straight to a Brush.
        /// </summary>
        public Brush SummaryRowForeground
        {
            get
            {
                if (_summaryRowForeground == null)
                {
                    _summaryRowForeground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>(
                                                                "#FF1E395B"));
                }

                return this._summaryRowForeground;
            }
        }

        /// <summary>
        /// Returns the cached ValueFont instance, so summary rows and value cells share one font
        /// object.
        /// </summary>
        public GridFontInfo SummaryRowFont
        {
            get
            {
                return ValueFont;
            }
        }

        /// <summary>
        /// Selection leaves the row header unchanged: this returns the same cached header gradient
        /// as RowHeaderBackground.
        /// </summary>
        public Brush RowHeaderSelectionBackground
        {
            get
            {
                return HeaderBackgroundBrush;
            }
        }

        /// <summary>
        /// Uses the common border color string; a new brush is built on each read.
        /// </summary>
        public Brush RowHeaderForeground
        {
            get
            {
                return new SolidColorBrush(
                    GridUtil.GetXamlConvertedValue<Color>(
                                                   "#FF849DBD"));
            }
        }

        /// <summary>
        /// Caches whatever HeaderBackgroundBrush returns. Since that getter also caches, this field
        /// ends up holding the same object as _headerBackgroundBrush.
        /// </summary>
        private Brush _plusMinusButtonBackground;
        public Brush PlusMinusButtonBackground
        {
            get
            {
                if (_plusMinusButtonBackground == null)
                {
                    _plusMinusButtonBackground = HeaderBackgroundBrush;
                }

                return this._plusMinusButtonBackground;
            }
        }

        private Brush _plusMinusButtonForeground;
        /// <summary>
        /// Built once on first read and reused afterwards.
        /// </summary>
        public Brush PlusMinusButtonForeground
        {
            get
            {
                if (_plusMinusButtonForeground == null)
                {
                    _plusMinusButtonForeground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>(
                                                                  "#FFFFFFFF"));
                }

                return this._plusMinusButtonForeground;
            }
        }

        private Brush _plusMinusButtonBorderBrush;
        /// <summary>
        /// HeaderInnerBorder makes a new brush on every read, so this field pins the first one;
        /// later HeaderInnerBorder reads return different objects from this.
        /// </summary>
        public Brush PlusMinusButtonBorderBrush
        {
            get
            {
                if (_plusMinusButtonBorderBrush == null)
                {
                    _plusMinusButtonBorderBrush = HeaderInnerBorder;
                }

                return this._plusMinusButtonBorderBrush;
            }
        }

        /// <summary>
        /// Starts with the header gradient's end color string and ends with its start color,
        /// running from y 0.016 to 0.999; a new brush is built on each read.
        /// </summary>
        public Brush ColumnOptionsPopupBackground
        {
            get
            {
                LinearGradientBrush columnOptionsPopupBackground = new LinearGradientBrush(
                          new GradientStopCollection(new GradientStop[]{new GradientStop(GridUtil.GetXamlConvertedValue<Color>(
                              "#FFE1ECFA"), 0d), new GradientStop(GridUtil.GetXamlConvertedValue<Color>(
                              "#FFEFF5FB"),
                              1d)}));
                columnOptionsPopupBackground.StartPoint = new Point(0.5, 0.016);
                columnOptionsPopupBackground.EndPoint = new Point(0.5, 0.999);
                return columnOptionsPopupBackground;
            }
        }


        public Brush ColumnOptionsPopupForeground
        {
            get
            {
                return InBuiltBlackBrush;
            }
        }

        /// <summary>
        /// Diagonal gradient from (0.168, 0.081) toward (0.603, 0.712), running from near the top
        /// left toward the lower middle. FilterButtonInnerBrush and FilterButtonHoverInnerBrush
        /// build the same gradient.
        /// </summary>
        public Brush ColumnOptionsButtonBackground
        {
            get
            {
                LinearGradientBrush columnOptionsButtonBackground = new LinearGradientBrush(
                          new GradientStopCollection(new GradientStop[]{new GradientStop(GridUtil.GetXamlConvertedValue<Color>(
                              "#FFFFFFFF"), 0d), new GradientStop(GridUtil.GetXamlConvertedValue<Color>(
                              "#FFC4C7CF"),
                              1d)}));
                columnOptionsButtonBackground.StartPoint = new Point(0.168, 0.081);
                columnOptionsButtonBackground.EndPoint = new Point(0.603, 0.712);
                return columnOptionsButtonBackground;
            }
        }

        /// <summary>
        /// Nearly vertical, from y 0.196 to 0.762, with the same stops and points as
        /// FilterButtonOuterBrush; each read returns a new brush.
        /// </summary>
        public Brush ColumnOptionsButtonBorderBrush
        {
            get
            {
                LinearGradientBrush columnOptionsButtonBorderBrush = new LinearGradientBrush(
                          new GradientStopCollection(new GradientStop[]{new GradientStop(GridUtil.GetXamlConvertedValue<Color>(
                              "#FF8F93AC"), 0d), new GradientStop(GridUtil.GetXamlConvertedValue<Color>(
                              "#FF464B5C"),
                              1d)}));
                columnOptionsButtonBorderBrush.StartPoint = new Point(0.388, 0.196);
                columnOptionsButtonBorderBrush.EndPoint = new Point(0.394, 0.762);
                return columnOptionsButtonBorderBrush;
            }
        }

        public Brush ColumnOptionsCloseButtonBrush
        {
            get
            {
                return InBuiltBlackBrush;
            }
        }

        /// <summary>
        /// Same stops and points as ColumnOptionsButtonBackground. DragDropIndicatorBrush forwards
        /// here, so the drop indicator also gets a new copy on each read.
        /// </summary>
        public Brush FilterButtonInnerBrush
        {
            get
            {
                LinearGradientBrush filterButtonInnerBrush = new LinearGradientBrush(
                           new GradientStopCollection(new GradientStop[]{new GradientStop(GridUtil.GetXamlConvertedValue<Color>(
                               "#FFFFFFFF"), 0d), new GradientStop(GridUtil.GetXamlConvertedValue<Color>(
                               "#FFC4C7CF"),
                               1d)}));
                filterButtonInnerBrush.StartPoint = new Point(0.168, 0.081);
                filterButtonInnerBrush.EndPoint = new Point(0.603, 0.712);
                return filterButtonInnerBrush;
            }
        }

        /// <summary>
        /// The stop offsets 0 and 1 are int literals that convert implicitly to double, giving the
        /// same values as the 0d and 1d used elsewhere.
        /// </summary>
        public Brush FilterButtonOuterBrush
        {
            get
            {
                LinearGradientBrush filterButtonOuterBrush = new LinearGradientBrush(
                          new GradientStopCollection(new GradientStop[]{new GradientStop(GridUtil.GetXamlConvertedValue<Color>(
                              "#FF8F93AC"), 0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>(
                              "#FF464B5C"), 1)}));
                filterButtonOuterBrush.StartPoint = new Point(0.388, 0.196);
                filterButtonOuterBrush.EndPoint = new Point(0.394, 0.762);
                return filterButtonOuterBrush;
            }
        }

        /// <summary>
        /// Same gradient as the idle inner brush, so the inner part looks the same on hover; only
        /// the outer brush differs.
        /// </summary>
        public Brush FilterButtonHoverInnerBrush
        {
            get
            {
                LinearGradientBrush filterButtonHoverInnerBrush = new LinearGradientBrush(
                          new GradientStopCollection(new GradientStop[]{new GradientStop(GridUtil.GetXamlConvertedValue<Color>(
                              "#FFFFFFFF"), 0d), new GradientStop(GridUtil.GetXamlConvertedValue<Color>(
                              "#FFC4C7CF"),
                              1d)}));
                filterButtonHoverInnerBrush.StartPoint = new Point(0.168, 0.081);
                filterButtonHoverInnerBrush.EndPoint = new Point(0.603, 0.712);
                return filterButtonHoverInnerBrush;
            }
        }

        /// <summary>
        /// Six-digit form with no alpha pair; the XAML color syntax treats such a color as fully
        /// opaque.
        /// </summary>
        public Brush FilterButtonHoverOuterBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#000000");
            }
        }

        /// <summary>
        /// Brushes.WhiteSmoke is a shared frozen instance.
        /// </summary>
        public Brush FilterButtonAppliedBrush
        {
            get
            {
                return Brushes.WhiteSmoke;
            }
        }

        /// <summary>
        /// Only Left is assigned, with a 1-unit pen, four times the 0.25 of ordinary header
        /// borders; the other sides keep whatever CellBordersInfo gives them by default.
        /// </summary>
        public CellBordersInfo TopLeftCellHeaderCellBorder
        {
            get
            {
                return new CellBordersInfo()
                {
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF849DBD")), 1d)

                };
            }
        }

        /// <summary>
        /// Returns the cached ValueCellBorders object, so nested headers and value cells share the
        /// same pens.
        /// </summary>
        public CellBordersInfo NestedHeaderCellBorder
        {
            get
            {
                return ValueCellBorders;
            }
        }

        /// <summary>
        /// Left side only, 1 unit thick, with a color string that no other border uses; a new
        /// object is built on each read.
        /// </summary>
        public CellBordersInfo FirstHeaderColumnBorder
        {
            get
            {
                return new CellBordersInfo()
                {

                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE6EBF1")), 1d)

                };
            }
        }


        /// <summary>
        /// Mirrors FirstHeaderColumnBorder on the right side, but uses the common border color
        /// string.
        /// </summary>
        public CellBordersInfo LastHeaderColumnBorder
        {
            get
            {
                return new CellBordersInfo()
                {

                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF849DBD")), 1d)

                };
            }
        }





        /// <summary>
        /// Forwards to FilterButtonInnerBrush, which builds a new gradient on every read.
        /// </summary>
        public Brush DragDropIndicatorBrush
        {
            get
            {
                return FilterButtonInnerBrush;
            }

        }

        /// <summary>
        /// Brushes.Gray is a shared frozen instance.
        /// </summary>
        public Brush DragDropIndicatorOuterBrush
        {
            get
            {
                return Brushes.Gray;
            }
        }

        /// <summary>
        /// Both caption selection brushes are rebuilt per read; the foreground uses the same color
        /// string as the header text.
        /// </summary>
        public Brush GroupCaptionSelectionBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA7CDF0"));
            }
        }

        public Brush GroupCaptionSelectionForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF1E395B")
                    );
            }
        }

        /// <summary>
        /// Cache for the current cell selection gradient.
        /// </summary>
        private Brush _currentCellSelectionBackground;
        /// <summary>
        /// Seven stops run top to bottom. The first four (0.014 to 0.047) and last three (0.948 to
        /// 0.981) are packed near the edges, leaving one long blend across the middle. On a 20-unit
        /// cell the top bands span about 0.28 to 0.94 and the bottom ones about 18.96 to 19.62. Two
        /// adjacent stops share one color, giving a short flat strip.
        /// </summary>
        public Brush CurrentCellSelectionBackground
        {
            get
            {
                if (this._currentCellSelectionBackground == null)
                {
                    LinearGradientBrush currentCellSelectionBackground = new LinearGradientBrush(new GradientStopCollection(new GradientStop[]{new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF758EAB"),
                        0.014),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF8AA3C2"),
                        0.019),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF8AA3C2"),
                        0.042),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF95AECD"),
                        0.047),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF9FB7D6"),
                        0.948),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF96AECD"),
                        0.977),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF87A0BC"),
                        0.981)
                    }));
                    currentCellSelectionBackground.StartPoint = new Point(0.5, 0);
                    currentCellSelectionBackground.EndPoint = new Point(0.5, 1);
                    this._currentCellSelectionBackground = currentCellSelectionBackground;
                }

                return this._currentCellSelectionBackground;
            }
        }


        /// <summary>
        /// Brushes.White is shared and frozen; here it serves as text on the darker selection
        /// gradient.
        /// </summary>
        public Brush CurrentCellSelectionForeground
        {
            get
            {
                return Brushes.White;
            }
        }

        private Brush _gridBorderBrush;
        /// <summary>
        /// Converted once on first read and reused afterwards.
        /// </summary>
        public Brush GridBorderBrush
        {
            get
            {
                if (this._gridBorderBrush == null)
                {
                    this._gridBorderBrush = GridUtil.GetXamlConvertedValue<Brush>("#FF849DBD");
                }

                return this._gridBorderBrush;
            }
        }

        /// <summary>
        /// A uniform 1 on all four sides; Thickness is a struct, so every read returns its own
        /// value.
        /// </summary>
        public Thickness GridBorderThickness
        {
            get
            {
                return new Thickness(1);
            }
        }
    }
}
