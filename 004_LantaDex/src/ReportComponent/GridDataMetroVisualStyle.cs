/*
 * Supplies one fixed grid theme: every property returns hard-coded brushes, pens, fonts, margins
 * or thicknesses for headers, value cells, groups, summaries, row headers, selection, filter and
 * column-options popups, plus-minus buttons and drag-drop indicators. Most getters build a new
 * object from a color string on each read, so callers get separate instances. The exceptions are
 * the static Brushes members, which are shared, and AlternateRowBackground, which is created once
 * and then reused from a field. Several properties return another property's value, so editing the
 * source changes both. No member takes input or depends on call order.
 */
using LantaDex.ReportComponent.GridControl;
using System.Windows;
using System.Windows.Media;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// 样式这块统一定义
    /// </summary>
    public class GridDataMetroVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
    {
        /// <summary>
        /// Cache behind AlternateRowBackground; it stays null until that getter first runs, then
        /// holds the one brush that every later read returns.
        /// </summary>
        private Brush alternateRowBackground = null;

        /// <summary>
        /// Uses the same color string as RowHeaderSelectionBackground, so a selected row header
        /// shows no background change; each read still builds its own brush.
        /// </summary>
        public Brush RowHeaderBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE9E9E9"));
            }
        }

        /// <summary>
        /// Delegates to ValueForegroundBrush, so hovered cells keep the normal value text color,
        /// and editing that getter changes hover text as well.
        /// </summary>
        public Brush HoveringRecordCellForeground
        {
            get
            {
                return ValueForegroundBrush;
            }
        }

        /// <summary>
        /// Same color string as FilterPopupBackgroundBrush, so the filter popup matches the header;
        /// the trailing comment is the same value without its alpha pair.
        /// </summary>
        public Brush HeaderBackgroundBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF119EDA")); //119EDA
            }
        }

        /// <summary>
        /// Builds a new, modifiable black brush on every read, unlike FilterPopupForegroundBrush,
        /// which hands out the shared Brushes.Black instance.
        /// </summary>
        public Brush InBuiltBlackBrush => new SolidColorBrush(Colors.Black);

        public Brush HeaderForegroundBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }

        /// <summary>
        /// Matches HeaderBackgroundBrush by value but not by instance, so recoloring one returned
        /// brush at runtime leaves the other untouched.
        /// </summary>
        public Brush FilterPopupBackgroundBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF119EDA"));
            }
        }

        public Brush FilterPopupForegroundBrush
        {
            get
            {
                // Brushes.Black is a shared, frozen brush, so any attempt to modify what this
                // returns throws, unlike the SolidColorBrush objects most other getters create.
                return Brushes.Black;
            }
        }

        public Brush HeaderHoverBackgroundBrush
        {
            get
            {
                // Same color string as HeaderOptionsCheckedBackground, so a hovered header and a
                // checked header-options button share a color.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF5EC8F5"));
            }
        }

        public Brush HeaderHoverForegroundBrush
        {
            get
            {
                // Returns HeaderForegroundBrush, so header text keeps its color on hover.
                return HeaderForegroundBrush;
            }
        }

        public CellBordersInfo HeaderCellBorders
        {
            get
            {
                // Only Left and Right get pens, both at width 0.18 in one color; Top and Bottom
                // are not set here. Each side gets its own Pen and brush.
                return new CellBordersInfo()
                {
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC5C5C5")), 0.18),
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC5C5C5")), 0.18)
                };
            }
        }

        public Brush HeaderInnerBorder
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC5C5C5"));
            }
        }

        public Thickness HeaderInnerBorderThickness
        {
            get
            {
                // Thickness runs left, top, right, bottom: 0.5 on each side, none on top and 1
                // along the bottom.
                return new Thickness(0.5, 0, 0.5, 1);
            }
        }

        public GridFontInfo HeaderFont
        {
            get
            {
                // Sets only family, size 14 and normal weight; GridFontInfo fields that are not
                // listed keep whatever defaults that type gives them.
                return new GridFontInfo()
                {
                    FontFamily = new FontFamily("Segoe WP"),
                    FontSize = 14,
                    FontWeight = FontWeights.Normal
                };
            }
        }

        public CellMarginsInfo HeaderTextMargins
        {
            get
            {
                // Only the left margin is set, to 4, the same as ValueTextMargins, so header and
                // value text start at the same inset.
                return new CellMarginsInfo()
                {
                    Left = 4
                };
            }
        }

        public CellBordersInfo ValueCellBorders
        {
            get
            {
                // All four sides are set, at width 0.22, between the header's 0.18 and the group
                // cells' 0.25. NestedHeaderCellBorder returns this same set, so a change here also
                // reaches nested headers. Each read builds four pens and four brushes.
                return new CellBordersInfo()
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC5C5C5")), 0.22),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC5C5C5")), 0.22),
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC5C5C5")), 0.22),
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC5C5C5")), 0.22)
                };
            }
        }

        public Brush ValueForegroundBrush
        {
            get
            {
                // Base text color for value cells. HoveringRecordCellForeground reads this getter,
                // so the two always match.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF333333"));
            }
        }

        public Brush ValueBackgroundBrush
        {
            get
            {
                // Same color string as RowBackground, so value cells and plain rows share one
                // background color.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }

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

        public GridFontInfo ValueFont
        {
            get
            {
                // Unlike HeaderFont, every GridFontInfo field is spelled out: FontStretch and
                // FontStyle are default-constructed structs rather than named FontStretches or
                // FontStyles values, TextDecorations is explicitly null, and Orientation is
                // horizontal. SummaryRowFont returns this getter, so summary rows use the value
                // font.
                return new GridFontInfo()
                {
                    FontFamily = new FontFamily("Segoe UI"),
                    FontSize = 12,
                    FontStretch = new FontStretch(),
                    FontStyle = new FontStyle(),
                    FontWeight = FontWeights.Normal,
                    TextDecorations = null,
                    Orientation = System.Windows.Controls.Orientation.Horizontal
                };
            }
        }

        public Brush SortWidgetBrush
        {
            get
            {
                // Same color string as HeaderForegroundBrush, so the sort widget matches the
                // header text.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }

        #region Implementation of IGridDataVisualStyle

        public Brush GroupAreaBackgroundBrush
        {
            get
            {
                // The group area background uses its own color string, while
                // GroupAreaForegroundBrush uses the value-cell text color.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFF4F4F4"));
            }
        }

        public Brush GroupAreaForegroundBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF333333"));
            }
        }

        public GridFontInfo GroupHeaderFont
        {
            get
            {
                // Sets only family and size 13. SummaryCaptionFont has the same settings, but each
                // read creates a separate GridFontInfo.
                return new GridFontInfo() { FontFamily = new FontFamily("Segoe WP"), FontSize = 13 };
            }
        }

        public CellBordersInfo GroupCellBorders
        {
            get
            {
                // All four sides at width 0.25, the widest of the thin cell pens; the trailing
                // comma after Right is legal in an object initializer.
                return new CellBordersInfo()
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC5C5C5")), 0.25),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC5C5C5")), 0.25),
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC5C5C5")), 0.25),
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC5C5C5")), 0.25),
                };
            }
        }

        public CellMarginsInfo GroupCellBorderMargins
        {
            get
            {
                // Thickness(1, 1, 2, 2) means left 1, top 1, right 2, bottom 2. It goes through
                // CellMarginsInfo's Thickness constructor rather than the initializer form used
                // for the text margins.
                return new CellMarginsInfo(new Thickness(1, 1, 2, 2));
            }
        }

        public Brush SummaryCaptionBackground
        {
            get
            {

                // The summary caption background has its own color string, distinct from
                // SummaryRowBackground, so captions and summary rows differ.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFDEDCDC"));
            }
        }

        public Brush SummaryCaptionForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF333333"));
            }
        }

        public GridFontInfo SummaryCaptionFont
        {
            get
            {
                return new GridFontInfo() { FontFamily = new FontFamily("Segoe WP"), FontSize = 13 };
            }
        }

        public Brush SummaryRowBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFD0D0D0"));
            }
        }

        public Brush SummaryRowForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF333333"));
            }
        }

        public GridFontInfo SummaryRowFont
        {
            get
            {
                // Returns ValueFont, so any font change for value cells also applies to summary
                // rows.
                return ValueFont;
            }
        }

        public Brush RowHeaderSelectionBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE9E9E9"));
            }
        }

        public Brush RowHeaderForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF333333"));
            }
        }

        public Brush HighlightBrush
        {
            get
            {
                // Same color string as HoveringRecordCellBackground and
                // HoveringGroupCaptionCellBackground.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFDADADA"));
            }
        }

        public Brush CurrentCellBorderBrush
        {
            get
            {
                // Same color string as HighlightSelectionBackground and
                // ColumnOptionsCloseButtonBrush.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF2ABFF1"));
            }
        }

        public double CurrentCellBorderWidth
        {
            get
            {
                // Width of the current-cell outline, 0.5, wider than the 0.22 value-cell pens; the
                // color comes from CurrentCellBorderBrush.
                return 0.5;
            }
        }

        public Brush HighlightSelectionBackground
        {
            get
            {

                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF2ABFF1"));
            }
        }

        public Brush HighlightSelectionForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }

        public Brush ColumnOptionsPopupBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }

        public Brush ColumnOptionsPopupForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF666666")); }
        }

        public Brush ColumnOptionsButtonBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }

        public Brush ColumnOptionsButtonBorderBrush
        {
            // Transparent is a shared frozen brush, so this getter gives the column-options button
            // no visible border color.
            get { return Brushes.Transparent; }
        }

        public Brush ColumnOptionsCloseButtonBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF2ABFF1")); }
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
            get
            {
                // Converts the string straight to a Brush and casts it, instead of converting to a
                // Color and wrapping it in a new SolidColorBrush as the nearby getters do; this
                // string has six hex digits and no alpha pair.
                return (Brush)GridUtil.GetXamlConvertedValue<Brush>("#F4FCFF"); ;
            }
        }

        public Brush FilterButtonHoverOuterBrush
        {
            get
            {
                // Uses the same direct Brush conversion and cast as FilterButtonHoverInnerBrush,
                // also with a six-digit string.
                return (Brush)GridUtil.GetXamlConvertedValue<Brush>("#000000");
            }
        }

        public Brush FilterButtonAppliedBrush
        {
            get
            {
                // Shared frozen WhiteSmoke brush from Brushes; callers can't modify it.
                return Brushes.WhiteSmoke;
            }
        }

        public Brush PlusMinusButtonBackground
        {
            // All six normal and expanded plus-minus brushes use one color string, so expanded and
            // collapsed buttons look the same; only the hover background and border differ.
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF7F7F7F")); }
        }

        public Brush PlusMinusButtonBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF7F7F7F")); }
        }

        public Brush PlusMinusButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF7F7F7F")); }
        }

        public Brush PlusMinusExpandedButtonBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF7F7F7F")); }
        }

        public Brush PlusMinusExpandedButtonBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF7F7F7F")); }
        }

        public Brush PlusMinusExpandedButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF7F7F7F")); }
        }

        public Brush PlusMinusHoverButtonBackground
        {
            // The only plus-minus hover brush with a color of its own;
            // PlusMinusHoverButtonForeground keeps the normal button color.
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF41B1E1")); }
        }

        public Brush PlusMinusHoverButtonBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFB8BBBC")); }
        }

        public Brush PlusMinusHoverButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF7F7F7F")); }
        }

        public Brush PlusMinusCaptionSelectedButtonBackground
        {
            // Background and border for a selected caption share one string, so the border does
            // not stand apart from the fill.
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }

        public Brush PlusMinusCaptionSelectedButtonBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }

        public Brush PlusMinusCaptionSelectedButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF7F7F7F")); }
        }

        public Brush DragDropIndicatorBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC6C6C6")); }
        }

        public Brush DragDropIndicatorOuterBrush
        {
            // Shared frozen Gray brush, unlike DragDropIndicatorBrush, which builds a new brush
            // each read.
            get { return Brushes.Gray; }
        }

        public Brush RowBackground
        {
            get
            {
                // Same color string as ValueBackgroundBrush; AlternateRowBackground supplies the
                // other row color.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }

        public Brush AlternateRowBackground
        {
            get
            {
                // Lazy creation: the first read builds the brush and stores it, and every later
                // read returns that same instance, so a change one caller makes to it shows for
                // all. An unfrozen SolidColorBrush belongs to the thread that created it, so this
                // one is tied to the thread of the first read.
                if (alternateRowBackground == null)
                    alternateRowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFF6F6F6"));
                return this.alternateRowBackground;
            }
        }

        public Brush HoveringRecordCellBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFDADADA"));
            }
        }

        public Brush GroupCaptionSelectionBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC4C4C4"));
            }
        }

        public Brush GroupCaptionSelectionForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF333333"));
            }
        }

        public Brush CurrentCellSelectionBackground
        {
            get
            {
                // Differs from HighlightSelectionBackground, so the current cell can be told apart
                // from the rest of a selection.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF2AABCF"));
            }
        }

        public Brush CurrentCellSelectionForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }

        public Brush HeaderOptionsHoverBackground
        {
            // HeaderOptionsBorderBrush uses the same color string; HeaderOptionsCheckedBackground
            // matches HeaderHoverBackgroundBrush.
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF67D9FF")); }
        }

        public Brush HeaderOptionsCheckedBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF5EC8F5")); }
        }

        public Brush HeaderOptionsBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF67D9FF")); }
        }

        public Brush GridBorderBrush
        {
            // Six-digit string with no alpha pair, unlike the eight-digit strings used by most
            // other getters.
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#D1D1D1")); }
        }

        public Thickness GridBorderThickness
        {
            // A uniform thickness of 1 on all four sides of the grid border.
            get { return new Thickness(1); }
        }

        public Brush HoveringGroupCaptionCellBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFDADADA")); }
        }

        public CellBordersInfo TopLeftCellHeaderCellBorder
        {
            get
            {
                // Only a Left pen, at width 1, for the top-left header cell.
                return new CellBordersInfo()
                {
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC5C5C5")), 1)
                };
            }
        }

        public CellBordersInfo NestedHeaderCellBorder
        {
            get
            {
                // Returns ValueCellBorders, so nested headers use the four 0.22 value-cell pens.
                return ValueCellBorders;
            }
        }

        public CellBordersInfo FirstHeaderColumnBorder
        {
            get
            {
                // Only a Left pen, at width 1, with a color string none of the other border
                // getters use.
                return new CellBordersInfo()
                {
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE7E7E7")), 1)
                };
            }
        }

        public CellBordersInfo LastHeaderColumnBorder
        {
            get
            {
                // Only a Right pen, at width 1, in the same color as the other header borders.
                return new CellBordersInfo()
                {
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC5C5C5")), 1)
                };
            }
        }


        #endregion
    }
}
