/*
 * Supplies the fixed colors, gradients, fonts, border pens and margins that the grid reads to
 * paint itself in a silver theme, through read-only properties that serve both the flat and the
 * nested grid style interfaces. Most getters build a new brush, pen or font object on every read,
 * from ARGB hex strings converted by GridUtil.GetXamlConvertedValue, so callers usually do not
 * share instances. Only the two row background brushes are created once, on first read, and cached
 * in fields. Many properties forward to another property, so changing a base value such as
 * HeaderBackgroundBrush, HeaderInnerBorder, HeaderFont or ValueFont also changes every property
 * that forwards to it. No call order is required.
 */
using System.Windows;
using System.Windows.Media;
using LantaDex.ReportComponent.GridControl;
namespace LantaDex.ReportComponent
{

    /// <summary>
    /// The only state is the two cached row brushes, and there is no constructor logic, so a
    /// default instance is ready to use and every other property can be read in any order.
    /// </summary>
    public class GridDataOffice14SilverVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
    {

        #region Fields

        /// <summary>
        /// Filled by RowBackground on its first read and then returned unchanged; because the same
        /// object is handed out each time, a caller that modifies the returned brush changes the
        /// row background for every later reader.
        /// </summary>
        private Brush rowBackground;
        /// <summary>
        /// Separate lazy cache for AlternateRowBackground, so the two row brushes are distinct
        /// objects and can be changed independently even though they start with the same color
        /// value.
        /// </summary>
        private Brush alternateRowBackground;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Forwards to HeaderBackgroundBrush, so row headers get a freshly built copy of the column
        /// header gradient on each read.
        /// </summary>
        public Brush RowHeaderBackground
        {

            get
            {
                return HeaderBackgroundBrush;
            }
        }


        /// <summary>
        /// Forwards to ValueForegroundBrush, so text in a hovered record keeps the normal value
        /// text color.
        /// </summary>
        public Brush HoveringRecordCellForeground
        {

            get
            {
                return ValueForegroundBrush;
            }
        }


        /// <summary>
        /// Builds a new solid black brush on each read rather than returning the shared
        /// Brushes.Black; ColumnOptionsPopupForeground and ColumnOptionsCloseButtonBrush both
        /// forward here.
        /// </summary>
        public Brush InBuiltBlackBrush
        {

            get
            {
                return (new SolidColorBrush(Colors.Black));
            }
        }


        /// <summary>
        /// Returns the shared Brushes.Transparent instance, so a hovered group caption shows
        /// whatever is drawn beneath it.
        /// </summary>
        public Brush HoveringGroupCaptionCellBackground
        {

            get
            {
                return Brushes.Transparent;
            }
        }


        /// <summary>
        /// The three expanded-state plus/minus properties forward to the plain PlusMinusButton
        /// properties, so an expanded button is drawn exactly like a collapsed one.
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
        /// Hover background and hover foreground convert the same hex value separately, so each
        /// read yields its own brush; PlusMinusHoverButtonBorderBrush forwards here and therefore
        /// matches the background.
        /// </summary>
        public Brush PlusMinusHoverButtonBackground
        {

            get
            {
                return (new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFB11A")));
            }
        }


        public Brush PlusMinusHoverButtonBorderBrush
        {

            get
            {
                return PlusMinusHoverButtonBackground;
            }
        }


        public Brush PlusMinusHoverButtonForeground
        {

            get
            {
                return (new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFB11A")));
            }
        }


        /// <summary>
        /// The selected-caption background and foreground share one hex value, while the border
        /// brush uses a different one, so only the outline stands apart from the fill.
        /// </summary>
        public Brush PlusMinusCaptionSelectedButtonBackground
        {

            get
            {
                return (new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF595959")));
            }
        }


        public Brush PlusMinusCaptionSelectedButtonBorderBrush
        {

            get
            {
                return (new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF252525")));
            }
        }


        public Brush PlusMinusCaptionSelectedButtonForeground
        {

            get
            {
                return (new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF595959")));
            }
        }


        public Brush HeaderOptionsHoverBackground
        {

            get
            {
                // Relative points (0.5, 0.101) to (0.5, 1) make the gradient run straight down,
                // starting about a tenth of the way from the top; above that point the first stop
                // color fills the area.
                LinearGradientBrush l = new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEFF2F6"), 0.002), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE1EBF9"), 1) });
                l.StartPoint = new Point(0.5, 0.101);
                l.EndPoint = new Point(0.5, 1);
                return (l);
            }
        }


        public Brush HeaderOptionsCheckedBackground
        {

            get
            {
                // Start (0.814, 0.101) and end (0.794, 0.813) tilt the axis slightly off vertical,
                // and past 81% of the height the last stop color fills the rest.
                LinearGradientBrush l = new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE1EAF8"), 0.0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEEF1F5"), 1.0) });
                l.StartPoint = new Point(0.814, 0.101);
                l.EndPoint = new Point(0.794, 0.813);
                return (l);
            }
        }


        /// <summary>
        /// Shares its hex value with HeaderInnerBorder, the cell border pens and GridBorderBrush,
        /// but each builds its own brush, so editing the value here alone leaves those unchanged.
        /// </summary>
        public Brush HeaderOptionsBorderBrush
        {

            get
            {
                return (new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5")));
            }
        }

        /// <summary>
        /// Created on first read and cached, unlike the other brushes; the null check defers
        /// creation until something first asks for the row background.
        /// </summary>
        public Brush RowBackground
        {

            get
            {
                if (rowBackground == null)
                {
                    rowBackground = (new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")));
                }

                return rowBackground;
            }
        }


        /// <summary>
        /// Starts with the same hex value as RowBackground, so alternate rows render the same as
        /// normal rows unless one of the two values is changed.
        /// </summary>
        public Brush AlternateRowBackground
        {

            get
            {
                if (alternateRowBackground == null)
                {
                    alternateRowBackground = (new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")));
                }

                return alternateRowBackground;
            }
        }


        /// <summary>
        /// Also the plus/minus button border, through PlusMinusButtonBorderBrush.
        /// </summary>
        public Brush HeaderInnerBorder
        {

            get
            {
                return (new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5")));
            }
        }


        public CellBordersInfo HeaderCellBorders
        {

            get
            {
                // Each side gets its own Pen and its own brush, 0.18 units wide, so a caller can
                // change one side's pen without affecting the other three.
                return (new CellBordersInfo() 
                        { 
                            Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5")), 0.18), 
                            Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5")), 0.18), 
                            Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5")), 0.18), 
                            Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5")), 0.18) 
                        });
            }
        }


        public Thickness HeaderInnerBorderThickness
        {

            get
            {
                // Thickness takes left, top, right, bottom, so the inner header border is 0.5 on
                // the sides and bottom but only 0.25 on top.
                return (new Thickness(0.5, 0.25, 0.5, 0.5));
            }
        }


        /// <summary>
        /// Base header gradient, reused by RowHeaderBackground, RowHeaderSelectionBackground and
        /// PlusMinusButtonBackground; start and end share the same x, so the axis is vertical and
        /// runs from about 11% to about 91% of the height.
        /// </summary>
        public Brush HeaderBackgroundBrush
        {

            get
            {
                LinearGradientBrush l = new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF5F7F9"), 0.0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEFF2F6"), 1.0) });
                l.StartPoint = new Point(0.03200000151991844, 0.1110000014305115);
                l.EndPoint = new Point(0.03200000151991844, 0.9120000004768372);
                return (l);
            }
        }


        /// <summary>
        /// Read by HeaderHoverForegroundBrush, so hovering a header does not change its text color.
        /// </summary>
        public Brush HeaderForegroundBrush
        {

            get
            {
                return (new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF1E395B")));
            }
        }


        /// <summary>
        /// Same stops and points as HeaderBackgroundBrush but built independently, so editing the
        /// header gradient does not change the filter popup.
        /// </summary>
        public Brush FilterPopupBackgroundBrush
        {

            get
            {
                LinearGradientBrush l = new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF5F7F9"), 0.0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEFF2F6"), 1.0) });
                l.StartPoint = new Point(0.03200000151991844, 0.1110000014305115);
                l.EndPoint = new Point(0.03200000151991844, 0.9120000004768372);
                return (l);
            }
        }


        public Brush FilterPopupForegroundBrush
        {

            get
            {
                return (new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF1E395B")));
            }
        }


        /// <summary>
        /// The start point is near the bottom and the end near the top, so offsets count upward:
        /// the first stop colors the bottom edge, and the last two stops share one color, giving a
        /// flat band over roughly the top eighth (from offset 0.881 to 1).
        /// </summary>
        public Brush HeaderHoverBackgroundBrush
        {

            get
            {
                LinearGradientBrush l = new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEFF2F6"), 0.0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF5F7F9"), 0.881), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF5F7F9"), 1.0) });
                l.StartPoint = new Point(0.779, 0.987);
                l.EndPoint = new Point(0.781, 0.014);
                return (l);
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
                return (new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF595959")));
            }
        }


        /// <summary>
        /// Together with CurrentCellBorderWidth this outlines the current cell with a half-unit
        /// line.
        /// </summary>
        public Brush CurrentCellBorderBrush
        {

            get
            {

                return (new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF9D9FA1")));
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
        /// Each read builds a new GridFontInfo and FontFamily; SummaryRowFont forwards here, so
        /// summary rows share the value cell font.
        /// </summary>
        public GridFontInfo ValueFont
        {

            get
            {
                return (new GridFontInfo(){FontFamily = new FontFamily("Segoe UI"), FontSize = 12, FontStretch = FontStretches.Normal, FontStyle = FontStyles.Normal, FontWeight = FontWeights.Normal, TextDecorations = null, Orientation = System.Windows.Controls.Orientation.Horizontal});
            }
        }


        /// <summary>
        /// Stops begin at 0.213 and end at 0.975, so the top fifth takes the first color unchanged
        /// and the last sliver takes the final color; HighlightSelectionBackground builds an
        /// identical gradient.
        /// </summary>
        public Brush HoveringRecordCellBackground
        {

            get
            {
                LinearGradientBrush l = new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD7DCE2"), 0.213), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD4DAE1"), 0.622), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE6ECF1"), 0.975) });
                l.StartPoint = new Point(0.5, 0);
                l.EndPoint = new Point(0.5, 1);
                return (l);
            }
        }


        public Brush HighlightBrush
        {

            get
            {

                // Both stops lie in the upper 40% of a top-to-bottom gradient, so everything below
                // offset 0.4 is one flat color.
                LinearGradientBrush l = new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE3E8ED"), 0.4), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF4F6F9"), 0.032) });
                l.StartPoint = new Point(0.5, 0);
                l.EndPoint = new Point(0.5, 1);
                return (l);
            }
        }


        public Brush HighlightSelectionBackground
        {

            get
            {
                LinearGradientBrush l = new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD7DCE2"), 0.213), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD4DAE1"), 0.622), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE6ECF1"), 0.975) });
                l.StartPoint = new Point(0.5, 0);
                l.EndPoint = new Point(0.5, 1);
                return (l);
            }
        }


        public Brush HighlightSelectionForeground
        {

            get
            {
                // Converts the hex string directly to a Brush instead of building a
                // SolidColorBrush from a Color; it holds the same value as ValueForegroundBrush.
                return GridUtil.GetXamlConvertedValue<Brush>("#FF6C6D6F");
            }
        }


        public Brush GroupAreaBackgroundBrush
        {

            get
            {
                // SummaryCaptionBackground uses the same hex value but through a separately built
                // SolidColorBrush.
                return GridUtil.GetXamlConvertedValue<Brush>("#FFE4E8ED");
            }
        }


        public Brush GroupAreaForegroundBrush
        {

            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FF1E395B");
            }
        }


        public GridFontInfo HeaderFont
        {

            get
            {
                // Unlike ValueFont this sets no FontWeight, so the weight is whatever GridFontInfo
                // leaves by default; GroupHeaderFont forwards here.
                return (new GridFontInfo(){FontFamily = new FontFamily("Segoe UI Semibold"), FontSize = 12, FontStretch = FontStretches.Normal, FontStyle = FontStyles.Normal, TextDecorations = null, Orientation = System.Windows.Controls.Orientation.Horizontal});
            }
        }


        public CellBordersInfo ValueCellBorders
        {

            get
            {
                // Same four 0.18-wide pens as HeaderCellBorders, each built separately;
                // NestedHeaderCellBorder forwards here.
                return (new CellBordersInfo() 
                        { 
                            Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5")), 0.18), 
                            Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5")), 0.18), 
                            Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5")), 0.18), 
                            Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5")), 0.18) 
                        });
            }
        }


        public Brush ValueForegroundBrush
        {

            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FF6C6D6F");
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
                // Same border color as value cells but with thicker 0.25-wide pens on all four
                // sides.
                return (new CellBordersInfo() 
                        { 
                            Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5")), 0.25), 
                            Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5")), 0.25), 
                            Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5")), 0.25), 
                            Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5")), 0.25) 
                        });
            }
        }


        public CellMarginsInfo GroupCellBorderMargins
        {

            get
            {
                // Thickness order is left, top, right, bottom, giving group cell borders a margin
                // of 1 on the left and top and 2 on the right and bottom.
                return (new CellMarginsInfo(new Thickness(1, 1, 2, 2)));
            }
        }


        public Brush ValueBackgroundBrush
        {

            get
            {
                return (Brushes.White);
            }
        }


        public CellMarginsInfo HeaderTextMargins
        {

            get
            {
                // Header text gets 4 units on both sides, while ValueTextMargins sets only a
                // 4-unit left margin; sides not set keep the CellMarginsInfo default.
                return (new CellMarginsInfo(){Left = 4, Right = 4});
            }
        }


        public CellMarginsInfo ValueTextMargins
        {

            get
            {
                return (new CellMarginsInfo(){Left = 4});
            }
        }


        public Brush SummaryCaptionBackground
        {

            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE4E8ED"));
            }
        }


        /// <summary>
        /// The summary row and summary caption use different backgrounds but the same foreground
        /// hex value, one converted to a Brush and one built as a SolidColorBrush.
        /// </summary>
        public Brush SummaryRowBackground
        {

            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC5CED8"));
            }
        }


        public Brush SummaryCaptionForeground
        {

            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FF1E395B");
            }
        }


        public GridFontInfo SummaryCaptionFont
        {

            get
            {
                // Same family and size as ValueFont, but FontWeight is not set here.
                return new GridFontInfo()
                {
                    FontFamily = new FontFamily("Segoe UI"),
                    FontSize = 12,
                    FontStretch = FontStretches.Normal,
                    FontStyle = FontStyles.Normal,
                    TextDecorations = null,
                    Orientation = System.Windows.Controls.Orientation.Horizontal
                };
            }
        }


        public Brush SummaryRowForeground
        {

            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF1E395B"));
            }
        }


        public GridFontInfo SummaryRowFont
        {

            get
            {
                return ValueFont;
            }
        }


        /// <summary>
        /// Selected row headers look the same as unselected ones because both forward to
        /// HeaderBackgroundBrush.
        /// </summary>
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
                // Row header text is drawn in the same color as the header borders.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5"));
            }
        }


        /// <summary>
        /// The plus/minus button takes the header gradient, a white foreground and the header inner
        /// border; the expanded-state properties forward to these three.
        /// </summary>
        public Brush PlusMinusButtonBackground
        {

            get
            {
                return HeaderBackgroundBrush;
            }
        }


        public Brush PlusMinusButtonForeground
        {

            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }


        public Brush PlusMinusButtonBorderBrush
        {

            get
            {
                return HeaderInnerBorder;
            }
        }


        public Brush ColumnOptionsPopupBackground
        {

            get
            {
                // Vertical gradient along x = 0.5 from 1.6% to 99.9% of the height, with the same
                // stop colors as HeaderBackgroundBrush.
                LinearGradientBrush l = new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF5F7F9"), 0.0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEFF2F6"), 1.0) });
                l.StartPoint = new Point(0.5, 0.016);
                l.EndPoint = new Point(0.5, 0.999);
                return(l);
            }
        }


        public Brush ColumnOptionsPopupForeground
        {

            get
            {
                return InBuiltBlackBrush;
            }
        }


        public Brush ColumnOptionsButtonBackground
        {

            get
            {
                // Diagonal gradient from upper left toward lower right; FilterButtonInnerBrush and
                // FilterButtonHoverInnerBrush build the same gradient, so hovering the filter
                // button does not change its fill.
                LinearGradientBrush l = new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"), 0.0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD6D6D6"), 1.0) });
                l.StartPoint = new Point(0.168, 0.081);
                l.EndPoint = new Point(0.603, 0.712);
                return(l);
            }
        }


        public Brush ColumnOptionsButtonBorderBrush
        {

            get
            {
                // Same stops and axis as FilterButtonOuterBrush, built independently.
                LinearGradientBrush l = new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF7E7E7E"), 0.0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B"), 1.0) });
                l.StartPoint = new Point(0.388, 0.196);
                l.EndPoint = new Point(0.394, 0.762);
                return(l);
            }
        }


        public Brush ColumnOptionsCloseButtonBrush
        {

            get
            {
                return InBuiltBlackBrush;
            }
        }


        public Brush FilterButtonInnerBrush
        {

            get
            {
                LinearGradientBrush l = new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"), 0.0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD6D6D6"), 1.0) });
                l.StartPoint = new Point(0.168, 0.081);
                l.EndPoint = new Point(0.603, 0.712);
                return(l);
            }
        }


        public Brush FilterButtonOuterBrush
        {

            get
            {
                LinearGradientBrush l = new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF7E7E7E"), 0.0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B"), 1.0) });
                l.StartPoint = new Point(0.388, 0.196);
                l.EndPoint = new Point(0.394, 0.762);
                return(l);
            }
        }


        public Brush FilterButtonHoverInnerBrush
        {

            get
            {
                LinearGradientBrush l = new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"), 0.0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD6D6D6"), 1.0) });
                l.StartPoint = new Point(0.168, 0.081);
                l.EndPoint = new Point(0.603, 0.712);
                return(l);
            }
        }


        public Brush FilterButtonHoverOuterBrush
        {

            get
            {
                // The string has no alpha digits, so the XAML conversion treats the color as fully
                // opaque.
                return GridUtil.GetXamlConvertedValue<Brush>("#000000");
            }
        }


        public Brush FilterButtonAppliedBrush
        {

            get
            {
                // Returns the system brush, so the applied-filter marker follows the Windows color
                // scheme rather than this palette.
                return System.Windows.SystemColors.ControlDarkBrush;
            }
        }


        public CellBordersInfo TopLeftCellHeaderCellBorder
        {

            get
            {
                // Only the left side receives a 1-wide pen; the other sides keep whatever
                // CellBordersInfo leaves unset.
                return new CellBordersInfo() 
                        {
                            Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5")), 1) 
                        };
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
                // The first header column's left edge uses a different color from the common
                // border color and a full unit width.
                return new CellBordersInfo() 
                        {
                            Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFEDEEF0")), 1) 
                        };
            }
        }


        public CellBordersInfo LastHeaderColumnBorder
        {

            get
            {
                // Closes the last header column with a 1-wide right edge in the common border
                // color.
                return new CellBordersInfo() 
                        {
                            Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5")), 1) 
                        };
            }
        }

      
        public Brush DragDropIndicatorBrush
        {

            get
            {
                // Forwards to FilterButtonInnerBrush, so the drop indicator fill changes whenever
                // that gradient changes.
                return  this.FilterButtonInnerBrush; 
            }
        }


        public Brush DragDropIndicatorOuterBrush
        {

            get
            {
                // Shared Brushes.Gray instance, the same object on every read.
                return Brushes.Gray; 
            }
        }
     

        public Brush GroupCaptionSelectionBackground
        {

            get
            {
                return (new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA7CDF0")));
            }
        }
    

        public Brush GroupCaptionSelectionForeground
        {

            get
            {
                // Same hex value as HeaderForegroundBrush, so selected group captions keep the
                // header text color.
                return (new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF1E395B")));
            }
        }


        public Brush CurrentCellSelectionBackground
        {

            get
            {
                // Five stops: two close together near 0.02 to 0.025 and two near 0.975 to 0.98
                // form thin bands at the top and bottom edges, while the stops at 0.204 and 0.975
                // share one color, giving a flat middle.
                LinearGradientBrush l = new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA6ACB4"), 0.02), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFB0B8C0"), 0.025), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBCC3CB"), 0.204), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBCC3CB"), 0.975), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFB4BAC2"), 0.98) });
                l.StartPoint = new Point(0.5, 0);
                l.EndPoint = new Point(0.5, 1);
                return (l);
            }
        }


        public Brush CurrentCellSelectionForeground
        {

            get
            {
                // Shared Brushes.White, the same object ValueBackgroundBrush returns.
                return (Brushes.White);
            }
        }


        public Brush GridBorderBrush
        {

            get
            {
                // The outer grid border uses the cell border color; GridBorderThickness draws it 1
                // unit wide on every side.
                return(GridUtil.GetXamlConvertedValue<Brush>("#FFA5ACB5"));
            }
        }


        public Thickness GridBorderThickness
        {

            get
            {
                return (new Thickness(1));
            }
        }

        #endregion Properties
    
    }
}
