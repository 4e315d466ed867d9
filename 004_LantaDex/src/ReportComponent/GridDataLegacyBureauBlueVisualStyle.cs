/*
 * Supplies the grid's fixed blue color scheme: brushes, cell border pens, fonts and text margins,
 * exposed through the two visual style interfaces. Each value comes from a hex color string
 * converted by GridUtil.GetXamlConvertedValue, or from a predefined WPF brush or color. Most
 * getters build a new brush, pen or font object on every read, so callers never share those
 * instances; only RowBackground and AlternateRowBackground keep theirs in the two fields. Many
 * properties just return another property, such as FilterButtonInnerBrush and RowHeaderForeground
 * returning SortWidgetBrush, so editing a base property changes every property that forwards to
 * it.
 */
namespace LantaDex.ReportComponent
{
    using LantaDex.ReportComponent.GridControl;
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// One set of public properties satisfies both interfaces, so renaming or removing any of them
    /// can break either contract.
    /// </summary>
    public class GridDataLegacyBureauBlueVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
    {
        /// <summary>
        /// Stays null until RowBackground is first read, then holds the one brush that getter
        /// returns from then on.
        /// </summary>
        private System.Windows.Media.Brush rowBackground;
        /// <summary>
        /// Filled on first read of AlternateRowBackground with the RowBackground instance, so even
        /// and odd rows share one brush.
        /// </summary>
        private System.Windows.Media.Brush alternateRowBackground;

        public Brush AlternateRowBackground
        {
            get
            {
                // RowBackground never returns null, so this branch runs at most once, and
                // afterwards both fields point to the same #FF5A80B4 brush. Any change made to
                // that brush object shows on both row kinds.
                if (this.alternateRowBackground == null)
                {
                    this.alternateRowBackground = this.RowBackground;
                }

                return this.alternateRowBackground;
            }
        }

        public System.Windows.Media.Brush CurrentCellBorderBrush
        {
            get
            {
                // A six-digit XAML color string has no alpha part and converts to a fully opaque
                // color. A new brush is built on every read.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#F6AC65"));
            }
        }

        public double CurrentCellBorderWidth
        {
            get
            {
                // Width in device-independent units, so the current-cell border is a hairline.
                return 0.2;
            }
        }

        public System.Windows.Media.Brush CurrentCellSelectionBackground
        {
            get
            {
                return Brushes.White;
            }
        }

        public System.Windows.Media.Brush CurrentCellSelectionForeground
        {
            get
            {
                // The string converts straight to a Brush rather than to a Color wrapped in a new
                // SolidColorBrush, as other getters do.
                return GridUtil.GetXamlConvertedValue<Brush>("#FF44AEEC");
            }
        }

        public System.Windows.Media.Brush DragDropIndicatorBrush
        {
            get
            {
                // Forwards through FilterButtonInnerBrush to SortWidgetBrush, so each read yields
                // a new #FF3E6398 brush.
                return this.FilterButtonInnerBrush;
            }
        }

        public System.Windows.Media.Brush DragDropIndicatorOuterBrush
        {
            get
            {
                return Brushes.Gray;
            }
        }

        public CellBordersInfo FirstHeaderColumnBorder
        {
            get
            {
                // Only the Left pen is set. The other sides stay at CellBordersInfo's defaults.
                // The color matches the right pen in HeaderCellBorders.
                return new CellBordersInfo { Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF98BEE5")), 0.1) };
            }
        }

        public System.Windows.Media.Brush FilterButtonAppliedBrush
        {
            get
            {
                return Brushes.White;
            }
        }

        public System.Windows.Media.Brush FilterButtonHoverInnerBrush
        {
            get
            {
                // Same color string as GroupAreaBackgroundBrush.
                return GridUtil.GetXamlConvertedValue<Brush>("#6F9DDA");
            }
        }

        public System.Windows.Media.Brush FilterButtonHoverOuterBrush
        {
            get
            {
                // Same color as FilterButtonOuterBrush and ColumnOptionsButtonBorderBrush. It is
                // the opaque form of the SortWidgetBrush color.
                return GridUtil.GetXamlConvertedValue<Brush>("#3E6398");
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
                return GridUtil.GetXamlConvertedValue<Brush>("#3E6398");
            }
        }

        public System.Windows.Media.Brush FilterPopupBackgroundBrush
        {
            get
            {
                // The stops at 0.518 and 0.522 are only 0.004 apart, which gives a near-hard color
                // step across the middle. StartPoint and EndPoint are relative to the element's
                // box and run top to bottom, from just above the top (-0.043) to about 93% of the
                // height. The stop at offset 1.0 therefore lands inside the box, and the remaining
                // 7% is padded with its color.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBFD1E8"), 1.0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF83A7D5"), 0.522), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF99B5DB"), 0.518), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC0D2EA"), 0.0) }) {
                    StartPoint = new System.Windows.Point(0.5, -0.0430693),
                    EndPoint = new System.Windows.Point(0.5, 0.928826)
                };
                return brush;
            }
        }

        public System.Windows.Media.Brush FilterPopupForegroundBrush
        {
            get
            {
                return Brushes.MidnightBlue;
            }
        }

        public System.Windows.Media.Brush GridBorderBrush
        {
            get
            {
                // Same color as HeaderOptionsBorderBrush.
                return GridUtil.GetXamlConvertedValue<Brush>("#FFC7C8CB");
            }
        }

        public System.Windows.Thickness GridBorderThickness
        {
            get
            {
                // A uniform 1-unit border on all four sides of the grid.
                return new Thickness(1.0);
            }
        }

        public System.Windows.Media.Brush GroupAreaBackgroundBrush
        {
            get
            {
                // Same color string as FilterButtonHoverInnerBrush.
                return GridUtil.GetXamlConvertedValue<Brush>("#6F9DDA");
            }
        }

        public System.Windows.Media.Brush GroupAreaForegroundBrush
        {
            get
            {
                return this.HeaderForegroundBrush;
            }
        }

        public CellMarginsInfo GroupCellBorderMargins
        {
            get
            {
                // Thickness takes left, top, right, bottom, so here left and top are 1 and right
                // and bottom are 2.
                return new CellMarginsInfo(new Thickness(1.0, 1.0, 2.0, 2.0));
            }
        }

        public System.Windows.Media.Brush GroupCaptionSelectionBackground
        {
            get
            {
                // The stop pairs at 0.015/0.029 and 0.985/1 form thin lighter and darker bands at
                // the top and bottom edges around a mainly orange fill.
                // PlusMinusHoverButtonBackground builds the same gradient.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEBA50"), 0.015), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFE9A05"), 0.029), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFE6800"), 0.985), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD85800"), 1) }) {
                    StartPoint = new System.Windows.Point(0.5, 0.0),
                    EndPoint = new System.Windows.Point(0.5, 1.0)
                };
                return brush;
            }
        }

        public System.Windows.Media.Brush GroupCaptionSelectionForeground
        {
            get
            {
                return Brushes.White;
            }
        }

        public GridFontInfo GroupHeaderFont
        {
            get
            {
                // GroupHeaderFont returns a fresh HeaderFont object on every read.
                return this.HeaderFont;
            }
        }

        public System.Windows.Media.Brush HeaderBackgroundBrush
        {
            get
            {
                // Stops and points are identical to FilterPopupBackgroundBrush, but the two are
                // built separately, so editing one does not change the other.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBFD1E8"), 1.0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF83A7D5"), 0.522), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF99B5DB"), 0.518), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC0D2EA"), 0.0) }) {
                    StartPoint = new System.Windows.Point(0.5, -0.0430693),
                    EndPoint = new System.Windows.Point(0.5, 0.928826)
                };
                return brush;
            }
        }

        public CellBordersInfo HeaderCellBorders
        {
            get
            {
                // Top and right pens are 0.1 wide and the bottom pen is thicker at 0.3. No left
                // pen is set.
                return new CellBordersInfo { Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFB1C9DF")), 0.1), Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF91B5DB")), 0.3), Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF98BEE5")), 0.1) };
            }
        }

        public System.Windows.Media.Brush HeaderForegroundBrush
        {
            get
            {
                return Brushes.MidnightBlue;
            }
        }

        public System.Windows.Media.Brush HeaderHoverBackgroundBrush
        {
            get
            {
                // Same hard-step layout as the header gradient, with stops at 0.518 and 0.522. The
                // points run from slightly above the top (-0.051) to slightly below the bottom
                // (1.005), so the whole range fits just past the box.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEFAE7"), 0.0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFDEFA2"), 0.518), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFECA24"), 0.522), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEE14F"), 1.0) }) {
                    StartPoint = new System.Windows.Point(0.5, -0.0511562),
                    EndPoint = new System.Windows.Point(0.5, 1.00518)
                };
                return brush;
            }
        }

        public System.Windows.Media.Brush HeaderHoverForegroundBrush
        {
            get
            {
                return this.HeaderForegroundBrush;
            }
        }

        public Thickness HeaderInnerBorderThickness
        {
            get
            {
                // A uniform 0.5 on every side.
                return new Thickness(0.5);
            }
        }

        public CellBordersInfo LastHeaderColumnBorder
        {
            get
            {
                // Only the Right pen is set, with the same color and width as the right edge in
                // HeaderCellBorders.
                return new CellBordersInfo { Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF98BEE5")), 0.1) };
            }
        }

        public System.Windows.Media.Brush RowBackground
        {
            get
            {
                // Lazily created and then cached. Unlike ValueBackgroundBrush, which uses the same
                // color string, this getter always returns the same instance.
                if (this.rowBackground == null)
                {
                    this.rowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF5A80B4"));
                }

                return this.rowBackground;
            }
        }

        public System.Windows.Media.Brush RowHeaderBackground
        {
            get
            {
                // Returns a new header gradient on each read. RowHeaderSelectionBackground returns
                // the same gradient, so selected and unselected row headers look alike.
                return this.HeaderBackgroundBrush;
            }
        }

        public System.Windows.Media.Brush RowHeaderForeground
        {
            get
            {
                return this.SortWidgetBrush;
            }
        }

        public System.Windows.Media.Brush RowHeaderSelectionBackground
        {
            get
            {
                return this.HeaderBackgroundBrush;
            }
        }

        public System.Windows.Media.Brush SortWidgetBrush
        {
            get
            {
                // Base brush for FilterButtonInnerBrush, DragDropIndicatorBrush,
                // RowHeaderForeground, ColumnOptionsButtonBackground and, through
                // RowHeaderForeground, PlusMinusButtonForeground.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3E6398"));
            }
        }

        public System.Windows.Media.Brush SummaryCaptionBackground
        {
            get
            {
                // Six-digit strings here and in SummaryRowBackground convert to fully opaque
                // colors.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#78A9F9"));
            }
        }

        public System.Windows.Media.Brush SummaryCaptionForeground
        {
            get
            {
                // Builds a new opaque black SolidColorBrush on each read.
                return this.InBuiltBlackBrush;
            }
        }

        public GridFontInfo SummaryCaptionFont
        {
            get
            {
                // SummaryCaptionFont and SummaryRowFont each return a separate new ValueFont
                // object, 12-point Segoe UI.
                return this.ValueFont;
            }
        }

        public System.Windows.Media.Brush SummaryRowBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#B6D2F6"));
            }
        }

        public System.Windows.Media.Brush SummaryRowForeground
        {
            get
            {
                return Brushes.MidnightBlue;
            }
        }

        public GridFontInfo SummaryRowFont
        {
            get
            {
                return this.ValueFont;
            }
        }

        public CellBordersInfo ValueCellBorders
        {
            get
            {
                // Only top and bottom pens are set, both 0.15 wide in the same color. Value cells
                // therefore get horizontal lines but no vertical separators from this style.
                return new CellBordersInfo { Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#79A8CE")), 0.15), Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#79A8CE")), 0.15) };
            }
        }

        public System.Windows.Media.Brush ValueForegroundBrush
        {
            get
            {
                // Light text drawn over the #FF5A80B4 value and row backgrounds.
                return Brushes.AliceBlue;
            }
        }

        public Brush InBuiltBlackBrush
        {
            get
            {
                return new SolidColorBrush(Colors.Black);
            }
        }
        public Brush PlusMinusExpandedButtonBackground
        {
            get
            {
                // The expanded and caption-selected plus-minus brushes below are all opaque white,
                // each a new instance per read.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }
        public Brush PlusMinusExpandedButtonBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }
        public Brush PlusMinusExpandedButtonForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }
        public Brush PlusMinusHoverButtonBackground
        {
            get
            {
                // Same stops and vertical direction as GroupCaptionSelectionBackground. Setting
                // the points after construction gives the same result as the object initializer
                // used there.
                var brush = new LinearGradientBrush(new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEBA50"), 0.015), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFE9A05"), 0.029), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFE6800"), 0.985), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD85800"), 1) });
                brush.StartPoint = new System.Windows.Point(0.5, 0.0);
                brush.EndPoint = new System.Windows.Point(0.5, 1.0);
                return brush;
            }
        }
        public Brush PlusMinusHoverButtonBorderBrush
        {
            get
            {
                // The only plus-minus brush here that is not white: a light blue border shown on
                // hover.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF90DCF7"));
            }
        }
        public Brush PlusMinusHoverButtonForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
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
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }
        public Brush HeaderOptionsHoverBackground
        {
            get
            {
                // The last two stops, at 0.991 and 1, draw a thin darker line along the bottom
                // edge of a light gray fill.
                var brush = new LinearGradientBrush(new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF7F7F7"), 0.23), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE8E8E8"), 0.991), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBCBCBC"), 1) });

                brush.StartPoint = new System.Windows.Point(0.5, 0.0);
                brush.EndPoint = new System.Windows.Point(0.5, 1.0);
                return brush;
            }
        }
        public Brush HeaderOptionsCheckedBackground
        {
            get
            {
                // No stop sits at 1, so the strip from 0.961 to the bottom is padded with the last
                // color.
                var brush = new LinearGradientBrush(new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBEBEBE"), 0.022), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFDEDEDE"), 0.249), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD5D5D5"), 0.956), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC6C6C6"), 0.961) });

                brush.StartPoint = new System.Windows.Point(0.5, 0.0);
                brush.EndPoint = new System.Windows.Point(0.5, 1.0);
                return brush;
            }
        }
        public Brush HeaderOptionsBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC7C8CB"));
            }
        }
        public Brush HighlightBrush
        {
            get
            {
                // Each color's alpha byte is 0x78, which is 120 of 255, so the highlight is about
                // 47% opaque over the cell below. The end point sits at 0.825, so the lowest part
                // is padded with the last color.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78F6CB72"), 0.0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78F89937"), 0.549451), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78F18634"), 1.0) }) {
                    StartPoint = new System.Windows.Point(0.5, -0.00285119),
                    EndPoint = new System.Windows.Point(0.5, 0.825156)
                };
                return brush;
            }
        }
        public GridFontInfo HeaderFont
        {
            get
            {
                // Only the family, size and weight are set. Every other GridFontInfo member keeps
                // its default, unlike ValueFont, which spells out its defaults.
                return new GridFontInfo()
                {
                    FontFamily = new FontFamily("Segoe UI"),
                    FontSize = 14,
                    FontWeight = FontWeights.Normal
                };
            }
        }

        public GridFontInfo ValueFont
        {
            get
            {
                // Sets stretch, style, decorations and orientation to their default or null
                // values, so no other font setting is applied.
                return new GridFontInfo()
                {
                    FontFamily = new FontFamily("Segoe UI"),
                    FontSize = 12.0,
                    FontStretch = default(FontStretch),
                    FontStyle = default(FontStyle),
                    FontWeight = FontWeights.Normal,
                    TextDecorations = null,
                    Orientation = 0,
                };
            }
        }
        public CellMarginsInfo HeaderTextMargins
        {
            get
            {
                // Only the left margin is set. Header text starts 12 units in, three times the
                // 4-unit indent in ValueTextMargins.
                return new CellMarginsInfo
                {
                    Left = 12.0
                };
            }
        }
        public CellMarginsInfo ValueTextMargins
        {
            get
            {
                return new CellMarginsInfo
                {
                    Left = 4.0
                };
            }
        }
        public Brush ValueBackgroundBrush
        {
            get
            {
                // Same color as RowBackground, but a new brush on each read rather than the cached
                // one.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF5A80B4"));
            }
        }
        public Brush ColumnOptionsPopupBackground
        {
            get
            {
                // StartPoint is near the bottom (0.984) and EndPoint near the top (0.001), so the
                // gradient runs upward. The offset-0 color therefore sits at the bottom.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBFD1E8"), 0.0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC0D2EA"), 1.0) }) { EndPoint = new System.Windows.Point(0.5, 0.001), StartPoint = new System.Windows.Point(0.5, 0.984) };
                return brush;
            }
        }
        public Brush ColumnOptionsPopupForeground
        {
            get
            {
                // Both this property and GroupAreaForegroundBrush resolve to the MidnightBlue
                // header text brush.
                return HeaderForegroundBrush;
            }
        }
        public Brush ColumnOptionsButtonBackground
        {
            get
            {
                return SortWidgetBrush;
            }
        }
        public Brush ColumnOptionsButtonBorderBrush
        {
            get
            {
                // The same color as FilterButtonOuterBrush, converted straight to a Brush.
                return GridUtil.GetXamlConvertedValue<Brush>("#3E6398");
            }
        }
        public Brush ColumnOptionsCloseButtonBrush
        {
            get
            {
                return Brushes.AliceBlue;
            }
        }
        public Brush HighlightSelectionBackground
        {
            get
            {
                // Selected highlights use a new copy of the normal value background, so selection
                // shows mainly through the white foreground.
                return this.ValueBackgroundBrush;
            }
        }
        public Brush HighlightSelectionForeground
        {
            get
            {
                return Brushes.White;
            }
        }
        public Brush PlusMinusButtonBackground
        {
            get
            {
                // Plus-minus buttons reuse the two-band header gradient, built fresh on each read.
                return this.HeaderBackgroundBrush;
            }
        }

        public Brush PlusMinusButtonForeground
        {
            get
            {
                // Forwards twice: first to RowHeaderForeground, then to SortWidgetBrush.
                return this.RowHeaderForeground;
            }
        }

        public Brush PlusMinusButtonBorderBrush
        {
            get
            {
                // Forwards to HeaderInnerBorder, which is defined just below.
                return this.HeaderInnerBorder;
            }
        }
        public Brush HeaderInnerBorder
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFD3E1EF"));
            }
        }
        public CellBordersInfo TopLeftCellHeaderCellBorder
        {
            get
            {
                // Only top and left pens are set, for the top-left corner cell. Its top pen
                // matches the header top pen.
                return new CellBordersInfo { Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFB1C9DF")), 0.1), Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF91B5DB")), 0.1) };
            }
        }
        public CellBordersInfo NestedHeaderCellBorder
        {
            get
            {
                // Only a top pen is set, in the same color and width as the header top pen.
                return new CellBordersInfo { Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFB1C9DF")), 0.1) };
            }
        }
        public Brush HoveringRecordCellBackground
        {
            get
            {
                // A new opaque Chocolate brush marks the record cell under the pointer. Its text
                // keeps ValueForegroundBrush, as the next property shows.
                return new SolidColorBrush(Colors.Chocolate);
            }
        }
        public Brush HoveringRecordCellForeground
        {
            get
            {
                return this.ValueForegroundBrush;
            }
        }
        public Brush HoveringGroupCaptionCellBackground
        {
            get
            {
                // A new opaque yellow brush for the hovered group caption cell.
                return new SolidColorBrush(Colors.Yellow);
            }
        }

        public CellBordersInfo GroupCellBorders
        {
            get
            {
                // The same top, bottom and right pens as HeaderCellBorders, plus a left pen in the
                // right pen's color. Group cells are therefore boxed on all four sides.
                return new CellBordersInfo { Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFB1C9DF")), 0.1), Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF91B5DB")), 0.3), Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF98BEE5")), 0.1), Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF98BEE5")), 0.1) };
            }
        }
    }
}
