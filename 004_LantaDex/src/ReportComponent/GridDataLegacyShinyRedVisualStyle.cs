/*
 * Supplies every visual setting a grid control reads through the two style interfaces: brushes for
 * headers, rows, buttons, popups, selection and hover states, plus fonts, cell border pens, text
 * margins and border thicknesses. Almost every getter builds a fresh brush, pen set or font object
 * on each read from fixed color strings passed through GridUtil.GetXamlConvertedValue, so callers
 * rarely share instances and editing one returned object changes nothing else. Many properties
 * forward to another property, so changing a base getter such as HeaderBackgroundBrush, ValueFont,
 * SortWidgetBrush or InBuiltBlackBrush also changes every property chained to it. The row
 * background is the only cached value, held in a field and shared with the alternate row
 * background. No call order is needed; any property may be read at any time.
 */
using System.Windows;
using System.Windows.Media;
using LantaDex.ReportComponent.GridControl;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// The only state is the two lazily filled row-background fields; everything else is recomputed
    /// per read. Properties in the first region sit outside the interface region and mostly forward
    /// to interface members.
    /// </summary>
    public class GridDataLegacyShinyRedVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
    {
        #region additional properties

        /// <summary>
        /// Returns whatever HeaderBackgroundBrush builds, so row headers get a new copy of the
        /// header gradient on each read.
        /// </summary>
        public Brush RowHeaderBackground
        {
            get { return this.HeaderBackgroundBrush; }
        }

        /// <summary>
        /// Forwards to ValueForegroundBrush, which builds a new brush via InBuiltBlackBrush, so
        /// hovered record text uses the same brush source as ordinary value text.
        /// </summary>
        public Brush HoveringRecordCellForeground
        {
            get { return this.ValueForegroundBrush; }
        }
        /// <summary>
        /// Creates a new SolidColorBrush on every read instead of returning the shared
        /// Brushes.Black, so each caller gets its own unfrozen instance; ValueForegroundBrush,
        /// GroupAreaForegroundBrush and, through them, the hover and summary row foregrounds all
        /// come from here.
        /// </summary>
        public Brush InBuiltBlackBrush
        {
            get { return new SolidColorBrush(Colors.Black); }
        }


        #endregion

        #region IGridDataVisualStyle Members

        /// <summary>
        /// The expanded, caption-selected and hover-foreground plus/minus brushes all convert the
        /// same color string, but each read yields a separate SolidColorBrush, so each can be
        /// edited independently.
        /// </summary>
        public Brush PlusMinusExpandedButtonBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }
        public Brush PlusMinusExpandedButtonBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }
        public Brush PlusMinusExpandedButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }
        public Brush PlusMinusHoverButtonBackground
        {
            get
            {
                // Five stops; the two middle ones sit only 0.044 apart (0.469 and 0.513), which
                // gives a sharp change across the middle of the button instead of a smooth blend.
                var returnBrush = new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFDD9493"), 0.018),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFB83C36"), 0.469),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA2241E"), 0.513),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBC5B53"), 0.783),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF4D4C7"), 1.0),

                });
                // Points are relative to the element's bounding box under the default relative
                // mapping, so (0.5, 0) to (0.5, 1) runs the gradient straight down from top edge
                // to bottom edge.
                returnBrush.StartPoint = new Point(0.5, 0.0);
                returnBrush.EndPoint = new Point(0.5, 1);
                return returnBrush;
            }
        }
        /// <summary>
        /// Uses the same color string as the last stop of the hover background gradient, so the
        /// border matches the bottom edge of the button.
        /// </summary>
        public Brush PlusMinusHoverButtonBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFF4D4C7")); }
        }
        public Brush PlusMinusHoverButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }
        public Brush PlusMinusCaptionSelectedButtonBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }
        public Brush PlusMinusCaptionSelectedButtonBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }
        public Brush PlusMinusCaptionSelectedButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }

        /// <summary>
        /// The 1.0 stop is listed before the 0.769 stop; WPF places stops by their Offset, not by
        /// list order, so the bands read 0.03, 0.496, 0.501, 0.769, 1.0 from top to bottom. The
        /// stops at 0.496 and 0.501 are 0.005 apart, making a near-hard split at mid height.
        /// </summary>
        public Brush HeaderOptionsHoverBackground
        {
            get
            {
                var returnBrush = new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE3A0A0"), 0.03),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFB73832"), 0.496),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA2221C"), 0.501),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE9DB"), 1.0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBD5C54"), 0.769),

                });
                returnBrush.StartPoint = new Point(0.5, 0.0);
                returnBrush.EndPoint = new Point(0.5, 1);
                return returnBrush;
            }
        }
        /// <summary>
        /// Shares its first three stop colors with the hover brush at slightly different offsets
        /// (0.498, 0.506) but ends with a single different stop at 0.997, so the checked state
        /// differs from hover mainly in its lower part; the last 0.003 is padded with that final
        /// color.
        /// </summary>
        public Brush HeaderOptionsCheckedBackground
        {
            get
            {
                var returnBrush = new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE3A0A0"), 0.03),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFB73832"), 0.498),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA2221C"), 0.506),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF701A19"), 0.997),
                });
                returnBrush.StartPoint = new Point(0.5, 0.0);
                returnBrush.EndPoint = new Point(0.5, 1);
                return returnBrush;
            }

        }
        public Brush HeaderOptionsBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3A3A3A")); }
        }

        /// <summary>
        /// Backing field for the lazily built row brush; stays null until RowBackground is first
        /// read, then holds that one instance for the life of the style object.
        /// </summary>
        private Brush rowBackground;
        public Brush RowBackground
        {
            get
            {
                // On the first read the brush is created and stored; later reads return the same
                // object, so changing its Color would change every row already using it. Like any
                // unfrozen WPF brush, it belongs to the thread that created it, which is the
                // thread of the first reader.
                if (this.rowBackground == null)
                {
                    this.rowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFBABFC5"));
                }

                return this.rowBackground;
            }
        }

        /// <summary>
        /// Filled from RowBackground rather than from its own color, so alternate rows look
        /// identical to normal rows and no striping appears.
        /// </summary>
        private Brush alternateRowBackground;
        public Brush AlternateRowBackground
        {
            get
            {
                if (this.alternateRowBackground == null)
                {
                    // Stores the very instance cached in rowBackground (reading RowBackground
                    // creates it if needed), so both properties return one shared object; a
                    // different look for alternate rows needs a separate brush here.
                    this.alternateRowBackground = this.RowBackground;
                }

                return this.alternateRowBackground;
            }
        }

        /// <summary>
        /// Also returned by PlusMinusButtonBorderBrush, so changing this color restyles the
        /// plus/minus button border too.
        /// </summary>
        public Brush HeaderInnerBorder
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF681817")); }
        }
        /// <summary>
        /// Uniform 0.5 on all four sides, in device-independent units.
        /// </summary>
        public Thickness HeaderInnerBorderThickness
        {
            get { return new Thickness(0.5); }
        }

        /// <summary>
        /// This gradient is duplicated stop for stop in FilterPopupBackgroundBrush and
        /// PlusMinusButtonBackground, and reached through RowHeaderBackground and
        /// RowHeaderSelectionBackground; the duplicates are separate code, so editing only this
        /// getter leaves the filter popup and plus/minus button unchanged.
        /// </summary>
        public Brush HeaderBackgroundBrush
        {
            get
            {
                // Stops at 0.510964 and 0.511014 are 0.00005 apart, which makes an almost hard
                // edge between an upper and a lower color band.
                LinearGradientBrush gradientBrush = new LinearGradientBrush(new GradientStopCollection()
                {   
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEAB6B8"), 0.0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD98583"), 0.357143),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFAD2728"), 0.510964),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF8E1E1A"), 0.511014),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF7D1B1C"), 0.604396),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF651B1C"), 1.0)
                });
                // The line runs from y = -0.043 to y = 0.929, a span of 0.972, so offset 0.511
                // lands at -0.043 + 0.511 × 0.972 ≈ 0.454 of the height and the top edge shows
                // offset ≈ 0.044; with the default Pad spread the strip below 0.929 is filled with
                // the final stop color.
                gradientBrush.StartPoint = new Point(0.5, -0.0430693);
                gradientBrush.EndPoint = new Point(0.5, 0.928826);
                return gradientBrush;
            }
        }
        /// <summary>
        /// Brushes.White is a frozen, shared predefined brush rather than a new one;
        /// HeaderHoverForegroundBrush and ColumnOptionsPopupForeground forward here.
        /// </summary>
        public Brush HeaderForegroundBrush
        {
            get { return Brushes.White; }
        }

        /// <summary>
        /// Same stops and points as HeaderBackgroundBrush, built separately, so the filter popup
        /// matches the header only while both copies stay in step.
        /// </summary>
        public Brush FilterPopupBackgroundBrush
        {
            get
            {
                LinearGradientBrush gradientBrush = new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEAB6B8"), 0.0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD98583"), 0.357143),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFAD2728"), 0.510964),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF8E1E1A"), 0.511014),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF7D1B1C"), 0.604396),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF651B1C"), 1.0)
                });
                gradientBrush.StartPoint = new Point(0.5, -0.0430693);
                gradientBrush.EndPoint = new Point(0.5, 0.928826);
                return gradientBrush;
            }
        }
        /// <summary>
        /// Predefined black brush, unlike InBuiltBlackBrush, which makes a new black brush per
        /// read.
        /// </summary>
        public Brush FilterPopupForegroundBrush
        {
            get { return Brushes.Black; }
        }

        /// <summary>
        /// Same offsets as the header gradient except the fifth (0.804 against 0.604), with
        /// different colors and a longer span from y = -0.051 to 1.005, so the hard edge at 0.511
        /// lands at -0.051 + 0.511 × 1.056 ≈ 0.489 of the height.
        /// </summary>
        public Brush HeaderHoverBackgroundBrush
        {
            get
            {
                LinearGradientBrush gradientBrush = new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE69EA1"), 0.0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFDE847B"), 0.357143),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC8554E"), 0.510964),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA52023"), 0.511014),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBC6A55"), 0.804396),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF8D2BB"), 1.0)
                });
                gradientBrush.StartPoint = new Point(0.5, -0.0511562);
                gradientBrush.EndPoint = new Point(0.5, 1.00518);
                return gradientBrush;
            }
        }
        /// <summary>
        /// Hovered headers keep the normal header text brush.
        /// </summary>
        public Brush HeaderHoverForegroundBrush
        {
            get { return HeaderForegroundBrush; }
        }
        /// <summary>
        /// Reused by ColumnOptionsButtonBackground, FilterButtonInnerBrush and, through the latter,
        /// DragDropIndicatorBrush, each receiving its own new instance per read.
        /// </summary>
        public Brush SortWidgetBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFAF5F1")); }
        }
        /// <summary>
        /// Builds a new font description per read with every field set explicitly;
        /// SummaryCaptionFont and SummaryRowFont both return this.
        /// </summary>
        public GridFontInfo ValueFont
        {
            get
            {
                GridFontInfo theme = new GridFontInfo();
                theme.FontFamily = new FontFamily("Segoe UI");
                theme.FontSize = 12d;
                theme.FontStretch = FontStretches.Normal;
                theme.FontStyle = FontStyles.Normal;
                theme.FontWeight = FontWeights.Normal;
                theme.TextDecorations = null;
                theme.Orientation = 0;

                return theme;
            }
        }


        /// <summary>
        /// The end point is at y = 0.825, so the bottom 17.5% of the highlighted area is padded
        /// with the last stop color.
        /// </summary>
        public Brush HighlightBrush
        {
            get
            {
                LinearGradientBrush gradientBrush = new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#80EFEFEF"), 0.0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#80FBFBFB"), 0.249451),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#80F5F5F5"), 0.549451),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#80ABABAB"), 1.0)
                });
                gradientBrush.StartPoint = new Point(0.5, -0.00285119);
                gradientBrush.EndPoint = new Point(0.5, 0.825156);

                return gradientBrush;

            }
        }
        /// <summary>
        /// Provides the colors/styles for group area.
        /// </summary>
        public Brush GroupAreaBackgroundBrush
        {
            get
            {
                // Converted straight to a Brush; the same color string is used for the value-cell
                // top and bottom border pens, so the group area and value borders match.
                var background = GridUtil.GetXamlConvertedValue<Brush>("#CBCFD2");
                return background;
            }
        }
        public Brush GroupAreaForegroundBrush
        {
            get
            {
                // Each read yields a new black brush via InBuiltBlackBrush.
                var foreground = this.InBuiltBlackBrush;
                return foreground;

            }
        }

        /// <summary>
        /// Only Top, Bottom and Right pens are assigned; Left keeps the CellBordersInfo default,
        /// and FirstHeaderColumnBorder and TopLeftCellHeaderCellBorder are where a left header pen
        /// is set. Pen width 0.3 is in device-independent units.
        /// </summary>
        public CellBordersInfo HeaderCellBorders
        {
            get
            {
                CellBordersInfo borders = new CellBordersInfo();
                borders.Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFBECACA")), 0.3);
                borders.Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF5D5A51")), 0.3);
                borders.Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFB6ABA9")), 0.3);

                return borders;
            }
        }
        /// <summary>
        /// Only family, size and weight are set; stretch, style, decorations and orientation keep
        /// GridFontInfo's defaults, unlike ValueFont. Size 14 against 12 for values;
        /// GroupHeaderFont forwards here.
        /// </summary>
        public GridFontInfo HeaderFont
        {
            get
            {
                GridFontInfo theme = new GridFontInfo();
                theme.FontFamily = new FontFamily("Segoe UI");
                theme.FontSize = 14;
                theme.FontWeight = FontWeights.Normal;
                return theme;
            }
        }
        /// <summary>
        /// Only Top and Bottom pens are assigned, at 0.15, half the header pen width; no Left or
        /// Right pen is set for value cells.
        /// </summary>
        public CellBordersInfo ValueCellBorders
        {
            get
            {
                CellBordersInfo borders = new CellBordersInfo();
                borders.Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#CBCFD2")), 0.15);
                borders.Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#CBCFD2")), 0.15);
                return borders;
            }
        }
        /// <summary>
        /// Forwarded to by HoveringRecordCellForeground and SummaryRowForeground, so all three
        /// change together.
        /// </summary>
        public Brush ValueForegroundBrush
        {
            get
            {
                return this.InBuiltBlackBrush;

            }
        }

        public GridFontInfo GroupHeaderFont
        {
            get { return this.HeaderFont; }
        }
        public CellBordersInfo GroupCellBorders
        {
            get
            {
                // Same Top, Bottom and Right pens as HeaderCellBorders plus a Left pen with the
                // Right color, so group cells get pens on all four sides.
                CellBordersInfo borders = new CellBordersInfo();
                borders.Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFBECACA")), 0.3);
                borders.Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF5D5A51")), 0.3);
                borders.Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFB6ABA9")), 0.3);
                borders.Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFB6ABA9")), 0.3);

                return borders;
            }
        }
        public CellMarginsInfo GroupCellBorderMargins
        {
            get
            {
                // Thickness order is left, top, right, bottom, giving 1 on the left and top and 2
                // on the right and bottom.
                return new CellMarginsInfo(new Thickness(1, 1, 2, 2));
            }
        }
        /// <summary>
        /// Same color string as RowBackground but a new, uncached brush on every read, so it is
        /// never the same object as the cached row brush; HighlightSelectionBackground forwards
        /// here.
        /// </summary>
        public Brush ValueBackgroundBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFBABFC5")); }
        }

        /// <summary>
        /// Left and Right are set to 4; Top and Bottom keep the CellMarginsInfo defaults.
        /// </summary>
        public CellMarginsInfo HeaderTextMargins
        {
            get
            {
                return new CellMarginsInfo()
                {
                    Left = 4,
                    Right = 4
                };
            }
        }
        /// <summary>
        /// Only Left is set, so value text is inset on the left side alone.
        /// </summary>
        public CellMarginsInfo ValueTextMargins
        {
            get
            {
                return new CellMarginsInfo()
                {
                    Left = 4
                };
            }
        }

        public Brush SummaryCaptionBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#6A6A6A")); }

        }
        public Brush SummaryRowBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#D98F72")); }
        }
        public Brush SummaryCaptionForeground
        {
            get { return Brushes.White; }
        }
        /// <summary>
        /// Both summary fonts are fresh ValueFont objects, so summary text matches value text.
        /// </summary>
        public GridFontInfo SummaryCaptionFont
        {
            get { return this.ValueFont; }
        }
        public Brush SummaryRowForeground
        {
            get { return this.ValueForegroundBrush; }
        }
        public GridFontInfo SummaryRowFont
        {
            get { return this.ValueFont; }
        }
        /// <summary>
        /// Selected row headers reuse the normal header gradient, so selection does not change the
        /// row header background in this style.
        /// </summary>
        public Brush RowHeaderSelectionBackground
        {
            get { return this.HeaderBackgroundBrush; }
        }
        public Brush RowHeaderForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFDFA")); }
        }
        /// <summary>
        /// Paired with CurrentCellBorderWidth of 0.2, thinner than the 0.3 header pens.
        /// </summary>
        public Brush CurrentCellBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }
        public double CurrentCellBorderWidth
        {
            get { return 0.2d; }
        }

        public Brush HighlightSelectionBackground
        {
            // Selected highlighted cells keep the value background and change only the text brush.
            get { return this.ValueBackgroundBrush; }
        }
        public Brush HighlightSelectionForeground
        {
            get { return System.Windows.Media.Brushes.Maroon; }
        }

        /// <summary>
        /// Two stops only, and the points run upward: start at y = 0.984 near the bottom, end at y
        /// = 0.001 near the top, so offset 0 sits at the bottom and offset 1 at the top, the
        /// reverse of the header gradients.
        /// </summary>
        public System.Windows.Media.Brush ColumnOptionsPopupBackground
        {
            get
            {
                LinearGradientBrush gradientBrush = new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEAB6B8"), 0.0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF651B1C"), 1.0)
                });
                gradientBrush.StartPoint = new Point(0.5, 0.984);
                gradientBrush.EndPoint = new Point(0.5, 0.001);

                return gradientBrush;
            }
        }

        public System.Windows.Media.Brush ColumnOptionsPopupForeground
        {
            get { return this.HeaderForegroundBrush; }
        }

        public System.Windows.Media.Brush ColumnOptionsButtonBackground
        {
            get
            {
                return this.SortWidgetBrush;
            }
        }
        public System.Windows.Media.Brush ColumnOptionsCloseButtonBrush
        {
            get
            {
                // Converted directly to a Brush from a six-digit string; under XAML color syntax a
                // six-digit value is fully opaque.
                return GridUtil.GetXamlConvertedValue<Brush>("#FFFFFF");
            }
        }
        public System.Windows.Media.Brush FilterButtonInnerBrush
        {
            get
            {
                return this.SortWidgetBrush;
            }
        }
        public System.Windows.Media.Brush FilterButtonOuterBrush
        {
            get
            {
                // FilterButtonOuterBrush and ColumnOptionsButtonBorderBrush use the same color
                // string but are converted separately.
                return GridUtil.GetXamlConvertedValue<Brush>("#D99466");
            }
        }
        public System.Windows.Media.Brush ColumnOptionsButtonBorderBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#D99466");
            }
        }

        public System.Windows.Media.Brush FilterButtonHoverInnerBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FFFFFF");
            }
        }

        public System.Windows.Media.Brush FilterButtonHoverOuterBrush
        {
            get
            {
                // On hover both filter-button brushes change: the inner takes
                // FilterButtonHoverInnerBrush and the outer takes this one.
                return GridUtil.GetXamlConvertedValue<Brush>("#6A0100");
            }
        }

        public System.Windows.Media.Brush FilterButtonAppliedBrush
        {
            // Predefined gray brush; DragDropIndicatorOuterBrush also uses Brushes.Gray.
            get { return System.Windows.Media.Brushes.Gray; }
        }

        /// <summary>
        /// Third copy of the HeaderBackgroundBrush gradient, so the plus/minus button matches the
        /// header bar.
        /// </summary>
        public System.Windows.Media.Brush PlusMinusButtonBackground
        {
            get
            {
                LinearGradientBrush gradientBrush = new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEAB6B8"), 0.0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD98583"), 0.357143),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFAD2728"), 0.510964),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF8E1E1A"), 0.511014),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF7D1B1C"), 0.604396),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF651B1C"), 1.0)
                });
                gradientBrush.StartPoint = new Point(0.5, -0.0430693);
                gradientBrush.EndPoint = new Point(0.5, 0.928826);
                return gradientBrush;

            }
        }
        public System.Windows.Media.Brush PlusMinusButtonForeground
        {
            // Chains to RowHeaderForeground, a new brush per read.
            get { return this.RowHeaderForeground; }
        }

        public System.Windows.Media.Brush PlusMinusButtonBorderBrush
        {
            get { return this.HeaderInnerBorder; }
        }
        public CellBordersInfo TopLeftCellHeaderCellBorder
        {
            get
            {
                // Top and Left pens only, reusing the header top color and the header right color.
                CellBordersInfo borders = new CellBordersInfo();
                borders.Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFBECACA")), 0.3);
                borders.Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFB6ABA9")), 0.3);
                return borders;
            }
        }
        public CellBordersInfo NestedHeaderCellBorder
        {
            get
            {
                // Top pen only, with the header top color.
                CellBordersInfo borders = new CellBordersInfo();
                borders.Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFBECACA")), 0.3);
                return borders;
            }
        }

        public CellBordersInfo FirstHeaderColumnBorder
        {
            get
            {
                // Left pen only, with the header right-border color; LastHeaderColumnBorder below
                // is its mirror with a Right pen.
                CellBordersInfo borders = new CellBordersInfo();
                borders.Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFB6ABA9")), 0.3);
                return borders;
            }
        }
        public CellBordersInfo LastHeaderColumnBorder
        {
            get
            {
                CellBordersInfo borders = new CellBordersInfo();
                borders.Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFB6ABA9")), 0.3);
                return borders;
            }
        }
        public Brush DragDropIndicatorBrush
        {
            // Resolves through FilterButtonInnerBrush to SortWidgetBrush, so the drag indicator
            // shares the sort widget color.
            get { return this.FilterButtonInnerBrush; }
        }
        public Brush DragDropIndicatorOuterBrush
        {
            get { return Brushes.Gray; }
        }

        public Brush HoveringRecordCellBackground
        {
            // Named Colors values wrapped in new SolidColorBrush instances on each read.
            get { return new SolidColorBrush(Colors.Chocolate); }
        }
        public Brush HoveringGroupCaptionCellBackground
        {
            get { return new SolidColorBrush(Colors.Yellow); }
        }

        public System.Windows.Media.Brush GroupCaptionSelectionBackground
        {
            get
            {
                // The last stop is at 0.5, so with the default Pad spread the whole lower half of
                // the caption is filled with that stop's color.
                LinearGradientBrush gradientBrush = new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEDB7B7"), 0.0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFCF6967"), 0.4),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFB83B37"), 0.45),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFAE231E"), 0.5)
                });
                gradientBrush.StartPoint = new Point(0.5, 0.0);
                gradientBrush.EndPoint = new Point(0.5, 1);
                return gradientBrush;
            }
        }
        public System.Windows.Media.Brush GroupCaptionSelectionForeground
        {
            get { return System.Windows.Media.Brushes.White; }
        }

        public System.Windows.Media.Brush CurrentCellSelectionBackground
        {
            get
            {
                // Stops at 0.41 and 0.448 share one color, giving a flat band between them; from
                // the top down to 0.023 the first color fills, and from 0.938 to the bottom the
                // last color fills.
                LinearGradientBrush gradientBrush = new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEAECEB"), .023),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBCBDBF"), 0.402),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA3A7AA"), 0.41),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA3A7AA"), 0.448),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF979CA0"), 0.456),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF74787B"), 0.938)
                });
                gradientBrush.StartPoint = new Point(0.5, 0.0);
                gradientBrush.EndPoint = new Point(0.5, 1);
                return gradientBrush;

            }
        }
        public System.Windows.Media.Brush CurrentCellSelectionForeground
        {
            get { return System.Windows.Media.Brushes.White; }
        }

        public Brush GridBorderBrush
        {
            // Converted directly to a Brush; HeaderOptionsBorderBrush uses the same color string
            // through a new SolidColorBrush.
            get { return GridUtil.GetXamlConvertedValue<Brush>("#FF3A3A3A"); }
        }

        public Thickness GridBorderThickness
        {
            // Uniform 1 unit on all four sides.
            get { return new Thickness(1); }
        }
        #endregion

    }
}
