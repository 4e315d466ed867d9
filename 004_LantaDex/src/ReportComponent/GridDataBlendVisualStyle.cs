/*
 * Supplies a fixed set of brushes, fonts, border pens, margins and thicknesses that a grid control
 * reads to paint its headers, rows, cells, group and summary areas, filter and column-option
 * popups and expand buttons. Nearly every getter builds a new SolidColorBrush, Pen or info object
 * from a hex string on each read, so callers get separate, mutable instances and nothing carries
 * over between reads. The two row backgrounds are the exception: each is built once on first read
 * and then shared. Many members delegate to another getter, so changing one value changes several
 * visual parts at once. No call order is required.
 */
using LantaDex.ReportComponent.GridControl;
using System.Windows;
using System.Windows.Media;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// One set of getters satisfies both interfaces; members such as NestedHeaderCellBorder sit
    /// beside the flat-grid members and reuse them.
    /// </summary>
    public class GridDataBlendVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
    {
        /// <summary>
        /// Delegates to HeaderBackgroundBrush, so row headers and column headers share a color, but
        /// each read still yields a new brush instance.
        /// </summary>
        public System.Windows.Media.Brush RowHeaderBackground
        {
            get { return HeaderBackgroundBrush; }
        }

        /// <summary>
        /// Resolves to WPF's shared Brushes.White through ValueForegroundBrush; that brush is
        /// frozen, so a caller cannot alter it.
        /// </summary>
        public System.Windows.Media.Brush HoveringRecordCellForeground
        {
            get { return ValueForegroundBrush; }
        }

        /// <summary>
        /// Built from Colors.Black on each read rather than returning Brushes.Black, so the result
        /// is a new, unfrozen brush that one caller may modify without affecting another.
        /// </summary>
        public System.Windows.Media.Brush InBuiltBlackBrush
        {
            get { return new SolidColorBrush(Colors.Black); }
        }

        public System.Windows.Media.Brush HoveringGroupCaptionCellBackground
        {
            get { return Brushes.Transparent; }
        }

        public System.Windows.Media.Brush PlusMinusExpandedButtonBackground
        {
            // Like most getters here, this allocates a new SolidColorBrush per read: two reads
            // match in color but are different objects, so reference comparisons between reads are
            // false.
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }

        public System.Windows.Media.Brush PlusMinusExpandedButtonBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }

        public System.Windows.Media.Brush PlusMinusExpandedButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }

        public System.Windows.Media.Brush PlusMinusHoverButtonBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }

        public System.Windows.Media.Brush PlusMinusHoverButtonBorderBrush
        {
            // Delegates to the background getter, so border and background always match in color,
            // though as two distinct brush objects.
            get { return PlusMinusHoverButtonBackground; }
        }

        public System.Windows.Media.Brush PlusMinusHoverButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }

        public System.Windows.Media.Brush PlusMinusCaptionSelectedButtonBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF676767")); }
        }

        public System.Windows.Media.Brush PlusMinusCaptionSelectedButtonBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF676767")); }
        }

        public System.Windows.Media.Brush PlusMinusCaptionSelectedButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF676767")); }
        }

        public System.Windows.Media.Brush HeaderOptionsHoverBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF525252")); }
        }

        public System.Windows.Media.Brush HeaderOptionsHoverBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF525252")); }
        }

        public System.Windows.Media.Brush HeaderOptionsCheckedBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF595959")); }
        }

        public System.Windows.Media.Brush HeaderOptionsBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF2B2B2B")); }
        }

        /// <summary>
        /// Backing field for the lazily built row brush; it stays null until RowBackground is first
        /// read.
        /// </summary>
        private Brush rowBackground;

        public System.Windows.Media.Brush RowBackground
        {
            get
            {
                // Created on the first read and kept, so every later read returns the same
                // instance; a caller that changes this brush changes it for every row that uses it
                // afterwards.
                if (rowBackground == null)
                    rowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3D3D3D"));
                return rowBackground;
            }
        }

        /// <summary>
        /// Backing field for the alternate-row brush, cached the same way as rowBackground.
        /// </summary>
        private Brush alternateRowBackground;
        

        public System.Windows.Media.Brush AlternateRowBackground
        {
            get
            {
                // Same caching as RowBackground. The color string matches ValueBackgroundBrush,
                // but that property returns a new brush per read rather than this cached one.
                if (alternateRowBackground == null)
                    alternateRowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF414141"));
                return alternateRowBackground;
            }
        }

        public System.Windows.Media.Brush HeaderInnerBorder
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF2B2B2B")); }
        }

        public Thickness HeaderInnerBorderThickness
        {
            // WPF's Thickness takes left, top, right, bottom. The horizontal edges total 0.5 + 0.5
            // = 1.0 and the vertical edges 0.25 + 0.75 = 1.0, with the heavier line at the bottom.
            get { return new Thickness(0.5, 0.25, 0.5, 0.75); }
        }

        public System.Windows.Media.Brush HeaderBackgroundBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3A3A3A")); }
        }

        public System.Windows.Media.Brush HeaderForegroundBrush
        {
            get { return Brushes.White; }
        }

        public System.Windows.Media.Brush FilterPopupBackgroundBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3A3A3A")); }
        }

        public System.Windows.Media.Brush FilterPopupForegroundBrush
        {
            get { return Brushes.White; }
        }

        public System.Windows.Media.Brush HeaderHoverBackgroundBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF525252")); }
        }

        public System.Windows.Media.Brush HeaderHoverForegroundBrush
        {
            // Follows HeaderForegroundBrush, so hovering never changes the header text color
            // unless that getter changes.
            get { return HeaderForegroundBrush; }
        }

        public System.Windows.Media.Brush SortWidgetBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }

        public GridFontInfo ValueFont
        {
            get
            {
                // A new GridFontInfo and FontFamily are built per read. FontStretch and FontStyle
                // take their zero-initialized struct defaults, TextDecorations is left null and
                // Orientation is 0.
                return new GridFontInfo
                {
                    FontFamily = new FontFamily("Segoe UI"),
                    FontSize = 12d,
                    FontStretch = default(FontStretch),
                    FontStyle = default(FontStyle),
                    FontWeight = FontWeights.Normal,
                    TextDecorations = null,
                    Orientation = 0
                };
            }
        }

        public System.Windows.Media.Brush HoveringRecordCellBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF535352")); }
        }

        public System.Windows.Media.Brush HighlightBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF535352")); }
        }

        public System.Windows.Media.Brush GroupAreaBackgroundBrush
        {
            // Unlike most brushes here, the string is converted with Brush as the type argument.
            // The result is returned directly instead of being wrapped in a new SolidColorBrush.
            get { return GridUtil.GetXamlConvertedValue<Brush>("#FF444444"); }
        }

        public System.Windows.Media.Brush GroupAreaForegroundBrush
        {
            get { return HeaderForegroundBrush; }
        }

        public CellBordersInfo HeaderCellBorders
        {
            get
            {
                // A single 0.25-wide pen is set through All for every side. ValueCellBorders below
                // uses 0.23, so header and value grid lines differ slightly in width.
                return new CellBordersInfo
                {
                    All = new System.Windows.Media.Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FF2B2B2B")), 0.25D)
                };
            }
        }

        public GridFontInfo HeaderFont
        {
            get
            {
                // Only family, size and weight are set; every other GridFontInfo member keeps
                // whatever default that type gives it.
                return new GridFontInfo
                {
                    FontFamily = new System.Windows.Media.FontFamily("Segoe UI Semibold"),
                    FontSize = 12d,
                    FontWeight = FontWeights.Normal
                };
            }
        }

        public CellBordersInfo ValueCellBorders
        {
            get
            {
                return new CellBordersInfo
                {
                    All = new System.Windows.Media.Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FF2B2B2B")), 0.23D)
                };
            }
        }

        public System.Windows.Media.Brush ValueForegroundBrush
        {
            get { return Brushes.White; }
        }

        public GridFontInfo GroupHeaderFont
        {
            // Group headers reuse HeaderFont, and the summary fonts reuse ValueFont, so they
            // follow those values and also get a new object per read.
            get { return HeaderFont; }
        }

        public CellBordersInfo GroupCellBorders
        {
            // Delegates to HeaderCellBorders, so group cells get a new CellBordersInfo with the
            // same 0.25 pen on all sides.
            get { return HeaderCellBorders; }
        }

        public CellMarginsInfo GroupCellBorderMargins
        {
            // The Thickness passed in is left 1, top 1, right 2, bottom 2, which puts more space
            // on the right and bottom edges.
            get { return new CellMarginsInfo(new Thickness(1, 1, 2, 2)); }
        }

        public System.Windows.Media.Brush ValueBackgroundBrush
        {
            // Converted as a Brush like GroupAreaBackgroundBrush. It is a new object per read even
            // though AlternateRowBackground caches the same color.
            get { return GridUtil.GetXamlConvertedValue<Brush>("#FF414141"); }
        }

        public CellMarginsInfo HeaderTextMargins
        {
            // Only Left and Right are set; top and bottom keep the CellMarginsInfo defaults.
            get { return new CellMarginsInfo { Left = 3, Right = 3 }; }
        }

        public CellMarginsInfo ValueTextMargins
        {
            // Only a left margin of 4 is set, one more than the header text margin.
            get { return new CellMarginsInfo { Left = 4 }; }
        }

        public System.Windows.Media.Brush SummaryCaptionBackground
        {
            get { return new SolidColorBrush( GridUtil.GetXamlConvertedValue<Color>("#FF595959")); }
        }

        public System.Windows.Media.Brush SummaryRowBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF333333")); }
        }

        public System.Windows.Media.Brush SummaryCaptionForeground
        {
            get { return ValueForegroundBrush; }
        }

        public GridFontInfo SummaryCaptionFont
        {
            get { return ValueFont; }
        }

        public System.Windows.Media.Brush SummaryRowForeground
        {
            get { return Brushes.White; }
        }

        public GridFontInfo SummaryRowFont
        {
            get { return ValueFont; }
        }

        public System.Windows.Media.Brush RowHeaderSelectionBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF595959")); }
        }

        public System.Windows.Media.Brush RowHeaderForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }

        public System.Windows.Media.Brush CurrentCellBorderBrush
        {
            // Same color string as RowBackground, but this is a new brush on each read, not the
            // cached row brush.
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3D3D3D")); }
        }

        public double CurrentCellBorderWidth
        {
            // Pen width paired with CurrentCellBorderBrush for the current-cell outline.
            get { return 0.5d; }
        }

        public System.Windows.Media.Brush HighlightSelectionBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF535352")); }
        }

        public System.Windows.Media.Brush HighlightSelectionForeground
        {
            get { return ValueForegroundBrush; }
        }

        public System.Windows.Media.Brush ColumnOptionsPopupBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF595959")); }
        }

        public System.Windows.Media.Brush ColumnOptionsPopupForeground
        {
            // Built from Colors.WhiteSmoke rather than the shared Brushes.WhiteSmoke used by
            // FilterButtonAppliedBrush, so this one is a new, unfrozen instance per read.
            get { return new SolidColorBrush(Colors.WhiteSmoke); }
        }

        public System.Windows.Media.Brush ColumnOptionsButtonBackground
        {
            get { return Brushes.White; }
        }

        public System.Windows.Media.Brush ColumnOptionsButtonBorderBrush
        {
            get { return Brushes.Transparent; }
        }

        public System.Windows.Media.Brush ColumnOptionsCloseButtonBrush
        {
            // Color.FromArgb takes alpha first, so alpha 255 makes this fully opaque, with red,
            // green and blue each set to 215.
            get { return new SolidColorBrush(Color.FromArgb(255, 215, 215, 215)); }
        }

        public System.Windows.Media.Brush FilterButtonInnerBrush
        {
            get { return Brushes.White; }
        }

        public System.Windows.Media.Brush FilterButtonOuterBrush
        {
            get { return Brushes.Transparent; }
        }

        public System.Windows.Media.Brush FilterButtonHoverInnerBrush
        {
            // These strings have six hex digits instead of the eight used elsewhere. In XAML color
            // syntax a six-digit value is #RRGGBB with full opacity implied.
            get { return GridUtil.GetXamlConvertedValue<Brush>("#22282F"); }
        }

        public System.Windows.Media.Brush FilterButtonHoverOuterBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#E2E2E2"); }
        }

        public System.Windows.Media.Brush FilterButtonAppliedBrush
        {
            get { return Brushes.WhiteSmoke; }
        }

        public System.Windows.Media.Brush PlusMinusButtonBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA2A2A2")); }
        }

        public System.Windows.Media.Brush PlusMinusButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }

        public System.Windows.Media.Brush PlusMinusButtonBorderBrush
        {
            // Delegates to PlusMinusButtonBackground, so border and fill always match, as separate
            // brush instances.
            get { return PlusMinusButtonBackground; }
        }

        public CellBordersInfo TopLeftCellHeaderCellBorder
        {
            // Only the Left side gets a 1-wide pen. The other sides stay unset on the new
            // CellBordersInfo, so only one edge is drawn.
            get { return new CellBordersInfo() { Left = new System.Windows.Media.Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF2B2B2B")), 1) }; }
        }

        public CellBordersInfo NestedHeaderCellBorder
        {
            // Nested headers reuse the value-cell setup, with a 0.23 pen on every side, rather
            // than the 0.25 header borders.
            get { return ValueCellBorders; }
        }

        public CellBordersInfo FirstHeaderColumnBorder
        {
            // Same single 1-wide Left pen as TopLeftCellHeaderCellBorder, built as a separate
            // object.
            get { return new CellBordersInfo() { Left = new System.Windows.Media.Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF2B2B2B")), 1) }; }
        }

        public CellBordersInfo LastHeaderColumnBorder
        {
            // Mirror of FirstHeaderColumnBorder: only the Right side gets the 1-wide pen, which
            // closes the outer edge of the last header column.
            get { return new CellBordersInfo() { Right = new System.Windows.Media.Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF2B2B2B")), 1) }; }
        }

        public System.Windows.Media.Brush DragDropIndicatorBrush
        {
            // Delegates to FilterButtonInnerBrush, so the indicator is the shared frozen white
            // brush and follows any change to that getter.
            get { return FilterButtonInnerBrush; }
        }

        public System.Windows.Media.Brush DragDropIndicatorOuterBrush
        {
            get { return Brushes.Gray; }
        }

        public System.Windows.Media.Brush GroupCaptionSelectionBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFAAAAAA")); }
        }

        public System.Windows.Media.Brush GroupCaptionSelectionForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF000000")); }
        }

        public System.Windows.Media.Brush CurrentCellSelectionBackground
        {
            // New brush per read. The current cell is painted with its own color, separate from
            // HighlightSelectionBackground.
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6C6C6C")); }

        }

        public System.Windows.Media.Brush CurrentCellSelectionForeground
        {
            get { return Brushes.White; }
        }

        public System.Windows.Media.Brush GridBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF333333")); }
        }

        public Thickness GridBorderThickness
        {
            // The single-argument Thickness applies 1 to all four sides, pairing with
            // GridBorderBrush for the outer frame.
            get { return new Thickness(1); }
        }
    }
}
