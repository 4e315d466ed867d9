/*
 * Supplies the grid's dark SunBlack look by answering the style members of IGridDataVisualStyle
 * and IGridDataNestedVisualStyle. Each answer is a brush, pen, font, thickness or margin, with
 * colors built from XAML hex strings through GridUtil.GetXamlConvertedValue. Most getters build a
 * new object on every read, so each caller gets an object of its own. The two row background
 * brushes are the only values cached, in the private fields. Many properties just return another
 * property, so editing one getter can change several parts of the grid, and the properties can be
 * read in any order.
 */
using LantaDex.ReportComponent.GridControl;
using System.Windows;
using System.Windows.Media;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Represents GridData SunBlack visual style implemenation
    /// </summary>
    public class GridDataSunBlackVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
    {
        #region Fields
        #region Private Fields

        /// <summary>
        /// Lazily filled caches for RowBackground and AlternateRowBackground. Once set, every read
        /// of those properties returns the same instance, so a change one caller makes to it shows
        /// everywhere that brush is used.
        /// </summary>
        private Brush rowBackground, alternateRowBackground;

        #endregion Private Fields

        #endregion Fields

        #region IGridDataNestedVisualStyle Members

        /// <summary>
        /// Shares the header gradient, but each read yields a fresh brush because
        /// HeaderBackgroundBrush builds a new one per call.
        /// </summary>
        public Brush RowHeaderBackground
        {
            get { return this.HeaderBackgroundBrush; }
        }

        public Brush HoveringRecordCellForeground
        {
            get { return this.ValueForegroundBrush; }
        }

        /// <summary>
        /// Creates a new solid brush on each read instead of returning the shared Brushes.Black, so
        /// the result is unfrozen and can be changed by the caller.
        /// </summary>
        public Brush InBuiltBlackBrush
        {
            get { return new SolidColorBrush(Colors.Black); }
        }

        /// <summary>
        /// Brushes.Transparent is a predefined frozen brush, so every caller gets the same instance
        /// and none can change it.
        /// </summary>
        public Brush HoveringGroupCaptionCellBackground
        {
            get { return Brushes.Transparent; }
        }

        public Brush PlusMinusExpandedButtonBackground
        {
            get { return this.PlusMinusButtonBackground; }
        }

        public Brush PlusMinusExpandedButtonBorderBrush
        {
            get { return this.PlusMinusButtonBorderBrush; }
        }

        public Brush PlusMinusExpandedButtonForeground
        {
            get { return this.PlusMinusButtonForeground; }
        }

        public Brush PlusMinusHoverButtonBackground
        {
            get
            {
                // A vertical gradient with two stops at offset 0.5. The upper half blends from the
                // first color to the second, then jumps at the midpoint to the third and blends
                // toward the last. Above offset 0.14 the first color is held flat, and from 0.986
                // to 1 both stops share one color, so the bottom band is solid.
                var brush = new LinearGradientBrush(
                    new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF635552"), 0.14), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF49382D"), 0.5), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF3A2115"), 0.5), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFAF4802"), 0.986), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFAF4802"), 1d) });
                // Start and end share x = 0.5, so the gradient runs straight down from the top
                // edge (y = 0) to the bottom edge (y = 1) in units relative to the painted area.
                brush.StartPoint = new System.Windows.Point(0.5, 0d);
                brush.EndPoint = new System.Windows.Point(0.5, 1d);
                return brush;
            }
        }

        /// <summary>
        /// Returns the hover background itself, so the hover border is the same gradient as the
        /// fill.
        /// </summary>
        public Brush PlusMinusHoverButtonBorderBrush
        {
            get { return this.PlusMinusHoverButtonBackground; }
        }

        /// <summary>
        /// Builds the same five-stop gradient as PlusMinusHoverButtonBackground. The stops are
        /// written out again here, so a color change must be made in both getters.
        /// </summary>
        public Brush PlusMinusHoverButtonForeground
        {
            get
            {
                var brush = new LinearGradientBrush(
                    new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF635552"), 0.14), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF49382D"), 0.5), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF3A2115"), 0.5), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFAF4802"), 0.986), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFAF4802"), 1d) });
                brush.StartPoint = new System.Windows.Point(0.5, 0d);
                brush.EndPoint = new System.Windows.Point(0.5, 1d);
                return brush;
            }
        }

        /// <summary>
        /// The background, border and foreground of this button state use one color string, but
        /// each getter returns a separate new brush.
        /// </summary>
        public Brush PlusMinusCaptionSelectedButtonBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }

        public Brush PlusMinusCaptionSelectedButtonBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }

        public Brush PlusMinusCaptionSelectedButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }

        public Brush HeaderOptionsHoverBackground
        {
            get
            {
                // Same split-at-midpoint pattern as the header gradient, with four stops. The
                // first color is held flat down to offset 0.03, and the last stop reaches the
                // bottom edge at 1.
                var brush = new LinearGradientBrush(
                    new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF645753"), 0.03), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF49372C"), 0.5), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF362117"), 0.5), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC0672A"), 1d) });
                brush.StartPoint = new System.Windows.Point(0.5, 0d);
                brush.EndPoint = new System.Windows.Point(0.5, 1d);
                return brush;
            }
        }

        /// <summary>
        /// Its stops match HeaderHoverBackgroundBrush and HoveringRecordCellBackground, but each
        /// getter keeps its own copy. The last stop sits at 0.999, and the gradient's default pad
        /// spread extends that color over the final sliver.
        /// </summary>
        public Brush HeaderOptionsCheckedBackground
        {
            get
            {
                var brush = new LinearGradientBrush(
                    new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF61544F"), 0.014), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF4A382D"), 0.5), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF372217"), 0.5), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF4D2D17"), 0.999) });
                brush.StartPoint = new System.Windows.Point(0.5, 0d);
                brush.EndPoint = new System.Windows.Point(0.5, 1d);
                return brush;
            }
        }

        /// <summary>
        /// Same color string as the header cell border pens and GridBorderBrush, each built
        /// separately.
        /// </summary>
        public Brush HeaderOptionsBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF1C1918")); }
        }

        /// <summary>
        /// Unlike most properties here, this brush is created on the first read and kept in
        /// rowBackground; the ?? assignment stores it and returns it in one step. It uses the same
        /// color string as ValueBackgroundBrush but is a different instance. Being unfrozen, it
        /// belongs to the thread that first read it.
        /// </summary>
        public Brush RowBackground
        {
            get
            {
                return rowBackground ?? (rowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF413E3B")));
            }
        }

        /// <summary>
        /// Cached the same way as RowBackground, in alternateRowBackground, with its own color
        /// string.
        /// </summary>
        public Brush AlternateRowBackground
        {
            get
            {
                return alternateRowBackground ?? (alternateRowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF494643")));
            }
        }

        /// <summary>
        /// Also reached through PlusMinusButtonBorderBrush, which returns this property.
        /// </summary>
        public Brush HeaderInnerBorder
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF353332")); }
        }

        /// <summary>
        /// Thickness takes left, top, right and bottom, so the bottom edge is 0.5 while the other
        /// three sides are 0.25.
        /// </summary>
        public Thickness HeaderInnerBorderThickness
        {
            get { return new Thickness(0.25, 0.25, 0.25, 0.5); }
        }

        public Brush HeaderBackgroundBrush
        {
            get
            {
                // Also reused by RowHeaderBackground and RowHeaderSelectionBackground. The first
                // color is held flat over the top 2 percent and blends to the midpoint. The color
                // then changes sharply at 0.5 and blends to the final stop at the bottom edge.
                var brush = new LinearGradientBrush(
                    new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF655855"), 0.02), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF49372C"), 0.5), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF352016"), 0.5), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFB64A01"), 1d) });
                brush.StartPoint = new System.Windows.Point(0.5, 0d);
                brush.EndPoint = new System.Windows.Point(0.5, 1d);
                return brush;
            }
        }

        /// <summary>
        /// Converts the hex string straight to a Brush rather than wrapping a Color in a
        /// SolidColorBrush. HeaderHoverForegroundBrush and GroupAreaForegroundBrush both return
        /// this.
        /// </summary>
        public Brush HeaderForegroundBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#FFEBEBEB"); }
        }

        public Brush FilterPopupBackgroundBrush
        {
            get
            {
                // A separate copy of the header gradient's four stops, so changing
                // HeaderBackgroundBrush leaves the popup as it is.
                var brush = new LinearGradientBrush(
                                new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF655855"), 0.02), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF49372C"), 0.5), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF352016"), 0.5), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFB64A01"), 1d) });
                brush.StartPoint = new System.Windows.Point(0.5, 0d);
                brush.EndPoint = new System.Windows.Point(0.5, 1d);
                return brush;
            }
        }

        /// <summary>
        /// A predefined frozen brush, shared by all callers.
        /// </summary>
        public Brush FilterPopupForegroundBrush
        {
            get { return Brushes.Black; }
        }

        /// <summary>
        /// Same stops as HeaderOptionsCheckedBackground and HoveringRecordCellBackground, so a
        /// hovered header is filled like a checked options button.
        /// </summary>
        public Brush HeaderHoverBackgroundBrush
        {
            get
            {
                var brush = new LinearGradientBrush(
                    new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF61544F"), 0.014), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF4A382D"), 0.5), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF372217"), 0.5), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF4D2D17"), 0.999) });
                brush.StartPoint = new System.Windows.Point(0.5, 0d);
                brush.EndPoint = new System.Windows.Point(0.5, 1d);
                return brush;
            }
        }

        /// <summary>
        /// Hovering does not change the header text color, because this returns the normal header
        /// foreground.
        /// </summary>
        public Brush HeaderHoverForegroundBrush
        {
            get { return this.HeaderForegroundBrush; }
        }

        /// <summary>
        /// A predefined frozen brush; SummaryRowForeground returns the same one.
        /// </summary>
        public Brush SortWidgetBrush
        {
            get { return Brushes.White; }
        }

        public GridControl.GridFontInfo ValueFont
        {
            get
            {
                // A new GridFontInfo is built on each read, with family, size, stretch, style,
                // weight, decorations and orientation all set. A null TextDecorations means no
                // underline or strike. SummaryCaptionFont and SummaryRowFont return this, so each
                // of them gets its own copy with the same values.
                return new GridControl.GridFontInfo()
                {
                    FontFamily = new FontFamily("Segoe UI"),
                    FontSize = 12,
                    FontStretch = FontStretches.Normal,
                    FontStyle = FontStyles.Normal,
                    FontWeight = FontWeights.Normal,
                    TextDecorations = null,
                    Orientation = System.Windows.Controls.Orientation.Horizontal
                };
            }
        }

        public Brush HighlightSelectionBackground
        {
            get
            {
                // Two stops from offset 0 to 1 with no hard edge, unlike the header gradients.
                var brush = new LinearGradientBrush(
                            new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF5D5350"), 0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFCC6431"), 1d) });
                brush.StartPoint = new System.Windows.Point(0.5, 0d);
                brush.EndPoint = new System.Windows.Point(0.5, 1d);
                return brush;
            }
        }

        public Brush GroupAreaBackgroundBrush
        {
            get
            {
                // Stops sit at 0.016 and 0.988, so thin bands at the top and bottom keep the end
                // colors flat.
                var brush = new LinearGradientBrush(
                    new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF81807E"), 0.016), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF575451"), 0.988) });
                brush.StartPoint = new System.Windows.Point(0.5, 0d);
                brush.EndPoint = new System.Windows.Point(0.5, 1d);
                return brush;
            }
        }

        public Brush GroupAreaForegroundBrush
        {
            get { return this.HeaderForegroundBrush; }
        }

        public GridControl.CellBordersInfo HeaderCellBorders
        {
            get
            {
                // Top, bottom and right get 0.3-wide pens. Left is not assigned here, so it keeps
                // whatever CellBordersInfo gives it by default.
                return new GridControl.CellBordersInfo()
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF1C1918")), 0.3),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF1C1918")), 0.3),
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF1C1918")), 0.3)
                };
            }
        }

        public GridControl.GridFontInfo HeaderFont
        {
            get
            {
                // Only the family and size are set, and the other GridFontInfo members keep their
                // defaults, unlike ValueFont. GroupHeaderFont returns this.
                return new GridControl.GridFontInfo()
                {
                    FontFamily = new FontFamily("Segoe UI Semibold"),
                    FontSize = 12
                };
            }
        }

        public GridControl.CellBordersInfo ValueCellBorders
        {
            get
            {
                // All four sides get 0.18-wide pens of one color, each pen with its own brush.
                // NestedHeaderCellBorder returns this.
                return new CellBordersInfo()
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF353332")), 0.18),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF353332")), 0.18),
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF353332")), 0.18),
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF353332")), 0.18)
                };
            }
        }

        /// <summary>
        /// HoveringRecordCellForeground returns this, so hovered rows keep the normal value text
        /// color.
        /// </summary>
        public Brush ValueForegroundBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFD0D0D0")); }
        }

        public GridControl.GridFontInfo GroupHeaderFont
        {
            get { return this.HeaderFont; }
        }

        public GridControl.CellBordersInfo GroupCellBorders
        {
            get
            {
                // Four 0.3-wide pens, one per side, all from the same color string.
                return new CellBordersInfo()
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFD99466")), 0.3),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFD99466")), 0.3),
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFD99466")), 0.3),
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFD99466")), 0.3)
                };
            }
        }

        public GridControl.CellMarginsInfo GroupCellBorderMargins
        {
            get
            {
                // In Thickness order (left, top, right, bottom), this is 1 on the left and top and
                // 2 on the right and bottom.
                return new GridControl.CellMarginsInfo(new Thickness(1, 1, 2, 2));
            }
        }

        /// <summary>
        /// Same color string as RowBackground, but rebuilt on each read instead of cached.
        /// HighlightBrush returns this.
        /// </summary>
        public Brush ValueBackgroundBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF413E3B")); }
        }

        public GridControl.CellMarginsInfo HeaderTextMargins
        {
            // Only the left and right margins are set, 4 each. ValueTextMargins sets only the left
            // one.
            get { return new CellMarginsInfo() { Left = 4, Right = 4 }; }
        }

        public GridControl.CellMarginsInfo ValueTextMargins
        {
            get { return new CellMarginsInfo() { Left = 4 }; }
        }

        /// <summary>
        /// Same color string as HighlightSelectionForeground, ColumnOptionsPopupBackground and
        /// GroupCaptionSelectionForeground.
        /// </summary>
        public Brush SummaryCaptionBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF24201F")); }
        }

        public Brush SummaryRowBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF707070")); }
        }

        public Brush SummaryCaptionForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFCD7244")); }
        }

        public GridControl.GridFontInfo SummaryCaptionFont
        {
            get { return this.ValueFont; }
        }

        public Brush SummaryRowForeground
        {
            get { return Brushes.White; }
        }

        public GridControl.GridFontInfo SummaryRowFont
        {
            get { return this.ValueFont; }
        }

        /// <summary>
        /// Row header selection draws with the same gradient as the column headers.
        /// </summary>
        public Brush RowHeaderSelectionBackground
        {
            get { return this.HeaderBackgroundBrush; }
        }

        public Brush RowHeaderForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }

        public Brush CurrentCellBorderBrush
        {
            // Same color string as the last stop of HighlightSelectionBackground.
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFCC6431")); }
        }

        public double CurrentCellBorderWidth
        {
            get { return 0.5; }
        }

        public Brush HoveringRecordCellBackground
        {
            get
            {
                // A third copy of the hover and checked stops. A change to that look must be
                // repeated in HeaderHoverBackgroundBrush and HeaderOptionsCheckedBackground.
                var brush = new LinearGradientBrush(
                            new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF61544F"), 0.014), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF4A382D"), 0.5), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF372217"), 0.5), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF4D2D17"), 0.999) });
                brush.StartPoint = new System.Windows.Point(0.5, 0d);
                brush.EndPoint = new System.Windows.Point(0.5, 1d);
                return brush;
            }
        }

        public Brush HighlightBrush
        {
            get { return this.ValueBackgroundBrush; }
        }

        public Brush HighlightSelectionForeground
        {
            // Same color string as SummaryCaptionBackground.
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF24201F")); }
        }

        public Brush ColumnOptionsPopupBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF24201F")); }
        }

        public Brush ColumnOptionsPopupForeground
        {
            // Converted straight to a Brush, like HeaderForegroundBrush.
            get { return GridUtil.GetXamlConvertedValue<Brush>("#FF8A8A8A"); }
        }

        public Brush ColumnOptionsButtonBackground
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#FFFFFFFF"); }
        }

        public Brush ColumnOptionsButtonBorderBrush
        {
            get { return Brushes.Transparent; }
        }

        public Brush ColumnOptionsCloseButtonBrush
        {
            // The six-digit form has no alpha part, so the XAML converter reads it as fully
            // opaque.
            get { return GridUtil.GetXamlConvertedValue<Brush>("#FFFFFF"); }
        }

        public Brush FilterButtonInnerBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }

        public Brush FilterButtonOuterBrush
        {
            get { return Brushes.Transparent; }
        }

        public Brush FilterButtonHoverInnerBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#FFFFFF"); }
        }

        /// <summary>
        /// Six-digit color, read as opaque. FilterButtonOuterBrush, the matching non-hover value,
        /// is transparent.
        /// </summary>
        public Brush FilterButtonHoverOuterBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#6A0100"); }
        }

        public Brush FilterButtonAppliedBrush
        {
            get { return Brushes.WhiteSmoke; }
        }

        public Brush PlusMinusButtonBackground
        {
            // Also returned by PlusMinusExpandedButtonBackground, so the expanded state uses the
            // same fill.
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA94603")); }
        }

        public Brush PlusMinusButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }

        /// <summary>
        /// Chains to HeaderInnerBorder, so this border and the header inner border change together.
        /// </summary>
        public Brush PlusMinusButtonBorderBrush
        {
            get { return this.HeaderInnerBorder; }
        }

        public GridControl.CellBordersInfo TopLeftCellHeaderCellBorder
        {
            get
            {
                // Only a left pen of width 1 is set, and the other sides keep their defaults.
                return new CellBordersInfo() { Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF353332")), 1) };
            }
        }

        public GridControl.CellBordersInfo NestedHeaderCellBorder
        {
            get
            {
                // Reuses the value cell borders rather than the header cell borders.
                return this.ValueCellBorders;
            }
        }

        public GridControl.CellBordersInfo FirstHeaderColumnBorder
        {
            get
            {
                // Left-only pen of width 1, with a color string used nowhere else in this class.
                return new CellBordersInfo() { Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3D3837")), 1) };
            }
        }

        public GridControl.CellBordersInfo LastHeaderColumnBorder
        {
            get
            {
                // Right-only pen of width 1.
                return new CellBordersInfo() { Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF353332")), 1) };
            }
        }

        public Brush DragDropIndicatorBrush
        {
            // Returns FilterButtonInnerBrush, so each read still gets a new brush.
            get { return this.FilterButtonInnerBrush; }
        }

        public Brush DragDropIndicatorOuterBrush
        {
            get { return Brushes.Gray; }
        }

        public Brush GroupCaptionSelectionBackground
        {
            // A new solid brush on each read.
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF8E4C32")); }
        }

        public Brush GroupCaptionSelectionForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF24201F")); }
        }

        public Brush CurrentCellSelectionBackground
        {
            get
            {
                // Three stops, the second at offset 0.027, with no hard edge between them.
                var brush = new LinearGradientBrush(
                            new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF2B2929"), 0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF2C2A2A"), 0.027), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF2E2C2C"), 1) });
                brush.StartPoint = new System.Windows.Point(0.5, 0d);
                brush.EndPoint = new System.Windows.Point(0.5, 1d);
                return brush;
            }
        }

        public Brush CurrentCellSelectionForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFAAA092")); }
        }

        public Brush GridBorderBrush
        {
            // Same color string as HeaderOptionsBorderBrush and the header cell border pens.
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF1C1918")); }
        }

        public Thickness GridBorderThickness
        {
            // A single-argument Thickness gives 1 on all four sides.
            get { return new Thickness(1); }
        }
        #endregion   
    }
}
